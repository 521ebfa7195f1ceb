using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh install: an empty scene on the engine stand-in, an empty data folder, and the
/// game's static state as a new process has it.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        Engine.Reset();
        Application.persistentDataPath = dataPath;
        typeof(UnlockLevelList).GetField("isInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        SaveLoad.savedGames.Clear();
        SaveLoad.Level1.Clear();
        SaveLoad.Level2.Clear();
        HealthScript.prisonerDeathCount = 0;
        BGSoundScript.instance = null;
        GeneratePrisoners.currentGameLevel = GeneratePrisoners.GameLevel.Easy;
    }

    /// <summary>A new object, under a parent when one is given.</summary>
    protected static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>An object with one component, set up before the engine wakes it.</summary>
    protected static T Obj<T>(string name, GameObject parent = null, string tag = "Untagged", Action<T> setup = null)
        where T : Component, new()
    {
        T c = Obj(name, parent, tag).AddComponent<T>();
        setup?.Invoke(c);
        return c;
    }

    /// <summary>An object that its TweenPosition, off until a script plays it, slides to Vector3.up.</summary>
    protected static GameObject Slide(string name, GameObject parent = null)
    {
        return Obj<TweenPosition>(name, parent, setup: t => (t.to, t.enabled) = (Vector3.up, false)).gameObject;
    }

    /// <summary>Whether a Slide object has slid all the way in.</summary>
    protected static bool In(GameObject slid) { return slid.transform.localPosition == Vector3.up; }

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
