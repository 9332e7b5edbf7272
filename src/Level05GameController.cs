/*
 * Runs one round: it spawns colored bounce cubes on a timer, keeps the score, and on GameOver
 * saves the high score and experience, levels the player up and reveals the end panels. Player
 * scripts call AddScore and GameOver, while RestartGame, ReturnToHome and ShowFullAd serve as
 * entry points for the end screen. An interstitial ad is requested once at Start so it may be
 * loaded by the time ShowFullAd runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class Level05GameController : MonoBehaviour
{
    InterstitialAd interstitial;

    private string appID = "ca-app-pub-0000000000000000~0000000000";


    private string adID = "ca-app-pub-0000000000000000/0000000000";

    public TextMeshProUGUI scoreText;

    public TextMeshProUGUI highscoreValueText;

    public TextMeshProUGUI gameOverText;

    private int currentScore;

    /// <summary>
    /// A static mirror of currentScore for other scripts, refreshed in Start and in every Update.
    /// </summary>
    public static int currentScoreForOtherScripts;

    private int highscore;

    public GameObject restartButton;

    private bool gameOver;

    private bool restart;

    public TextMeshProUGUI addXpText;

    public TextMeshProUGUI currentXpText;

    public TextMeshProUGUI nextXpText;

    public TextMeshProUGUI currentLevelText;

    private int currentLevelPlayer;

    private int currentXpPlayer;

    private int nextLevelXpPlayer;

    public GameObject xpTab;

    public GameObject highscoreTab;

    public AudioSource gameOverSound;

    public GameObject bounceObject;

    public Material[] materialColors;

    public float startOfTheGameWait;

    public float spawnWait;

    public float xValueBounce;

    public float yValueBounce;

    public float zValueBounce;

    private int colorPosition;

    /// <summary>
    /// The number of colors in use; spawns cycle through color indices 0 to maxColorPosition - 1,
    /// and player scripts draw from the same range.
    /// </summary>
    public int maxColorPosition;

    void Start ()
    {
        currentScore = 0;

        currentScoreForOtherScripts = currentScore;

        UpdateScore();

        gameOver = false;

        colorPosition = 0;

        highscore = PlayerPrefs.GetInt("highscoreLevel05");

        currentXpPlayer = PlayerPrefs.GetInt("CurrentXpPlayer");

        currentLevelPlayer = PlayerPrefs.GetInt("CurrentLevelPlayer");

        nextLevelXpPlayer = PlayerPrefs.GetInt("NextLevelXpPlayer");

        xpTab.SetActive(false);

        restartButton.SetActive(false);

        highscoreTab.SetActive(false);

        StartCoroutine(SpawnBounceObject());

        MobileAds.Initialize(appID);

        RequestAd();
    }

    void Update ()
    {
        currentScoreForOtherScripts = currentScore;

        // Wraps the spawn index back to 0, so with maxColorPosition 3 the cubes come in colors 0,
        // 1, 2, 0, 1, 2.
        if (colorPosition == maxColorPosition)
        {
            colorPosition = 0;
        }
    }

    private void UpdateScore()
    {
        scoreText.text = currentScore.ToString();
    }

    public void AddScore(int newScoreValue)
    {
        currentScore += newScoreValue;

        UpdateScore();
    }

    public void GameOver()
    {
        gameOver = true;

        gameOverSound.Play();

        gameOverText.text = "Highscore";

        if (currentScore > highscore)
        {
            highscoreValueText.text = currentScore.ToString();

            highscore = currentScore;

            PlayerPrefs.SetInt("highscoreLevel05", highscore);
        }

        else
        { 
            highscoreValueText.text = highscore.ToString();
        }

        // Each point is worth 10 experience, so a score of 7 adds 70.
        int xpMultiply = currentScore * 10;

        addXpText.text = "+ " + xpMultiply.ToString() + " xp";

        PlayerPrefs.SetInt("CurrentXpPlayer", xpMultiply + currentXpPlayer);

        currentXpPlayer = PlayerPrefs.GetInt("CurrentXpPlayer");

        // Experience is cumulative and is not reduced on level-up, and the threshold after
        // reaching level L is L*L*100. For example, level 1 with threshold 100 and a total of 170
        // gives level 2 with threshold 400, and the loop stops there. A total equal to the
        // threshold does not level up.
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

        restartButton.SetActive(true);

        highscoreTab.SetActive(true);
    }

    public void RestartGame()
    {
        // Reloading the active scene rebuilds all its objects, so Start reinitializes the score
        // and the spawning.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ReturnToHome()
    {
        SceneManager.LoadScene("Menu");
    }

    IEnumerator SpawnBounceObject()
    {
        yield return new WaitForSeconds(startOfTheGameWait);

        // The do-while spawns at least one cube after the opening wait and checks gameOver only
        // after each pause.
        do
        {
            if (currentScore > 20)
            {
                // Once the score passes 20, the interval drops to 0.25 seconds for the rest of the
                // scene.
                spawnWait = 0.25f;
            }

            Vector3 bounceObjectPosition = new Vector3(xValueBounce, yValueBounce, zValueBounce);

            Quaternion bounceObjectRotation = Quaternion.identity;

            // The material is set on the bounceObject template before Instantiate, so the new copy
            // carries the current color.
            bounceObject.GetComponent<MeshRenderer>().material = materialColors[colorPosition];

            colorPosition += 1;

            Instantiate(bounceObject, bounceObjectPosition, bounceObjectRotation);

            yield return new WaitForSeconds(spawnWait);
        }
        while (!gameOver);
    }

    private void RequestAd()
    {
        interstitial = new InterstitialAd(adID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void ShowFullAd()
    {
        // The ad is requested only once, in Start; if it has not finished loading, nothing is
        // shown.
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
