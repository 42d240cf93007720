// The host's part: builds the objects that the Unity scene would hold (the scene itself is not written),
// presses keys and buttons, and runs frames until the game settles.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Load wires prefabs, items, sprites and sounds into the fields of GameManager, BoardManager, UI,
/// Player and SoundManager, fills the static buttons table, then runs the first frame and settles.
/// Do, Settle and Show read that table and GameManager.instance and SoundManager.instance, so Load
/// must run first. Do hands a word to an active panel's button or presses it as a key. Settle then
/// runs frames, logging sounds and newly shown banners, until it is the player's turn with nothing
/// waiting.
/// </summary>
public static class Scene
{
    public const int BlockingLayer = 8; //walls, entrances, the player and enemies

    //the buttons of each panel, wired as the scene's buttons are
    public static Dictionary<string, Dictionary<string, Action>> buttons;

    public static void Load(int seed, bool dev)
    {
        // The singletons are static, so they are reset together with the engine; otherwise they
        // would still refer to objects of an earlier load.
        Engine.Clear();
        GameManager.instance = null;
        SoundManager.instance = null;
        // Seeded before anything is built, so the random draws of the run follow from the seed.
        UnityEngine.Random.InitState(seed);

        GameObject managerObject = new GameObject("GameManager");
        GameManager manager = managerObject.AddComponent<GameManager>();
        BoardManager board = managerObject.AddComponent<BoardManager>();
        UI ui = managerObject.AddComponent<UI>();
        // Set before Engine.Frame, so the components already see it when they wake on the first
        // frame.
        manager.devMode = dev;

        //the three tile sets, each with its boss
        GameObject enemyParticle = Sprite("EnemyAttack", "x", 4);
        AudioClip enemySound = Clip("enemy attack");
        board.NumberOfTileSets = 3;
        board.floorTileSetOne = new List<GameObject> { Sprite("Floor", ".", 0, "Floor") };
        board.floorTileSetTwo = new List<GameObject> { Sprite("Floor", ",", 0, "Floor") };
        board.floorTileSetThree = new List<GameObject> { Sprite("Floor", ":", 0, "Floor") };
        // Walls and entrances get layer 8 and a solid box, so a Linecast with the mask 1 << 8 =
        // 256 stops at them; floors have no collider and never block.
        board.wallTileSetOne = new List<GameObject> { Block(Sprite("Wall", "#", 1, "Wall")) };
        board.wallTileSetTwo = new List<GameObject> { Block(Sprite("Wall", "%", 1, "Wall")) };
        board.wallTileSeThree = new List<GameObject> { Block(Sprite("Wall", "&", 1, "Wall")) };
        board.entranceTileOne = Block(Sprite("Entrance", "=", 1, "Entrance"));
        board.entranceTileTwo = Block(Sprite("Entrance", "=", 1, "Entrance"));
        board.entranceTileThree = Block(Sprite("Entrance", "=", 1, "Entrance"));
        board.bossSpriteOne = Enemy("B", enemyParticle, enemySound);
        board.bossSpriteTwo = Enemy("B", enemyParticle, enemySound);
        board.bossSpriteThree = Enemy("B", enemyParticle, enemySound);
        board.enemyTiles = new List<GameObject> { Enemy("e", enemyParticle, enemySound) };
        // The exit is a trigger on layer 0, so masked casts pass through it, and the trigger check
        // in Physics2D.Step reports the overlap to the player's behaviours through
        // OnTriggerEnter2D.
        board.exitTile = Trigger(Sprite("Exit", "X", 1, "Exit"));

        GameObject player = Body(Sprite("Player", "@", 3, "Player"));
        Player p = player.AddComponent<Player>();
        p.blockingLayer = 1 << BlockingLayer;
        p.lootSprite = Trigger(Sprite("Chest", "$", 2, "Loot"));
        p.lootSprite.AddComponent<Animator>();
        p.itemPopupSprite = Sprite("ItemPopup", "!", 4);
        p.attackSound = Clip("attack");
        p.chestOpenSound = Clip("chest");
        p.bossRoomSound = Clip("boss room");
        board.playerTile = player;

        //the items, each with its icon
        GameObject slash = Sprite("Slash", "*", 4);
        Weapon sword = Item<BasicWeaponType>("Sword", "Weapon", "/", "Strikes the square in front.");
        sword.attackSquare = new List<Vector2> { new Vector2(1, 0) };
        Weapon axe = Item<Weapon>("Axe", "Weapon", "T", "Sweeps the three squares in front.");
        // Offsets from the attacker: the sword's (1, 0) is one square, and the axe adds (1, 1) and
        // (1, -1) beside it.
        axe.attackSquare = new List<Vector2> { new Vector2(1, 1), new Vector2(1, 0), new Vector2(1, -1) };
        sword.particle = axe.particle = slash;
        List<Armour> leather = new List<Armour>
        {
            Piece<Armour>("Leather Cap", "Head", "n", "Plain leather."),
            Piece<Armour>("Leather Tunic", "Body", "Y", "Plain leather."),
            Piece<Armour>("Leather Greaves", "Legs", "L", "Plain leather."),
            Piece<Armour>("Leather Boots", "Feet", "b", "Plain leather."),
        };
        AudioClip drink = Clip("potion");
        manager.playerWeapon = sword;
        // A new list holding the same four leather objects that allArmour also starts with, so the
        // worn pieces are among the armour the game knows.
        manager.playerArmour = new List<Armour>(leather);
        manager.playerInventory = new List<Item>();
        manager.playerMiscItems = new List<MiscItem> { null, null, null };
        manager.allWeapons = new List<Item> { sword, axe };
        manager.allArmour = new List<Item>(leather)
        {
            Piece<DamageReductionArmour>("Iron Plate", "Body", "P", "Now and then an enemy's blow does no harm."),
            Piece<EnergyRegenArmour>("Swift Boots", "Feet", "S", "Now and then an action costs no energy."),
            Piece<HealthRegenArmour>("Circlet of Life", "Head", "C", "Now and then a room starts with a healing."),
        };
        manager.allMisc = new List<Item>
        {
            Drink("Health Potion", "Health", "h", "Full health, for 2 energy.", drink),
            Drink("Energy Potion", "Energy", "v", "Full energy.", drink),
            Drink("Vigour Potion", "Energy+Health", "m", "One more health and one more energy.", drink),
        };
        manager.rooms = new List<BoardManager>();

        ui.healthSprite = Sprite("Health", "H", 5);
        ui.energySprite = Sprite("Energy", "E", 5);
        ui.emptySprite = Sprite("Empty", "o", 5);
        ui.hotbarSprite = Sprite("Slot", "_", 5);
        ui.blueHotbarSprite = Sprite("ArmourSlot", "[", 5);
        ui.greenHotbarSprite = Sprite("ItemSlot", "(", 5);
        ui.redHotbarSprite = Sprite("WeaponSlot", "{", 5);
        ui.yellowHotbarSprite = Sprite("Highlight", ">", 7);
        ui.descBox = Sprite("DescriptionBox", "~", 5);

        GameObject sound = new GameObject("SoundManager");
        sound.AddComponent<SoundManager>().sfxSource = sound.AddComponent<AudioSource>();
        // Show finds this object by the name Music to report a mute.
        AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
        music.clip = Clip("music");
        music.Play();

        GameObject levelState = new GameObject("LevelState");
        // LevelText and RoomText are children of LevelState, so hiding LevelState also hides them
        // from Find; the two item labels have no parent.
        Label("LevelText", levelState);
        Label("RoomText", levelState);
        Label("ItemNameText", null);
        Label("ItemDescriptionText", null);
        // Each key must equal a panel object's name, including 'Escape Screen' with its space: Do
        // and Show count a panel as shown only while GameObject.Find finds an active object of
        // that name.
        buttons = new Dictionary<string, Dictionary<string, Action>>
        {
            ["MainMenu"] = new Dictionary<string, Action> { ["Start"] = ui.mainStartTask, ["Instructions"] = ui.mainInstructionsTask, ["About"] = ui.mainABoutTask, ["Exit"] = manager.mainExitTask },
            ["InstructionsScreen"] = new Dictionary<string, Action> { ["Back"] = ui.gotoMain },
            ["AboutScreen"] = new Dictionary<string, Action> { ["Back"] = ui.gotoMain },
            ["GameOverImage"] = new Dictionary<string, Action> { ["Retry"] = ui.gameOverRetryButton, ["Menu"] = ui.gameOverMainMenuButton },
            ["Escape Screen"] = new Dictionary<string, Action> { ["Music"] = ui.escapeMusicToggle, ["SFX"] = ui.escapeSFXToggle, ["Menu"] = ui.gameOverMainMenuButton, ["Exit"] = manager.mainExitTask },
        };
        foreach (string panel in buttons.Keys)
        {
            new GameObject(panel);
        }

        //the scene loads: Awake and Start, then the first frames
        Engine.Frame();
        // Sounds and banners from loading are dropped; Program prints the first view itself.
        Settle();
    }

