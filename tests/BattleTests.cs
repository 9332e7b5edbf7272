/*
 * Drives battle levels built by Scenes through Host frames and checks how they turn out: winning
 * and losing, the progress keys written to PlayerPrefs, which scene loads next, enemy patrolling,
 * casting and stunning, and interstitial ad counts. Hit and KillAll fake a spell impact by
 * reporting a contact instead of moving a spell, and BounceTests reuses KillAll. PlayerPrefs and
 * InterstitialAd.shownCount are static, so several tests seed keys before building the battle, and
 * the ad checks work from the count read at their start. A requested scene only loads at the end
 * of a frame, so Loaded runs one before it reads the active scene.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests : SceneTest
{
    /// <summary>
    /// The spell copy is placed on the target and reported as touching it straight away, so the
    /// target's contact handling runs without the spell having to travel.
    /// </summary>
    public static void Hit(GameObject target, string spellTag)
    {
        Host.Contact(Object.Instantiate(Scenes.Spell(spellTag), target.transform.position, Quaternion.identity), target);
    }

    /// <summary>
    /// Every live enemy takes one attack hit, and the tests read results only after both frames
    /// have run.
    /// </summary>
    public static void KillAll()
    {
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Hit(enemy, "PlayerAttackSpell");
        }
        Host.Frame();
        Host.Frame();
    }

    /// <summary>
    /// SceneManager.LoadScene only records the scene name, so this frame is what actually switches
    /// scenes before the name is read.
    /// </summary>
    private static string Loaded()
    {
        Host.Frame();
        return SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// The first frame is run here, so every test starts from the state after it;
    /// CheckpointLevelsAreSavedOnStart reads its key with no further frame.
    /// </summary>
    private static Level01GameController Battle(int enemies = 2)
    {
        Level01GameController controller = Scenes.Battle<Level01GameController, EnemyScript>(enemies, 1);
        Host.Frame();
        return controller;
    }

    [Fact]
    public void KillingEveryEnemyWinsTheLevel()
    {
        // The count is static and keeps growing across tests, so only the increase of one is
        // checked.
        int shown = InterstitialAd.shownCount;
        Level01GameController controller = Battle();
        Assert.Equal(2, controller.amountOfEnemies);
        KillAll();
        Assert.True(controller.gameOver);
        Assert.True(controller.nextLevelButton.activeSelf);
        Assert.False(controller.restartButton.activeSelf);
        Assert.True(controller.winnerAudio.isPlaying);
        // With two enemies killed, the expected numbers are one cleared level, 10 xp and 1 coin
        // per enemy (20 and 2).
        Assert.Equal(1, PlayerPrefs.GetInt("LevelScoreNextMode"));
        Assert.Equal(1, PlayerPrefs.GetInt("highscoreNextMode"));
        Assert.Equal(20, PlayerPrefs.GetInt("CurrentXpPlayer"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentMoneyPlayer"));
        Assert.Equal(shown + 1, InterstitialAd.shownCount);
        controller.LoadNextLevel();
        Assert.Equal("Level02", Loaded());
    }

    [Fact]
    public void LosingAllHpLosesTheLevelAndRestartsFromTheCheckpoint()
    {
        // The score of 3 set here should survive as the highscore text after the loss, while the
        // level score drops to 0.
        PlayerPrefs.SetInt("LevelScoreNextMode", 3);
        PlayerPrefs.SetInt("CheckpointLevel", 2);
        Level01GameController controller = Battle();
        controller.wand.hpPlayer = 0;
        Host.Frame();
        Assert.True(controller.restartButton.activeSelf);
        Assert.False(controller.nextLevelButton.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelScoreNextMode"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentXpPlayer"));
        Assert.Equal("3", controller.highscoreValueText.text);
        controller.RestartGame();
        // Checkpoint 2 is expected to restart at Level10; with the pairs in
        // CheckpointLevelsAreSavedOnStart (Level05 to 1, Level15 to 3, Level25 to 5), checkpoint n
        // matches level 5n.
        Assert.Equal("Level10", Loaded());
    }

    [Fact]
    public void UnlockModeRestartsTheSameLevelAndUnlocksTheNext()
    {
        // Reset chooses the scene the battle starts in; in unlock mode a restart reloads that same
        // level instead of a checkpoint.
        Host.Reset("Level03");
        PlayerPrefs.SetInt("UnlockModeSelected", 1);
        Level01GameController controller = Battle(1);
        controller.RestartGame();
        Assert.Equal("Level03", Loaded());
        controller = Battle(1);
        KillAll();
        // An unlock-mode win is expected to leave the next-mode highscore untouched at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("highscoreNextMode"));
        controller.LoadNextLevel();
        Assert.Equal("Level04", Loaded());
        // UnlockNumber is expected to follow the number of the level just loaded: 4 after Level04
        // and 13 after Level13.
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockNumber"));
        Host.Reset("Level12");
        controller = Battle(1);
        KillAll();
        controller.LoadNextLevel();
        Assert.Equal("Level13", Loaded());
        Assert.Equal(13, PlayerPrefs.GetInt("UnlockNumber"));
        Battle(1).ReturnToHome();
        Assert.Equal("Menu", Loaded());
    }

    [Fact]
    public void XpPastTheNextLevelLevelsThePlayerUp()
    {
        // One kill adds 10 xp, taking 95 to 105, which passes the threshold of 100; the player is
        // then expected at level 2 with a next threshold of 400.
        PlayerPrefs.SetInt("CurrentLevelPlayer", 1);
        PlayerPrefs.SetInt("CurrentXpPlayer", 95);
        PlayerPrefs.SetInt("NextLevelXpPlayer", 100);
        Level01GameController controller = Battle(1);
        KillAll();
        Assert.Equal(105, PlayerPrefs.GetInt("CurrentXpPlayer"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevelPlayer"));
        Assert.Equal(400, PlayerPrefs.GetInt("NextLevelXpPlayer"));
        Assert.Equal("Level 2", controller.currentLevelText.text);
    }

    /// <summary>
    /// Levels 5, 15 and 25 are expected to save checkpoints 1, 3 and 5, and Level07 is expected to
    /// save 0.
    /// </summary>
    [Theory]
    [InlineData("Level05", 1)]
    [InlineData("Level15", 3)]
    [InlineData("Level25", 5)]
    [InlineData("Level07", 0)]
    public void CheckpointLevelsAreSavedOnStart(string scene, int checkpoint)
    {
        Host.Reset(scene);
        Battle(1);
        Assert.Equal(checkpoint, PlayerPrefs.GetInt("CheckpointLevel"));
    }

    [Fact]
    public void EnemiesPatrolCastAndDieToPlayerSpells()
    {
        // Two hp lets the first hit be checked as damage, and the second as death.
        Level01GameController controller = Battle(1);
        EnemyScript enemy = GameObject.FindWithTag("Enemy").GetComponent<EnemyScript>();
        enemy.hpEnemy = 2;
        NavMeshAgent nav = enemy.GetComponent<NavMeshAgent>();
        Host.Run(1f);
        // Only x and z are compared, so the test does not depend on the agent's destination
        // height.
        Assert.Contains(controller.patrolPointsFromSpawnManager, p => p.position.x == nav.destination.x && p.position.z == nav.destination.z);
        Assert.True(Vector3.Distance(enemy.transform.position, new Vector3(0f, 0f, 10f)) > 1f);
        Host.Run(1.1f);
        Assert.Contains("EnemyAttack", enemy.GetComponent<Animator>().triggers);
        // Each attack spell is expected to take exactly one hp.
        Hit(enemy.gameObject, "PlayerAttackSpell");
        Host.Frame();
        Assert.Equal(1, enemy.hpEnemy);
        Assert.True(enemy != null);
        Hit(enemy.gameObject, "PlayerAttackSpell");
        Host.Frame();
        // The equality operator treats a destroyed Object as null, so this holds even though the
        // enemy variable still refers to the component.
        Assert.True(enemy == null);
        Assert.Contains(Host.Objects, o => o.name == "destroyEffect(Clone)");
    }

    [Fact]
    public void EnemyPicksAttackStunOrShieldAndStretchesItsInterval()
    {
        Battle(1);
        EnemyScript enemy = GameObject.FindWithTag("Enemy").GetComponent<EnemyScript>();
        int casts = 0;
        // A growing trigger count marks a cast; each cast must leave timeBetweenBullets at 2 or
        // 2.5, or at 3 together with an active shield.
        for (int frame = 0; frame < 3000; frame++)
        {
            int before = enemy.GetComponent<Animator>().triggers.Count;
            Host.Frame();
            if (enemy.GetComponent<Animator>().triggers.Count > before)
            {
                casts++;
                bool shield = enemy.shieldObject.activeSelf && enemy.timeBetweenBullets == 3f;
                Assert.True(shield || enemy.timeBetweenBullets == 2f || enemy.timeBetweenBullets == 2.5f);
            }
        }
        // Over 3000 frames more than 15 casts are required, and every attack sound must have
        // played.
        Assert.True(casts > 15);
        Assert.True(enemy.attackSpellAudio.All(a => a.isPlaying));
    }

    [Fact]
    public void StunnedEnemyStopsThenWalksOn()
    {
        // One frame runs before the stun, so the enemy is already walking when it is hit.
        Battle(1);
        EnemyScript enemy = GameObject.FindWithTag("Enemy").GetComponent<EnemyScript>();
        Host.Frame();
        Hit(enemy.gameObject, "PlayerStunSpell");
        // After 0.5 s the agent must be stopped, after another 0.4 s (0.9 s in all) x must not
        // have changed, and after another 0.3 s (1.2 s) it must be walking again.
        Host.Run(0.5f);
        Vector3 stopped = enemy.transform.position;
        Assert.True(enemy.GetComponent<NavMeshAgent>().isStopped);
        Host.Run(0.4f);
        Assert.Equal(stopped.x, enemy.transform.position.x);
        Host.Run(0.3f);
        Assert.False(enemy.GetComponent<NavMeshAgent>().isStopped);
        // The stun is expected to leave hp at 1.
        Assert.Equal(1, enemy.hpEnemy);
    }

    [Fact]
    public void StandLevelsKeepTheirOwnScoreAndCheckpoints()
    {
        // Stand levels use their own keys (CheckpointStand, LevelScoreStandMode,
        // highscoreStandMode), and Stand05 is expected to save stand checkpoint 1.
        Host.Reset("Stand05");
        Level04GameController controller = Scenes.Battle<Level04GameController, EnemyStand>(1, 1);
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("CheckpointStand"));
        KillAll();
        Assert.True(controller.nextLevelButton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelScoreStandMode"));
        Assert.Equal(1, PlayerPrefs.GetInt("highscoreStandMode"));
        Assert.Equal(10, PlayerPrefs.GetInt("CurrentXpPlayer"));
        controller.LoadNextLevel();
        Assert.Equal("Stand06", Loaded());
        controller = Scenes.Battle<Level04GameController, EnemyStand>(1, 1);
        Host.Frame();
        // Dropping hp to 0 on Stand06 should reset the stand score, and the restart should go back
        // to Stand05, checkpoint 1.
        controller.wand.hpPlayer = 0;
        Host.Frame();
        Assert.True(controller.restartButton.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelScoreStandMode"));
        controller.RestartGame();
        Assert.Equal("Stand05", Loaded());
        // Stand12 is expected to lead on to Stand13 like any other level.
        Host.Reset("Stand12");
        controller = Scenes.Battle<Level04GameController, EnemyStand>(1, 1);
        Host.Frame();
        KillAll();
        controller.LoadNextLevel();
        Assert.Equal("Stand13", Loaded());
    }

    /// <summary>
    /// Expects MobileAds.appId to hold the id set by whichever controller started last: first the
    /// bounce controller's, then, after Reset, the battle controller's. Each ShowFullAd or GameOver
    /// is expected to add exactly one shown ad.
    /// </summary>
    [Fact]
    public void AdsAreInitialisedLoadedAndShown()
    {
        int shown = InterstitialAd.shownCount;
        Level05GameController bounce = Scenes.Wire(Scenes.Make("GameController", "GameController", false).AddComponent<Level05GameController>());
        bounce.materialColors = new[] { new Material("Red") };
        bounce.startOfTheGameWait = 10f;
        Host.Frame();
        Assert.Equal("ca-app-pub-0000000000000000~0000000000", MobileAds.appId);
        bounce.ShowFullAd();
        Assert.Equal(shown + 1, InterstitialAd.shownCount);
        Host.Reset("Level01");
        Battle(1).GameOver();
        Assert.Equal("YOUR_ADMOB_APP_ID", MobileAds.appId);
        Assert.Equal(shown + 2, InterstitialAd.shownCount);
    }
}
