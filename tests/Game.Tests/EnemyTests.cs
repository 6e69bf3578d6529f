/*
 * Scene tests for enemies, their missiles, traps and scripted creatures. Each test builds objects
 * with the shared level and host helpers and runs time with Host.Frame or Play. It then checks
 * positions, animator flags, stats, spawned object counts and the names of recorded audio clips.
 * Trigger and collision contacts are sent by hand through Enter, Stay or Exit, so each test sets
 * the order of contacts itself. Several tests run one frame after wiring fields and before the
 * first contact. Clip lists and object counts are compared exactly, so an extra sound or spawn
 * makes a test fail.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    /// <summary>
    /// The rows expect difficulty 1 to halve values (health 30 to 15, damage 5 to 2, trap 7 to 4),
    /// 2 to keep them and 3 to double them, for enemy stats, missile damage and trap damage alike.
    /// </summary>
    [Theory]
    [InlineData(1, 2f, 15f, 2f, 4f)]
    [InlineData(3, 10f, 60f, 10f, 14f)]
    [InlineData(2, 5f, 30f, 5f, 7f)]
    public void E1_DifficultyScalesEnemiesMissilesAndTraps(int difficulty, float damage, float health, float missile, float trap)
    {
        // The difficulty is stored before anything is created, and the scaled values are read
        // after a single frame.
        PlayerPrefs.SetInt("difLvl", difficulty);
        var enemy = l.Enemy("Enemy", 30, 5, 5);
        var m = Missile(EnemyMissle.MissleType.Damage);
        m.GetComponent<EnemyMissle>().missleDamage = 5;
        var spikes = new GameObject("Spikes");
        Add<ObjectDamage>(spikes).Damage = 7;
        Host.Frame(1 / 60f);
        var stats = enemy.GetComponent<EnemyStats>();
        Assert.Equal((damage, health), (stats.damage, stats.Health));
        Assert.Equal(missile, m.GetComponent<EnemyMissle>().missleDamage);
        Assert.Equal(trap, spikes.GetComponent<ObjectDamage>().Damage);
    }

    [Fact]
    public void E2_WalkingEnemyPatrolsThenDiesDroppingCoinsOnce()
    {
        // Patrol is checked by position: after 2.5 s the enemy lies between 9.7 and 11.5, and half
        // a second later it has moved further right.
        var enemy = l.WalkEnemy(30, 14);
        Play(2.5f);
        float x = enemy.transform.position.x;
        Assert.InRange(x, 9.7f, 11.5f);
        Play(0.5f);
        Assert.True(enemy.transform.position.x > x);
        // Zeroing health and running one frame is enough for death: the Dead flag, a disabled
        // collider, 15 experience, the death clip and three coins all appear in that frame.
        enemy.GetComponent<EnemyStats>().Health = 0;
        Host.Frame(1 / 60f);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Dead"));
        Assert.False(enemy.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(15, l.stats.currentExp);
        Assert.Contains("enemyDead", Clips);
        // Coins are matched by name, so any other object called Coin would change the count.
        var coins = Host.Objects.Where(g => g.name == "Coin").ToList();
        Assert.Equal(3, coins.Count);
        Assert.All(coins, c => Assert.Equal(l.hero, c.GetComponent<GetGold>().hero));
        // After 0.3 s the three coins sit at three different x positions, so they are scattered
        // rather than stacked.
        Play(0.3f);
        Assert.Equal(3, coins.Select(c => c.transform.position.x).Distinct().Count());
        // About a second after death the enemy is gone and experience is still 15, so the reward
        // was given once.
        Play(0.75f);
        Assert.True(enemy == null);
        Assert.Equal(15, l.stats.currentExp);
        Enter(coins[0], l.hero);
        Assert.Equal(1, l.stats.gold);
    }

    /// <summary>
    /// Builds an untagged zone carrying a WalkAgrEnemy for the given enemy: patrol points at -20
    /// and 40, walk speed 2, chase speed 6 for 1 s, attack range 3 with a 0.5 s animation, and
    /// rewards of 20 experience, coins and a Smoke effect at the enemy. Returns the zone and hands
    /// the component back through agr.
    /// </summary>
    GameObject Aggressive(GameObject enemy, out WalkAgrEnemy agr)
    {
        var trigger = Level.Body("AgrZone", "Untagged");
        agr = Add<WalkAgrEnemy>(trigger);
        agr.hero = l.hero; agr.enemy = enemy; agr.speed = 2; agr.agrSpeed = 6; agr.agrDuration = 1; agr.agrSound = new AudioClip("roar");
        agr.leftPoint = Level.Point("Left", -20); agr.rightPoint = Level.Point("Right", 40);
        agr.AttackingRange = 3; agr.AttackAnimationTime = 0.5f;
        agr.bonusExp = 20; agr.timerDead = 1; agr.deadSound = new AudioClip("enemyDead"); agr.gold = l.Pickup("Coin", true);
        agr.deadEffect = Host.Template("Smoke"); agr.deadEffectSpawn = enemy.transform;
        return trigger;
    }

    [Fact]
    public void E3_AggressiveEnemyRunsWhenTheHeroIsNearThenWalksAgain()
    {
        var enemy = l.Enemy("Enemy", 30, 5, 10);
        var trigger = Aggressive(enemy, out var agr);
        Host.Frame(1 / 60f);
        Stay(trigger, l.hero);
        Assert.True(agr.agr);
        Assert.Contains("roar", Clips);
        float x = enemy.transform.position.x;
        // At chase speed 6 for 0.5 s the enemy covers about 3 units toward the hero, hence the 2.7
        // to 3.3 window on the leftward distance.
        Play(0.5f);
        Assert.InRange(x - enemy.transform.position.x, 2.7f, 3.3f);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Run"));
        // Another 0.55 s takes the chase past its 1 s duration, so it ends and the enemy walks
        // again.
        Play(0.55f);
        Assert.False(agr.agr);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Walk"));
        enemy.GetComponent<EnemyStats>().Health = 0;
        Host.Frame(1 / 60f);
        Assert.Equal((20, 1, 3), (l.stats.currentExp, Count("Smoke"), Count("Coin")));
        // After the 1 s death timer both the enemy and its zone are destroyed.
        Play(1);
        Assert.True(enemy == null && trigger == null);
    }

    [Fact]
    public void E3_AnAttackingEnemyStandsAndAttacksWithinRange()
    {
        var enemy = l.Enemy("Enemy", 30, 5, 2);
        var trigger = Aggressive(enemy, out var agr);
        // With Attacking set and the hero within range 3, the enemy holds its position and plays
        // Attack instead of running.
        agr.Attacking = true;
        Host.Frame(1 / 60f);
        Stay(trigger, l.hero);
        Host.Frame(1 / 60f);
        float x = enemy.transform.position.x;
        Play(0.3f);
        Assert.Equal(x, enemy.transform.position.x);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Attack"));
        // After 0.6 s in all, the 0.5 s attack animation is over, Attack is false and the chase
        // flag is cleared.
        Play(0.3f);
        Assert.False(enemy.GetComponent<Animator>().GetBool("Attack"));
        Assert.False(agr.agr);
    }

    [Fact]
    public void E4_FiringEnemyFiresOneMissilePerAttackWhileTheHeroIsInside()
    {
        var enemy = l.Enemy("Turret", 30, 5, 8);
        // A stationary firing enemy: an attack lasts 1 s, releases its missile 0.5 s in and is
        // followed by a 1 s cooldown, so shots come every 2 s while the hero stays inside.
        var trigger = Level.Body("FireZone", "Untagged");
        var f = Add<StandFiringEnemy>(trigger);
        f.enemy = enemy; f.missle = Missile(EnemyMissle.MissleType.Damage, 0, true);
        f.missleSpawn = enemy.transform; f.missleSpawnSound = new AudioClip("shot");
        f.attackAnimDuration = 1; f.missleInAttackTime = 0.5f; f.cooldown = 1; f.Rotating = true;
        f.bonusExp = 5; f.timerDead = 1; f.gold = l.Pickup("Coin", true); f.deadSound = new AudioClip("enemyDead");
        Host.Frame(1 / 60f);
        Enter(trigger, l.hero);
        Play(0.6f);
        Assert.Equal(1, Count("Missle"));
        var shot = Host.Objects.Last(g => g.name == "Missle").GetComponent<EnemyMissle>();
        Assert.Equal((l.hero, enemy), (shot.hero, shot.enemy));
        Assert.Contains("shot", Clips);
        // Vectors are compared as formatted strings, which rounds away tiny float differences;
        // with Rotating on, the enemy faces +x.
        Assert.Equal(new Vector3(1, 0, 0).ToString(), enemy.transform.right.ToString());
        // Timeline: first missile at 0.5 s, second at 2.5 s, so one exists at 1.9 s and two at 2.6
        // s.
        Play(1.3f);
        Assert.Equal(1, Count("Missle"));
        Play(0.7f);
        Assert.Equal(2, Count("Missle"));
        // No shots are fired while the hero is disabled, nor after the hero leaves the zone.
        hc.disabled = true;
        Play(2.5f);
        Assert.Equal(2, Count("Missle"));
        hc.disabled = false;
        Exit(trigger, l.hero);
        Play(2.5f);
        Assert.Equal(2, Count("Missle"));
        enemy.GetComponent<EnemyStats>().Health = 0;
        Host.Frame(1 / 60f);
        Assert.Equal((5, 3), (l.stats.currentExp, Count("Coin")));
        Host.Frame(1 / 60f);
        Assert.False(enemy.GetComponent<Animator>().GetBool("Idle"));
    }

    [Fact]
    public void E5_MissilesHurtWebOrFreezeTheHero()
    {
        Host.Frame(1 / 60f);
        var enemy = new GameObject("Spider");
        // A Damage missile takes 10 health, records the missile's enemy as the source, plays the
        // break clip before the hurt clip and is destroyed on the next frame.
        var hit = Missile(EnemyMissle.MissleType.Damage);
        hit.GetComponent<EnemyMissle>().enemy = enemy;
        Enter(hit, l.hero);
        Assert.Equal(90, l.stats.health);
        Assert.True(hc.DamageTaken);
        Assert.Equal(enemy, hc.enemyDT);
        Assert.Equal(new[] { "missleBreak", "hurt" }, Clips);
        Host.Frame(1 / 60f);
        Assert.True(hit == null);

        hc.DamageTaken = false;
        // The web also costs 10 health and disables the hero with DisabledType 0.
        Enter(Missile(EnemyMissle.MissleType.SpiderwebDisabled), l.hero);
        Assert.True(hc.disabled);
        Assert.Equal(0, l.hero.GetComponent<Animator>().GetFloat("DisabledType"));
        Assert.Equal(80, l.stats.health);
        // A freezing hit while DamageTaken is still set costs 10 more and sets three disabling
        // clicks, yet one frame later the hero is no longer disabled.
        Enter(Missile(EnemyMissle.MissleType.Freezing), l.hero);
        Assert.Equal(70, l.stats.health);
        Assert.True(hc.DamageTaken);
        Assert.Equal(3, hc.numberOfDisabledClicks);
        Host.Frame(1 / 60f);
        Assert.False(hc.disabled);

        // With both damage flags cleared, a freezing hit disables the hero with DisabledType 1.
        hc.DamageTaken = false; hc.DamageTakenCooldown = false;
        Enter(Missile(EnemyMissle.MissleType.Freezing), l.hero);
        Assert.Equal(1, l.hero.GetComponent<Animator>().GetFloat("DisabledType"));
        Assert.True(hc.disabled);
    }

    [Fact]
    public void E5_FreeCeilingAndGroundedMissilesBreakOnTheirSurfaces()
    {
        Host.Frame(1 / 60f);
        // Plain missiles break on Box, Wall, Spikes and Ground tags; a ceiling missile ignores
        // Wall and a grounded one ignores Ground.
        var free = Enumerable.Range(0, 4).Select(_ => Missile(EnemyMissle.MissleType.Damage)).ToList();
        var ceiling = Missile(EnemyMissle.MissleType.Damage);
        var grounded = Missile(EnemyMissle.MissleType.Damage);
        ceiling.GetComponent<EnemyMissle>().ceiling = true;
        grounded.GetComponent<EnemyMissle>().grounded = true;
        var surfaces = new[] { "Box", "Wall", "Spikes", "Ground" }.Select(t => Level.Body(t, t)).ToList();
        for (int i = 0; i < 4; i++) Enter(free[i], surfaces[i]);
        Enter(ceiling, surfaces[1]);
        Enter(grounded, surfaces[3]);
        Host.Frame(1 / 60f);
        Assert.All(free, m => Assert.True(m == null));
        Assert.True(ceiling != null && grounded != null);
        // Swapping surfaces breaks both, giving six MissleBreak objects: four plain and two
        // special.
        Enter(ceiling, surfaces[3]);
        Enter(grounded, surfaces[1]);
        Host.Frame(1 / 60f);
        Assert.True(ceiling == null && grounded == null);
        Assert.Equal(6, Count("MissleBreak"));
    }

    [Fact]
    public void E6_CobraMovesUntilThePlayerReachesTheGate()
    {
        var cobra = new GameObject("Cobra");
        cobra.AddComponent<Animator>();
        var mover = new GameObject("CobraPath");
        mover.AddComponent<Animator>();
        var c = Add<CobraController>(mover);
        c.cobra = cobra; c.move = true; c.speed = 3;
        var gate = new GameObject("Gate");
        gate.AddComponent<Animator>().enabled = false;
        var trigger = Level.Body("GateTrigger", "Untagged");
        var a = Add<CobraActive>(trigger);
        a.gate = gate; a.cobra = mover;
        // One second at speed 3 puts the cobra at about x = 3, walking, with the path's own
        // animator off.
        Play(1);
        Assert.Equal(3, cobra.transform.position.x, 1);
        Assert.True(cobra.GetComponent<Animator>().GetBool("Walk"));
        Assert.False(mover.GetComponent<Animator>().enabled);
        // The gate trigger ignores the ground; the hero enables the gate animator and halts the
        // cobra where it stands.
        Enter(trigger, l.ground);
        Assert.True(c.move);
        Enter(trigger, l.hero);
        Play(0.5f);
        Assert.True(gate.GetComponent<Animator>().enabled);
        Assert.Equal(3, cobra.transform.position.x, 1);
        Assert.False(cobra.GetComponent<Animator>().GetBool("Walk"));
        // Setting move again and re-entering leaves it set, so the gate acts only once.
        c.move = true;
        Enter(trigger, l.hero);
        Assert.True(c.move);
    }

    [Fact]
    public void E7_CrocodileStartsLateAndSplashesWhenEnemiesCross()
    {
        // The crocodile animator starts off and is enabled once startAnim of 1 s has passed;
        // splash sounds need the hero within 10 units.
        var croc = new GameObject("Crocodile");
        croc.transform.position = new Vector3(7, 0, 0);
        var anim = new GameObject("CrocodileAnim").AddComponent<Animator>();
        anim.enabled = false;
        var water = Level.Body("Water", "Untagged", 0, -3);
        var w = Add<CrocodileWaterSplashes>(water);
        w.animator = anim.gameObject; w.startAnim = 1; w.Crocodile = croc; w.Splash = Host.Template("Splash");
        w.hero = l.hero; w.splashSound = new AudioClip("splash"); w.needDistanceToSound = 10;
        var enemy = l.Enemy("Enemy", 30, 5, 0);
        Host.Frame(1 / 60f);
        Enter(water, enemy);
        Assert.Empty(Clips);
        Play(0.5f);
        Assert.False(anim.enabled);
        Enter(water, enemy);
        Enter(water, l.hero);
        Assert.Equal(2, Count("Splash"));
        // The newest splash is at (7, -1, 0), and only one splash clip played.
        Assert.Equal(new Vector3(7, -1, 0).ToString(), Host.Objects.Last(g => g.name == "Splash").transform.position.ToString());
        Assert.Equal(new[] { "splash" }, Clips);
        // Elapsed time now passes 1 s, so the crocodile animator is on.
        Play(0.5f);
        Assert.True(anim.enabled);
        // At x = 30, beyond the 10 unit sound distance, a new splash adds no clip.
        l.hero.transform.position = new Vector3(30, 0, 0);
        Host.Frame(1 / 60f);
        Enter(water, enemy);
        Assert.Single(Clips);
    }
}
