// The start: does the engine's part. It loads Splash, then runs the typed lines a player's taps
// stand for, until standard input ends.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Register fills Engine.Scenes first; Load looks the scene name up in that table and would
        // throw on an empty one.
        Scenes.Register();
        Engine.Load("Splash");
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
    }

    /// <summary>wait S | call OBJECT METHOD [ARG...] | move OBJECT X Y Z | load SCENE | show [OBJECT]</summary>
    public static void Execute(string line)
    {
        // Runs of spaces give no empty words. A blank line therefore yields an empty array,
        // FirstOrDefault gives null, and the null case returns without a message.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.FirstOrDefault())
            {
                case null: return;
                // Each guard checks the word count, and a count that fits no case falls out of the
                // switch to the unknown command message. For example, wait 1.5 runs 75 frames of
                // 0.02 s.
                case "wait" when w.Length == 2: Engine.Run(Number(w[1])); return;
                case "call" when w.Length >= 3: Call(Find(w[1]), w[2], w.Skip(3).ToArray()); return;
                case "move" when w.Length == 5: Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4])); return;
                // A scene name with no builder is reported as an unknown command instead of
                // reaching Load.
                case "load" when w.Length == 2 && Engine.Scenes.ContainsKey(w[1]): Engine.Load(w[1]); return;
                case "show" when w.Length <= 2: Show(w.Length == 2 ? Find(w[1]) : null); return;
            }
            Console.WriteLine("unknown command: " + line);
        }
        catch (Exception x)
        {
            // Methods run through reflection throw a TargetInvocationException that wraps the real
            // error, so the inner message is printed. Parse errors and missing objects print their
            // own message.
            Console.WriteLine((x.InnerException ?? x).Message);
        }
    }

    /// <summary>
    /// Invariant culture keeps 0.5 a half whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// GameObject.Find matches only active objects, so an inactive one is reported as missing.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

    /// <summary>Calls a public method of a component on the object, or of its animator's behaviours.</summary>
    static void Call(GameObject go, string method, string[] args)
    {
        // Components come in the order they were added, Transform first, then the animator's
        // behaviours. The first target with a method of the right name and argument count is
        // called, and the search stops there.
        var targets = go.components.Cast<object>().Concat(go.GetComponent<Animator>()?.behaviours ?? Enumerable.Empty<object>());
        foreach (var target in targets)
        {
            var m = target.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
            if (m == null) continue;
            // A GameObject parameter takes the active object with that name. Other words are
            // converted to the parameter's type, so 3 becomes the int 3 for an int parameter.
            var values = m.GetParameters().Select((p, i) => p.ParameterType == typeof(GameObject) ? Find(args[i])
                : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            if (m.Invoke(target, values) is IEnumerator e) ((MonoBehaviour)target).StartCoroutine(e);
            return;
        }
        Console.WriteLine(go.name + " has no method " + method + " taking " + args.Length + " argument(s)");
    }

    static void Show(GameObject only)
    {
        if (only == null)
        {
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", timeScale " + Time.timeScale + ", volume " + AudioListener.volume
                + ", banner " + (MoPubAds.bannerShown ? "shown" : "hidden"));
            Console.WriteLine("prefs " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
        }
        // With no argument every root object is described, and Describe walks down each one's
        // children.
        foreach (var o in only != null ? new[] { only } : Engine.objects.Where(o => o.transform.parent == null).ToArray()) Describe(o, 0);
    }

    static void Describe(GameObject o, int depth)
    {
        if (!o.activeSelf) return;
        Console.WriteLine(new string(' ', 2 * depth) + o.name + " " + o.transform.position + string.Concat(o.components.Select(State)));
        foreach (var c in o.transform.children) Describe(c.gameObject, depth + 1);
    }

    /// <summary>
    /// The first matching arm wins, so a disabled Text shows as disabled instead of showing its
    /// text.
    /// </summary>
    static string State(Component c) => c switch
    {
        Behaviour b when !b.enabled => ", " + b.GetType().Name + " disabled",
        Text t => ", text \"" + t.text + "\"",
        Image i => ", fill " + i.fillAmount,
        Button b => b.interactable ? "" : ", not interactable",
        Animation a => a.playing == null ? "" : ", playing " + a.playing,
        AudioSource a => a.isPlaying ? ", playing " + a.clip?.name : "",
        Rigidbody r => ", velocity " + r.velocity + (r.isKinematic ? ", kinematic" : ""),
        bl_MiniMap m => ", minimap target " + m.m_Target?.name,
        SWS.splineMove s => s.paused ? ", path paused" : "",
        _ => ""
    };
}
