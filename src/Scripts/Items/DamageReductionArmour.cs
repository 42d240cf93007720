using UnityEngine;

public class DamageReductionArmour : Armour
{
	private int chance = 8;
	public DamageReductionArmour() : base() { }

	/// <summary>
	/// Returns chance (8) only for the exact string "EnemyAttack"; anything else, null included,
	/// gives 0.
	/// </summary>
	public override int defend(string action)
	{
		if(action == "EnemyAttack")
		{
			return chance;
		}
		return 0;
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
