// The start: does the host's part of the engine for a small level built from the real scripts, then
// plays it at 60 frames a second with keys and contacts, printing a line a second.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The level's objects, as its scene would hold them.</summary>
public class Level
{
    /// <summary>
    /// The level's objects: Build fills all of them except enemy and coin, which stay null until
    /// Play creates them.
    /// </summary>
    public GameObject cam, hero, sword, groundCheck, ground, levelComp, enemy, coin;
    public HeroController controller;
    public HeroStats stats;
    public HeroMagic magic;

    /// <summary>Gives every empty Text, Image, Button, Slider and Canvas field of the script an object of its own.</summary>
    public static void Hud(object script)
    {
        // Only public instance fields are looked at. A field gets an object only when it is null
        // and its declared type is exactly one of the five listed, so values set before the call
        // are kept.
        foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            if (f.GetValue(script) == null && new[] { typeof(Text), typeof(Image), typeof(Button), typeof(Slider), typeof(Canvas) }.Contains(f.FieldType))
            {
                var ui = new GameObject(f.Name);
                // AddComponent is generic, so it is reached through reflection and closed over the
                // field's type. Each field gets a fresh object named after the field.
                f.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(f.FieldType).Invoke(ui, null));
            }
    }

    /// <summary>An object with a collider, as a contact's other side.</summary>
    public static GameObject Body(string name, string tag, float x = 0, float y = 0)
    {
        var g = new GameObject(name) { tag = tag };
        g.AddComponent<BoxCollider2D>();
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>Delivers a contact message to the receiver, as the engine's physics would: none where a collider is off.</summary>
    public static void Contact(GameObject receiver, string message, GameObject other)
    {
        var col = other.GetComponent<Collider2D>();
        // A receiver with no collider still gets the message; only a disabled collider on either
        // side stops it.
        if (!col.enabled || receiver.GetComponent<Collider2D>() is Collider2D own && !own.enabled) return;
        // Names containing "Collision", such as "OnCollisionStay2D", get the other side's collider
        // wrapped in a Collision2D, while trigger names such as "OnTriggerEnter2D" get the
        // collider itself.
        receiver.SendMessage(message, message.Contains("Collision") ? new Collision2D(col) : col);
    }

    /// <summary>A damage text template with the spawn point it appears at.</summary>
    public static Text TextTemplate(string name) => Host.Template(name).AddComponent<Text>();

    /// <summary>
    /// A named transform with only its x set; y and z stay 0, and the parent is optional.
    /// </summary>
    public static Transform Point(string name, float x, Transform parent = null)
    {
        var t = new GameObject(name).transform;
        t.parent = parent;
        t.position = new Vector3(x, 0, 0);
        return t;
    }

    /// <summary>
    /// Wires the hero, camera, level-complete object, sword, ground check and ground into one
    /// another. Enemies and loose pickups are added afterwards by Play or the tests.
    /// </summary>
    public static Level Build()
    {
        var l = new Level();
        l.cam = new GameObject("Camera");
        l.cam.AddComponent<AudioSource>();
        l.cam.AddComponent<SoundPlay>();

        l.hero = Body("Hero", "Player");
        l.hero.AddComponent<Animator>();
        l.hero.AddComponent<Rigidbody2D>();
        l.controller = l.hero.AddComponent<HeroController>();
        l.stats = l.hero.AddComponent<HeroStats>();
        l.magic = l.hero.AddComponent<HeroMagic>();
        var c = l.controller;
        c.cam = l.cam;
        c.Speed = 10; c.slideSpeed = 800; c.JumpVelocity = new Vector2(0, 20); c.JumpAccelerationTimer = 0.3f;
        c.levelNumber = "level_1";
        c.LeftEnd = Point("LeftEnd", -100); c.RightEnd = Point("RightEnd", 400);
        c.attackSound = new AudioClip("attack"); c.damageSound = new AudioClip("hit"); c.damageTakenSound = new AudioClip("hurt");
        c.jumpSound = new AudioClip("jump"); c.slideSound = new AudioClip("slide");
        // The explicit assignments after each Hud call replace whatever it filled, and the text
        // spawn then hangs under the canvas object.
        Hud(c);
        c.text = TextTemplate("DamageText");
        c.textSpawn = Point("TextSpawn", 0, c.canv.transform);
        var s = l.stats;
        s.damage = 10; s.maxHealth = 100; s.maxMana = 50; s.level = 1; s.NeedExp = 20;
        Hud(s);
        s.levelUpText = TextTemplate("LevelUpText");
        var m = l.magic;
        m.flameObject = new GameObject("Flame");
        m.flameObject.AddComponent<flaming>().hero = l.hero;
        m.TopTrunk = Point("TopTrunk", 0, l.hero.transform);
        Hud(m);

        l.levelComp = new GameObject("LevelComplete");
        var lc = l.levelComp.AddComponent<LevelComplete>();
        lc.hero = l.hero; lc.levelNumber = "level_1"; lc.MaxBoxes = 3;
        Hud(lc);
        c.levelComp = l.levelComp;

        // The sword and ground check are children of the hero, so they follow its transform.
        l.sword = Body("Sword", "Untagged");
        l.sword.transform.parent = l.hero.transform;
        l.sword.AddComponent<Weapon>().hero = l.hero;
        c.sword = l.sword;
        l.groundCheck = Body("GroundCheck", "groundCheck");
        l.groundCheck.transform.parent = l.hero.transform;
        l.groundCheck.AddComponent<GroundCheck>().Hero = l.hero;
        // The ground sits one unit below the origin. Play sends it to the ground check as a stay
        // contact every frame.
        l.ground = Body("Ground", "Ground", 0, -1);
        return l;
    }

    /// <summary>A coin, or with potion set a health or mana potion, that gives itself to the hero.</summary>
    public GameObject Pickup(string name, bool template, float x = 0, string potion = null)
    {
        // A template stays out of the scene until Instantiate copies it in, so a dropped coin is
        // not live on its own.
        var g = template ? Host.Template(name) : new GameObject(name);
        g.AddComponent<BoxCollider2D>();
        g.transform.position = new Vector3(x, 0, 0);
        var p = g.AddComponent<GetGold>();
        p.hero = hero; p.getSound = new AudioClip("coin");
        // With potion null only gold is set, "health" sets healthPotion and "mana" sets
        // ManaPotion; any other string leaves all three false. Both texts share one template.
        p.gold = potion == null; p.healthPotion = potion == "health"; p.ManaPotion = potion == "mana";
        p.healthText = p.ManaText = TextTemplate("PotionText");
        return g;
    }

    /// <summary>An enemy's health, hit flags and damage text, tagged Enemy.</summary>
    public GameObject Enemy(string name, float health, float damage, float x)
    {
        var e = Body(name, "Enemy", x);
        e.AddComponent<Animator>();
        var st = e.AddComponent<EnemyStats>();
        st.hero = hero; st.Health = health; st.damage = damage;
        Hud(st);
        st.text = TextTemplate("EnemyDamageText");
        st.textSpawn = Point("EnemyTextSpawn", x, st.canv.transform);
        e.AddComponent<enemyDamageTaken>();
        return e;
    }

    /// <summary>A walking enemy patrolling between two points, dropping coins.</summary>
    public GameObject WalkEnemy(float health, float x)
    {
        var e = Enemy("Enemy", health, 10, x);
        var w = e.AddComponent<WalkEnemy>();
        w.hero = hero; w.speed = 2; w.bonusExp = 15; w.timerDead = 1; w.deadSound = new AudioClip("enemyDead");
        // The patrol spans four units either side of x, so an enemy at 14 walks between 10 and 18.
        w.leftPoint = Point("LeftPoint", x - 4); w.rightPoint = Point("RightPoint", x + 4);
        w.gold = Pickup("Coin", true);
        return e;
    }
}

