using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : SceneTest
{
    /// <summary>
    /// NeedExp is set far above the largest currentExp checked here, 35050 after a finished boss
    /// rush.
    /// </summary>
    public BossTests() => l.stats.NeedExp = 100000;

    /// <summary>A boss as its scene holds it: animator and controller off until its arena trigger starts them.</summary>
    T Boss<T>(string name, float health, float x) where T : MonoBehaviour, new()
    {
        var b = l.Enemy(name, health, 20, x);
        b.GetComponent<Animator>().enabled = false;
        var c = Add<T>(b);
        c.enabled = false;
        Parts(c);
        (typeof(T).GetField("colliders")?.GetValue(c) as GameObject)?.AddComponent<Animator>();
        // Each public AudioClip field gets a clip named after the field, which is how the checks
        // find deadSound or punch by name, and each public int field is set to 50, except level,
        // which starts at 1.
        foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(AudioClip) || f.FieldType == typeof(int)))
            f.SetValue(c, f.FieldType == typeof(int) ? (object)(f.Name == "level" ? 1 : 50) : new AudioClip(f.Name));
        return c;
    }

    /// <summary>The arena trigger with its music and gates.</summary>
    (GameObject trigger, T start) Arena<T>() where T : MonoBehaviour, new()
    {
        var trigger = Level.Body("Arena", "Untagged");
        var start = Add<T>(trigger);
        Parts(start);
        // Every object in a public GameObject field, such as the music and the gates, gets a
        // switched-off Animator and AudioSource, so the entry check can see them turn on; an
        // object named colliders is left out, and the tests that need its Animator add one
        // themselves.
        foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            if (f.GetValue(start) is GameObject g && g.name != "colliders") { g.AddComponent<Animator>().enabled = false; g.AddComponent<AudioSource>().enabled = false; }
        return (trigger, start);
    }

    /// <summary>
    /// Sets each public bool declared on T itself to true only if it is named, leaving dead and
    /// bossRush as they are: Flags(g, "Attack_1") turns Attack_1 on and cooldown and every other
    /// state off. Inherited bools are not touched, and the script is returned so a call can wrap
    /// Boss.
    /// </summary>
    static T Flags<T>(T c, params string[] set)
    {
        foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(bool) && f.DeclaringType == typeof(T) && f.Name != "dead" && f.Name != "bossRush"))
            f.SetValue(c, set.Contains(f.Name));
        return c;
    }

    /// <summary>
    /// Counts the public bools declared on T that are on, leaving out dead and walk; bossRush,
    /// which Flags skips, is counted here.
    /// </summary>
    static int On<T>(T c) => typeof(T).GetFields().Count(f => f.FieldType == typeof(bool) && f.DeclaringType == typeof(T) && f.Name != "dead" && f.Name != "walk" && (bool)f.GetValue(c));

    [Fact]
    public void B1_GolemWakesFightsAndDiesOnce()
    {
        var g = Boss<GolemController>("Golem", 100, 10);
        g.cooldown = true;
        var (trigger, start) = Arena<StartGolem>();
        start.golem = g.gameObject;
        // One frame runs Awake and Start before the hero enters, so the health bar's maxValue
        // already equals the 100 health Boss was given.
        Host.Frame(1 / 60f);
        Assert.Equal((100f, 100f), (g.maxHealth, g.healthBar.maxValue));
        Enter(trigger, l.hero);
        Assert.True(g.GetComponent<Animator>().enabled && start.music.GetComponent<AudioSource>().enabled && start.gates.GetComponent<Animator>().enabled);
        // The controller must still be off at 0.9 s and on by 1.1 s, which brackets the wake-up
        // delay after entry.
        Play(0.9f);
        Assert.False(g.enabled);
        Play(0.2f);
        Assert.True(g.enabled && g.healthBar.gameObject.activeSelf);
        Play(0.7f);
        Assert.Equal(1, On(g));
        g.GetComponent<EnemyStats>().Health = 0;
        Host.Frame(1 / 60f);
        Assert.True(g.dead && g.GetComponent<Animator>().GetBool("Dead") && g.colliders.GetComponent<Animator>().GetBool("Up"));
        Assert.False(g.healthBar.gameObject.activeSelf);
        Assert.Contains("deadSound", Clips);
        // Death shows in one frame; the seal and the 50 experience, the value Boss gave the int
        // fields, must come within the next 2 s.
        Play(2);
        Assert.True(g.seal.activeSelf);
        Assert.Equal(50, l.stats.currentExp);
    }

    [Fact]
    public void B1_GolemAttacksLastTheirTimesWithTheirSounds()
    {
        var g = Flags(Boss<GolemController>("Golem", 100, 10), "Attack_1");
        g.enabled = true;
        // Attack_1 is silent at 0.95 s and has played its punch by 1.05 s, then drops to cooldown
        // with Idle set; Attack_down and Attack_up are bracketed the same way, at 1.05 to 1.30 s
        // and 1.40 to 1.55 s, each adding one clip for three in all.
        Play(0.95f);
        Assert.Empty(Clips);
        Play(0.1f);
        Assert.Equal(new[] { "punch" }, Clips);
        Assert.True(g.cooldown && g.GetComponent<Animator>().GetBool("Idle"));
        Flags(g, "Attack_down");
        Play(1.05f);
        Assert.Equal("swipe", Clips.Last());
        Assert.True(g.Attack_down);
        Play(0.25f);
        Assert.True(g.cooldown && !g.Attack_down);
        Flags(g, "Attack_up");
        Play(1.4f);
        Assert.True(g.Attack_up);
        Play(0.15f);
        Assert.True(g.cooldown);
        Assert.Equal(3, Clips.Count);
    }

    [Fact]
    public void B2_AnubisWalksUpCoolsDownAndCastsARingOrAMummy()
    {
        var a = Boss<AnubisController>("Anubis", 100, 40);
        a.speed = 10;
        a.magic_1_Missle = Missile(EnemyMissle.MissleType.Damage, 0, true);
        a.mummy = Host.Template("Mummy");
        a.mummy.AddComponent<BoxCollider2D>();
        a.mummy.AddComponent<Animator>();
        var mummyStats = a.mummy.AddComponent<EnemyStats>();
        mummyStats.Health = 30;
        Level.Hud(mummyStats);
        a.mummy.AddComponent<WalkEnemy>();
        var (trigger, start) = Arena<StartAnubis>();
        start.Anubis = a.gameObject;
        start.colliders.AddComponent<Animator>().enabled = false;
        Host.Frame(1 / 60f);
        Enter(trigger, l.hero);
        Assert.True(start.colliders.GetComponent<Animator>().enabled);
        Play(1.1f);
        Assert.True(a.enabled && a.walk);
        Play(1.6f);
        // From x 40, the range 24 to 25.5 means 14.5 to 16 units walked left, about 1.5 s at speed
        // 10.
        Assert.InRange(a.transform.position.x, 24, 25.5f);
        Assert.True(a.cooldown && !a.walk);
        Play(1.3f);
        Assert.True(a.magic_1 || a.mummy_Summon);

        Flags(a, "magic_1");
        Play(0.55f);
        var ring = Host.Objects.Where(o => o.name == "Missle").ToList();
        Assert.Equal(8, ring.Count);
        Assert.All(ring, r => Assert.Equal(l.hero, r.GetComponent<EnemyMissle>().hero));
        // Each missile's right vector gives its angle in degrees, and adding 360 before the
        // remainder turns negative angles into the 0 to 359 range: a right of (0, -1) gives -90,
        // then 270.
        var angles = ring.Select(r => (int)System.Math.Round(System.Math.Atan2(r.transform.right.y, r.transform.right.x) * 180 / System.Math.PI + 360) % 360);
        Assert.Equal(new[] { 0, 45, 90, 135, 180, 225, 270, 315 }, angles.OrderBy(v => v));
        Assert.Contains("magic_1_SpawnSound", Clips);

        Flags(a, "mummy_Summon");
        Play(0.45f);
        var mummy = Host.Objects.Single(o => o.name == "Mummy").GetComponent<WalkEnemy>();
        Assert.Equal((l.hero, a.leftPoint, a.rightPoint, true), (mummy.hero, mummy.leftPoint, mummy.rightPoint, mummy.movingLeft));
        // A right x of -1 means the mummy faces left, as movingLeft says.
        Assert.Equal(-1, mummy.transform.right.x, 3);

        a.GetComponent<EnemyStats>().Health = 0;
        Play(2.1f);
        Assert.True(a.dead && a.seal.activeSelf && a.colliders.GetComponent<Animator>().GetBool("Up"));
        Assert.Equal(50, l.stats.currentExp);
    }

    [Fact]
    public void B3_IceGhostFollowsItsPathFiresShardsAndDropsSpikes()
    {
        var g = Boss<IceGhostController>("Ghost", 100, 10);
        g.eight = new GameObject("Eight").transform;
        g.eight.gameObject.AddComponent<Animator>().enabled = false;
        g.ice_1.transform.position = new Vector3(8, 4, 0);
        g.ice_Missle = Host.Template("Shard");
        var inner = Missile(EnemyMissle.MissleType.Freezing);
        inner.transform.parent = g.ice_Missle.transform;
        Add<MissleLink>(g.ice_Missle).missle = inner;
        g.spikes = Host.Template("SpikeSpawner");
        var sp = Add<spikesSpawn>(g.spikes);
        sp.spike = Host.Template("Spike"); sp.spawningTime = 0.5f; sp.spawnSound = new AudioClip("spike");
        var (trigger, start) = Arena<StartIceGhost>();
        start.ghost = g.gameObject;
        Host.Frame(1 / 60f);
        Enter(trigger, l.hero);
        Play(1.1f);
        Assert.True(g.enabled && g.eight.GetComponent<Animator>().enabled);
        g.eight.position = new Vector3(12, 6, 0);
        Flags(g, "skill_1");
        Play(0.55f);
        // Positions are compared through ToString, which keeps two decimals, so the ghost only has
        // to reach its path point within that rounding.
        Assert.Equal(g.eight.position.ToString(), g.transform.position.ToString());
        Assert.True(g.ice_1.activeSelf && g.ice_2.activeSelf);
        Assert.True(g.ice_1.transform.forward.x < 0 && g.ice_1.transform.forward.y < 0);
        Play(0.5f);
        Assert.Equal(1, Count("Shard"));
        Assert.False(g.ice_1.activeSelf);
        Assert.Equal(l.hero, Host.Objects.Last(o => o.name == "Missle").GetComponent<EnemyMissle>().hero);
        Play(0.5f);
        Assert.Equal(2, Count("Shard"));
        Play(0.25f);
        Assert.True(g.cooldown && !g.skill_1);

        Flags(g, "skill_3");
        Play(1.2f);
        Assert.Equal(1, Count("SpikeSpawner"));
        Assert.Equal(2, Count("Spike"));
        Assert.Contains("spike", Clips);

        Flags(g, "skill_2");
        Play(3.4f);
        Assert.True(g.skill_2);
        Play(0.15f);
        Assert.False(g.skill_2);

        // Killing the ghost 0.8 s into a second skill_1 must leave the shard count at two, hide
        // both ice objects and the health bar, and clear every skill bool on its animator.
        Flags(g, "skill_1");
        Play(0.8f);
        g.GetComponent<EnemyStats>().Health = 0;
        Play(1f);
        Assert.False(g.ice_1.activeSelf || g.ice_2.activeSelf || g.healthBar.gameObject.activeSelf);
        Assert.Equal(2, Count("Shard"));
        var anim = g.GetComponent<Animator>();
        Assert.True(anim.GetBool("Dead") && !anim.GetBool("Skill_1") && !anim.GetBool("Skill_2") && !anim.GetBool("Skill_3"));
    }

    [Fact]
    public void B4_TreantWakesWalksHitsAndEndsItsArena()
    {
        var t = Boss<TreantController>("Treant", 100, 30);
        t.speed = 10;
        var (trigger, start) = Arena<StartTreant>();
        start.treant = t.gameObject; start.collidersSound = new AudioClip("roots");
        start.colliders.AddComponent<Animator>();
        t.treantTrigger = trigger;
        var foot = Level.Body("Foot", "Untagged");
        var steps = Add<TreantSteps>(foot);
        steps.treant = t.gameObject; steps.hero = l.hero; steps.step = new AudioClip("step");
        Host.Frame(1 / 60f);
        Enter(trigger, l.hero);
        Assert.True(start.colliders.activeSelf && t.GetComponent<Animator>().enabled);
        Play(0.55f);
        Assert.Equal(new[] { "roots" }, Clips);
        Play(1f);
        Assert.True(t.enabled);
        Play(0.5f);
        Assert.True(t.walk);
        Enter(foot, l.ground);
        Assert.Contains("step", Clips);
        Play(1.6f);
        Assert.InRange(t.transform.position.x, 9, 10.5f);
        Assert.True(t.cooldown || t.HandHit || t.FootHit);
        Flags(t, "HandHit");
        Play(0.35f);
        Assert.Equal("hitSound", Clips.Last());
        Play(0.15f);
        Assert.False(t.HandHit);
        t.walk = false;
        // With walk off, a second foot landing must add no step: the clip list keeps its single
        // step.
        Enter(foot, l.ground);
        Assert.Single(Clips, "step");
        t.GetComponent<EnemyStats>().Health = 0;
        Play(0.1f);
        Assert.True(start.treantDead && start.colliders.GetComponent<Animator>().GetBool("end"));
        Assert.Equal(50, l.stats.currentExp);
    }

    FireDemonController Demon(float health)
    {
        var d = Boss<FireDemonController>("Demon", health, 20);
        d.speed = 5; d.lava = Level.Body("Lava", "Untagged");
        d.Magic_1_Missle = Missile(EnemyMissle.MissleType.Damage, 0, true);
        d.Magic_2_Missle = d.Magic_1_Missle;
        d.leftPoint.position = new Vector3(-50, 0, 0); d.rightPoint.position = new Vector3(80, 0, 0);
        d.levelComplete = l.levelComp;
        d.lvlCompMaxLVL.gameObject.SetActive(false);
        return d;
    }

    [Fact]
    public void B5_FireDemonRoarsFightsByPhaseAndDies()
    {
        var d = Demon(3000);
        var (trigger, start) = Arena<StartFireDemon>();
        start.demon = d.gameObject;
        Host.Frame(1 / 60f);
        Enter(trigger, l.hero);
        Play(1.2f);
        Assert.True(d.roar);
        // With no difficulty set by the test, 3000 health gives phase thresholds of 2000 and 1000;
        // the theory below expects 1000 and 500 at difficulty 1, and 4000 and 2000 at 3.
        Assert.Equal((2000f, 1000f), (d.healthForLevel_2, d.healthForLevel_3));
        Play(0.2f);
        Assert.Contains("deadSound", Clips);
        Play(1f);
        Assert.True(d.cooldown && !d.roar);

        Flags(d, "Magic_1");
        Play(1.0f);
        // Missle counts add up over the test: Magic_1 makes 5 in phase one, Magic_2 adds 6 for 11,
        // and Magic_1 then adds 5 in phase two (to 16) and 7 in phase three (to 23).
        Assert.Equal(2, Count("Missle"));
        Play(0.75f);
        Assert.Equal(5, Count("Missle"));
        Assert.False(d.Magic_1);

        Flags(d, "Magic_2");
        Play(2.05f);
        Assert.Equal(11, Count("Missle"));
        Assert.False(d.Magic_2);

        Flags(d, "dash");
        float x = d.transform.position.x;
        Play(0.25f);
        Assert.Equal(x, d.transform.position.x);
        Play(0.5f);
        Assert.True(d.transform.position.x < x - 3);

        // Forcing cooldown first lets the check see the phase change clear it: 1500 is below the
        // 2000 threshold, so one frame must raise the level to 2 and start a roar; 900, below
        // 1000, later gives level 3.
        Flags(d, "cooldown");
        d.GetComponent<EnemyStats>().Health = 1500;
        Host.Frame(1 / 60f);
        Assert.True(d.level == 2 && d.roar && d.particle_1.activeSelf && !d.cooldown);
        Play(1.1f);
        Flags(d, "Magic_1");
        Play(0.65f);
        Assert.Equal(16, Count("Missle"));

        Flags(d, "cooldown");
        d.GetComponent<EnemyStats>().Health = 900;
        Host.Frame(1 / 60f);
        Assert.True(d.level == 3 && d.Two_particle_9.activeSelf);
        Play(1.1f);
        Flags(d, "Magic_1");
        Play(0.65f);
        Assert.Equal(23, Count("Missle"));

        d.GetComponent<EnemyStats>().Health = 0;
        Host.Frame(1 / 60f);
        Assert.False(d.lava.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(50, l.stats.currentExp);
        Play(2.1f);
        Assert.True(d.seal.activeSelf);
        Assert.False(d.fairy.activeSelf || d.lastWeapon.activeSelf);
    }

    [Theory]
    [InlineData(1, 1000f, 500f)]
    [InlineData(3, 4000f, 2000f)]
    public void B5_PhaseThresholdsFollowTheDifficulty(int difficulty, float second, float third)
    {
        PlayerPrefs.SetInt("difLvl", difficulty);
        var d = Demon(3000);
        d.enabled = true;
        Host.Frame(1 / 60f);
        Assert.Equal((second, third), (d.healthForLevel_2, d.healthForLevel_3));
    }

    [Theory]
    [InlineData(0, "fairy")]
    [InlineData(1, "lastWeapon")]
    [InlineData(2, "complete")]
    public void B5_BossRushRewardFollowsTheStage(int stage, string reward)
    {
        Shops();
        PlayerPrefs.SetInt("bossRush", stage);
        var d = Demon(100);
        d.bossRush = true; d.enabled = true;
        Host.Frame(1 / 60f);
        d.GetComponent<EnemyStats>().Health = 0;
        // Each reward must still be hidden at 1.9 s after death and shown by 2.1 s: stage 0 gives
        // the fairy, 1 the last weapon, and 2 completes the rush.
        Play(1.9f);
        Assert.False(d.fairy.activeSelf || d.lastWeapon.activeSelf || d.lvlCompMaxLVL.gameObject.activeSelf);
        Play(0.2f);
        Assert.Equal(reward == "fairy", d.fairy.activeSelf);
        Assert.Equal(reward == "lastWeapon", d.lastWeapon.activeSelf);
        Assert.Equal(reward == "complete", d.lvlCompMaxLVL.gameObject.activeSelf);
        if (reward == "complete")
        {
            Assert.Equal(35050, l.stats.currentExp);
            Assert.Equal(3, PlayerPrefs.GetInt("bossRush"));
            Assert.Equal(1, PlayerPrefs.GetInt("level_1"));
        }
    }

    [Fact]
    public void B6_BossRushTeleportMovesToTheNextArena()
    {
        var places = new[] { 100f, 200f, 300f };
        foreach (var variant in new[] { "", "four", "five" })
        {
            var left = new GameObject("LeftBound"); var right = new GameObject("RightBound");
            var t = Add<BossRushTeleport>(Level.Body("Teleport", "Untagged"));
            t.hero = l.hero; t.leftPoint = left; t.rightPoint = right;
            t.fourlevel = variant == "four"; t.fivelevel = variant == "five";
            t.sky = new GameObject("Sky"); t.sky.SetActive(false);
            float at = places[variant.Length / 4];
            t.nextPlaceHeroPosition = Level.Point("HeroPlace", at); t.nextPlaceCamPosition = Level.Point("CamPlace", at + 1);
            t.nextPlaceLeftPointPosition = Level.Point("LeftPlace", at - 40); t.nextPlaceRightPointPosition = Level.Point("RightPlace", at + 40);
            hc.CamFollow = variant == "four";
            Enter(t.gameObject, l.hero);
            Assert.Equal((at, at + 1), (l.hero.transform.position.x, l.cam.transform.position.x));
            // CamFollow starts true only for the four variant, and the teleport must flip it: off
            // after the fourth-level arena, on after the others.
            Assert.Equal(variant != "four", hc.CamFollow);
            // The four variant must leave the left bound where it was made, at x 0; the others
            // move it to 40 left of the arena's place.
            Assert.Equal(variant == "four" ? 0 : at - 40, left.transform.position.x);
            Assert.Equal(variant == "five", t.sky.activeSelf);
        }
    }
}
