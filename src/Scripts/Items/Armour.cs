using UnityEngine;

public class Armour : Item
{
    public Armour() : base() { }
    /// <summary>
    /// Base armour returns 0 for every action; subclasses override this to react to one.
    /// </summary>
    public virtual int defend(string action)
    {
        return 0;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
