/*
 * Checks services fetched from the ServiceManager instance: level statuses reloaded after an
 * EngineHost reset, sound-off muting, and music track replacement.
 */
using System.Linq;
using calvolor.services;
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
    private static ConfigurationService Configuration
    {
        get { return ServiceManager.GetInstance().GetService<ConfigurationService>(); }
    }

    private static AudioService Audio
    {
        get { return ServiceManager.GetInstance().GetService<AudioService>(); }
    }

    [Fact]
    public void LevelStatusesOpenTheFirstLevelWhenNoneAreSavedAndKeepWhatIsSaved()
    {
        // With nothing saved there are ten statuses, the first Opened and the other nine Closed.
        Assert.Equal(new[] { LevelStatus.Opened }.Concat(Enumerable.Repeat(LevelStatus.Closed, 9)), Configuration.LevelStatusesCtl);

        LevelStatus[] statuses = Configuration.LevelStatusesCtl;
        statuses[0] = LevelStatus.Complited;
        statuses[1] = LevelStatus.Opened;
        Configuration.LevelStatusesCtl = statuses;
        // After the reset, the statuses are read back from PrefsFile, not from the array just
        // assigned.
        EngineHost.Reset(PrefsFile);

        Assert.Equal(statuses, Configuration.LevelStatusesCtl);
    }

    [Fact]
    public void SoundOffSilencesPlaySoundButStillStops()
    {
        AudioClip clip = Resources.Load<AudioClip>("knock");
        Audio.PlaySound(true, "knock", false, clip);
        Configuration.SoundStatus = false;
        // This empty Play discards the first, unmuted play so that the check below sees only the
        // muted call.
        Play();
        Audio.PlaySound(true, "knock", false, clip);
        Assert.DoesNotContain("play", Play());
        Audio.PlaySound(false, "knock", false, clip);
        Assert.Contains("[Audio] stop knock", Play());
    }

    [Fact]
    public void ANewMusicTrackReplacesTheOneBefore()
    {
        Audio.PlayMenuTheme();
        Audio.PlaySoundtrack(3);

        // Checks every AudioSource on the object of the found source: only the looping Soundtrack3
        // may still be playing.
        AudioSource[] playing = Find<AudioSource>().gameObject.GetComponents<AudioSource>().Where(s => s.isPlaying).ToArray();
        Assert.Single(playing);
        Assert.Equal("Music/Soundtrack3", playing[0].clip.name);
        Assert.True(playing[0].loop);
    }
}
