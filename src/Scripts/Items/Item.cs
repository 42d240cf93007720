using UnityEngine;

/// <summary>
/// The type fields are plain strings that subclasses compare literally, so spelling must match.
/// </summary>
public abstract class Item : MonoBehaviour
{
	public GameObject itemSprite;
	public string itemType; //weapon, armour, misc
	public string armourType; //Body, Head, Feet, Legs, ETC 
	public string potionType;
	public string itemName;
	public string description;	
	protected Item() {}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
