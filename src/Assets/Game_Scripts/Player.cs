using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Player controller. It loads stats and gear from GameManager in Start and saves them back in
/// OnDisable, so they carry across scene reloads.
/// </summary>
public class Player : MonoBehaviour
{
    [HideInInspector]
    public bool moving; //whether the player is moving or not, used to determine if the player needs to wait for delay before their next move
    public float moveTime = 0.1f;           //Time it will take object to move, in seconds.
    public LayerMask blockingLayer;         //Layer on which collision will be checked, this refers to the walls
    [HideInInspector]
    public bool attacking; //whether the player is attacking or not
    public int hp;                           //Used to store player hitpoints total during level.
    [HideInInspector]
    public Weapon weapon; //reference to the equipped weapon
    public List<Item> inventory = new List<Item>(); //inventory which describes weapon, armour, and items
    [HideInInspector]
    public List<Armour> armour; //equipped armour
    [HideInInspector]
    public List<MiscItem> miscItems; //equipped miscitems
    [HideInInspector]
    public List<Item> inventoryItems; //player inventory

    private BoxCollider2D boxCollider;      //Used to store a reference to the Player's collider component.
    private Rigidbody2D rb2d;               //Used to store a reference to the Rigidbody2D component.
    private float inverseMoveTime;          //Used to make movement more efficient.
    private Animator animator;
    public bool setup; //whether the player is setting up the scene

    private int dir; //the direction facing compared to attack direction

    public bool lootOpened; //whether the player has opened the loot or not
    public bool hasPlayerMovedYet; //whether the player has moved yet or not, for the show inventory on start
    private bool lootSpawned; //whether the loot has spawned or not
    public GameObject lootSprite; //loot prefab
    private GameObject lootObject; //loot prefab instance
    public GameObject itemPopupSprite; //the animation for when the loot is revealed

    public float restartLevelDelay = 1f;        //Delay time in seconds to restart level.

    public bool escapeMenu; //whether the escape menu is active or not

    public AudioClip attackSound; //attack sound
    public AudioClip chestOpenSound; //chest open sound
    public AudioClip bossRoomSound; //boss room sound

    // Use this for initialization
    void Start()
    {
        GameManager.instance.playerObject = this;

        boxCollider = GetComponent<BoxCollider2D>();
        rb2d = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        inventoryItems = new List<Item>();
        armour = new List<Armour>();
        miscItems = new List<MiscItem>();

        //reset player hp
        hp = GameManager.instance.playerHp;
        weapon = GameManager.instance.playerWeapon;
        // These assign GameManager's lists by reference, replacing the lists made above. Edits to
        // armour and miscItems here also change GameManager's lists.
        inventory = GameManager.instance.playerInventory;
        armour = GameManager.instance.playerArmour;
        miscItems = GameManager.instance.playerMiscItems;

        //nullify slots for armour and misc items
        for(int i=0; i<4; i++)
        {
            if(armour.Count < 4)
            {
                armour.Add(null);
            }
        }

        for(int i=0; i<3; i++)
        {
            if(miscItems.Count < 3)
            {
                miscItems.Add(null);
            }
        }

        GameManager.instance.UIObject.equippedRender();

        // Arriving with 0 energy or less passes the turn straight away.
        CheckIfEndTurn();

        // With moveTime 0.1, the speed is 10 units per second, so a one-tile step takes about
        // 0.1s.
        inverseMoveTime = 1f / moveTime;

        // Facing codes are 1 north, 2 east, 3 south, 4 west, matching the animator's "dir"
        // parameter.
        dir = 3;

		if (activateArmour("StartRoom")) {
			// The StartRoom armour effect heals one hp but never above 3. For example, hp 2
			// becomes 3, and hp 3 stays 3.
			hp += hp >= 3 ? 0 : 1;
		}
    }

    //upon destroy scene
    void OnDisable()
    {
        GameManager.instance.playerHp = hp;
        GameManager.instance.playerInventory = inventory;
        GameManager.instance.playerMiscItems = miscItems;
        GameManager.instance.playerArmour = armour;
        GameManager.instance.playerWeapon = weapon;
    }

