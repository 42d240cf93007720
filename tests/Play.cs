using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//what the tests read off the scene that the example builds
static class Play
{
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
}