public static class Program
{
    /// <summary>Plays the example level and returns it for a look at the outcome.</summary>
    public static Level Play(Action<string> print)
    {
        // The reset clears everything the previous run kept before the level is built.
        Host.Reset();
        PlayerPrefs.SetInt("gameSound", 1);
        var l = Level.Build();
        l.controller.CamFollow = true;
        l.enemy = l.WalkEnemy(30, 14);
        l.coin = l.Pickup("Coin on the way", false, 5);
        // The same list is read each second; heard counts the clips already printed, so each line
        // shows only the new ones.
        var played = l.cam.GetComponent<AudioSource>().played;
        int heard = 0;
        // 360 frames of 1/60 s make six seconds of play.
        for (int frame = 1; frame <= 6 * 60; frame++)
        {
            float t = frame / 60f;
            Level.Contact(l.groundCheck, "OnCollisionStay2D", l.ground);
            // D is held for frames 1 to 59, so the hero runs right during the first second only.
            if (t < 1f) Host.Press(KeyCode.D); else Host.Release(KeyCode.D);
            // Once the hero's x reaches the coin's x (5), the coin gets a trigger contact from the
            // hero each frame the check passes.
            if (l.coin != null && l.hero.transform.position.x >= l.coin.transform.position.x)
                Level.Contact(l.coin, "OnTriggerEnter2D", l.hero);
            // Whether the enemy is alive is read before the frame runs, and that value gates both
            // the attack key and the sword contact.
            bool alive = l.enemy != null && l.enemy.GetComponent<EnemyStats>().Health > 0;
            // E goes down only on frames divisible by 30 from the first second on (60, 90, 120 and
            // so on), and is released on every other frame. Each press is therefore a fresh
            // one-frame tap.
            if (t >= 1f && alive && frame % 30 == 0) Host.Press(KeyCode.E); else Host.Release(KeyCode.E);
            Host.Frame(1 / 60f);
            // The sword touches the enemy only after a frame in which the controller reports an
            // attack.
            if (alive && l.controller.attack)
                Level.Contact(l.sword, "OnTriggerEnter2D", l.enemy);
            // From four seconds on, every live GetGold object, dropped coins included, is touched
            // by the hero. Templates are left out, and the list is copied first.
            if (t >= 4f)
                foreach (var dropped in Host.Objects.Where(g => g.GetComponent<GetGold>() != null).ToList())
                    Level.Contact(dropped, "OnTriggerEnter2D", l.hero);
            // Prints at frames 60, 120 … 360, that is once at each whole second from 1 to 6.
            if (frame % 60 == 0)
            {
                print($"{t:0}s hero x {l.hero.transform.position.x:0.0} health {l.stats.health} mana {l.stats.mana} " +
                      $"gold {l.stats.gold} exp {l.stats.currentExp}/{l.stats.NeedExp} enemy health " +
                      (l.enemy != null ? l.enemy.GetComponent<EnemyStats>().Health.ToString() : "gone") +
                      " clips: " + string.Join(",", played.Skip(heard).Select(a => a.name)));
                heard = played.Count;
            }
        }
        return l;
    }

    public static int Main()
    {
        Play(Console.WriteLine);
        return 0;
    }
}
