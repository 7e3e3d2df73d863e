/*
 * Runs the game scripts as a console program: the static constructor registers a builder for each
 * scene name with Engine, and each builder creates that scene's objects and fills the static
 * fields below. Main loads the first scene, steps one frame and prints a report, then hands each
 * typed line to Command. Command changes StaticVars, loads a scene or calls a button method on the
 * level's mode component, then advances time by frames. Show reads the static fields back into
 * text. Because mode is null only while the menu is loaded, Command and Show both use it to tell
 * the menu from a level.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part, building each scene in code where Unity would load a scene file and running
/// the frames, and the player's part, turning typed lines into taps, shot results and time.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds of game time per Engine.Frame step; "wait 1.1" runs Math.Round(1.1 / 0.02) = 55
    /// frames.
    /// </summary>
    const float frame = 0.02f;
    /// <summary>
    /// Each name must match a public parameterless method on the loaded mode component, because
    /// Command looks the method up by this exact text.
    /// </summary>
    static readonly string[] taps = { "Pause", "Resume", "Next", "Restart", "Home", "ChangeMode", "Mute" };

    // What the loaded level scene holds; mode is null while the menu is loaded.
    public static MonoBehaviour mode;
    /// <summary>
    /// These are set again by every BuildLevel call and are read by Show, so they always belong to
    /// the last level loaded.
    /// </summary>
    public static Text goalsText, infoText;
    public static GameObject[] panels;
    public static GameObject mute, unmute;
    public static ShootAI shootAI;
    public static Renderer ball;

    // What the menu scene holds.
    public static CheckLevels levels;
    public static CheckLevelsTime timedLevels;
    public static CheckSelectedBall balls;

    /// <summary>
    /// Each builder runs when its scene name is loaded, so the fields it fills are fresh after
    /// every load, including a reload of the same scene.
    /// </summary>
    static Program()
    {
        Engine.AddScene("Main Menu", BuildMenu);
        Engine.AddScene("Save Mode", () => BuildLevel(true));
        Engine.AddScene("Time Mode", () => BuildLevel(false));
    }

    public static void Main()
    {
        // Unity starts with the first scene of the build.
        Application.LoadLevel(0);
        // One frame runs before the first report, as Command does after each command, so the
        // scene's scripts act before anything is shown.
        Engine.Frame(frame);
        Console.WriteLine(Show());
        string line;
        // The loop ends when input ends, when ReadLine returns null.
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Command(line.Trim()));
        }
    }

    /// <summary>
    /// Carries out one typed line and gives what the loaded scene then shows.
    /// </summary>
    public static string Command(string line)
    {
        // Empty entries are dropped, so repeated spaces between words still parse.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int n;
        float number;
        // The level number is stored before the load so the new scene can read it; with a word
        // that is not an integer, such as "play save x", no branch matches and the line is
        // reported as unknown.
        if (words.Length == 3 && words[0] == "play" && (words[1] == "save" || words[1] == "time") && int.TryParse(words[2], out n))
        {
            StaticVars.levelNumber = n;
            Application.LoadLevel(words[1] == "save" ? "Save Mode" : "Time Mode");
        }
        else if (words.Length == 2 && words[0] == "ball" && int.TryParse(words[1], out n))
        {
            // Only the stored choice changes here; the tests expect the menu to pulse that ball
            // and the next level load to give the ball its texture.
            StaticVars.ball = n;
        }
        else if (line == "menu")
        {
            // This compares the whole line, so "menu" with anything after it is unknown.
            Application.LoadLevel("Main Menu");
        }
        else if (words.Length == 2 && words[0] == "scroll" && mode == null && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            // A swipe over the menu's scroll view moves the row of briefcases.
            foreach (Button briefcase in levels.brifcase)
            {
                // Scrolling is allowed only in the menu, because levels is set only by BuildMenu
                // and mode is null only there.
                briefcase.transform.position.x += number;
            }
        }
        else if (line == "saved")
        {
            // A keeper's save is counted in StaticVars; the level script sees it in the frame that
            // follows.
            StaticVars.defended++;
        }
        else if (line == "goal")
        {
            StaticVars.goals++;
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            // The number of frames is the wait rounded to whole frames; zero or a negative wait
            // runs none.
            for (int i = 0; i < Math.Round(number / frame); i++)
            {
                Engine.Frame(frame);
            }
            // This returns directly, so a wait runs no extra frame beyond its own count.
            return Show();
        }
        else if (Array.IndexOf(taps, line) >= 0 && mode != null)
        {
            // A tap on that button of the level's UI calls the public method it is wired to.
            mode.GetType().GetMethod(line).Invoke(mode, null);
        }
        else
        {
            // Unknown lines change nothing and run no frame.
            return "'" + line + "' is no command here";
        }
        // Every other accepted command costs one frame, so in a timed level each "goal" or "saved"
        // also moves the clock by 0.02 s.
        Engine.Frame(frame);
        return Show();
    }

    static string Show()
    {
        // The report always begins with the scene name; the tests check for "Main Menu" with
        // StartsWith.
        StringBuilder s = new StringBuilder(Application.loadedLevelName);
        if (mode == null)
        {
            s.Append("\nlevels open:" + Levels(levels.buttons, levels.lockImages));
            s.Append("\ntimed levels open:" + Levels(timedLevels.buttons, timedLevels.lockImages));
            // A briefcase counts as unlocked when its CheckBtnInView is enabled; taps and
            // animation are reported separately, because a briefcase can be unlocked and still be
            // off the canvas.
            for (int i = 0; i < levels.brifcase.Length; i++)
            {
                Button briefcase = levels.brifcase[i];
                s.Append("\nbriefcase " + (i + 1) + ": " + (briefcase.GetComponent<CheckBtnInView>().enabled ? "unlocked" : "locked"));
                s.Append(briefcase.interactable ? ", takes taps" : ", no taps");
                s.Append(briefcase.GetComponent<Animator>().enabled ? ", animating" : ", still");
            }
            string unlocked = "";
            // LockImages[0] belongs to ball 5, as BuildMenu gives locks only to balls 5 to 8,
            // hence the i + 5.
            for (int i = 0; i < balls.LockImages.Length; i++)
            {
                if (!balls.LockImages[i].activeSelf)
                    unlocked += " " + (i + 5);
            }
            s.Append("\nballs unlocked:" + (unlocked == "" ? " none" : unlocked));
            // The scale uses two decimals in the invariant culture, so the report reads the same
            // in every locale.
            for (int i = 0; i < balls.btnBalls.Length; i++)
            {
                if (balls.btnBalls[i].GetComponent<PopUp>().enabled)
                    s.Append(", ball " + (i + 1) + " pulses at scale " + balls.btnBalls[i].transform.localScale.x.ToString("f2", CultureInfo.InvariantCulture));
            }
            return s.ToString();
        }
        s.Append(", level " + StaticVars.levelNumber + "\n");
        // The second counter is labelled by the component type: saves for SaveMode, the timer for
        // anything else.
        s.Append("goals " + goalsText.text + (mode is SaveMode ? ", saves " : ", timer ") + infoText.text + "\n");
        s.Append("panels up:" + Shown(panels) + "\n");
        // The AudioSource sits on the same object as the mode component, which BuildLevel sets up,
        // so GetComponent finds it there.
        s.Append("sound " + (mode.GetComponent<AudioSource>().enabled ? "on" : "off") + ", shows:" + Shown(mute, unmute) + "\n");
        Texture texture = ball.materials[0].mainTexture;
        s.Append("difficulty " + shootAI._difficulty.ToString(CultureInfo.InvariantCulture) + ", ball texture " + (texture == null ? "none" : texture.name) + "\n");
        // PlayerPrefs.GetInt gives 0 for a missing key, so after a cleared store all three show 0.
        s.Append("LevelsToUnlock " + PlayerPrefs.GetInt("LevelsToUnlock") + ", LevelsToUnlockTime " + PlayerPrefs.GetInt("LevelsToUnlockTime") + ", GameMode " + PlayerPrefs.GetInt("GameMode"));
        return s.ToString();
    }

    /// <summary>
    /// Each active object's name is added after a space, giving text such as " Complete"; when no
    /// object is active the text is " none".
    /// </summary>
    static string Shown(params GameObject[] objects)
    {
        string names = "";
        foreach (GameObject o in objects)
        {
            if (o.activeSelf)
                names += " " + o.name;
        }
        return names == "" ? " none" : names;
    }

    // The levels whose lock is gone and whose button takes taps, then those that pulse.
    static string Levels(GameObject[] buttons, GameObject[] locks)
    {
        // locks must be at least as long as buttons; both come from LevelButtons with 16 entries
        // each.
        string open = "", pulsing = "";
        for (int i = 0; i < buttons.Length; i++)
        {
            // A level is open only when its lock image is hidden and its button takes taps;
            // whether it pulses is checked separately.
            if (!locks[i].activeSelf && buttons[i].GetComponent<Button>().interactable)
                open += " " + (i + 1);
            if (buttons[i].GetComponent<PopUp>().enabled)
                pulsing += " " + (i + 1);
        }
        return open + ", pulsing:" + (pulsing == "" ? " none" : pulsing);
    }

    /// <summary>
    /// The menu: 16 levels for each mode, 4 briefcases in a row on an 800 by 600 canvas and 8 balls,
    /// of which 5 to 8 are locked.
    /// </summary>
    static void BuildMenu()
    {
        // mode is static and keeps its value across loads, so it is reset here; otherwise the menu
        // would be reported as the last level.
        mode = null;
        levels = new GameObject("Levels").AddComponent<CheckLevels>();
        LevelButtons(out levels.buttons, out levels.lockImages);
        RectTransform canvas = new GameObject("Canvas").AddComponent<RectTransform>();
        canvas.sizeDelta = new Vector2(800, 600);
        levels.brifcase = new Button[4];
        for (int i = 0; i < levels.brifcase.Length; i++)
        {
            GameObject briefcase = new GameObject("Briefcase " + (i + 1));
            levels.brifcase[i] = briefcase.AddComponent<Button>();
            // The Animator and the view check both start disabled; the tests expect the menu's
            // scripts to enable them for unlocked briefcases that are on the canvas.
            briefcase.AddComponent<Animator>().enabled = false;
            CheckBtnInView view = briefcase.AddComponent<CheckBtnInView>();
            view.enabled = false;
            view.canvasRect = canvas;
            // 400 apart: the first two lie on the canvas, the last two past its edge.
            view.buttonRect = briefcase.AddComponent<RectTransform>();
            // The x positions are -200, 200, 600 and 1000, so "scroll -2000" moves briefcase 1 to
            // -2200, off the canvas.
            view.buttonRect.position = new Vector3(400 * i - 200, 0, 0);
            view.buttonRect.sizeDelta = new Vector2(200, 200);
        }
        timedLevels = new GameObject("Timed Levels").AddComponent<CheckLevelsTime>();
        LevelButtons(out timedLevels.buttons, out timedLevels.lockImages);

        balls = new GameObject("Balls").AddComponent<CheckSelectedBall>();
        // All 8 balls pulse, but only balls 5 to 8 get a lock image and a button; those buttons
        // start disabled, and index i - 4 pairs each with its lock.
        balls.btnBalls = new GameObject[8];
        balls.LockImages = new GameObject[4];
        balls.btns = new Button[4];
        for (int i = 0; i < balls.btnBalls.Length; i++)
        {
            balls.btnBalls[i] = new GameObject("Ball " + (i + 1));
            Pulse(balls.btnBalls[i]);
            if (i >= 4)
            {
                balls.LockImages[i - 4] = new GameObject("Lock");
                balls.btns[i - 4] = balls.btnBalls[i].AddComponent<Button>();
                balls.btns[i - 4].interactable = false;
            }
        }
    }

    /// <summary>
    /// This builds one mode's 16 level buttons. Each starts locked: no taps, a pulse component and
    /// an active lock image. The save levels and the timed levels each call it.
    /// </summary>
    static void LevelButtons(out GameObject[] buttons, out GameObject[] locks)
    {
        buttons = new GameObject[16];
        locks = new GameObject[16];
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i] = new GameObject("Level " + (i + 1));
            buttons[i].AddComponent<Button>().interactable = false;
            Pulse(buttons[i]);
            locks[i] = new GameObject("Lock");
        }
    }

    /// <summary>
    /// The scale limits are 1 and 1.2; the menu tests expect a pulse to reach 1.2 and come back to
    /// 1.
    /// </summary>
    static void Pulse(GameObject button)
    {
        PopUp popUp = button.AddComponent<PopUp>();
        popUp.min = 1;
        popUp.max = 1.2f;
    }

    /// <summary>
    /// A level scene of either mode. The scene's own values, kept by a level number that has no
    /// settings: a goal limit of 3, 3 saves to make or 60 seconds on the clock, and a shooter
    /// difficulty of 1, raised by begVal 0.5 for beginners and ExperVal 1.5 for experts.
    /// </summary>
    static void BuildLevel(bool save)
    {
        // The root holds both the AudioSource and the mode component. The sound starts disabled,
        // and the tests expect it on after the load.
        GameObject root = new GameObject(save ? "Save Mode" : "Time Mode");
        root.AddComponent<AudioSource>().enabled = false;
        goalsText = new GameObject("Goals").AddComponent<Text>();
        infoText = new GameObject(save ? "Saves" : "Timer").AddComponent<Text>();
        // The panel order is fixed; indexes 0 to 3 are given below as the Complete, Failed, Pause
        // and Loading panels.
        string[] names = { "Complete", "Failed", "Pause", "Loading" };
        panels = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            panels[i] = new GameObject(names[i]);
            // Panels start hidden, so a fresh level reports "panels up: none".
            panels[i].SetActive(false);
        }
        mute = new GameObject("mute");
        unmute = new GameObject("unmute");
        shootAI = new GameObject("Shooter").AddComponent<ShootAI>();
        // This is the base difficulty. In the tests, expert level 1 shows 2.5 (1 + 1.5) and
        // beginner shows 1.5 (1 + 0.5).
        shootAI._difficulty = 1;
        // The AdsManager object is created here, so its Instance can be set when the scene starts.
        new GameObject("Ads").AddComponent<AdsManager>();

        GameObject ballObject = new GameObject("Ball");
        ball = ballObject.AddComponent<Renderer>();
        ball.materials = new Material[] { new Material() };
        ChangeTextures skins = ballObject.AddComponent<ChangeTextures>();
        for (int i = 1; i <= 8; i++)
        {
            // The fields texture1 to texture8 are found by name through reflection and get
            // textures named ball1 to ball8, which the report shows as the ball texture.
            typeof(ChangeTextures).GetField("texture" + i).SetValue(skins, new Texture { name = "ball" + i });
        }

        if (save)
        {
            SaveMode level = root.AddComponent<SaveMode>();
            level.TotalGoals = 3;
            level.ToDefend = 3;
            level.ShotsInfoText = goalsText;
            level.defendInfo = infoText;
            level.begVal = 0.5f;
            level.ExperVal = 1.5f;
            level.CompletePanel = panels[0];
            level.FailedPanel = panels[1];
            level.PausePanel = panels[2];
            level.loadingPanel = panels[3];
            level.mute = mute;
            level.unmute = unmute;
            level.shootAIObj = shootAI;
            // mode is set last, after the component is fully wired, so Command and Show only ever
            // reach a complete level.
            mode = level;
        }
        else
        {
            TimeMode level = root.AddComponent<TimeMode>();
            level.TotalGoal = 3;
            level.timer = 60;
            level.ShotsInfoText = goalsText;
            level.timerText = infoText;
            level.begVal = 0.5f;
            level.ExperVal = 1.5f;
            level.CompletePanel = panels[0];
            level.FailedPanel = panels[1];
            level.PausePanel = panels[2];
            level.loadingPanel = panels[3];
            level.mute = mute;
            level.unMute = unmute;
            level.shootAIObj = shootAI;
            mode = level;
        }
    }
}
