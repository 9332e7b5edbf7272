/*
 * Tests the wave and fall game modes. Each test assembles the controller, the wand and the enemy
 * prefabs by hand, then kills or collides enemies. It checks score text, HP, enemy counts, saved
 * highscores and XP. Wave() and Fall() are public so that other test classes can reuse the same
 * setups. Tests that check a saved highscore first reset to a named scene, and in these tests the
 * highscore key matches that scene name. KillAll and Hit come from BattleTests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ModeTests : SceneTest
{
    public static Level02GameController Wave()
    {
        // Before the controller is built, the scene already holds a WaveText-tagged object with an
        // Animator and one wave enemy.
        Scenes.Make("WaveText", "WaveText", false, typeof(Animator));
        WandController wand = Scenes.Wand();
        Scenes.Enemy<EnemyWave>(1, false);
        Level02GameController controller = Scenes.Controller<Level02GameController>(wand);
        controller.spawnEnemy = new[] { Scenes.Enemy<EnemyWave>(1, true).gameObject };
        controller.spawnPointsEnemy = new[] { new GameObject("SpawnPoint") };
        return controller;
    }

    public static Level03GameController Fall()
    {
        WandController wand = Scenes.Wand();
        Level03GameController controller = Scenes.Controller<Level03GameController>(wand);
        controller.enemyObject = new[] { Scenes.Enemy<EnemyFall>(1, true).gameObject, Scenes.Enemy<EnemyFall>(1, true).gameObject };
        controller.xMin = -3f;
        controller.xMax = 3f;
        controller.zValue = 20f;
        controller.startOfTheGameWait = 1f;
        // This frame starts the controller, so the caller's time runs from the start of the game.
        Host.Frame();
        return controller;
    }

    private static GameObject[] Enemies()
    {
        return GameObject.FindGameObjectsWithTag("Enemy");
    }

    [Fact]
    public void ClearedWaveSpawnsTheNextWithOneEnemyMore()
    {
        Host.Reset("Wave01");
        Level02GameController controller = Wave();
        Host.Frame();
        controller.wand.hpPlayer = 2;
        BattleTests.KillAll();
        // Clearing the single enemy of wave 1 starts wave 2 with two enemies and restores HP from
        // 2 to 5.
        Assert.Equal("Wave 2", controller.scoreText.text);
        Assert.Equal(5, controller.wand.hpPlayer);
        Assert.Equal(2, Enemies().Length);
        Assert.Equal(2, controller.amountOfEnemies);
        BattleTests.KillAll();
        Assert.Equal(3, Enemies().Length);
        // After reaching wave 3, HP 0 ends the game. Wave 3 is saved under Wave01 and gives 30 XP,
        // ten per point as in fall mode.
        controller.wand.hpPlayer = 0;
        Host.Frame();
        Assert.True(controller.gameOver && controller.restartButton.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("Wave01"));
        Assert.Equal(30, PlayerPrefs.GetInt("CurrentXpPlayer"));
        Assert.Equal("3", controller.highscoreValueText.text);
    }

    [Fact]
    public void FallModeSpawnsEnemiesThatScoreOrCostHp()
    {
        Host.Reset("Fall01");
        Level03GameController controller = Fall();
        // Nothing spawns before startOfTheGameWait of 1 s. By 1.1 s exactly one enemy exists,
        // placed between xMin and xMax.
        Host.Run(0.9f);
        Assert.Empty(Enemies());
        Host.Run(0.2f);
        GameObject first = Enemies().Single();
        Assert.InRange(first.transform.position.x, -3f, 3f);
        // A player attack hit scores 1.
        BattleTests.Hit(first, "PlayerAttackSpell");
        Host.Frame();
        Assert.Equal("1", controller.scoreText.text);
        Host.Run(2f);
        GameObject second = Enemies().Single();
        // An enemy that reaches the GameOverWall is removed and costs one HP, from 5 to 4.
        Host.Contact(second, Scenes.Make("GameOverWall", "GameOverWall", false, typeof(Collider)));
        Host.Frame();
        Assert.True(second == null);
        Assert.Equal(4, controller.wand.hpPlayer);
        controller.wand.hpPlayer = 0;
        Host.Frame();
        Assert.True(controller.gameOver && controller.restartButton.activeSelf);
        // A final score of 1 is saved under Fall01 and gives 10 XP.
        Assert.Equal(1, PlayerPrefs.GetInt("Fall01"));
        Assert.Equal(10, PlayerPrefs.GetInt("CurrentXpPlayer"));
    }

    [Theory]
    [InlineData(4, 2f)]
    [InlineData(5, 1f)]
    [InlineData(12, 0.5f)]
    public void FallModeSpawnsFasterAsTheScoreGrows(int score, float wait)
    {
        Level03GameController controller = Fall();
        controller.AddScore(score);
        Host.Run(1.1f);
        Assert.Equal(wait, controller.spawnWait);
        // One wait plus a small margin after the first spawn must produce the second enemy.
        Host.Run(wait + 0.02f);
        Assert.Equal(2, Enemies().Length);
    }

    [Fact]
    public void FallingEnemiesSpeedUpWithTheWaveScore()
    {
        Host.Reset("Wave01");
        Level02GameController controller = Wave();
        GameObject prefab = Scenes.Make("Falling", "Untagged", true, typeof(Rigidbody), typeof(Collider));
        EnemyLevel02 falling = prefab.AddComponent<EnemyLevel02>();
        falling.fallingSpeed = 4f;
        falling.tumble = 5f;
        falling.destroyEffect = new GameObject("FallEffect");
        falling.destroyAudio = new GameObject("FallAudio");
        Scenes.Wire(falling);
        // All instances use the same 180-degree x rotation; at the start, fallingSpeed 4 shows up
        // as a y velocity of -4.
        Quaternion turned = Quaternion.Euler(180f, 0f, 0f);
        GameObject slow = Object.Instantiate(prefab, Vector3.zero, turned);
        Host.Frame();
        Assert.Equal(-4f, slow.GetComponent<Rigidbody>().velocity.y, 3);
        // Nine clears take the wave counter from 1 to 10, after which new instances fall at 5
        // instead of 4.
        for (int wave = 2; wave <= 10; wave++)
        {
            BattleTests.KillAll();
        }
        GameObject fast = Object.Instantiate(prefab, Vector3.zero, turned);
        Host.Frame();
        Assert.Equal(-5f, fast.GetComponent<Rigidbody>().velocity.y, 3);

        // Touching Ground or the SwipeArea destroys the falling enemy. Across the two contacts,
        // exactly one effect clone and one audio clone are expected.
        Host.Contact(slow, Scenes.Make("Ground", "Ground", false, typeof(Collider)));
        Host.Contact(fast, Scenes.Make("SwipeArea", "SwipeArea", false, typeof(Collider)));
        Host.Frame();
        Assert.True(slow == null && fast == null);
        Assert.Equal(1, Host.Objects.Count(o => o.name == "FallEffect(Clone)"));
        Assert.Equal(1, Host.Objects.Count(o => o.name == "FallAudio(Clone)"));

        // Ending the game, restarting and rebuilding the wave setup brings the falling speed back
        // to 4.
        controller.wand.hpPlayer = 0;
        Host.Frame();
        controller.RestartGame();
        Host.Frame();
        Wave();
        GameObject placed = Object.Instantiate(prefab, Vector3.zero, turned);
        Host.Frame();
        Assert.Equal(-4f, placed.GetComponent<Rigidbody>().velocity.y, 3);
    }

    [Fact]
    public void SwipeAreaGrowsWithItsUpgradeAndMovesForward()
    {
        PlayerPrefs.SetInt("UpgradeSwipeArea", 3);
        SwipeArea area = Scenes.Make("SwipeArea", "SwipeArea", false, typeof(Rigidbody)).AddComponent<SwipeArea>();
        area.speedFalling = 2f;
        area.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        Host.Run(1f);
        // UpgradeSwipeArea 3 gives an x scale of 1.3.
        Assert.Equal(1.3f, area.transform.localScale.x);
        // Turned 90 degrees about y, the area moves along world x at speedFalling 2, reaching
        // about 1.96 in 1 s, while z stays 0.
        Assert.Equal(1.96f, area.transform.position.x, 2);
        Assert.Equal(0f, area.transform.position.z, 2);
    }
}
