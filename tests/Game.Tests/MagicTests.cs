/*
 * Tests the hero's spells against one enemy that starts with 30 health, checking mana costs,
 * damage, cooldowns and which targets each spell affects. Mana checks start from 50 and health
 * checks from 30, so most expected values are a subtraction, such as 30 − 12 = 18 for a fireball.
 * Projectile builds the fireball and fairy-star templates that the spell components clone. Box and
 * Missile supply extra targets, so tests can show that boxes are counted once and enemy missiles
 * are destroyed. Timed phases are checked by stepping the clock in slices and asserting between
 * them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MagicTests : SceneTest
{
    HeroMagic m => l.magic;
    GameObject enemy;
    /// <summary>
    /// Read fresh on each access, so assertions see the enemy's current health.
    /// </summary>
    float health => enemy.GetComponent<EnemyStats>().Health;

    public MagicTests()
    {
        // The enemy begins with 30 health, which the first flash assertion confirms.
        enemy = l.Enemy("Enemy", 30, 10, 5);
        Host.Frame(1 / 60f);
    }

    /// <summary>A fireball or fairy star template, as its prefab holds it.</summary>
    GameObject Projectile(string name, Fireball.MissleType type)
    {
        var p = Host.Template(name);
        p.AddComponent<BoxCollider2D>();
        var f = p.AddComponent<Fireball>();
        // Each projectile gets the same Burst effect and burst clip, so a Burst count tracks how
        // many projectiles broke in these tests.
        f.type = type; f.fireballDestroy = Host.Template("Burst"); f.destroySound = new AudioClip("burst");
        return p;
    }

    [Fact]
    public void M1_FireballWindsUpSpawnsAtThePeakAndPaysAtTheEnd()
    {
        m.fireballObj = Projectile("Fireball", Fireball.MissleType.Fireball);
        m.fireballSpawn = Level.Point("FireballSpawn", 1, l.hero.transform);
        m.fireballCast = new AudioClip("cast"); m.fireballDamage = 12; m.fireballManaCost = 10;
        // The cast runs in phases. At 0.1 s the sword is put away and no fireball exists yet. By
        // 0.25 s the fireball exists and the cast clip has played while mana is still 50. By 0.5 s
        // the 10 mana is taken and the sword is back.
        m.UseFireball();
        Play(0.1f);
        Assert.False(l.sword.activeSelf);
        Assert.Equal(0, Count("Fireball"));
        Play(0.15f);
        var fireball = Host.Objects.Single(g => g.name == "Fireball");
        // The spawned fireball is linked to the hero that cast it.
        Assert.Equal(l.hero, fireball.GetComponent<Fireball>().hero);
        Assert.Contains("cast", Clips);
        Assert.Equal(50, l.stats.mana);
        Play(0.25f);
        Assert.Equal(40, l.stats.mana);
        Assert.True(l.sword.activeSelf && !m.Fireball && !hc.useMovingMagic);
        // A hit takes 30 − 12 = 18, shows −12, destroys the fireball and leaves one Burst.
        Enter(fireball, enemy);
        Host.Frame(1 / 60f);
        Assert.Equal(18, health);
        Assert.Equal("-12", Host.Objects.Last(g => g.name == "EnemyDamageText").GetComponent<Text>().text);
        Assert.True(fireball == null);
        Assert.Equal(1, Count("Burst"));
    }

    [Fact]
    public void M1_FireballBreaksBoxesMissilesAndOnGroundOrWall()
    {
        var template = Projectile("Fireball", Fireball.MissleType.Fireball);
        var part = Level.Body("Tail", "EnemyPart");
        // The tail passes damage on to the enemy it is linked to.
        Add<EnemyParts>(part).enemy = enemy;
        m.fireballDamage = 12;
        var box = Box(3);
        var missile = Missile(EnemyMissle.MissleType.Damage, 3);
        // One fresh fireball per target: the enemy part, box, missile, ground and wall each stop
        // one, while the untagged object does not.
        foreach (var target in new[] { part, box, missile, l.ground, Level.Body("Wall", "Wall"), Level.Body("Air", "Untagged") })
        {
            var fireball = Object.Instantiate(template, new Vector3(3, 0, 0), Quaternion.identity);
            fireball.GetComponent<Fireball>().hero = l.hero;
            Enter(fireball, target);
        }
        Host.Frame(1 / 60f);
        // 18 shows that the tail passed one 12-point hit to the enemy; five Bursts and one
        // remaining fireball match the five targets that stop a fireball.
        Assert.Equal(18, health);
        Assert.Equal(1, l.levelComp.GetComponent<LevelComplete>().boxes);
        Assert.True(missile == null);
        Assert.Equal(5, Count("Burst"));
        Assert.Equal(1, Count("Fireball"));
    }

    [Fact]
    public void M2_FlashPaysAtOnceHitsEachEnemyOnceAndCoolsDown()
    {
        var flash = Level.Body("Flash", "Untagged");
        var fl = Add<FlashLightning>(flash);
        fl.hero = l.hero; fl.damageSound = new AudioClip("zap");
        m.flashManaCost = 15; m.flashDamage = 8; m.flashSound = new AudioClip("flash");
        var box = Box(3);
        var missile = Missile(EnemyMissle.MissleType.Damage, 3);
        // Before the spell is cast, the flash object does no damage.
        Enter(flash, enemy);
        Assert.Equal(30, health);
        m.UseFlashLightning();
        // The 15 mana is taken at once: 50 − 15 = 35.
        Assert.Equal(35, l.stats.mana);
        // Two contacts with the enemy still deal 8 once, 30 − 8 = 22, the box is counted once and
        // the missile is gone by 0.1 s.
        foreach (var target in new[] { enemy, enemy, box, missile }) Enter(flash, target);
        Assert.Equal(22, health);
        Assert.Equal(1, l.levelComp.GetComponent<LevelComplete>().boxes);
        Play(0.1f);
        Assert.True(missile == null);
        Assert.True(l.hero.GetComponent<Animator>().GetBool("Flash"));
        // The hero's Flash animation starts at once, but the flash clip only sounds between 0.1
        // and 0.25 s.
        Assert.DoesNotContain("flash", Clips);
        Play(0.15f);
        Assert.Contains("flash", Clips);
        Play(0.3f);
        // By 0.55 s the spell has ended and the enemy's hit mark is cleared, yet an immediate
        // recast is refused; after another 0.5 s it works and the enemy can be hit again, 22 − 8 =
        // 14.
        Assert.False(m.flash || hc.useUnMoveMagic || enemy.GetComponent<enemyDamageTaken>().flash);
        m.UseFlashLightning();
        Assert.False(m.flash);
        Play(0.5f);
        m.UseFlashLightning();
        Assert.True(m.flash);
        Enter(flash, enemy);
        Assert.Equal(14, health);
    }

    [Fact]
    public void M3_DashFloatsTheHeroHurtsOnceAndShieldsHimFromHits()
    {
        m.dashManaCost = 10; m.dashDamage = 9;
        var rb = l.hero.GetComponent<Rigidbody2D>();
        rb.velocity = new Vector2(3, 3);
        m.UseDash();
        // Dash pays its 10 mana at once, 50 − 10 = 40, and after a frame the hero floats with
        // gravity and velocity zeroed.
        Assert.Equal(40, l.stats.mana);
        Host.Frame(1 / 60f);
        Assert.Equal((0f, 0f, 0f), (rb.gravityScale, rb.velocity.x, rb.velocity.y));
        var box = Box(3);
        var missile = Missile(EnemyMissle.MissleType.Damage, 3);
        // Stay contacts with the enemy twice, a box and a missile: the enemy loses 9 only once, 30
        // − 9 = 21, and the box counts once.
        foreach (var target in new[] { enemy, enemy, box, missile }) Stay(l.hero, target);
        // A missile hitting the dashing hero does no harm, so health stays 100.
        Enter(Missile(EnemyMissle.MissleType.Damage, 0), l.hero);
        Assert.Equal(21, health);
        Assert.Equal(100, l.stats.health);
        Assert.Equal(1, l.levelComp.GetComponent<LevelComplete>().boxes);
        // After 0.4 s the dash has ended and gravity is back to 1.
        Play(0.4f);
        Assert.True(missile == null);
        Assert.False(m.dash || hc.useUnMoveMagic);
        Assert.Equal(1, rb.gravityScale);
    }

    [Fact]
    public void M4_FlameFollowsTheTrunkBurnsEnemiesAndCostsManaPerSecond()
    {
        var flame = m.flameObject;
        flame.AddComponent<BoxCollider2D>();
        // The flaming component is the one the flame object already carries.
        var f = flame.GetComponent<flaming>();
        f.flamingSound = new AudioClip("flame"); f.pereodicSound = 0.5f;
        m.flameDamage = 4; m.flameManaCostPerSec = 5; m.flameDamageSound = new AudioClip("burn");
        m.flameButtonOff.gameObject.SetActive(false);
        m.UseFlame();
        Assert.True(flame.activeSelf && m.flameButtonOff.gameObject.activeSelf);
        Assert.False(m.flameButtonOn.gameObject.activeSelf);
        l.hero.transform.position = new Vector3(2, 1, 0);
        Stay(flame, enemy);
        Stay(flame, Box(2));
        // After 0.4 s the flame sits at the top of the trunk and has not hurt the enemy yet. By
        // 0.6 s it has dealt 4, 30 − 4 = 26, and by 1.6 s it has dealt 8 in all, leaving 22.
        Play(0.4f);
        Assert.Equal(l.magic.TopTrunk.position.ToString(), flame.transform.position.ToString());
        Assert.Equal(30, health);
        Assert.Equal(1, l.levelComp.GetComponent<LevelComplete>().boxes);
        Play(0.2f);
        Assert.Equal(26, health);
        Play(1f);
        Assert.Equal(22, health);
        // Mana 45 at 1.6 s shows one 5-point charge so far, and the flame clip, with a 0.5 s
        // period, has played at least three times.
        Assert.Equal(45, l.stats.mana);
        Assert.True(Clips.Count(c => c == "flame") >= 3);
        // Once the enemy leaves the flame, a further second costs it nothing.
        Exit(flame, enemy);
        Play(1f);
        Assert.Equal(22, health);
        Stay(flame, enemy);
        // Switching off hides the flame, clears the enemy's burning flag and brings back the on
        // button.
        m.UseFlameOff();
        Host.Frame(1 / 60f);
        Assert.False(flame.activeSelf || enemy.GetComponent<EnemyStats>().flaming);
        Assert.True(m.flameButtonOn.gameObject.activeSelf);
        m.UseFlame();
        // With mana at 0 the flame goes out on the next frame.
        l.stats.mana = 0;
        Host.Frame(1 / 60f);
        Assert.False(m.flame || flame.activeSelf);
    }

    [Fact]
    public void M5_IceThornsSpawnAlongTheGroundAndEachHitsOnce()
    {
        var spawner = Host.Template("IceSpawner");
        spawner.AddComponent<BoxCollider2D>();
        var s = spawner.AddComponent<IceThornSpawning>();
        s.pereodicSpawn = 0.1f; s.spawnSound = new AudioClip("ice");
        s.IcoThorn = Host.Template("Thorn");
        s.IcoThorn.AddComponent<BoxCollider2D>();
        s.IcoThorn.AddComponent<IceThornDamage>();
        m.IceThornsSpawningObject = spawner; m.IceThornsSpawn = Level.Point("IceSpawn", 1, l.hero.transform);
        m.IceThornManaCost = 10; m.IceThornDamage = 6;
        // Without ground the cast is refused; Ground then gives the hero footing, and the second
        // cast pays 10, 50 − 10 = 40.
        m.UseIceThorns();
        Assert.False(m.IceThorns);
        Ground();
        Host.Frame(1 / 60f);
        m.UseIceThorns();
        Assert.Equal(40, l.stats.mana);
        Play(0.5f);
        var line = Host.Objects.Single(g => g.name == "IceSpawner");
        // Fifteen frames of 1/60 s on the ground, 0.25 s in all, with a 0.1 s period produce two
        // thorns.
        for (int i = 0; i < 15; i++) { Stay(line, l.ground); Host.Frame(1 / 60f); }
        Assert.Equal(2, Count("Thorn"));
        Assert.Contains("ice", Clips);
        var thorn = Host.Objects.First(g => g.name == "Thorn");
        Enter(thorn, enemy);
        // A thorn hits the enemy once: 30 − 6 = 24.
        Enter(thorn, enemy);
        Assert.Equal(24, health);
        var next = Host.Objects.Last(g => g.name == "Thorn");
        var missile = Missile(EnemyMissle.MissleType.Damage, 3);
        Enter(next, missile);
        // The next thorn destroys the missile, but the box it touches is not counted, so the box
        // total stays 0.
        Enter(next, Box(3));
        // Losing ground contact destroys the spawner.
        Exit(line, l.ground);
        Host.Frame(1 / 60f);
        Assert.True(line == null && missile == null);
        Assert.Equal(0, l.levelComp.GetComponent<LevelComplete>().boxes);
    }

    [Fact]
    public void M5_TheSpawnerStopsAtAWallAndWithoutGround()
    {
        var template = Host.Template("IceSpawner");
        template.AddComponent<BoxCollider2D>();
        template.AddComponent<IceThornSpawning>().pereodicSpawn = 0.1f;
        var atWall = Object.Instantiate(template, new Vector3(0, 0, 0), Quaternion.identity);
        // Two clones: one touches a wall, the other never touches ground; both are gone within 0.1
        // s.
        var inAir = Object.Instantiate(template, new Vector3(0, 0, 0), Quaternion.identity);
        Enter(atWall, Level.Body("Wall", "Wall"));
        Play(0.1f);
        Assert.True(atWall == null && inAir == null);
    }

    [Fact]
    public void M6_ShieldCostsManaAndAbsorbsOneMissileOrSpike()
    {
        m.MagicShieldObject = new GameObject("Shield");
        m.MagicShieldDestroy = Host.Template("ShieldBreak");
        m.MagicShieldManaCostPerSec = 5; m.MagicShieldDestroySound = new AudioClip("shieldBreak");
        // The shield charges 5 mana per second: 50 − 5 = 45 after 1.05 s.
        m.UseMagicShield();
        Assert.True(m.MagicShield && m.MagicShieldButtonOff.gameObject.activeSelf && !m.MagicShieldButtonOn.gameObject.activeSelf);
        Play(1.05f);
        Assert.Equal(45, l.stats.mana);
        // A missile breaks the shield instead of hurting the hero: health stays 100, the shield is
        // off and the break clip plays.
        Enter(Missile(EnemyMissle.MissleType.Damage), l.hero);
        Assert.Equal(100, l.stats.health);
        Assert.False(m.MagicShield || m.MagicShieldObject.activeSelf);
        Assert.Contains("shieldBreak", Clips);

        hc.DamageTakenCooldown = false;
        m.UseMagicShield();
        var spikes = Level.Body("Spikes", "Spikes");
        Add<ObjectDamage>(spikes).Damage = 7;
        // Spike contact while shielded also deals nothing and spawns a second ShieldBreak.
        Level.Contact(l.hero, "OnCollisionStay2D", spikes);
        Assert.Equal(100, l.stats.health);
        Assert.Equal(2, Count("ShieldBreak"));

        m.UseMagicShield();
        // Switching off brings back the on button.
        m.UseMagicShieldOff();
        Assert.True(m.MagicShieldButtonOn.gameObject.activeSelf);
        m.UseMagicShield();
        // A shield left running with 0 mana turns off on the next frame.
        l.stats.mana = 0;
        Host.Frame(1 / 60f);
        Assert.False(m.MagicShield);
    }

    [Fact]
    public void M7_FairyFollowsTheHeroAndShootsStarsAtItsTarget()
    {
        m.Magic_8_Obj = new GameObject("FairyPoint");
        m.Fairy = new GameObject("Fairy");
        m.Fairy.AddComponent<Animator>();
        m.fairyTrigger = Level.Body("FairyTrigger", "Untagged");
        var f = Add<Fairy>(m.fairyTrigger);
        f.hero = l.hero; f.fairy = m.Fairy; f.starCast = new AudioClip("star");
        f.star = Projectile("Star", Fireball.MissleType.FairyStar);
        f.starsSpawn = Level.Point("StarSpawn", 0, m.fairyTrigger.transform);
        m.Magic_8_Point = Level.Point("Anchor", -1, l.hero.transform);
        m.FairyManaCostPerSec = 5; m.AttackPereodic = 0.5f; m.FairyStarDamage = 7;
        // All three fairy objects start hidden, so UseFairy can be seen showing them.
        foreach (var g in new[] { m.Magic_8_Obj, m.Fairy, m.fairyTrigger }) g.SetActive(false);
        m.UseFairy();
        Assert.True(m.Magic_8_Obj.activeSelf && m.Fairy.activeSelf && m.fairyTrigger.activeSelf);
        l.hero.transform.position = new Vector3(3, 2, 0);
        Play(0.5f);
        // With the hero at (3, 2), the anchor made with offset −1 pulls the fairy point to within
        // 1 of (2, 2), and the fairy stands on that point.
        Assert.True(Vector3.Distance(m.Magic_8_Obj.transform.position, new Vector3(2, 2, 0)) < 1);
        Assert.Equal(m.Magic_8_Obj.transform.position.ToString(), m.Fairy.transform.position.ToString());
        Stay(m.fairyTrigger, enemy);
        // 0.55 s after the enemy enters range, a star has been fired facing 45° downward toward
        // +x, and the star clip and the Attack animation flag are set.
        Play(0.55f);
        var star = Host.Objects.First(g => g.name == "Star");
        Assert.True(Vector3.Distance(star.transform.forward, new Vector3(0.7071f, -0.7071f, 0)) < 0.01f);
        Assert.Contains("star", Clips);
        Assert.True(m.Fairy.GetComponent<Animator>().GetBool("Attack"));
        // A star hit takes 7, 30 − 7 = 23, and mana has been charged.
        Enter(star, enemy);
        Assert.Equal(23, health);
        Assert.True(l.stats.mana < 50);
        // Once the enemy leaves range, no more stars are fired.
        Exit(m.fairyTrigger, enemy);
        int stars = Clips.Count(c => c == "star");
        Play(1f);
        Assert.Equal(stars, Clips.Count(c => c == "star"));
        Stay(m.fairyTrigger, enemy);
        // A dead enemy is dropped as target, the fairy stops shooting and goes back to Idle, and
        // an enemy marked NoTarget is never picked up.
        enemy.GetComponent<EnemyStats>().Health = 0;
        stars = Clips.Count(c => c == "star");
        Play(1f);
        Assert.Null(f.enemy);
        Assert.Equal(stars, Clips.Count(c => c == "star"));
        Assert.True(m.Fairy.GetComponent<Animator>().GetBool("Idle") && !m.Fairy.GetComponent<Animator>().GetBool("Attack"));
        enemy.GetComponent<EnemyStats>().NoTarget = true;
        Stay(m.fairyTrigger, enemy);
        Assert.Null(f.enemy);
        // With mana at 0 the fairy and its trigger are put away on the next frame.
        l.stats.mana = 0;
        Host.Frame(1 / 60f);
        Assert.False(m.FairyMagic || m.Fairy.activeSelf || m.fairyTrigger.activeSelf);
    }
}
