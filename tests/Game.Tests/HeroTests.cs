/*
 * Scene tests for the hero: running and camera follow, jumping, sneaking and sliding, sword hits
 * on enemies and level objects, taking damage, death, escaping stuns, ad timing, and loading,
 * showing and upgrading saved stats. Keys go through Host.Press, Release and Tap, contacts through
 * Enter, Stay, Exit and Level.Contact, and time through OnGround or Play. PlayerPrefs values are
 * set before the first frame so they are in place when stats load. The expected numbers follow
 * from a run speed of 10, jump velocity 20, sword damage 10 and starting health 100.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class HeroTests : SceneTest
{
    /// <summary>
    /// Shortcuts that re-read the hero's components and x position on each access.
    /// </summary>
    Animator anim => l.hero.GetComponent<Animator>();
    Rigidbody2D rb => l.hero.GetComponent<Rigidbody2D>();
    float x => l.hero.transform.position.x;

    /// <summary>Plays frames with the hero standing on the ground.</summary>
    void OnGround(float seconds)
    {
        // Frames are counted as seconds × 60 rounded, so 0.5 gives 30 frames and 1/60 gives one;
        // Ground is called before each frame so the hero counts as grounded throughout.
        for (int i = 0; i < System.Math.Round(seconds * 60); i++) { Ground(); Host.Frame(1 / 60f); }
    }

    [Fact]
    public void H1_RunMovesTheHeroAtSpeedTurnsHimAndTheCameraFollows()
    {
        hc.CamFollow = true;
        // Holding D for 1 s moves the hero to x = 10, running, with the camera at (10, 0, -45).
        Host.Press(KeyCode.D);
        OnGround(1);
        Assert.Equal(10, x, 1);
        Assert.True(anim.GetBool("Run"));
        Assert.Equal(new Vector3(10, 0, -45).ToString(), l.cam.transform.position.ToString());
        // With D still down, pressing A does not turn him: he reaches 15 after another 0.5 s.
        Host.Press(KeyCode.A);
        OnGround(0.5f);
        Assert.Equal(15, x, 1);
        Host.Release(KeyCode.D); Host.Release(KeyCode.A);
        OnGround(1 / 60f);
        float stopped = x;
        OnGround(0.5f);
        Assert.Equal(stopped, x);
        // Half a second of A moves him 4 to 5 units left and flips him so right.x is -1.
        Host.Press(KeyCode.A);
        OnGround(0.5f);
        Assert.InRange(x, stopped - 5, stopped - 4);
        Assert.Equal(-1, l.hero.transform.right.x, 3);
    }

    [Fact]
    public void H1_NearALevelEndTheCameraFollowsOnlyUpAndDown()
    {
        hc.CamFollow = true;
        // At x = -80 the camera keeps x = 0 and follows only the height of 3.
        l.hero.transform.position = new Vector3(-80, 3, 0);
        OnGround(0.1f);
        Assert.Equal(new Vector3(0, 3, -45).ToString(), l.cam.transform.position.ToString());
    }

    [Fact]
    public void H2_JumpOnGroundThenOneMoreInTheAir()
    {
        OnGround(0.1f);
        Assert.True(hc.OnGround);
        // Two frames of W start a jump: one jump clip and an upward velocity of exactly 20.
        Host.Press(KeyCode.W);
        OnGround(2 / 60f);
        Assert.True(anim.GetBool("Jumping"));
        Assert.Single(Clips, "jump");
        Assert.Equal(20, rb.velocity.y);
        rb.velocity = new Vector2(0, 0);
        Host.Release(KeyCode.W);
        Host.Frame(1 / 60f);
        rb.velocity = new Vector2(0, 0);
        Host.Frame(1 / 60f);
        Assert.Equal(0, rb.velocity.y);

        // Leaving the ground still allows one jump in the air; a further tap adds no jump clip.
        Level.Contact(l.groundCheck, "OnCollisionExit2D", l.ground);
        Assert.False(hc.OnGround);
        int jumps = Clips.Count(c => c == "jump");
        Tap(KeyCode.W);
        Host.Frame(1 / 60f);
        Assert.Equal(jumps + 1, Clips.Count(c => c == "jump"));
        Assert.Equal(20, rb.velocity.y);
        Tap(KeyCode.W);
        Assert.Equal(jumps + 1, Clips.Count(c => c == "jump"));
    }

    [Fact]
    public void H2_BoxGroundCountsAsGroundAndAsBox()
    {
        // Tag BoxGround sets both ground flags, and leaving clears both.
        var box = Level.Body("BoxTop", "BoxGround");
        Level.Contact(l.groundCheck, "OnCollisionStay2D", box);
        Assert.True(hc.OnGround && hc.OnBoxGround);
        Level.Contact(l.groundCheck, "OnCollisionExit2D", box);
        Assert.False(hc.OnGround || hc.OnBoxGround);
    }

    [Fact]
    public void H2_JumpVelocityIsHeldOnlyForTheAccelerationTime()
    {
        // Holding W for 0.5 s outlasts the jump acceleration time, so zeroed velocity stays zero.
        Host.Press(KeyCode.W);
        OnGround(0.5f);
        rb.velocity = new Vector2(0, 0);
        OnGround(0.1f);
        Assert.Equal(0, rb.velocity.y);
    }

    [Fact]
    public void H3_SneakStopsRunningAndJumpWhileSneakingSlides()
    {
        // Sneaking with D held keeps the hero at x = 0.
        Host.Press(KeyCode.S); Host.Press(KeyCode.D);
        OnGround(0.5f);
        Assert.True(hc.sneak && anim.GetBool("Sneak"));
        Assert.Equal(0, x);
        // Jumping while sneaking starts a slide with its clip, pushing right; by 0.55 s the slide
        // is over.
        Tap(KeyCode.W);
        Assert.True(hc.slide);
        Assert.Contains("slide", Clips);
        OnGround(0.2f);
        Assert.True(rb.velocity.x > 0 && anim.GetBool("Slide"));
        OnGround(0.35f);
        Assert.False(hc.slide);
        Host.Release(KeyCode.S);
        OnGround(1 / 60f);
        Assert.False(hc.sneak);
    }

    [Fact]
    public void H3_ASlideFacingLeftPushesLeftAndAWallEndsIt()
    {
        Host.Press(KeyCode.A);
        OnGround(0.1f);
        Host.Release(KeyCode.A);
        Host.Press(KeyCode.S);
        OnGround(0.1f);
        Tap(KeyCode.W);
        OnGround(0.1f);
        Assert.True(rb.velocity.x < 0);
        // Touching a Wall-tagged body ends a slide within one frame.
        Level.Contact(l.hero, "OnCollisionStay2D", Level.Body("Wall", "Wall"));
        OnGround(1 / 60f);
        Assert.False(hc.slide);
    }

    [Fact]
    public void H3_SneakZoneForcesSneakingInsideAndClearsItOnExit()
    {
        var zone = Level.Body("Zone", "Untagged");
        Add<SneakZone>(zone).Hero = l.hero;
        // Inside the zone the hero sneaks; Exit clears both flags without needing a frame.
        Stay(zone, l.hero);
        OnGround(0.1f);
        Assert.True(hc.sneakZone && hc.sneak);
        Exit(zone, l.hero);
        Assert.False(hc.sneakZone || hc.sneak);
    }

    [Fact]
    public void H4_SwordSwingHitsAnEnemyOncePerSwing()
    {
        var enemy = l.Enemy("Enemy", 30, 5, 2);
        Host.Frame(1 / 60f);
        // One hit per swing: two contacts take 10 health once, and the floating text reads -10.
        Tap(KeyCode.E);
        Assert.True(hc.attack);
        Enter(l.sword, enemy);
        Enter(l.sword, enemy);
        Assert.Equal(20, enemy.GetComponent<EnemyStats>().Health);
        Assert.Equal("-10", Host.Objects.Last(g => g.name == "EnemyDamageText").GetComponent<Text>().text);
        Host.Frame(1 / 60f);
        Host.Frame(1 / 60f);
        Assert.True(anim.GetFloat("Attack") > 0);
        // After 0.5 s the swing ends, the clips are hit then attack, and the enemy's damage flag
        // is reset.
        Play(0.5f);
        Assert.False(hc.attack);
        Assert.Equal(new[] { "hit", "attack" }, Clips);
        Assert.False(enemy.GetComponent<enemyDamageTaken>().damageTaken);
        // Outside a swing the sword does nothing; a new tap allows the next 10 point hit.
        Enter(l.sword, enemy);
        Assert.Equal(20, enemy.GetComponent<EnemyStats>().Health);
        Tap(KeyCode.E);
        Enter(l.sword, enemy);
        Assert.Equal(10, enemy.GetComponent<EnemyStats>().Health);
    }

    [Fact]
    public void H4_SwordBreaksBoxesMissilesWallsAndPullsLevers()
    {
        // One swing adds a box to the level count, breaks the missile once, cracks the wall and
        // activates a lever.
        var box = Box(1);
        var missile = Missile(EnemyMissle.MissleType.Damage, 1);
        var wall = Level.Body("CrackedWall", "DestroingWall");
        var w = Add<DestroyWall>(wall);
        w.cam = l.cam; w.destroy_1 = new GameObject("Crack"); w.destroy_1.SetActive(false);
        w.destroyedEffects = Host.Template("Rubble"); w.destrSpawn_1 = Level.Point("R1", 0); w.destrSpawn_2 = Level.Point("R2", 1);
        var gate = new GameObject("Gate");
        Add<Levers>(gate).maxLevers = 2;
        var levers = new[] { Level.Body("Lever1", "Lever"), Level.Body("Lever2", "Lever") };
        foreach (var lever in levers)
        {
            lever.AddComponent<Animator>();
            var lv = Add<Levers>(lever);
            lv.hero = l.hero; lv.gate = gate; lv.leverActive = new AudioClip("lever");
        }
        Host.Frame(1 / 60f);
        Tap(KeyCode.E);
        foreach (var target in new[] { box, missile, wall, levers[0] }) Enter(l.sword, target);
        // Hitting the same lever twice leaves currentLevers at 1.
        Enter(l.sword, levers[0]);
        Host.Frame(1 / 60f);
        Assert.Equal(1, l.levelComp.GetComponent<LevelComplete>().boxes);
        Assert.True(missile == null);
        Assert.Equal(1, Count("MissleBreak"));
        Assert.True(w.destroy_1.activeSelf && wall != null);
        Assert.Equal(1, gate.GetComponent<Levers>().currentLevers);
        Assert.True(levers[0].GetComponent<Animator>().GetBool("Active"));
        Assert.True(gate != null);
        // The second hit destroys the wall with two Rubble effects, and the second lever reaches
        // maxLevers 2, destroying the gate.
        Enter(l.sword, wall);
        Enter(l.sword, levers[1]);
        Host.Frame(1 / 60f);
        Assert.True(wall == null && gate == null);
        Assert.Equal(2, Count("Rubble"));
    }

    [Fact]
    public void H4_TheSwordHitsNothingOutsideASwing()
    {
        var enemy = l.Enemy("Enemy", 30, 5, 2);
        Host.Frame(1 / 60f);
        Enter(l.sword, enemy);
        Assert.Equal(30, enemy.GetComponent<EnemyStats>().Health);
    }

    [Fact]
    public void H5_EnemyContactHurtsKnocksBackThenCoolsDown()
    {
        // Touching a 15 damage enemy drops health to 85, shows -15, plays hurt and pushes the hero
        // left, away from it.
        var enemy = l.Enemy("Enemy", 30, 15, 2);
        Host.Frame(1 / 60f);
        Stay(l.hero, enemy);
        Assert.Equal(85, l.stats.health);
        Assert.Equal("-15", Host.Objects.Last(g => g.name == "DamageText").GetComponent<Text>().text);
        Assert.Contains("hurt", Clips);
        Host.Frame(1 / 60f);
        Assert.True(rb.velocity.x < 0);
        // For 0.5 s further contact does nothing; then DamageTaken ends but a cooldown still
        // blocks damage, and 1.2 s later the next touch costs 15 again.
        Stay(l.hero, enemy);
        Play(0.5f);
        Assert.False(hc.DamageTaken);
        Assert.True(hc.DamageTakenCooldown);
        Stay(l.hero, enemy);
        Assert.Equal(85, l.stats.health);
        Play(1.2f);
        Assert.False(hc.DamageTakenCooldown);
        Stay(l.hero, enemy);
        Assert.Equal(70, l.stats.health);
    }

    [Fact]
    public void H5_SpikesPartsOnePunchAndTheShield()
    {
        Host.Frame(1 / 60f);
        var spikes = Level.Body("Spikes", "Spikes");
        Add<ObjectDamage>(spikes).Damage = 7;
        // Spikes hurt through collision by their Damage of 7.
        Level.Contact(l.hero, "OnCollisionStay2D", spikes);
        Assert.Equal(93, l.stats.health);

        hc.DamageTaken = false;
        var enemy = l.Enemy("Enemy", 30, 15, 2);
        // An EnemyPart passes on its enemy's 15 damage and records that enemy as the source.
        var part = Level.Body("Tail", "EnemyPart");
        Add<EnemyParts>(part).enemy = enemy;
        Stay(l.hero, part);
        Assert.Equal(78, l.stats.health);
        Assert.Equal(enemy, hc.enemyDT);

        hc.DamageTaken = false;
        // A dead enemy does no contact damage.
        enemy.GetComponent<EnemyStats>().Health = 0;
        Stay(l.hero, enemy);
        Assert.Equal(78, l.stats.health);

        // The shield absorbs one hit in full, then switches off, hides its object and spawns one
        // ShieldBreak.
        l.magic.MagicShieldObject = new GameObject("Shield");
        l.magic.MagicShieldDestroy = Host.Template("ShieldBreak");
        l.magic.UseMagicShield();
        enemy.GetComponent<EnemyStats>().Health = 30;
        Stay(l.hero, enemy);
        Assert.Equal(78, l.stats.health);
        Assert.False(l.magic.MagicShield || l.magic.MagicShieldObject.activeSelf);
        Assert.Equal(1, Count("ShieldBreak"));

        // OnePunch takes all remaining health.
        enemy.GetComponent<EnemyStats>().OnePunch = true;
        Stay(l.hero, enemy);
        Assert.Equal(0, l.stats.health);
    }

    [Fact]
    public void H6_DeathSavesTheLossShowsTheFailureAndStopsTime()
    {
        // Both failure images are hidden first so the test sees which one death turns on.
        hc.levelFailed.gameObject.SetActive(false);
        hc.levelFailedSkip.gameObject.SetActive(false);
        Host.Frame(1 / 60f);
        l.stats.health = 0;
        Host.Frame(1 / 60f);
        Assert.True(hc.Dead && anim.GetBool("Dead"));
        // Half a second after death the level 1 loss count is 1, the failure image shows without
        // the skip image or controls, and time stops.
        Play(0.5f);
        Assert.Equal(1, PlayerPrefs.GetInt("level_1_loses"));
        Assert.True(hc.levelFailed.gameObject.activeSelf);
        Assert.False(hc.levelFailedSkip.gameObject.activeSelf || hc.Control.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void H6_FromTheThirdLossTheSkipImageShows()
    {
        hc.levelFailed.gameObject.SetActive(false);
        hc.levelFailedSkip.gameObject.SetActive(false);
        // Starting from two saved losses, the third death shows the skip image instead.
        PlayerPrefs.SetInt("level_1_loses", 2);
        Host.Frame(1 / 60f);
        l.stats.health = 0;
        Play(0.6f);
        Assert.Equal(3, PlayerPrefs.GetInt("level_1_loses"));
        Assert.True(hc.levelFailedSkip.gameObject.activeSelf);
        Assert.False(hc.levelFailed.gameObject.activeSelf);
    }

    [Fact]
    public void H7_ThreeFinishedPulsesFreeAStunnedHero()
    {
        hc.disabled = true;
        // Each pulse is two taps then 0.45 s; after the third the stun and Disabled flag are
        // clear, and no attack started.
        for (int i = 0; i < 3; i++)
        {
            Assert.True(hc.disabled);
            Tap(KeyCode.E);
            Tap(KeyCode.E);
            Play(0.45f);
        }
        Assert.False(hc.disabled || anim.GetBool("Disabled"));
        Assert.False(hc.attack);
    }

    [Fact]
    public void H8_AdCooldownIsKeptAndAnAdShowsOnlyWhenReady()
    {
        // The saved ad timer counts on from 179.9; after 0.15 s the ad is marked ready and the
        // timer reset to 0.
        PlayerPrefs.SetFloat("adtimer", 179.9f);
        PlayerPrefs.SetInt("adrdy", 0);
        Play(0.05f);
        Assert.True(PlayerPrefs.GetFloat("adtimer") > 179.9f);
        Play(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("adrdy"));
        Assert.Equal(0, PlayerPrefs.GetFloat("adtimer"));
        // adv keeps the ready flag while no ad is ready and clears it after a finished ad.
        hc.adv();
        Assert.Equal(1, PlayerPrefs.GetInt("adrdy"));
        Advertisement.ReadyForTest(ShowResult.Finished);
        hc.adv();
        Assert.Equal(0, PlayerPrefs.GetInt("adrdy"));
    }

    [Fact]
    public void H9_SavedStatsLoadAndTheHudShowsThem()
    {
        // The upgrade keys, not MaxHealth, MaxMana or myDamage, decide damage, health and mana:
        // 14, 150 and 70.
        foreach (var (key, value) in new[] { ("gold", 7), ("heroLevel", 3), ("MaxExp", 30), ("CurExp", 5), ("ExpPoints", 2) })
            PlayerPrefs.SetInt(key, value);
        foreach (var (key, value) in new[] { ("MaxHealth", 120f), ("MaxMana", 60f), ("myDamage", 4f), ("damageUpg", 14f), ("healthUpg", 150f), ("manaUpg", 70f) })
            PlayerPrefs.SetFloat(key, value);
        Host.Frame(1 / 60f);
        var s = l.stats;
        Assert.Equal((14f, 150f, 150f, 70f, 70f, 3, 30, 5), (s.damage, s.health, s.maxHealth, s.mana, s.maxMana, s.level, s.NeedExp, s.currentExp));
        Assert.Equal("Gold: 7", s.goldTextStats.text);
        Assert.Equal("150/150", s.healthTextGame.text);
        Assert.Equal("5/30", s.ExpTextGame.text);
        Assert.True(s.damageUpg.interactable && s.expPointsControl.gameObject.activeSelf);
        // The damage upgrade adds 2 and the health upgrade 15, spending both points; with none
        // left the buttons and points control turn off.
        s.DamageUpgrade();
        s.HealthUpgrade();
        Host.Frame(1 / 60f);
        Assert.Equal((16f, 165f, 0), (s.damage, s.maxHealth, s.expPoints));
        Assert.False(s.damageUpg.interactable || s.healthUpg.interactable || s.expPointsControl.gameObject.activeSelf);
    }

    [Fact]
    public void H9_ManaRegeneratesAndStatsAreClamped()
    {
        Host.Frame(1 / 60f);
        // Mana gains 2 only once 2 s have passed, and health is clamped to 100 above and 0 below.
        l.stats.mana = 10;
        l.stats.health = 500;
        Play(1.9f);
        Assert.Equal(10, l.stats.mana);
        Play(0.2f);
        Assert.Equal(12, l.stats.mana);
        Assert.Equal(100, l.stats.health);
        l.stats.health = -5;
        Host.Frame(1 / 60f);
        Assert.Equal(0, l.stats.health);
    }

    [Fact]
    public void H9_LevelUpCarriesOverAndStopsAt99()
    {
        Host.Frame(1 / 60f);
        var s = l.stats;
        // With 23 experience against a need of 20, the level rises to 2, 3 carries over, the need
        // grows to 25 and one point and one LevelUpText appear.
        s.currentExp = 23;
        Play(1);
        Assert.Equal((2, 3, 25, 1), (s.level, s.currentExp, s.NeedExp, s.expPoints));
        Assert.Equal(1, Count("LevelUpText"));
        s.ManaUpgrade();
        Assert.Equal((60f, 0), (s.maxMana, s.expPoints));
        // Levels above 99 are clamped to 99, and the HUD then shows Maximum level.
        s.level = 120;
        Host.Frame(1 / 60f);
        Assert.Equal(99, s.level);
        Assert.Equal("Maximum level", s.ExpTextGame.text);
    }

    [Fact]
    public void H9_RussianSystemsReadRussianTexts()
    {
        // The UI culture is switched to Russian for the gold label and restored in finally so
        // later tests keep their own culture.
        var culture = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
        try
        {
            Host.Frame(1 / 60f);
            Assert.Equal("Золото: 0", l.stats.goldTextStats.text);
        }
        finally { CultureInfo.CurrentUICulture = culture; }
    }
}
