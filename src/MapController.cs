/*
 * Spawns an enemy at a random spawn point, sends it toward a random goal, and spawns faster over
 * time. The interval is divided by 1.2 every 10 seconds: a spawnTime of 3 becomes 2.5, then about
 * 2.08.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
    public Transform[] SpawnPoints;
    public Transform[] Goal;
    public GameObject Enemy;
    private float time;
    private float rampTime;
    public float spawnTime;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        rampTime += Time.deltaTime;

        if (time >= spawnTime)
        {
            // Subtracting instead of zeroing keeps the leftover time, so frame length does not
            // make spawns drift.
            time = time - spawnTime;
            // Picks from indexes 0 to 6 and 0 to 3, so SpawnPoints needs at least seven entries
            // and Goal at least four.
            int randSpawn = Random.Range(0, 7);
            int randGoal = Random.Range(0, 4);
            GameObject enemy = Instantiate(Enemy,
                    SpawnPoints[randSpawn].position,
                    SpawnPoints[randSpawn].rotation);
            Enemy_Script enemyLogic = enemy.GetComponent<Enemy_Script>();
            enemyLogic.targetDestination = Goal[randGoal];
            
        }

        if (rampTime > 10)
        {
            spawnTime = spawnTime / 1.2f;
            rampTime = 0;
        }
        
    }
}
