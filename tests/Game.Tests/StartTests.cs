/*
 * Configures the shared test process and checks how the program starts: Program.Main ends at the
 * trial check, and the game scene comes up with zero currencies. A module initializer points
 * PlayerPrefs at a temp file for each process before any test runs, and the assembly attribute
 * runs the tests one after another.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestSetup
{
    // The engine is one per process, as in Unity: tests run one at a time, with their own PlayerPrefs file.
    [ModuleInitializer]
    public static void Init() => Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs"));
}

public class StartTests
{
    [Fact]
    public void TheProgramEndsAtTheTrialCheck()
    {
        // Engine state and saved prefs are cleared so the trial check starts from nothing.
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();

        Program.Main();

        Assert.True(EngineHost.QuitRequested);
        Assert.Equal(1, PlayerPrefs.GetInt("IsDemoExpired", 0));
        Assert.Equal("Loading", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheGameSceneComesUpWithTheStartingCurrencies()
    {
        Driver.StartGame();
        // Five seconds give the scene time to load before its labels are read.
        Driver.Run(5);

        Assert.Empty(EngineHost.Errors);
        Assert.Equal("Game", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal("0", Driver.Text("TXT_Exp"));
        Assert.Equal("0", Driver.Text("TXT_GI"));
        Assert.Equal("0", Driver.Text("TXT_PB"));
    }
}
