/*
 * Runs the main menu of a Unity game. It shows one panel at a time by deactivating the current
 * GameObject and activating the next, and plays a click sound on most actions. Player progress
 * lives in PlayerPrefs: level, XP, money, unlocked level count, purchased upgrades, highscores and
 * a sorted house. Start seeds missing keys and caches some values in fields, and the button
 * handlers read those fields or read the keys again. Scene loads are gated by the cached unlock
 * count or player level, and the five-question house quiz adds up points that pick one of three
 * houses.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;


/// <summary>
/// Every public GameObject, text and AudioSource field is used without null checks, so each must be
/// assigned in the inspector. An unassigned one throws when a handler that touches it runs.
/// </summary>
public class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Root panels of the menu. Start turns on only startMenuObject, and each handler below
    /// switches between these roots.
    /// </summary>
    public GameObject startMenuObject;
    public GameObject selectModeObject;
    public GameObject howToPlayMenuObject;
    public GameObject xpMenuObject;
    public GameObject highscoreObject;
    public GameObject upgradeObject;
    public GameObject selectHighscoreObject;
    /// <summary>
    /// Played by nearly every handler, including the gated level selects once their check passes.
    /// </summary>
    public AudioSource audioClick;

    //Levels and Level Stats
    private int currentPlayerLevel;

    /// <summary>
    /// Panel holding the per-level buttons that SelectLevel01 to SelectLevel12 load from.
    /// </summary>
    public GameObject unlockModeObject;
    
    public TextMeshProUGUI selectModeCurrentPlayerLevel;

    /// <summary>
    /// Read once in Start from "UnlockNumber". On a first run the stored key is seeded to 1 but
    /// this field keeps the value 0 that was read. Either value unlocks nothing past level 1, so
    /// both behave the same.
    /// </summary>
    private int unlockNumber;
    /// <summary>
    /// Objects that UnlockModeButton deactivates once unlockNumber reaches their number. Nothing in
    /// this class turns them back on.
    /// </summary>
    public GameObject unlockLevel02Object;
    public GameObject unlockLevel03Object;
    public GameObject unlockLevel04Object;
    public GameObject unlockLevel05Object;
    public GameObject unlockLevel06Object;
    public GameObject unlockLevel07Object;
    public GameObject unlockLevel08Object;
    public GameObject unlockLevel09Object;
    public GameObject unlockLevel10Object;
    public GameObject unlockLevel11Object;
    public GameObject unlockLevel12Object;

    //Color Mode stuff
    public TextMeshProUGUI colorModeCurrentPlayerLevel;
    //Bounce Mode - Main variables
    string bounceThreeSelect;
    string bounceTwoSelect;
    string bounceOneSelect;

    //Highscore - 
    private int highscoreEndless;
    private int highscoreWave;

    /// <summary>
    /// Each label shows one stored highscore. A key that was never saved reads as 0, so its label
    /// shows 0.
    /// </summary>
    public TextMeshProUGUI highscoreEndlessText;
    public TextMeshProUGUI highscoreWaveText01;
    public TextMeshProUGUI highscoreWaveText02;
    public TextMeshProUGUI highscoreFallText01;
    public TextMeshProUGUI highscoreFallText02;
    public TextMeshProUGUI highscoreFallText03;

    //HowToPlayMenu Stuff - 
    public GameObject howToPlayNoUpgradeObject;
    public GameObject howToPlayUpgradeObject;
    //Xp stuff
    private int currentXpPlayer;
    private int nextXpPlayer;

    public TextMeshProUGUI currentLevelText;
    public TextMeshProUGUI currentPlayerXpText;
    public TextMeshProUGUI nextLevelPlayerText;
    /// <summary>
    /// Only the object that matches the stored "IsInHouse" value (1, 2 or 3) is turned on by
    /// XpButton.
    /// </summary>
    public GameObject xpHouseDragon;
    public GameObject xpHouseVampire;
    public GameObject xpHouseWerewolf;
    //Upgrade stuff
    public TextMeshProUGUI currentMoneyAmountText;
    /// <summary>
    /// Copy of "CurrentMoneyPlayer". Each purchase writes the new balance to PlayerPrefs first and
    /// then reads it back here.
    /// </summary>
    private int currentMoneyAmountPlayer;
    /// <summary>
    /// Set to 500 in Start, and all three upgrades charge this one price.
    /// </summary>
    private int upgradeMoneyAmountNext;
    /// <summary>
    /// Purchase buttons for the three upgrades. Each is deactivated once its upgrade flag is 1.
    /// </summary>
    public GameObject fireBallObject;
    public GameObject iceBallObject;
    public GameObject posionBallObject;
    //Wave Mode Level Tab
    public GameObject selectWaveLevelTab;
    /// <summary>
    /// Lock and unlocked pair for wave 2. SelectWaveMode leaves exactly one of the two active.
    /// </summary>
    public GameObject wave02Lock;
    public GameObject wave02Unlocked;
    //Fall Mode Tab
    public GameObject selectFallLevelTab;
    /// <summary>
    /// Two lock and unlocked pairs for fall levels 2 and 3, set together in SelectFallMode.
    /// </summary>
    public GameObject fall02Lock;
    public GameObject fall02Unlocked;
    public GameObject fall03Lock;
    public GameObject fall03Unlocked;

    //House Sorting Quiz
    public GameObject houseSortingTab;
    public GameObject houseQuestion01;
    public GameObject houseQuestion02;
    public GameObject houseQuestion03;
    public GameObject houseQuestion04;
    public GameObject houseQuestion05;
    public GameObject houseResults;
    public GameObject houseDragon;
    public GameObject houseVampire;
    public GameObject houseWerewolf;
    /// <summary>
    /// Grows by 1, 2 or 3 per answer and is never reset or saved. After five answers it lies
    /// between 5 and 15.
    /// </summary>
    private int houseTotalPoints;
    /// <summary>
    /// Copy of "IsSorted". A value of 0, which includes a missing key, means the quiz has not been
    /// finished.
    /// </summary>
    private int isSortedNumber;

    //LEVEL SELECT MODE --- 
    private string restartToLevelStringNextMode;
    private string restartToLevelStringStandMode;

    // Start is called before the first frame update
    void Start()
    {
        // Sets a known starting layout, since the panels may be saved active in the scene.
        startMenuObject.SetActive(true);
        howToPlayMenuObject.SetActive(false);
        xpMenuObject.SetActive(false);
        highscoreObject.SetActive(false);
        selectModeObject.SetActive(false);
        upgradeObject.SetActive(false);
        //House Sorting 
        isSortedNumber = PlayerPrefs.GetInt("IsSorted");
        if(isSortedNumber == 0)
        {
            houseSortingTab.SetActive(true);
            houseQuestion01.SetActive(true);
            startMenuObject.SetActive(false);
        }
        //Level System
        currentPlayerLevel = PlayerPrefs.GetInt("CurrentLevelPlayer");
        // A missing key reads as 0, so level 1 is written and read back, and the field becomes 1.
        if(currentPlayerLevel == 0)
        {
            PlayerPrefs.SetInt("CurrentLevelPlayer", 1);//means its 1
            currentPlayerLevel = PlayerPrefs.GetInt("CurrentLevelPlayer");
        }
        //Xp System ---
        currentXpPlayer = PlayerPrefs.GetInt("CurrentXpPlayer");
        // This reset also runs whenever stored XP is exactly 0, not only on a first launch. Any
        // stored next-level threshold is then replaced by 100 before it is read below.
        if(currentXpPlayer == 0)
        {
            PlayerPrefs.SetInt("NextLevelXpPlayer", 100);
        }
        nextXpPlayer = PlayerPrefs.GetInt("NextLevelXpPlayer");

        //Upgrade System
        currentMoneyAmountPlayer = PlayerPrefs.GetInt("CurrentMoneyPlayer");
        // Fixed price shared by UpgradeButtonFireballClick, UpgradeButtonIceballClick and
        // UpgradeButtonPosionballClick.
        upgradeMoneyAmountNext = 500;

        //Unlock Mode
        unlockNumber = PlayerPrefs.GetInt("UnlockNumber");
         // Seeds the stored count to 1 without touching the unlockNumber field. After this, Start
         // also clears "UnlockModeSelected" to 0.
         if(unlockNumber == 0)
        {
            PlayerPrefs.SetInt("UnlockNumber", 1);
        }
        //Reset the Select Mode - Unlock Mode to 0
        PlayerPrefs.SetInt("UnlockModeSelected", 0);

    }

    //Switching between menu items
    //Select Mode
    public void SelectModeButton()
    {
         // The label uses the currentPlayerLevel cached at Start, or the newer value if XpButton
         // has run since.
         startMenuObject.SetActive(false);
        // Update Level
        selectModeCurrentPlayerLevel.text = "Level " + currentPlayerLevel.ToString();
        audioClick.Play();
        selectModeObject.SetActive(true);
    }
    //Unlock Mode
    public void UnlockModeButton()
    {
        // Opens the per-level panel and marks the mode as picked. ReturnUnLockToSelectMode and
        // each Start clear the mark again.
        selectModeObject.SetActive(false);
        audioClick.Play();
        PlayerPrefs.SetInt("UnlockModeSelected", 1);
        //Unlock Mode
        if(unlockNumber == 2)
        {
            // Each branch deactivates overlays 02 through unlockNumber. For example, 4 hides 02,
            // 03 and 04. The values 0, 1 or anything above 12 match no branch, so nothing is
            // hidden for them.
            unlockLevel02Object.SetActive(false);
        } else if(unlockNumber == 3)
        {
            unlockLevel02Object.SetActive(false);
            unlockLevel03Object.SetActive(false);
        } else if(unlockNumber == 4)
        {
            unlockLevel02Object.SetActive(false);
            unlockLevel03Object.SetActive(false);
            unlockLevel04Object.SetActive(false);
        }else if(unlockNumber == 5)
        {
            unlockLevel02Object.SetActive(false);
            unlockLevel03Object.SetActive(false);
            unlockLevel04Object.SetActive(false);
            unlockLevel05Object.SetActive(false);
        }else if(unlockNumber == 6)
        {
            unlockLevel02Object.SetActive(false);
            unlockLevel03Object.SetActive(false);
            unlockLevel04Object.SetActive(false);
            unlockLevel05Object.SetActive(false);
            unlockLevel06Object.SetActive(false);
        }else if(unlockNumber == 7)
        {
            unlockLevel02Object.SetActive(false);
            unlockLevel03Object.SetActive(false);
            unlockLevel04Object.SetActive(false);
            unlockLevel05Object.SetActive(false);
            unlockLevel06Object.SetActive(false);
            unlockLevel07Object.SetActive(false);
        }else if(unlockNumber == 8)
        {
            unlockLevel02Object.SetActive(false);
            unlockLevel03Object.SetActive(false);
            unlockLevel04Object.SetActive(false);
            unlockLevel05Object.SetActive(false);
            unlockLevel06Object.SetActive(false);
            unlockLevel07Object.SetActive(false);
            unlockLevel08Object.SetActive(false);
        }else if(unlockNumber == 9)
        {
            unlockLevel02Object.SetActive(false);
            unlockLevel03Object.SetActive(false);
            unlockLevel04Object.SetActive(false);
            unlockLevel05Object.SetActive(false);
            unlockLevel06Object.SetActive(false);
            unlockLevel07Object.SetActive(false);
            unlockLevel08Object.SetActive(false);
            unlockLevel09Object.SetActive(false);
        } else if(unlockNumber == 10)
        {
            unlockLevel02Object.SetActive(false);
            unlockLevel03Object.SetActive(false);
            unlockLevel04Object.SetActive(false);
            unlockLevel05Object.SetActive(false);
            unlockLevel06Object.SetActive(false);
            unlockLevel07Object.SetActive(false);
            unlockLevel08Object.SetActive(false);
            unlockLevel09Object.SetActive(false);
            unlockLevel10Object.SetActive(false);
        } else if(unlockNumber == 11)
        {
            unlockLevel02Object.SetActive(false);
            unlockLevel03Object.SetActive(false);
            unlockLevel04Object.SetActive(false);
            unlockLevel05Object.SetActive(false);
            unlockLevel06Object.SetActive(false);
            unlockLevel07Object.SetActive(false);
            unlockLevel08Object.SetActive(false);
            unlockLevel09Object.SetActive(false);
            unlockLevel10Object.SetActive(false);
            unlockLevel11Object.SetActive(false);
        } else if(unlockNumber == 12)
        {
            unlockLevel02Object.SetActive(false);
            unlockLevel03Object.SetActive(false);
            unlockLevel04Object.SetActive(false);
            unlockLevel05Object.SetActive(false);
            unlockLevel06Object.SetActive(false);
            unlockLevel07Object.SetActive(false);
            unlockLevel08Object.SetActive(false);
            unlockLevel09Object.SetActive(false);
            unlockLevel10Object.SetActive(false);
            unlockLevel11Object.SetActive(false);
            unlockLevel12Object.SetActive(false);
        }
        // Shown only after the overlays are updated, so the panel opens already showing the
        // unlocked state.
        unlockModeObject.SetActive(true);
    }

    //UNLOCK MODE LEVEL SELECTS
    public void SelectLevel01()
    {
        // Level 1 has no gate, so it can always be loaded from this panel.
        audioClick.Play();
        // A scene loaded this way finishes in a later frame, so the line after it still runs in
        // this call.
        SceneManager.LoadScene("Level01");
        unlockModeObject.SetActive(false);
    }
    public void SelectLevel02()
    {
        // Same check as the overlay chain. Below the threshold the click does nothing at all, not
        // even the sound, so a visible lock cannot be bypassed.
        if(unlockNumber >= 2)
        {
            audioClick.Play();
            SceneManager.LoadScene("Level02");
            unlockModeObject.SetActive(false);
        }
    }
    public void SelectLevel03()
    {
        // Each later SelectLevel repeats this pattern with its own threshold, equal to its level
        // number.
        if(unlockNumber >= 3)
        {
            audioClick.Play();
            SceneManager.LoadScene("Level03");
            unlockModeObject.SetActive(false);
        }
    }
    public void SelectLevel04()
    {
        if(unlockNumber >= 4)
        {
            audioClick.Play();
            SceneManager.LoadScene("Level04");
            unlockModeObject.SetActive(false);
        }
    }
    public void SelectLevel05()
    {
        if(unlockNumber >= 5)
        {
            audioClick.Play();
            SceneManager.LoadScene("Level05");
            unlockModeObject.SetActive(false);
        }
    }
    public void SelectLevel06()
    {
        if(unlockNumber >= 6)
        {
            audioClick.Play();
            SceneManager.LoadScene("Level06");
            unlockModeObject.SetActive(false);
        }
    }
    public void SelectLevel07()
    {
        if(unlockNumber >= 7)
        {
            audioClick.Play();
            SceneManager.LoadScene("Level07");
            unlockModeObject.SetActive(false);
        }
    }
    public void SelectLevel08()
    {
        if(unlockNumber >= 8)
        {
            audioClick.Play();
            SceneManager.LoadScene("Level08");
            unlockModeObject.SetActive(false);
        }
    }
    public void SelectLevel09()
    {
        if(unlockNumber >= 9)
        {
            audioClick.Play();
            SceneManager.LoadScene("Level09");
            unlockModeObject.SetActive(false);
        }
    }
    public void SelectLevel10()
    {
        if(unlockNumber >= 10)
        {
            audioClick.Play();
            SceneManager.LoadScene("Level10");
            unlockModeObject.SetActive(false);
        }
    }
    public void SelectLevel11()
    {
        if(unlockNumber >= 11)
        {
            audioClick.Play();
            SceneManager.LoadScene("Level11");
            unlockModeObject.SetActive(false);
        }
    }
    public void SelectLevel12()
    {
        // The highest gate, which needs unlockNumber of at least 12 and matches the last overlay
        // branch.
        if(unlockNumber >= 12)
        {
            audioClick.Play();
            SceneManager.LoadScene("Level12");
            unlockModeObject.SetActive(false);
        }
    }
    //UNLOCK MODE END

    //Return Unlock Mode to Select Mode
    public void ReturnUnLockToSelectMode()
    {
        // Undoes UnlockModeButton, including the stored flag, and returns to the mode list.
        unlockModeObject.SetActive(false);
        audioClick.Play();
        PlayerPrefs.SetInt("UnlockModeSelected", 0);
        selectModeObject.SetActive(true);
    }

    // Wave Mode
    public void SelectWaveMode()
    {
        selectModeObject.SetActive(false);
        audioClick.Play();
        // Wave 2 opens at player level 5. Both branches set both objects, so the pair never shows
        // an old state.
        if (currentPlayerLevel >= 5)
        {
            wave02Unlocked.SetActive(true);
            wave02Lock.SetActive(false);
        } else
        {
            wave02Lock.SetActive(true);
            wave02Unlocked.SetActive(false);
        }
        selectWaveLevelTab.SetActive(true);
    }
    public void WaveLevel01()
    {
        audioClick.Play();
        SceneManager.LoadScene("Wave01");
        selectWaveLevelTab.SetActive(false);
    }
    public void WaveLevel02()
    {
        // Repeats the level-5 gate so a click on the locked wave 2 entry loads nothing.
        if (currentPlayerLevel >= 5)
        {
            audioClick.Play();
            SceneManager.LoadScene("Wave02");
            selectWaveLevelTab.SetActive(false);
        }
    }
    public void WaveReturnToSelect()
    {
        audioClick.Play();
        selectWaveLevelTab.SetActive(false);
        selectModeObject.SetActive(true);
    }
    //Fall Mode
    public void SelectFallMode()
    {
        selectModeObject.SetActive(false);
        audioClick.Play();
        // Traces: at level 3 only the final block runs and locks both. At level 6 this block
        // unlocks 02 and the else-if locks 03. At level 8 the >= 7 block unlocks both. Every level
        // therefore sets all four objects.
        if (currentPlayerLevel >= 5)
        {
            fall02Unlocked.SetActive(true);
            fall02Lock.SetActive(false);
        }
        if (currentPlayerLevel >= 7)
        {
            fall03Unlocked.SetActive(true);
            fall03Lock.SetActive(false);
            fall02Unlocked.SetActive(true);
            fall02Lock.SetActive(false);
        } else if (currentPlayerLevel >= 5 && currentPlayerLevel < 7)
        {
            fall02Lock.SetActive(false);
            fall02Unlocked.SetActive(true);
            fall03Lock.SetActive(true);
            fall03Unlocked.SetActive(false);
        }
        if(currentPlayerLevel < 5)
        {
            fall02Lock.SetActive(true);
            fall02Unlocked.SetActive(false);
            fall03Lock.SetActive(true);
            fall03Unlocked.SetActive(false);
        }
        selectFallLevelTab.SetActive(true);
    }
    public void FallLevel01()
    {
        audioClick.Play();
        SceneManager.LoadScene("Fall01");
        selectFallLevelTab.SetActive(false);
    }
    public void FallLevel02()
    {
        // Gate matches the fall 02 pair set in SelectFallMode.
        if (currentPlayerLevel >= 5)
        {
            audioClick.Play();
            SceneManager.LoadScene("Fall02");
            selectFallLevelTab.SetActive(false);
        }
    }
    public void FallLevel03()
    {
        // Fall 3 needs level 7, the same threshold SelectFallMode uses for the fall03 pair.
        if (currentPlayerLevel >= 7)
        {
            audioClick.Play();
            SceneManager.LoadScene("Fall03");
            selectFallLevelTab.SetActive(false);
        }
    }
    public void FallReturnToSelect()
    {
        audioClick.Play();
        selectFallLevelTab.SetActive(false);
        selectModeObject.SetActive(true);
    }

    //HowToPlayMenu
    public void HowToPlayGameButton()
    {
        startMenuObject.SetActive(false);
        audioClick.Play();
        //Upgrade Stuff
        int upgradeFire = PlayerPrefs.GetInt("SwipeUpFireballNumber");
        int upgradeIce = PlayerPrefs.GetInt("SwipeUpIceballNumber");
        int upgradePosion = PlayerPrefs.GetInt("SwipeUpPosionballNumber");
        // Owning any one of the three upgrades is enough to show the variant with upgrades.
        if (upgradeFire == 1 || upgradeIce == 1 || upgradePosion == 1)
        {
            howToPlayNoUpgradeObject.SetActive(false);
            howToPlayUpgradeObject.SetActive(true);
        } else
        {
            howToPlayUpgradeObject.SetActive(false);
            howToPlayNoUpgradeObject.SetActive(true);
        }
        howToPlayMenuObject.SetActive(true);
    }

    //Highscore 
    public void SelectHighscoreButton()
    {
        startMenuObject.SetActive(false);
        // Highscores are read each time the panel opens, so scores saved in game scenes appear
        // without a restart.
        highscoreEndless = PlayerPrefs.GetInt("highscoreNextMode");
        highscoreWave = PlayerPrefs.GetInt("Wave01");
        int highscoreWave02 = PlayerPrefs.GetInt("Wave02");
        int highscoreFallNumA = PlayerPrefs.GetInt("Fall01");
        int highscoreFallNumB = PlayerPrefs.GetInt("Fall02");
        int highscoreFallNumC = PlayerPrefs.GetInt("Fall03");
        //Update Highscores
        highscoreEndlessText.text = highscoreEndless.ToString();
        highscoreWaveText01.text = highscoreWave.ToString();
        highscoreWaveText02.text = highscoreWave02.ToString();
        highscoreFallText01.text = highscoreFallNumA.ToString();
        highscoreFallText02.text = highscoreFallNumB.ToString();
        highscoreFallText03.text = highscoreFallNumC.ToString();
        audioClick.Play();
        highscoreObject.SetActive(true);
    }

    //Upgrade 
    public void SelectUpgradeButton()
    {
        startMenuObject.SetActive(false);
        audioClick.Play();
        // Money is read again here because it may have changed in PlayerPrefs since Start.
        currentMoneyAmountPlayer = PlayerPrefs.GetInt("CurrentMoneyPlayer");
        currentMoneyAmountText.text = currentMoneyAmountPlayer.ToString();
        //Upgrade Stuff
        int upgradeFire = PlayerPrefs.GetInt("SwipeUpFireballNumber");
        int upgradeIce = PlayerPrefs.GetInt("SwipeUpIceballNumber");
        int upgradePosion = PlayerPrefs.GetInt("SwipeUpPosionballNumber");
        // Upgrades already bought hide their buttons. The buttons are never turned back on, so
        // they stay hidden on later opens.
        if (upgradeFire == 1)
        {
            fireBallObject.SetActive(false);
        }
        if (upgradeIce == 1)
        {
            iceBallObject.SetActive(false);
        }
        if (upgradePosion == 1)
        {
            posionBallObject.SetActive(false);
        }
        upgradeObject.SetActive(true);
    }
    //Upgrade Button Clicks - FireBall
    public void UpgradeButtonFireballClick()
    {
        audioClick.Play();
        // Checks the cached balance against the price. For example, 1200 passes, 700 is written,
        // and that value is read back into the field and label. With 300 the click only plays the
        // sound.
        if (currentMoneyAmountPlayer >= upgradeMoneyAmountNext)
        {
            PlayerPrefs.SetInt("SwipeUpFireballNumber", 1);
            PlayerPrefs.SetInt("CurrentMoneyPlayer", currentMoneyAmountPlayer - upgradeMoneyAmountNext);
            currentMoneyAmountPlayer = PlayerPrefs.GetInt("CurrentMoneyPlayer");
            currentMoneyAmountText.text = currentMoneyAmountPlayer.ToString();
            fireBallObject.SetActive(false);
        }
    }
    // Upgrade Button Clicks - Iceball
    public void UpgradeButtonIceballClick()
    {
        audioClick.Play();
        // Same purchase flow as the fireball, using the iceball flag and button.
        if (currentMoneyAmountPlayer >= upgradeMoneyAmountNext)
        {
            PlayerPrefs.SetInt("SwipeUpIceballNumber", 1);
            PlayerPrefs.SetInt("CurrentMoneyPlayer", currentMoneyAmountPlayer - upgradeMoneyAmountNext);
            currentMoneyAmountPlayer = PlayerPrefs.GetInt("CurrentMoneyPlayer");
            currentMoneyAmountText.text = currentMoneyAmountPlayer.ToString();
            iceBallObject.SetActive(false);
        }
    }
    //Upgrade Button Clicks - Posionball
    public void UpgradeButtonPosionballClick()
    {
        audioClick.Play();
        // Same purchase flow again for the third upgrade, with the same shared price.
        if (currentMoneyAmountPlayer >= upgradeMoneyAmountNext)
        {
            PlayerPrefs.SetInt("SwipeUpPosionballNumber", 1);
            PlayerPrefs.SetInt("CurrentMoneyPlayer", currentMoneyAmountPlayer - upgradeMoneyAmountNext);
            currentMoneyAmountPlayer = PlayerPrefs.GetInt("CurrentMoneyPlayer");
            currentMoneyAmountText.text = currentMoneyAmountPlayer.ToString();
            posionBallObject.SetActive(false);
        }
    }

    //Xp Menu
    public void XpButton()
    {
        startMenuObject.SetActive(false);
        audioClick.Play();
        // Values 1, 2 and 3 each show one house object. Any other value, such as 0 before the
        // quiz, leaves all three as they were.
        int currentHouse = PlayerPrefs.GetInt("IsInHouse");
        if(currentHouse == 1)
        {
            xpHouseDragon.SetActive(true);
            xpHouseVampire.SetActive(false);
            xpHouseWerewolf.SetActive(false);
        } else if(currentHouse == 2)
        {
            xpHouseDragon.SetActive(false);
            xpHouseVampire.SetActive(true);
            xpHouseWerewolf.SetActive(false);
        } else if(currentHouse == 3)
        {
            xpHouseDragon.SetActive(false);
            xpHouseVampire.SetActive(false);
            xpHouseWerewolf.SetActive(true);
        }
        // Refreshes all three cached values, so later calls such as SelectModeButton see the
        // current level.
        currentPlayerLevel = PlayerPrefs.GetInt("CurrentLevelPlayer");
        currentXpPlayer = PlayerPrefs.GetInt("CurrentXpPlayer");
        nextXpPlayer = PlayerPrefs.GetInt("NextLevelXpPlayer");
        //Update Level and Xp
        currentLevelText.text = currentPlayerLevel.ToString();
        currentPlayerXpText.text = currentXpPlayer.ToString();
        nextLevelPlayerText.text = nextXpPlayer.ToString();
        xpMenuObject.SetActive(true);
    }

    //LEVEL SELECT MODE ---  2 Modes - Endless and Level Select
    //For Endless Mode - Get various checkpoints

    public void Level01Select()
    {
        // Maps checkpoint 0 to Level01 and checkpoints 1 to 5 to Level05 through Level25 in steps
        // of five. For example, checkpoint 3 loads Level15.
        int checkpointNum = PlayerPrefs.GetInt("CheckpointLevel");
        if(checkpointNum == 0)
        {
            restartToLevelStringNextMode = "Level01";
        } else if(checkpointNum == 1)
        {
            restartToLevelStringNextMode = "Level05";
        } else if(checkpointNum == 2)
        {
            restartToLevelStringNextMode = "Level10";
        } else if(checkpointNum == 3)
        {
            restartToLevelStringNextMode = "Level15";
        } else if(checkpointNum == 4)
        {
            restartToLevelStringNextMode = "Level20";
        } else if(checkpointNum == 5)
        {
            restartToLevelStringNextMode = "Level25";
        }
        // Loads whatever name the chain above left in the field.
        SceneManager.LoadScene(restartToLevelStringNextMode);
        audioClick.Play();
        selectModeObject.SetActive(false);
    }
    //Level Select NoCheckpoint
    public void Level02Select()
    {
        // Loads Level02 directly, with no checkpoint lookup and no unlock check.
        SceneManager.LoadScene("Level02");
        audioClick.Play();
        selectModeObject.SetActive(false);
    }
    //For Stand Mode - Checkpoints
    public void StandModeSelect()
    {
        // Same mapping as Level01Select, but it reads "CheckpointStand" and uses Stand scene
        // names. For example, 2 loads Stand10.
        int checkpointNum = PlayerPrefs.GetInt("CheckpointStand");
        if(checkpointNum == 0)
        {
            restartToLevelStringStandMode = "Stand01";
        } else if(checkpointNum == 1)
        {
            restartToLevelStringStandMode = "Stand05";
        } else if(checkpointNum == 2)
        {
            restartToLevelStringStandMode = "Stand10";
        } else if(checkpointNum == 3)
        {
            restartToLevelStringStandMode = "Stand15";
        } else if(checkpointNum == 4)
        {
            restartToLevelStringStandMode = "Stand20";
        } else if(checkpointNum == 5)
        {
            restartToLevelStringStandMode = "Stand25";
        }
        SceneManager.LoadScene(restartToLevelStringStandMode);
        audioClick.Play();
        selectModeObject.SetActive(false);
    }


    //Button Select Mode Returns to Menu
    public void ReturnSelectModeToMenu()
    {
        // Each Return handler below reverses the show and hide of one panel and plays the click.
        selectModeObject.SetActive(false);
        audioClick.Play();
        startMenuObject.SetActive(true);
    }

    //Upgrade Back to Menu
    public void ReturnUpgradeModeToMenu()
    {
        // Deactivating an object twice has no further effect.
        upgradeObject.SetActive(false);
        audioClick.Play();
        upgradeObject.SetActive(false);
        startMenuObject.SetActive(true); 
    }

    //Menu return Button
    public void GoBackToStartMenuButton()
    {
        howToPlayMenuObject.SetActive(false);
        audioClick.Play();
        startMenuObject.SetActive(true);
    }

    //Highscore return Button
    public void ReturnHighscoreToMenu()
    {
        highscoreObject.SetActive(false);
        audioClick.Play();
        startMenuObject.SetActive(true);
    }

    //Return to Select highscore
    public void ReturnHighscoreToSelectHighscore()
    {
        // Goes to selectHighscoreObject, not the start menu, and nothing else in this class
        // activates that object.
        highscoreObject.SetActive(false);
        audioClick.Play();
        selectHighscoreObject.SetActive(true);
    }

    //XpMenu return
    public void ReturnXpToMenu()
    {
        xpMenuObject.SetActive(false);
        audioClick.Play();
        startMenuObject.SetActive(true);
    }

    //HouseSorting Functionality
    //Question 01
    public void Question01A()
    {
        // Each quiz answer hides its question, shows the next one and adds points: answer A adds
        // 1, B adds 2 and C adds 3.
        houseQuestion01.SetActive(false);
        houseQuestion02.SetActive(true);
        audioClick.Play();
        houseTotalPoints++;
    }
    public void Question01B()
    {
        houseQuestion01.SetActive(false);
        houseQuestion02.SetActive(true);
        audioClick.Play();
        houseTotalPoints = houseTotalPoints + 2;
    }
    public void Question01C()
    {
        houseQuestion01.SetActive(false);
        houseQuestion02.SetActive(true);
        audioClick.Play();
        houseTotalPoints = houseTotalPoints + 3;
    }
    //Question 02
    public void Question02A()
    {
        houseQuestion02.SetActive(false);
        houseQuestion03.SetActive(true);
        audioClick.Play();
        houseTotalPoints++;
    }
    public void Question02B()
    {
        houseQuestion02.SetActive(false);
        houseQuestion03.SetActive(true);
        audioClick.Play();
        houseTotalPoints = houseTotalPoints + 2;
    }
    public void Question02C()
    {
        houseQuestion02.SetActive(false);
        houseQuestion03.SetActive(true);
        audioClick.Play();
        houseTotalPoints = houseTotalPoints + 3;
    }
    //Question 03
    public void Question03A()
    {
        houseQuestion03.SetActive(false);
        houseQuestion04.SetActive(true);
        audioClick.Play();
        houseTotalPoints++;
    }
    public void Question03B()
    {
        houseQuestion03.SetActive(false);
        houseQuestion04.SetActive(true);
        audioClick.Play();
        houseTotalPoints = houseTotalPoints + 2;
    }
    public void Question03C()
    {
        houseQuestion03.SetActive(false);
        houseQuestion04.SetActive(true);
        audioClick.Play();
        houseTotalPoints = houseTotalPoints + 3;
    }
    //Question 04
    public void Question04A()
    {
        houseQuestion04.SetActive(false);
        houseQuestion05.SetActive(true);
        audioClick.Play();
        houseTotalPoints++;
    }
    public void Question04B()
    {
        houseQuestion04.SetActive(false);
        houseQuestion05.SetActive(true);
        audioClick.Play();
        houseTotalPoints = houseTotalPoints + 2;
    }
    public void Question04C()
    {
        houseQuestion04.SetActive(false);
        houseQuestion05.SetActive(true);
        audioClick.Play();
        houseTotalPoints = houseTotalPoints + 3;
    }
    //Question 05
    public void Question05A()
    {
        // The last answer shows the results panel and then scores it. ResultsHouseSorting picks
        // which house object inside that panel is visible.
        houseQuestion05.SetActive(false);
        houseResults.SetActive(true);
        audioClick.Play();
        houseTotalPoints++;
        ResultsHouseSorting();
    }
    public void Question05B()
    {
        houseQuestion05.SetActive(false);
        houseResults.SetActive(true);
        audioClick.Play();
        houseTotalPoints = houseTotalPoints + 2;
        ResultsHouseSorting();
    }
    public void Question05C()
    {
        houseQuestion05.SetActive(false);
        houseResults.SetActive(true);
        audioClick.Play();
        houseTotalPoints = houseTotalPoints + 3;
        ResultsHouseSorting();
    }
    //Results Sorting
    void ResultsHouseSorting()
    {
        // Five answers give totals from 5 to 15, so each possible total falls in one range: 5 to 7
        // gives house 1, 8 to 11 gives house 2 and 12 to 15 gives house 3. For example, A, A, B,
        // C, B gives 1+1+2+3+2 = 9, which is house 2.
        if (houseTotalPoints >= 5 && houseTotalPoints <= 7)
        {
            houseDragon.SetActive(true);
            houseVampire.SetActive(false);
            houseWerewolf.SetActive(false);
            PlayerPrefs.SetInt("IsInHouse", 1);
        } else if(houseTotalPoints >= 8 && houseTotalPoints <= 11)
        {
            houseDragon.SetActive(false);
            houseVampire.SetActive(true);
            houseWerewolf.SetActive(false);
            PlayerPrefs.SetInt("IsInHouse", 2);
        } else if(houseTotalPoints > 11)
        {
            houseDragon.SetActive(false);
            houseVampire.SetActive(false);
            houseWerewolf.SetActive(true);
            PlayerPrefs.SetInt("IsInHouse", 3);
        }
        // Stored last, so the next Start goes straight to the start menu. XpButton reads the
        // "IsInHouse" value set above.
        PlayerPrefs.SetInt("IsSorted", 1);
    }
    public void CloseHouseSortingToMenu()
    {
        // Closes the whole quiz, including its results panel, and shows the start menu that Start
        // hid while the quiz was pending.
        houseSortingTab.SetActive(false);
        startMenuObject.SetActive(true);
        audioClick.Play();
    }
}
