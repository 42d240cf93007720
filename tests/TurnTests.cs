using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

public class TurnTests
{
    [Fact]
    public void MoveStepsOneCellForOneEnergyWhereTheEntranceBlocks()
    {
        Start();
        Vector3 start = player.transform.position;
        // Bumping the entrance costs nothing, so energy stays 3.
        Scene.Do(KeyTo('='));
        Assert.Equal((start, 3), (player.transform.position, gm.playerEnergyPoints));
        string key = KeyTo('.');
        Scene.Do(key);
        Assert.Equal((start + moves[key], 2), (player.transform.position, gm.playerEnergyPoints));
    }

    [Fact]
    public void WallsAndEnemiesBlockForFreeAndTheLastEnergyEndsTheTurn()
    {
        Start(7);
        Vector3 start = player.transform.position;
        Scene.Do(KeyTo('#'));
        string free = KeyTo('.');
        Enemy enemy = OneEnemy();
        enemy.transform.position = start + moves[free];
        Scene.Do(free);
        Assert.Equal((start, 3), (player.transform.position, gm.playerEnergyPoints));

        // Killing the enemy frees the cell the last energy step goes to.
        enemy.DealDamage(5);
        gm.playerEnergyPoints = 1;
        // Press and a single frame, so the handover to the enemies is seen before "c" ends their
        // turn.
        Input.Press(free);
        Engine.Frame();
        Assert.False(gm.playersTurn);
        Scene.Do("c");
        Assert.Equal((start + moves[free], 3, true), (player.transform.position, gm.playerEnergyPoints, gm.playersTurn));
    }

    [Fact]
    public void AttackHitsTheEnemyInFrontForTwoEnergyUntilItDies()
    {
        Start();
        Enemy enemy = OneEnemy();
        string toward = KeyTo('.');
        enemy.transform.position = player.transform.position + moves[toward];
        Scene.Do(attacks[toward]);
        // One attack costs 2 of the 3 energy.
        Assert.Equal((1, 1), (enemy.hp, gm.playerEnergyPoints));
        Scene.Do(attacks[toward]);
        Assert.Empty(gm.boardScript.enemies);
        Assert.False(enemy.gameObject.activeSelf);
    }

    [Fact]
    public void AttackPatternTurnsToEachDirection()
    {
        Start();
        Enemy enemy = OneEnemy();
        // Sixteen hits of 2 must never kill it.
        enemy.hp = 100;
        player.weapon.attackSquare = new List<Vector2> { new Vector2(2, 1) };
        // Each entry is the single (2, 1) cell turned a quarter turn counterclockwise per facing,
        // so only the matching facing may hit it.
        Vector2[] turned = { new Vector2(2, 1), new Vector2(-1, 2), new Vector2(-2, -1), new Vector2(1, -2) };
        int[,] directions = { { 1, 0 }, { 0, 1 }, { -1, 0 }, { 0, -1 } };
        for (int d = 0; d < 4; d++)
        {
            for (int at = 0; at < 4; at++)
            {
                enemy.transform.position = player.transform.position + (Vector3)turned[at];
                int hp = enemy.hp;
                player.weapon.attack(directions[d, 0], directions[d, 1]);
                Assert.Equal(at == d ? hp - 2 : hp, enemy.hp);
            }
        }
    }

    [Fact]
    public void DamageIsWeaponDamagePlusLevelAtMostFive()
    {
        Start();
        Enemy enemy = OneEnemy();
        enemy.hp = 20;
        enemy.DealDamage(2);
        // At the starting level 2 + 1 = 3 is dealt, so 20 - 3 = 17.
        Assert.Equal(17, enemy.hp);
        gm.level = 4;
        // At level 4, 2 + 4 = 6 is capped at 5, leaving 12.
        enemy.DealDamage(2);
        Assert.Equal(12, enemy.hp);
    }

