/*
 * Player weapon attack: turns a list of tile offsets to face the attack direction, spawns
 * short-lived particles on each turned tile, and deals damage to enemies standing on those tiles.
 * Offsets are relative to the position of the object tagged Player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Weapon : Item
{
    public int damage = 1;
    /// <summary>
    /// Offsets for an attack facing right; xDir 1 with yDir 0 uses them unchanged.
    /// </summary>
    public List<Vector2> attackSquare;
    public GameObject particle;
    public float particleTime = 0.35f;
    public string weaponName;
    private Vector2 origin;

    public Weapon() : base() {

    }

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
    public virtual void attack(int xDir, int yDir)
    {
        if(GameManager.instance.sfxPlaying)
        {
            SoundManager.instance.PlaySingle(GameManager.instance.playerObject.attackSound);
        }
        origin = GameObject.FindGameObjectWithTag("Player").transform.position;

        //if attackSquare recieved, modify the attack with direction faced into attackmods
        List<Vector2> attackMods = new List<Vector2> ();
        List<Enemy> enemiesDmgd = new List<Enemy>();
        // xDir and yDir must form one of the four unit directions. Otherwise no offset is added,
        // and attackMods[i] below is out of range.
        for(int i = 0; i < attackSquare.Count;i++)
        {
            if(xDir == 0 && yDir == 1)
            {
                
                // Facing up, (x, y) becomes (-y, x), so (1, 0) becomes (0, 1).
                attackMods.Add(new Vector2(-1*attackSquare[i].y,attackSquare[i].x));
            }
            else if(xDir == 0 && yDir == -1)
            {
                
                // Facing down, (x, y) becomes (y, -x), so (1, 0) becomes (0, -1).
                attackMods.Add(new Vector2(attackSquare[i].y,-1*attackSquare[i].x));
            }
            else if(xDir == -1 && yDir == 0)
            {
                
                // Facing left negates both components, so (1, 0) becomes (-1, 0).
                attackMods.Add(new Vector2(-1*attackSquare[i].x,-1*attackSquare[i].y));
            }
            else if(xDir == 1 && yDir == 0)
            {   
                attackMods.Add(new Vector2(attackSquare[i].x,attackSquare[i].y));
            }
            //if a particle was specified, instantiate and destroy in the spot of modified attack
            if(particle!=null)
            {
                GameObject instance = Instantiate(particle, origin+attackMods[i], Quaternion.identity);
                // Each particle is removed particleTime seconds after it is spawned.
                Destroy(instance,particleTime);
                if(xDir == 0 && yDir == 1)
                {
                    instance.transform.Rotate(Vector3.forward * 180);
                }
                else if(xDir == 0 && yDir == -1)
                {
                }
                else if(xDir == -1 && yDir == 0)
                {  
                    instance.transform.Rotate(Vector3.forward * -90);
                }
                else if(xDir == 1 && yDir == 0)
                {  
                    instance.transform.Rotate(Vector3.forward * 90);
                }
            }
        }
        //find if an enemy is withing modified coordinates and store into enemyDmgd array
        for(int i = 0; i < GameManager.instance.boardScript.enemies.Count;i++)
        {
                Vector2 enemyPos = GameManager.instance.boardScript.enemies[i].transform.position;
            for(int j = 0; j < attackMods.Count;j++)
            {
                // An enemy is hit only when its position equals origin plus an offset, so both
                // must lie on the same grid point.
                if(origin+attackMods[j] == enemyPos)
                {
                    enemiesDmgd.Add(GameManager.instance.boardScript.enemies[i]);
                }
            }
        }
        //deal damage to enemies hit cached in dmgedEnemies
        for(int i =0; i < enemiesDmgd.Count; i++)
        {
            // Damage is dealt only after the scan of boardScript.enemies has finished, so
            // DealDamage runs outside that loop.
            enemiesDmgd[i].DealDamage(damage);
        }
       
    }
    /// <summary>
    /// Coroutine that waits particleTime seconds of real time, then hides and destroys every object
    /// in list.
    /// </summary>
    protected IEnumerator DisableParticles(List<GameObject> list)
    {
        yield return new WaitForSecondsRealtime(particleTime);
        for(int i = 0; i < list.Count; i++)
        {
            list[i].SetActive(false);
            Destroy(list[i]);
        }
    }
}
