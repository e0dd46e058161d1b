// The console Player: stands in for Unity's player. It builds the scene (Scene.cs), loads it, runs
// the frames and reads a user's commands from standard input, one a line:
//   tap [NAME]          tap the front-most open panel (or the dialogue), or the object NAME
//   click LABEL [N]     click the N-th button labelled LABEL in the front-most open panel
//   toggle LABEL [N]    switch the toggle in the row labelled LABEL
//   wait SECONDS        run frames for that long
//   look                print everything visible (an unlabelled button by its name)
//   quit
// "--seed N" seeds the game's Random, so a run can be repeated.
// After each command it prints each visible text that appeared or changed, as "Panel: text".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    private static Scene sScene;
    /// <summary>
    /// Each visible Text, mapped to the string printed for it after the last frame. It is keyed by
    /// reference, so two Text components with equal values stay apart. PrintChanges replaces it on
    /// every frame, so a text that disappears and comes back with the same string is printed again.
    /// </summary>
    private static Dictionary<Text, string> sShown = new Dictionary<Text, string>(ReferenceEqualityComparer.Instance);

    public static int Main(string[] args) {
        Console.OutputEncoding = Encoding.UTF8;
        // Only the exact two-argument form is read, so any other argument list leaves Random as it
        // is. A seed that is not a number makes int.Parse throw before the scene is built.
        if (args.Length == 2 && args[0] == "--seed") {
            UnityEngine.Random.InitState(int.Parse(args[1]));
        }
        sScene = Scene.Build();
        Engine.LoadScene();
        // One frame runs before the first command, so every text visible at start is printed as
        // new against the empty sShown.
        Frame();
        string line;
        // QuitRequested is checked again only before the next line is read, so a command that
        // quits still finishes its own frame and printout.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) {
                continue;
            }
            Console.WriteLine("> " + line);
            // The line is trimmed and not empty, so parts[0] always exists. Runs of spaces
            // collapse, so the label rebuilt below has single spaces.
            string[] parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (parts[0]) {
                case "tap":
                    Run(() => Tap(parts.Length > 1 ? parts[1] : null));
                    Frame();
                    break;
                case "click":
                case "toggle":
                    int n = 1;
                    int end = parts.Length;
                    // A trailing integer counts as N only when at least two words follow the
                    // command. So "click 3" looks for the label "3", while "click 购买 2" gives
                    // label 购买 and N 2. A failed TryParse sets n to 0, which is why n is reset to
                    // 1. An N of 0 or less never reaches zero in Click or Toggle, so it reports no
                    // match.
                    if (end > 2 && int.TryParse(parts[end - 1], out n)) {
                        end--;
                    } else {
                        n = 1;
                    }
                    string label = string.Join(" ", parts, 1, Math.Max(0, end - 1));
                    Run(() => { if (parts[0] == "click") Click(label, n); else Toggle(label, n); });
                    Frame();
                    break;
                case "wait":
                    float seconds;
                    // The invariant culture makes "0.5" parse with a dot whatever the machine's
                    // locale.
                    if (parts.Length < 2 || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
                        Console.WriteLine("! wait SECONDS");
                        break;
                    }
                    // Rounds to a whole number of frames. With a deltaTime of 0.1, wait 0.25 gives
                    // Math.Round(2.5) = 2 frames, because the default rounding goes to even. A
                    // zero or negative time runs no frame.
                    for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !Engine.QuitRequested; i--) {
                        Frame();
                    }
                    break;
                case "look":
                    // Runs no frame and leaves sShown untouched, so the next change printout is
                    // not affected.
                    Look();
                    break;
                case "quit":
                    return 0;
                default:
                    Console.WriteLine("! 未知命令: " + parts[0]);
                    break;
            }
        }
        return 0;
    }

    /// <summary>Runs a handler the way Unity's event system does: an exception is logged and the game goes on.</summary>
    private static void Run(Action action) {
        try {
            action();
        } catch (Exception e) {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Changes are printed after the frame's updates. An exception inside Engine.Frame is logged,
    /// and the printout still happens.
    /// </summary>
    private static void Frame() {
        Run(Engine.Frame);
        PrintChanges();
    }

    /// <summary>The front-most open panel, or null when only the main screen shows.</summary>
    private static GameObject FrontPanel(out Action<Gesture> onTap) {
        // layers runs front-most first, so the first panel that is active in the hierarchy wins,
        // even if its handler is null.
        foreach ((GameObject panel, Action<Gesture> tap) in sScene.layers) {
            if (panel.activeInHierarchy) {
                onTap = tap;
                return panel;
            }
        }
        onTap = null;
        return null;
    }

    private static void Tap(string name) {
        Gesture gesture = new Gesture();
        if (name != null) {
            GameObject go = GameObject.Find(name);
            // A named tap skips the front-panel check. Either tap object reaches the dialogue even
            // while a panel is open in front of it.
            if (go == sScene.tapObj || go == sScene.tapObjMap) {
                sScene.chapterView.OnTap(gesture);
                return;
            }
            foreach ((GameObject panel, Action<Gesture> tap) in sScene.layers) {
                // Only a panel with a handler takes a named tap. A panel listed with a null
                // handler falls through to the error.
                if (go != null && panel == go && tap != null) {
                    tap(gesture);
                    return;
                }
            }
            Console.WriteLine("! 不能点: " + name);
            return;
        }
        Action<Gesture> onTap;
        if (FrontPanel(out onTap) != null) {
            // A front panel without a handler blocks the tap instead of passing it to the dialogue
            // behind it.
            if (onTap == null) {
                Console.WriteLine("! 这里不能点");
            } else {
                onTap(gesture);
            }
        } else if (sScene.tapObj.activeInHierarchy || sScene.tapObjMap.activeInHierarchy) {
            sScene.chapterView.OnTap(gesture);
        } else {
            Console.WriteLine("! 这里不能点");
        }
    }

    /// <summary>The objects a click can reach: the front-most panel, else the main screen.</summary>
    private static List<GameObject> ClickScope() {
        Action<Gesture> onTap;
        GameObject panel = FrontPanel(out onTap);
        List<GameObject> roots = new List<GameObject>();
        if (panel != null) {
            roots.Add(panel);
        } else {
            roots.AddRange(sScene.mainScreen);
            // activeSelf, not activeInHierarchy: the map stays out of scope while tapObjMap is
            // switched on, whatever its parent's state.
            if (!sScene.tapObjMap.activeSelf) {
                roots.Add(sScene.map);
            }
        }
        List<GameObject> scope = new List<GameObject>();
        // Scope follows Engine.ActiveObjects order, and that order decides which match is the
        // N-th.
        foreach (GameObject go in Engine.ActiveObjects()) {
            for (Transform t = go.transform; t != null; t = t.parent) {
                if (roots.Contains(t.gameObject)) {
                    scope.Add(go);
                    break;
                }
            }
        }
        return scope;
    }

    private static bool Matches(string text, string label) {
        if (text == null) {
            return false;
        }
        // A text such as "购买\n10两" matches "购买" by its first line and "购买 10两" with line breaks as
        // spaces. A name such as "BtnItems(Clone)" matches "BtnItems".
        return text == label || text.Split('\n')[0] == label || text.Replace('\n', ' ') == label || text.Replace("(Clone)", string.Empty) == label;
    }

    private static string LabelOf(Component c) {
        Text t = c.GetComponentInChildren<Text>();
        // Gives an empty string when the button has no Text, so Click can still match an
        // unlabelled button by its object name.
        return t == null ? string.Empty : t.text;
    }

    private static void Click(string label, int n) {
        foreach (GameObject go in ClickScope()) {
            Button b = go.GetComponent<Button>();
            // The --n step runs only for a button that passes every test before it. So N counts
            // matching, enabled buttons in scope order.
            if (b != null && b.enabled && (Matches(LabelOf(b), label) || Matches(go.name, label)) && --n == 0) {
                b.onClick.Invoke();
                return;
            }
        }
        Console.WriteLine("! 没有按钮: " + label);
    }

    private static void Toggle(string label, int n) {
        foreach (GameObject go in ClickScope()) {
            UnityEngine.UI.Toggle toggle = go.GetComponent<UnityEngine.UI.Toggle>();
            if (toggle == null) {
                continue;
            }
            // A toggle is matched by the texts in its parent row, not by its own. The break makes
            // each toggle count at most once toward N, however many of its row texts match.
            foreach (Text t in RowTexts(toggle.transform.parent)) {
                if (Matches(t.text, label)) {
                    if (--n == 0) {
                        // Flipping always changes the value, so the stub's onValueChanged fires
                        // every time.
                        toggle.isOn = !toggle.isOn;
                        return;
                    }
                    break;
                }
            }
        }
        Console.WriteLine("! 没有选项: " + label);
    }

    private static List<Text> RowTexts(Transform row) {
        List<Text> list = new List<Text>();
        // Takes only the first Text found under each direct child of the row.
        foreach (Transform child in row) {
            Text t = child.GetComponentInChildren<Text>();
            if (t != null) {
                list.Add(t);
            }
        }
        return list;
    }

    private static string CaptionOf(GameObject go) {
        // Takes the nearest caption, starting at the object itself. TextGold has its own caption,
        // so it is printed under that caption rather than the top bar's. Without any caption the
        // object name is used.
        for (Transform t = go.transform; t != null; t = t.parent) {
            string caption;
            if (sScene.captions.TryGetValue(t.gameObject, out caption)) {
                return caption;
            }
        }
        return go.name;
    }

    /// <summary>A text as shown: a button's label in brackets, line breaks as spaces.</summary>
    private static string Display(Text text) {
        string shown = text.text.Replace('\n', ' ');
        for (Transform t = text.transform; t != null; t = t.parent) {
            Button b = t.GetComponent<Button>();
            if (b != null) {
                // Stops at the nearest Button. Brackets go only on the text that LabelOf would
                // give that button, so a second text in a button row, such as a count, prints
                // bare.
                return b.GetComponentInChildren<Text>() == text ? "[" + shown + "]" : shown;
            }
        }
        return shown;
    }

    private static List<Text> VisibleTexts() {
        List<Text> list = new List<Text>();
        foreach (GameObject go in Engine.ActiveObjects()) {
            Text t = go.GetComponent<Text>();
            // A text cleared to empty drops out of the list, and PrintChanges prints nothing when
            // it disappears.
            if (t != null && t.enabled && !string.IsNullOrEmpty(t.text)) {
                list.Add(t);
            }
        }
        return list;
    }

    private static void PrintChanges() {
        Dictionary<Text, string> shown = new Dictionary<Text, string>(ReferenceEqualityComparer.Instance);
        foreach (Text t in VisibleTexts()) {
            string display = Display(t);
            string before;
            if (!sShown.TryGetValue(t, out before) || before != display) {
                Console.WriteLine(CaptionOf(t.gameObject) + ": " + display);
            }
            shown[t] = display;
        }
        sShown = shown;
    }

    private static void Look() {
        // Prints everything active, not only the click scope. A labelled button shows up through
        // its own Text object in this same loop. A slider at 0.5 of 1 prints "Progress 0.5/1".
        foreach (GameObject go in Engine.ActiveObjects()) {
            Text t = go.GetComponent<Text>();
            if (t != null && t.enabled && !string.IsNullOrEmpty(t.text)) {
                Console.WriteLine(CaptionOf(go) + ": " + Display(t));
            }
            Button b = go.GetComponent<Button>();
            if (b != null && string.IsNullOrEmpty(LabelOf(b))) {
                Console.WriteLine(CaptionOf(go) + ": [" + go.name.Replace("(Clone)", string.Empty) + "]");
            }
            Slider s = go.GetComponent<Slider>();
            if (s != null) {
                Console.WriteLine(CaptionOf(go) + ": " + go.name + " " + s.value.ToString("0.##", CultureInfo.InvariantCulture) + "/" + s.maxValue.ToString("0.##", CultureInfo.InvariantCulture));
            }
        }
    }
}
