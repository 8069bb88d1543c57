// The start of the program: the engine's part (example/Scenes.cs) builds the scenes, and frames run the
// game from the studio logo into the game scene, the start screen and the first level, played to its
// finish and the win screen through the methods its buttons call.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "game-example-" + Guid.NewGuid().ToString("N"));
        Run(data, Console.WriteLine);
        return 0;
    }

    /// <summary>Runs the start; returns the coins and points it ends with.</summary>
    public static (long coins, string points) Run(string dataPath, Action<string> log)
    {
        Scenes.Boot(dataPath);
        Debug.sink = Environment.GetEnvironmentVariable("GAME_LOG") == "1" ? log : null;
        log("Logo: scene 0 plays the intro");
        UnityEngine.SceneManagement.SceneManager.Load(Scenes.LogoScene);
        Engine.RunSeconds(10f);
        log("Scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + " loaded: the start screen");
        Engine.RunSeconds(1f);
        GameScene g = Scenes.Game;
        log("Start screen: coins " + g.coinsText.text + ", points " + g.pointsText.text + ", level " + LevelController.currentLevelID);

        log("Play pressed");
        g.startScreen.transform.Find("Play").GetComponent<Button>().onClick.Invoke();
        Engine.RunSeconds(5f);
        Level level = Level.instance;
        log("Playing level " + level.id + " (" + level.gameObject.name + "), points " + (int)level.points);

        log("The level is solved: the door opens");
        level.FinishLevel();
        Engine.RunSeconds(2f);
        log("Door: " + level.door.GetComponent<Animator>().currentState + ", next button shown: " + level.toNextLvl.activeSelf);

        level.toNextLvl.GetComponent<Button>().onClick.Invoke();
        Engine.RunSeconds(1f);
        log("Win screen shown: " + g.youWinScreen.activeSelf + ", progress " + PlayerPrefs.GetInt("progress"));

        long coins = PlayerPrefsX.GetLong("coins");
        string points = g.pointsText.text;
        log("Coins: " + coins + ", points: " + points);
        return (coins, points);
    }
}
