/*
 * Base for stackable hotbar items. activate does nothing here, and checkIfUsed clears the item's
 * misc slot and destroys both of its icons.
 */
using UnityEngine;

public class MiscItem : Item
{
	public int itemCount;
	public MiscItem() : base(){}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	public virtual void activate()
	{

	}
	public void checkIfUsed()
	{
		int index = GameManager.instance.playerObject.miscItems.IndexOf(this);
		GameManager.instance.playerObject.miscItems[index] = null;
		// Misc slot n is UI slot n + 5, after armour and weapon.
		Destroy(GameManager.instance.UIObject.hotbarIcons[index+5]);
		GameManager.instance.UIObject.hotbarIcons[index+5] = null;
		Destroy(GameManager.instance.UIObject.inventoryEquippedItems[index+5]);
		GameManager.instance.UIObject.inventoryEquippedItems[index+5] = null;
	}
}
