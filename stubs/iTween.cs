// Replacement for the iTween library (written for this project, not iTween's code): only what
// pathselection1 calls. MoveTo slides an object to the hash's x/y/z over "time" seconds, one plain
// step each Update; the easing and loop settings are taken and not applied.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInBack }

    public enum LoopType { none }

    Vector3 from, to;
    float duration, elapsed;
    bool moving;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        Vector3 p = target.transform.position;
        tween.from = p;
        tween.to = new Vector3(Get(args, "x", p.x), Get(args, "y", p.y), Get(args, "z", p.z));
        tween.duration = Get(args, "time", 1f);
        tween.elapsed = 0;
        tween.moving = true;
    }

    static float Get(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : fallback;

    void Update()
    {
        if (!moving) return;
        elapsed += Time.deltaTime;
        float t = duration > 0 ? System.Math.Min(1, elapsed / duration) : 1;
        transform.position = from + (to - from) * t;
        moving = t < 1;
    }
}
