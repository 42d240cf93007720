using UnityEngine;

public class HealthRegenArmour : Armour
{
	private int chance = 5;
	public HealthRegenArmour() : base() { }

	/// <summary>
	/// Returns chance (5) only on an exact "StartRoom" match; otherwise 0.
	/// </summary>
	public override int defend(string action)
	{
		if(action == "StartRoom")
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
