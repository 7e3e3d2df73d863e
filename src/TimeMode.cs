/*
 * Runs a timed level. Start sets up audio, clears the shared StaticVars counters and picks a time
 * limit, goal limit and shooter difficulty for StaticVars.levelNumber. Each frame, Update counts
 * the timer down and shows it with the goals/TotalGoal tally. Once under one second remains, it
 * starts Complete if goals stayed below TotalGoal and Failed otherwise. The end panels and Pause
 * freeze play with Time.timeScale 0. Next, Home and Resume set it back to 1, and Reset does so
 * after a reload, since Next and Restart reload the current scene to rerun Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TimeMode : MonoBehaviour
{
    /// <summary>
    /// Goal limit: staying below it when time runs out completes the level, reaching it fails.
    /// SetLevelThings overwrites it for levels 1 to 16; other levels keep the value set on the
    /// component.
    /// </summary>
    public int TotalGoal;
    public Text ShotsInfoText;
    public Text timerText;
    /// <summary>
    /// Added to the shooter's difficulty on each level setup: begVal when StaticVars.beginer is
    /// true, ExperVal otherwise.
    /// </summary>
    public float begVal;
    public float ExperVal;
    public GameObject CompletePanel;
    public GameObject FailedPanel;
    public GameObject PausePanel;
    public GameObject loadingPanel;

    /// <summary>
    /// Seconds left. Update only counts down while it is above zero, and judges the level once it
    /// drops below one.
    /// </summary>
    public float timer;

    /// <summary>
    /// Lets Complete or Failed start only once per scene. Update keeps running afterwards, and the
    /// timer stays below one, so without it a coroutine would start every frame.
    /// </summary>
    bool once;


    public ShootAI shootAIObj;

    /// <summary>
    /// unMute is shown while the AudioSource is enabled and mute while it is disabled; Mute swaps
    /// them.
    /// </summary>
    public GameObject unMute;
    public GameObject mute;

    /// <summary>
    /// Reset zeroes the counters and restores time scale before SetLevelThings sets this level's
    /// timer, so Update's first frame already sees the right values.
    /// </summary>
    void  Start()
    {
        // Mute is a toggle, so this flips whatever enabled state the AudioSource had in the scene
        // and matches the icons to it.
        Mute();
        Reset ();
        SetLevelThings ();

        // Writes mode 1 only when no value is stored yet; 1 is the same non-beginner value
        // ChangeMode writes.
        if (!PlayerPrefs.HasKey("GameMode"))
        {
            PlayerPrefs.SetInt("GameMode", 1);
        }
    }

    void  Update()
    {
        // Refreshed every frame, even while time is frozen, so the tally always shows
        // StaticVars.goals against this level's limit.
        ShotsInfoText.text = StaticVars.goals + " / " + TotalGoal;

        // The last subtraction can take the timer slightly below zero, after which it stops and
        // the label keeps its last text.
        if (timer > 0.0f)
        {
            timer -= Time.deltaTime;
            // Example: timer 75.3 gives min "1" (75 / 60 in integers) and sec "15" (75.3 % 60 =
            // 15.3, formatted with no decimals), shown as "1 : 15".
            string min = ( (int)timer / 60 ).ToString();
            string sec = ( timer % 60 ).ToString("f0");
            timerText.text = min + " : " +sec;
        }

        // Judging happens as soon as less than one second remains, not at zero; goals below the
        // limit at that moment complete the level.
        if (StaticVars.goals < TotalGoal && !once && timer < 1)
        {
            StartCoroutine(Complete());
            once = true;
        }
        // Reaching the limit does not end the level early: this check also waits for the timer to
        // drop below one.
        if (StaticVars.goals >= TotalGoal && !once && timer < 1)
        {
            StartCoroutine(Failed());
            once = true;
        }

    }

    /// <summary>
    /// StaticVars counters are static and survive scene reloads, so without this the previous
    /// attempt's goals and shots would carry over.
    /// </summary>
    void  Reset()
    {
        // A reload from Restart arrives with Time.timeScale still 0 from a pause or end panel.
        // Without this, the countdown and the one-second waits would never advance.
        if (Time.timeScale < 1)
        {
            Time.timeScale = 1;
        }
        StaticVars.goals = 0;
        StaticVars.defended = 0;
        StaticVars.shotsDone = 0;
        if (once)
        {
            once = false;
        }
    }

    /// <summary>
    /// Sets timer and TotalGoal from StaticVars.levelNumber and adjusts the shooter's difficulty.
    /// Example: level 3 as a beginner gives 45 seconds, a limit of 4 goals and _difficulty raised
    /// by begVal.
    /// </summary>
    void  SetLevelThings()
    {
        switch (StaticVars.levelNumber)
        {
            case 1:
                timer = 48f;
                TotalGoal = 5;
                if (StaticVars.beginer)
                {
                    // Adds to the ShootAI's current _difficulty rather than replacing it.
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 2:
                timer = 48f;
                TotalGoal = 4;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 3:
                timer = 45f;
                TotalGoal = 4;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 4:
                timer = 40f;
                TotalGoal = 5;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 5:
                timer = 40f;
                TotalGoal = 6;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 6:
                timer = 40f;
                TotalGoal = 7;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 7:
                timer = 38f;
                TotalGoal = 6;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 8:
                timer = 38f;
                TotalGoal = 6;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 9:
                timer = 38f;
                TotalGoal = 5;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 10:
                timer = 38f;
                TotalGoal = 5;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 11:
                timer = 35f;
                TotalGoal = 5;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 12:
                timer = 30f;
                TotalGoal = 5;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 13:
                timer = 38f;
                TotalGoal = 5;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 14:
                timer = 35f;
                TotalGoal = 5;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 15:
                timer = 38f;
                TotalGoal = 6;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            case 16:
                timer = 30f;
                TotalGoal = 6;
                if (StaticVars.beginer)
                {
                    shootAIObj._difficulty += begVal;
                }
                else
                {
                    shootAIObj._difficulty += ExperVal;
                }
                break;
            // Levels outside 1 to 16 keep the timer and TotalGoal set on the component and leave
            // difficulty unchanged.
            default:
                break;
        }
    }

    /// <summary>
    /// Waits one second of scaled time, then shows the win panel and an ad and records the unlock.
    /// Play freezes only after the wait, because WaitForSeconds does not finish at time scale 0.
    /// </summary>
    IEnumerator  Complete()
    {
        yield return new WaitForSeconds (1f);
        CompletePanel.SetActive (true); 
        AdsManager.Instance.ShowUnityAdmobHeyzap();
        checkLevelToUnlock();
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Same flow as Complete without the unlock step, so progress is saved only on a win.
    /// </summary>
    IEnumerator  Failed()
    {
        yield return new WaitForSeconds(1f);
        FailedPanel.SetActive (true);
        AdsManager.Instance.ShowUnityAdmobHeyzap();
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Time scale 0 halts the countdown because Time.deltaTime is then 0; Resume undoes it.
    /// </summary>
    public void Pause()
    {
        PausePanel.SetActive (true);
        AdsManager.Instance.ShowUnityAdmobHeyzap();
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Advances StaticVars.levelNumber before the reload, so the new scene's SetLevelThings reads
    /// the next level.
    /// </summary>
    public void Next()
    {
        StaticVars.levelNumber ++;
        loadingPanel.SetActive(true);
        // Invoke runs on scaled time, so the end panel's time scale of 0 must be lifted, or
        // LoadLevel would never be called.
        Time.timeScale = 1;
        Invoke("LoadLevel",1.0f);
    }

    /// <summary>
    /// Reloads the same scene with time possibly still frozen; Start's Reset restores the time
    /// scale and counters.
    /// </summary>
    public void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Home()
    {
        // The menu's pulsing buttons run on scaled time, so a pause or an end panel must not
        // freeze them.
        Time.timeScale = 1;
        Application.LoadLevel("Main Menu");
    }

    /// <summary>
    /// Counterpart to Pause; the countdown continues from where it stopped.
    /// </summary>
    public void Resume()
    {
        Time.timeScale = 1;
        PausePanel.SetActive (false);
    }

    /// <summary>
    /// Called by name through Invoke from Next, so renaming it silently breaks that call.
    /// </summary>
    void LoadLevel()
    {
        Application.LoadLevel(Application.loadedLevel); 
    }


    /// <summary>
    /// Flips the beginner flag and saves it as GameMode, 0 for beginner and 1 otherwise. The new
    /// difficulty offset takes effect at the next SetLevelThings, not in the current level.
    /// </summary>
    public void ChangeMode()
    {
        StaticVars.beginer = !StaticVars.beginer;

        if (StaticVars.beginer)
        {
            PlayerPrefs.SetInt("GameMode", 0); // 0 easy
        }
        else
        {
            PlayerPrefs.SetInt("GameMode", 1); // 1 hard
        }
    }

    /// <summary>
    /// Saves the completed level plus one under LevelsToUnlockTime, never lowering the stored
    /// value. Example: finishing level 4 with 3 stored writes 5, and with 7 stored nothing changes.
    /// Only levels 1 to 15 are handled, so completing level 16 saves nothing.
    /// </summary>
    void checkLevelToUnlock()
    {
        if (StaticVars.levelNumber == 1)
        {
            // GetInt returns 0 when the key is missing, so the first completed level always writes
            // its value.
            if (PlayerPrefs.GetInt("LevelsToUnlockTime") < StaticVars.levelNumber + 1)
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }
        else if (StaticVars.levelNumber == 2)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }
        else if (StaticVars.levelNumber == 3)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }
        else if (StaticVars.levelNumber == 4)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }
        else if (StaticVars.levelNumber == 5)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }
        else if (StaticVars.levelNumber == 6)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }
        else if (StaticVars.levelNumber == 7)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }
        else if (StaticVars.levelNumber == 8)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }
        else if (StaticVars.levelNumber == 9)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }
        else if (StaticVars.levelNumber == 10)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }
        else if (StaticVars.levelNumber == 11)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }
        else if (StaticVars.levelNumber == 12)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }
        else if (StaticVars.levelNumber == 13)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }    
        else if (StaticVars.levelNumber == 14)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }
        else if (StaticVars.levelNumber == 15)
        {
            if (
                PlayerPrefs.GetInt("LevelsToUnlockTime") <
                StaticVars.levelNumber + 1
            )
            {
                PlayerPrefs.SetInt("LevelsToUnlockTime", StaticVars.levelNumber + 1);
            }
        }                   
    }

    /// <summary>
    /// Toggles the AudioSource on this GameObject and keeps the two icons in step with it. It needs
    /// an AudioSource on the same object.
    /// </summary>
    public void Mute()
    {
        if (GetComponent<AudioSource>().enabled)
        {
            GetComponent<AudioSource>().enabled = false;
            unMute.SetActive(false);
            mute.SetActive(true);
        }
        else
        {
            GetComponent<AudioSource>().enabled = true;
            unMute.SetActive(true);
            mute.SetActive(false);
        }
    }

}
