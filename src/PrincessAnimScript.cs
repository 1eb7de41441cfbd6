/*
 * Drives the hero's Animator. States 2 and 3 start the Basic and Second attacks, and Update
 * returns the hero to idle after 0.37 or 0.25 seconds. State 4 sets Endstate, after which every
 * SetState call and every timed return is ignored.
 */
using UnityEngine;

public class PrincessAnimScript : MonoBehaviour
{
    public Animator animator;
    /// <summary>
    /// Absolute times at which the Basic and Second attacks end.
    /// </summary>
    private float BasicTime;
    private float SecondTime;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

        if (!animator.GetBool("Endstate"))
        {
            if (Time.time >= BasicTime && animator.GetBool("Basic"))
            {
                SetState(1);
            }

            if (Time.time >= SecondTime && animator.GetBool("Second"))
            {
                SetState(1);
            }
        }
    }

    public void SetState(int index)
    {
        if (animator.GetBool("Endstate"))
        {
            return;
        }

        if(index == 1)
        {
            animator.SetBool("Idle", true);
            animator.SetBool("Basic", false);
            animator.SetBool("Second", false);
        }

        // While Basic is already on, repeated clicks neither restart the animation nor extend its
        // 0.37-second timer.
        if (index == 2 && !animator.GetBool("Basic"))
        {
            animator.SetBool("Idle", false);
            animator.SetBool("Basic", true);
            BasicTime = Time.time + 0.37f;
        }

        if (index == 3 && !animator.GetBool("Second"))
        {
            animator.SetBool("Idle", false);
            animator.SetBool("Second", true);
            SecondTime = Time.time + 0.25f;
        }

        // The end state after a loss. It has no timer, so the hero stays in it.
        if (index == 4)
        {
            animator.SetBool("Idle", false);
            animator.SetBool("Endstate", true);
        }
    }
}
