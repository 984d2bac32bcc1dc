using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays on an empty scene, with new game state and its own save folder, through the host
/// as the console player drives it.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const float FrameTime = 1f / 30;

    protected GameTest()
    {
        Restart();
        Application.persistentDataPath = Directory.CreateTempSubdirectory("lightpuzzle").FullName;
        Language.Type = 1;
    }

    // As a new run of the program: an empty scene and no game state but the save.
    protected static void Restart()
    {
        foreach (GameObject root in Host.Roots)
            GameObject.Destroy(root);
        foreach (Type type in typeof(GameStart).Assembly.GetTypes().Where(t => t.BaseType != null && t.BaseType.IsGenericType
            && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>)))
            type.BaseType.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    public void Dispose()
    {
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected static void Save(params string[] lines)
    {
        File.WriteAllLines(Path.Combine(Application.persistentDataPath, "save.txt"), lines);
    }

    protected static string[] SavedLines()
    {
        return File.ReadAllLines(Path.Combine(Application.persistentDataPath, "save.txt"));
    }

    protected static void StartGame()
    {
        new GameObject("GameStart").AddComponent<GameStart>();
        Host.Frame(FrameTime);
    }

    // As a player opens a level: from the menu through the level list.
    protected static void PlayLevel(int id)
    {
        StartGame();
        Click("LoginUI/btnplay");
        Click("RecordUI/info/ScrollView/Grid/" + id);
    }

    protected static void Click(string path)
    {
        Assert.True(Host.Click(path), path);
        Host.Frame(FrameTime);
    }

    protected static void Drag(string item, string surface)
    {
        Assert.True(Host.Drag(item, surface), item);
        Host.Frame(FrameTime);
    }

    protected static bool Shown(string path)
    {
        GameObject node = Host.Find(path);
        return node != null && node.activeInHierarchy;
    }

    protected static T Widget<T>(string path)
    {
        return Host.Find(path).GetComponent<T>();
    }

    protected static int Children(string path)
    {
        return Host.Find(path).transform.childCount;
    }

    protected static int Ads
    {
        get { return SDKManager.GetInstance().adRequests; }
    }
}
