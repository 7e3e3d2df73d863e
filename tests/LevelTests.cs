/*
 * Checks the level scenes through Program.Command. Each fact starts from the fresh state that
 * Session sets and types lines whose last report it inspects. Time passes only in frames of 0.02
 * s: one for each command and round(n / 0.02) for "wait n". The expected numbers below follow from
 * that count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Session
{
    static string[] Repeat(string line, int count)
    {
        return Enumerable.Repeat(line, count).ToArray();
    }

    [Fact]
    public void SaveLevelIsWonByEnoughSavesAndLostAtTheGoalLimit()
    {
        // play, saved, saved and wait 0.9 come to 48 frames (0.96 s) and show no panel; 10 more
        // frames (1.16 s) show the win, so the Complete panel appears about a second after the
        // second save.
        Assert.Contains("panels up: none", Type("play save 1", "saved", "saved", "wait 0.9"));
        string won = Type("wait 0.2");
        Assert.Contains("saves 2 / 2", won);
        Assert.Contains("panels up: Complete", won);
        Assert.Contains("LevelsToUnlock 2,", won);
        // A win leaves time stopped at timeScale 0, which Session sets back to 1 for the next
        // test.
        Assert.Equal(0, Time.timeScale);

        Type("play save 2");
        // Level 2 is played with five goals and no saves, and is expected to end in the Failed
        // panel.
        Type(Repeat("goal", 5));
        Assert.Contains("panels up: Failed", Type("wait 1.1"));
    }

    [Fact]
    public void TimedLevelCountsDownThenIsWonUnderTheGoalLimitAndLostAtIt()
    {
        // play plus wait 5 are 251 frames, 5.02 s of clock time for level 2.
        Assert.Contains("timer 0 : 43", Type("play time 2", "wait 5"));
        // Three goals stay under level 2's limit, so the clock running out is a win and the stored
        // timed unlock rises to 3.
        string won = Type("goal", "goal", "goal", "wait 44");
        Assert.Contains("panels up: Complete", won);
        Assert.Contains("LevelsToUnlockTime 3,", won);

        Type("play time 2");
        // Four goals are expected to reach level 2's limit, so the same run of the clock now ends
        // in Failed.
        Type(Repeat("goal", 4));
        Assert.Contains("panels up: Failed", Type("wait 49"));
    }

    [Fact]
    public void PauseFreezesTheClockAndResumeRunsItAgain()
    {
        Type("play time 1", "wait 2");
        // The 3 s waited while paused do not move the timer, and it reads 46 after 2 s of play;
        // after Resume, the next 3 s bring it to 43.
        string paused = Type("Pause", "wait 3");
        Assert.Contains("panels up: Pause", paused);
        Assert.Contains("timer 0 : 46", paused);
        string resumed = Type("Resume", "wait 3");
        Assert.Contains("panels up: none", resumed);
        Assert.Contains("timer 0 : 43", resumed);
    }

    [Fact]
    public void NextLoadsTheNextLevelAfterASecondRestartTheSameOneAndHomeTheMenu()
    {
        // Next shows the Loading panel first; after about 1.1 s in all, level 2 is up with its own
        // target of 3 saves.
        Assert.Contains("panels up: Loading", Type("play save 1", "Next", "wait 0.9"));
        string next = Type("wait 0.2");
        Assert.Contains("level 2", next);
        Assert.Contains("saves 0 / 3", next);
        Assert.Contains("panels up: none", next);

        // Restart keeps the level number but drops the save just made.
        string restarted = Type("saved", "Restart");
        Assert.Contains("level 2", restarted);
        Assert.Contains("saves 0 / 3", restarted);

        Assert.StartsWith("Main Menu", Type("Home"));
    }

    [Fact]
    public void ChangeModeStoresTheModeAndTheNextLoadAddsItsDifficulty()
    {
        // Session leaves the expert mode set, so level 1 starts at 1 + 1.5. ChangeMode stores
        // GameMode 0, and only the next load (Restart) applies the beginner's 0.5.
        Assert.Contains("difficulty 2.5,", Type("play save 1"));
        Assert.Contains("GameMode 0", Type("ChangeMode"));
        Assert.Contains("difficulty 1.5,", Type("Restart"));
        Assert.Contains("GameMode 1", Type("ChangeMode"));
        Assert.Contains("difficulty 2.5,", Type("play time 1"));
    }

    [Fact]
    public void MuteTurnsTheSoundAndItsIconsOverBothWays()
    {
        Assert.Contains("sound on, shows: unmute", Type("play save 1"));
        Assert.Contains("sound off, shows: mute", Type("Mute"));
        Assert.Contains("sound on, shows: unmute", Type("Mute"));

        Assert.Contains("sound off, shows: mute", Type("play time 1", "Mute"));
        Assert.Contains("sound on, shows: unmute", Type("Mute"));
    }

    [Fact]
    public void TheBallChosenBeforeALevelGetsItsTexture()
    {
        // The ball is chosen before the load; the level scene then shows its texture.
        Assert.Contains("ball texture ball4", Type("ball 4", "play save 1"));
    }

    [Fact]
    public void AWinNeverLowersTheStoredUnlockAndLevel16RaisesNothing()
    {
        PlayerPrefs.SetInt("LevelsToUnlock", 5);
        // Winning level 1 would store 2, but the stored 5 stays.
        Assert.Contains("LevelsToUnlock 5,", Type("play save 1", "saved", "saved", "wait 1.1"));
        Type("play save 16");
        // Eight saves are typed for level 16, and it is expected to be won without raising the
        // stored 5.
        Type(Repeat("saved", 8));
        string won = Type("wait 1.1");
        Assert.Contains("panels up: Complete", won);
        Assert.Contains("LevelsToUnlock 5,", won);

        PlayerPrefs.SetInt("LevelsToUnlockTime", 5);
        Assert.Contains("LevelsToUnlockTime 5,", Type("play time 1", "wait 49"));
        won = Type("play time 16", "wait 31");
        Assert.Contains("panels up: Complete", won);
        Assert.Contains("LevelsToUnlockTime 5,", won);
    }

    [Fact]
    public void AnUnknownLevelKeepsTheScenesOwnValues()
    {
        // Level 17 has no settings, so the values BuildLevel set stay: 3 goals, 3 saves and
        // difficulty 1.
        string save = Type("play save 17");
        Assert.Contains("goals 0 / 3, saves 0 / 3", save);
        Assert.Contains("difficulty 1,", save);
        Assert.Contains("goals 0 / 3, timer 0 : 60", Type("play time 17"));
    }

    [Fact]
    public void SavesAndGoalLimitReachedInOneFrameCountAsAWin()
    {
        Type("play save 1", "saved");
        // The ball reports the fifth goal in the frame in which the keeper reports the second save.
        StaticVars.goals = 5;
        Assert.Contains("panels up: Complete", Type("saved", "wait 1.1"));
    }

    [Fact]
    public void RestartAfterALossStartsTheLevelAtNoGoals()
    {
        Type("play save 1");
        Type(Repeat("goal", 5));
        Assert.Contains("panels up: Failed", Type("wait 1.1"));
        string again = Type("Restart", "wait 1.1");
        // The goal limit of level 1 is 5, and the counter is back at 0 after a Restart.
        Assert.Contains("goals 0 / 5", again);
        Assert.Contains("panels up: none", again);
    }
}