    // Update is called once per frame
    void Update()
    {
        //if it isn't the players turn, exit the function.
        if (!GameManager.instance.playersTurn || moving || GameManager.instance.enemiesMoving)
            return;

        // Input is blocked during a room transition (setup) and on the main menu. The death
        // restart check below still runs.
        if (!setup && !GameManager.instance.MainMenu)
        {
            getPlayerInput();
        }

        if(GameManager.instance.isDead)
        {
            if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.KeypadEnter) || Input.GetKey(KeyCode.Return))
            {
                Invoke("Restart", 0f);
            }
        }

        GameManager.instance.UIObject.setEnergyBar(GameManager.instance.playerEnergyPoints);
        GameManager.instance.UIObject.setHealthBar(hp);

        //spawn the lootSprite if it hasn't been spawned yet
        if(GameManager.instance.boardScript.enemies.Count <= 0 && !lootSpawned)
        {
            lootSpawned = true;
            lootObject = Instantiate(lootSprite, GameManager.instance.boardScript.playerStartLoc, Quaternion.identity);

            //if it's the boss room, unblock the exit
            if(GameManager.instance.boardScript.bossRoomActive)
            {
                // In the boss room, the exit stays blocked until every enemy is gone.
                Destroy(GameManager.instance.boardScript.bossBlockage);
            }
        }
    }

    //gets inputs from player
    private void getPlayerInput()
    {
        // Energy cost of this frame's action: 2 for an attack, 3 for closing the inventory. Moves
        // are charged separately in AttemptMove.
        int energyPoints = 0;

        if (!GameManager.instance.isDead)
        {
            //escape menu controller
            if (!GameManager.instance.UIObject.isInventoryActive)
            {
                // Escape toggles the escape menu only while the inventory is closed. With the
                // inventory open, Escape closes the inventory instead.
                if (Input.GetKeyDown(KeyCode.Escape) && !escapeMenu)
                {
                    GameManager.instance.escapeMenuImage.SetActive(true);
                    escapeMenu = true;
                }

                else if (Input.GetKeyDown(KeyCode.Escape) && escapeMenu)
                {
                    GameManager.instance.escapeMenuImage.SetActive(false);
                    escapeMenu = false;
                }
            }
        }

        if (!GameManager.instance.isDead && !escapeMenu)
        {
            //check if inventory is open, disable all controls for player to move / attack during inventory open
            if (!GameManager.instance.UIObject.isInventoryActive)
            {
                //move controller
                if (Input.GetKey("w") && !moving)
                {
                    dir = 1;
                    AttemptMove(0, 1);
                }
                else if (Input.GetKey("a") && !moving)
                {
                    dir = 4;
                    AttemptMove(-1, 0);
                }
                else if (Input.GetKey("s") && !moving)
                {
                    dir = 3;
                    AttemptMove(0, -1);
                }
                else if (Input.GetKey("d") && !moving)
                {
                    dir = 2;
                    AttemptMove(1, 0);
                }

                //attack controller (inputs are for player keys to attack left, right, up, down)
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    weapon.attack(0, 1);
                    dir = 1;
                    energyPoints = 2;
                    animator.SetTrigger("PlayerAttackNorth");
                }
                else if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    weapon.attack(-1, 0);
                    dir = 4;
                    energyPoints = 2;
                    animator.SetTrigger("PlayerAttackWest");
                }
                else if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    weapon.attack(0, -1);
                    dir = 3;
                    energyPoints = 2;
                    animator.SetTrigger("PlayerAttackSouth");
                }
                else if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    weapon.attack(1, 0);
                    dir = 2;
                    energyPoints = 2;
                    animator.SetTrigger("PlayerAttackEast");
                }

                // Sent every frame so the idle pose faces the last move or attack direction.
                animator.SetInteger("dir", dir);

                //misc item hot keys controller (used while the inventory is closed)
                if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
                {
                    // Empty hotkey slots hold the null padding added in Start.
                    if (miscItems[0] != null)
                    {
                        miscItems[0].activate();
                    }

                }
                else if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
                {
                    if (miscItems[1] != null)
                    {
                        miscItems[1].activate();
                    }
                }
                else if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
                {
                    if (miscItems[2] != null)
                    {
                        miscItems[2].activate();
                    }
                }

                //end turn shortcut (the c key)
                if (Input.GetKeyDown("c"))
                {
                    // Ending the turn with c skips the armour roll and drops energy straight to 0.
                    GameManager.instance.playerEnergyPoints = 0;
                    CheckIfEndTurn();
                }
            }

            //if inventory is open, these controls become active
            else
            {
                //shortcut keys
                //move input
                Vector2 selection = new Vector2(0, 0); //selection is vector 2 as it is x and y movement on the inventory panel
                // When several keys are pressed in one frame, later checks overwrite earlier ones.
                // For example, w and d together give (1, 0).
                if (Input.GetKeyDown("w") || Input.GetKeyDown(KeyCode.UpArrow))
                {
                    selection = new Vector2(0, 1);
                }

                if (Input.GetKeyDown("a") || Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    selection = new Vector2(-1, 0);
                }

                if (Input.GetKeyDown("s") || Input.GetKeyDown(KeyCode.DownArrow))
                {
                    selection = new Vector2(0, -1);
                }

                if (Input.GetKeyDown("d") || Input.GetKeyDown(KeyCode.RightArrow))
                {
                    selection = new Vector2(1, 0);
                }

                //select / deselect an item to quip (this is done via those buttons)
                if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
                {
                    // swapItem returns the new inventory and hands back the weapon and armour
                    // through the out parameters.
                    inventory = (GameManager.instance.UIObject.swapItem(inventory, weapon, armour, out weapon, out armour));
                }

                //attempt to move the square selection
                //this is mostly for resetting the shade though
                if (GameManager.instance.UIObject.isInventoryActive && selection != new Vector2(0, 0))
                {
                    // A zero selection means no direction key was pressed, so the cursor isn't
                    // moved.
                    GameManager.instance.UIObject.moveSelectInventory((int)selection.x, (int)selection.y);
                }      

                //swap misc item out with a HOTKEY (same function but it swaps with the slot hotkey instead of the mouse cursor)
                if (Input.GetKeyDown(KeyCode.Alpha1) || Input.GetKeyDown(KeyCode.Keypad1))
                {
                    inventory = GameManager.instance.UIObject.swapItemHot(inventory, miscItems, out miscItems, 0);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha2) || Input.GetKeyDown(KeyCode.Keypad2))
                {
                    inventory = GameManager.instance.UIObject.swapItemHot(inventory, miscItems, out miscItems, 1);
                }
                else if (Input.GetKeyDown(KeyCode.Alpha3) || Input.GetKeyDown(KeyCode.Keypad3))
                {
                    inventory = GameManager.instance.UIObject.swapItemHot(inventory, miscItems, out miscItems, 2);
                }
            }

            //toggle inventory open and close button
            if (Input.GetKeyDown("i"))
            {
                GameManager.instance.UIObject.inventoryUpdate(inventory);
                GameManager.instance.UIObject.inventorySetActive("Toggle");
                // Opening is free. Closing costs 3 energy, a whole default turn, once the player
                // has acted. The first close before any move is free and only sets
                // hasPlayerMovedYet, so checking gear at the start costs nothing.
                if (hasPlayerMovedYet)
                {
                    if (!GameManager.instance.UIObject.isInventoryActive)
                    {
                        energyPoints = 3;
                    }
                }

                else
                {
                    if (!GameManager.instance.UIObject.isInventoryActive)
                    {
                        hasPlayerMovedYet = true;
                    }
                }
            }

            //also close the inventory upon the escape key
            if (Input.GetKeyDown(KeyCode.Escape) && GameManager.instance.UIObject.isInventoryActive)
            {
                GameManager.instance.UIObject.inventorySetActive("Close");
                if (hasPlayerMovedYet)
                {
                    if (!GameManager.instance.UIObject.isInventoryActive)
                    {
                        energyPoints = 3;
                    }
                }

                else
                {
                    if (!GameManager.instance.UIObject.isInventoryActive)
                    {
                        hasPlayerMovedYet = true;
                    }
                }
            }

            //if an energy point has been altered, activate the turn delay function and check if the player needs to end its turn
            if (energyPoints > 0)
            {
                // TurnDelay blocks input for turnTime, 0.35s by default. An EnergyUsed armour roll
                // can waive the whole cost. Otherwise energy can go negative, for example 1 - 2 =
                // -1, which CheckIfEndTurn treats as 0.
                StartCoroutine(TurnDelay(GameManager.instance.turnTime));

                //activate the armour if the 'EnergyUsed' event is there
                if (!activateArmour("EnergyUsed"))
                {
                    GameManager.instance.playerEnergyPoints -= energyPoints;
                }
                CheckIfEndTurn();

                hasPlayerMovedYet = true;
            }
        }

        //if the player is dead and they want to restart from their death (via the space or keypad enter key)
        //this mostly has to do with room restarts
        else if(GameManager.instance.isDead)
        {
            if(Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.KeypadEnter))
            {
                print("pressed");
                Invoke("Restart", 0f);
            }
        }
    }

    //move in the direction given by two integers
    private void AttemptMove(int xDir, int yDir)
    {
        // Only a successful step costs energy. Walking into a wall is free.
        if (!moving && !GameManager.instance.enemiesMoving)
        {
            //if there are armour effects such as 'EnergyUsed' armour activation, a chance is made to not deduct the energy
            //otherwise, the move is made and energy is detracted
            if (Move(xDir, yDir))
            {
                if (!activateArmour("EnergyUsed"))
                {
                    GameManager.instance.playerEnergyPoints--;
                }

                hasPlayerMovedYet = true;

                CheckIfEndTurn();
            }
        }
    }

    //move one unit in the given direction if nothing blocks the way
    protected bool Move(int xDir, int yDir) 
    {
        //Store start position to move from, based on objects current transform position.
        Vector3 start = transform.position;

        // Calculate end position based on the direction parameters passed in when calling Move.
        Vector3 end = start + new Vector3(xDir, yDir);

        // Disable the boxCollider so that linecast doesn't hit this object's own collider.
        boxCollider.enabled = false;

        // Cast a line from start point to end point checking collision on blockingLayer.
        RaycastHit2D hit = Physics2D.Linecast(start, end, blockingLayer);

        // Re-enable boxCollider after linecast
        boxCollider.enabled = true;

        //Check if anything was hit
        if (hit.transform == null)
        {
            //the animations that are set based on the x and y direction to determine which direction is the player facing and the walk trige 
            if(xDir == 0 && yDir == 1)
            {
                // The facing and walk trigger are set only when the path is clear. A blocked move
                // leaves the facing unchanged.
                dir = 1;
                animator.SetInteger("dir", dir);
                animator.SetTrigger("PlayerWalkNorth");
            }

            if (xDir == 0 && yDir == -1)
            {
                dir = 3;
                animator.SetInteger("dir", dir);
                animator.SetTrigger("PlayerWalkSouth");
            }

            if (xDir == 1 && yDir == 0)
            {
                dir = 2;
                animator.SetInteger("dir", dir);
                animator.SetTrigger("PlayerWalkEast");
            }

            if (xDir == -1 && yDir == 0)
            {
                dir = 4;
                animator.SetInteger("dir", dir);
                animator.SetTrigger("PlayerWalkWest");
            }

            //start the turn delay and move objects along one unit smoothly which the smooth movement function
            StartCoroutine(TurnDelay(GameManager.instance.turnTime));

            //smooth movement one unit at a time
            StartCoroutine(SmoothMovement(end));

            //return true
            return true;
        }

        //return false
        return false;
    }

    //check if the player needs to pass their turn
    //the only time the player can pass their turn is if they have 0 energy left
    public void CheckIfEndTurn()
    {
        if(GameManager.instance.playerEnergyPoints <= 0)
        {
            GameManager.instance.playersTurn = false;
        }

        else
        {
            GameManager.instance.playersTurn = true;
        }
    }

    //coroutine which moves the object one unit at a time smoothly
    protected IEnumerator SmoothMovement(Vector3 end)
    {
        //get the distance left to the end position
        float remainingDistance = (transform.position - end).magnitude;

        // MoveTowards never overshoots, so the distance reaches exactly zero. At 10 units per
        // second and a 0.016s frame, each step is 0.16, so one tile takes about 7 frames.
        while(remainingDistance > float.Epsilon)
        {
            //smooth move
            Vector3 newPosition = Vector3.MoveTowards(rb2d.position, end, inverseMoveTime * Time.deltaTime);

            //perform smooth move using rigidbody
            rb2d.MovePosition(newPosition);

            //get distance left to see if the object has moved the tile yet
            remainingDistance = (transform.position - end).magnitude;

            //return and loop until remainingDistance is close enough to zero to end the function
            yield return null;
        }
    }

    //co-routine which deals with how long a turn takes from start to finish
    protected IEnumerator TurnDelay(float time)
    {
		//start movement
        moving = true;

        //WaitForSeconds the time passed in considering that real time should be used
        yield return new WaitForSecondsRealtime(time);

        //end of movement
        moving = false;
    }

    //used for the room change function, detects if it's a boss room or not
    protected IEnumerator TurnDelayAlt(float time)
    {
        moving = true;
        // This runs before Restart increments currentRoom, so it shows the upcoming room. For
        // example, currentRoom 2 shows "Room 3". Past lastRoom, it shows the next level and room
        // 1.
        GameManager.instance.levelText.text = "Level " + (GameManager.instance.currentRoom > GameManager.instance.lastRoom ? GameManager.instance.level+1 : GameManager.instance.level);
        GameManager.instance.roomText.text = "Room " + (GameManager.instance.currentRoom > GameManager.instance.lastRoom ? 1 : GameManager.instance.currentRoom+1);

        // currentRoom >= lastRoom means the next room is the boss room. With lastRoom 5, leaving
        // room 5 shows "Boss Room".
        if(GameManager.instance.currentRoom > GameManager.instance.lastRoom-1)
        {
            GameManager.instance.levelText.text = "Boss Room";
            GameManager.instance.roomText.text = string.Empty;
            SoundManager.instance.PlaySingle(bossRoomSound);
        }

        GameManager.instance.levelImage.SetActive(true);

        yield return new WaitForSecondsRealtime(time);
        moving = false;
    }

    //take damage upon enemy attack
    public void TakeDamage(int damage)
    {
        //BUT first, check if there are any passive armour effects
        if (!activateArmour("EnemyAttack"))
        {
            // A successful EnemyAttack roll blocks the whole hit. Otherwise hp can drop below
            // zero.
            hp -= damage;
        }

        GameManager.instance.UIObject.setHealthBar(hp);
        IsGameOver();
    } 

    //code to activate the armour effects
    public bool activateArmour(string ev)
    {
        //add all 'chances' of a random 0 - 100 success rate, if the result is less than the chance, the function is activated
        int chance = 0;

        for(int i=0; i<armour.Count; i++)
        {
            // Sums each equipped piece's chance for this event, with empty slots adding 0. For
            // example, 15 + 10 gives a 25% chance. Random.Range(0, 100) yields 0 to 99, so a total
            // of 100 or more always triggers and 0 never does.
            chance += armour[i] == null ? 0 : armour[i].defend(ev);
        }

        //if less than chance, return true
        if(Random.Range(0, 100) < chance)
        {
            return true;
        }

        //otherwise, the else function is not completed
        else
        {
            return false;
        }
    }

    //upon collision with the exit / loot
    private void OnTriggerEnter2D(Collider2D other)
    {
        //if its the exit, then move to the next room and reset the player for the 'prepare for level' function
        if(other.tag == "Exit")
        {
            // setup blocks input during the transition. Restart runs after restartLevelDelay (1s)
            // and hides the banner, while moving stays true until the 1.25s TurnDelayAlt ends.
            setup = true;

            StartCoroutine(TurnDelayAlt(1.25f));

            // Energy is refilled so the next room starts with a full turn.
            GameManager.instance.playerEnergyPoints = 3;

            Invoke("Restart", restartLevelDelay);

            //destroy the loot so only one exists per room
            Destroy(lootObject);
            lootOpened = false;
        }

        //otherwise, open the chest for an item
        else if(other.tag == "Loot" && !lootOpened)
        {
            //prepare for openning chest
            if(GameManager.instance.sfxPlaying)
            {
                SoundManager.instance.PlaySingle(chestOpenSound); //ChestOppened sound here
            }
            GameObject itemSprite;
            itemSprite = Instantiate(itemPopupSprite, GameManager.instance.boardScript.playerStartLoc, Quaternion.identity); //prepare for popup
            Destroy(itemSprite, 1f);
            Animator animator = lootObject.GetComponent<Animator>();

            //trigger the chest open animation
            animator.SetTrigger("ChestOpened");

            //confirm the chest has been oppened
            lootOpened = true;

            //the chest has a 20% chance of giving back a weapon or armour
            //this is further broken down into a 50/50 chance whether its an armour or a weapon
            if(Random.Range(0, 5) == 0)
            {
                //check if its armour or weapon
				if (Random.Range (0, 2) == 0) {
					inventory.Add (chooseItem ("Weapon"));
				} else {
					inventory.Add (chooseItem ("Armour"));
				}
            }

            //otherwise, a misc item is given back
            else
            {
                inventory.Add(GameManager.instance.allMisc[Random.Range(0, GameManager.instance.allMisc.Count)]);
            }

            //bosses award an additional armour or weapon piece
            if(GameManager.instance.boardScript.bossRoomActive)
            {
				if (Random.Range (0, 2) == 0) {
					inventory.Add (chooseItem ("Weapon"));
				} else {
					inventory.Add (chooseItem ("Armour"));
				}
            }
        }
    }

    //choose an item based on the inventory constraints (ie. item can't be equipped or currently be in the inventory; artifact: duplicates ok)
    private Item chooseItem(string type)
    {
        // Offers only weapons or armour not already in the inventory or equipped. If every piece
        // is owned, a misc item is returned instead, and misc items may repeat.
        List<Item> availableItems = new List<Item>();

        if(type == "Weapon")
        {
            List<Item> temp = new List<Item>(inventory);
            temp.Add(weapon);

            for(int i=0; i<GameManager.instance.allWeapons.Count; i++)
            {
                if(!temp.Contains(GameManager.instance.allWeapons[i]))
                {
                    availableItems.Add(GameManager.instance.allWeapons[i]);
                }
            }
        }

        else if(type == "Armour")
        {
            List<Item> temp = new List<Item>(inventory);
            for(int i=0; i<armour.Count; i++)
            {
                // The null padding slots are added too, but no catalogue entry is null, so they
                // exclude nothing.
                temp.Add(armour[i]);
            }

            for(int i=0; i<GameManager.instance.allArmour.Count; i++)
            {
                if(!temp.Contains(GameManager.instance.allArmour[i]))
                {
                    availableItems.Add(GameManager.instance.allArmour[i]);
                }
            }
        }

        //returns a random item from the available items list
        if (availableItems.Count > 0)
        {
            return availableItems[Random.Range(0, availableItems.Count)];
        }

        //if there's no available items, then a misc item is returned
        else
        {
            return GameManager.instance.allMisc[Random.Range(0, GameManager.instance.allMisc.Count)];
        }
    }

    //detect if the game is over
    private void IsGameOver()
    {
        // In devMode, hp can fall to 0 or below without ending the game.
        if(hp <= 0 && !GameManager.instance.devMode)
        {
            GameManager.instance.isDead = true;
            GameManager.instance.gameOverImage.SetActive(true);

            ResetVariables();
        }
    }

    //reset variables for restarting the game
    public void ResetVariables()
    {
        // Copies the start lists so play after a restart doesn't alter the saved starting gear.
        armour = new List<Armour>(GameManager.instance.startArmour);
        miscItems = new List<MiscItem>(GameManager.instance.startMisc);
        inventory = new List<Item>(GameManager.instance.startInvent);
        weapon = GameManager.instance.startWeapon;
        GameManager.instance.UIObject.resetEquipped();
        GameManager.instance.UIObject.equippedRender();

        //reset some variables
        lootOpened = false;
        // Set to 0 because Restart adds 1, so a restart after death begins at room 1 of level 1.
        GameManager.instance.currentRoom = 0;
        GameManager.instance.level = 1;

        hp = 3;
        GameManager.instance.playerHp = 3;
        GameManager.instance.playerEnergyPoints = 3;
    }

    //restart or moves onto the next room
    public void Restart()
    {
        Destroy(lootObject);
        lootOpened = false;

        //used to destroy all enemies in the scene
        while(GameManager.instance.boardScript.enemies.Count > 0)
        {
            Enemy item = GameManager.instance.boardScript.enemies[0];
            item.gameObject.SetActive(false);
            GameManager.instance.boardScript.enemies.Remove(item);
            Destroy(item);
        }

        // With lastRoom 5, rooms 1 to 5 are normal rooms and the 6th exit loads the boss room.
        // currentRoom then returns to 0, so the next exit gives room 1 of the next level.
        GameManager.instance.currentRoom += 1;

        //boss room setup check
        if(GameManager.instance.currentRoom > GameManager.instance.lastRoom)
        {
            GameManager.instance.boardScript.roomDestroy();
            GameManager.instance.boardScript.SetupBossRoom(GameManager.instance.level);
            GameManager.instance.currentRoom = 0;
            GameManager.instance.level += 1;
        }
        
        //if it isn't a boss room, simply change the room
        else
        {
            GameManager.instance.boardScript.roomDestroy();
            GameManager.instance.boardScript.SetupScene(GameManager.instance.level);
        }

        GameManager.instance.levelImage.SetActive(false);

        if (GameManager.instance.isDead)
        {
            GameManager.instance.gameOverImage.SetActive(false);
            GameManager.instance.isDead = false;
        }

        setup = false;
    }
}
