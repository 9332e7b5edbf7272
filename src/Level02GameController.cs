/*
 * Runs an endless wave mode. Whenever the enemy count drops to zero while the player is alive, it
 * restores the player's health, advances the wave counter and spawns a wave one enemy larger than
 * the last. The wave number doubles as the score. GameOver, reached only when the wand's health
 * runs out, saves that number as the highscore under the scene's name and pays XP and money from
 * it before raising the player level. An interstitial ad is requested in Start and shown at game
 * over, and the buttons reload the scene or return to the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using GoogleMobileAds.Api;
public class Level02GameController : MonoBehaviour
{
    private InterstitialAd interstitial;

    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI highscoreValueText;
    public TextMeshProUGUI gameOverText;
    private int currentScore;
    /// <summary>
    /// Static copy of currentScore, refreshed in Update so other scripts can read it without a
    /// reference.
    /// </summary>
    public static int currentScoreForOtherScripts;
    private int currentLevelScore;
    private int highscore;
    public GameObject restartButton;
    public bool gameOver;
    private bool restart;

    public TextMeshProUGUI addXpText;
    public TextMeshProUGUI addMoneyText;
    public TextMeshProUGUI totalMoneyText;
    public TextMeshProUGUI currentXpText;
    public TextMeshProUGUI nextXpText;
    public TextMeshProUGUI currentLevelText;
    private int currentLevelPlayer;
    private int currentXpPlayer;
    private int currentMoneyPlayer;
    private int nextLevelXpPlayer;

    public GameObject xpTab;
    public GameObject highscoreTab;

    public AudioSource gameOverSound;

    private int colorPosition;
    public int maxColorPosition;

    private string currentSceneLevel;
    private string highscoreCurrentLevelString;

    public int plusScoreValue;
    public AudioSource buttonClickAudio;

    public int amountOfEnemies;
    public WandController wand;
    private bool spellCountBool;
    private int modeSelected;

    public Transform[] patrolPointsFromSpawnManager;

    public GameObject[] spawnEnemy;
    public GameObject[] spawnPointsEnemy;
    /// <summary>
    /// Spawn state: newSpawnBool is set while SpawnNewEnemy's loop runs, newSpawnAmountInt counts
    /// the enemies placed in the current wave, and spawnAmountOutOfWhileLoop is the size of the
    /// next wave.
    /// </summary>
    private bool newSpawnBool;
    private int newSpawnAmountInt;
    private int spawnAmountOutOfWhileLoop;
    private int waveIntValue;
    private GameObject waveObject;
    private Animator waveAnimator;

    private string appID = "YOUR_ADMOB_APP_ID";

    private string adID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    /// <summary>
    /// Found through the Player tag in Start; SpawnNewEnemy restores health on this reference,
    /// while the death checks read the wand field.
    /// </summary>
    private WandController wandController;


    // Start is called before the first frame update
    void Start()
    {
        waveObject = GameObject.FindWithTag("WaveText");
        waveAnimator = waveObject.GetComponent<Animator>();

        GameObject player = GameObject.FindWithTag("Player");
        wandController = player.GetComponent<WandController>();
        currentScore = 0;
        currentScoreForOtherScripts = currentScore;

        // Wave 1 is whatever enemies the scene starts with; currentScore stays 0 until the first
        // new wave, so dying in wave 1 pays nothing.
        waveIntValue = 1;
        gameOver = false;
        currentSceneLevel = SceneManager.GetActiveScene().name;

        // Each scene keeps its own highscore under its scene name.
        highscoreCurrentLevelString = currentSceneLevel;

        highscore = PlayerPrefs.GetInt(highscoreCurrentLevelString);
        currentXpPlayer = PlayerPrefs.GetInt("CurrentXpPlayer");
        currentMoneyPlayer = PlayerPrefs.GetInt("CurrentMoneyPlayer");
        currentLevelPlayer = PlayerPrefs.GetInt("CurrentLevelPlayer");
        nextLevelXpPlayer = PlayerPrefs.GetInt("NextLevelXpPlayer");

        scoreText.text = "Wave " + waveIntValue.ToString();
        waveAnimator.SetTrigger("WaveIncrease");
        xpTab.SetActive(false);
        restartButton.SetActive(false);
        highscoreTab.SetActive(false);


        CountAmountOfEnemies();
        // The first spawned wave has 2 enemies, and each later wave adds one.
        spawnAmountOutOfWhileLoop = 2;
        //AdMob 
        MobileAds.Initialize(appID);
        RequestAd();

    }

    // Update is called once per frame
    void Update()
    {
        currentScoreForOtherScripts = currentScore;

        // All enemies are down and the player is alive, so the next wave starts instead of the
        // round ending.
        if (amountOfEnemies <= 0 && gameOver == false && wand.hpPlayer>0&&newSpawnBool==false)
        {
            SpawnNewEnemy();
        }

        if (wand.hpPlayer <= 0 && gameOver == false && spellCountBool == false)
        {
            spellCountBool = true;
            GameOver();
        }

    }

    /// <summary>
    /// Spawns a whole wave in one call: each pass picks a random enemy prefab and a random spawn
    /// point, and the loop stops once the wave size is reached. With a size of 2, two enemies are
    /// placed, the counter resets to 0 and the next wave will have 3; CountAmountOfEnemies then
    /// adds the Enemy-tagged objects it finds. Both arrays must be non-empty.
    /// </summary>
    private void SpawnNewEnemy()
    {
        // Health is set back to 5 at the start of every new wave.
        wandController.hpPlayer = 5;
        IncreaseWaveNumber();
        newSpawnBool = true;
        while (newSpawnBool)
        {
            int randomSpawnPoint = Random.Range(0, spawnPointsEnemy.Length);
            int randomEnemy = Random.Range(0, spawnEnemy.Length);
            Instantiate(spawnEnemy[randomEnemy], spawnPointsEnemy[randomSpawnPoint].transform.position,
                spawnEnemy[randomEnemy].transform.rotation);
            newSpawnAmountInt++;
            if (newSpawnAmountInt == spawnAmountOutOfWhileLoop)
            {
                newSpawnBool = false;
                newSpawnAmountInt = 0;
                spawnAmountOutOfWhileLoop++;
                CountAmountOfEnemies();
            }
        }
    }

    private void IncreaseWaveNumber()
    {
        waveIntValue++;
        scoreText.text = "Wave " + waveIntValue.ToString();
        waveAnimator.SetTrigger("WaveIncrease");
        // The score is the wave reached, e.g. wave 4 pays 40 XP and 4 money at game over.
        currentScore = waveIntValue;
    }


    public void GameOver()
    {
        if (gameOver)
        {
            return;
        }
        // Shown before gameOver is set; if the ad is not loaded, only a log line is written.
        ShowFullAd();
        gameOver = true;

        gameOverText.text = "Highscore Wave";
        scoreText.text = "";
        gameOverSound.Play();

        //highscore storing
        if (currentScore > highscore)
        {
            highscoreValueText.text = currentScore.ToString();
            highscore = currentScore;
            PlayerPrefs.SetInt(highscoreCurrentLevelString, highscore);
        }
        else
        {
            highscoreValueText.text = highscore.ToString();
        }

        int addNewXp = currentScore * 10;
        int addNewMoney = currentScore;
        addXpText.text = addNewXp.ToString();
        addMoneyText.text = addNewMoney.ToString();

        PlayerPrefs.SetInt("CurrentXpPlayer", addNewXp + currentXpPlayer);
        PlayerPrefs.SetInt("CurrentMoneyPlayer", currentMoneyPlayer + addNewMoney);
        totalMoneyText.text = PlayerPrefs.GetInt("CurrentMoneyPlayer").ToString();


        currentXpPlayer = PlayerPrefs.GetInt("CurrentXpPlayer");

        // Same level-up rule as the level mode: while XP exceeds the threshold, the level goes up
        // by one and the threshold becomes level squared times 100, so at level 3 the player needs
        // more than 900 XP to reach 4.
        while (currentXpPlayer > nextLevelXpPlayer)
        {
            PlayerPrefs.SetInt("CurrentLevelPlayer", currentLevelPlayer + 1);
            currentLevelPlayer = PlayerPrefs.GetInt("CurrentLevelPlayer");
            PlayerPrefs.SetInt("NextLevelXpPlayer", currentLevelPlayer * 100 * currentLevelPlayer);
            nextLevelXpPlayer = PlayerPrefs.GetInt("NextLevelXpPlayer");
        }

        currentLevelText.text = "Level " + currentLevelPlayer.ToString();
        currentXpText.text = currentXpPlayer.ToString();
        nextXpText.text = nextLevelXpPlayer.ToString();

        xpTab.SetActive(true);
        highscoreTab.SetActive(true);
        restartButton.SetActive(true);

    }
    public void RestartGame()
    {
        buttonClickAudio.Play();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ReturnToHome()
    {
        buttonClickAudio.Play();
        SceneManager.LoadScene("Menu");
    }
    /// <summary>
    /// Adds the number of Enemy-tagged objects to the current value instead of replacing it.
    /// </summary>
    public void CountAmountOfEnemies()
    {
        var enemies = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < enemies.Length; i++)
        {
            amountOfEnemies++;
        }
    }

    /// <summary>
    /// Adds its argument, so a caller passes a negative amount to lower the count.
    /// </summary>
    public void MinusEnemyAmount(int minusAmount)
    {
        amountOfEnemies = amountOfEnemies + minusAmount;
    }

    /// <summary>
    /// Picks a random patrol point; the array needs at least one entry.
    /// </summary>
    public Transform PatrolPointManager()
    {
        int randomIndex = Random.Range(0, patrolPointsFromSpawnManager.Length);

        return patrolPointsFromSpawnManager[randomIndex];
    }

    private void RequestAd()
    {
        this.interstitial = new InterstitialAd(adID);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }

    public void ShowFullAd()
    {
        // interstitial is created by RequestAd in Start, so this relies on Start having run.
        if (this.interstitial.IsLoaded())
        {
            this.interstitial.Show();
        }
        else
        {
            Debug.Log("Ad not loaded");
        }
    }

}
