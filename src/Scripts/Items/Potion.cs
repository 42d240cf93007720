/*
 * Consumable misc item: plays its sound, restores health and/or energy by potionType, calls the
 * player's CheckIfEndTurn, and clears its slot once itemCount reaches 0.
 */
using UnityEngine;

public class Potion : MiscItem
{
    public AudioClip drinkingSound;
	public Potion() : base(){}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	public override void activate()
	{
        SoundManager.instance.PlaySingle(drinkingSound);
		if(potionType == "Health")
		{	
			GameManager.instance.playerObject.hp =3;
			GameManager.instance.playerEnergyPoints -= 2;
		}else if(potionType == "Energy")
		{
			GameManager.instance.playerEnergyPoints = 3;
		}else if(potionType == "Energy+Health")
		{
			// Adds one point to each only while it is below 3, so hp 2 becomes 3 and hp 3 stays 3.
			GameManager.instance.playerObject.hp += GameManager.instance.playerObject.hp <  3 ? 1 : 0;
			GameManager.instance.playerEnergyPoints += GameManager.instance.playerEnergyPoints < 3 ? 1 : 0;
		}
		GameManager.instance.playerObject.CheckIfEndTurn();
			 //use potion
    	itemCount--;
    	if(itemCount <= 0)
    	{
    		checkIfUsed();
    	}
	}
}
