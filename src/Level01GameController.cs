/*
 * Runs one level of the enemy-clearing mode. Start loads saved progress from PlayerPrefs, counts
 * Enemy-tagged objects and, for some scene names, stores a checkpoint. Update ends the round once
 * the enemy count reaches zero or the wand's player health runs out. GameOver applies the result
 * in one place: it shows an interstitial ad, decides win or loss from the remaining enemy count,
 * updates the win streak and highscore, pays out XP and money and raises the player level. The
 * button methods then load another scene, and modeSelected chooses between checkpoint restarts and
 * unlock tracking.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using GoogleMobileAds.Api;



public class Level01GameController : MonoBehaviour
{

    private InterstitialAd interstitial;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI highscoreValueText;
    public TextMeshProUGUI gameOverText;
    private int currentScore;
    /// <summary>
    /// Static copy of currentScore, refreshed every frame in Update, so other scripts can read the
    /// score without a reference to this controller; being static, it is shared by all instances
    /// and keeps its value across scene loads.
    /// </summary>
    public static int currentScoreForOtherScripts;
    /// <summary>
    /// Count of consecutive won levels, loaded from and saved to the LevelScoreNextMode key; a win
    /// adds one to it, and a loss writes zero to the saved key.
    /// </summary>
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
    /// <summary>
    /// Player level, XP, money and next-level XP threshold, copied from PlayerPrefs in Start;
    /// GameOver writes the new totals back and reads them again.
    /// </summary>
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

    /// <summary>
    /// Remaining enemies: CountAmountOfEnemies adds to it and MinusEnemyAmount adds its argument;
    /// zero or less while the player is alive counts as a win in Update.
    /// </summary>
    public int amountOfEnemies;
    public WandController wand;
    private bool spellCountBool;
    /// <summary>
    /// Read from the UnlockModeSelected key: 0 enables highscores and checkpoint restarts, 1
    /// restarts the same scene and records unlocks in LoadNextLevel; other values match neither
    /// branch.
    /// </summary>
    private int modeSelected;

    public Transform[] patrolPointsFromSpawnManager;
    private GameObject nextCheckpointObject;
    private string restartToLevelString;


    private string adID = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    private string appID = "YOUR_ADMOB_APP_ID";

    // Start is called before the first frame update
    void Start()
    {
        // Looked up here because GameOver hides it later; the SetActive calls on it need an active
        // object with this tag in the scene when Start runs.
        nextCheckpointObject = GameObject.FindWithTag("NextLevelBar");
        currentScore = 0;

        currentScoreForOtherScripts = currentScore;
        UpdateScore();
        gameOver = false;
        currentSceneLevel = SceneManager.GetActiveScene().name;

        modeSelected = PlayerPrefs.GetInt("UnlockModeSelected");
        highscoreCurrentLevelString = "highscoreNextMode";
        currentLevelScore = PlayerPrefs.GetInt("LevelScoreNextMode");

        highscore = PlayerPrefs.GetInt(highscoreCurrentLevelString);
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

        // The count is added to the field's existing value, and currentScore starts from that
        // total, so a level that starts with 4 enemies and gets no AddScore calls pays 4 money and
        // 40 XP on a win.
        CountAmountOfEnemies();
        currentScore = amountOfEnemies;

        // Every fifth level stores a checkpoint number that RestartGame turns back into a scene
        // name, e.g. Level10 saves 2 and a later mode 0 restart loads Level10; other scenes leave
        // the saved checkpoint unchanged.
        switch (currentSceneLevel)
        {
            case "Level05":
                PlayerPrefs.SetInt("CheckpointLevel", 1);
                break;
            case "Level10":
                PlayerPrefs.SetInt("CheckpointLevel", 2);
                break;
            case "Level15":
                PlayerPrefs.SetInt("CheckpointLevel", 3);
                break;
            case "Level20":
                PlayerPrefs.SetInt("CheckpointLevel", 4);
                break;
            case "Level25":
                PlayerPrefs.SetInt("CheckpointLevel", 5);
                break;

        }

        //AdMob 
        MobileAds.Initialize(appID);
        // The interstitial is created here and ShowFullAd uses it at game over, so this has to run
        // before the round can end.
        RequestAd();
    }

    // Update is called once per frame
    void Update()
    {
        currentScoreForOtherScripts = currentScore;

        // Win check: all enemies gone while the player still has health; GameOver's own gameOver
        // guard keeps it from acting twice.
        if (amountOfEnemies <= 0 && gameOver == false && wand.hpPlayer>0)
        {
            GameOver();
        }

        // Loss check; spellCountBool makes this branch fire only once even though Update runs
        // every frame.
        if(wand.hpPlayer<=0&&gameOver==false&&spellCountBool==false)
        {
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
    /// <summary>
    /// Applies the round result once; the early return turns repeat calls into no-ops. Win or loss
    /// is decided by whether enemies remain, not by who called it.
    /// </summary>
    public void GameOver()
    {
        if (gameOver)
        {
            return;
        }
        // The ad is shown before gameOver is set; if it has not finished loading, only a log line
        // is written and the results still appear.
        ShowFullAd();
        gameOver = true;

        nextCheckpointObject.SetActive(false);
        if (modeSelected == 0)
        {
            gameOverText.text = "Highscore";
        }

        // Loss: currentScore is zeroed, so the payout below is 0 XP and 0 money, and the saved
        // streak is reset.
        if (amountOfEnemies > 0)
        {
            currentScore = 0;
            PlayerPrefs.SetInt("LevelScoreNextMode", 0);
            scoreText.text = "";
            gameOverSound.Play();
            restartButton.SetActive(true);
        }
        else if (amountOfEnemies <= 0)
        {
            // Win: the streak grows by one, e.g. a saved 3 becomes 4, and is shown in place of the
            // score.
            currentLevelScore++;
            scoreText.text = currentLevelScore.ToString();
            PlayerPrefs.SetInt("LevelScoreNextMode", currentLevelScore);
            winnerAudio.Play();
            nextLevelButton.SetActive(true);
        }

        //highscore storing inside battle mode
        if (currentLevelScore > highscore && modeSelected == 0)
        {
            // Only mode 0 keeps a highscore, and it compares the streak; on a loss the in-memory
            // streak is still the value loaded in Start, so that is what gets compared.
            highscoreValueText.text = currentLevelScore.ToString();
            highscore = currentLevelScore;
            PlayerPrefs.SetInt(highscoreCurrentLevelString, highscore);
        }
        else if (modeSelected == 0)
        {
            highscoreValueText.text = highscore.ToString();
        }

        // Payout is 10 XP and 1 money per point of currentScore; the totals are written back and
        // read again before the level check.
        int addNewXp = currentScore * 10;
        int addNewMoney = currentScore;
        addXpText.text = addNewXp.ToString();
        addMoneyText.text = addNewMoney.ToString();

        PlayerPrefs.SetInt("CurrentXpPlayer", addNewXp + currentXpPlayer);
        PlayerPrefs.SetInt("CurrentMoneyPlayer", currentMoneyPlayer + addNewMoney);
        totalMoneyText.text = PlayerPrefs.GetInt("CurrentMoneyPlayer").ToString();

        currentXpPlayer = PlayerPrefs.GetInt("CurrentXpPlayer");

        // Levels up as many times as needed: each pass adds one level and sets the threshold to
        // level squared times 100. From level 2 with a 400 threshold and 950 XP, the loop gives
        // level 3 (900), then level 4 (1600), and stops; XP exactly equal to the threshold does
        // not level up.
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

    }
    public void RestartGame()
    {        
        // Mode 0 returns to the latest checkpoint scene: checkpoint values 0 to 5 map to Level01,
        // Level05, Level10, Level15, Level20 and Level25.
        if (modeSelected == 0)
        {
            buttonClickAudio.Play();
            int checkpointLevel = PlayerPrefs.GetInt("CheckpointLevel");
            switch (checkpointLevel)
            {
                case 0:
                    restartToLevelString = "Level01";
                    break;
                case 1:
                    restartToLevelString = "Level05";
                    break;
                case 2:
                    restartToLevelString = "Level10";
                    break;
                case 3:
                    restartToLevelString = "Level15";
                    break;
                case 4:
                    restartToLevelString = "Level20";
                    break;
                case 5:
                    restartToLevelString = "Level25";
                    break;

            }
            SceneManager.LoadScene(restartToLevelString);
        }
        else
          if (modeSelected == 1)
        {
            // Mode 1 simply reloads the current scene.
            buttonClickAudio.Play();
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// Loads the scene after the current one and, in mode 1, saves that next number as
    /// UnlockNumber. Level01 to Level11 are listed by name, and any other scene name is parsed in
    /// the default branch.
    /// </summary>
    public void LoadNextLevel()
    {
        buttonClickAudio.Play();
        string nextLevelString = "";
        //unlock next-story mode system, logic, that it extends by combining /Save Progress
        switch (currentSceneLevel)
        {
            case "Level01":
                if (modeSelected == 1)
                {
                    PlayerPrefs.SetInt("UnlockNumber", 2);
                }
                nextLevelString = "Level02";
                break;
            case "Level02":
                if (modeSelected == 1)
                {
                    PlayerPrefs.SetInt("UnlockNumber", 3);
                }
                nextLevelString = "Level03";
                break;
            case "Level03":
                if (modeSelected == 1)
                {
                    PlayerPrefs.SetInt("UnlockNumber", 4);
                }
                nextLevelString = "Level04";
                break;

            case "Level04":
                if (modeSelected == 1)
                {
                    PlayerPrefs.SetInt("UnlockNumber", 5);
                }
                nextLevelString = "Level05";
                break;

            case "Level05":
                if (modeSelected == 1)
                {
                    PlayerPrefs.SetInt("UnlockNumber", 6);
                }
                nextLevelString = "Level06";
                break;

            case "Level06":
                if (modeSelected == 1)
                {
                    PlayerPrefs.SetInt("UnlockNumber", 7);
                }
                nextLevelString = "Level07";
                break;

            case "Level07":
                if (modeSelected == 1)
                {
                    PlayerPrefs.SetInt("UnlockNumber", 8);
                }
                nextLevelString = "Level08";
                break;

            case "Level08":
                if (modeSelected == 1)
                {
                    PlayerPrefs.SetInt("UnlockNumber", 9);
                }
                nextLevelString = "Level09";
                break;

            case "Level09":
                if (modeSelected == 1)
                {
                    PlayerPrefs.SetInt("UnlockNumber", 10);
                }
                nextLevelString = "Level10";
                break;

            case "Level10":
                if (modeSelected == 1)
                {
                    PlayerPrefs.SetInt("UnlockNumber", 11);
                }
                nextLevelString = "Level11";
                break;

            case "Level11":
                if (modeSelected == 1)
                {
                    PlayerPrefs.SetInt("UnlockNumber", 12);
                }
                nextLevelString = "Level12";
                break;

            default:
                // Takes the text after the five-character prefix as a number, e.g. Level12 gives
                // 13; int.Parse throws if that text is not a number.
                int nextLevelNumber = int.Parse(currentSceneLevel.Substring(5)) + 1;
                if (modeSelected == 1)
                {
                    PlayerPrefs.SetInt("UnlockNumber", nextLevelNumber);
                }
                // The 00 format keeps at least two digits, so 13 gives Level13 and 100 gives
                // Level100, matching the listed names' style.
                nextLevelString = "Level" + nextLevelNumber.ToString("00");
                break;
        }
        SceneManager.LoadScene(nextLevelString);
    }

    public void ReturnToHome()
    {
        buttonClickAudio.Play();
        SceneManager.LoadScene("Menu");
    }
    /// <summary>
    /// Adds one per object currently tagged Enemy onto the existing value instead of replacing it.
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
    /// The argument is added, so passing -1 lowers the count by one.
    /// </summary>
    public void MinusEnemyAmount(int minusAmount)
    {
        amountOfEnemies = amountOfEnemies + minusAmount;
    }

    /// <summary>
    /// Returns a random patrol point; Random.Range with int bounds excludes the upper bound, so the
    /// index covers the whole array, which needs at least one entry.
    /// </summary>
    public Transform PatrolPointManager()
    {
        int randomIndex = Random.Range(0, patrolPointsFromSpawnManager.Length);

        return patrolPointsFromSpawnManager[randomIndex];
    }


    //AdMob CODE
    private void RequestAd()
    {
        // Creates the interstitial and starts loading it; ShowFullAd checks IsLoaded before
        // showing it.
        this.interstitial = new InterstitialAd(adID);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }

    public void ShowFullAd()
    {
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
