using UnityEngine;
using Xunit;

// PlayerPrefs, StaticVars and the engine's loaded scene are static, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh game: no stored progress, level 1, no goals or saves, ball 1, the
/// expert mode and time running; then it types its lines into the example.
/// </summary>
public abstract class Session
{
    protected Session()
    {
        PlayerPrefs.DeleteAll();
        StaticVars.levelNumber = 1;
        StaticVars.goals = 0;
        StaticVars.defended = 0;
        StaticVars.ball = 1;
        StaticVars.beginer = false;
        Time.timeScale = 1;
    }

    protected static string Type(params string[] lines)
    {
        string shown = null;
        foreach (string line in lines)
        {
            shown = Program.Command(line);
        }
        return shown;
    }
}
