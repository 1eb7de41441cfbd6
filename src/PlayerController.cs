/*
 * Holds the player's state: attack mode, health, score and the count of enemies attacking. It also
 * ends the game. Every second, health drops by the number of attacking enemies and score goes up
 * by one. Enemy and Projectile change that count through AddAttacker and RemoveAttacker, and Kill
 * adds 10 score. Enemy reads GetAttackEffect when clicked.
 */
using UnityEngine;
using UnityEngine.UI;


public class PlayerController : MonoBehaviour
{
    private int attackEffect = 1; //1 archers 2 ballista

    public float health;
    public Text healthText;
    public Text scoreText;
    private int score;

    private int enemyAttacking;

    private float time;

    public float cooldownAbility2; //How long ballista cooldown is
    public float ability2Duration; //Ability 2 duration time
    /// <summary>
    /// Counts up from the last ballista activation. It is used both for the active window and for
    /// the cooldown.
    /// </summary>
    private float ability2Time;

    public GameObject hud;

    public GameObject scoreScreen;
    public Text finalScore;

    public GameObject player;

    private bool lost;

    

    // Start is called before the first frame update
    void Start()
    {
        healthText.text = health.ToString();
        scoreText.text = score.ToString();
        
        scoreScreen.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        ability2Time += Time.deltaTime;
        //Change Weapon effect
        if (Input.GetKeyDown("1"))
        {
            attackEffect = 1;
        }

        // Cooldown is measured from when the ability started. With a cooldown of 10 and a duration
        // of 3, for example, the ballista lasts 3 seconds and can be used again 10 seconds after
        // activation. It also cannot be used in the first 10 seconds of play.
        if (Input.GetKeyDown("2") && cooldownAbility2 < ability2Time)
        {
            attackEffect = 2;
            ability2Time = 0;
        }

        if (ability2Time > ability2Duration && attackEffect == 2)
        {
            attackEffect = 1;
        }

        time += Time.deltaTime;

        // Decrementing by one keeps the fraction, so the one-second ticks stay even. With no
        // attackers, health is unchanged.
        if (time >= 1)
        {
            time--;
            if (enemyAttacking >= 0)
            {
                health -= enemyAttacking;
                SetHealthText();
            }
            score++;
            SetScoreText();
        }

        // The lost flag makes the end screen appear only once, even though health stays at or
        // below zero.
        if (health <= 0 && !lost)
        {
            lost = true;
            player.GetComponent<PrincessAnimScript>().SetState(4);
            hud.SetActive(false);
            finalScore.text = score.ToString();
            scoreScreen.SetActive(true);
            scoreScreen.GetComponent<ScoreScreen>().LoadScore();
        }
    }

    public void AddAttacker()
    {
        enemyAttacking++;
    }

    public void RemoveAttacker()
    {
        enemyAttacking--;
    }

    public void AddScore(int s)
    {
        score += s;
    }

    public void SetHealthText()
    {
        healthText.text = health.ToString();
    }

    public void SetScoreText()
    {
        scoreText.text = score.ToString();
    }

    public int GetAttackEffect()
    {
        return attackEffect;
    }

    void OnMouseDown()
    {
    }
}
