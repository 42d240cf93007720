using UnityEngine;

public class BasicEnemyType : Enemy
{
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
    }

    public override void DealDamage(int damage) {
        // Damage plus level, capped at 5: damage 2 at level 4 removes 5.
        hp -= Mathf.Min(damage + GameManager.instance.level, 5); 
        IsDead();
    }

    public override void MoveEnemy()
    {
        base.MoveEnemy();
    }
}
