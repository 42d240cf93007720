/*
 * Weapon subclass whose attack runs the base Weapon attack unchanged.
 */
using UnityEngine;

public class BasicWeaponType : Weapon
{
    public BasicWeaponType() : base() { }

    void Awake()
    {

    }

    public override void attack(int xDir, int yDir)
    {
        base.attack(xDir,yDir);
    }
}
