// The host's part that Unity would do: loads the game scene, runs its frames, and turns typed
// commands into key presses, clicks and button presses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// At 0.02 s per frame, Wait(1) runs 50 frames and Wait(3.5) runs 175.
    /// </summary>
    public const float FrameTime = 0.02f;

    public static void Wait(float seconds)
    {
        // Math.Round rounds halves to even, so Wait(0.01) gives 0.5, which rounds to 0 frames,
        // while Wait(0.03) gives 1.5, which rounds to 2. A negative or zero time runs no frame.
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
        {
            Engine.Frame(FrameTime);
        }
    }

    // The enemies in the scene, in the order they were made.
    public static List<Enemy_Script> Enemies()
    {
        // With an infinite radius, every active object that has a Collider passes the test. The
        // scene list's order gives creation order, and the tag filter drops other colliders.
        return Physics.OverlapSphere(new Vector3(0, 0, 0), float.PositiveInfinity)
            .Where(c => c.tag == "Enemy").Select(c => c.GetComponent<Enemy_Script>()).ToList();
    }

    public static bool IsDead(Enemy_Script enemy)
    {
        Animator animator = enemy.GetComponent<Animator>();
        // Either of the two animator bools counts as dead.
        return animator.GetBool("Death") || animator.GetBool("Death2");
    }

    public static void Main()
    {
        GameScene.Load();
        // "click N" uses the numbering from the last printout. Right after loading, no frame has
        // run and the only Collider is on the inactive template, so this list starts empty.
        List<Enemy_Script> listed = Enemies();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The limit of 2 keeps inner spaces in the argument, so "name Ann Lee" sets the name
            // to "Ann Lee".
            string[] words = line.Trim().Split(' ', 2);
            string command = words[0];
            string argument = words.Length > 1 ? words[1] : "";
            ScoreScreen screen = GameScene.scoreScreen;
            // Invariant culture makes "wait 1.5" parse the same under any locale.
            if (command == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Wait(seconds);
            }
            else if (command == "key" && argument != "")
            {
                // The key is in the set during the next frame's Update calls. Frame then clears
                // the set, so one press lasts exactly one frame.
                Input.Press(argument);
                Engine.Frame(FrameTime);
            }
            else if (command == "click" && int.TryParse(argument, out int number) && number >= 0 && number < listed.Count)
            {
                // Delivered at once with no frame run, so its effects show only after a later
                // wait.
                listed[number].gameObject.SendMessage("OnMouseDown");
            }
            else if (command == "name")
            {
                screen.playerName.text = argument;
            }
            else if (command == "submit" || command == "again" || command == "exit")
            {
                (command == "submit" ? screen.submit : command == "again" ? screen.playAgain : screen.exit).onClick.Invoke();
                // Returns before any frame or printout, so the program ends right after the exit
                // handlers run.
                if (command == "exit")
                {
                    return;
                }
                // One frame lets objects built or changed by the handlers run Start before the
                // printout.
                Engine.Frame(FrameTime);
            }
            else
            {
                Console.WriteLine("commands: wait S | key 1 | key 2 | click N | name TEXT | submit | again | exit");
                // Skips Show, so the numbering used by click stays as it was.
                continue;
            }
            // Refreshes the numbering to match what was just printed.
            listed = Show();
        }
    }

    // Prints the time, the HUD, the weapon, the enemies and the score screen.
    private static List<Enemy_Script> Show()
    {
        PlayerController player = GameScene.player;
        string status = "time " + Time.time.ToString("0.00");
        // Health and score are printed only while the HUD is shown.
        if (player.hud.activeSelf)
        {
            status += "  health " + player.healthText.text + "  score " + player.scoreText.text;
        }
        Console.WriteLine(status + "  weapon " + player.GetAttackEffect());
        List<Enemy_Script> enemies = Enemies();
        for (int i = 0; i < enemies.Count; i++)
        {
            Vector3 p = enemies[i].transform.position;
            // Dead takes precedence over being at the goal.
            string state = IsDead(enemies[i]) ? "dead" : enemies[i].atGoal ? "at goal" : "walking";
            Console.WriteLine($"enemy {i} ({p.x:0.0}, {p.y:0.0}, {p.z:0.0}) {state}");
        }
        if (player.scoreScreen.activeSelf)
        {
            Console.WriteLine("final score " + player.finalScore.text);
            Transform content = GameScene.scoreScreen.content.transform;
            for (int i = 0; i < content.childCount; i++)
            {
                Console.WriteLine("  " + content.GetChild(i).GetComponent<Text>().text);
            }
        }
        return enemies;
    }
}
