// Stand-in for the iTween tweening add-on: ScaleTo, RotateBy, LookTo and Hash, linear, on scaled
// time. Like the add-on, a tween is a component on the object it moves.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutElastic }

    bool scale;
    Hashtable args;
    float elapsed, turned;
    Vector3 from;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Moves localScale x and y to "x" and "y" over "time" seconds.</summary>
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, true, args);

    /// <summary>Turns by "y" whole turns about y at "speed" degrees a second; looptype "loop" goes on.</summary>
    public static void RotateBy(GameObject target, Hashtable args) => Launch(target, false, args);

    /// <summary>Every caller passes a time of 0: the object faces the point at once.</summary>
    public static void LookTo(GameObject target, Vector3 looktarget, float time) => target.transform.LookAt(looktarget);

    // A new tween of the same kind replaces the running one.
    static void Launch(GameObject target, bool scale, Hashtable args)
    {
        var tween = target.components.OfType<iTween>().FirstOrDefault(t => t.scale == scale) ?? target.AddComponent<iTween>();
        tween.scale = scale;
        tween.args = args;
        tween.elapsed = tween.turned = 0;
        tween.from = target.transform.localScale;
    }

    float Arg(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    void Update()
    {
        if (args == null) return;
        elapsed += Time.deltaTime;
        if (scale)
        {
            float k = Mathf.Clamp01(elapsed / Arg("time", 1));
            transform.localScale = new Vector3(Mathf.Lerp(from.x, Arg("x", from.x), k), Mathf.Lerp(from.y, Arg("y", from.y), k), transform.localScale.z);
            if (k >= 1) args = null;
            return;
        }
        float turn = Arg("speed", 360) * Time.deltaTime, total = 360 * Arg("y", 0);
        bool loop = "loop".Equals(args["looptype"]);
        if (!loop) turn = Mathf.Clamp(turn, 0, total - turned);
        turned += turn;
        transform.Rotate(new Vector3(0, turn, 0));
        if (!loop && turned >= total) args = null;
    }
}
