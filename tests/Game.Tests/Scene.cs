// The scene that the tests share: the example level's hero with camera, HUD and ground, built fresh
// for each test, with short ways to play frames and deliver contacts.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected readonly Level l;
    protected HeroController hc => l.controller;

    protected SceneTest()
    {
        Host.Reset();
        PlayerPrefs.SetInt("gameSound", 1);
        l = Level.Build();
    }

    protected static void Play(float seconds) => Host.Play(seconds);
    protected static void Enter(GameObject receiver, GameObject other) => Level.Contact(receiver, "OnTriggerEnter2D", other);
    protected static void Stay(GameObject receiver, GameObject other) => Level.Contact(receiver, "OnTriggerStay2D", other);
    protected static void Exit(GameObject receiver, GameObject other) => Level.Contact(receiver, "OnTriggerExit2D", other);
    protected static T Add<T>(GameObject g) where T : Component, new() => g.AddComponent<T>();
    protected static int Count(string name) => Host.Objects.Count(g => g.name == name);

    /// <summary>The names of the clips the camera was asked to play.</summary>
    protected List<string> Clips => l.cam.GetComponent<AudioSource>().played.Select(c => c.name).ToList();

    protected void Ground() => Level.Contact(l.groundCheck, "OnCollisionStay2D", l.ground);

    /// <summary>Presses a key for one frame and releases it.</summary>
    protected static void Tap(KeyCode key)
    {
        Host.Press(key);
        Host.Frame(1 / 60f);
        Host.Release(key);
    }

    /// <summary>A breakable box with its colliders, drops and break effect.</summary>
    protected GameObject Box(float x = 0)
    {
        var b = Level.Body("Box", "Box", x);
        b.AddComponent<SpriteRenderer>();
        var d = b.AddComponent<boxDestr>();
        d.hero = l.hero; d.Destroyed = Host.Template("BoxPieces"); d.gold = l.Pickup("Coin", true);
        d.potionHP = l.Pickup("HealthPotion", true, 0, "health"); d.potionMP = l.Pickup("ManaPotion", true, 0, "mana");
        d.wallColl = new GameObject("BoxWall"); d.groundColl = new GameObject("BoxGround");
        d.destrSound = new AudioClip("boxBreak");
        return b;
    }

    /// <summary>An enemy missile of the type, aimed at the hero.</summary>
    protected GameObject Missile(EnemyMissle.MissleType type, float x = 0, bool template = false)
    {
        var m = template ? Host.Template("Missle") : new GameObject("Missle");
        m.tag = "Missle";
        m.AddComponent<BoxCollider2D>();
        m.transform.position = new Vector3(x, 0, 0);
        var e = m.AddComponent<EnemyMissle>();
        e.hero = l.hero; e.type = type; e.missleDamage = 10;
        e.destroyObject = Host.Template("MissleBreak"); e.soundDestroy = new AudioClip("missleBreak");
        return m;
    }

    /// <summary>Gives every empty GameObject field of the script a hidden object and every empty Transform field a point.</summary>
    protected static void Parts(object script)
    {
        foreach (var f in script.GetType().GetFields())
        {
            if (f.GetValue(script) != null) continue;
            if (f.FieldType == typeof(GameObject)) { var g = new GameObject(f.Name); g.SetActive(false); f.SetValue(script, g); }
            if (f.FieldType == typeof(Transform)) f.SetValue(script, new GameObject(f.Name).transform);
        }
        Level.Hud(script);
    }

    /// <summary>The level's twelve weapon and nine magic shop entries, known to the level-complete object.</summary>
    protected (WeaponShop[] weapons, MagicShop[] magic) Shops()
    {
        var weapons = Enumerable.Range(1, 12).Select(i => Add<WeaponShop>(new GameObject("Weapon" + i))).ToArray();
        var magic = Enumerable.Range(1, 9).Select(i => Add<MagicShop>(new GameObject("Magic" + i))).ToArray();
        for (int i = 0; i < weapons.Length; i++)
        {
            var w = weapons[i];
            w.hero = l.hero; w.weaponName = "weapon_" + (i + 1); w.weaponNumber = i + 1; w.price = 10 * (i + 1); w.damage = i + 1;
            w.swordIcon = new Sprite("sword" + (i + 1)); w.buyingIcon = new Sprite("bought");
            w.otherWeapons = weapons.Where(o => o != w).Select(o => o.gameObject).ToArray();
            Parts(w);
            w.isEnquip.gameObject.SetActive(false);
        }
        for (int i = 0; i < magic.Length; i++)
        {
            var m = magic[i];
            m.hero = l.hero; m.magicName = "magic_" + (i + 1); m.magicNumber = i + 1; m.price = 20;
            m.magicIcon = new Sprite("spell" + (i + 1)); m.buyingIcon = new Sprite("bought");
            m.otherMagic = magic.Where(o => o != m).Select(o => o.gameObject).ToArray();
            Level.Hud(m);
            m.isEnquip.gameObject.SetActive(false);
        }
        var lc = l.levelComp.GetComponent<LevelComplete>();
        lc.WeaponShops = weapons.Select(w => w.gameObject).ToArray();
        lc.MagicShops = magic.Select(m => m.gameObject).ToArray();
        return (weapons, magic);
    }
}
