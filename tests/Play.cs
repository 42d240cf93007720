using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//what the tests read off the scene that the example builds
static class Play
{
    public static readonly Dictionary<string, Vector3> moves = new Dictionary<string, Vector3>
    {
        ["w"] = new Vector3(0, 1), ["a"] = new Vector3(-1, 0), ["s"] = new Vector3(0, -1), ["d"] = new Vector3(1, 0),
    };

    public static readonly Dictionary<string, string> attacks = new Dictionary<string, string>
    {
        ["w"] = "up", ["a"] = "left", ["s"] = "down", ["d"] = "right",
    };

    public static GameManager gm
    {
        get { return GameManager.instance; }
    }

    public static Player player
    {
        get { return GameManager.instance.playerObject; }
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    //a seeded game, started from the main menu
    public static void Start(int seed = 1, bool dev = false)
    {
        Scene.Load(seed, dev);
        Scene.Do("Start");
    }

    public static string[] Board()
    {
        return Engine.View(15, 11).Split('\n');
    }

    //the character that the view shows at a cell
    public static char At(Vector3 cell)
    {
        return Board()[10 - (int)cell.y][(int)cell.x];
    }

    //the move key toward a neighbour of the player that shows this character
    public static string KeyTo(char shown)
    {
        return moves.Keys.First(k => At(player.transform.position + moves[k]) == shown);
    }

    public static Vector3 Position(string tag)
    {
        return GameObject.FindGameObjectWithTag(tag).transform.position;
    }

    //steps onto a cell on the board's edge from the cell inside it
    public static string StepOnto(Vector3 edge)
    {
        string key = edge.x == 0 ? "a" : edge.x == 14 ? "d" : edge.y == 0 ? "s" : "w";
        player.transform.position = edge - moves[key];
        return Scene.Do(key);
    }

    //the room's first enemy, the others killed
    public static Enemy OneEnemy()
    {
        foreach (Enemy other in gm.boardScript.enemies.Skip(1).ToArray())
        {
            other.DealDamage(5);
        }
        return gm.boardScript.enemies[0];
    }
}