    [Fact]
    public void EndingTheTurnLetsEachEnemyStepTowardThePlayerOrAttack()
    {
        Start();
        Enemy near = OneEnemy();
        Vector3 far = near.transform.position;
        near.transform.position = player.transform.position + moves[KeyTo('.')];
        Scene.Do("c");
        // The adjacent enemy attacks instead of moving, taking 1 of 3 health.
        Assert.Equal((2, 3, true), (player.hp, gm.playerEnergyPoints, gm.playersTurn));

        near.transform.position = far;
        Scene.Do("c");
        Assert.Equal(1, (near.transform.position - far).magnitude);
        Assert.Equal(2, player.hp);
    }

    [Fact]
    public void AnEnemyPathsAroundAWall()
    {
        Start();
        foreach (GameObject wall in GameObject.FindGameObjectsWithTag("Wall"))
        {
            Vector3 p = wall.transform.position;
            if (p.x > 0 && p.x < 14 && p.y > 0 && p.y < 10)
            {
                // DestroyImmediate removes the wall at once, so only the placed wall blocks the
                // enemy.
                Object.DestroyImmediate(wall);
            }
        }
        // The wall sits between player (3, 5) and enemy (6, 5), so the direct step to (5, 5) is
        // blocked.
        Object.Instantiate(gm.boardScript.wallTiles[0], new Vector3(5, 5), Quaternion.identity);
        player.transform.position = new Vector3(3, 5);
        Enemy enemy = OneEnemy();
        enemy.transform.position = new Vector3(6, 5);
        Scene.Do("c");
        Assert.Equal(6, enemy.transform.position.x);
        // Going around means a sideways step to y 4 or 6 while x stays 6.
        Assert.Equal(1, System.Math.Abs(enemy.transform.position.y - 5));
    }

    [Fact]
    public void BarsFollowHealthAndEnergyAndTheHotbarShowsTheWornGear()
    {
        Start();
        // Row 0 holds health at columns 2 to 4 and energy at 10 to 12.
        Assert.Equal(("HHH", "EEE"), (Board()[0].Substring(2, 3), Board()[0].Substring(10, 3)));
        Assert.Equal("nYLb", Board()[10].Substring(2, 4));
        Assert.Equal('/', Board()[10][9]);
        Scene.Do(KeyTo('.'));
        player.TakeDamage(2);
        // After one step and 2 damage, 1 health and 2 energy remain.
        Assert.Equal(("Hoo", "EEo"), (Board()[0].Substring(2, 3), Board()[0].Substring(10, 3)));
    }

    [Fact]
    public void DeathShowsGameOverAndResetsGearThenSpaceRetryAndMenuWork()
    {
        Start();
        Enemy enemy = OneEnemy();
        enemy.transform.position = player.transform.position + moves[KeyTo('.')];
        // A non-starting weapon, so the reset to startWeapon shows.
        player.weapon = (Weapon)gm.allWeapons[1];
        player.hp = 1;
        Scene.Do("c");
        Assert.True(Shown("GameOverImage"));
        Assert.Same(gm.startWeapon, player.weapon);
        Scene.Do("space");
        Assert.False(Shown("GameOverImage"));
        Assert.Equal((1, 1, 3), (gm.level, gm.currentRoom, player.hp));

        player.TakeDamage(3);
        Scene.Do("Retry");
        Assert.Equal((1, 1, 3, false), (gm.level, gm.currentRoom, player.hp, gm.isDead));
        player.TakeDamage(3);
        Scene.Do("Menu");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("GameOverImage"));
    }

    [Fact]
    public void DevModeKeepsThePlayerAlive()
    {
        Start(1, true);
        player.TakeDamage(5);
        Scene.Do("c");
        Assert.False(gm.isDead || Shown("GameOverImage"));
    }

    [Fact]
    public void SteppingOntoTheExitWithTheLastEnergyWhileAnEnemyLivesGivesTheTurnBack()
    {
        Start();
        gm.playerEnergyPoints = 1;
        Assert.NotEmpty(gm.boardScript.enemies);
        StepOnto(Position("Exit"));
        // The room advances and energy refills to 3.
        Assert.Equal((true, false, 2, 3), (gm.playersTurn, gm.enemiesMoving, gm.currentRoom, gm.playerEnergyPoints));
    }
}
