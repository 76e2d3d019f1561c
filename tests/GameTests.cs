/*
 * xUnit tests that play the game through Program.Handle, the same line commands the host reads,
 * and check positions, tags, texts, sprites and what the stubs print. The constructor sends
 * Console output into a StringWriter, loads the menu and clicks New Game, and the frame that click
 * runs ends with the game scene loaded. Times are counted in frames of 1/60 s, so many asserted
 * numbers are speeds multiplied by frame counts, and the helpers' frame counts are tied to the
 * game's delays.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time, each from a fresh load of the game scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Collects everything written to Console in this test: the stubs' [audio] and [animator]
    /// lines, Debug output and Show's lines.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public GameTests()
    {
        Console.SetOut(log);
        Scenes.Register();
        Engine.Load(0);
        Run("click");
    }

    static void Run(string line) => Program.Handle(line);
    static GameObject Find(string name) => GameObject.Find(name);
    static Transform Ship => Find("Player").transform;
    static List<GameObject> Tagged(string tag) => Engine.Live().Where(o => o.tag == tag).ToList();
    static string LivesSprite => Find("Lives_Display").GetComponent<Image>().sprite.name;
    /// <summary>
    /// Counts literal occurrences across this test's whole log; Regex.Escape keeps the brackets of
    /// [audio] from being read as a character class.
    /// </summary>
    int Count(string line) => Regex.Matches(log.ToString(), Regex.Escape(line)).Count;

    static List<GameObject> Children(string name)
    {
        var children = new List<GameObject>();
        foreach (Transform child in Find(name).transform) children.Add(child.gameObject);
        return children;
    }

    // Shoots the asteroid, which starts the spawning, then parks the ship right of the lanes that
    // enemies and power-ups fall in. Ends 2.2 s after the hit.
    static void ShootAsteroid()
    {
        Run("1 Space");
        Run("20");
        // 126 frames at the ship's 5 units per second put it at x 10.5, past the -9 to 9 range
        // enemies appear in; the laser hits on the 15th frame counted from the shot, so the 147
        // frames end 132 frames, 2.2 s, after the hit.
        Run("126 RightArrow");
    }

    static void Ram(GameObject enemy)
    {
        enemy.transform.position = Ship.position;
        Run("1");
    }

    // Three enemies are alive 11.2 s after the hit; each rams the ship.
    static void LoseAllLives()
    {
        ShootAsteroid();
        // 540 frames are 9 s, added to the 2.2 s ShootAsteroid ends on.
        Run("540");
        foreach (GameObject enemy in Tagged("Enemy")) Ram(enemy);
    }

    static void PickUp(int powerUp)
    {
        // Spawned on the ship, the copy overlaps it in the next frame and is picked up; 0 is
        // TripleShot, 1 SpeedUp, 2 Shield.
        UnityEngine.Object.Instantiate(Scenes.PowerUps[powerUp], Ship.position, Quaternion.identity);
        Run("1");
    }

    [Fact]
    public void NewGameButtonLoadsTheGameFromTheMainMenu()
    {
        // Main loads the menu again and reads these lines until input ends; show runs before the
        // click, so the log starts with the menu canvas.
        Console.SetIn(new StringReader("show\n1 click\n"));
        Program.Main();
        Assert.StartsWith("Main_Menu_Canvas", log.ToString());
        Assert.Null(Find("Main_Menu_Canvas"));
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void ArrowKeysMoveTheShipWithinItsBounds()
    {
        // 60 frames at 5 units per second move the ship to x 5; upward it stops at y 0, downward
        // at -3.9, and 77 more frames right carry it past the edge to reappear at -11.35.
        Run("60 RightArrow");
        Assert.Equal(5f, Ship.position.x, 2);
        Run("60 UpArrow");
        Assert.Equal(0f, Ship.position.y, 2);
        Run("60 DownArrow");
        Assert.Equal(-3.9f, Ship.position.y, 2);
        Run("77 RightArrow");
        Assert.Equal(-11.35f, Ship.position.x, 2);
    }

    [Fact]
    public void SpaceFiresOneLaserEveryHalfSecondThatFliesUpUntilSeven()
    {
        Run("60 LeftArrow");
        Run("1 Space");
        // After 60 frames left the ship is at x -5, and the laser appears 0.8 above it.
        Assert.Equal("(-5.00, 0.80, 0.00)", Find("Laser(Clone)").transform.position.ToString());
        Run("1 Space");
        Assert.Single(Tagged("Laser"));
        Assert.Equal(1, Count("[audio] Player plays"));
        Run("29");
        // 30 frames at 8 units per second: 0.8 + 4.0 = 4.8.
        Assert.Equal(4.8f, Find("Laser(Clone)").transform.position.y, 2);
        // 16 more frames reach 4.8 + 2.13 = 6.93, still below 7; the next frame passes 7 and the
        // laser is gone.
        Run("16");
        Assert.NotNull(Find("Laser(Clone)"));
        Run("1");
        Assert.Empty(Tagged("Laser"));
        Run("1 Space");
        Assert.Single(Tagged("Laser"));
    }

    [Fact]
    public void ALaserExplodesTheAsteroidWhichGoesAfterADelay()
    {
        Run("1");
        Assert.True(Find("Asteroid").transform.eulerAngles.z > 0);
        Assert.Equal("(0.00, 3.50, 0.00)", Find("Asteroid").transform.position.ToString());
        Run("1 Space");
        // The laser starts at 0.8 and touches at y 3.5 - 0.8 - 0.15 = 2.55, which at 8 units per
        // second it reaches on the 14th frame after the shot.
        Run("14");
        Assert.NotNull(Find("Asteroid_Explosion"));
        Assert.Contains("[audio] Asteroid plays", log.ToString());
        Assert.Empty(Tagged("Laser"));
        Run("20");
        Run("1 Space");
        Run("25");
        Assert.True(Find("Laser(Clone)").transform.position.y > 3.5f, "a second laser passes through");
        Run("30");
        Assert.NotNull(Find("Asteroid"));
        Run("3");
        Assert.Null(Find("Asteroid"));
    }

    [Fact]
    public void EnemiesArriveAfterThreeSecondsThenEveryFourAndFall()
    {
        ShootAsteroid();
        Run("46");
        Assert.Empty(Tagged("Enemy"));
        Run("4");
        GameObject enemy = Assert.Single(Tagged("Enemy"));
        Assert.Equal("Enemy_Container", enemy.transform.parent.name);
        Assert.InRange(enemy.transform.position.x, -9f, 9f);
        Assert.InRange(enemy.transform.position.y, 6.7f, 6.9f);
        float y = enemy.transform.position.y;
        Run("15");
        // 15 frames are a quarter second, so enemies fall at 4 units per second.
        Assert.Equal(y - 1f, enemy.transform.position.y, 2);
        enemy.transform.position = new Vector3(0, -5.3f, 0);
        Run("2");
        Assert.Equal(6.9f, enemy.transform.position.y, 2);
        Run("214");
        Assert.Single(Tagged("Enemy"));
        // 231 frames after the first enemy there is still one, and 240, four seconds, bring the
        // second.
        Run("9");
        Assert.Equal(2, Tagged("Enemy").Count);
    }

    [Fact]
    public void PowerUpsDropAfterFourSecondsThenEverySevenToTenAndFall()
    {
        ShootAsteroid();
        Run("105");
        Assert.Empty(Children("PowerUp_Container"));
        Run("5");
        GameObject powerUp = Assert.Single(Children("PowerUp_Container"));
        Assert.Contains(powerUp.tag, new[] { "TripleShot", "SpeedUp", "Shield" });
        Assert.InRange(powerUp.transform.position.y, 7.6f, 7.8f);
        float y = powerUp.transform.position.y;
        Run("20");
        Assert.Equal(y - 1f, powerUp.transform.position.y, 2);
        powerUp.transform.position = new Vector3(0, -5.7f, 0);
        Run("3");
        // Assert.True with == is used because the destroyed object's reference is still set; only
        // the overloaded == treats it as null.
        Assert.True(powerUp == null);
        Run("390");
        Assert.Equal(1, Count("New Power ID"));
        Run("190");
        Assert.Equal(2, Count("New Power ID"));
    }

    [Fact]
    public void ShootingAnEnemyScoresTenAndRemovesItAfterItsExplosion()
    {
        ShootAsteroid();
        Run("60");
        GameObject enemy = Assert.Single(Tagged("Enemy"));
        enemy.transform.position = Ship.position + new Vector3(0, 3f, 0);
        Run("1 Space");
        Run("10");
        Assert.Equal("10", Find("Score_Text").GetComponent<TextMeshProUGUI>().text);
        Assert.Contains("[animator] Enemy(Clone) OnEnemyDeath", log.ToString());
        Assert.Contains("[audio] ExplosionAudio plays", log.ToString());
        Assert.Empty(Tagged("Laser"));
        Run("100");
        Assert.False(enemy == null);
        Run("10");
        Assert.True(enemy == null);
        Run("120");
        Assert.Single(Tagged("Enemy")).transform.position = Ship.position + new Vector3(0, 3f, 0);
        Run("1 Space");
        Run("10");
        Assert.Equal("20", Find("Score_Text").GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void AnEnemyRammingTheShipTakesALifeAndLightsTheEngines()
    {
        ShootAsteroid();
        Run("60");
        Ram(Assert.Single(Tagged("Enemy")));
        Assert.Equal("Lives_2", LivesSprite);
        // Find sees only active objects, so these asserts tell which engine child is shown: the
        // right one after the first hit, both after the second.
        Assert.NotNull(Find("Right_Engine"));
        Assert.Null(Find("Left_Engine"));
        Assert.Contains("[animator] Enemy(Clone) OnEnemyDeath", log.ToString());
        Assert.Contains("[audio] ExplosionAudio plays", log.ToString());
        Run("240");
        Ram(Assert.Single(Tagged("Enemy")));
        Assert.Equal("Lives_1", LivesSprite);
        Assert.NotNull(Find("Left_Engine"));
    }

    [Fact]
    public void TripleShotFiresTheThreeLaserGroupForFiveSeconds()
    {
        Run("60 LeftArrow");
        PickUp(0);
        Assert.Contains("[audio] PowerUp_Audio plays", log.ToString());
        Run("1 Space");
        Assert.Equal(3, Children("Triple_Shot(Clone)").Count(o => o.tag == "Laser"));
        Run("46");
        Assert.Equal(3, Tagged("Laser").Count);
        Run("1");
        Assert.Empty(Tagged("Laser"));
        // 1 + 1 + 46 + 1 + 260 = 309 frames since the pickup, past its five seconds, so Space
        // fires a single laser again.
        Run("260");
        Run("1 Space");
        Assert.Equal("Laser(Clone)", Assert.Single(Tagged("Laser")).name);
    }

    [Fact]
    public void SpeedUpMovesFasterWithALargerThrusterForFiveSeconds()
    {
        PickUp(1);
        Assert.Equal(1.2f, Find("Thruster").transform.localScale.x, 2);
        // SpeedUp lifts the speed from 5 to 8.5 units per second.
        Run("60 RightArrow");
        Assert.Equal(8.5f, Ship.position.x, 2);
        // 301 frames after the pickup the boost has ended: thruster scale is 1 again, and 60
        // frames left at 5 give 8.5 - 5 = 3.5.
        Run("240");
        Assert.Equal(1f, Find("Thruster").transform.localScale.x, 2);
        Run("60 LeftArrow");
        Assert.Equal(3.5f, Ship.position.x, 2);
        PickUp(1);
        PickUp(1);
        // 312 frames after the two pickups the speed is back to 5, so 60 frames left give 3.5 - 5
        // = -1.5.
        Run("310");
        Run("60 LeftArrow");
        Assert.Equal(-1.5f, Ship.position.x, 2);
    }

    [Fact]
    public void ShieldTakesTheNextHitWithNoLifeLost()
    {
        ShootAsteroid();
        Run("60");
        PickUp(2);
        Assert.NotNull(Find("Shield"));
        Ram(Assert.Single(Tagged("Enemy")));
        Assert.Equal("Lives_3", LivesSprite);
        Assert.Null(Find("Shield"));
        Run("240");
        Ram(Assert.Single(Tagged("Enemy")));
        Assert.Equal("Lives_2", LivesSprite);
    }

    [Fact]
    public void LosingTheLastLifeEndsTheGame()
    {
        LoseAllLives();
        Assert.Null(Find("Player"));
        Assert.Equal("Lives_0", LivesSprite);
        Assert.Empty(Tagged("Enemy"));
        Assert.NotNull(Find("Game_Over_Text"));
        Assert.NotNull(Find("Restart_Text"));
        Assert.Equal(4, Count("[audio] ExplosionAudio plays"));
        Run("600");
        Assert.Empty(Tagged("Enemy"));
    }

    [Fact]
    public void RestartReloadsTheGameOnlyAfterGameOver()
    {
        Run("60 RightArrow");
        Run("1 R");
        Assert.Equal(5f, Ship.position.x, 2);
        // Back to x 0, under the asteroid, so the shot in LoseAllLives hits it.
        Run("60 LeftArrow");
        LoseAllLives();
        Run("1 R");
        Assert.Null(Find("Main_Menu_Canvas"));
        // R after game over reloads the game scene, not the menu, with the ship at its start and
        // three lives.
        Assert.Equal(0f, Ship.position.x, 2);
        Assert.Equal("Lives_3", LivesSprite);
    }
}
