using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

public class RoomTests
{
    [Fact]
    public void KillingTheLastEnemyBringsAChestAtTheStartThatOpensOnce()
    {
        Start();
        Vector3 start = player.transform.position;
        string away = KeyTo('.');
        Scene.Do(away);
        foreach (Enemy enemy in gm.boardScript.enemies.ToArray())
        {
            enemy.DealDamage(5);
        }
        Scene.Do("c");
        Assert.Equal(start, Position("Loot"));
        Assert.Contains("Sound: chest", Scene.Do(KeyTo('$')));
        Assert.Single(player.inventory);
        Scene.Do(away);
        Scene.Do(KeyTo('$'));
        Assert.Single(player.inventory);
    }

    [Fact]
    public void TheExitShowsTheBannerThenARoomEnteredOppositeWithHpAndGearKept()
    {
        Start();
        Vector3 exit = Position("Exit");
        player.hp = 2;
        player.inventory.Add(gm.allMisc[0]);
        Assert.Contains("Level 1\nRoom 2\n", StepOnto(exit));
        Assert.False(Shown("LevelState"));
        Assert.Equal(2, gm.currentRoom);
        Assert.Equal(new Vector3(14 - exit.x, 10 - exit.y), Position("Entrance"));
        Assert.Equal(gm.boardScript.playerStartLoc, (Vector2)player.transform.position);
        Assert.Equal((2, 1), (player.hp, player.inventory.Count));
    }

    [Fact]
    public void AfterRoomFiveTheBossHoldsTheExitUntilItDiesThenLevelTwoHasTheSecondTileSet()
    {
        Start(1, true);
        gm.currentRoom = 5;
        Assert.Contains("Boss Room", StepOnto(Position("Exit")));
        Enemy boss = gm.boardScript.enemies.Single();
        Assert.Equal((9, 3), (boss.hp, boss.attackDamage));
        Assert.Equal(new Color(1, 0.5f, 0.5f, 1), boss.GetComponent<SpriteRenderer>().color);
        Vector3 exit = Position("Exit");
        StepOnto(exit);
        Assert.Equal((2, 0, '#'), (gm.level, gm.currentRoom, At(exit)));

        boss.DealDamage(5);
        boss.DealDamage(5);
        Scene.Do("c");
        Assert.Equal('X', At(exit));
        player.transform.position = Position("Loot");
        Scene.Do("c");
        Assert.Equal(2, player.inventory.Count);
        StepOnto(exit);
        Assert.Equal((2, 1, '%'), (gm.level, gm.currentRoom, At(new Vector3(0, 0))));
    }

    [Fact]
    public void ChangeRoomShowsAStoredRoomByNumberAndSetRoomMakesItTheBoard()
    {
        Start();
        BoardManager first = gm.boardScript;
        BoardManager second = new GameObject("Second").AddComponent<BoardManager>();
        foreach (FieldInfo f in typeof(BoardManager).GetFields())
        {
            f.SetValue(second, f.GetValue(first));
        }
        (first.room, second.room, second.enemies) = (1, 2, new List<Enemy>());
        second.SetupScene(1);
        second.roomDisable();
        gm.rooms.AddRange(new[] { first, second });
        GameObject firstPlayer = player.gameObject;

        gm.changeRoom(2);
        Assert.Same(second, gm.boardScript);
        Assert.False(firstPlayer.activeSelf);
        Assert.NotSame(firstPlayer, GameObject.FindGameObjectsWithTag("Player").Single());
        gm.setRoom(1);
        Assert.Same(first, gm.boardScript);

        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        gm.changeRoom(7);
        Console.SetOut(console);
        Assert.Contains("ERROR: ROOM NOT FOUND IN LIST", printed.ToString());
        Assert.Same(first, gm.boardScript);
        Assert.False(firstPlayer.activeSelf);
    }

    [Fact]
    public void EveryRoomHasAPathFromAStartFreeOfEnemiesToItsExitAndIsEnteredOppositeTheLastExit()
    {
        Start();
        for (int i = 0; i < 30; i++)
        {
            Vector3 lastExit = Position("Exit");
            player.Restart();
            Engine.Frame();
            Vector2 start = gm.boardScript.playerStartLoc;
            Vector2 exit = Position("Exit");
            Assert.Equal(new Vector3(14 - lastExit.x, 10 - lastExit.y), Position("Entrance"));
            Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Enemy"), e => (Vector2)e.transform.position == start);

            HashSet<Vector2> blocked = new HashSet<Vector2>(GameObject.FindGameObjectsWithTag("Wall").Select(w => (Vector2)w.transform.position)) { Position("Entrance") };
            blocked.Remove(exit);
            Queue<Vector2> open = new Queue<Vector2>(new[] { start });
            while (open.Count > 0 && !blocked.Contains(exit))
            {
                Vector2 cell = open.Dequeue();
                foreach (Vector3 step in moves.Values)
                {
                    if (blocked.Add(cell + (Vector2)step))
                    {
                        open.Enqueue(cell + (Vector2)step);
                    }
                }
            }
            Assert.Contains(exit, blocked);
        }
    }

    [Fact]
    public void LevelsOneToFourUseTheFirstSecondThirdAndFirstTileSets()
    {
        Start();
        BoardManager board = gm.boardScript;
        List<GameObject>[] walls = { board.wallTileSetOne, board.wallTileSetTwo, board.wallTileSeThree, board.wallTileSetOne };
        List<GameObject>[] floors = { board.floorTileSetOne, board.floorTileSetTwo, board.floorTileSetThree, board.floorTileSetOne };
        for (int level = 1; level <= 4; level++)
        {
            gm.level = level;
            board.swapTileSet();
            Assert.Equal((walls[level - 1][0], floors[level - 1][0]), (board.wallTiles[0], board.floorTiles[0]));
        }
    }

    [Fact]
    public void ChestItemsAreNeitherWornNorCarriedElseAPotion()
    {
        Start();
        Func<string, object> choose = type => typeof(Player).GetMethod("chooseItem", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(player, new object[] { type });
        Assert.Same(gm.allWeapons[1], choose("Weapon"));
        player.inventory.Add(gm.allWeapons[1]);
        Assert.Contains(choose("Weapon"), gm.allMisc);
        player.inventory.AddRange(gm.allArmour.Skip(5));
        for (int i = 0; i < 10; i++)
        {
            Assert.Same(gm.allArmour[4], choose("Armour"));
        }
        player.inventory.Add(gm.allArmour[4]);
        Assert.Contains(choose("Armour"), gm.allMisc);
    }
}
