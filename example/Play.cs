/*
 * Drives the game from text commands. Start resets the host, loads a scene and runs frames. Run
 * splits each line into words and turns it into taps, pointer moves, key presses, scene loads, or
 * trigger and collision messages sent straight to the game's scripts. Show prints the loaded
 * scene's visible texts and controls, any open dialog and the records kept by the service facades.
 * Time passes only through Frames and the move command, so type, knock, gutter, pit, between and
 * answer act with no frame until a later command runs one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

// The host's part at run time: the frame loop at a fixed step, the player's input, the part of
// physics the engine stand-in leaves out, and a print of what the screen shows.
public static class Play {
    /// <summary>
    /// At 1/30 s a step, half a second is 15 frames.
    /// </summary>
    public const float Step = 1f / 30;
    public const string Commands =
        "tap NAME            tap the control NAME (a button, toggle or radio button); PARENT/NAME picks one by its parent\n" +
        "tap                 tap the screen (a finger down and up at its centre)\n" +
        "type NAME TEXT      type TEXT into the text field NAME\n" +
        "escape              press the back key\n" +
        "down X Y            put a finger down at screen point X Y (pixels, 0 0 bottom left, 480 x 800)\n" +
        "move X Y SECONDS    move the finger to X Y over SECONDS\n" +
        "up                  lift the finger\n" +
        "wait SECONDS        let time run\n" +
        "load SCENE          load a scene by name\n" +
        "knock ID...         knock down the pins with these ids (0 to 9)\n" +
        "gutter | pit        send the ball into the gutter (a standing bumper bounces it back) or the pit\n" +
        "between             let the ball pass between two pins\n" +
        "answer YES|NO|LATER answer the open native dialog\n" +
        "send NAME METHOD [ARG] a native plugin (ads, Tapjoy) calls METHOD on the object NAME\n" +
        "show                print what the screen shows\n";

    /// <summary>
    /// Starts at the screen centre and is kept between commands, so move starts wherever the last
    /// down or move left the finger, and up lifts it there.
    /// </summary>
    static Vector3 pointer = new Vector3(240, 400, 0);
    /// <summary>
    /// Maps each Show heading to how many of its records have already been printed.
    /// </summary>
    static readonly Dictionary<string, int> shown = new Dictionary<string, int>();

    // Starts the host at a scene (the game's first scene is Splash) and lets half a second run.
    public static void Start(string scene = "Splash") {
        // shown is cleared along with the host reset, so after a restart Show prints every record
        // again; the scene loader is set before the first load needs it.
        Host.Reset();
        shown.Clear();
        Host.SceneLoader = Scenes.Load;
        Host.LoadScene(scene);
        Frames(0.5f);
    }

    // A scene loaded on the last of these frames gets one more, so its scripts have started before the next input.
    public static void Frames(float seconds) {
        // The count is seconds over Step, rounded and at least 1: 0.5 gives 15 frames, and 0.01
        // rounds to 0 but still gives one.
        for (int i = Math.Max(1, (int)Math.Round(seconds / Step)); i > 0; i--) {
            string scene = Application.loadedLevelName;
            Host.Frame(Step);
            // If the scene changed during the last frame, i goes back up so one more frame runs;
            // this repeats for as long as each last frame changes the scene.
            if (i == 1 && scene != Application.loadedLevelName) i++;
        }
    }

    // Runs one command line; returns what it prints.
    public static string Run(string line) {
        // A null separator splits on any whitespace, and RemoveEmptyEntries drops the empty words
        // left by runs of spaces.
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        switch (w[0]) {
            // The bare tap case must stay ahead of the named one, which reads w[1].
            case "tap" when w.Length == 1:
                return Run("down 240 400") + Run("up");
            case "tap":
                GameObject byPath = w[1].Contains('/') ? GameObject.Find(w[1]) : null;   // PARENT/NAME picks one of same-named controls
                // Only controls that are active and not hidden match, and when several share the
                // name, the first in Host.Objects order wins.
                UIControl control = Host.Objects.Where(g => (g.name == w[1] || g == byPath) && g.activeInHierarchy)
                    .Select(g => g.GetComponent<UIControl>()).FirstOrDefault(c => c != null && !c.IsHidden());
                if (control == null) return "no control " + w[1] + " on screen\n";
                control.Tap();
                Frames(Step);
                return "";
            case "type":
                SpriteText field = Host.Objects.Where(g => g.name == w[1] && g.activeInHierarchy)
                    .Select(g => g.GetComponent<SpriteText>()).FirstOrDefault(t => t != null);
                if (field == null) return "no text field " + w[1] + " on screen\n";
                // The words after the name are joined with single spaces, so "type Name Ann   Lee"
                // sets "Ann Lee"; the text is set directly and no frame runs.
                field.Text = string.Join(" ", w.Skip(2));
                return "";
            case "escape":
                Host.PressKey(KeyCode.Escape);
                Frames(Step);
                return "";
            case "down":
                pointer = new Vector3(Num(w[1]), Num(w[2]), 0);
                Host.SetPointer(pointer, true);
                Frames(Step);
                return "";
            case "move":
                Vector3 from = pointer, to = new Vector3(Num(w[1]), Num(w[2]), 0);
                // The path is cut into one point per frame: moving from (240, 400) to (240, 100)
                // over 0.1 s gives 3 frames, at y 300, 200 and 100.
                int n = Math.Max(1, (int)Math.Round(Num(w[3]) / Step));
                for (int i = 1; i <= n; i++) {
                    pointer = from + (to - from) * ((float)i / n);
                    Host.SetPointer(pointer, true);
                    // Frames run directly here, so a scene change during a move gets no extra
                    // frame.
                    Host.Frame(Step);
                }
                return "";
            case "up":
                Host.SetPointer(pointer, false);
                Frames(Step);
                return "";
            case "wait":
                Frames(Num(w[1]));
                return "";
            case "load":
                Application.LoadLevel(w[1]);
                Frames(Step);
                return "";
            case "knock":
                GameObject floor = Host.Objects.First(g => g.tag == "Floor");
                // Ids are compared as text, so "knock 3" matches pin 3 but "03" matches none, and
                // ids with no pin are ignored.
                foreach (TipCollision pin in All<TipCollision>().Where(p => w.Skip(1).Contains(p.getId().ToString()))) {
                    // Each chosen pin is laid flat at 90 degrees about x and sent the floor's
                    // collider as a trigger entry; then its inner trigger is sent the ball's
                    // collider.
                    pin.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
                    pin.SendMessage("OnTriggerEnter", floor.GetComponent<Collider>());
                    pin.transform.Find("internalCollider").SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
                }
                return "";
            case "gutter":
                // x 0.5 is where the Gutter trigger stands in the bowling scene.
                Ball().position = new Vector3(0.5f, Ball().position.y, Ball().position.z);
                // A bumper stands up unless BumperManager turned it down (180 degrees about x); then it bounces the ball back.
                BumperCollider bumper = All<BumperCollider>().FirstOrDefault(b => Mathf.Abs(b.transform.rotation.x) < 0.5f);
                // A rotation of 180 degrees about x has a quaternion x of 1, and an upright one
                // has 0, so the 0.5 test tells them apart; with no upright bumper the gutter
                // trigger fires, and otherwise the ball collides with the first upright one.
                if (bumper == null) return Trigger<GutterColiderScript>();
                bumper.SendMessage("OnCollisionEnter", new Collision(Ball().gameObject));
                return "";
            case "pit":
                // The ball is moved onto the pit before its trigger fires.
                Ball().position = All<PitColliderScript>().First().transform.position;
                return Trigger<PitColliderScript>();
            case "between":
                return Trigger<BallBetween2PinsCollider>();
            case "answer":
                // The facade's Answer is called without the word; the word itself goes only to
                // each RatingDialog, as the OnClick argument.
                if (!AlertDialogFacade.Instance.IsOpen) return "no dialog open\n";
                AlertDialogFacade.Instance.Answer();
                foreach (RatingDialog dialog in All<RatingDialog>()) dialog.SendMessage("OnClick", w[1]);
                return "";
            case "send":
                // GameObject.Find looks the object up by name, and when no argument is given the
                // method receives an empty string.
                GameObject target = GameObject.Find(w[1]);
                if (target == null) return "no object " + w[1] + "\n";
                target.SendMessage(w[2], w.Length > 3 ? w[3] : "");
                Frames(Step);
                return "";
            case "show":
                return Show();
            default:
                return "unknown command; the commands are:\n" + Commands;
        }
    }

    /// <summary>
    /// Parsing with the invariant culture means "0.5" always reads with a dot.
    /// </summary>
    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>
    /// Yields every matching component of every host object, in Host.Objects order.
    /// </summary>
    static IEnumerable<T> All<T>() where T : Component {
        return Host.Objects.SelectMany(g => g.GetComponents<T>());
    }

    static Transform Ball() { return Host.Objects.First(g => g.name == "Ball" && g.GetComponent<Collider>() != null).transform; }

    /// <summary>
    /// Fires the first T found and passes the ball's collider as the one entering.
    /// </summary>
    static string Trigger<T>() where T : Component {
        T target = All<T>().FirstOrDefault();
        if (target == null) return "nothing of that kind here\n";
        target.SendMessage("OnTriggerEnter", Ball().GetComponent<Collider>());
        return "";
    }

    // The scene, its visible texts and controls, any open dialog, and what the services were asked
    // since the last show.
    static string Show() {
        var s = new StringBuilder("[" + Application.loadedLevelName + "]\n");
        // Repeated lines (a shelf of prices) print once with their count.
        var texts = Host.Objects.Where(g => g.activeInHierarchy && g.GetComponent<SpriteText>() is SpriteText t && !t.IsHidden() && t.Text.Trim().Length > 0)
            .Select(g => g.name + ": " + string.Join(" / ", g.GetComponent<SpriteText>().Text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0)));
        // Each text becomes "name: line / line" from its trimmed, non-blank lines. Identical
        // results are grouped in first-seen order, so three shelves reading "Price: 100" print
        // once as "Price: 100 (x3)".
        foreach (var line in texts.GroupBy(l => l))
            s.Append("  " + line.Key + (line.Count() > 1 ? " (x" + line.Count() + ")" : "") + "\n");
        // Name and state are deduplicated together, so two controls with the same name print twice
        // only if their states differ.
        var controls = Host.Objects.Where(g => g.activeInHierarchy && g.GetComponent<UIControl>() is UIControl c && !c.IsHidden())
            .Select(g => g.name + State(g.GetComponent<UIControl>())).Distinct().ToList();
        if (controls.Count > 0) s.Append("  controls: " + string.Join(", ", controls) + "\n");
        // The sound is reported as muted only when the listener volume is exactly 0.
        if (AudioListener.volume == 0) s.Append("  sound: muted\n");
        if (AlertDialogFacade.Instance.IsOpen)
            s.Append("  dialog: " + AlertDialogFacade.Instance.Title + " " + AlertDialogFacade.Instance.Message + " (answer YES, NO or LATER)\n");
        // Achievement ids print as their AchievementIDs name, or as the number when the enum has
        // no name for them.
        New(s, "achievements unlocked", OpenFeintFacade.Achievements.Select(a => Enum.GetName(typeof(AchievementIDs), a) ?? a.ToString()).ToList());
        New(s, "scores submitted", OpenFeintFacade.Scores);
        New(s, "OpenFeint opened", OpenFeintFacade.Dashboards);
        New(s, "purchases asked", InAppPurchaseFacade.Instance.Requests);
        New(s, "analytics", GoogleAnalyticsFacade.Events);
        New(s, "urls opened", Host.OpenedUrls);
        // The banner line is printed on every show, whether the banners are shown or hidden.
        s.Append("  banner: AdMob " + (AdMobFacade.Instance.Visible ? "shown" : "hidden") + ", iAd " + (iAdFacade.Instance.Visible ? "shown" : "hidden") +
                 (TapJoy.WallOpen ? "; offer wall open" : "") + "\n");
        return s.ToString();
    }

    // A toggle's state number, and which radio button is chosen.
    static string State(UIControl c) {
        // A toggle always shows its state number, a radio button is marked only when it is chosen,
        // and any other control prints just its name.
        return c is UIStateToggleBtn t ? " (state " + t.StateNum + ")" : c is UIRadioBtn r && r.Value ? " (chosen)" : "";
    }

    static void New<T>(StringBuilder s, string what, List<T> all) {
        // Printing starts after the entries already seen. If the list has shrunk below that count,
        // it starts over from the first entry. With 2 seen and 5 entries, it prints entries 3 to 5
        // and stores 5, so the next Show prints none.
        shown.TryGetValue(what, out int seen);
        if (seen > all.Count) seen = 0;
        if (all.Count > seen) s.Append("  " + what + ": " + string.Join("; ", all.Skip(seen)) + "\n");
        shown[what] = all.Count;
    }
}
