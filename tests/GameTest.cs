using System;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using calvolor.services;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: a fresh engine, empty prefs in a file of its own, and the output read back.</summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter _console = Console.Out;
    private readonly StringWriter _output = new StringWriter();
    protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected GameTest()
    {
        Console.SetOut(_output);
        AppodealADS.countShows = 0;
        NotificationManager.Scheduled.Clear();
        foreach (Hint hint in HintData.Hints.Values.SelectMany(h => h)) hint.IsOpened = false;
        EngineHost.Reset(PrefsFile);
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        Billing.SetPaid(false);
        File.Delete(PrefsFile);
    }

    /// <summary>Starts the game as the example does, with these saved lines, up to the main menu.</summary>
    protected string Start(params string[] prefs)
    {
        File.WriteAllLines(PrefsFile, prefs);
        Program.Start(PrefsFile);
        return Play("wait 3");
    }

    /// <summary>Starts with only this level open (reminders already scheduled) and plays it.</summary>
    protected string StartLevel(int level)
    {
        Start("NIS=True", "LevelStatuses=" + string.Join(",", Enumerable.Range(1, 10).Select(n => n == level ? "Opened" : "Closed")));
        return Play("tap Play", "tap " + level, "wait 2");
    }

    /// <summary>Runs the commands; gives all that was printed since the last call.</summary>
    protected string Play(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
        string output = _output.ToString();
        _output.GetStringBuilder().Clear();
        return output;
    }

    protected string Screen()
    {
        return Play("screen");
    }

    protected static LevelStatus[] Statuses
    {
        get { return ServiceManager.GetInstance().GetService<ConfigurationService>().LevelStatusesCtl; }
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected void AssertWon(string output, int level)
    {
        Assert.Contains("Victory! Wins:", output);
        Assert.Contains("[Audio] play winSound", output);
        Assert.Contains("[Appodeal] show non-skippable video", output);
        Assert.Contains("WinTitle \"Victory!\"", Screen());
        Assert.Equal(LevelStatus.Complited, Statuses[level - 1]);
        Assert.Equal(LevelStatus.Opened, Statuses[level]);
    }

    protected void AssertLost(string output)
    {
        Assert.Contains("Defeat! Wins:", output);
        Assert.Contains("[Audio] play loseSound", output);
        Assert.Contains("[Appodeal] show interstitial", output);
        Assert.Contains("LoseTitle \"Defeat\"", Screen());
    }
}
