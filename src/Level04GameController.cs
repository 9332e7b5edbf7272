/*
 * Runs one stage of the Stand level series. The round is won when every counted enemy has been
 * removed and is lost when the wand's player health reaches zero. GameOver decides between win and
 * loss from the remaining enemy count alone. It updates a streak of cleared stages in PlayerPrefs,
 * keeps the best streak as the highscore, and updates the shared XP, money and player level. Start
 * stores a checkpoint on Stand05 through Stand25 in steps of five. RestartGame sends the player
 * back to the latest checkpoint, and LoadNextLevel works out the next stage's scene name. An
 * interstitial ad is requested in Start and shown when the round ends.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class Level04GameController : MonoBehaviour
{
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI highscoreValueText;
    public TextMeshProUGUI gameOverText;
    private int currentScore;
    public static int currentScoreForOtherScripts;
    private int currentLevelScore;
    private int highscore;
    public GameObject restartButton;
    public GameObject nextLevelButton;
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
    public AudioSource winnerAudio;
    private int colorPosition;
    public int maxColorPosition;
    
    private string currentSceneLevel;
    private string highscoreCurrentLevelString;

    public int plusScoreValue;

    public AudioSource buttonClickAudio;

    //For enemies
    public int amountOfEnemies;

    public WandController wand;

    private bool spellCountBool;

    //enemy sniper
    public Transform[] patrolPointsFromSpawnManager;

    /// <summary>
    /// Found by the NextLevelBar tag in Start, shown during play and hidden in GameOver.
    /// </summary>
    private GameObject nextCheckpointObject;

    /// <summary>
    /// Filled by RestartGame. Only checkpoint values 0 through 5 are mapped, so any other stored
    /// value leaves what the field held before.
    /// </summary>
    private string restartToLevelString;

    void Start()
    {
        nextCheckpointObject = GameObject.FindWithTag("NextLevelBar");

        currentScore = 0;
        currentScoreForOtherScripts = currentScore;
        // UpdateScore writes 0 here, but the text is cleared again a few lines below, so the score
        // text stays empty during play.
        UpdateScore();
        gameOver = false;

        currentSceneLevel = SceneManager.GetActiveScene().name;

        //highscore set per mode
        highscoreCurrentLevelString = "highscoreStandMode";


        //score stand mode
        currentLevelScore = PlayerPrefs.GetInt("LevelScoreStandMode");
        // Every Stand scene uses this one key, so the record is the best streak across the whole
        // mode.
        highscore = PlayerPrefs.GetInt(highscoreCurrentLevelString);

        //Level
        currentXpPlayer = PlayerPrefs.GetInt("CurrentXpPlayer");
        currentMoneyPlayer = PlayerPrefs.GetInt("CurrentMoneyPlayer");
        currentLevelPlayer = PlayerPrefs.GetInt("CurrentLevelPlayer");
        nextLevelXpPlayer = PlayerPrefs.GetInt("NextLevelXpPlayer");


        scoreText.text = "";
        xpTab.SetActive(false);
        restartButton.SetActive(false);
        nextLevelButton.SetActive(false);

        highscoreTab.SetActive(false);
        nextCheckpointObject.SetActive(true);

        // CountAmountOfEnemies adds to the current value, so any count set in the Inspector is
        // included. currentScore then starts at that total, which later decides the XP and money
        // reward.
        CountAmountOfEnemies();
        currentScore = amountOfEnemies;

        // Reaching Stand05, Stand10, Stand15, Stand20 or Stand25 stores checkpoint 1 to 5. Other
        // scenes leave the stored checkpoint as it was.
        if (currentSceneLevel == "Stand05")
        {
            PlayerPrefs.SetInt("CheckpointStand", 1);
        }
        else if (currentSceneLevel == "Stand10")
        {
            PlayerPrefs.SetInt("CheckpointStand", 2);
        }
        else if (currentSceneLevel == "Stand15")
        {
            PlayerPrefs.SetInt("CheckpointStand", 3);
        }
        else if (currentSceneLevel == "Stand20")
        {
            PlayerPrefs.SetInt("CheckpointStand", 4);
        }
        else if (currentSceneLevel == "Stand25")
        {
            PlayerPrefs.SetInt("CheckpointStand", 5);
        }

        //AdMob
        MobileAds.Initialize(appID);
        RequestAd();
    }

    void Update()
    {
        // Copied every frame so other scripts can read the score without a reference to this
        // controller.
        currentScoreForOtherScripts = currentScore;

        // Both checks call GameOver, which picks win or loss from amountOfEnemies alone, not from
        // health.
        if (amountOfEnemies <= 0 && !gameOver && wand.hpPlayer > 0)
        {
            GameOver();
        }

        if (wand.hpPlayer <= 0 && !gameOver && !spellCountBool)
        {
            // Set before the call so this health check cannot fire again on later frames.
            spellCountBool = true;
            GameOver();
        }
    }

    void UpdateScore()
    {
        scoreText.text = currentScore.ToString();
    }

    public void AddScore(int newScoreValue)
    {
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
        //AdMob
        ShowFullAd();

        gameOver = true;
        nextCheckpointObject.SetActive(false);
        gameOverText.text = "Highscore";


        //Score stand mode

        if (amountOfEnemies > 0)
        {
            // On a loss, the streak stored in PlayerPrefs resets to 0 and currentScore is zeroed,
            // so the reward below grants no XP or money. The in-memory currentLevelScore keeps the
            // loaded streak and is still compared with the highscore.
            currentScore = 0;
            PlayerPrefs.SetInt("LevelScoreStandMode", 0);
            scoreText.text = "";
            gameOverSound.Play();
            //Restart button display active
            restartButton.SetActive(true);
        }
        else if (amountOfEnemies <= 0)
        {
            // On a win the streak grows by one and is shown in place of the score. For example, a
            // stored 3 becomes 4.
            currentLevelScore++;
            scoreText.text = currentLevelScore.ToString();
            PlayerPrefs.SetInt("LevelScoreStandMode", currentLevelScore);
            winnerAudio.Play();
            //Next level button display active
            nextLevelButton.SetActive(true);
        }

        //Highscore set
        if (currentLevelScore > highscore)
        {
            highscoreValueText.text = currentLevelScore.ToString();
            highscore = currentLevelScore;
            PlayerPrefs.SetInt(highscoreCurrentLevelString, highscore);
        }
        else
        {
            highscoreValueText.text = highscore.ToString();
        }

        //AddMoney and addXP
        int newXp = currentScore * 10;
        // On a win, currentScore still holds the enemy count from Start plus any AddScore points.
        // For example, 4 enemies and no extra points give 40 XP and 4 money.
        int newMoney = currentScore;
        addXpText.text = newXp.ToString();
        addMoneyText.text = newMoney.ToString();
        //level
        PlayerPrefs.SetInt("CurrentXpPlayer", newXp + currentXpPlayer);
        PlayerPrefs.SetInt("CurrentMoneyPlayer", currentMoneyPlayer + newMoney);
        totalMoneyText.text = PlayerPrefs.GetInt("CurrentMoneyPlayer").ToString();
        currentXpPlayer = PlayerPrefs.GetInt("CurrentXpPlayer");

        // While XP is above the threshold, the level rises and the threshold becomes level squared
        // times 100. For example, level 1 with 150 XP and threshold 100 becomes level 2 with
        // threshold 400.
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
    }

    public void RestartGame()
    {
        buttonClickAudio.Play();

        //When you loose you restart from checkpoint
        int checkpointLevel = PlayerPrefs.GetInt("CheckpointStand");

        // Checkpoint 0, the default for an unset key, restarts at Stand01. Values 1 to 5 map back
        // to the scenes that stored them in Start.
        if(checkpointLevel == 0)
        {
            restartToLevelString = "Stand01";
        }
        else if(checkpointLevel == 1)
        {
            restartToLevelString = "Stand05";
        }
        else if(checkpointLevel == 2)
        {
            restartToLevelString = "Stand10";
        }
        else if(checkpointLevel == 3)
        {
            restartToLevelString = "Stand15";
        }
        else if(checkpointLevel == 4)
        {
            restartToLevelString = "Stand20";
        }
        else if(checkpointLevel == 5)
        {
            restartToLevelString = "Stand25";
        }

        SceneManager.LoadScene(restartToLevelString);
    }

    public void LoadNextLevel()
    {
        buttonClickAudio.Play();

        string nextScene = "";

        // Stand01 to Stand11 are listed one by one, and any other name goes to the numeric
        // fallback.
        if(currentSceneLevel =="Stand01")
        {
            nextScene = "Stand02";
        }
        else if(currentSceneLevel == "Stand02")
        {
            nextScene = "Stand03";
        }
        else if(currentSceneLevel == "Stand03")
        {
            nextScene = "Stand04";
        }
        else if(currentSceneLevel == "Stand04")
        {
            nextScene = "Stand05";
        }
        else if(currentSceneLevel == "Stand05")
        {
            nextScene = "Stand06";
        }
        else if(currentSceneLevel == "Stand06")
        {
            nextScene = "Stand07";
        }
        else if (currentSceneLevel == "Stand07")
        {
            nextScene = "Stand08";
        }
        else if (currentSceneLevel == "Stand08")
        {
            nextScene = "Stand09";
        }
        else if (currentSceneLevel == "Stand09")
        {
            nextScene = "Stand10";
        }
        else if (currentSceneLevel == "Stand10")
        {
            nextScene = "Stand11";
        }
        else if (currentSceneLevel == "Stand11")
        {
            nextScene = "Stand12";
        }
        else
        {
            // Takes the characters after the five-letter prefix Stand, adds one and pads to two
            // digits, so Stand12 gives 12, then 13, then Stand13. The name must end in a number
            // after that prefix, or int.Parse throws.
            nextScene = "Stand" + (int.Parse(currentSceneLevel.Substring(5)) + 1).ToString("00");
        }
        SceneManager.LoadScene(nextScene);
    }


    public void ReturnToHome()
    {
        buttonClickAudio.Play();

        SceneManager.LoadScene("Menu");
    }

    //Enemy methodes
    public void CountAmountOfEnemies()
    {
        // Counts the objects tagged Enemy at the moment of the call and adds that count to
        // amountOfEnemies instead of replacing it.
        var enemiesInScene = GameObject.FindGameObjectsWithTag("Enemy");
        for (int i = 0; i < enemiesInScene.Length; i++)
        {
            amountOfEnemies++;
        }
    }

    public void MinusEnemyAmount(int minusAmount)
    {
        // Adds its argument, so removing enemies takes a negative value. For example, -1 takes a
        // count of 3 to 2, and reaching 0 or less triggers the win check in Update.
        amountOfEnemies += minusAmount;
    }

    //ememies methode end

    //get patrol points

    public Transform PatrolPointManager()
    {
        // The index runs from 0 to Length - 1 because the int overload excludes its upper bound,
        // so the array must not be empty.
        int randomIndex = Random.Range(0, patrolPointsFromSpawnManager.Length);

        return patrolPointsFromSpawnManager[randomIndex];
    }


    //AdMob
    private string appID = "YOUR_ADMOB_APP_ID"; // app id
    private string adID = "YOUR_ADMOB_INTERSTITIAL_AD_ID"; // interstitial ad id

    private InterstitialAd interstitial;
    private void RequestAd()
    {
        // Called once from Start, so there is a single load attempt per scene.
        this.interstitial = new InterstitialAd(adID); //InterstitailAd
        AdRequest request = new AdRequest.Builder().Build();

        this.interstitial.LoadAd(request);
    }

    public void ShowFullAd()
    {
        // If that single load has not finished, nothing is shown and GameOver continues with the
        // round result.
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
