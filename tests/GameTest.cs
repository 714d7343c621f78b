/*
 * Gives every test class a reset host engine, captured console output and helpers for stepping
 * frames, building objects, pressing named buttons, reading money and comparing vectors. Recorder
 * logs messages and notifications by name for later assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a reset engine and empty PlayerPrefs; the game's log is kept in log.</summary>
public abstract class GameTest
{
    protected StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts from Host.Reset and a fresh
    /// log. Tests share static engine state, which is why parallel runs are turned off.
    /// </summary>
    protected GameTest()
    {
        Host.Reset();
        Console.SetOut(log);
        Console.SetError(log);
    }

    /// <summary>
    /// Steps the host count times by dt seconds, so Frames(10) at the default advances one second.
    /// </summary>
    protected static void Frames(int count, float dt = 0.1f)
    {
        for (int i = 0; i < count; i++) Host.Frame(dt);
    }

    /// <summary>
    /// Parenting happens before SetActive. Creating an object inactive lets a test assign fields
    /// before its components first run on activation.
    /// </summary>
    protected static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Throws a NullReferenceException if no active object has that name.
    /// </summary>
    protected static void Press(string name) { GameObject.Find(name).GetComponent<UnityEngine.UI.Button>().OnPointerClick(null); }

    protected static int Money { get { return Main.Sington().GetUserData().money; } }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        // Passes when the distance is under 0.001; the failure message shows the actual vector.
        Assert.True((expected - actual).magnitude < 1e-3, actual.x + ", " + actual.y + ", " + actual.z);
    }
}

/// <summary>Records the messages and notifications it gets.</summary>
public class Recorder : MonoBehaviour
{
    public List<object> heard = new List<object>();

    void ChangeColor() { heard.Add("ChangeColor"); }
    void FreshCheckState() { heard.Add("FreshCheckState"); }
    void ParkComplete(NotificationCenter.Notification note) { heard.Add(note); }
    void ParkOK(GameObject cube) { heard.Add(cube); }
    void Yes() { heard.Add("Yes"); }
    void No() { heard.Add("No"); }

    /// <summary>
    /// Registers one recorder for every given notification name; each handler above appends its
    /// name, the notification or the object it received.
    /// </summary>
    public static Recorder Observe(params string[] names)
    {
        Recorder r = new GameObject("Recorder").AddComponent<Recorder>();
        foreach (string name in names) NotificationCenter.DefaultCenter.AddObserver(r, name);
        return r;
    }
}
