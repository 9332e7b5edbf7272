/*
 * Runs one endless round of the Level03 scene. After an initial wait, a coroutine keeps spawning
 * random enemies at a random x position, and it spawns faster as the score grows, until the round
 * ends. The round ends when the wand's player health reaches zero. GameOver then shows an
 * interstitial ad, saves a per-scene highscore, turns the score into experience and money in
 * PlayerPrefs, applies any level-ups and shows the result panels. The ad is requested once in
 * Start, so ShowFullAd can only show it if that one load has finished.
 */
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Level03GameController : MonoBehaviour
{
    private InterstitialAd interstitial;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI highscoreValueText;
    public TextMeshProUGUI gameOverText;
    private int currentScore;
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
    public int maxColorPosition;
    
    private string currentSceneLevel;
    /// <summary>
    /// Set to the active scene name and used as the PlayerPrefs key for the highscore, so each
    /// scene keeps its own record.
    /// </summary>
    private string highscoreCurrentLevelString;

    public int plusScoreValue;

    public AudioSource buttonClickAudio;
    public WandController wand;

    /// <summary>
    /// Set once the health check in Update has fired, so that check cannot call GameOver again on
    /// later frames.
    /// </summary>
    private bool spellCountBool;

    //enemy sniper
    public Transform[] patrolPointsFromSpawnManager;
    private WandController wandController;

    //spawn bounceObjects
    public float startOfTheGameWait;
    public float spawnWait;
    public float xMin, xMax, yValue, zValue;
    public GameObject[] enemyObject;

    //AdMob
    private string appID = "YOUR_ADMOB_APP_ID"; // app id
    private string adID = "YOUR_ADMOB_INTERSTITIAL_AD_ID"; // interstitial ad id

    void Start()
    {
        GameObject playerObject = GameObject.FindWithTag("Player");
        wandController = playerObject.GetComponent<WandController>();
        currentScore = 0;
        gameOver = false;

        currentSceneLevel = SceneManager.GetActiveScene().name;

        //highscore set per lvl per mode
        highscoreCurrentLevelString = currentSceneLevel;
        // A scene with no saved record reads back as 0, the PlayerPrefs default for a missing int
        // key.
        highscore = PlayerPrefs.GetInt(highscoreCurrentLevelString);

        currentXpPlayer = PlayerPrefs.GetInt("CurrentXpPlayer");
        currentMoneyPlayer = PlayerPrefs.GetInt("CurrentMoneyPlayer");
        currentLevelPlayer = PlayerPrefs.GetInt("CurrentLevelPlayer");
        nextLevelXpPlayer = PlayerPrefs.GetInt("NextLevelXpPlayer");

        xpTab.SetActive(false);
        restartButton.SetActive(false);

        highscoreTab.SetActive(false);

        // The spawner starts before the ad setup and checks gameOver only after each spawn delay.
        StartCoroutine(SpawnBounceObject());

        MobileAds.Initialize(appID);
        RequestAd();
    }

    void Update()
    {
        //This bool makes sure the game over only gets triggered once
        if(wand.hpPlayer <= 0 && !gameOver && !spellCountBool)
        {
            spellCountBool = true;
            GameOver();
        }
    }

    IEnumerator SpawnBounceObject()
    {
        //start of the game wait, so there are no oponents during countdown
        yield return new WaitForSeconds(startOfTheGameWait);

        // Because this is a do-while, one enemy is still spawned after the start wait even if the
        // round ended during that wait.
        do
        {
            //change the spawn rate for cubes...
            if (currentScore < 5)
            {
                // Below 5 points an enemy spawns every 2 s, from 5 to 10 every 1 s, and above 10
                // every 0.5 s. For example, a score of 10 still uses 1 s and 11 switches to 0.5 s.
                spawnWait = 2f;
            }
            else if (currentScore >= 5 && currentScore <= 10)
            {
                spawnWait = 1f;
            }
            else if (currentScore > 10)
            {
                spawnWait = 0.5f;
            }

            //Chooses random spawn position
            Vector3 spawnPosition = new Vector3(Random.Range(xMin, xMax), yValue, zValue);

            //randomise the types of enemies
            int whichEnemy = Random.Range(0, 2);

            // The int overload of Random.Range excludes its upper bound, so only enemyObject[0]
            // and enemyObject[1] are ever picked, and the array needs at least two entries.
            Quaternion spawnRotation = enemyObject[whichEnemy].transform.rotation;
            Instantiate(enemyObject[whichEnemy], spawnPosition, spawnRotation);

            //Delay between the objects.
            yield return new WaitForSeconds(spawnWait);
        }
        while (!gameOver);

    }

    void UpdateScore()
    {
        scoreText.text = currentScore.ToString();
    }

    public void AddScore(int newScoreValue)
    {
        // Points that arrive after the round ends are ignored, so the score shown and rewarded
        // stays fixed.
        if (!gameOver)
        {
            currentScore += newScoreValue;
            UpdateScore();
        }
    }

    public void GameOver()
    {
        if (gameOver)
        {
            return;
        }

        // The ad is shown before any result is saved. If it has not loaded, ShowFullAd only logs
        // and the result handling continues.
        ShowFullAd();

        gameOver = true;
        gameOverText.text = "Highscore";
        scoreText.text = currentScore.ToString();
        gameOverSound.Play();

        //Highscore set
        if (currentScore > highscore)
        {
            highscoreValueText.text = currentScore.ToString();
            highscore = currentScore;
            // Only a strictly higher score overwrites the stored record, so a tie keeps the old
            // value.
            PlayerPrefs.SetInt(highscoreCurrentLevelString, highscore);
        }
        else
        {
            highscoreValueText.text = highscore.ToString();
        }

        //AddMoney and addXP
        int newXp = currentScore * 10;
        // Rewards are 10 XP and 1 money per point, added to the totals read in Start. For example,
        // a score of 7 gives 70 XP and 7 money.
        int newMoney = currentScore;
        addXpText.text = newXp.ToString();
        addMoneyText.text = newMoney.ToString();
        //level
        PlayerPrefs.SetInt("CurrentXpPlayer", newXp + currentXpPlayer);
        PlayerPrefs.SetInt("CurrentMoneyPlayer", currentMoneyPlayer + newMoney);
        totalMoneyText.text = PlayerPrefs.GetInt("CurrentMoneyPlayer").ToString();
        currentXpPlayer = PlayerPrefs.GetInt("CurrentXpPlayer");

        // While XP is above the threshold, the level goes up by one and the threshold becomes
        // level squared times 100. For example, level 2 with 450 XP and threshold 400 becomes
        // level 3 with threshold 900 and stops. Unset prefs (level 0, threshold 0) with 50 XP
        // reach level 1 with threshold 100.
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

        //controlls displaying of the textplaces
        xpTab.SetActive(true);
        highscoreTab.SetActive(true);

        //Restart button display active
        restartButton.SetActive(true);
    }

    public void RestartGame()
    {
        buttonClickAudio.Play();
        // Reloading the active scene creates a new controller, so all round state starts again
        // from Start.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ReturnToHome()
    {
        buttonClickAudio.Play();
        SceneManager.LoadScene("Menu");
    }

    //get patrol points
    public Transform PatrolPointManager()
    {
        // The index runs from 0 to Length - 1 because the int overload excludes its upper bound,
        // so the array must not be empty.
        int randomIndex = Random.Range(0, patrolPointsFromSpawnManager.Length);

        return patrolPointsFromSpawnManager[randomIndex];
    }


    private void RequestAd()
    {
        // Each call creates and loads a new interstitial. Start calls it once per scene load.
        interstitial = new InterstitialAd(adID); //InterstitailAd
        AdRequest request = new AdRequest.Builder().Build();

        interstitial.LoadAd(request);
    }

    public void ShowFullAd()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            Debug.Log("Ad not loaded");
        }
    }
}
