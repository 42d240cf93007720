/*
 * Builds and drives the on-screen HUD and inventory screen from sprite objects that Awake
 * instantiates and parents under a new "UI" holder object. Health and energy bars are pairs of
 * full and empty sprites switched by a count. Eight equipment slots (four armour, one weapon,
 * three misc) are drawn both on a bottom-row hotbar and beside a 5x5 inventory grid. The grid
 * shows five rows of the player's item list starting at row scroll, and swapItem, swapItemHot and
 * setText all map the cursor position selected to a list index with the same formula.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UI : MonoBehaviour
{
    /// <summary>
    /// Board height in tiles, and the bars sit on row rows - 1 (y 10). The init methods set it
    /// again because Awake calls them before its own assignment.
    /// </summary>
    private int rows; //11
    /// <summary>
    /// Board width in tiles. The energy bar, the green hotbar slots and the red slot are placed
    /// relative to it, so it must already be 15 when initHotBar runs.
    /// </summary>
    private int cols; //15
    public GameObject healthSprite;
    public GameObject emptySprite;
    public GameObject energySprite;
    public GameObject hotbarSprite;
    public GameObject redHotbarSprite;
    public GameObject blueHotbarSprite;
    public GameObject greenHotbarSprite;
    public GameObject yellowHotbarSprite;
    public GameObject descBox;
    public bool isInventoryActive;

    [HideInInspector]
    public GameObject highlight;
    /// <summary>
    /// Cursor position in world units: x runs 6.5 to 10.5 (column = x - 6.5) and y runs 3 to 7 (row
    /// = 7 - y, with row 0 at the top).
    /// </summary>
    public Vector2 selected;

    [HideInInspector]
    public GameObject descBoxObject;
    private Transform UIHolder;
    private Text nameText;
    private Text descText;

    /// <summary>
    /// Number of five-item rows scrolled past, so the grid shows list entries scroll*5 through
    /// scroll*5 + 24.
    /// </summary>
    public int scroll;

    public GameObject EmptySprite
    {
        get { return emptySprite; }
        set { emptySprite = value; }
    }

    public List<GameObject> healthBar = new List<GameObject> { };
    public List<GameObject> emptyHealthBar = new List<GameObject> { };
    public List<GameObject> energyBar = new List<GameObject> { };
    public List<GameObject> emptyEnergyBar = new List<GameObject> { };
    /// <summary>
    /// Hotbar backgrounds in creation order: four blue, three green, then red. This order differs
    /// from the 0-7 slot numbering used by hotbarIcons.
    /// </summary>
    public List<GameObject> hotbarBar = new List<GameObject> { };

    private int inventRows = 5;
    private int inventCols = 5;
    /// <summary>
    /// 25 cell backgrounds indexed column*5 + j as created, where the column is at x = column + 6.5
    /// and j counts rows upward from y 3.
    /// </summary>
    public List<GameObject> inventoryGrid = new List<GameObject> { };
    /// <summary>
    /// Icons for the 25 visible cells, indexed row*5 + column with row 0 at the top (y 7). A null
    /// entry means an empty cell.
    /// </summary>
    public List<GameObject> inventoryItems = new List<GameObject> { };
    /// <summary>
    /// Eight equipment slot backgrounds in slot order: 0-3 armour (blue), 4 weapon (red), 5-7 misc
    /// (green).
    /// </summary>
    public List<GameObject> inventoryEquiped = new List<GameObject> { };
    public List<GameObject> inventoryEquippedItems = new List<GameObject> { };
    /// <summary>
    /// One hotbar icon per equipment slot, using the same 0-7 numbering as inventoryEquippedItems.
    /// </summary>
    public GameObject[] hotbarIcons = new GameObject[8];

    void Awake()
    {
        // Keeps this component's own object alive across scene loads.
        DontDestroyOnLoad(transform.gameObject);
        UIHolder = new GameObject("UI").transform;

        nameText = GameObject.Find("ItemNameText").GetComponent<Text>();
        descText = GameObject.Find("ItemDescriptionText").GetComponent<Text>();
        // Call order matters: initHotBar reads cols, which stays 0 until initHealthBar or
        // initEnergyBar sets it to 15.
        initHealthBar();
        initEnergyBar();
        initHotBar();
        initInventory();

        rows = 11;
        cols = 15;
        nameText.text = string.Empty;
        descText.text = string.Empty;
    }
    /// <summary>
    /// Retry after death: clears the dead flag, hides both menus, then resets and restarts the
    /// player.
    /// </summary>
    public void gameOverRetryButton()
    {
        GameManager.instance.isDead = false;
        GameManager.instance.gameOverImage.SetActive(false);
        GameManager.instance.escapeMenuImage.SetActive(false);
        GameManager.instance.playerObject.ResetVariables();
        GameManager.instance.playerObject.Restart();
    }
    public void mainStartTask()
    {
        GameManager.instance.MainMenu = false;
        GameManager.instance.mainMenuImage.SetActive(false);
        GameManager.instance.playerObject.ResetVariables();
        GameManager.instance.playerObject.Restart();
        
    }

    /// <summary>
    /// Returns from the instructions or about screen by hiding both and showing the main menu
    /// image.
    /// </summary>
    public void gotoMain()
    {
        GameManager.instance.instructionsImage.SetActive(false);
        GameManager.instance.aboutImage.SetActive(false);
        GameManager.instance.mainMenuImage.SetActive(true);
    }

    public void mainInstructionsTask()
    {
        GameManager.instance.instructionsImage.SetActive(true);
        GameManager.instance.mainMenuImage.SetActive(false);
    }

    public void mainABoutTask()
    {
        GameManager.instance.aboutImage.SetActive(true);
        GameManager.instance.mainMenuImage.SetActive(false);
    }

    /// <summary>
    /// Unlike retry, this does not reset or restart the player. It only hides the death and escape
    /// menus and returns to the main menu state.
    /// </summary>
    public void gameOverMainMenuButton()
    {
        GameManager.instance.isDead = false;
        GameManager.instance.escapeMenuImage.SetActive(false);
        GameManager.instance.gameOverImage.SetActive(false);
        GameManager.instance.MainMenu = true;
        GameManager.instance.mainMenuImage.SetActive(true);
    }

    /// <summary>
    /// Flips the music flag and sets the mute state of the AudioSource on the "Music" object to
    /// match it.
    /// </summary>
    public void escapeMusicToggle()
    {
        GameManager.instance.musicPlaying = !GameManager.instance.musicPlaying;
        AudioSource s = GameObject.Find("Music").GetComponent<AudioSource>();
        if (GameManager.instance.musicPlaying)
        {
            s.mute = false;
        }
        else
        {
            s.mute = true;
        }
    }

    /// <summary>
    /// Only the flag changes here; Weapon.attack reads sfxPlaying before it plays the attack sound.
    /// </summary>
    public void escapeSFXToggle()
    {
        GameManager.instance.sfxPlaying = !GameManager.instance.sfxPlaying;
    }

    /// <summary>
    /// Creates three full and three empty health pips at x 2, 3 and 4 on row 10, all hidden until
    /// setHealthBar picks which sprite of each pair shows.
    /// </summary>
    private void initHealthBar()
    {
        rows = 11;
        cols = 15;
        for (int i = 0; i < 3; i++)
        {
            GameObject instance = Instantiate(healthSprite, new Vector2(i + 2, rows - 1), Quaternion.identity);
            instance.transform.SetParent(UIHolder);
            instance.SetActive(false);
            healthBar.Add(instance);
            instance = Instantiate(emptySprite, new Vector2(i + 2, rows - 1), Quaternion.identity);
            instance.transform.SetParent(UIHolder);
            instance.SetActive(false);
            emptyHealthBar.Add(instance);
        }
    }

    /// <summary>
    /// Places three energy pips at x = cols - 5 + i, that is 10, 11 and 12 on row 10, each with a
    /// hidden empty twin as in the health bar.
    /// </summary>
    private void initEnergyBar()
    {
        rows = 11;
        cols = 15;
        for (int i = 0; i < 3; i++)
        {
            GameObject instance = Instantiate(energySprite, new Vector2(cols - 5 + i, rows - 1), Quaternion.identity);
            instance.transform.SetParent(UIHolder);
            instance.SetActive(false);
            energyBar.Add(instance);
            instance = Instantiate(emptySprite, new Vector2(cols - 5 + i, rows - 1), Quaternion.identity);
            instance.transform.SetParent(UIHolder);
            instance.SetActive(false);
            emptyEnergyBar.Add(instance);
        }
    }

    /// <summary>
    /// Bottom-row backgrounds: blue at x 1.5 to 4.5, green at 11 to 13 (cols - 4 + i) and red at 9
    /// (cols - 6). These match the hotbar positions that changeEquippedIcon gives slots 0-3, 5-7
    /// and 4.
    /// </summary>
    private void initHotBar()
    {
        GameObject instance;
        for (int i = 0; i < 4; i++)
        {
            instance = Instantiate(blueHotbarSprite, new Vector2(1.5f + i, 0), Quaternion.identity);
            instance.transform.SetParent(UIHolder);
            hotbarBar.Add(instance);
        }
        for (int i = 0; i < 3; i++)
        {
            instance = Instantiate(greenHotbarSprite, new Vector2(cols - 4 + i, 0), Quaternion.identity);
            instance.transform.SetParent(UIHolder);
            hotbarBar.Add(instance);
        }
        instance = Instantiate(redHotbarSprite, new Vector2(cols - 6, 0), Quaternion.identity);
        instance.transform.SetParent(UIHolder);
        hotbarBar.Add(instance);
    }

    private void initInventory()
    {
        // The cursor starts on the top-left cell (column 0, row 0), and its highlight stays hidden
        // until the inventory opens.
        selected = new Vector2(6.5f, 7 - 0);
        highlight = Instantiate(yellowHotbarSprite, selected, Quaternion.identity);
        highlight.transform.SetParent(UIHolder);
        highlight.SetActive(false);
        GameObject instance;
        // Fills all 25 cells with hidden backgrounds and reserves 25 null icon entries, so
        // inventoryItems holds one entry per visible cell.
        for (int i = 0; i < inventRows; i++)
        {
            for (int j = 0; j < inventCols; j++)
            {
                instance = Instantiate(hotbarSprite, new Vector2(i + 6.5f, j + 3), Quaternion.identity);
                instance.transform.SetParent(UIHolder);
                instance.SetActive(false);
                inventoryGrid.Add(instance);
                inventoryItems.Add(null);
            }
        }
        descBoxObject = Instantiate(descBox, new Vector2(7, 1.65f), Quaternion.identity);
        descBoxObject.transform.SetParent(UIHolder);
        descBoxObject.SetActive(false);
        // Armour backgrounds at x 3.5 and y 3, 4.333, 5.666 and about 7. changeEquippedIcon draws
        // slot 0 at the top (y 7) and slot 3 near the bottom.
        for (int i = 0; i < 4; i++)
        {
            instance = Instantiate(blueHotbarSprite, new Vector2(3.5f, i + 3 + i * 0.333f), Quaternion.identity);
            instance.transform.SetParent(UIHolder);
            instance.SetActive(false);
            inventoryEquiped.Add(instance);
            inventoryEquippedItems.Add(null);
        }
        // Weapon slot 4 at (5, 7) is added before the misc slots so that list indices equal slot
        // numbers.
        instance = Instantiate(redHotbarSprite, new Vector2(5, 7), Quaternion.identity);
        instance.transform.SetParent(UIHolder);
        instance.SetActive(false);
        inventoryEquiped.Add(instance);
        inventoryEquippedItems.Add(null);
        // Misc slots 5-7 at (5, 3 to 5). changeEquippedIcon draws slot 5 at y 5 and slot 7 at y 3.
        for (int i = 0; i < 3; i++)
        {
            instance = Instantiate(greenHotbarSprite, new Vector2(5, i + 3), Quaternion.identity);
            instance.transform.SetParent(UIHolder);
            instance.SetActive(false);
            inventoryEquiped.Add(instance);
            inventoryEquippedItems.Add(null);
        }
    }


    /// <summary>
    /// "Close" always hides and resets, "Toggle" hides when open and shows when closed, and any
    /// other string changes nothing.
    /// </summary>
    public void inventorySetActive(string behav)
    {
        for (int i = 0; i < inventRows; i++)
        {
            for (int j = 0; j < inventCols; j++)
            {
                // Both loops are 5 by 5, so the grid and item index formulas each visit all 25
                // entries exactly once even though they differ.
                if ((isInventoryActive && behav == "Toggle") || behav == "Close")
                {
                    inventoryGrid[(i * inventRows) + j].SetActive(false);
                    if (inventoryItems[i + 5 * j] != null)
                    {
                        inventoryItems[i + 5 * j].SetActive(false);
                    }
                }
                else if (!isInventoryActive && behav == "Toggle")
                {
                    inventoryGrid[(i * inventRows) + j].SetActive(true);
                    if (inventoryItems[i + 5 * j] != null)
                    {
                        inventoryItems[i + 5 * j].SetActive(true);
                    }
                }
            }
            
        }
        // Closing resets scroll and the cursor to the top-left and swaps in a fresh hidden
        // highlight there, so the inventory reopens at that cell.
        if ((isInventoryActive && behav == "Toggle")||behav == "Close")
        {
            scroll = 0;
            isInventoryActive = false;
            inventoryEquippedSetActive(false);
            selected.x = 6.5f;
            selected.y = 7 - 0;
            Destroy(highlight);
            highlight = Instantiate(yellowHotbarSprite, selected, Quaternion.identity);
            highlight.transform.SetParent(UIHolder);
            highlight.SetActive(false);
            descBoxObject.SetActive(false);
            nameText.text = string.Empty;
            descText.text = string.Empty;
        }
        else if (!isInventoryActive && behav == "Toggle")
        {
            isInventoryActive = true;
            inventoryEquippedSetActive(true);
            highlight.SetActive(true);
            descBoxObject.SetActive(true);
            // On opening, fills in the name and description for the item under the cursor.
            setText(GameManager.instance.playerObject.inventory);
        }
    }
    /// <summary>
    /// Shows or hides all eight slot backgrounds together with any equipped icons in them.
    /// </summary>
    void inventoryEquippedSetActive(bool set)
    {
        for (int i = 0; i < inventoryEquiped.Count; i++)
        {
            inventoryEquiped[i].SetActive(set);
            if (inventoryEquippedItems[i] != null)
            {
                inventoryEquippedItems[i].SetActive(set);
            }
        }
    }


    /// <summary>
    /// Rebuilds the 25 visible icons from invent, starting at row scroll. For row i and column j,
    /// index = scroll*5 + i*5 + j and the cell is i*5 + j. For example, scroll 1, row 0, column 2
    /// gives list index 7 in cell 2, drawn at (8.5, 7).
    /// </summary>
    public void inventoryUpdate(List<Item> invent)
    {
        for (int i = 0; i < inventRows; i++)
        {
            for (int j = 0; j < inventCols; j++)
            {
                int index = (scroll) * 5 + j + i * inventRows;
                // The old icon in each cell is destroyed before any replacement is made.
                Destroy(inventoryItems[index - (scroll * 5)]); //cleans up
                GameObject instance;
                // A null list entry or an index past the end of the list leaves the cell without
                // an icon.
                if (invent.Count - 1 >= index && invent[index] != null)
                {
                    instance = Instantiate(invent[index].itemSprite, new Vector2(j + 6.5f, 7 - i), Quaternion.identity);
                    instance.transform.SetParent(UIHolder);
                    inventoryItems[index - (scroll * 5)] = instance;
                }
                else if (invent.Count - 1 >= index)
                {
                    inventoryItems[index - (scroll * 5)] = null;
                }
            }
        }
    }

    /// <summary>
    /// Draws the player's equipped items: armour entries at slots 0-3 by list position, the weapon
    /// at slot 4 and misc entries from slot 5 on. Null entries are skipped and keep whatever icon
    /// their slot already holds.
    /// </summary>
    public void equippedRender()
    {
        List<Armour> armour = GameManager.instance.playerObject.armour;
        List<MiscItem> miscItems = GameManager.instance.playerObject.miscItems;
        Weapon weapon = GameManager.instance.playerObject.weapon;
        for (int i = 0; i < armour.Count; i++)
        {
            if (armour[i] != null)
            {
                changeEquippedIcon(armour[i].itemSprite, i);
            }
        }
        if (weapon != null)
        {
            changeEquippedIcon(weapon.itemSprite, 4);
        }
        for (int i = 0; i < miscItems.Count; i++)
        {
            if (miscItems[i] != null)
            {
                changeEquippedIcon(miscItems[i].itemSprite, i + 5);
            }
        }

    }
    //destroys all relics equipped icons
    public void resetEquipped()
    {
        // Destroys both the inventory icon and the hotbar icon of every slot; hotbarIcons has
        // eight entries, matching the eight equipped slots.
        for (int i = 0; i < inventoryEquippedItems.Count; i++)
        {
            Destroy(inventoryEquippedItems[i]);
            Destroy(hotbarIcons[i]);
        }
    }

    /// <summary>
    /// Equips the weapon or armour under the cursor and puts the previously equipped item, possibly
    /// null, at the same inventory index. arm is the same List object as armour, so armour writes
    /// also change the caller's list, while the new weapon reaches the caller only through wep.
    /// </summary>
    public List<Item> swapItem(List<Item> invent, Weapon weapon, List<Armour> armour, out Weapon wep, out List<Armour> arm)
    {
        wep = weapon;
        arm = armour;
        Item item;
        // Converts the cursor to a list index. For example, selected (8.5, 5) with scroll 2 gives
        // x 2, y 2 and index 10 + 2 + 10 = 22.
        int x = (int)(selected.x - 6.5f);
        int y = (int)(7 - selected.y);
        int index = (scroll) * 5 + x + y * inventRows;
        // An empty cell or one past the end of the list returns the list unchanged, with nothing
        // redrawn.
        if (index < invent.Count && invent[index] != null)
        {
            item = invent[index];
        }
        else { return invent; }
        if (item.itemType == "Weapon")//swap weapon
        {
            Item temp = weapon;
            wep = (Weapon)invent[index];
            invent[index] = temp;
        }
        else if (item.itemType == "Armour")//swap armour
        {
            // armourType picks slot 0 for Head, 1 for Body, 2 for Legs and 3 for Feet. Any other
            // value swaps nothing but still redraws.
            if (item.armourType == "Head")
            {
                Item temp = armour[0];
                arm[0] = (Armour)invent[index];
                invent[index] = temp;
            }
            else if (item.armourType == "Body")
            {
                Item temp = armour[1];
                arm[1] = (Armour)invent[index];
                invent[index] = temp;
            }
            else if (item.armourType == "Legs")
            {
                Item temp = armour[2];
                arm[2] = (Armour)invent[index];
                invent[index] = temp;
            }
            else if (item.armourType == "Feet")
            {
                Item temp = armour[3];
                arm[3] = (Armour)invent[index];
                invent[index] = temp;
            }
        }
        else if (item.itemType == "Misc") //swap misc -- does nothing in this method
        {
            return invent;
        }
        // Redraws the grid, the equipped icons and the text after the swap.
        inventoryUpdate(invent);
        equippedRender();
        setText(invent);
        return invent;
    }
    //swaps misc items, dealing with empty slots in hotbar + empty slots in inventory
    public List<Item> swapItemHot(List<Item> invent, List<MiscItem> misc, out List<MiscItem> newMisc, int slot)
    {
        // Moves the misc item under the cursor into misc index slot, which is UI slot slot + 5.
        // newMisc is the same list as misc. Non-misc items and empty cells change no lists.
        newMisc = misc;
        Item item;
        int x = (int)(selected.x - 6.5f);
        int y = (int)(7 - selected.y);
        int index = (scroll) * 5 + x + y * inventRows;
        if (index < invent.Count && invent[index] != null) { item = invent[index]; }
        else { return invent; }
        if (item.itemType == "Misc") //swap misc
        {
            GameObject temp = null;
            if (misc[slot] != null)
            {
                temp = misc[slot].itemSprite;
            }
            // The new icon is drawn first; the displaced item's sprite was already saved in temp.
            changeEquippedIcon(item.itemSprite, slot + 5);
            Destroy(inventoryItems[index - (scroll * 5)]);
            //Despite cue algorithm, slots that are null are empty;
            if (temp == null)
            {
                // Empty hotbar slot: the item leaves the inventory and ironList closes the gap,
                // shifting later items up one index. The returned list is a new object, so callers
                // must use the return value.
                inventoryItems[index - (scroll * 5)] = null;
                newMisc[slot] = (MiscItem)invent[index];
                invent[index] = null;
                invent = ironList<Item>(invent);
            }
            else
            {
                // Occupied slot: the two items trade places, and the old misc item stays at this
                // index. inventoryUpdate below rebuilds this cell's icon anyway.
                inventoryItems[index - (scroll * 5)] = Instantiate(temp, new Vector2(x + 6.5f, y + 7), Quaternion.identity);
                inventoryItems[index - (scroll * 5)].transform.SetParent(UIHolder);
                Item temp2 = misc[slot];
                newMisc[slot] = (MiscItem)invent[index];
                invent[index] = temp2;
            }
        }
        inventoryUpdate(invent);
        setText(invent);
        return invent;
    }
    /// <summary>
    /// Returns a new list holding the non-null entries in order, so [A, null, B] becomes [A, B],
    /// and the input list is not modified. For a non-nullable value type T nothing is removed.
    /// </summary>
    public List<T> ironList<T>(List<T> list)
    {
        List<T> newList = new List<T> { };
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                newList.Add(list[i]);
            }
        }
        return newList;
    }
    /// <summary>
    /// Moves the cursor one cell, and horizontal input wins when both directions are set. Left and
    /// right wrap within the row. Up at the top row and down at the bottom row scroll by one row
    /// instead of moving the cursor.
    /// </summary>
    public void moveSelectInventory(int xDir, int yDir)
    {
        if (xDir != 0)
        {
            if (selected.x >= 6.5 + 4 && xDir > 0)
            {
                selected.x = 6.5f;
            }
            else if (selected.x <= 6.5f && xDir < 0)
            {
                selected.x = 6.5f + 4;
            }
            else
            {
                selected.x += xDir;
            }
        }
        else if (yDir != 0)
        {
            if (selected.y >= 7f && yDir > 0)
            {
                // Scrolling up stops at 0.
                scroll -= scroll <= 0 ? 0 : 1;
            }
            else if (selected.y <= 3f&& yDir < 0)
            {
                // Scrolling down continues while scroll*5 < Count - 25. With 32 items, scroll goes
                // from 0 to 1 to 2 and stops, showing entries 10 to 34, which covers the last item
                // at 31.
                scroll += ((scroll * 5) < (GameManager.instance.playerObject.inventory.Count - 25)) ? 1 : 0;
            }
            else
            {
                selected.y += yDir;
            }
        }
        // The highlight is recreated at the new position, then the text and grid are refreshed
        // because scroll may have changed.
        Destroy(highlight);
        highlight = Instantiate(yellowHotbarSprite, selected, Quaternion.identity);
        highlight.transform.SetParent(UIHolder);
        setText(GameManager.instance.playerObject.inventory);
        inventoryUpdate(GameManager.instance.playerObject.inventory);
    }

    /// <summary>
    /// Shows the first health pips as full and the rest as empty. Health 2 fills pips 0 and 1 and
    /// empties pip 2; 0 or less empties all, and 3 or more fills all.
    /// </summary>
    public void setHealthBar(int health)
    {
        for (int i = 0; i < healthBar.Count; i++)
        {
            if (i < health)
            {
                healthBar[i].SetActive(true);
                emptyHealthBar[i].SetActive(false);
            }
            else
            {
                healthBar[i].SetActive(false);
                emptyHealthBar[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Works the same way as setHealthBar for the three energy pips.
    /// </summary>
    public void setEnergyBar(int energy)
    {
        for (int i = 0; i < energyBar.Count; i++)
        {
            if (i < energy)
            {
                energyBar[i].SetActive(true);
                emptyEnergyBar[i].SetActive(false);
            }
            else
            {
                energyBar[i].SetActive(false);
                emptyEnergyBar[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Replaces both icons for slot, which must be 0-7. One copy goes on the hotbar and is always
    /// visible; the other goes beside the grid and is visible only while the inventory is open.
    /// </summary>
    public void changeEquippedIcon(GameObject itemSprite, int slot)
    {
        if (hotbarIcons[slot] != null)
        {
            Destroy(hotbarIcons[slot]);
        }
        if (inventoryEquippedItems[slot] != null)
        {
            Destroy(inventoryEquippedItems[slot]);
        }
        Vector2 hotbarPos = new Vector2(0, 0);
        Vector2 invPos = new Vector2(0, 0);
        if (slot >= 0 && slot < 4) //blue at 0,1,2,3
        {
            hotbarPos = new Vector2(1.5f + slot, 0);
            // Blue slots run down from the top: slot 0 at y 7 and slot 3 at about 3.0.
            invPos = new Vector2(3.5f, 7 - (slot + slot * 0.333f));
        }
        else if (slot == 4) //red at 4
        {
            hotbarPos = new Vector2(cols - 6, 0);
            invPos = new Vector2(5, 7);
        }
        else if (slot >= 5 && slot < 8) //green at 5,6,7
        {
            // Green slot 5 goes to hotbar x 11 and inventory y 5, and slot 7 to x 13 and y 3.
            hotbarPos = new Vector2(cols - 9 + slot, 0);
            invPos = new Vector2(5, 10 - slot);
        }
        GameObject instance = Instantiate(itemSprite, hotbarPos, Quaternion.identity);
        instance.transform.SetParent(UIHolder);
        hotbarIcons[slot] = instance;
        instance = Instantiate(itemSprite, invPos, Quaternion.identity);
        instance.transform.SetParent(UIHolder);
        if (isInventoryActive)
        {
            instance.SetActive(true);
        }
        else
        {
            instance.SetActive(false);
        }
        inventoryEquippedItems[slot] = instance;
    }
    /// <summary>
    /// Shows the name and description of the item under the cursor, or blanks both when the index
    /// is past the end of the list or the entry is null.
    /// </summary>
    private void setText(List<Item> invent)
    {
        Item item;
        int x = (int)(selected.x - 6.5f);
        int y = (int)(7 - selected.y);
        int index = (scroll) * 5 + x + y * inventRows;
        if (index < invent.Count)
        {
            item = invent[index];
        }
        else { item = null; }
        if (item == null)
        {
            nameText.text = string.Empty;
            descText.text = string.Empty;
        }
        else
        {
            nameText.text = item.itemName;
            descText.text = item.description;
        }
    }

}
