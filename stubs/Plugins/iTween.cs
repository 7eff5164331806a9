// Replacement for the iTween plugin: a script put on the target that moves or rotates it each frame
// by scaled time, linearly, with an optional ping-pong loop.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    class Tween
    {
        public Vector3 from, to;
        public bool[] axes;
        public float time, elapsed;
        public bool pingPong;
    }

    Tween move, turn;
    bool paused;

    public static Hashtable Hash(params object[] pairs)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
        return table;
    }

    /// <summary>"x", "y", "z" are world targets; the axes not named stay as they are.</summary>
    public static void MoveTo(GameObject target, Hashtable args) =>
        Begin(target, args, target.transform.position, false, false);

    /// <summary>Turns to the named Euler angles.</summary>
    public static void RotateTo(GameObject target, Hashtable args) =>
        Begin(target, args, target.transform.rotation.eulerAngles, false, true);

    /// <summary>Adds the named degrees to the rotation it starts from.</summary>
    public static void RotateBy(GameObject target, Hashtable args) =>
        Begin(target, args, target.transform.rotation.eulerAngles, true, true);

    public static void Pause(GameObject target) { Of(target).paused = true; }

    public static void Resume(GameObject target) { Of(target).paused = false; }

    static iTween Of(GameObject target) => target.GetComponent<iTween>() ?? target.AddComponent<iTween>();

    static float Number(object value) => System.Convert.ToSingle(value);

    static void Begin(GameObject target, Hashtable args, Vector3 from, bool relative, bool rotation)
    {
        var tween = new Tween
        {
            from = from, to = from, axes = new bool[3],
            time = args.ContainsKey("time") ? Number(args["time"]) : 1,
            pingPong = (args["loopType"] as string) == "pingPong",
        };
        string[] names = { "x", "y", "z" };
        for (int i = 0; i < 3; i++)
            if (args.ContainsKey(names[i]))
            {
                tween.axes[i] = true;
                tween.to[i] = relative ? from[i] + Number(args[names[i]]) : Number(args[names[i]]);
            }
        var runner = Of(target);
        if (rotation) runner.turn = tween; else runner.move = tween;
        if (tween.time <= 0) runner.Apply(tween, rotation, 1);
    }

    void Apply(Tween tween, bool rotation, float f)
    {
        Vector3 now = rotation ? transform.rotation.eulerAngles : transform.position;
        for (int i = 0; i < 3; i++)
            if (tween.axes[i]) now[i] = tween.from[i] + (tween.to[i] - tween.from[i]) * f;
        if (rotation) transform.rotation = Quaternion.Euler(now.x, now.y, now.z);
        else transform.position = now;
        if (f >= 1 && !tween.pingPong)
        {
            if (rotation) turn = null; else move = null;
        }
    }

    void Step(Tween tween, bool rotation)
    {
        if (tween == null) return;
        tween.elapsed += Time.deltaTime;
        float phase = tween.elapsed / tween.time;
        if (tween.pingPong) phase %= 2;
        // Progress here is linear in time; the real iTween eases with easeOutExpo unless an
        // easetype argument is given, and this stub ignores that argument.
        Apply(tween, rotation, phase > 1 ? (tween.pingPong ? 2 - phase : 1) : phase);
    }

    public void Update()
    {
        if (paused) return;
        Step(move, false);
        Step(turn, true);
    }
}
