using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh install in a temporary folder, booted the way the start boots.</summary>
public static class Host
{
    public static string NewDataPath()
    {
        string p = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(p);
        return p;
    }

    /// <summary>Boots a new install (or the install in dataPath) and loads the game scene with its start screen.</summary>
    public static GameScene StartGame(string dataPath = null)
    {
        Scenes.Boot(dataPath ?? NewDataPath());
        Debug.sink = null;
        SceneManager.Load(Scenes.GameSceneIndex);
        Engine.RunSeconds(0.5f);
        return Scenes.Game;
    }
}
