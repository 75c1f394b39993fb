// Plays the player's part: starts scene 0 and turns typed commands into frames, touches, keys and moves.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Game
{
    /// <summary>
    /// Reset runs first and Scenes.Build is installed as the builder, then scene 0 loads; the load
    /// comes last so the builder is already in place to lay out the title.
    /// </summary>
    public Game()
    {
        Engine.Reset();
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadLevel(0);
    }

    public void Run(string line)
    {
        // Text from the first '#' on is dropped and the rest is split on whitespace with empty
        // pieces removed, so "tap  btnPlay # start" gives ["tap", "btnPlay"]. A blank or
        // comment-only line does nothing.
        string[] w = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // The second word is looked up as an object name for every command that has one, even a
        // number as in "wait 2"; the first switch uses the result only for move.
        GameObject go = w.Length > 1 ? GameObject.Find(w[1]) : null;
        // Commands match on name and word count together, so "move Sweeper 3 1" is "move/4", and a
        // command with the wrong number of words goes on to the second switch.
        switch (w[0] + "/" + w.Length)
        {
            case "wait/2":
                // Seconds become frames by dividing by Time.frame and rounding: "wait 0.5" with a
                // frame of 0.02 runs 25 frames. The loop stops early once a quit is requested, and
                // a count of zero or less runs none.
                for (int i = (int)Math.Round(Number(w[1]) / Time.frame); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
                return;
            case "level/3":
                GameObject menu = GameObject.Find("__MainMenuManager");
                MainMenuManager m = menu ? menu.GetComponent<MainMenuManager>() : null;
                // The first number picks goMenuGrid1 to goMenuGrid3, counting from 1. Any other
                // value, or a missing manager, ends in the not-on-screen message, and a word that
                // is not a number makes int.Parse throw.
                Transform grid = m == null ? null : new[] { m.goMenuGrid1, m.goMenuGrid2, m.goMenuGrid3 }.ElementAtOrDefault(int.Parse(w[1]) - 1);
                // Within the chosen grid the item is matched on its sublevel only.
                SubMenuCampainItem item = grid == null ? null : grid.GetComponentsInChildren<SubMenuCampainItem>().FirstOrDefault(c => c.sublevel == int.Parse(w[2]));
                if (item == null) Debug.Log("level " + w[1] + "-" + w[2] + " is not on screen");
                else Tap(item.gameObject);
                return;
            case "key/2":
                // Enum.Parse needs a KeyCode name as written (for example "Escape") and throws on
                // any other. The key is down for one frame and up for the next, so scripts get
                // both the press and the release.
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
                Input.PressKey(key);
                Engine.Frame();
                Input.ReleaseKey(key);
                Engine.Frame();
                return;
            case "button/2":
                // Unlike key, the button is only pressed, and a single frame is run.
                Input.PressButton(w[1]);
                Engine.Frame();
                return;
            case "prefs/1":
            case "prefs/2":
                foreach (string p in PlayerPrefs.Lines(w.Length > 1 ? w[1] : "")) Debug.Log(p);
                return;
            case "quit/1":
                Engine.QuitRequested = true;
                return;
            case "move/4":
                // Only move falls back to a tag when no object has the name, as in "move Player 3
                // 1".
                go = go ?? GameObject.FindGameObjectWithTag(w[1]);
                break;
        }
        // Every command with arguments that gets this far acts on go. A command that is not
        // recognised, but whose second word names nothing, also ends here rather than at the
        // unknown-command message.
        if (w.Length > 1 && go == null) { Debug.Log("no " + w[1] + " here"); return; }
        switch (w[0] + "/" + w.Length)
        {
            case "tap/2": Tap(go); break;
            // Only the exact word "on" turns the toggle on; anything else turns it off.
            case "toggle/3": go.GetComponent<UIToggle>().value = w[2] == "on"; break;
            case "scroll/3": go.GetComponent<UIProgressBar>().value = Number(w[2]); break;
            case "spin/3": go.rigidbody2D.angularVelocity = Number(w[2]); break;
            case "show/2": Show(go, Path(go.transform)); break;
            case "move/4":
                // The z is kept, so only the place in the plane changes.
                Vector3 to = new Vector3(Number(w[2]), Number(w[3]), go.transform.position.z);
                PlayerControl walker = go.GetComponent<PlayerControl>();
                // A sweeper faces the way it is moved; a move with an equal x leaves it facing
                // right.
                if (walker != null) walker.facingRight = to.x >= go.transform.position.x;
                go.transform.position = to;
                break;
            default: Debug.Log("unknown command: " + line.Trim()); break;
        }
    }

    /// <summary>
    /// The invariant culture makes "1.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    // A click: the button's handler when it is enabled, and NGUI's OnClick message.
    static void Tap(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled) { Debug.Log(go.name + " is disabled"); return; }
        // The button's handler runs before the OnClick message is sent.
        if (button != null && button.onClick != null) button.onClick();
        go.SendMessage("OnClick", null);
    }

    /// <summary>
    /// Recurses up to the root, so a btnPlay under pnlMain gives "pnlMain/btnPlay".
    /// </summary>
    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

    static void Show(GameObject go, string path)
    {
        // Returning before the loop skips the whole subtree of an inactive object.
        if (!go.activeInHierarchy) return;
        string line = path + " " + go.transform.position;
        UILabel label = go.GetComponent<UILabel>();
        UIToggle toggle = go.GetComponent<UIToggle>();
        UIProgressBar bar = go.GetComponent<UIProgressBar>();
        UIButton button = go.GetComponent<UIButton>();
        tk2dSprite sprite = go.GetComponent<tk2dSprite>();
        // Each component present adds its part in this fixed order; a disabled label adds "(label
        // hidden)" and a bar at half adds "value 0.50".
        if (label != null) line += label.enabled ? " \"" + label.text + "\"" : " (label hidden)";
        if (toggle != null) line += toggle.value ? " on" : " off";
        if (bar != null) line += " value " + bar.value.ToString("0.00", CultureInfo.InvariantCulture);
        if (button != null) line += button.isEnabled ? " enabled" : " disabled";
        if (sprite != null) line += " alpha " + sprite.color.a.ToString("0.00", CultureInfo.InvariantCulture);
        Debug.Log(line);
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Transform child = go.transform.GetChild(i);
            Show(child.gameObject, path + "/" + child.name);
        }
    }
}
