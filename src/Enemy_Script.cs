/*
 * Runs one enemy from spawn to removal: it walks to its goal on the NavMesh, then counts as an
 * attacker, plays an attack animation and spawns a looping visual effect. Clicking it fires either
 * a hero projectile or a ballista bolt, depending on PlayerController's current attack effect. The
 * ballista also sends hidden projectiles at every other unmarked enemy within 20 units.
 * isGoingToDie marks an enemy once a shot is on its way, so it cannot be shot again. Projectile
 * later calls Kill, which stops the agent, adds score and destroys the object two seconds later.
 */
using UnityEngine;
using UnityEngine.AI;

public class Enemy_Script : MonoBehaviour
{
    public NavMeshAgent agent;

    /// <summary>
    /// MapController assigns this right after spawning, so it is not set yet when the enemy is
    /// created.
    /// </summary>
    public Transform targetDestination;

    public float movementSpeed;

    /// <summary>
    /// projectile to projectile3 are the four prefabs the hero picks from at random; projectile is
    /// also reused, hidden, for the ballista's area hits.
    /// </summary>
    public GameObject projectile;
    public GameObject projectile1;
    public GameObject projectile2;
    public GameObject projectile3;
    public GameObject ballistaProjectile;

    public Transform hero;
    public Transform ballista;

    /// <summary>
    /// Set as soon as any projectile is aimed at this enemy. OnMouseDown and the ballista's area
    /// sweep both check it, so no enemy gets a second shot.
    /// </summary>
    private bool isGoingToDie;

    private bool dead;
    /// <summary>
    /// Absolute Time.time at which a dead enemy is destroyed.
    /// </summary>
    private float deathTimer;

    public float dmg;

    /// <summary>
    /// Becomes true once, on arrival. Projectile reads it to decide whether to call RemoveAttacker.
    /// </summary>
    public bool atGoal;

    public PrinceAnimScript enemyAnim;

    /// <summary>
    /// Needs at least five entries, because randomEffect can be anywhere from 0 to 4.
    /// </summary>
    public GameObject[] effects;
    private float effectTimer;
    private int randomEffect;

    // Start is called before the first frame update
    void Start()
    {
        hero = GameObject.FindWithTag("Hero").transform;
        ballista = GameObject.FindWithTag("Ballista").transform;
        // The integer Random.Range excludes its maximum, so this gives 0 to 4. It is picked once,
        // so each enemy keeps one effect type.
        randomEffect = Random.Range(0, 5);
        
    }

    // Update is called once per frame
    void Update()
    {
        // A dead enemy does nothing until its two-second timer runs out.
        if (dead && Time.time >= deathTimer)
        {
            Destroy(gameObject);
        }
        else if(!dead)
        {
            // Keeps walking until it is within 10 units of the goal, then falls into the arrival
            // branch.
            if (Vector3.Distance(transform.position, targetDestination.position) > 10 && !atGoal && targetDestination != null)
            {
                agent.SetDestination(targetDestination.position);
            }
            else
            {
                // The atGoal flag makes this run only once, so each enemy adds exactly one point
                // of per-second damage in PlayerController.
                if (!atGoal)
                {
                    Camera.main.GetComponent<PlayerController>().AddAttacker();
                    // Random.Range(1, 3) gives 1 or 2, which PrinceAnimScript plays as flute or
                    // guitar.
                    enemyAnim.SetState(Random.Range(1, 3));
                    atGoal = true;
                }
            }

            // The timer also runs while walking. After a 7-second walk, for example, the first
            // effect spawns on the first frame at the goal, and then every 6 seconds after that.
            effectTimer += Time.deltaTime;
            if (atGoal && effectTimer > 6.0f && !dead)
            {
                effectTimer = 0;
                Vector3 effectOffset = new Vector3(0, 4.5f, 0);
                if (randomEffect == 0)
                {
                    Instantiate(effects[0], transform.position + effectOffset, transform.rotation);
                }

                if (randomEffect == 1)
                {
                    Instantiate(effects[1], transform.position + effectOffset, transform.rotation);
                }

                if (randomEffect == 2)
                {
                    Instantiate(effects[2], transform.position + effectOffset, transform.rotation);
                }

                if (randomEffect == 3)
                {
                    Instantiate(effects[3], transform.position + effectOffset, transform.rotation);
                }

                if (randomEffect == 4)
                {
                    Instantiate(effects[4], transform.position + effectOffset, transform.rotation);
                }
            }
        }
        
    }

