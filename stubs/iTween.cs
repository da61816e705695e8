// Stand-in for the iTween tween library: MoveFrom and PunchPosition, eased linearly in game time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    /// <summary>Jumps to the given x/y/z and moves back to where it was over "time" s, then sends "oncomplete".</summary>
    public static void MoveFrom(GameObject target, Hashtable args)
    {
        var to = target.transform.position;
        var from = Offset(args, to);
        target.transform.position = from;
        Tween(target, args, p => target.transform.position = from + (to - from) * p);
    }

    /// <summary>Displaced by x/y/z and back over "time" s (default 1).</summary>
    public static void PunchPosition(GameObject target, Hashtable args)
    {
        var at = target.transform.position;
        var by = Offset(args, Vector3.zero);
        Tween(target, args, p => target.transform.position = at + by * (float)Math.Sin(Math.PI * p));
    }

    static float Number(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    static Vector3 Offset(Hashtable args, Vector3 v) => new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));

    static void Tween(GameObject target, Hashtable args, Action<float> step) =>
        target.AddComponent<iTween>().StartCoroutine(Run(target, args, step));

    static IEnumerator Run(GameObject target, Hashtable args, Action<float> step)
    {
        yield return new WaitForSeconds(Number(args, "delay", 0));
        float time = Number(args, "time", 1), t = 0;
        while (t < time)
        {
            t += Time.deltaTime;
            step(Math.Min(1, t / time));
            yield return null;
        }
        if (args["oncomplete"] is string done) target.SendMessage(done, null, SendMessageOptions.DontRequireReceiver);
    }
}
