/*
 * Checks the menu scene: the unlock counts stored in PlayerPrefs before "menu" is loaded decide
 * which level buttons, balls and briefcases open and which buttons pulse. Scrolling moves the
 * briefcases, and the pulse animation is sampled frame by frame. Each fact starts from Session's
 * fresh state, so with no stored progress only level 1 is open.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Session
{
    [Fact]
    public void LevelSelectOpensTheStoredSaveLevelsAndPulsesTheNewest()
    {
        // The leading line break picks out the save-mode line, since the timed line also contains
        // "levels open:".
        Assert.Contains("\nlevels open: 1, pulsing: 1\n", Type("menu"));
        PlayerPrefs.SetInt("LevelsToUnlock", 3);
        Assert.Contains("\nlevels open: 1 2 3, pulsing: 3\n", Type("menu"));
    }

    [Fact]
    public void LevelSelectOpensTheStoredTimedLevelsAndPulsesTheNewest()
    {
        Assert.Contains("timed levels open: 1, pulsing: 1\n", Type("menu"));
        PlayerPrefs.SetInt("LevelsToUnlockTime", 3);
        Assert.Contains("timed levels open: 1 2 3, pulsing: 3\n", Type("menu"));
    }

    [Fact]
    public void BallSelectPulsesTheChosenBallAndUnlocksBallsEveryFourLevels()
    {
        // Session chooses ball 1, so it pulses at first; after choosing ball 5, ball 1 is back at
        // scale 1 at once.
        Assert.Contains("balls unlocked: none, ball 1 pulses", Type("menu", "wait 0.2"));
        Assert.Contains("ball 5 pulses", Type("ball 5"));
        Assert.Equal(1, Program.balls.btnBalls[0].transform.localScale.x);

        // Each four stored levels unlock one more ball: 4 unlocks ball 5, and 16 unlocks balls 5
        // to 8.
        PlayerPrefs.SetInt("LevelsToUnlock", 4);
        Assert.Contains("balls unlocked: 5,", Type("menu"));
        PlayerPrefs.SetInt("LevelsToUnlock", 8);
        Assert.Contains("balls unlocked: 5 6,", Type("menu"));
        PlayerPrefs.SetInt("LevelsToUnlock", 12);
        Assert.Contains("balls unlocked: 5 6 7,", Type("menu"));
        PlayerPrefs.SetInt("LevelsToUnlock", 16);
        Assert.Contains("balls unlocked: 5 6 7 8,", Type("menu"));
    }

    [Fact]
    public void BriefcasesOpenEveryFourLevelsAndStopOutsideTheCanvas()
    {
        // With 4 stored levels briefcase 1 opens; at 12, briefcases 1 to 3 open. At 16, briefcase
        // 4 opens too, but at x 1000 it lies past the canvas, so it takes no taps and does not
        // animate.
        PlayerPrefs.SetInt("LevelsToUnlock", 4);
        string shown = Type("menu");
        Assert.Contains("briefcase 1: unlocked, takes taps, animating", shown);
        Assert.Contains("briefcase 2: locked, no taps, still", shown);
        PlayerPrefs.SetInt("LevelsToUnlock", 12);
        shown = Type("menu");
        Assert.Contains("briefcase 3: unlocked", shown);
        Assert.Contains("briefcase 4: locked", shown);
        PlayerPrefs.SetInt("LevelsToUnlock", 16);
        Assert.Contains("briefcase 4: unlocked, no taps, still", Type("menu"));

        // Scrolling by -2000 moves briefcase 1 from -200 to -2200, off the canvas; scrolling by
        // 2000 brings it back.
        Assert.Contains("briefcase 1: unlocked, no taps, still", Type("scroll -2000"));
        Assert.Contains("briefcase 1: unlocked, takes taps, animating", Type("scroll 2000"));
    }

    [Fact]
    public void APulseGoesUpToItsMaxAndBackDownAlsoAfterHomeFromAPause()
    {
        Type("menu");
        AssertPulses();
        // Going Home from a paused level must leave the menu's pulse running as before.
        Type("play save 1", "Pause", "Home");
        AssertPulses();
    }

    static void AssertPulses()
    {
        Transform ball = Program.balls.btnBalls[0].transform;
        float top = 1;
        bool back = false;
        // 60 frames make 1.2 s; back becomes true only once the scale has reached 1.2 and later
        // falls to 1 or below.
        for (int i = 0; i < 60; i++)
        {
            Type("wait 0.02");
            top = System.Math.Max(top, ball.localScale.x);
            back |= top >= 1.2f && ball.localScale.x <= 1;
        }
        Assert.True(back, "the pulse reached " + top + " and did not come back to 1");
    }

    [Fact]
    public void FromTenStoredLevelsNoLevelPulses()
    {
        // At 10 stored levels in each mode, every listed level is open and none pulses.
        PlayerPrefs.SetInt("LevelsToUnlock", 10);
        PlayerPrefs.SetInt("LevelsToUnlockTime", 10);
        string shown = Type("menu");
        Assert.Contains("\nlevels open: 1 2 3 4 5 6 7 8 9 10, pulsing: none", shown);
        Assert.Contains("timed levels open: 1 2 3 4 5 6 7 8 9 10, pulsing: none", shown);
    }
}
