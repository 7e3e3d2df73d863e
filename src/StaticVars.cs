/*
 * Static counters and settings shared across scene loads: shot tallies, score, current level
 * number and mode flags.
 */
using UnityEngine;

public class StaticVars {

    public static int shotsDone;
    public static int defended;

    public static int score;
    public static int levelNumber = 1;
    public static int goals = 1;
    public static int ball = 1;

    public static bool beginer;
    public static bool isSaveMode;
}
