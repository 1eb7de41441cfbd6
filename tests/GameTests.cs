/*
 * Checks the game from outside: the constructor rebuilds the scene, Host.Wait advances whole 0.02
 * s frames, and the assertions read public fields, HUD texts, animator bools and the saved score
 * list. Most tests follow the same rhythm: wait past the first spawn, raise spawnTime so no second
 * enemy comes, act by sending OnMouseDown or pressing a key, then wait for the result. The
 * score-list assertions compare against SaveLoad's count read at that moment rather than fixed
 * numbers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in's scene and PlayerPrefs are global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's game scene and plays it through the stand-in's frame loop.
public class GameTests
{
    public GameTests()
    {
        GameScene.Load();
    }

    private static PlayerController Player
    {
        get { return GameScene.player; }
    }

    // Lets the first enemy spawn (at 3 s), then spawns no more.
    private static Enemy_Script FirstEnemy()
    {
        // 175 frames pass. Single throws unless exactly one enemy exists at this point.
        Host.Wait(3.5f);
        GameScene.map.spawnTime = 10000;
        return Host.Enemies().Single();
    }

    private static void Click(Enemy_Script enemy)
    {
        enemy.gameObject.SendMessage("OnMouseDown");
    }

    private static void PlayToGameOver()
    {
        // The cap of 10000 frames, or 200 s, stops a game that never ends from looping forever.
        // The later assertions then fail instead.
        for (int frame = 0; frame < 10000 && Player.hud.activeSelf; frame++)
        {
            // 0.02 / 0.02 rounds to exactly one frame.
            Host.Wait(Host.FrameTime);
        }
    }

    private static string ListLine(int index)
    {
        return GameScene.scoreScreen.content.transform.GetChild(index).GetComponent<Text>().text;
    }

    [Fact]
    public void EnemiesSpawnAtSpawnPointsForGoalsAndFasterAfterTenSeconds()
    {
        Host.Wait(3.1f);
        Enemy_Script enemy = Host.Enemies().Single();
        // At agent speed 10, an enemy spawned near 3.0 s moves about 1 unit by 3.1 s, so 2 units
        // leaves a margin.
        Assert.Contains(GameScene.map.SpawnPoints, s => Vector3.Distance(s.position, enemy.transform.position) < 2);
        Assert.Contains(enemy.targetDestination, GameScene.map.Goal);
        Host.Wait(7.5f);
        Assert.Equal(3, Host.Enemies().Count);
        Assert.True(GameScene.map.spawnTime < 3);
    }

    [Fact]
    public void EnemyAtItsGoalDrainsHealthAndPlays()
    {
        Enemy_Script enemy = FirstEnemy();
        Host.Wait(10);
        Assert.True(enemy.atGoal);
        Assert.True(Vector3.Distance(enemy.transform.position, enemy.targetDestination.position) <= 10);
        Animator animator = enemy.GetComponent<Animator>();
        Assert.True(animator.GetBool("Flute") || animator.GetBool("Guitar"));
        float health = Player.health;
        Host.Wait(3);
        Assert.Equal(health - 3, Player.health);
    }

    [Fact]
    public void ScoreRisesEachSecond()
    {
        Host.Wait(2.5f);
        // The expected score matches whole seconds elapsed: 2 at 2.5 s and 5 at 5.5 s.
        Assert.Equal("2", Player.scoreText.text);
        Host.Wait(3);
        Assert.Equal("5", Player.scoreText.text);
    }

    [Fact]
    public void ArrowKillsClickedEnemyOnce()
    {
        Enemy_Script enemy = FirstEnemy();
        // The second click must not add a second kill. By 6.5 s the time adds 6 points, so "16"
        // leaves 10 for the one kill.
        Click(enemy);
        Click(enemy);
        Host.Wait(3);
        Assert.True(Host.IsDead(enemy));
        Assert.Equal("16", Player.scoreText.text);
        // The dead enemy is still listed 3 s after the click and gone 2 s later.
        Assert.Contains(enemy, Host.Enemies());
        Host.Wait(2);
        Assert.Empty(Host.Enemies());
    }

    [Fact]
    public void BallistaKillsClickedEnemyAndThoseWithinTwentyUnits()
    {
        Host.Wait(10.5f);
        GameScene.map.spawnTime = 10000;
        Input.Press("2");
        Host.Wait(Host.FrameTime);
        Assert.Equal(2, Player.GetAttackEffect());
        List<Enemy_Script> enemies = Host.Enemies();
        // Enemy 1 is 15 units from the clicked enemy and enemy 2 is 40 units away, one inside
        // twenty units and one outside.
        enemies[0].transform.position = new Vector3(0, 0, 50);
        enemies[1].transform.position = new Vector3(15, 0, 50);
        enemies[2].transform.position = new Vector3(40, 0, 50);
        Click(enemies[0]);
        Host.Wait(3);
        Assert.True(Host.IsDead(enemies[0]) && Host.IsDead(enemies[1]));
        Assert.False(Host.IsDead(enemies[2]));
        // 13.52 s of play gives 13 points, so "33" leaves 20 for the two kills.
        Assert.Equal("33", Player.scoreText.text);
        Host.Wait(2.5f);
        // About 5.5 s after choosing it, the weapon is back to 1. Pressing 2 again within the next
        // 10 s leaves it at 1.
        Assert.Equal(1, Player.GetAttackEffect());
        Input.Press("2");
        Host.Wait(Host.FrameTime);
        Assert.Equal(1, Player.GetAttackEffect());
    }

    [Fact]
    public void GameOverShowsFinalScoreAndSavedList()
    {
        PlayToGameOver();
        Assert.False(Player.hud.activeSelf);
        Assert.True(Player.scoreScreen.activeSelf);
        Assert.Equal(Player.scoreText.text, Player.finalScore.text);
        Host.Wait(1);
        int saved = SaveLoad.GetSavedAmount();
        Assert.Equal(saved, GameScene.scoreScreen.content.transform.childCount);
        for (int i = 0; i < saved; i++)
        {
            // Each list line reads "name: score" in saved order.
            Assert.Equal(SaveLoad.LoadData(i).playerName + ": " + SaveLoad.LoadData(i).highScore, ListLine(i));
        }
    }

    [Fact]
    public void SubmittedScoreIsListedAtNextGameOver()
    {
        PlayToGameOver();
        int saved = SaveLoad.GetSavedAmount();
        string line = "Tester: " + Player.finalScore.text;
        GameScene.scoreScreen.playerName.text = "Tester";
        // Invoked with no frame run, so the saved count must rise at once.
        GameScene.scoreScreen.submit.onClick.Invoke();
        Assert.Equal(saved + 1, SaveLoad.GetSavedAmount());
        GameScene.scoreScreen.playAgain.onClick.Invoke();
        PlayToGameOver();
        // The new entry appears at index saved, after all the earlier ones.
        Assert.Equal(line, ListLine(saved));
    }

    [Fact]
    public void PlayAgainStartsFreshGameAndExitLoadsMenu()
    {
        PlayToGameOver();
        GameScene.scoreScreen.playAgain.onClick.Invoke();
        // One frame lets the rebuilt scene's behaviours run Start.
        Host.Wait(Host.FrameTime);
        Assert.Equal(150, Player.health);
        Assert.True(Player.hud.activeSelf);
        Assert.False(Player.scoreScreen.activeSelf);
        Assert.Empty(Host.Enemies());
        GameScene.scoreScreen.exit.onClick.Invoke();
        // Index 0 builds no camera.
        Assert.Null(Camera.main);
    }

    [Fact]
    public void MarkersAreHiddenAfterFirstFrame()
    {
        Host.Wait(Host.FrameTime);
        Assert.All(GameScene.map.SpawnPoints.Concat(GameScene.map.Goal), m => Assert.False(m.GetComponent<MeshRenderer>().enabled));
    }

    // Rules the jobs rest on.
    [Fact]
    public void KilledAttackerStopsDrainingAndEndStateIgnoresShots()
    {
        Enemy_Script enemy = FirstEnemy();
        Host.Wait(10);
        Click(enemy);
        Host.Wait(3);
        float health = Player.health;
        Host.Wait(3);
        Assert.Equal(health, Player.health);

        // Reloading gives the second half of the test a fresh game.
        GameScene.Load();
        PlayToGameOver();
        // A live enemy clicked after game over must leave the hero in the end state.
        Click(Host.Enemies().First(e => !Host.IsDead(e)));
        Animator hero = GameObject.FindWithTag("Hero").GetComponent<Animator>();
        Assert.True(hero.GetBool("Endstate"));
        Assert.False(hero.GetBool("Basic"));
    }
}
