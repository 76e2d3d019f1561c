// The two scenes and the prefabs, built in code as the Unity editor would hold them: build index 0
// the main menu, 1 the game. Each [SerializeField] field is set as the Inspector sets it.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes for Engine.Scenes, menu and game, wiring every serialized field by
/// reflection as the Inspector would.
/// </summary>
public static class Scenes
{
    // The New Game button's OnClick target.
    public static MainMenu Menu;
    /// <summary>
    /// Power-up prefabs in the order TripleShot, SpeedUp, Shield; the spawn manager gets this
    /// array, and the tests pick from it by index, 0 for TripleShot up to 2 for Shield.
    /// </summary>
    public static GameObject[] PowerUps;

    public static void Register()
    {
        Engine.Scenes[0] = MainMenuScene;
        Engine.Scenes[1] = GameScene;
    }

    static GameObject[] MainMenuScene()
    {
        GameObject canvas = Make("Main_Menu_Canvas");
        // Set anew on each build of the menu scene; once the game scene replaces the menu, this
        // MainMenu is destroyed and compares equal to null, so Program ignores click from then on.
        Menu = canvas.AddComponent<MainMenu>();
        Text(canvas, "New_Game_Button", "New Game");
        return new[] { canvas };
    }

    static GameObject[] GameScene()
    {
        // Laser, Triple_Shot, Enemy and the power-ups stay out of the returned roots, so
        // Engine.Load never brings them alive; they remain templates that Instantiate copies.
        GameObject laser = Make("Laser", tag: "Laser", radius: 0.15f);
        laser.AddComponent<Laser>();
        GameObject tripleShot = Make("Triple_Shot");
        // Two lasers sit 0.8 left and right of the group's origin and 0.4 up, and one sits centred
        // 0.8 up.
        foreach (var (x, y) in new[] { (-0.8f, 0.4f), (0f, 0.8f), (0.8f, 0.4f) })
            Make("Laser", tripleShot, x, y, "Laser", 0.15f).AddComponent<Laser>();
        GameObject enemy = Make("Enemy", tag: "Enemy", radius: 0.5f);
        enemy.AddComponent<Enemy>();
        enemy.AddComponent<Animator>();
        PowerUps = new[] { "TripleShot", "SpeedUp", "Shield" }.Select(tag =>
        {
            GameObject powerUp = Make(tag + "_PowerUp", tag: tag, radius: 0.3f);
            // All three prefabs carry the same TripleShot component and differ only in name and
            // tag.
            powerUp.AddComponent<TripleShot>();
            return powerUp;
        }).ToArray();

        GameObject explosionAudio = Make("ExplosionAudio");
        explosionAudio.AddComponent<AudioSource>();
        GameObject powerUpAudio = Make("PowerUp_Audio");
        powerUpAudio.AddComponent<AudioSource>();
        GameObject gameManager = Make("Game_Manager");

        GameObject canvas = Make("Canvas");
        UIManager ui = canvas.AddComponent<UIManager>();
        // Lives_0 to Lives_3, one sprite per number of lives left; the display starts on Lives_3.
        Sprite[] lives = Enumerable.Range(0, 4).Select(i => new Sprite { name = "Lives_" + i }).ToArray();
        Image livesImage = Make("Lives_Display", canvas).AddComponent<Image>();
        livesImage.sprite = lives[3];
        GameObject restartText = Text(canvas, "Restart_Text", "Press R to restart");
        restartText.SetActive(false);
        Set(ui, "scoreText", Text(canvas, "Score_Text", "0").GetComponent<TextMeshProUGUI>());
        Set(ui, "liveSprites", lives);
        Set(ui, "_livesImg", livesImage);
        Set(ui, "gameOverText", Text(canvas, "Game_Over_Text", "GAME OVER"));
        Set(ui, "restartText", restartText);
        Set(ui, "gameManagerRef", gameManager.AddComponent<GameManager>());

        GameObject spawn = Make("Spawn_Manager");
        SpawnManager spawnManager = spawn.AddComponent<SpawnManager>();
        Set(spawnManager, "_enemyPrefab", enemy);
        // The containers are children of Spawn_Manager, so they come alive with it without being
        // roots.
        Set(spawnManager, "_enemyContainer", Make("Enemy_Container", spawn));
        Set(spawnManager, "_powerUpPrefabs", PowerUps);
        Set(spawnManager, "_powerUpContainer", Make("PowerUp_Container", spawn));

        GameObject asteroid = Make("Asteroid", y: 3.5f, radius: 0.8f);
        Asteroid asteroidScript = asteroid.AddComponent<Asteroid>();
        GameObject explosion = Make("Asteroid_Explosion", asteroid);
        // Inactive from the start, so Engine.Spawn skips its Awake and Find does not see it until
        // it is switched on.
        explosion.SetActive(false);
        Set(asteroidScript, "AsteroidExplosion", explosion);
        Set(asteroidScript, "_spawnManager", spawnManager);
        Set(asteroidScript, "explosionAudio", asteroid.AddComponent<AudioSource>());

        GameObject player = Make("Player", tag: "Player", radius: 0.5f);
        Player playerScript = player.AddComponent<Player>();
        player.AddComponent<AudioSource>();
        Set(playerScript, "_laserPrefab", laser);
        Set(playerScript, "_spawnManagerRef", spawnManager);
        Set(playerScript, "_tripleshotPrefab", tripleShot);
        Set(playerScript, "_shieldVisualizer", Make("Shield", player));
        Set(playerScript, "_uiManagerRef", ui);
        // Engine and thruster positions are offsets from the ship, because Make sets the parent
        // before the local position.
        Set(playerScript, "rightEngine", Make("Right_Engine", player, 0.3f, -0.5f));
        Set(playerScript, "leftEngine", Make("Left_Engine", player, -0.3f, -0.5f));
        Set(playerScript, "trusterGameObj", Make("Thruster", player, 0, -0.9f));
        Set(playerScript, "explosionAudio", explosionAudio.GetComponent<AudioSource>());
        Set(playerScript, "powerUpAudio", powerUpAudio.GetComponent<AudioSource>());

        // Engine.Spawn adds each root's children after it, and this order is also the order in
        // which their behaviours get Start and Update each frame.
        return new[] { player, spawn, asteroid, explosionAudio, powerUpAudio, canvas, gameManager };
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0,
        string tag = "Untagged", float radius = 0)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, 0);
        // A collider only for a positive radius, so objects made without one never take part in
        // trigger checks.
        if (radius > 0) o.AddComponent<Collider2D>().radius = radius;
        return o;
    }

    static GameObject Text(GameObject parent, string name, string text)
    {
        GameObject o = Make(name, parent);
        o.AddComponent<TextMeshProUGUI>().text = text;
        return o;
    }

    /// <summary>
    /// Writes a private instance field by its exact name, as the Inspector fills a
    /// [SerializeField]; a name that matches no field makes GetField return null and the call
    /// throw.
    /// </summary>
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
}
