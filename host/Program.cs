// The start: does the engine's part for the game's scripts. It registers the scene builders, loads the
// scene named on the command line (El_1 when none) and reads the player's actions, one a line:
//   wait SECONDS | send OBJECT METHOD [NUMBER] | look OBJECT | pref KEY NUMBER | scene NAME
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        // With no argument the run opens El_1; only the first argument is read and any others are
        // ignored.
        Start(args.Length > 0 ? args[0] : "El_1");
        // Actions are read from standard input until it ends, so a file of actions can be piped in
        // for a scripted run.
        Act(Console.In);
    }

    public static void Start(string scene)
    {
        // With the invariant culture, float.Parse reads "0.5" with a dot on any machine, and
        // logged numbers print with dots.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Register has to run before LoadScene, or the name would not be known; Reset clears the
        // objects, time and prefs of any earlier run.
        Scenes.Register();
        Engine.Reset();
        SceneManager.LoadScene(scene);
        // One frame, which ends in SceneManager.EndOfFrame, runs before the first action is read.
        Engine.Step();
    }

    public static void Act(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            // Empty entries are dropped, so repeated spaces do not make empty words; tabs are not
            // separators.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped and not echoed.
            if (w.Length == 0 || w[0].StartsWith("#"))
                continue;
            // Each action is echoed before the lines it causes, so the log shows cause then
            // effect.
            Console.WriteLine($"> {line.Trim()}");
            // Each action needs its exact word count, except send, which takes three or more; any
            // other count gets the unknown-action message. A word that is not a number makes
            // float.Parse or int.Parse throw, and nothing here catches it.
            if (w[0] == "wait" && w.Length == 2)
                Wait(float.Parse(w[1]));
            else if (w[0] == "send" && w.Length >= 3)
                Send(w[1], w[2], w.Skip(3).Select(a => (object)float.Parse(a)).ToArray());
            else if (w[0] == "look" && w.Length == 2)
                Look(w[1]);
            else if (w[0] == "pref" && w.Length == 3)
                PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
            else if (w[0] == "scene" && w.Length == 2)
            {
                // Nothing is reset here, so stored prefs, time and the frame count carry over into
                // the new scene.
                SceneManager.LoadScene(w[1]);
                Engine.Step();
            }
            else
                Console.WriteLine("unknown action; use wait, send, look, pref or scene");
        }
    }

    private static void Wait(float seconds)
    {
        // Time becomes frames at 30 a second: wait 1 runs 30 frames, and wait 0.01 rounds 0.3 down
        // to none.
        for (int i = (int)Math.Round(seconds / Engine.TimeStep); i > 0; i--)
        {
            Engine.Step();
            // Frames are counted from the start of the run, not of this wait. After Start the
            // count is 1, so wait 1 runs frames 2 to 31 and prints status at frame 30.
            if (Engine.Frame % 30 == 0)
                Status();
        }
    }

    /// <summary>What a gaze click's event trigger does: calls the public method on the object's script.</summary>
    private static void Send(string objectName, string method, object[] args)
    {
        // When the object is missing, the empty array below leads to the "no script" message.
        GameObject target = GameObject.Find(objectName);
        Collider collider = target?.GetComponent<Collider>();
        // The first behaviour that has a public method with exactly as many float parameters as
        // numbers given is chosen; a method taking ints does not match.
        var call = (target?.GetComponents<MonoBehaviour>() ?? new MonoBehaviour[0])
            .Select(b => (b, m: b.GetType().GetMethod(method, args.Select(a => typeof(float)).ToArray())))
            .FirstOrDefault(c => c.m != null);
        // An object with no collider can still be sent to; only a collider that is present and
        // turned off blocks the call.
        if (call.m == null)
            Console.WriteLine($"no script on {objectName} has {method}");
        else if (collider != null && !collider.enabled)
            Console.WriteLine($"{objectName} can't be clicked: its collider is off");
        else
            call.m.Invoke(call.b, args);
    }

    private static void Look(string objectName)
    {
        GameObject target = GameObject.Find(objectName);
        // The static deviceRotation turns every enabled head, but only on its next Update, so the
        // view changes on the next frame.
        GvrHead head = Engine.FindAll<GvrHead>().FirstOrDefault();
        if (target == null || head == null)
            Console.WriteLine($"can't look at {objectName}");
        else
            GvrHead.deviceRotation = Quaternion.LookRotation(target.transform.position - head.transform.position);
    }

    private static void Status()
    {
        string lights = string.Join(" ", Engine.FindAll<Light>().Select(l => $"{l.name}={l.intensity:0.00}"));
        GameObject player = GameObject.Find("Player");
        // Newlines are escaped so each status stays on one line; a missing Message object prints
        // as empty quotes.
        string text = GameObject.Find("Message")?.GetComponent<UnityEngine.UI.Text>().text.Replace("\n", "\\n");
        Engine.Log($"status {SceneManager.GetActiveScene().name} | {lights} | player {player?.transform.position} | text \"{text}\"");
    }
}
