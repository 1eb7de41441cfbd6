/*
 * Maps an integer state to Animator bools for an enemy: 1 is flute, 2 is guitar, 3 is death. Other
 * values have no effect.
 */
using UnityEngine;

public class PrinceAnimScript : MonoBehaviour
{
    public Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void SetState(int index)
    {
        if (index == 1)
        {
            animator.SetBool("Run", false);
            animator.SetBool("Flute", true);
        }

        if (index == 2)
        {
            animator.SetBool("Run", false);
            animator.SetBool("Guitar", true);
        }

        if (index == 3)
        {
            animator.SetBool("Run", false);
            animator.SetBool("Flute", false);
            animator.SetBool("Guitar", false);
            // Gives 1 or 2, choosing one of the two death animations with equal odds.
            int rand = Random.Range(1, 3);
            if (rand == 1)
            {
                animator.SetBool("Death", true);
            }
            else
            {
                animator.SetBool("Death2", true);
            }
        }
    }
}
