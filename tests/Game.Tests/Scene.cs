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
}
