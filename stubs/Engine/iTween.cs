// Stand-in for the iTween plug-in: moves, scales, counts and shakes linearly over scaled time, then sends its callbacks.
using System;
using System.Collections;
using UnityEngine;

/// <summary>One tween a component on the tweened object, so it ends with its object.</summary>
public class iTween : MonoBehaviour
{
    private Hashtable args;
    private string kind;
    private float elapsed, duration;
    private Vector3 from, to;

    public static Hashtable Hash(params object[] pairs)
    {
        Hashtable table = new Hashtable();
        // An odd last item is dropped silently here, while iTween's own Hash logs an error and
        // returns null for an odd count.
        for (int i = 0; i + 1 < pairs.Length; i += 2) table[pairs[i]] = pairs[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", target.transform.position); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", target.transform.localScale); }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "value", new Vector3(Number(args, "from", 0), 0, 0)).to = new Vector3(Number(args, "to", 0), 0, 0);
    }

    /// <summary>Random offsets within the amounts; back to the start at the end.</summary>
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        Launch(target, args, "shake", target.transform.position).to = new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
    }

    static iTween Launch(GameObject target, Hashtable args, string kind, Vector3 start)
    {
        iTween tween = (iTween)target.AddComponent(typeof(iTween));
        tween.args = args;
        tween.kind = kind;
        tween.duration = Number(args, "time", 1);
        tween.from = start;
        // For a scale this stub keeps the start z and ignores any z in the hash, which iTween's
        // ScaleTo applies.
        tween.to = new Vector3(Number(args, "x", start.x), Number(args, "y", start.y), kind == "scale" ? start.z : Number(args, "z", start.z));
        return tween;
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    public void Update()
    {
        elapsed += Time.deltaTime;
        float k = duration <= 0 ? 1 : Math.Min(1, elapsed / duration);
        Vector3 now = from + (to - from) * k;
        if (kind == "move") transform.position = now;
        else if (kind == "scale") transform.localScale = now;
        else if (kind == "shake")
            transform.position = k < 1 ? from + new Vector3(Swing(to.x), Swing(to.y), Swing(to.z)) : from;
        else Call("onupdate", now.x);
        if (k < 1) return;
        if ((args["looptype"] as string) == "loop")
        {
            elapsed = 0;
            return;
        }
        Destroy(this);
        enabled = false;
        Call("oncomplete", null);
    }

    static float Swing(float amount) { return UnityEngine.Random.Range(-amount, amount); }

    private void Call(string key, object value)
    {
        string method = args[key] as string;
        GameObject receiver = args[key + "target"] as GameObject ?? gameObject;
        if (method == null || !receiver) return;
        if (value == null) receiver.SendMessage(method);
        else receiver.SendMessage(method, value);
    }
}