    //presses a key for one frame, or a button of an active panel; returns what was heard and any banner shown on the way
    public static string Do(string word)
    {
        // TryGetValue resets button to null on a miss, so after the loop it is set only when the
        // loop broke on a match, the first active panel that has the word.
        Action button = null;
        foreach (KeyValuePair<string, Dictionary<string, Action>> panel in buttons)
        {
            if (GameObject.Find(panel.Key) != null && panel.Value.TryGetValue(word, out button))
            {
                break;
            }
        }
        if (button != null)
        {
            button();
        }
        else
        {
            // Any other word becomes a key name such as up or space; a word that names no key is
            // pressed all the same and matches nothing.
            Input.Press(word);
        }
        return Settle();
    }

    //runs frames until it is the player's turn again and nothing is waiting
    static string Settle()
    {
        StringBuilder log = new StringBuilder();
        // Fetched once before the loop; both instances must already exist, so Settle works only
        // after the components have woken.
        GameObject banner = GameManager.instance.levelImage;
        AudioSource sfx = SoundManager.instance.sfxSource;
        int frames = 0;
        do
        {
            // A banner is logged once, on the frame it turns on, with the view as it then looks,
            // though it may stay up for many frames.
            bool shown = banner.activeSelf;
            Engine.Frame();
            if (banner.activeSelf && !shown)
            {
                log.Append(Show());
            }
            if (sfx.isPlaying)
            {
                log.AppendLine("Sound: " + sfx.clip.name + ", pitch " + sfx.pitch.ToString("0.00"));
                // Stopping the clip after logging it keeps one play from being logged again on the
                // next frame.
                sfx.Stop();
            }
        } while ((Engine.Waiting || !GameManager.instance.playersTurn) && ++frames < 5000);
        return log.ToString();
    }

