/*
 * Runs the end of a level. A player entering the trigger calls lvlComplete, which shows the
 * completion panel and hides the controls. It then pays one-time gold for all boxes and for
 * treasure. Last, it writes hero stats, shop purchases and the equipped weapon and magic to
 * PlayerPrefs, followed by a single Save. On "level_25", the "ending" pref decides between
 * completion and the camera's ending sequence. The remaining public methods load scenes, pause,
 * and show a rewarded ad whose finished callback also calls lvlComplete.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelComplete : MonoBehaviour {

    public GameObject hero;

    public bool camFollowOff;

	public string levelNumber;

    public int boxes;
	public int MaxBoxes;
    public Text BoxesCounter;
    public Image BoxesComp;
    public Text BoxesCounterComp;
    public int rewardForAllBoxes;

    public bool treasure;
    public Image treasureComp;
    public int rewardForTreasure;

    public Text goldForLevel;
    private int goldfor;

    public Image levelCompleteImage;
    public Image skipAdFailed;

    public Image control;

    private bool one;

    public GameObject[] WeaponShops;
    public GameObject[] MagicShops;

    public bool isCart;

    private bool ent;

    public bool bossRush;

    public bool bossFairy;

    public bool bossSword;
    public Image swordLvlComp;

    public GameObject timeMode;

    void Start()
    {
    }

    void Update()
    {
        // The counters are rebuilt every frame from boxes, so code that changes boxes needs no UI
        // call. For example, 3 of 5 shows "3/5".
        BoxesCounter.text = boxes + "/" + MaxBoxes;
        BoxesCounterComp.text = boxes + "/" + MaxBoxes;
    }

    void OnTriggerEnter2D(Collider2D col)
    {

		// There is no guard here, so every player entry reruns lvlComplete. The box reward is held
		// to once per scene by one and to once per save by the stored flag.
		if (col.tag == "Player" && levelNumber != "level_25") {

			lvlComplete();

		}

        if (col.tag == "Player" && levelNumber == "level_25" && !ent)
        {

            // A missing "ending" key reads as 0, so a save without it gets the ending sequence
            // rather than completion.
            if (PlayerPrefs.GetInt("ending") == 1)
            {

                lvlComplete();

            }
            if (PlayerPrefs.GetInt("ending") != 1)
            {

                control.gameObject.SetActive(false);
                hero.GetComponent<HeroController>().CamFollow = false;
                hero.GetComponent<HeroController>().cam.GetComponent<ending>().enabled = true;

            }
            // ent is set in both branches, so this level's trigger acts only on the first entry
            // per scene load.
            ent = true;

        }

	}

	public void lvlComplete(){

        levelCompleteImage.gameObject.SetActive(true);

        control.gameObject.SetActive(false);

        if (camFollowOff)
        {

            hero.GetComponent<HeroController>().CamFollow = false;

        }

        // This key marks the level as done; LevelInMenu enables the complete badge and the
        // next-level button from it.
        PlayerPrefs.SetInt(levelNumber, 1);

        if (boxes >= MaxBoxes && !one)
        {

            // The stored flag pays the reward once per save. For example, rewardForAllBoxes 50 is
            // added the first time all boxes are collected and never again, though the badge is
            // still enabled on later clears.
            if (PlayerPrefs.GetInt(levelNumber + "_boxes") == 0)
            {
                hero.GetComponent<HeroStats>().gold += rewardForAllBoxes;
                goldfor += rewardForAllBoxes;
            }
            PlayerPrefs.SetInt(levelNumber + "_boxes", 1);
            BoxesComp.GetComponent<Button>().interactable = true;
            one = true;

        }

        // Treasure pays once in the same way. The following check still enables the badge on later
        // clears, where the flag is already 1.
        if (treasure && PlayerPrefs.GetInt(levelNumber + "_treasure") == 0)
        {

            PlayerPrefs.SetInt(levelNumber + "_treasure", 1);
            treasureComp.GetComponent<Button>().interactable = true;
            hero.GetComponent<HeroStats>().gold += rewardForTreasure;
            goldfor += rewardForTreasure;

        }

        if (PlayerPrefs.GetInt(levelNumber + "_treasure") == 1) {

            treasureComp.GetComponent<Button>().interactable = true;

        }

        // Example: box and treasure rewards of 50 and 100 give goldfor 150 and the label "Gold:
        // +150". A Russian system language gets the Russian label instead. goldfor is never reset,
        // so a second call in the same scene adds to the earlier total.
        if (Application.systemLanguage != SystemLanguage.Russian)
        {

            goldForLevel.text = "Gold: +" + goldfor;

        }
        if (Application.systemLanguage == SystemLanguage.Russian)
        {

            goldForLevel.text = "Золото: +" + goldfor;

        }

        // The hero's stats reach later scenes only through these keys. Gold is written after this
        // call's rewards are added.
        PlayerPrefs.SetInt("gold", hero.GetComponent<HeroStats>().gold);
        PlayerPrefs.SetInt("heroLevel", hero.GetComponent<HeroStats>().level);
        PlayerPrefs.SetInt("MaxExp", hero.GetComponent<HeroStats>().NeedExp);
        PlayerPrefs.SetInt("CurExp", hero.GetComponent<HeroStats>().currentExp);
        PlayerPrefs.SetInt("ExpPoints", hero.GetComponent<HeroStats>().expPoints);
        PlayerPrefs.SetFloat("MaxHealth", hero.GetComponent<HeroStats>().maxHealth);
        PlayerPrefs.SetFloat("MaxMana", hero.GetComponent<HeroStats>().maxMana);
        PlayerPrefs.SetFloat("damageUpg", hero.GetComponent<HeroStats>().damage);
        PlayerPrefs.SetFloat("myDamage", hero.GetComponent<HeroStats>().myselfDamage);
        PlayerPrefs.SetFloat("healthUpg", hero.GetComponent<HeroStats>().maxHealth);
        PlayerPrefs.SetFloat("manaUpg", hero.GetComponent<HeroStats>().maxMana);
        PlayerPrefs.SetInt("ExpPoints", hero.GetComponent<HeroStats>().expPoints);

        // WeaponShops needs at least 12 entries and MagicShops at least 9. Otherwise these indexed
        // reads throw IndexOutOfRangeException and nothing after them runs, including the Save.
        // Entries 1 to 11 store a flag under their weaponName when isBuying is set.
        if (WeaponShops[1].GetComponent<WeaponShop>().isBuying) {

            PlayerPrefs.SetInt(WeaponShops[1].GetComponent<WeaponShop>().weaponName, 1);

        }
        if (WeaponShops[2].GetComponent<WeaponShop>().isBuying) {

            PlayerPrefs.SetInt(WeaponShops[2].GetComponent<WeaponShop>().weaponName, 1);

        }
        if (WeaponShops[3].GetComponent<WeaponShop>().isBuying) {

            PlayerPrefs.SetInt(WeaponShops[3].GetComponent<WeaponShop>().weaponName, 1);

        }
        if (WeaponShops[4].GetComponent<WeaponShop>().isBuying) {

            PlayerPrefs.SetInt(WeaponShops[4].GetComponent<WeaponShop>().weaponName, 1);

        }
        if (WeaponShops[5].GetComponent<WeaponShop>().isBuying) {

            PlayerPrefs.SetInt(WeaponShops[5].GetComponent<WeaponShop>().weaponName, 1);

        }
        if (WeaponShops[6].GetComponent<WeaponShop>().isBuying) {

            PlayerPrefs.SetInt(WeaponShops[6].GetComponent<WeaponShop>().weaponName, 1);

        }
        if (WeaponShops[7].GetComponent<WeaponShop>().isBuying) {

            PlayerPrefs.SetInt(WeaponShops[7].GetComponent<WeaponShop>().weaponName, 1);

        }
        if (WeaponShops[8].GetComponent<WeaponShop>().isBuying) {

            PlayerPrefs.SetInt(WeaponShops[8].GetComponent<WeaponShop>().weaponName, 1);

        }
        if (WeaponShops[9].GetComponent<WeaponShop>().isBuying) {

            PlayerPrefs.SetInt(WeaponShops[9].GetComponent<WeaponShop>().weaponName, 1);

        }
        if (WeaponShops[10].GetComponent<WeaponShop>().isBuying) {

            PlayerPrefs.SetInt(WeaponShops[10].GetComponent<WeaponShop>().weaponName, 1);

        }
        if (WeaponShops[11].GetComponent<WeaponShop>().isBuying) {

            PlayerPrefs.SetInt(WeaponShops[11].GetComponent<WeaponShop>().weaponName, 1);

        }

        // Every check runs, so when several swords are active the highest index wins. The stored
        // value is the index plus one; for example, an active sword on WeaponShops[3] stores 4.
        if (WeaponShops[0].GetComponent<WeaponShop>().sword.gameObject.activeSelf) {

            PlayerPrefs.SetInt("enquipWeapon", 1);

        }
        if (WeaponShops[1].GetComponent<WeaponShop>().sword.gameObject.activeSelf) {

            PlayerPrefs.SetInt("enquipWeapon", 2);

        }
        if (WeaponShops[2].GetComponent<WeaponShop>().sword.gameObject.activeSelf) {

            PlayerPrefs.SetInt("enquipWeapon", 3);

        }
        if (WeaponShops[3].GetComponent<WeaponShop>().sword.gameObject.activeSelf) {

            PlayerPrefs.SetInt("enquipWeapon", 4);

        }
        if (WeaponShops[4].GetComponent<WeaponShop>().sword.gameObject.activeSelf) {

            PlayerPrefs.SetInt("enquipWeapon", 5);

        }
        if (WeaponShops[5].GetComponent<WeaponShop>().sword.gameObject.activeSelf) {

            PlayerPrefs.SetInt("enquipWeapon", 6);

        }
        if (WeaponShops[6].GetComponent<WeaponShop>().sword.gameObject.activeSelf) {

            PlayerPrefs.SetInt("enquipWeapon", 7);

        }
        if (WeaponShops[7].GetComponent<WeaponShop>().sword.gameObject.activeSelf) {

            PlayerPrefs.SetInt("enquipWeapon", 8);

        }
        if (WeaponShops[8].GetComponent<WeaponShop>().sword.gameObject.activeSelf) {

            PlayerPrefs.SetInt("enquipWeapon", 9);

        }
        if (WeaponShops[9].GetComponent<WeaponShop>().sword.gameObject.activeSelf) {

            PlayerPrefs.SetInt("enquipWeapon", 10);

        }
        if (WeaponShops[10].GetComponent<WeaponShop>().sword.gameObject.activeSelf) {

            PlayerPrefs.SetInt("enquipWeapon", 11);

        }
        if (WeaponShops[11].GetComponent<WeaponShop>().sword.gameObject.activeSelf) {

            PlayerPrefs.SetInt("enquipWeapon", 12);

        }

        // Beating the fairy boss in boss rush calls loadBuy on magic shop 7 and sets the
        // "bossRush" stage to 1. This happens before the magic purchase flags below are written.
        if (bossFairy && bossRush) {

            MagicShops[7].GetComponent<MagicShop>().loadBuy();
            PlayerPrefs.SetInt("bossRush", 1);

        }

        // MAGIC

        if (MagicShops[1].GetComponent<MagicShop>().isBuying) {

            // Magic shops 1 to 8 follow the same purchase rule as weapons, keyed by magicName.
            PlayerPrefs.SetInt(MagicShops[1].GetComponent<MagicShop>().magicName, 1);

        }
        if (MagicShops[2].GetComponent<MagicShop>().isBuying)
        {

            PlayerPrefs.SetInt(MagicShops[2].GetComponent<MagicShop>().magicName, 1);

        }
        if (MagicShops[3].GetComponent<MagicShop>().isBuying)
        {

            PlayerPrefs.SetInt(MagicShops[3].GetComponent<MagicShop>().magicName, 1);

        }
        if (MagicShops[4].GetComponent<MagicShop>().isBuying)
        {

            PlayerPrefs.SetInt(MagicShops[4].GetComponent<MagicShop>().magicName, 1);

        }
        if (MagicShops[5].GetComponent<MagicShop>().isBuying)
        {

            PlayerPrefs.SetInt(MagicShops[5].GetComponent<MagicShop>().magicName, 1);

        }
        if (MagicShops[6].GetComponent<MagicShop>().isBuying)
        {

            PlayerPrefs.SetInt(MagicShops[6].GetComponent<MagicShop>().magicName, 1);

        }
        if (MagicShops[7].GetComponent<MagicShop>().isBuying)
        {

            PlayerPrefs.SetInt(MagicShops[7].GetComponent<MagicShop>().magicName, 1);

        }
        if (MagicShops[8].GetComponent<MagicShop>().isBuying)
        {

            PlayerPrefs.SetInt(MagicShops[8].GetComponent<MagicShop>().magicName, 1);

        }

        // The same last-active-wins rule applies here: the magic shop's index plus one becomes
        // "enquipMagic".
        if (MagicShops[0].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf)
        {

            PlayerPrefs.SetInt("enquipMagic", 1);

        }
        if (MagicShops[1].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf)
        {

            PlayerPrefs.SetInt("enquipMagic", 2);

        }
        if (MagicShops[2].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf)
        {

            PlayerPrefs.SetInt("enquipMagic", 3);

        }
        if (MagicShops[3].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf)
        {

            PlayerPrefs.SetInt("enquipMagic", 4);

        }
        if (MagicShops[4].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf)
        {

            PlayerPrefs.SetInt("enquipMagic", 5);

        }
        if (MagicShops[5].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf)
        {

            PlayerPrefs.SetInt("enquipMagic", 6);

        }
        if (MagicShops[6].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf)
        {

            PlayerPrefs.SetInt("enquipMagic", 7);

        }
        if (MagicShops[7].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf)
        {

            PlayerPrefs.SetInt("enquipMagic", 8);

        }
        if (MagicShops[8].GetComponent<MagicShop>().isEnquip.gameObject.activeSelf)
        {

            PlayerPrefs.SetInt("enquipMagic", 9);

        }

        // Beating the sword boss in boss rush unlocks weapon shop 11's weapon, swaps the normal
        // panel for swordLvlComp, and sets the stage to 2.
        if (bossSword && bossRush)
        {

            PlayerPrefs.SetInt(WeaponShops[11].GetComponent<WeaponShop>().weaponName, 1);

            levelCompleteImage.gameObject.SetActive(false);
            swordLvlComp.gameObject.SetActive(true);

            PlayerPrefs.SetInt("bossRush", 2);

        }

        // At stored stage 3 in boss rush, no completion panel is shown and the controls come back
        // on.
        if (PlayerPrefs.GetInt("bossRush") == 3 && bossRush) {

            levelCompleteImage.gameObject.SetActive(false);
            control.gameObject.SetActive(true);

        }

        // timeMode is optional; when it is assigned, its timer is stopped.
        if (timeMode != null) {

            timeMode.GetComponent<TimerOn>().timerOn = false;

        }

        // Writes all the keys set above to disk in one call.
        PlayerPrefs.Save();

	}

	/// <summary>
	/// Time.timeScale is global and survives scene loads. Each loader therefore resets it to 1,
	/// since pausing or a failed run leaves it at 0.
	/// </summary>
	public void again(int lvl){

        Time.timeScale = 1;

		SceneManager.LoadScene (lvl);

	}

    public void youtube() {

        Application.OpenURL("https://www.youtube.com/playlist?playnext=1&list=EXAMPLE_PLAYLIST_ID");

    }

	public void exit(){

        Time.timeScale = 1;

		SceneManager.LoadScene (0);

	}

	public void Next(int lvl){

        Time.timeScale = 1;

		SceneManager.LoadScene (lvl);

	}

	public void quit(){

		Application.Quit();
 
	}

	public void pause(){

		Time.timeScale = 0;

	}

	/// <summary>
	/// Cart levels resume at 0.7, the slowed speed cartController sets in Start; every other level
	/// resumes at 1.
	/// </summary>
	public void Continue(){

        if (!isCart)
        {

            Time.timeScale = 1;

        }
        if (isCart)
        {

            Time.timeScale = 0.7f;

        }

	}

    public void skipAdv() {

        if (Advertisement.IsReady("rewardedVideo"))
        {

            // Time is resumed before the ad is shown.
            Time.timeScale = 1;

            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);

        }
        else {

            skipAdFailed.gameObject.SetActive(true);

        }

    }

    void HandleShowResult (ShowResult result)
    {
        switch (result)
        {
            // A finished ad counts as completing the level, and time is then frozen behind the
            // completion panel. A skipped ad changes nothing; a failed one shows skipAdFailed.
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                lvlComplete();
                Time.timeScale = 0;
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                skipAdFailed.gameObject.SetActive(true);
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
