using UnityEngine;

public class EnergyRegenArmour : Armour
{
	private int chance = 3;
	public EnergyRegenArmour() : base() { }

	/// <summary>
	/// Returns chance (3) only on an exact "EnergyUsed" match; otherwise 0.
	/// </summary>
	public override int defend(string action)
	{
		if(action == "EnergyUsed")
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
