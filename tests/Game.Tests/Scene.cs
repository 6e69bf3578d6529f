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
}
