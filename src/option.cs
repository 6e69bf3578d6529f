/*
 * Runs the options screen. It starts ads, restores an ad cooldown, counts collected treasures to
 * unlock two modes, and restores the difficulty, game sound and music choices from PlayerPrefs.
 * Each setting method both saves its value and swaps which On or Off element is shown, so Start
 * reuses them to rebuild the UI from saved values. Update counts the ad cooldown up to 100 seconds
 * and saves its progress every frame. NewGame wipes all PlayerPrefs and reloads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class option : MonoBehaviour {

    [Header("Уровень сложноти")]
    public Image diffLevel;
    public Button EasyOn;
    public Image EasyOff;
    public Button NormalOn;
    public Image NormalOff;
    public Button HardOn;
    public Image HardOff;

    [Header("Звук")]
    public Button GameSoundOn;
    public Button GameSoundOff;
    public Button MusicOn;
    public Button MusicOff;

    /// <summary>
    /// Seconds counted toward the ad cooldown, saved under adtimer so they carry over into the next
    /// load of this screen.
    /// </summary>
    public float adTimer;
    /// <summary>
    /// Read from the adrdy key; once it is true, Update stops counting.
    /// </summary>
    public bool adIsReady;
    public Text needTreasureForBossRush;
    public Text needTreasureForTimeMode;
    /// <summary>
    /// Count of saved treasure flags; Start adds to the inspector value rather than resetting it.
    /// </summary>
    public int treasures;
    public Button bussRushButton;
    public Button TimeModeButton;

    void Start () {
        // Initialize runs only where Unity Ads reports support.
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize("UNITY_ADS_GAME_ID");
        }
        // Restored only when a timer was saved; an adrdy value other than 0 or 1 leaves adIsReady
        // at its inspector value.
        if (PlayerPrefs.HasKey("adtimer"))
        {
            adTimer = PlayerPrefs.GetFloat("adtimer");
            if (PlayerPrefs.GetInt("adrdy") == 0)
            {
                adIsReady = false;
            }
            if (PlayerPrefs.GetInt("adrdy") == 1)
            {
                adIsReady = true;
            }
        }
        // Twenty level keys are checked, and levels 5, 10, 15 and 20 are not among them, so from a
        // zero start the count reaches 20 only when every listed treasure is taken.
        if(PlayerPrefs.GetInt("level_1_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_2_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_3_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_4_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_6_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_7_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_8_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_9_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_11_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_12_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_13_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_14_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_16_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_17_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_18_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_19_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_21_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_22_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_23_treasure") == 1)
        {
            treasures++;
        }
        if(PlayerPrefs.GetInt("level_24_treasure") == 1)
        {
            treasures++;
        }
        // Shows progress such as 7/20 and 7/10. Each label hides and its button enables once the
        // count reaches that threshold, so a count of 12 unlocks only the time mode.
        needTreasureForBossRush.text = treasures + "/20";
        needTreasureForTimeMode.text = treasures + "/10";
        if(treasures >= 10)
        {
            needTreasureForTimeMode.gameObject.SetActive(false);
            TimeModeButton.interactable = true;
        }
        if(treasures >= 20)
        {
            needTreasureForBossRush.gameObject.SetActive(false);
            bussRushButton.interactable = true;
        }
        // A saved value outside 1 to 3 selects nothing and leaves the difficulty visuals as
        // authored.
        if (PlayerPrefs.HasKey("difLvl"))
        {
            if (PlayerPrefs.GetInt("difLvl") == 1)
            {
                easy();
            }
            if (PlayerPrefs.GetInt("difLvl") == 2)
            {
                normal();
            }
            if (PlayerPrefs.GetInt("difLvl") == 3)
            {
                hard();
            }
        }
        
        // With no saved difficulty, the chooser panel opens.
        if (!PlayerPrefs.HasKey("difLvl"))
        {
            diffLevel.gameObject.SetActive(true);
        }

        if (PlayerPrefs.HasKey("gameSound"))
        {
            if (PlayerPrefs.GetInt("gameSound") == 1)
            {
                gameSound();
            }
            if (PlayerPrefs.GetInt("gameSound") == 0)
            {
                gameSoundOff();
            }
        }
        if (PlayerPrefs.HasKey("music"))
        {
            if (PlayerPrefs.GetInt("music") == 1)
            {
                music();
            }
            if (PlayerPrefs.GetInt("music") == 0)
            {
                musicOff();
            }
        }
        if (PlayerPrefs.HasKey("gameSound"))
        {
            if (PlayerPrefs.GetInt("gameSound") == 1)
            {
                gameSound();
            }
            if (PlayerPrefs.GetInt("gameSound") == 0)
            {
                gameSoundOff();
            }
        }
        // Missing keys default to on, and the setter also saves 1, so the key exists on the next
        // start.
        if (!PlayerPrefs.HasKey("gameSound"))
        {
            gameSound();
        }
        if (!PlayerPrefs.HasKey("music"))
        {
            music();
        }
    }

    private void Update()
    {
        // Counting runs only while the ad is not ready. At 100 seconds the ad becomes ready, the
        // timer resets, and both keys are saved; for example, a saved 60 plus 40 more seconds here
        // is enough.
        if(adIsReady == false)
        {
            adTimer += Time.deltaTime;
            // Saved every frame, so a scene change or a quit keeps the progress.
            PlayerPrefs.SetFloat("adtimer", adTimer);
            if(adTimer >= 100)
            {
                adIsReady = true;
                adTimer = 0;
                PlayerPrefs.SetFloat("adtimer", 0);
                PlayerPrefs.SetInt("adrdy", 1);
            }
        }
    }

    /// <summary>
    /// Each difficulty method shows its own On button and the other two Off images, so exactly one
    /// option looks selected.
    /// </summary>
    public void easy()
    {
        PlayerPrefs.SetInt("difLvl", 1);
        EasyOn.gameObject.SetActive(true);
        EasyOff.gameObject.SetActive(false);
        NormalOn.gameObject.SetActive(false);
        HardOn.gameObject.SetActive(false);
        NormalOff.gameObject.SetActive(true);
        HardOff.gameObject.SetActive(true);
    }

    public void normal()
    {
        PlayerPrefs.SetInt("difLvl", 2);
        NormalOn.gameObject.SetActive(true);
        NormalOff.gameObject.SetActive(false);
        EasyOn.gameObject.SetActive(false);
        HardOn.gameObject.SetActive(false);
        EasyOff.gameObject.SetActive(true);
        HardOff.gameObject.SetActive(true);
    }

    public void hard()
    {
        PlayerPrefs.SetInt("difLvl", 3);
        HardOn.gameObject.SetActive(true);
        HardOff.gameObject.SetActive(false);
        NormalOn.gameObject.SetActive(false);
        EasyOn.gameObject.SetActive(false);
        NormalOff.gameObject.SetActive(true);
        EasyOff.gameObject.SetActive(true);
    }

    public void gameSound()
    {
        PlayerPrefs.SetInt("gameSound", 1);
        GameSoundOn.gameObject.SetActive(true);
        GameSoundOff.gameObject.SetActive(false);
    }

    public void gameSoundOff()
    {
        PlayerPrefs.SetInt("gameSound", 0);
        GameSoundOn.gameObject.SetActive(false);
        GameSoundOff.gameObject.SetActive(true);
    }

    public void music()
    {
        PlayerPrefs.SetInt("music", 1);
        MusicOn.gameObject.SetActive(true);
        MusicOff.gameObject.SetActive(false);
    }

    public void musicOff()
    {
        PlayerPrefs.SetInt("music", 0);
        MusicOn.gameObject.SetActive(false);
        MusicOff.gameObject.SetActive(true);
    }

    /// <summary>
    /// DeleteAll clears every saved key, including the treasure, weapon and setting keys, and then
    /// scene 0 reloads.
    /// </summary>
    public void NewGame()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
