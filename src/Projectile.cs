/*
 * Flies toward an enemy 3 units above its position, at projectileSpeed units per second. It kills
 * the enemy when within 0.5 units. The projectile removes the enemy's attacker count if the enemy
 * reached its goal, calls Kill, spawns the matching explosion and destroys itself. SetTarget must
 * be called before the first Update.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    private GameObject target;
    public GameObject explosion;

    public bool isBallista;
    public GameObject ballistaExplosion;
    public float projectileSpeed = 40.0f;

    public bool hasHit;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // At 40 units per second and a 0.02-second frame, for example, each step is 0.8 units.
        // MoveTowards never overshoots, so the 0.5 threshold is always reached.
        float step = projectileSpeed * Time.deltaTime;
        Vector3 targetOffset = new Vector3(0, 3, 0);
        if (Vector3.Distance(transform.position, target.transform.position + targetOffset) > 0.5f)
        {
            transform.position = Vector3.MoveTowards(transform.position, target.transform.position + targetOffset, step);
            if (!isBallista)
            {
                Vector3 rotationAxis = new Vector3(10, 10, 10);
                transform.Rotate(rotationAxis, 10);
            }
        }
        else
        {
            // hasHit stops the kill from repeating before Destroy takes effect at the end of the
            // frame.
            if (!hasHit)
            {
                // Only enemies at the goal were counted by AddAttacker, so only they are removed.
                // This keeps the attacker count from going below the number of live attackers.
                if (target.GetComponent<Enemy_Script>().atGoal)
                {
                    Camera.main.GetComponent<PlayerController>().RemoveAttacker();
                }
                target.GetComponent<Enemy_Script>().Kill();
                if (isBallista)
                {
                    // Resets the Shoot flag that Enemy set when it fired the bolt.
                    GameObject.FindWithTag("Ballista").GetComponent<Animator>().SetBool("Shoot", false);
                    Instantiate(ballistaExplosion,
                            target.transform.position,
                            target.transform.rotation);

                    
                }
                else
                {
                    Vector3 explosionOffset = new Vector3(0, 4.5f, 0);
                    Instantiate(explosion,
                            target.transform.position + explosionOffset,
                            target.transform.rotation);

                }
                hasHit = true;
                Destroy(gameObject);
            }
        }
    }

    public void SetTarget(GameObject enemy)
    {
        target = enemy;
    }
}
