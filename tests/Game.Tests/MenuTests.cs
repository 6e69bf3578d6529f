/*
 * Tests the menus and end-of-level flow: the level-complete screen with its rewards and saves,
 * boss-rush stages, the ending sequence, scene buttons and skipping a level through an ad. It also
 * covers the level map, options, the prologue, the rating prompt and the weapon and magic shops.
 * The constructor gives the reward images disabled Buttons and hides the result panels, so each
 * test can see them switched on. Saved progress is read back through PlayerPrefs keys, and one
 * test points PlayerPrefs at a temporary file so that a reset shows which values were stored.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    LevelComplete lc => l.levelComp.GetComponent<LevelComplete>();

    public MenuTests()
    {
        // Each reward image gets a Button, switched off, so its interactable state shows whether
        // the reward was earned.
        foreach (var image in new[] { lc.BoxesComp, lc.treasureComp }) { image.gameObject.AddComponent<Button>().interactable = false; }
        foreach (var image in new[] { lc.levelCompleteImage, lc.skipAdFailed, lc.swordLvlComp }) image.gameObject.SetActive(false);
    }

    [Fact]
    public void P1_LevelCompleteRewardsAndSavesTheRun()
    {
        var (weapons, magic) = Shops();
        // Weapon shop index 2 and magic index 3 are owned, and the magic one is equipped; the
        // saves below use index + 1, as weapon_3 and enquipMagic 4.
        weapons[2].isBuying = true;
        magic[3].isBuying = true;
        magic[3].isEnquip.gameObject.SetActive(true);
        // All 2 of 2 boxes and the treasure are collected, worth 10 and 25 gold.
        lc.boxes = 2; lc.MaxBoxes = 2; lc.rewardForAllBoxes = 10; lc.rewardForTreasure = 25; lc.treasure = true;
        lc.timeMode = new GameObject("Clock");
        Parts(Add<TimerOn>(lc.timeMode));
        lc.timeMode.GetComponent<TimerOn>().timerOn = true;
        var file = Path.GetTempFileName();
        // The temporary file is set as PLAYERPREFS_FILE for this test only; finally clears the
        // variable and deletes the file even if an assertion fails.
        System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
        try
        {
            Host.Frame(1 / 60f);
            Assert.Equal("2/2", lc.BoxesCounter.text);
            weapons[0].enquip();
            l.stats.gold = 5;
            Enter(l.levelComp, l.hero);
            // A second entry does not pay again: 5 + 10 + 25 = 40 gold, and the screen shows +35.
            Enter(l.levelComp, l.hero);
            Assert.True(lc.levelCompleteImage.gameObject.activeSelf && !lc.control.gameObject.activeSelf);
            Assert.True(lc.BoxesComp.GetComponent<Button>().interactable && lc.treasureComp.GetComponent<Button>().interactable);
            Assert.Equal(40, l.stats.gold);
            Assert.Equal("Gold: +35", lc.goldForLevel.text);
            // Finishing also stops the time-mode clock.
            Assert.False(lc.timeMode.GetComponent<TimerOn>().timerOn);
            // The values asserted after the reset are those written during the completion above.
            Host.Reset();
            Assert.Equal((1, 1, 1, 40, 1, 1), (PlayerPrefs.GetInt("level_1"), PlayerPrefs.GetInt("level_1_boxes"), PlayerPrefs.GetInt("level_1_treasure"), PlayerPrefs.GetInt("gold"), PlayerPrefs.GetInt("heroLevel"), PlayerPrefs.GetInt("enquipWeapon")));
            Assert.Equal((1, 4, 0), (PlayerPrefs.GetInt("weapon_3"), PlayerPrefs.GetInt("enquipMagic"), PlayerPrefs.GetInt("weapon_2")));
            Assert.Equal((100f, 50f, 11f), (PlayerPrefs.GetFloat("MaxHealth"), PlayerPrefs.GetFloat("manaUpg"), PlayerPrefs.GetFloat("damageUpg")));
        }
        finally
        {
            System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", null);
            File.Delete(file);
        }
    }

    [Fact]
    public void P1_BossRushStagesMoveOnAtLevelComplete()
    {
        var (weapons, magic) = Shops();
        lc.bossRush = true; lc.bossFairy = true;
        // The fairy boss stage moves bossRush to 1 and grants the magic at shop index 7.
        lc.lvlComplete();
        Assert.Equal(1, PlayerPrefs.GetInt("bossRush"));
        Assert.True(magic[7].isBuying);
        lc.bossFairy = false; lc.bossSword = true;
        // The sword boss stage moves it to 2, saves weapon_12 and shows the sword screen in place
        // of the normal one.
        lc.lvlComplete();
        Assert.Equal((2, 1), (PlayerPrefs.GetInt("bossRush"), PlayerPrefs.GetInt("weapon_12")));
        Assert.True(lc.swordLvlComp.gameObject.activeSelf && !lc.levelCompleteImage.gameObject.activeSelf);
        lc.bossSword = false;
        PlayerPrefs.SetInt("bossRush", 3);
        // With bossRush at 3 and no boss flag set, completion only brings back the controls.
        lc.lvlComplete();
        Assert.True(lc.control.gameObject.activeSelf && !lc.levelCompleteImage.gameObject.activeSelf);
    }

    [Fact]
    public void P2_TheLastExitPlaysTheEndingOnce()
    {
        Shops();
        // level_25 is the level whose exit plays the ending.
        lc.levelNumber = "level_25";
        hc.CamFollow = true;
        var end = Add<ending>(l.cam);
        end.enabled = false;
        Parts(end);
        end.camPosition.position = new Vector3(50, 5, -45);
        foreach (var image in new[] { end.startEnding, end.dialog, end.titles }) image.gameObject.SetActive(false);
        Host.Frame(1 / 60f);
        // On the first completion the ending takes over: it is enabled, camera following is
        // switched off, the controls are hidden and no level-complete screen appears.
        Enter(l.levelComp, l.hero);
        Assert.True(end.enabled && !hc.CamFollow && !lc.control.gameObject.activeSelf);
        Assert.False(lc.levelCompleteImage.gameObject.activeSelf);
        Host.Frame(1 / 60f);
        Assert.True(end.startEnding.gameObject.activeSelf);
        // By 2.1 s the camera has reached the ending's camera point, and the dialog appears
        // between 2.1 s and 5.6 s.
        Play(2.1f);
        Assert.Equal(end.camPosition.position.ToString(), l.cam.transform.position.ToString());
        Assert.False(end.dialog.gameObject.activeSelf);
        Play(3.5f);
        Assert.True(end.dialog.gameObject.activeSelf && !end.titles.gameObject.activeSelf);
        var titles = Add<ending_2>(new GameObject("Titles"));
        titles.component = l.cam; titles.endEnding = true;
        Host.Frame(1 / 60f);
        // ending_2 with endEnding shows the titles after two frames; with endTitles it saves
        // ending and level_25 in one frame.
        Host.Frame(1 / 60f);
        Assert.True(end.titles.gameObject.activeSelf);
        var last = Add<ending_2>(new GameObject("LastTitles"));
        last.component = l.levelComp; last.endTitles = true;
        Host.Frame(1 / 60f);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("ending"), PlayerPrefs.GetInt("level_25")));
        lc.levelCompleteImage.gameObject.SetActive(false);
        // Once ending is saved, a fresh exit for level_25 shows the normal level-complete screen,
        // so the ending plays only once.
        var again = Add<LevelComplete>(new GameObject("Exit"));
        Level.Hud(again);
        again.hero = l.hero; again.levelNumber = "level_25"; again.MaxBoxes = 1; again.WeaponShops = lc.WeaponShops; again.MagicShops = lc.MagicShops;
        again.levelCompleteImage.gameObject.SetActive(false);
        Enter(again.gameObject, l.hero);
        Assert.True(again.levelCompleteImage.gameObject.activeSelf);
    }

    [Fact]
    public void P3_LevelButtonsLoadScenesAndPauseTime()
    {
        Time.timeScale = 0;
        // Each scene button loads its scene and resets the time scale from 0 to 1; exit loads
        // scene 0.
        lc.again(3);
        Assert.Equal((3, 1f), (Host.loadedScene, Time.timeScale));
        Time.timeScale = 0;
        lc.Next(4);
        Assert.Equal((4, 1f), (Host.loadedScene, Time.timeScale));
        Time.timeScale = 0;
        lc.exit();
        Assert.Equal((0, 1f), (Host.loadedScene, Time.timeScale));
        lc.pause();
        Assert.Equal(0, Time.timeScale);
        lc.Continue();
        Assert.Equal(1, Time.timeScale);
        // On a cart level Continue restores 0.7 instead of 1, which matches the cart's slowed
        // time.
        lc.isCart = true;
        lc.pause();
        lc.Continue();
        Assert.Equal(0.7f, Time.timeScale);
        // youtube opens an address and quit asks the application to exit; the asserts read both
        // from Host.
        lc.youtube();
        Assert.StartsWith("https://www.youtube.com/", Host.openedURL);
        lc.quit();
        Assert.True(Host.quitAsked);
    }

    [Fact]
    public void P4_SkippingALevelNeedsAFinishedAd()
    {
        Shops();
        // With no ad ready, the failure panel shows.
        lc.skipAdv();
        Assert.True(lc.skipAdFailed.gameObject.activeSelf);
        lc.skipAdFailed.gameObject.SetActive(false);
        Advertisement.ReadyForTest(ShowResult.Skipped);
        // A skipped ad shows neither panel and a failed one shows the failure panel; only a
        // finished ad completes the level, freezes time and saves level_1.
        lc.skipAdv();
        Assert.False(lc.levelCompleteImage.gameObject.activeSelf || lc.skipAdFailed.gameObject.activeSelf);
        Advertisement.ReadyForTest(ShowResult.Failed);
        lc.skipAdv();
        Assert.True(lc.skipAdFailed.gameObject.activeSelf);
        lc.skipAdFailed.gameObject.SetActive(false);
        Advertisement.ReadyForTest(ShowResult.Finished);
        lc.skipAdv();
        Assert.True(lc.levelCompleteImage.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("level_1"));
    }

    [Fact]
    public void P5_LevelMapOpensDoneLevelsAndTheirRewards()
    {
        // Builds a map entry whose three reward images carry disabled Buttons and whose NextLevel
        // button starts off.
        LevelInMenu Entry(string level)
        {
            var e = Add<LevelInMenu>(new GameObject(level));
            e.levelNumber = level;
            Level.Hud(e);
            foreach (var image in new[] { e.complete, e.boxes, e.treasure }) image.gameObject.AddComponent<Button>().interactable = false;
            e.NextLevel.interactable = false;
            return e;
        }
        PlayerPrefs.SetInt("level_2", 1);
        PlayerPrefs.SetInt("level_2_boxes", 1);
        var done = Entry("level_2");
        var open = Entry("level_3");
        // level_2 is saved as done with boxes but no treasure, so its complete, next and boxes
        // buttons open while treasure stays off; level_3 has no save and stays closed.
        Host.Frame(1 / 60f);
        Assert.True(done.complete.GetComponent<Button>().interactable && done.NextLevel.interactable && done.boxes.GetComponent<Button>().interactable);
        Assert.False(done.treasure.GetComponent<Button>().interactable || open.complete.GetComponent<Button>().interactable || open.NextLevel.interactable);
        // Choosing level 5 on the map loads scene 5.
        Add<LevelChose>(new GameObject("Map")).level(5);
        Assert.Equal(5, Host.loadedScene);
    }

    option Options()
    {
        var o = Add<option>(new GameObject("Options"));
        Level.Hud(o);
        return o;
    }

    [Fact]
    public void P6_OptionsCountTreasuresAndRestoreSettings()
    {
        // Treasure keys for levels 1 to 13 are saved; the counters read 11 of 20 for boss rush and
        // 11 of 10 for time mode, so only the time-mode button opens.
        foreach (var level in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 }) PlayerPrefs.SetInt("level_" + level + "_treasure", 1);
        PlayerPrefs.SetInt("difLvl", 3);
        PlayerPrefs.SetInt("gameSound", 0);
        var o = Options();
        o.TimeModeButton.interactable = o.bussRushButton.interactable = false;
        o.diffLevel.gameObject.SetActive(false);
        // difLvl 3 shows Hard as chosen with the other two off, and the difficulty chooser stays
        // hidden. gameSound 0 shows the sound-off button, and music is saved as 1.
        Host.Frame(1 / 60f);
        Assert.Equal(("11/20", "11/10"), (o.needTreasureForBossRush.text, o.needTreasureForTimeMode.text));
        Assert.True(o.TimeModeButton.interactable && !o.needTreasureForTimeMode.gameObject.activeSelf);
        Assert.False(o.bussRushButton.interactable || !o.needTreasureForBossRush.gameObject.activeSelf);
        Assert.True(o.HardOn.gameObject.activeSelf && o.EasyOff.gameObject.activeSelf && o.NormalOff.gameObject.activeSelf);
        Assert.False(o.HardOff.gameObject.activeSelf || o.EasyOn.gameObject.activeSelf || o.diffLevel.gameObject.activeSelf);
        Assert.True(o.GameSoundOff.gameObject.activeSelf && !o.GameSoundOn.gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        // easy saves difLvl 1, gameSound switches 0 to 1 and musicOff saves 0.
        o.easy();
        o.gameSound();
        o.musicOff();
        Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("difLvl"), PlayerPrefs.GetInt("gameSound"), PlayerPrefs.GetInt("music")));
        // NewGame deletes the saved progress and settings and loads scene 0.
        o.NewGame();
        Assert.False(PlayerPrefs.HasKey("difLvl") || PlayerPrefs.HasKey("level_1_treasure"));
        Assert.Equal(0, Host.loadedScene);
        o.Quit();
        Assert.True(Host.quitAsked);
    }

    [Fact]
    public void P6_FirstRunOpensTheChooserAndTheAdCooldownIs100Seconds()
    {
        // With no saves at all the difficulty chooser opens. Treasure keys for 24 levels fill the
        // boss-rush counter at 20/20 and open its button, and sound and music start at 1.
        PlayerPrefs.DeleteAll();
        for (int level = 1; level <= 24; level++) PlayerPrefs.SetInt("level_" + level + "_treasure", 1);
        PlayerPrefs.SetFloat("adtimer", 99.9f);
        var o = Options();
        o.diffLevel.gameObject.SetActive(false);
        o.bussRushButton.interactable = false;
        Host.Frame(1 / 60f);
        Assert.True(o.diffLevel.gameObject.activeSelf && o.bussRushButton.interactable);
        Assert.Equal("20/20", o.needTreasureForBossRush.text);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("gameSound"), PlayerPrefs.GetInt("music")));
        // adtimer starts at 99.9, so 0.2 s later it has passed the cooldown and adrdy is saved as
        // 1.
        Play(0.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("adrdy"));
    }

    [Fact]
    public void P7_PrologueOnlyTheFirstTime()
    {
        var p = Add<prologue>(new GameObject("Menu"));
        Parts(p);
        foreach (var image in new[] { p.levelMap, p.start, p.end, p.dialog }) image.gameObject.SetActive(false);
        // The first adventure shows the start screen instead of the map. By 4.1 s the background
        // is up without the type chooser or the dialog, and the dialog follows by 5.6 s.
        p.adventure();
        Assert.True(p.start.gameObject.activeSelf && !p.levelMap.gameObject.activeSelf);
        Play(4.1f);
        Assert.True(p.prologBackground.activeSelf && !p.choceType.gameObject.activeSelf && !p.dialog.gameObject.activeSelf);
        Play(1.5f);
        Assert.True(p.dialog.gameObject.activeSelf);
        // After endDialog the map appears between 0.7 and 0.8 s, and the prologue disables itself
        // and hides its background.
        p.endDialog();
        Play(0.7f);
        Assert.False(p.levelMap.gameObject.activeSelf);
        Play(0.1f);
        Assert.True(p.levelMap.gameObject.activeSelf && !p.enabled && !p.prologBackground.activeSelf);
        p.levelMap.gameObject.SetActive(false);
        p.start.gameObject.SetActive(false);
        // A second adventure goes straight to the map without the start screen.
        p.adventure();
        Assert.True(p.levelMap.gameObject.activeSelf && !p.start.gameObject.activeSelf);
    }

    [Fact]
    public void P8_RatingPromptOncePerLevelUntilTheStoreIsOpened()
    {
        // Builds a rating prompt for the given level with its panel hidden.
        Valuation Prompt(string level)
        {
            var v = Add<Valuation>(Level.Body("Rate" + level, "Untagged"));
            v.level = level;
            v.valuat = new GameObject("RatePanel").AddComponent<Image>();
            v.valuat.gameObject.SetActive(false);
            return v;
        }
        var first = Prompt("1");
        // Ground contact does not prompt; the hero does, which shows the panel and freezes time.
        Enter(first.gameObject, l.ground);
        Assert.Equal(1, Time.timeScale);
        Enter(first.gameObject, l.hero);
        Assert.True(first.valuat.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // After later, the same level does not prompt again.
        first.later();
        var again = Prompt("1");
        Enter(again.gameObject, l.hero);
        Assert.False(again.valuat.gameObject.activeSelf);
        var second = Prompt("2");
        Enter(second.gameObject, l.hero);
        // Opening the store saves valuation and valu2 as 1, after which even a new level no longer
        // prompts.
        second.googlePlayLink();
        Assert.Contains("play.google.com", Host.openedURL);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("valuation"), PlayerPrefs.GetInt("valu2")));
        var third = Prompt("3");
        Enter(third.gameObject, l.hero);
        Assert.False(third.valuat.gameObject.activeSelf);
    }

    [Fact]
    public void P9_WeaponShopBuysAndSwapsTheEquippedBonus()
    {
        PlayerPrefs.SetInt("weapon_3", 1);
        // weapon_3 saved as owned and equipped maps to shop index 2.
        PlayerPrefs.SetInt("enquipWeapon", 3);
        var (weapons, _) = Shops();
        Host.Frame(1 / 60f);
        var (owned, wanted) = (weapons[2], weapons[4]);
        // The owned weapon loads as bought and equipped: buy panel hidden, bought sprite, its
        // sword active, damage 13 and the hero's sword set to it.
        Assert.True(owned.isBuying && !owned.WeaponByuing.gameObject.activeSelf && owned.buyingButton.sprite.name == "bought");
        Assert.True(owned.sword.activeSelf && owned.isEnquip.gameObject.activeSelf);
        Assert.Equal(13, l.stats.damage);
        Assert.Equal(owned.sword, hc.sword);
        l.stats.gold = 40;
        // 40 gold is not enough for index 4 and shows the not-enough panel; 60 is enough and shows
        // the confirmation instead.
        wanted.trybuy();
        Assert.True(wanted.enoughGold.gameObject.activeSelf);
        wanted.enoughGold.gameObject.SetActive(false);
        l.stats.gold = 60;
        wanted.ConfirmBuy.gameObject.SetActive(false);
        wanted.trybuy();
        Assert.True(wanted.ConfirmBuy.gameObject.activeSelf && !wanted.enoughGold.gameObject.activeSelf);
        // Buying costs 50: 60 − 50 = 10.
        wanted.buy();
        Assert.True(wanted.isBuying);
        Assert.Equal(10, l.stats.gold);
        wanted.enquip();
        // Equipping twice still moves damage only from 13 to 15, swaps the swords and shows the
        // sword5 icon.
        wanted.enquip();
        Assert.Equal(15, l.stats.damage);
        Assert.False(owned.sword.activeSelf || owned.isEnquip.gameObject.activeSelf);
        Assert.Equal(wanted.sword, hc.sword);
        Assert.Equal("sword5", wanted.swordIconInEnquip.sprite.name);
    }

    [Fact]
    public void P10_MagicShopEquipsOneSpellAndStopsRunningOnes()
    {
        PlayerPrefs.SetInt("magic_2", 1);
        PlayerPrefs.SetInt("enquipMagic", 2);
        var (_, magic) = Shops();
        Host.Frame(1 / 60f);
        // magic_2 owned and equipped maps to shop index 1, which shows its equip mark, cast button
        // and spell2 icon.
        var (owned, wanted) = (magic[1], magic[4]);
        Assert.True(owned.isBuying && owned.isEnquip.gameObject.activeSelf && owned.magicButton.gameObject.activeSelf);
        Assert.Equal("spell2", owned.magicIconInEnquip.sprite.name);
        l.stats.gold = 10;
        // 10 gold is too little for index 4, and buying with 30 costs 20.
        wanted.trybuy();
        Assert.True(wanted.enoughGold.gameObject.activeSelf);
        l.stats.gold = 30;
        wanted.buy();
        Assert.Equal(10, l.stats.gold);
        l.magic.flameManaCostPerSec = 1;
        // Equipping another spell stops a running flame, and the equip mark and cast button move
        // to the new spell.
        l.magic.UseFlame();
        wanted.enquip();
        Assert.False(l.magic.flame || l.magic.flameObject.activeSelf);
        Assert.False(owned.isEnquip.gameObject.activeSelf || owned.magicButton.gameObject.activeSelf);
        Assert.True(wanted.isEnquip.gameObject.activeSelf && wanted.magicButton.gameObject.activeSelf);
    }
}
