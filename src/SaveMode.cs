/*
 * Runs one save-mode level. Start clears the shared StaticVars counters, looks up the targets and
 * shooter difficulty for StaticVars.levelNumber, and flips the audio state. Update shows the
 * running counts. The first time saves reach ToDefend or goals reach TotalGoals, it starts a
 * coroutine that waits a second, opens the complete or failed panel, calls the ad manager and
 * freezes time. The public handlers serve the panel and pause buttons, and each scene change
 * reloads this scene or the main menu, so the next level is picked up by a fresh Start. Progress
 * and mode persist through PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SaveMode : MonoBehaviour
{

    #region Variables:

    public int TotalGoals, ToDefend;
    public Text ShotsInfoText, defendInfo;
    public float begVal, ExperVal;
    public GameObject CompletePanel, FailedPanel, PausePanel, loadingPanel, mute, unmute;
    /// <summary>
    /// once keeps a second end-of-level coroutine from starting after the first threshold is hit.
    /// </summary>
    bool once, isRestart;

    public ShootAI shootAIObj;

    #endregion

    void Start()
    {
        Reset();
        SetLevelThings();
        Mute();
    }

    void Update()
    {
        // Both texts are rebuilt every frame from the shared counters, e.g. "3 / 5" with three
        // goals on a five-goal level.
        ShotsInfoText.text = StaticVars.goals + " / " + TotalGoals;
        defendInfo.text = StaticVars.defended + " / " + ToDefend;
        // Saves are checked before goals, so if both thresholds are met in the same frame the
        // level counts as complete.
        if (StaticVars.defended >= ToDefend && !once)
        {
            StartCoroutine(Complete());
            once = true;
        }
        if (StaticVars.goals >= TotalGoals && !once)
        {
            StartCoroutine(Failed());
            once = true;
        }
    }

    void Reset()
    {
        // Restart reloads the scene while an end panel may still hold timeScale at 0, so the new
        // instance restores normal time here.
        if (Time.timeScale < 1)
        {
            Time.timeScale = 1f;
        }
        // Every level starts with no goals conceded and no saves made.
        StaticVars.goals = 0;
        StaticVars.defended = 0;
        StaticVars.shotsDone = 0;
        if (once)
        {
            once = false;
        }
    }

    void SetLevelThings()
    {
        // Levels 1 to 16 set both targets and add to the shooter's existing _difficulty, with
        // begVal in beginner mode and ExperVal otherwise. Any other level number leaves the
        // inspector targets and the difficulty unchanged.
        switch (StaticVars.levelNumber)
        {
            case 1:
                TotalGoals = 5;
                ToDefend = 2;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 2: 
                TotalGoals = 5;
                ToDefend = 3;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 3: 
                TotalGoals = 5;
                ToDefend = 5;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 4: 
                // For level 4 the level fails once StaticVars.goals reaches 8 and completes once
                // StaticVars.defended reaches 6.
                TotalGoals = 8;
                ToDefend = 6;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 5: 
                TotalGoals = 8;
                ToDefend = 7;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 6: 
                TotalGoals = 10;
                ToDefend = 6;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 7: 
                TotalGoals = 8;
                ToDefend = 7;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 8: 
                TotalGoals = 8;
                ToDefend = 6;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 9: 
                TotalGoals = 4;
                ToDefend = 6;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 10: 
                TotalGoals = 8;
                ToDefend = 5;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 11: 
                TotalGoals = 10;
                ToDefend = 5;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 12: 
                TotalGoals = 10;
                ToDefend = 6;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 13: 
                TotalGoals = 10;
                ToDefend = 8;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 14: 
                TotalGoals = 9;
                ToDefend = 8;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 15: 
                TotalGoals = 10;
                ToDefend = 9;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            case 16: 
                TotalGoals = 11;
                ToDefend = 8;
                if (StaticVars.beginer)
                    shootAIObj._difficulty += begVal;
                else
                    shootAIObj._difficulty += ExperVal;
                break;
            default: break;
        }
    }

    IEnumerator Complete()
    {
        // WaitForSeconds counts scaled time, so pausing during this second holds the panel back
        // until Resume.
        yield return new WaitForSeconds(1f);
        CompletePanel.SetActive(true);
        AdsManager.Instance.ShowUnityAdmobHeyzap();
        checkLevelToUnlock();
        // Freezing time stops scaled-time gameplay behind the panel; Next, Home and Resume set it
        // back to 1, while Restart relies on Reset.
        Time.timeScale = 0;
    }

    IEnumerator Failed()
    {
        yield return new WaitForSeconds(1f);
        // The failed path saves no progress.
        FailedPanel.SetActive(true);
        AdsManager.Instance.ShowUnityAdmobHeyzap();
        Time.timeScale = 0;
    }

    public void Pause()
    {
        // Unlike the end panels, the pause panel opens at once, and only Resume or a scene change
        // lifts the freeze.
        PausePanel.SetActive(true);
        Time.timeScale = 0;
        AdsManager.Instance.ShowUnityAdmobHeyzap();
    }

    public void Next()
    {
        // The incremented number survives the scene reload through StaticVars and selects the next
        // case in SetLevelThings.
        StaticVars.levelNumber++;
        loadingPanel.SetActive(true);
        // Invoke runs on scaled time, so with timeScale left at 0 by the complete panel, LoadLevel
        // would never be called.
        Time.timeScale = 1;
        Invoke("LoadLevel", 1f);
    }

    public void Restart()
    {
        isRestart = true;
        // Reloading the scene builds a new SaveMode, so targets and counters are rebuilt by its
        // Start instead of being reset here.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Home()
    {
        // The menu's pulsing buttons run on scaled time, so a pause or an end panel must not
        // freeze them.
        Time.timeScale = 1;
        Application.LoadLevel("Main Menu");
    }

    public void Resume()
    {
        Time.timeScale = 1f;
        PausePanel.SetActive(false);
    }

    void LoadLevel()
    {
        // Reloads the current scene rather than a separate one; the level change comes from
        // StaticVars.levelNumber.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void ChangeMode()
    {
        // Only the flag and the stored preference change here: 0 for beginner, 1 otherwise. The
        // difficulty already added by SetLevelThings stays as it is until the scene is loaded
        // again.
        StaticVars.beginer = !StaticVars.beginer;
        if (StaticVars.beginer)
            PlayerPrefs.SetInt("GameMode", 0);
        else
            PlayerPrefs.SetInt("GameMode", 1);
    }

    /// <summary>
    /// Raises the stored LevelsToUnlock to one past the finished level and never lowers it; an
    /// absent key reads as 0. Finishing level 3 with 2 stored writes 4, while 7 stored stays 7.
    /// Level 16 or any other number writes nothing.
    /// </summary>
    void checkLevelToUnlock()
    {
        if (StaticVars.levelNumber == 1)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 2)
                PlayerPrefs.SetInt("LevelsToUnlock", 2);
            return;
        }
        if (StaticVars.levelNumber == 2)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 3)
                PlayerPrefs.SetInt("LevelsToUnlock", 3);
            return;
        }
        if (StaticVars.levelNumber == 3)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 4)
                PlayerPrefs.SetInt("LevelsToUnlock", 4);
            return;
        }
        if (StaticVars.levelNumber == 4)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 5)
                PlayerPrefs.SetInt("LevelsToUnlock", 5);
            return;
        }
        if (StaticVars.levelNumber == 5)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 6)
                PlayerPrefs.SetInt("LevelsToUnlock", 6);
            return;
        }
        if (StaticVars.levelNumber == 6)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 7)
                PlayerPrefs.SetInt("LevelsToUnlock", 7);
            return;
        }
        if (StaticVars.levelNumber == 7)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 8)
                PlayerPrefs.SetInt("LevelsToUnlock", 8);
            return;
        }
        if (StaticVars.levelNumber == 8)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 9)
                PlayerPrefs.SetInt("LevelsToUnlock", 9);
            return;
        }
        if (StaticVars.levelNumber == 9)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 10)
                PlayerPrefs.SetInt("LevelsToUnlock", 10);
            return;
        }
        if (StaticVars.levelNumber == 10)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 11)
                PlayerPrefs.SetInt("LevelsToUnlock", 11);
            return;
        }
        if (StaticVars.levelNumber == 11)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 12)
                PlayerPrefs.SetInt("LevelsToUnlock", 12);
            return;
        }
        if (StaticVars.levelNumber == 12)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 13)
                PlayerPrefs.SetInt("LevelsToUnlock", 13);
            return;
        }
        if (StaticVars.levelNumber == 13)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 14)
                PlayerPrefs.SetInt("LevelsToUnlock", 14);
            return;
        }
        if (StaticVars.levelNumber == 14)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 15)
                PlayerPrefs.SetInt("LevelsToUnlock", 15);
            return;
        }
        if (StaticVars.levelNumber == 15)
        {
            if (PlayerPrefs.GetInt("LevelsToUnlock") < 16)
                PlayerPrefs.SetInt("LevelsToUnlock", 16);
            return;
        }
    }

    public void Mute()
    {
        // Toggles the AudioSource on this object and swaps which of mute and unmute is shown.
        // Because Start calls this once, the scene's initial enabled state is inverted when the
        // level begins.
        if (gameObject.GetComponent<AudioSource>().enabled)
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
            unmute.SetActive(false);
            mute.SetActive(true);
        }
        else
        {
            unmute.SetActive(true);
            mute.SetActive(false);
            gameObject.GetComponent<AudioSource>().enabled = true;
        }
    }

}
