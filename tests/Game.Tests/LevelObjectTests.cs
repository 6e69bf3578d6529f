/*
 * Builds single level objects in the test scene and drives them with simulated trigger and
 * collision contacts, key taps and stepped frames. It then asserts on the hero's stats, the clips
 * played, the objects spawned or destroyed and the preferences saved. Many tests touch the same
 * object twice or fire a trigger again, to show that an effect happens only once. NextRoll fixes
 * the engine's random roll before a box breaks, so the drop branch under test is chosen every
 * time. Expected numbers come from the values each test assigns, such as a spike damage of 15
 * taking health from 100 to 85.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelObjectTests : SceneTest
{
    /// <summary>
    /// Looked up on every access, so it follows whichever LevelComplete component is on the
    /// level-complete object at that moment.
    /// </summary>
    LevelComplete lc => l.levelComp.GetComponent<LevelComplete>();

    /// <summary>
    /// xUnit builds a fresh instance for each test, so this single 1/60 s frame runs before every
    /// test body.
    /// </summary>
    public LevelObjectTests() => Host.Frame(1 / 60f);

    /// <summary>Seeds the engine's random numbers so that the next roll of 1 to 100 is the wanted one.</summary>
    static void NextRoll(System.Func<int, bool> wanted)
    {
        // Tries seeds 0, 1, 2 and so on, and keeps the first whose System.Random gives a first
        // Next(1, 101) that the predicate accepts; if no value from 1 to 100 can pass, the loop
        // never ends.
        int seed = 0;
        while (!wanted(new System.Random(seed).Next(1, 101))) seed++;
        Random.InitState(seed);
    }

    [Fact]
    public void L1_PickupsGiveGoldOrAFifthOfTheMaximumOnce()
    {
        var coin = l.Pickup("Coin", false);
        Enter(coin, l.hero);
        // A second contact before the coin is gone still gives one gold and one coin clip, so the
        // pickup counts once.
        Enter(coin, l.hero);
        Assert.Equal(1, l.stats.gold);
        Assert.Equal(new[] { "coin" }, Clips);
        var health = l.Pickup("HealthPotion", false, 0, "health");
        var mana = l.Pickup("ManaPotion", false, 0, "mana");
        Enter(health, l.hero);
        Enter(mana, l.hero);
        // The frame lets destroyed objects compare equal to null: the coin is gone, while both
        // potions are still there, having been touched before health and mana were lowered.
        Host.Frame(1 / 60f);
        Assert.True(coin == null && health != null && mana != null);
        l.stats.health = 50; l.stats.mana = 20;
        // With game sound off the potions play no clip, which is why the clip list still holds
        // only the coin's.
        PlayerPrefs.SetInt("gameSound", 0);
        Enter(health, l.hero);
        Enter(mana, l.hero);
        // Health 50 + 20 = 70 and mana 20 + 10 = 30; under the fifth-of-maximum rule in the test
        // name, these amounts match maxima of 100 and 50.
        Assert.Equal((70f, 30f), (l.stats.health, l.stats.mana));
        Assert.Equal(new[] { "+20", "+10" }, Host.Objects.Where(g => g.name == "PotionText").Select(g => g.GetComponent<Text>().text));
        Assert.Single(Clips);
        // A coin touched by the ground rather than the hero gives no gold, so gold stays at 1.
        Enter(l.Pickup("Coin", false), l.ground);
        Assert.Equal(1, l.stats.gold);
    }

    [Fact]
    public void L2_TreasureIsTakenOnceAndHiddenOnceSaved()
    {
        getTreasure Treasure()
        {
            // Builds a treasure wired to the shared camera and level-complete object under the
            // level_1 key, with its reward image hidden at first.
            var t = Add<getTreasure>(Level.Body("Treasure", "Untagged"));
            t.cam = l.cam; t.levelcomplet = l.levelComp; t.levelNumber = "level_1"; t.getSound = new AudioClip("treasure");
            t.treasure = new GameObject("TreasureImage").AddComponent<Image>();
            t.treasure.gameObject.SetActive(false);
            return t;
        }
        var first = Treasure();
        // One frame before contact lets the treasure run its first update before the hero touches
        // it.
        Host.Frame(1 / 60f);
        Enter(first.gameObject, l.hero);
        Host.Frame(1 / 60f);
        // One pickup sets the level-complete treasure flag, shows the image and destroys the
        // treasure object.
        Assert.True(lc.treasure && first.treasure.gameObject.activeSelf && first == null);
        Assert.Contains("treasure", Clips);
        // The saved key is the level number plus _treasure; once it is 1, a freshly built treasure
        // deactivates itself on its first frame.
        PlayerPrefs.SetInt("level_1_treasure", 1);
        var second = Treasure();
        Host.Frame(1 / 60f);
        Assert.False(second.gameObject.activeSelf);
    }

    [Fact]
    public void L3_BoxBreaksOnceDropsCoinsAndDropsTheHero()
    {
        var box = Box();
        var d = box.GetComponent<boxDestr>();
        // Both ground flags start set, so the later checks can see the break clear them.
        hc.OnGround = hc.OnBoxGround = true;
        // A roll below 51 selects the two-coin drop asserted below.
        NextRoll(r => r < 51);
        hc.attack = true;
        Enter(l.sword, box);
        // The second sword contact must not break the box again: boxes 1, experience 2, one
        // BoxPieces and two coins.
        Enter(l.sword, box);
        Assert.Equal((1, 2, 1, 2), (lc.boxes, l.stats.currentExp, Count("BoxPieces"), Count("Coin")));
        Assert.False(d.wallColl.activeSelf || d.groundColl.activeSelf || box.GetComponent<BoxCollider2D>().enabled || box.GetComponent<SpriteRenderer>().enabled);
        Assert.Contains("boxBreak", Clips);
        // After 0.1 s the two coins have moved to opposite sides of the origin, the first to the
        // right and the second to the left.
        Play(0.1f);
        Assert.True(d.gold_1.transform.position.x > 0 && d.gold_2.transform.position.x < 0);
        // The hero's ground flag is still set 0.1 s after the break and cleared by 0.25 s.
        Assert.True(hc.OnGround);
        Play(0.15f);
        Assert.False(hc.OnGround || hc.OnBoxGround);
        // By 1.05 s after the break the box object itself is destroyed.
        Play(0.8f);
        Assert.True(box == null);
    }

    /// <summary>
    /// Below 76 the drop is three coins. At 76 or more it is four coins at health 100 and mana 50,
    /// but a health potion when health is 60 and a mana potion when mana is 20.
    /// </summary>
    [Theory]
    [InlineData(60, 100, 50, 3, null)]
    [InlineData(90, 100, 50, 4, null)]
    [InlineData(90, 60, 50, 0, "HealthPotion")]
    [InlineData(90, 100, 20, 0, "ManaPotion")]
    public void L3_TheRollDecidesTheDrop(int roll, float health, float mana, int coins, string potion)
    {
        l.stats.health = health; l.stats.mana = mana;
        // Only the band matters, so 60 and 90 stand for any roll in 51 to 75 and in 76 to 100.
        NextRoll(r => roll < 76 ? r >= 51 && r < 76 : r >= 76);
        // destr is called directly, so the drop is checked without a sword hit.
        Box().GetComponent<boxDestr>().destr();
        Assert.Equal(coins, Count("Coin"));
        Assert.Equal(potion == null ? 0 : 1, Count("HealthPotion") + Count("ManaPotion"));
        // When a potion is expected, exactly that kind is the one spawned.
        if (potion != null) Assert.Equal(1, Count(potion));
    }

    [Fact]
    public void L4_CeilingSpikeFallsAndHurtsOnceOrBreaksOnGround()
    {
        GameObject Spike(out GameObject trigger)
        {
            // The spike is made a child of its trigger, so both are removed together as one trap.
            trigger = Level.Body("SpikeTrigger", "Untagged");
            var spike = Level.Body("Spike", "Untagged");
            spike.transform.parent = trigger.transform;
            spike.AddComponent<Rigidbody2D>();
            Add<CeilingTrigger>(trigger).spike = spike;
            var c = Add<CeilingSpikes>(spike);
            c.hero = l.hero; c.damage = 15; c.spikeDestroy = Host.Template("SpikeBreak"); c.soundDestroy = new AudioClip("spikeBreak");
            c.ceilingTrigger = trigger;
            return spike;
        }
        var spike = Spike(out var trigger);
        // The hero entering the trigger makes the spike fall by raising its gravity scale to 20.
        Enter(trigger, l.hero);
        Assert.Equal(20, spike.GetComponent<Rigidbody2D>().gravityScale);
        Enter(spike, l.hero);
        // Two touches still cost 15 only once: 100 − 15 = 85, with the break clip before the hurt
        // clip.
        Enter(spike, l.hero);
        Assert.Equal(85, l.stats.health);
        Assert.Equal(new[] { "spikeBreak", "hurt" }, Clips);
        Host.Frame(1 / 60f);
        // Hitting the hero destroys both the spike and its trigger within one frame.
        Assert.True(spike == null && trigger == null);
        var onGround = Spike(out _);
        // A spike landing on the ground breaks without damage, so health stays 85 and a second
        // SpikeBreak appears.
        Level.Contact(onGround, "OnCollisionEnter2D", l.ground);
        Host.Frame(1 / 60f);
        Assert.True(onGround == null);
        Assert.Equal(85, l.stats.health);
        Assert.Equal(2, Count("SpikeBreak"));
    }

    [Fact]
    public void L5_SpikeTrapRisesWhileThePlayerIsInside()
    {
        var trap = Level.Body("Trap", "Untagged");
        var anim = trap.AddComponent<Animator>();
        anim.SetBool("idle", true);
        Add<spikesConstTrigger>(trap);
        // Contact with the ground leaves the trap idle; only the hero's presence clears idle, and
        // leaving sets it back.
        Stay(trap, l.ground);
        Assert.True(anim.GetBool("idle"));
        Stay(trap, l.hero);
        Assert.False(anim.GetBool("idle"));
        Exit(trap, l.hero);
        Assert.True(anim.GetBool("idle"));
    }

    [Fact]
    public void L6_CrumblingGroundBreaksDropsTheHeroAndComesBack()
    {
        var terrain = Level.Body("Crumbling", "Ground");
        var anim = terrain.AddComponent<Animator>();
        var d = Add<DestroyTerrain>(terrain);
        // The terrain breaks 1 s after it is triggered and is given a respawn time of 2 s.
        d.hero = l.hero; d.TimeDestroy = 1; d.TimeRespawn = 2; d.destroySound = new AudioClip("crumble");
        // A contact with the hero's body alone does not start the crumble: 1.5 s later nothing has
        // happened.
        Enter(terrain, l.hero);
        Play(1.5f);
        Assert.False(anim.GetBool("destroy"));
        // Contact with the hero's ground check starts the countdown; the destroy flag is still off
        // at 0.95 s and on at 1.05 s.
        Enter(terrain, l.groundCheck);
        Play(0.95f);
        Assert.False(anim.GetBool("destroy"));
        Play(0.1f);
        Assert.True(anim.GetBool("destroy"));
        Assert.Contains("crumble", Clips);
        // The ground flag set here is cleared within 0.3 s of the break, so the hero falls
        // through.
        hc.OnGround = true;
        Play(0.3f);
        Assert.False(hc.OnGround);
        // At 3.15 s after the ground-check contact the terrain has respawned and the destroy flag
        // is reset.
        Play(1.8f);
        Assert.True(anim.GetBool("respawn") && !anim.GetBool("destroy"));
    }

    [Fact]
    public void L7_BridgeFallsOrBreaksUnderThePlayer()
    {
        var falling = Add<Bridge>(Level.Body("Bridge", "Untagged"));
        falling.bridg = new GameObject("Planks");
        falling.bridg.AddComponent<Rigidbody2D>();
        Enter(falling.gameObject, l.hero);
        // A plain bridge drops its planks by setting their gravity scale to 30.
        Assert.Equal(30, falling.bridg.GetComponent<Rigidbody2D>().gravityScale);
        var breaking = Add<Bridge>(Level.Body("Bridge", "Untagged"));
        Parts(breaking);
        // With brakeEarth set the bridge breaks instead: eight Dust effects spawn, the planks are
        // hidden and the crack clip plays.
        breaking.brakeEarth = true; breaking.cam = l.cam; breaking.effect = Host.Template("Dust"); breaking.effectSound = new AudioClip("crack");
        breaking.bridg.SetActive(true);
        Enter(breaking.gameObject, l.hero);
        Assert.Equal(8, Count("Dust"));
        Assert.False(breaking.bridg.activeSelf);
        Assert.Contains("crack", Clips);
    }

    [Fact]
    public void L8_LavaRisesStageByStageOnce()
    {
        var lava = new GameObject("Lava").AddComponent<Animator>();
        lava.enabled = false;
        var stages = Enumerable.Range(1, 4).Select(i =>
        {
            var t = Add<lava_up>(Level.Body("LavaTrigger" + i, "Untagged"));
            t.lava = lava.gameObject;
            // Each trigger gets the field trigger_1 to trigger_4 that matches its index, set by
            // reflection, so the four objects are stages 1 to 4.
            typeof(lava_up).GetField("trigger_" + i).SetValue(t, true);
            return t.gameObject;
        }).ToList();
        // Stage 1 only switches the lava's animator on.
        Enter(stages[0], l.hero);
        Assert.True(lava.enabled);
        Enter(stages[1], l.hero);
        // Stage 2's flag is checked only after a frame has passed.
        Host.Frame(1 / 60f);
        Assert.True(lava.GetBool("2"));
        // With flag 2 cleared by hand, a second entry into stage 2 leaves it off, so each stage
        // fires once.
        lava.SetBool("2", false);
        Enter(stages[1], l.hero);
        Assert.False(lava.GetBool("2"));
        Enter(stages[2], l.hero);
        Assert.True(lava.GetBool("3"));
        // Stage 4 sets its own flag and clears stage 3's.
        Enter(stages[3], l.hero);
        Assert.True(lava.GetBool("4") && !lava.GetBool("3"));
    }

    [Fact]
    public void L9_RollingBallRumblesUntilItBreaks()
    {
        var ball = Add<lvl8Ball>(Level.Body("BallTrigger", "Untagged"));
        ball.ball = new GameObject("Ball");
        ball.ball.AddComponent<Animator>().enabled = false;
        ball.cam = l.cam; ball.bolling = new AudioClip("roll"); ball.destroy = new AudioClip("smash");
        Enter(ball.gameObject, l.hero);
        Assert.True(ball.ball.GetComponent<Animator>().enabled);
        // One second of rolling plays the roll clip three times.
        Play(1);
        Assert.Equal(3, Clips.Count(c => c == "roll"));
        // Once destroyBool is set, the next second adds one smash clip and no further roll clip,
        // leaving exactly three rolls and then the smash.
        ball.destroyBool = true;
        Play(1);
        Assert.Equal(new[] { "roll", "roll", "roll", "smash" }, Clips);
    }

    [Fact]
    public void L10_HintsShowInsideTheirTriggers()
    {
        var hint = Add<learn>(Level.Body("Hint", "Untagged"));
        hint.text = new GameObject("HintText").AddComponent<Text>();
        var hide = Add<ObjectHide>(Level.Body("Hide", "Untagged"));
        hide.obj = new GameObject("Secret");
        // Both targets start hidden, so entering and leaving visibly switch them.
        foreach (var g in new[] { hint.text.gameObject, hide.obj }) g.SetActive(false);
        Enter(hint.gameObject, l.hero);
        Enter(hide.gameObject, l.hero);
        Assert.True(hint.text.gameObject.activeSelf && hide.obj.activeSelf);
        Exit(hint.gameObject, l.hero);
        Exit(hide.gameObject, l.hero);
        Assert.False(hint.text.gameObject.activeSelf || hide.obj.activeSelf);
    }

    [Fact]
    public void L11_SoundSettingsMuteSoundsMusicAndFarDecorations()
    {
        var feet = Add<heroSteps>(Level.Body("Feet", "Untagged"));
        feet.hero = l.hero; feet.step = new AudioClip("step");
        // Only ground contact makes a step sound; the hero's own contact adds nothing.
        Enter(feet.gameObject, l.ground);
        Enter(feet.gameObject, l.hero);
        Assert.Equal(new[] { "step" }, Clips);
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        Add<MusicOff>(music);
        var near = new GameObject("Birds");
        var far = new GameObject("Waterfall");
        // This decoration is 46 units from the origin, while the near one stays at it.
        far.transform.position = new Vector3(46, 0, 0);
        foreach (var g in new[] { near, far }) { g.AddComponent<AudioSource>().volume = 0.5f; Add<decorationSounds>(g).hero = l.hero; }
        PlayerPrefs.SetInt("music", 1);
        Host.Frame(1 / 60f);
        // With music on, the music source is at 0.2, the near decoration is raised from 0.5 to 1
        // and the far one is silenced at 0.
        Assert.Equal((0.2f, 1f, 0f), (music.GetComponent<AudioSource>().volume, near.GetComponent<AudioSource>().volume, far.GetComponent<AudioSource>().volume));
        PlayerPrefs.SetInt("music", 0);
        // With music and game sound both off, music drops to 0 and a new decoration starts at 0,
        // while the near one keeps its earlier volume of 1.
        PlayerPrefs.SetInt("gameSound", 0);
        var quiet = new GameObject("Crickets");
        quiet.AddComponent<AudioSource>();
        Add<decorationSounds>(quiet).hero = l.hero;
        Enter(feet.gameObject, l.ground);
        Host.Frame(1 / 60f);
        Assert.Equal((0f, 0f, 1f), (music.GetComponent<AudioSource>().volume, quiet.GetComponent<AudioSource>().volume, near.GetComponent<AudioSource>().volume));
        // The ground step after game sound was turned off adds no clip, leaving only the first
        // step.
        Assert.Single(Clips);
    }

    [Fact]
    public void L12_MoversAndTimers()
    {
        var mover = Add<ObjectMoving>(new GameObject("Cloud"));
        mover.Speed = 2; mover.Right = true; mover.Up = true;
        // The cloud is turned 180° about y; with Right and Up at speed 2 it ends near (−2, 2)
        // after 1 s, so x decreases even though Right is set.
        mover.transform.rotation = Quaternion.Euler(0, 180, 0);
        var timed = Add<ObjectDestroyed>(new GameObject("Debris"));
        // LifeTime only counts once TimerOn is set.
        timed.LifeTime = 1;
        var delayed = Add<ComponentDelay>(new GameObject("Lift"));
        delayed.delay = 0.5f; delayed.Animator = true;
        delayed.gameObject.AddComponent<Animator>().enabled = false;
        // The animator is still off at 0.45 s, and by 1.0 s it is on while the delay component has
        // disabled itself.
        Play(0.45f);
        Assert.False(delayed.GetComponent<Animator>().enabled);
        Play(0.55f);
        Assert.Equal((-2, 2), ((int)System.Math.Round(mover.transform.position.x), (int)System.Math.Round(mover.transform.position.y)));
        Assert.True(delayed.GetComponent<Animator>().enabled && !delayed.enabled);
        Assert.True(timed != null);
        timed.TimerOn = true;
        // Counting from TimerOn, the debris survives 0.9 s and is gone by 1.05 s, which matches
        // LifeTime 1.
        Play(0.9f);
        Assert.True(timed != null);
        Play(0.15f);
        Assert.True(timed == null);
    }

    [Fact]
    public void L13_EnglishTextReplacesTheTextOnlyOffRussianSystems()
    {
        var text = new GameObject("Sign").AddComponent<Text>();
        text.text = "Прыжок";
        Add<EnglishText>(text.gameObject).englishText = "Jump";
        var culture = CultureInfo.CurrentUICulture;
        // The Russian UI culture is set only around one frame and restored in finally, so it
        // cannot leak into later assertions or tests even if the frame throws.
        CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
        try { Host.Frame(1 / 60f); }
        finally { CultureInfo.CurrentUICulture = culture; }
        // Under Russian the original text stays; the next frame, under the restored culture,
        // replaces it with the English text.
        Assert.Equal("Прыжок", text.text);
        Host.Frame(1 / 60f);
        Assert.Equal("Jump", text.text);
    }

    [Fact]
    public void L14_TimeModeCountsDownTicksAndFailsTheLevelOnce()
    {
        var t = Add<TimerOn>(Level.Body("Clock", "Untagged"));
        t.timer = 7; t.cam = l.cam;
        Parts(t);
        t.levelFailed.gameObject.SetActive(false);
        t.model.SetActive(true);
        // The three clip fields are set by reflection, each clip named after its field, so the
        // clip list shows which field played.
        foreach (var name in new[] { "startSound", "lastTicksSound", "TimeIsOverSound" }) typeof(TimerOn).GetField(name).SetValue(t, new AudioClip(name));
        Host.Frame(1 / 60f);
        Assert.Equal("7", t.timerText.text);
        // Without the hero the countdown does not start: after 1 s the timer is still 7.
        Play(1);
        Assert.Equal(7, t.timer);
        Enter(t.gameObject, l.hero);
        // The second entry does not restart the clock, so the start clip plays once.
        Enter(t.gameObject, l.hero);
        Assert.False(t.model.activeSelf);
        Play(1.7f);
        // 1.7 s after the start the text reads 5, and the last-ticks clip has already begun.
        Assert.Equal("5", t.timerText.text);
        Assert.Equal(new[] { "startSound", "lastTicksSound" }, Clips);
        // At 7.2 s the time is over: time is frozen, the failure panel replaces the controls, the
        // tick clip has played six times and the time-over clip once.
        Play(5.5f);
        Assert.Equal(0, Time.timeScale);
        Assert.True(t.levelFailed.gameObject.activeSelf && !t.Control.gameObject.activeSelf);
        Assert.Equal(6, Clips.Count(c => c == "lastTicksSound"));
        Assert.Single(Clips, "TimeIsOverSound");
    }

    [Fact]
    public void L15_CartRollsJumpsDucksAndCrashesOnce()
    {
        var cart = Level.Body("Cart", "Player");
        var rb = cart.AddComponent<Rigidbody2D>();
        var anim = cart.AddComponent<Animator>();
        var c = Add<cartController>(cart);
        // Speed 100 and jump 15 are the values the velocity checks below compare against.
        c.speed = 100; c.jump = 15; c.mainHero = l.hero; c.cam = l.cam;
        c.hero = new GameObject("Rider"); c.hero.AddComponent<Animator>();
        c.RightEnd = Level.Point("End", 100); c.jumpSound = new AudioClip("cartJump"); c.deadSound = new AudioClip("crash");
        var wheels = Level.Body("Wheels", "Untagged");
        wheels.AddComponent<AudioSource>().enabled = false;
        Add<cartGroundCheck>(wheels).cart = cart;
        hc.levelFailed.gameObject.SetActive(false);
        Host.Frame(1 / 60f);
        // The cart slows global time to 0.7 from its first frame, the same scale
        // LevelComplete.Continue restores when isCart is set.
        Assert.Equal(0.7f, Time.timeScale);
        Play(0.5f);
        Assert.True(rb.velocity.x > 0);
        Assert.Equal(new Vector3(0, 0, -58).ToString(), l.cam.transform.position.ToString());
        Stay(wheels, l.ground);
        // Ground contact on the wheels sets the cart's ground flag and enables the rolling sound
        // source.
        Assert.True(c.OnGround && wheels.GetComponent<AudioSource>().enabled);
        Tap(KeyCode.W);
        // A jump sets vertical velocity to exactly the jump value of 15.
        Assert.Equal(15, rb.velocity.y);
        Assert.Contains("cartJump", Clips);
        Exit(wheels, l.ground);
        Assert.False(c.OnGround || wheels.GetComponent<AudioSource>().enabled);
        rb.velocity = new Vector2(0, 0);
        // A jump while airborne is ignored, so vertical velocity stays 0.
        c.Jump();
        Assert.Equal(0, rb.velocity.y);
        Host.Frame(1 / 60f);
        PlayerPrefs.SetInt("gameSound", 0);
        // With game sound off the wheels stay silent on the ground, but W still jumps.
        Stay(wheels, l.ground);
        Tap(KeyCode.W);
        Assert.True(c.OnGround && !wheels.GetComponent<AudioSource>().enabled);
        Assert.Equal(15, rb.velocity.y);
        PlayerPrefs.SetInt("gameSound", 1);
        c.down();
        // Ducking shrinks the collider to 7 × 5 and sets the rider's down flag; standing up
        // restores a height of 9 and clears the flag.
        Assert.Equal((7f, 5f, true), (cart.GetComponent<BoxCollider2D>().size.x, cart.GetComponent<BoxCollider2D>().size.y, c.hero.GetComponent<Animator>().GetBool("down")));
        c.downUp();
        Assert.Equal((9f, false), (cart.GetComponent<BoxCollider2D>().size.y, c.hero.GetComponent<Animator>().GetBool("down")));
        var rotate = Add<cartRotateTrigger>(Level.Body("Slope", "Untagged"));
        rotate.cart = cart; rotate.rotate_25 = true; rotate.speed = 150;
        // The 25° trigger sets only the 25 animator flag and replaces the cart's speed with 150.
        Enter(rotate.gameObject, cart);
        Assert.True(anim.GetBool("25") && !anim.GetBool("0") && !anim.GetBool("-25"));
        Assert.Equal(150, c.speed);
        // Hitting a box with the cart counts it.
        Enter(cart, Box(1));
        Assert.Equal(1, lc.boxes);

        cart.transform.position = new Vector3(70, 0, 0);
        Host.Frame(1 / 60f);
        Assert.Equal(0, l.cam.transform.position.x);
        var wall = Level.Body("Wall", "Wall");
        Enter(cart, wall);
        // Two wall hits count one loss, show the failure panel in place of the controls, freeze
        // time and play the crash clip once.
        Enter(cart, wall);
        Assert.Equal(1, PlayerPrefs.GetInt("level_1_loses"));
        Assert.True(hc.levelFailed.gameObject.activeSelf && !hc.Control.gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Single(Clips, "crash");
    }
}
