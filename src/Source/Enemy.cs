/*
 * Base behaviour for grid enemies that chase and strike the player one step per call. Start
 * registers the enemy with GameManager, caches its components and the Player transform, and
 * strengthens it in a boss room. MoveEnemy builds a grid from the tagged Wall, Exit, Entrance and
 * Enemy objects, runs an A* search to the player's cell using Node, and steps to the neighbouring
 * route cell. A free step slides the enemy through SmoothMovement and then checks for an attack,
 * while a blocked step checks at once. Subclasses supply DealDamage and call IsDead afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class Enemy : MonoBehaviour
{
    /// <summary>
    /// Layers whose colliders stop a step in Move.
    /// </summary>
    public LayerMask blockingLayer;
    private BoxCollider2D boxCollider;
    private Rigidbody2D rb2d;
    private Animator animator;
    private Transform target;
    /// <summary>
    /// Speed for SmoothMovement in units per second, set to 1 / moveTime; the default moveTime 0.1
    /// gives 10, so one cell takes about a tenth of a second.
    /// </summary>
    protected float inverseMoveTime;
    public int attackDamage = 1;
    public float moveTime = 0.1f;
    public int hp = 3;
    /// <summary>
    /// Cell offsets from the enemy's own position that it strikes, such as (1, 0) for the cell to
    /// its right; the player must stand on one of them to be hit.
    /// </summary>
    public List<Vector2> attackRange;
    public GameObject enemyAttackParticle;
    public AudioClip attackSound;
    /// <summary>
    /// Seconds each attack particle lives before Destroy removes it.
    /// </summary>
    public float enemyParticleTime = 0.25f;

    /// <summary>
    /// A* search node: g counts steps from the start along parent links, h is the straight-line
    /// distance to the goal, and f = g + h orders the open list.
    /// </summary>
    public class Node
    {
        public Vector2 pos;
        public Node parent;
        public float g;
        public float h;
        public float f;

        /// <summary>
        /// Copies each field, sharing the same parent reference.
        /// </summary>
        public Node(Node other)
        {
            this.pos = other.pos;
            this.parent = other.parent;
            this.g = other.g;
            this.h = other.h;
            this.f = other.f;
        }

        /// <summary>
        /// Parent is null here, so g starts at 0; a node whose parent is set afterwards needs setG
        /// and setF called again, as the search does for successors.
        /// </summary>
        public Node(Vector2 cur, Vector2 end)
        {
            pos = cur;
            parent = null;
            setG();
            setH(end);
            setF();
        }

        public void setG()
        {
            if (parent != null)
            {
                g = parent.g + 1;
            }
            else
            {
                g = 0;
            }
        }

        /// <summary>
        /// Euclidean distance: from (3, 4) to (0, 0), h = sqrt(9 + 16) = 5, so with a parent at g 2
        /// the node gets g 3 and f 8.
        /// </summary>
        public void setH(Vector2 end)
        {
            var x = Mathf.Pow(pos.x - end.x, 2);
            var y = Mathf.Pow(pos.y - end.y, 2);
            h = Mathf.Sqrt(x + y);
        }

        public void setF()
        {
            f = h + g;
        }

        /// <summary>
        /// Matches by position only, so two nodes for the same cell count as the same.
        /// </summary>
        public bool isIn(List<Node> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].pos == pos)
                {
                    return true;
                }
            }
            return false;
        }

        public void info()
        {
            print(pos + " f:" + f + ", g:" + g + ". h:" + h);
        }
    }

    //// Logic from https://www.geeksforgeeks.org/a-search-algorithm/
    bool CreatePathMap(Vector2 cur, Vector2 ex, out int[,] map)
    {
        //find all gameObjects with the wall tag
        var walls = GameObject.FindGameObjectsWithTag("Wall");
        // Marks as blocked the positions of active Wall, Exit and Entrance objects and of the
        // other enemies, leaving the player's cell open because it is the goal. Positions are
        // compared with whole cell coordinates, so an object still sliding between cells matches
        // no cell and does not block.
        List<Vector2> blockPos = new List<Vector2>();
        for (int i = 0; i < walls.Length; i++)
        {
            blockPos.Add(walls[i].transform.position);
        }

        var exits = GameObject.FindGameObjectsWithTag("Exit");
        var otherEnemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < exits.Length; i++)
        {
            blockPos.Add(exits[i].transform.position);
        }
        // FindGameObjectWithTag returns null when no active Entrance exists, and reading
        // .transform then throws.
        blockPos.Add(GameObject.FindGameObjectWithTag("Entrance").transform.position);
        //get enemy location as wall
        for (int i = 0; i < otherEnemies.Length; i++)
        {
            // Enemies at exactly this enemy's position are skipped so its own cell stays open; a
            // blocked start would leave the search with nothing to expand.
            if (transform.position != otherEnemies[i].transform.position)
                blockPos.Add(otherEnemies[i].transform.position);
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
    /// A* from cur to ex; a blocked start leaves the open list empty and the result false. On
    /// reaching ex, it writes 3 into every cell from the goal back to the start through parent
    /// links, and returns the same array, which MoveEnemy reads to choose its step.
    /// </summary>
    bool CheckIfPathExists(Vector2 cur, Vector2 ex, int[,] map, out int[,] grid)
    {
        List<Node> closedList = new List<Node>();
        List<Node> openList = new List<Node>();

        if (map[(int)cur.x, (int)cur.y] != 1)
        {
            Node sNode = new Node(cur, ex);
            openList.Add(sNode);
        }

        while (openList.Count > 0)
        {
            // A linear scan for the lowest f, where on ties the node added to openList first wins.
            Node minNode = openList[0];
            for (int i = 0; i < openList.Count; i++)
            {
                if (openList[i].f < minNode.f)
                {
                    minNode = openList[i];
                }
            }
            // Both positions are truncated to integers before comparing, so a fractional goal such
            // as (4.6, 2) matches cell (4, 2).
            if ((int)minNode.pos.x == (int)ex.x && (int)minNode.pos.y == (int)ex.y)
            {
                for (Node n = minNode; n != null; n = n.parent)
                {
                    var x = (int)n.pos.x;
                    var y = (int)n.pos.y;
                    map[x, y] = 3;
                }
                grid = map;
                return true;
            }
            closedList.Add(minNode);
            openList.Remove(minNode);

            // Neighbour indexing below has no bounds check; it relies on the border ring being
            // Wall, Exit or Entrance objects marked 1, so border cells are never expanded.
            List<Node> successors = new List<Node>();

            //generate successors of minNode
            //The order of this for loop does matter, this is probably okay
            if (map[(int)minNode.pos.x + 1, (int)minNode.pos.y] != 1)
            {
                Node successor1 = new Node(minNode.pos + new Vector2(1, 0), ex);
                successor1.parent = minNode;
                successors.Add(successor1);
            }
            if (map[(int)minNode.pos.x - 1, (int)minNode.pos.y] != 1)
            {
                Node successor2 = new Node(minNode.pos + new Vector2(-1, 0), ex);
                successor2.parent = minNode;
                successors.Add(successor2);
            }
            if (map[(int)minNode.pos.x, (int)minNode.pos.y + 1] != 1)
            {
                Node successor3 = new Node(minNode.pos + new Vector2(0, 1), ex);
                successor3.parent = minNode;
                successors.Add(successor3);
            }
            if (map[(int)minNode.pos.x, (int)minNode.pos.y - 1] != 1)
            {
                Node successor4 = new Node(minNode.pos + new Vector2(0, -1), ex);
                successor4.parent = minNode;
                successors.Add(successor4);
            }
            for (int i = 0; i < successors.Count; i++)
            {
                //setG(), setH(), point parent to q

                successors[i].setG();
                successors[i].setH(ex);
                successors[i].setF();
                //check if it is in CLOSED

                if (successors[i].isIn(closedList))
                {
                    // A cell already expanded is never reopened.
                    continue;
                }

                //If successor not open, add it to open
                if (!successors[i].isIn(openList))
                {
                    openList.Add(successors[i]);
                }
                else //if it is in open then check if f-value is less than the one in open, if less set new node and f score. if greater ignore
                {
                    // A cheaper route to a queued cell takes over that cell's g and parent; h is
                    // unchanged because the position is the same.
                    for (int j = 0; j < openList.Count; j++)
                    {
                        if (openList[j].pos == successors[i].pos)
                        {
                            if (successors[i].g < openList[j].g)
                            {
                                openList[j].g = successors[i].g;
                                openList[j].parent = successors[i].parent;
                                openList[j].setF();
                            }
                        }
                    }
                }
            }
        }
        grid = map;
        return false;
    }

    // Start is called before the first frame update
    protected virtual void Start()
    {
        // Registers with GameManager before the components are cached.
        GameManager.instance.AddEnemyToList(this);
        animator = GetComponent<Animator>();
        boxCollider = GetComponent<BoxCollider2D>();
        rb2d = GetComponent<Rigidbody2D>();
        inverseMoveTime = 1 / moveTime;
        // An object tagged Player must exist when the enemy starts, or FindGameObjectWithTag
        // returns null and reading .transform throws.
        target = GameObject.FindGameObjectWithTag("Player").transform;
        // In a boss room hp and attackDamage are tripled, so the defaults 3 and 1 become 9 and 3,
        // and the sprite is tinted full red with half green and blue.
        if (GameManager.instance.boardScript.bossRoomActive)
        {
            hp = hp * 3;
            attackDamage = attackDamage * 3;
            GetComponent<SpriteRenderer>().color = new Color(1.0f, 0.5f, 0.5f, 1.0f);
        }
    }

    /// <summary>
    /// Finds a route to the player and takes one step along it; when no route exists both
    /// directions stay 0 and AttemptMove is still called with (0, 0).
    /// </summary>
    public virtual void MoveEnemy()
    {
        int xDir = 0;
        int yDir = 0;
        int[,] map;
        Vector2 loc = transform.position;

        if (CreatePathMap(loc, target.position, out map))
        {
            // Route cells are the only 3s in the map, so a neighbour holding 3 is the next step;
            // neighbours are tried right, up, left, then down, and the first match wins.
            if (map[(int)loc.x + 1, (int)loc.y] == 3)
            {
                yDir = 0;
                xDir = 1;
            }
            else if (map[(int)loc.x, (int)loc.y + 1] == 3)
            {
                yDir = 1;
                xDir = 0;
            }
            else if (map[(int)loc.x - 1, (int)loc.y] == 3)
            {
                yDir = 0;
                xDir = -1;
            }
            else if (map[(int)loc.x, (int)loc.y - 1] == 3)
            {
                yDir = -1;
                xDir = 0;
            }
            else
            {
                xDir = 0;
                yDir = 0;
            }

            if (yDir != 0)
            {
                xDir = 0;
            }

        }
        AttemptMove(xDir, yDir);
    }

    /// <summary>
    /// An attack is tried only when the step is blocked and the game is not over; a successful step
    /// defers the attack check to the end of SmoothMovement.
    /// </summary>
    protected void AttemptMove(int xDir, int yDir)
    {
        if (!Move(xDir, yDir) && !GameManager.instance.isDead)
        {
            CheckIfAttack();
        }
    }

    public bool Move(int xDir, int yDir)
    {
        RaycastHit2D hit;
        Vector2 startPosition = transform.position;
        Vector2 endPosition = startPosition + new Vector2(xDir, yDir);

        // The enemy's own collider is switched off for the linecast so the cast cannot hit the
        // enemy itself.
        boxCollider.enabled = false;
        hit = Physics2D.Linecast(startPosition, endPosition, blockingLayer);
        boxCollider.enabled = true;

        //check hit transform is null. if it is then enemy has moved successfuly
        if (hit.transform == null)
        {
            // enDir gives the animator the facing: 1 north, 2 east, 3 south, 4 west, with 1 kept
            // when the step matches none of the four.
            int enDir = 1;

            if (xDir == 0 && yDir == 1)
            {
                enDir = 1;
                animator.SetTrigger("EnemyWalkNorth");
            }
            else if (xDir == 1 && yDir == 0)
            {
                enDir = 2;
                animator.SetTrigger("EnemyWalkEast");
            }
            else if (xDir == 0 && yDir == -1)
            {
                enDir = 3;
                animator.SetTrigger("EnemyWalkSouth");
            }
            else if (xDir == -1 && yDir == 0)
            {
                enDir = 4;
                animator.SetTrigger("EnemyWalkWest");
            }
            animator.SetInteger("enDir", enDir);
            //Begin async movement to position
            StartCoroutine(SmoothMovement(endPosition));
            // True means the slide has started; the transform reaches endPosition only over later
            // frames.
            return true;
        }
        return false;
    }

    /// <summary>
    /// Moves the Rigidbody2D toward end by inverseMoveTime * Time.deltaTime each frame, looping
    /// until the transform's distance to end is no longer above float.Epsilon.
    /// </summary>
    protected IEnumerator SmoothMovement(Vector3 end)
    {
        float remainingDistance = (transform.position - end).magnitude;

        while (remainingDistance > float.Epsilon)
        {
            Vector3 newPosition = Vector3.MoveTowards(rb2d.position, end, inverseMoveTime * Time.deltaTime);
            rb2d.MovePosition(newPosition);
            remainingDistance = (transform.position - end).magnitude;
            yield return null;
        }

        // After arriving, the attack check is skipped while the player is dead or the player
        // object's setup flag is set.
        if(!GameManager.instance.isDead && !GameManager.instance.playerObject.setup){
            CheckIfAttack();
        }
    }

    public abstract void DealDamage(int damage);

    /// <summary>
    /// Subclasses call this after lowering hp; at 0 or below, the GameObject is deactivated,
    /// removed from the board's enemies list, and this component is destroyed.
    /// </summary>
    public void IsDead()
    {
        if (hp <= 0)
        {
            gameObject.SetActive(false);
            GameManager.instance.boardScript.enemies.Remove(this);
            Destroy(this);
        }
    }

    /// <summary>
    /// For each attackRange offset that lands on the player's cell, it spawns a short-lived
    /// particle on every offset, plays the sound if effects are on, faces the player and deals
    /// attackDamage; a duplicated offset repeats the whole attack.
    /// </summary>
    private void CheckIfAttack()
    {
        for (int i = 0; i < attackRange.Count; i++)
        {
            if (attackRange[i] + (Vector2)transform.position == (Vector2)target.position)
            {
                //spawn a particle for each square they attack
                for (int j = 0; j < attackRange.Count; j++)
                {
                    GameObject particle = Instantiate(enemyAttackParticle, (Vector2)transform.position + attackRange[j], Quaternion.identity);
                    Destroy(particle, enemyParticleTime);
                }
                if (GameManager.instance.sfxPlaying)
                {
                    SoundManager.instance.PlaySingle(attackSound);
                }
                Player player = target.transform.GetComponent<Player>();
                // The horizontal difference is checked first, so a player diagonal to the enemy
                // gets an east or west attack animation.
                if (transform.position.x < player.transform.position.x)
                {
                    animator.SetTrigger("EnemyAttackEast");
                    animator.SetInteger("enDir", 2);
                }
                else if (transform.position.x > player.transform.position.x)
                {
                    animator.SetTrigger("EnemyAttackWest");
                    animator.SetInteger("enDir", 4);
                }
                else if (transform.position.y < player.transform.position.y)
                {
                    animator.SetTrigger("EnemyAttackNorth");
                    animator.SetInteger("enDir", 1);
                }
                else if (transform.position.y > player.transform.position.y)
                {
                    animator.SetTrigger("EnemyAttackSouth");
                    animator.SetInteger("enDir", 3);
                }
                animator.SetTrigger("enemyAttack");



                player.TakeDamage(attackDamage);
            }
        }
    }

    void Update()
    {

    }
}
