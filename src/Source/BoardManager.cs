/*
 * Builds each room of a grid level. It picks the tile set for the level, places an entrance
 * opposite the previous room's exit and a random exit on another side, then scatters walls and
 * enemies (or walls and a boss) on free interior cells. It retries the whole layout until the
 * player's start can reach the exit. The layout is first gathered as Tile records in tiles, and
 * only instantiateObjects turns them into GameObjects, kept in roomObjects for disabling, enabling
 * or destroying later. GameManager.instance supplies the level and prevExit, and prevExit is
 * written back after each successful layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class BoardManager : MonoBehaviour
{
    public GameObject exitTile;
    public GameObject entranceTile;
    public GameObject playerTile;
    
    /// <summary>
    /// Active tile lists used by the layout; swapTileSet replaces them with copies of one of the
    /// numbered sets, and the tag of each list's first entry is used for every tile drawn from it.
    /// </summary>
    public List<GameObject> floorTiles;
    public List<GameObject> wallTiles;
    public List<GameObject> enemyTiles;
    public GameObject bossSprite;

    /// <summary>
    /// Holds an inclusive min and an exclusive max for the integer Random.Range, so wallCount (10,
    /// 45) yields 10 to 44 walls.
    /// </summary>
    [Serializable]
    public class Count
    {
        public int min;
        public int max;

        public Count(int min, int max)
        {
            this.min = min;
            this.max = max;
        }
    }

    /// <summary>
    /// The divisor in swapTileSet, so it must be nonzero, and only the results 0, 1 and 2 select a
    /// set there.
    /// </summary>
    public int NumberOfTileSets;
    public List<GameObject> wallTileSetOne;
    public List<GameObject> wallTileSetTwo;
    public List<GameObject> wallTileSeThree;
    
    public List<GameObject> floorTileSetOne;
    public List<GameObject> floorTileSetTwo;
    public List<GameObject> floorTileSetThree;

    public GameObject entranceTileOne;
    public GameObject entranceTileTwo;
    public GameObject entranceTileThree;
    public GameObject bossSpriteOne;
    public GameObject bossSpriteTwo;
    public GameObject bossSpriteThree;

    /// <summary>
    /// Parent transform for every spawned room object, created on the first RoomSetup and reused
    /// afterwards.
    /// </summary>
    private Transform boardHolder;

    //list for objects
    public int columns = 15;
    /// <summary>
    /// Board size includes the wall border; doorways sit at (columns-1)/2 and (rows-1)/2, so on 15
    /// by 11 they are (7,10), (14,5), (7,0) and (0,5).
    /// </summary>
    public int rows = 11;
    public Count wallCount = new Count(10, 45);
    public Count enemyCount = new Count(0, 3);
    public Count bossWalls = new Count(3, 15);

    /// <summary>
    /// Interior cells still free for random objects; RandomPosition removes each cell it returns,
    /// so no two scattered objects share a cell.
    /// </summary>
    List<Vector2> gridPositions = new List<Vector2>();
    /// <summary>
    /// Pending layout for the current attempt, cleared at the start of each retry and again after
    /// instantiation.
    /// </summary>
    List<Tile> tiles = new List<Tile>();
    /// <summary>
    /// GameObjects spawned for the current room, used by roomDisable, roomEnable and roomDestroy.
    /// </summary>
    List<GameObject> roomObjects = new List<GameObject>();
    /// <summary>
    /// Enemies of the current room; Enemy.IsDead removes an enemy from this list when it dies.
    /// </summary>
    public List<Enemy> enemies = new List<Enemy>();

    private Vector2 exitLoc;
    private Vector2 entranceLoc;
    public Vector2 playerStartLoc;

    /// <summary>
    /// Read by Enemy.Start to strengthen enemies and by LayoutObjects to keep the centre cell free
    /// for the boss.
    /// </summary>
    public bool bossRoomActive = false;
    public GameObject bossBlockage;
    public int room;

    /// <summary>
    /// One pending placement; the tag is stored apart from the sprite so path checks can run before
    /// anything is instantiated.
    /// </summary>
    public class Tile
    {
        public Vector2 pos;
        public GameObject tileSprite;
        public String tag;

        public Tile(Vector2 pos, GameObject tileSprite, String tag)
        {
            this.pos = pos;
            this.tileSprite = tileSprite;
            this.tag = tag;
        }
    }

    public void swapTileSet()
    {
        // Levels cycle through the sets: with NumberOfTileSets 3, level 1 gives 3 % 3 = 0 (set
        // one), level 2 gives 1 (set two), level 3 gives 2 (set three), and level 4 gives 3 % 3 =
        // 0 (set one again).
        int match = (GameManager.instance.level - 1 == 0 ? NumberOfTileSets : GameManager.instance.level - 1) % NumberOfTileSets;
        if (match == 0)
        {
            // The lists are copied, so later changes to wallTiles or floorTiles leave the stored
            // sets untouched.
            wallTiles = new List<GameObject>(wallTileSetOne);
            floorTiles = new List<GameObject>(floorTileSetOne);
            entranceTile = entranceTileOne;
            bossSprite = bossSpriteOne;
        }
        else if (match == 1)
        {
            wallTiles = new List<GameObject>(wallTileSetTwo);
            floorTiles = new List<GameObject>(floorTileSetTwo);
            entranceTile = entranceTileTwo;
            bossSprite = bossSpriteTwo;
        }
        else if (match == 2)
        {
            wallTiles = new List<GameObject>(wallTileSeThree);
            floorTiles = new List<GameObject>(floorTileSetThree);
            entranceTile = entranceTileThree;
            bossSprite = bossSpriteThree;
        }
    }

    /// <summary>
    /// Fills gridPositions with every interior cell except (1, (rows-1)/2), the player start when
    /// entering from the left; on 15 by 11 that gives 13 * 9 - 1 = 116 cells.
    /// </summary>
    void InitialiseList()
    {
        gridPositions.Clear();
        for (int x = 1; x < columns - 1; x++)
        {
            for (int y = 1; y < rows - 1; y++)
            {
                if(new Vector2(x,y) != new Vector2(1, (rows-1)/2))
                {
                    gridPositions.Add(new Vector2(x,y));
                }
            }
        }
    }

    /// <summary>
    /// Chooses the doorways and queues the border and floor tiles. It sets playerStartLoc and
    /// exitLoc, so it must run before LayoutObjects in each attempt, and it appends to tiles
    /// without clearing it.
    /// </summary>
    void RoomSetup()
    {
        int exitPos;
        int rowCount = GameManager.instance.boardScript.rows;
        int columnCount = GameManager.instance.boardScript.columns;
        
        // The entrance goes on the side opposite the previous exit, so leaving through the top at
        // (7,10) enters at the bottom (7,0), with the player one cell inside at (7,1).
        if(GameManager.instance.prevExit == new Vector2((columnCount-1)/2, rowCount-1))
        {
            entranceLoc = new Vector2((columnCount-1)/2, 0);
            playerStartLoc = entranceLoc + new Vector2(0, 1);
        }
        else if(GameManager.instance.prevExit == new Vector2(columnCount-1, (rowCount-1)/2))
        {
            entranceLoc = new Vector2(0, (rowCount-1)/2);
            playerStartLoc = entranceLoc + new Vector2(1, 0);
        }
        else if(GameManager.instance.prevExit == new Vector2((columnCount-1)/2, 0))
        {
            entranceLoc = new Vector2((columnCount-1)/2, rowCount-1);
            playerStartLoc = entranceLoc + new Vector2(0, -1);
        }
        else if(GameManager.instance.prevExit == new Vector2(0, (rowCount-1)/2))
        {
            entranceLoc = new Vector2(columnCount-1, (rowCount-1)/2);
            playerStartLoc = entranceLoc + new Vector2(-1, 0);
        }
        else
        {
            // When prevExit matches no doorway, entranceLoc and playerStartLoc keep their values
            // from the previous call.
            print("No suitable exit found");
        }
        // Random.Range(1, 5) returns 1 to 4, one per side, and the draw repeats until the exit
        // differs from the entrance.
        do
        {
            exitPos = Random.Range(1,5);
            if(exitPos == 1)
            {
                exitLoc = new Vector2((columnCount-1)/2, rowCount-1);
            }
            else if(exitPos == 2)
            {
                exitLoc = new Vector2(columnCount-1, (rowCount-1)/2);
            }
            else if(exitPos == 3)
            {
                exitLoc = new Vector2((columnCount-1)/2, 0);
            }
            else if(exitPos == 4)
            {
                exitLoc = new Vector2(0, (rowCount-1)/2);
            }
              
        } while (exitLoc == entranceLoc);
        
        //Create and reference parent object
        if (boardHolder == null)
        {
            boardHolder = new GameObject("Board").transform;
        }

        for(int x = 0; x < columns; x++)
        {
            for (int y = 0; y < rowCount; y++)
            {
                Vector2 tilePos = new Vector2(x, y);
                //Choose sprite to use for current tile
                GameObject floorSprite = floorTiles[Random.Range(0, floorTiles.Count)];
                // The tag always comes from the first floor prefab, whichever floor sprite was
                // drawn.
                String tag = floorTiles[0].tag;

                //If are on the edge add a wall
                if(x == 0 || x == columns-1 || y == 0 || y == rowCount-1)
                {
                    floorSprite = wallTiles[Random.Range(0, wallTiles.Count)];
                    tag = wallTiles[0].tag;
                    //Add exit and entry logic
                    if (x == (int)exitLoc.x && y == (int)exitLoc.y)
                    {
                        
                        floorSprite = floorTiles[Random.Range(0, floorTiles.Count)];

                        // Each doorway cell gets a floor tile underneath and the doorway tile on
                        // top at the same position. This floor still carries the wall tag set
                        // above, so path checks see the cell as wall-tagged, and the search
                        // accepts that because it tests for the exit before testing for blocking.
                        tiles.Add(new Tile(tilePos, floorSprite, tag));

                        floorSprite = exitTile;
                        tag = exitTile.tag;
                    } 
                    else if(x == (int)entranceLoc.x && y == (int)entranceLoc.y)
                    {
                        floorSprite = floorTiles[Random.Range(0, floorTiles.Count)];

                        tiles.Add(new Tile(tilePos, floorSprite, tag));

                        floorSprite = entranceTile;
                        tag = entranceTile.tag;
                    }
                }
                tiles.Add(new Tile(tilePos, floorSprite, tag));
            }
        }
    }

    /// <summary>
    /// Draws and removes a random free cell; gridPositions must not be empty, or index 0 from
    /// Random.Range(0, 0) is out of range.
    /// </summary>
    Vector2 RandomPosition()
    {
        int randomIndex = Random.Range(0, gridPositions.Count);
        Vector2 randomPosition = gridPositions[randomIndex];
        gridPositions.RemoveAt(randomIndex);
        return randomPosition;
    }

    /// <summary>
    /// Places min to max - 1 objects from the given prefab list, because the integer Random.Range
    /// excludes max, and every placed object takes the tag of the list's first entry.
    /// </summary>
    void LayoutObjects(List<GameObject> tile, int min, int max)
    {
        int objectCount = Random.Range(min, max);

        for (int i = 0; i < objectCount; i++)
        {
            Vector2 randomPosition = RandomPosition();
            // In the boss room the centre cell, (7,5) on a 15 by 11 board, is drawn again so
            // nothing covers the boss; the skipped cell is still removed from gridPositions.
            while (bossRoomActive && randomPosition == new Vector2(columns/2, rows/2))
            {
                randomPosition = RandomPosition();
            }
            GameObject tileChoice = tile[Random.Range(0, tile.Count)];

            //Create tile and assign random position from list
            tiles.Add(new Tile(randomPosition, tileChoice, tile[0].tag));
        }
    }

    /// <summary>
    /// Spawns every queued Tile under boardHolder, records each one in roomObjects, then empties
    /// the queue.
    /// </summary>
    void instantiateObjects()
    {
        //instantiate all tiles in one go
        for (int i = 0; i < tiles.Count; i++)
        {
            GameObject instance = Instantiate(tiles[i].tileSprite, tiles[i].pos, Quaternion.identity);
            instance.transform.SetParent(boardHolder);
            roomObjects.Add(instance);
        }

        tiles.Clear();

        // FindGameObjectWithTag returns only active objects, so an exit from an earlier room must
        // be inactive or gone for the new exit to be the one rotated. A bottom exit turns +90
        // degrees, a top exit -90 and a right exit 180, while a left exit keeps the prefab's
        // rotation.
        GameObject exit = GameObject.FindGameObjectWithTag("Exit");

        //rotate exit based on location (Probably not needed)
        if (exitLoc == new Vector2((columns - 1) / 2, 0))
        {
            exit.transform.Rotate(Vector3.forward * 90);
        }
        else if (exitLoc == new Vector2((columns - 1) / 2, rows - 1))
        {
            exit.transform.Rotate(Vector3.forward * -90);
        }
        else if (exitLoc == new Vector2(columns - 1, (rows - 1) / 2))
        {
            exit.transform.Rotate(Vector3.forward * 180);
        }
    }

    /// <summary>
    /// Builds a normal room, repeating the whole layout until the player start can reach the exit
    /// and no enemy sits on the start. Because prevExit is only written after the loop, every retry
    /// keeps the same entrance and only the exit and objects change.
    /// </summary>
    public void SetupScene(int level)
    {
        swapTileSet();
        bossRoomActive = false;


        int[,] map;
        bool pathCreated = false;
        do
        {
            tiles.Clear();
            roomObjects.Clear();
            RoomSetup();
            //Reset list of available positions
            InitialiseList();

            //Add objects to tiles
            LayoutObjects(wallTiles, wallCount.min, wallCount.max);
            // A zero enemyCount.max makes enemyCount the bounds; otherwise the count scales with
            // level from level to min(level * 3, 20) - 1, so level 2 gives Random.Range(2, 6),
            // which is 2 to 5 enemies, and level 10 gives 10 to 19.
            if(enemyCount.max == 0)
            {
                LayoutObjects(enemyTiles, enemyCount.min, enemyCount.max);
            }
            else
            {
                LayoutObjects(enemyTiles, GameManager.instance.level, Mathf.Min(GameManager.instance.level*3, 20));   
            }

            tiles.Add(new Tile(playerStartLoc, playerTile, playerTile.tag));

            // A wall placed on playerStartLoc also makes this false, since the search starts on a
            // blocked cell, so walls and enemies on the start both force a retry.
            pathCreated = CreatePathMap(playerStartLoc, exitLoc, out map);

            //check if an enemy sits on the player start, run again if necessary
            for (int i = 0; i < tiles.Count; i++)
            {
                if (tiles[i].pos == playerStartLoc && tiles[i].tag == "Enemy")
                {
                    pathCreated = false;
                }
            }
        } while (!pathCreated);

        // The next room's entrance is placed opposite this exit.
        GameManager.instance.prevExit = exitLoc;

        instantiateObjects();
    }

    /// <summary>
    /// Builds the boss room like SetupScene, but with 3 to 14 walls from bossWalls, no enemy tiles,
    /// and the boss sprite on the centre cell tagged Boss, a tag the path check does not treat as
    /// blocking.
    /// </summary>
    public void SetupBossRoom(int level)
    {
        swapTileSet();
        // Set before LayoutObjects runs so the centre cell stays free for the boss.
        bossRoomActive = true;

        Vector2 bossPos = new Vector2(columns/2, rows/2);
        int[,] map;
        bool pathCreated = false;
        do
        {
            tiles.Clear();
            roomObjects.Clear();
            RoomSetup();
            //Reset list of available positions
            InitialiseList();

            //Add objects to tiles
            LayoutObjects(wallTiles, bossWalls.min, bossWalls.max);
            tiles.Add(new Tile(bossPos, bossSprite, "Boss"));
            tiles.Add(new Tile(playerStartLoc, playerTile, playerTile.tag));

            pathCreated = CreatePathMap(playerStartLoc, exitLoc, out map);

            //check if an enemy sits on the player start, run again if necessary
            for (int i = 0; i < tiles.Count; i++)
            {
                if (tiles[i].pos == playerStartLoc && tiles[i].tag == "Enemy")
                {
                    pathCreated = false;
                }
            }
        } while (!pathCreated);

        GameManager.instance.prevExit = exitLoc;

        instantiateObjects();

        // After spawning, a random wall sprite is placed over the exit at z = -1, in front of the
        // exit tile, and kept in bossBlockage so roomDestroy can remove it.
        bossBlockage = Instantiate(wallTiles[Random.Range(0, wallTiles.Count)], (Vector3)exitLoc + new Vector3(0, 0, -1), Quaternion.identity);
        bossBlockage.transform.SetParent(boardHolder);
    }

    //Check if a path exists. Basic idea is from https://www.geeksforgeeks.org/a-search-algorithm/
    bool CreatePathMap(Vector2 cur, Vector2 ex, out int[,] map)
    {
        // Builds a columns by rows grid from the queued tiles, with 1 for cells holding a Wall or
        // Entrance tag and 0 otherwise, then runs the search on it; enemy, boss and player tiles
        // do not block.
        List<Vector2> blockPos = new List<Vector2>();

        for (int i = 0; i < tiles.Count; i++)
        {
            if (tiles[i].tag == "Wall" || tiles[i].tag == "Entrance")
            {
                blockPos.Add(tiles[i].pos);
            }
        }

        int rowCount = GameManager.instance.boardScript.rows;
        int columnCount = GameManager.instance.boardScript.columns;

        int[,] grid = new int[columnCount, rowCount];
        for (int i = 0; i < columnCount; i++)
        {
            for (int j = 0; j < rowCount; j++)
            {
                if (blockPos.Contains(new Vector2(i, j)))
                {
                    grid[i, j] = 1;
                }
                else
                {
                    grid[i, j] = 0;
                }
            }
        }
        return CheckIfPathExists(cur, ex, grid, out map);
    }

    /// <summary>
    /// Depth-first search that marks cells as it goes: 0 is open, 1 blocked, 3 on the current route
    /// and 2 a dead end. Reaching ex is tested before the blocked check, so the exit cell itself
    /// may be marked 1. Marking 3 before recursing, and 2 on backtrack, means each cell is entered
    /// at most once.
    /// </summary>
    bool CheckIfPathExists(Vector2 cur, Vector2 ex, int[,] map, out int[,] grid)
    {
        if (cur == ex)
        {
            grid = map;
            return true;
        }

        if (map[(int)cur.x, (int)cur.y] != 0)
        {
            grid = map;
            return false;
        }

        map[(int)cur.x, (int)cur.y] = 3;
        grid = map;

        // Neighbours are tried right, up, down, then left with no bounds check, which relies on
        // every border cell except ex holding 1. All calls share one array, so out map hands back
        // the same reference.
        if (CheckIfPathExists(cur + new Vector2(1, 0), ex, map, out map))
        {
            return true;
        }
        if (CheckIfPathExists(cur + new Vector2(0, 1), ex, map, out map))
        {
            return true;
        }
        if (CheckIfPathExists(cur + new Vector2(0, -1), ex, map, out map))
        {
            return true;
        }
        if (CheckIfPathExists(cur + new Vector2(-1, 0), ex, map, out map))
        {
            return true;
        }
        // No neighbour led to the exit; on overall success, only cells on the found route are
        // still marked 3.
        map[(int)cur.x, (int)cur.y] = 2;
        grid = map;
        return false;
    }

    /// <summary>
    /// Hides the room's spawned objects without destroying them; roomEnable shows them again.
    /// </summary>
    public void roomDisable()
    {
        for (int i = 0; i < roomObjects.Count; i++)
        {
            roomObjects[i].SetActive(false);
        }
    }

    public void roomEnable()
    {
        for (int i = 0; i < roomObjects.Count; i++)
        {
            roomObjects[i].SetActive(true);
        }
    }

    /// <summary>
    /// Each enemies entry is an Enemy component, so DestroyImmediate removes that component. The
    /// room's spawned objects are then destroyed, and finally this BoardManager component.
    /// </summary>
    public void roomDestroy()
    {
        for (int i = 0; i < enemies.Count; i++)
        {
            DestroyImmediate(enemies[i]);
        }

        enemies.Clear();

        if(bossBlockage != null)
        {
            // Destroy defers removal to the end of the frame, unlike the immediate calls around
            // it.
            Destroy(bossBlockage);
        }

        for (int i = 0; i < roomObjects.Count; i++)
        {
            DestroyImmediate(roomObjects[i]);
        }
        DestroyImmediate(this);
        
    }
}