    //the view, then the active panels with their buttons
    public static string Show()
    {
        StringBuilder view = new StringBuilder(Engine.View(GameManager.instance.boardScript.columns, GameManager.instance.boardScript.rows));
        foreach (KeyValuePair<string, Dictionary<string, Action>> panel in buttons)
        {
            if (GameObject.Find(panel.Key) != null)
            {
                view.AppendLine(panel.Key + ": " + string.Join(" ", panel.Value.Keys));
            }
        }
        if (GameObject.Find("Music").GetComponent<AudioSource>().mute)
        {
            view.AppendLine("Music: muted");
        }
        return view.ToString();
    }

    static GameObject Sprite(string name, string glyph, int order, string tag = "Untagged")
    {
        // Example: Sprite("Wall", "#", 1, "Wall") gives a prefab tagged Wall whose renderer holds
        // a sprite named # at sorting order 1.
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        SpriteRenderer renderer = prefab.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite { name = glyph };
        renderer.sortingOrder = order;
        return prefab;
    }

    static GameObject Block(GameObject prefab)
    {
        prefab.layer = BlockingLayer;
        prefab.AddComponent<BoxCollider2D>();
        return prefab;
    }

    static GameObject Trigger(GameObject prefab)
    {
        prefab.AddComponent<BoxCollider2D>().isTrigger = true;
        return prefab;
    }

    //a blocking body that moves
    static GameObject Body(GameObject prefab)
    {
        Block(prefab).AddComponent<Rigidbody2D>();
        prefab.AddComponent<Animator>();
        return prefab;
    }

    static GameObject Enemy(string glyph, GameObject particle, AudioClip sound)
    {
        // Bosses come through here too, so every enemy has the same four-square range and
        // particle; only the glyph differs.
        GameObject prefab = Body(Sprite("Enemy", glyph, 3, "Enemy"));
        BasicEnemyType enemy = prefab.AddComponent<BasicEnemyType>();
        enemy.blockingLayer = 1 << BlockingLayer;
        enemy.attackRange = new List<Vector2> { new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(0, -1) };
        enemy.enemyAttackParticle = particle;
        enemy.attackSound = sound;
        return prefab;
    }

    static T Item<T>(string name, string type, string glyph, string description) where T : Item, new()
    {
        T item = Engine.Prefab(name).AddComponent<T>();
        item.itemName = name;
        item.itemType = type;
        item.description = description;
        item.itemSprite = Sprite(name, glyph, 6);
        return item;
    }

    static Armour Piece<T>(string name, string armourType, string glyph, string description) where T : Armour, new()
    {
        // itemType is always Armour; armourType holds the slot, such as Head or Feet.
        T piece = Item<T>(name, "Armour", glyph, description);
        piece.armourType = armourType;
        return piece;
    }

    static Item Drink(string name, string potionType, string glyph, string description, AudioClip sound)
    {
        Potion potion = Item<Potion>(name, "Misc", glyph, description);
        potion.potionType = potionType;
        potion.itemCount = 1;
        potion.drinkingSound = sound;
        return potion;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static void Label(string name, GameObject parent)
    {
        GameObject label = new GameObject(name);
        // A null parent keeps the label at the top level, where its own active flag alone decides
        // whether Find sees it.
        label.transform.SetParent(parent == null ? null : parent.transform);
        label.AddComponent<Text>();
    }
}