    void OnMouseDown()
    {
        // Enemies that already have a projectile on the way ignore clicks.
        if (!isGoingToDie)
        {
            if (Camera.main.GetComponent<PlayerController>().GetAttackEffect() == 1)
            {
                hero.LookAt(transform);
                hero.GetComponent<PrincessAnimScript>().SetState(2);
                // Gives 0 to 3, one value per hero projectile prefab.
                int rand = Random.Range(0, 4);
                if (rand == 0)
                {
                    GameObject proj = Instantiate(projectile,
              hero.position,
              hero.rotation);

                    Projectile projectileLogic = proj.GetComponent<Projectile>();
                    projectileLogic.SetTarget(gameObject);
                }

                if (rand == 1)
                {
                    GameObject proj = Instantiate(projectile1,
              hero.position,
              hero.rotation);

                    Projectile projectileLogic = proj.GetComponent<Projectile>();
                    projectileLogic.SetTarget(gameObject);
                }

                if (rand == 2)
                {
                    GameObject proj = Instantiate(projectile2,
              hero.position,
              hero.rotation);

                    Projectile projectileLogic = proj.GetComponent<Projectile>();
                    projectileLogic.SetTarget(gameObject);
                }

                if (rand == 3)
                {
                    GameObject proj = Instantiate(projectile3,
              hero.position,
              hero.rotation);

                    Projectile projectileLogic = proj.GetComponent<Projectile>();
                    projectileLogic.SetTarget(gameObject);
                }
                // Marked only after a hero projectile is spawned. Attack effect 2 marks this enemy
                // in its loop below.
                isGoingToDie = true;
            }

            if (Camera.main.GetComponent<PlayerController>().GetAttackEffect() == 2)
            {
                hero.GetComponent<PrincessAnimScript>().SetState(3);
                ballista.LookAt(transform);
                ballista.GetComponent<Animator>().SetBool("Shoot", true);
                Vector3 boltOffset = new Vector3(0, 3, 0);
                GameObject proj = Instantiate(ballistaProjectile,
                   ballista.position + boltOffset,
                   ballista.rotation);

                Projectile projectileLogic = proj.GetComponent<Projectile>();
                projectileLogic.SetTarget(gameObject);

                // Area hit: every collider within 20 units of the clicked enemy, including this
                // enemy's own collider.
                Collider[] shotEnemies = Physics.OverlapSphere(transform.position, 20);

                for (int i = 0; i < shotEnemies.Length; i++)
                {
                    // Assumes every collider tagged Enemy sits on an object with Enemy_Script.
                    // Enemies that are already marked are skipped.
                    if (shotEnemies[i].tag == "Enemy" && !shotEnemies[i].GetComponent<Enemy_Script>().GetIsGoingToDie())
                    {
                        // The clicked enemy already has the visible bolt, so it gets no extra
                        // hidden projectile.
                        if (gameObject.GetInstanceID() != shotEnemies[i].gameObject.GetInstanceID())
                        {
                            GameObject proj1 = Instantiate(projectile,
                                ballista.position,
                                ballista.rotation);
                            // Uses the ordinary projectile prefab with its renderer off, so only
                            // the bolt is seen while each nearby enemy is still killed.
                            proj1.GetComponent<Renderer>().enabled = false;

                            Projectile projectileLogic1 = proj1.GetComponent<Projectile>();
                            projectileLogic1.SetTarget(shotEnemies[i].gameObject);
                        }

                        // Marks the clicked enemy too, because it has the Enemy tag and was
                        // unmarked when this ran.
                        shotEnemies[i].GetComponent<Enemy_Script>().SetIsGoingToDie();
                    }
                }
            }
        }
    }

    void SetIsGoingToDie()
    {
        isGoingToDie = true;
    }

    bool GetIsGoingToDie()
    {
        return isGoingToDie;
    }

    /// <summary>
    /// Called by Projectile on impact. The caller has already removed the attacker count, so this
    /// only handles death, the 10-point score and removal after 2 seconds.
    /// </summary>
    public void Kill()
    {
        dead = true;
        Camera.main.GetComponent<PlayerController>().AddScore(10);
        enemyAnim.SetState(3);
        deathTimer = Time.time + 2.0f;

        //Stop the agent
        agent.isStopped = true;
    }
}
