using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Singleton that outlives scene loads and holds the player's stats, equipment and room progress
/// between rooms. Player copies this state in Start and writes it back in OnDisable.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;

    [HideInInspector]
    public bool playersTurn = true; //boolean which defines if it is the players turn right now
    public bool devMode; //boolean which toggles dev mode on and off, gives player access to all items inventory etc

    public BoardManager boardScript; //reference to the board script manager created by the game manager

    public int playerEnergyPoints = 3; //player starts the game with three energy points, used for scaling up the game by being able to give the player extra action points per turn
    public int playerHp = 3; //player starts every level with three hitpoints
    public float turnTime = 0.35f; //the delay between each player movement, allows for smoother transition between the move instructions
    public float turnDelay = 0.2f; //delay between each enemy movement time, also allows for smoother transition between actions
    [HideInInspector]
    public bool enemiesMoving; //defines if they're enemies moving, this is useful as it doesn't allow the player to move when the enemies are moving

    public List<Item> playerInventory;
    public Weapon playerWeapon;
    public List<Armour> playerArmour;
    [HideInInspector]
    public List<MiscItem> playerMiscItems;
    [HideInInspector]
    public Player playerObject;

    //lists of all of the items, mostly for chests
    public List<Item> allWeapons;
    public List<Item> allArmour;
    public List<Item> allMisc;

    //starting equipment, this is important because of the restart function
    public List<Armour> startArmour;
    public Weapon startWeapon;
    public List<MiscItem> startMisc;
    public List<Item> startInvent;

    public bool hasGameStarted; //boolean which checks if the game has started or not
    [HideInInspector]
    public UI UIObject; //reference to UI script

    public int level = 1; //default level
    public int currentRoom = 1; //defines which room the player is in
    public int lastRoom = 5; //the room after this one is the boss room

    public List<BoardManager> rooms; //each room is stored within a list which can then be changed throughout the game

    public Vector2 prevExit; //location of the last exit

    //UI images
    [HideInInspector]
    public GameObject levelImage;
    [HideInInspector]
    public Text levelText;
    [HideInInspector]
    public Text roomText;
    [HideInInspector]
    public GameObject gameOverImage;
    [HideInInspector]
    public bool isDead;

    public bool MainMenu = true;
    [HideInInspector]
    public GameObject mainMenuImage;
    [HideInInspector]
    public GameObject escapeMenuImage;
    [HideInInspector]
    public GameObject instructionsImage;
    [HideInInspector]
    public GameObject aboutImage;

    //sound variables
    public bool musicPlaying = true;
    public bool sfxPlaying = true;

    void Awake()
    {
        //create an instance of the game manager so it doesn't just vanish between scene changes
        if (instance == null)
        {
            instance = this;
        }

        else if (instance != this)
        {
            // Destroy is deferred to the end of the frame. Without the return, the duplicate would
            // finish Awake, find the UI panels again and overwrite instance.escapeMenuImage.
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        //get the component references
        boardScript = GetComponent<BoardManager>();
        // The exit starts on the right-most column, middle row, using integer division. For
        // example, 8 columns and 8 rows give (7, 3).
        prevExit = new Vector2(boardScript.columns - 1, ((boardScript.rows - 1) / 2));
        boardScript.SetupScene(level);
        UIObject = GetComponent<UI>();

        //get game objects (ie. UI panels)
        levelImage = GameObject.Find("LevelState");
        // GameObject.Find only returns active objects, so each panel is looked up while still
        // active and only then hidden with SetActive(false).
        levelText = GameObject.Find("LevelText").GetComponent<Text>();
        roomText = GameObject.Find("RoomText").GetComponent<Text>();
        gameOverImage = GameObject.Find("GameOverImage");
        gameOverImage.SetActive(false);
        mainMenuImage = GameObject.Find("MainMenu");
        mainMenuImage.SetActive(true);
        instructionsImage = GameObject.Find("InstructionsScreen");
        instructionsImage.SetActive(false);
        aboutImage = GameObject.Find("AboutScreen");
        aboutImage.SetActive(false);
        instance.escapeMenuImage = GameObject.Find("Escape Screen");
        instance.escapeMenuImage.SetActive(false);

        levelImage.SetActive(false);

        //set the start variables for all equipment in order to have the restart feature
        startArmour = new List<Armour>(playerArmour);
        startWeapon = playerWeapon;
        startMisc = new List<MiscItem>(playerMiscItems);
        startInvent = new List<Item>(playerInventory);
    }

    //used for the exit button on the escape menu
    public void mainExitTask()
    {
        Application.Quit();
    }

    //change to a specific room (mainly used for a set change rather than a minor one (ie. next room) see changeRoom)
    public void setRoom(int num)
    {
        // Matches on each board's room field, not on the list index; the first match wins. If
        // nothing matches, boardScript is left unchanged.
        for(int i=0; i<rooms.Count; i++)
        {
            print(i);
            print(rooms[i].room);
            if(rooms[i].room == num)
            {
                boardScript = rooms[i];
                return;
            }
        }
        print("ERROR: ROOM NOT FOUND IN LIST");
    }

    //same as set room but deactivates the previous room and activates the next room
    public void changeRoom(int num)
    {
        // Disables the current board before switching. If no room matches, the current room stays
        // enabled and active.
        for (int i = 0; i < rooms.Count; i++)
        {
			if (rooms[i].room == num) 
			{
                boardScript.roomDisable();
				boardScript = rooms[i];
                boardScript.roomEnable();
                return;
            }
        }
        print("ERROR: ROOM NOT FOUND IN LIST");
    }

    void createLevel()
    {
        for(int i=0; i<5; i++)
        {
            BoardManager temp = GetComponent<BoardManager>();
            temp.room = i;
            print(temp.room);
            temp.SetupScene(level);
            temp.roomDisable();
            rooms.Add(temp);
            temp = null;
        }
    }

    //adds the enemy to a list for moving them in and out of the scenes
    public void AddEnemyToList(Enemy script)
    {
        // The enemy joins whichever board is current at the time of the call.
        boardScript.enemies.Add(script);
    }

    //update is used to start the enemy movement once the player's turn is over
    void Update()
    {
        // enemiesMoving is set on the first line of MoveEnemies, before its first yield, so later
        // frames don't start a second enemy phase.
        if (playersTurn || enemiesMoving)
        {
            return;
        }

        StartCoroutine(MoveEnemies());
    }

    IEnumerator MoveEnemies()
    {
        enemiesMoving = true;

        yield return new WaitForSeconds(turnDelay);

        // With no enemies, the phase still lasts two delays, for example 0.2 + 0.2 = 0.4s, so the
        // turn change isn't instant.
        if(boardScript.enemies.Count == 0)
        {
            yield return new WaitForSeconds(turnDelay);
        }

        // Enemies act one at a time in list order, each waiting its own moveTime before the next.
        for(int i=0; i<boardScript.enemies.Count; i++)
        {
            boardScript.enemies[i].MoveEnemy();
            yield return new WaitForSeconds(boardScript.enemies[i].moveTime);
        }

        // Energy is refilled to a fixed 3 before playersTurn is set, so the player never gets a
        // turn with no energy.
        playerEnergyPoints = 3;
        playersTurn = true;

        enemiesMoving = false;

        UIObject.setEnergyBar(playerEnergyPoints);
    }
}
