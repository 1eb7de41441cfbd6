// The scene that Unity would load, built in code: scenes made in Unity's editor are not written
// here. Explosions and effects are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameScene
{
    public static PlayerController player;
    public static MapController map;
    public static ScoreScreen scoreScreen;

    // Registers the empty menu as build index 0 and the game as 1, then loads the game.
    public static void Load()
    {
        // Index 0 builds nothing, so loading it leaves the scene list empty and Camera.main then
        // gives null, because FindWithTag finds no object tagged MainCamera.
        SceneManager.Register(0, () => { });
        SceneManager.Register(1, Build);
        SceneManager.LoadScene(1);
    }

    /// <summary>
    /// Runs on every LoadScene(1) after the scene list has been cleared, so each call replaces the
    /// three static fields with fresh objects. References kept from an earlier load point at
    /// objects the frame loop no longer visits.
    /// </summary>
    private static void Build()
    {
        // The buttons, input field, content and the finalScore text added further down are all
        // children of this screen. Show and the tests read only content's children as the score
        // list, so the other children never mix into it.
        GameObject screen = new GameObject();
        scoreScreen = screen.AddComponent<ScoreScreen>();
        scoreScreen.playAgain = Child<Button>(screen);
        scoreScreen.exit = Child<Button>(screen);
        scoreScreen.submit = Child<Button>(screen);
        scoreScreen.playerName = Child<InputField>(screen);
        scoreScreen.content = new GameObject();
        scoreScreen.content.transform.SetParent(screen.transform);

        // No field keeps the hero except player.player, and no field keeps the ballista at all.
        // Other code reaches them by tag, as the tests do with FindWithTag("Hero").
        GameObject hero = Make("Hero", 0, 10, 0);
        hero.AddComponent<Animator>();
        hero.AddComponent<PrincessAnimScript>();
        Make("Ballista", 5, 10, 0).AddComponent<Animator>();

        GameObject hud = new GameObject();
        GameObject camera = Make("MainCamera", 0, 40, -40);
        camera.AddComponent<Camera>();
        player = camera.AddComponent<PlayerController>();
        // The play-again test checks 150 as the starting health. The ballista test relies on the
        // 10 and 5: after 5.5 s the weapon is back to 1, and pressing 2 again still gives 1.
        player.health = 150;
        player.cooldownAbility2 = 10;
        player.ability2Duration = 5;
        player.healthText = Child<Text>(hud);
        player.scoreText = Child<Text>(hud);
        player.hud = hud;
        player.scoreScreen = screen;
        player.finalScore = Child<Text>(screen);
        player.player = hero;

        // This enemy is a template. Instantiate copies it without copying activeSelf, so the
        // copies start active. Their Enemy_Script fields that named this template's agent or anim
        // script are remapped to the copy's own. The projectile and effect fields name other
        // objects, so they stay shared.
        GameObject enemy = Prefab();
        enemy.tag = "Enemy";
        // Physics.OverlapSphere returns only objects with a Collider, so Host.Enemies would miss
        // enemies without one.
        enemy.AddComponent<Collider>();
        Enemy_Script logic = enemy.AddComponent<Enemy_Script>();
        // The agent moves speed × deltaTime each frame: 10 × 0.02 = 0.2 units.
        logic.agent = enemy.AddComponent<NavMeshAgent>();
        logic.agent.speed = 10;
        logic.movementSpeed = 10;
        enemy.AddComponent<Animator>();
        logic.enemyAnim = enemy.AddComponent<PrinceAnimScript>();
        logic.projectile = Arrow();
        logic.projectile1 = Arrow();
        logic.projectile2 = Arrow();
        logic.projectile3 = Arrow();
        logic.ballistaProjectile = Arrow();
        // GetComponent returns the Projectile that Arrow added. Only this arrow is marked as the
        // ballista's and given an explosion of its own.
        Projectile bolt = logic.ballistaProjectile.GetComponent<Projectile>();
        bolt.isBallista = true;
        bolt.ballistaExplosion = Prefab();
        // Five separate inactive objects, one per index 0 to 4.
        logic.effects = Enumerable.Range(0, 5).Select(i => Prefab()).ToArray();

        map = new GameObject().AddComponent<MapController>();
        // The castle stands at the origin; enemies walk 60 units or more from the spawn points.
        map.SpawnPoints = Enumerable.Range(0, 7).Select(i => Marker(-75 + 25 * i, 80)).ToArray();
        // The goal x values are -15 + 10i for i = 0..3, giving -15, -5, 5 and 15 at z 20. The
        // widest walk, from spawn (-75, 80) to goal (15, 20), is about 108 units.
        map.Goal = Enumerable.Range(0, 4).Select(i => Marker(-15 + 10 * i, 20)).ToArray();
        map.Enemy = enemy;
        // The tests expect the first enemy by 3.1 s with this value.
        map.spawnTime = 3;
    }

    private static GameObject Make(string tag, float x, float y, float z)
    {
        GameObject obj = new GameObject();
        obj.tag = tag;
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    /// <summary>
    /// Creates a new object under parent and returns only the added component. The object itself is
    /// reachable through that component's gameObject.
    /// </summary>
    private static T Child<T>(GameObject parent) where T : Component, new()
    {
        GameObject obj = new GameObject();
        obj.transform.SetParent(parent.transform);
        return obj.AddComponent<T>();
    }

    // Prefabs are inactive, so nothing finds, hits, starts or updates them.
    private static GameObject Prefab()
    {
        // The object stays in the scene list, so LoadScene's Clear removes it like any other
        // object.
        GameObject obj = new GameObject();
        obj.SetActive(false);
        return obj;
    }

    private static GameObject Arrow()
    {
        GameObject arrow = Prefab();
        // Each arrow gets its own inactive explosion object.
        arrow.AddComponent<Projectile>().explosion = Prefab();
        arrow.AddComponent<MeshRenderer>();
        return arrow;
    }

    private static Transform Marker(float x, float z)
    {
        // The renderer is added before RemoveRenderer. The marker test expects it to be disabled
        // after the first frame.
        GameObject marker = Make("Untagged", x, 0, z);
        marker.AddComponent<MeshRenderer>();
        marker.AddComponent<RemoveRenderer>();
        return marker.transform;
    }
}
