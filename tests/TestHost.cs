using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as play/ does, on a fresh save, and drives it by play's commands.</summary>
public static class TestHost
{
    /// <summary>Nothing alive, a new empty save.</summary>
    public static void Fresh()
    {
        EngineLoop.Reset();
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "knight-tests", Guid.NewGuid().ToString("N"), "PlayerPrefs.json");
    }

    /// <summary>Boots from the first scene and runs until the scene named is loaded (the menu by default).</summary>
    public static void Boot(string scene = "MainUI", float maxSeconds = 15f)
    {
        Fresh();
        Scenes.Start();
        for (float t = 0; t < maxSeconds && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != scene; t += EngineLoop.FrameTime)
            EngineLoop.Frame();
        Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    /// <summary>One play/ command, e.g. "GameStartPopup.SetStage 0" or "wait 2".</summary>
    public static void Do(string line) => Program.Run(line);

    /// <summary>The value that play's "show" prints, e.g. Show("PlayerInfo.myData.coin").</summary>
    public static object Show(string path) => Program.Value(path);
}
