// Replaces the LeanTween tween library: the tweens the game's scripts start, eased and advanced
// by Time.deltaTime in the Update of a hidden driver object that is kept across scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInOutExpo, punch, easeShake }

/// <summary>One running tween. The start value is read on its first update.</summary>
public class LTDescr
{
    internal GameObject target;
    internal Func<Vector3> read;
    internal Action<Vector3> write;
    internal Vector3 from, to;
    internal float time, passed;
    internal bool begun, loop;
    internal LeanTweenType ease;
    internal Action onComplete;

    public LTDescr setEase(LeanTweenType type)
    {
        ease = type;
        return this;
    }

    public LTDescr setOnComplete(Action action)
    {
        onComplete = action;
        return this;
    }

    /// <summary>Starts again from the start value each time it ends, and never completes.</summary>
    public LTDescr setLoopClamp()
    {
        loop = true;
        return this;
    }

    /// <summary>Advances the tween; true once it has ended (the driver then runs onComplete).</summary>
    internal bool Advance(float dt)
    {
        if (!begun)
        {
            from = read();
            begun = true;
        }
        passed += dt;
        float t = time > 0 ? Math.Min(passed / time, 1) : 1;
        if (t < 1 || loop)
        {
            write(from + (to - from) * Eased(t));
            if (t >= 1) passed = 0;
            return false;
        }
        write(ease == LeanTweenType.punch || ease == LeanTweenType.easeShake ? from : to);
        return true;
    }

    /// <summary>
    /// Share of the way from start to end. Punch and shake swing out to the end and back to the start.
    /// </summary>
    float Eased(float t)
    {
        switch (ease)
        {
            case LeanTweenType.easeInOutExpo:
                if (t <= 0 || t >= 1) return t;
                return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
            case LeanTweenType.punch:
            case LeanTweenType.easeShake:
                return (float)Math.Sin(Math.PI * t);
            default:
                return t;
        }
    }
}

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween driver;

    /// <summary>
    /// Advances every tween, then runs the callbacks of those that ended. Tweens of destroyed objects
    /// are dropped; tweens added meanwhile start next frame.
    /// </summary>
    void Update()
    {
        List<LTDescr> ended = tweens.FindAll(tween => tween.target && tween.Advance(Time.deltaTime));
        tweens.RemoveAll(tween => !tween.target || ended.Contains(tween));
        foreach (LTDescr tween in ended)
        {
            tween.onComplete?.Invoke();
        }
    }

    static LTDescr Add(GameObject target, Vector3 to, float time, Func<Vector3> read, Action<Vector3> write)
    {
        if (!driver)
        {
            var host = new GameObject("~LeanTween");
            DontDestroyOnLoad(host);
            driver = host.AddComponent<LeanTween>();
        }
        var tween = new LTDescr { target = target, to = to, time = time, read = read, write = write };
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr moveX(RectTransform rectTrans, float to, float time) =>
        Add(rectTrans.gameObject, new Vector3(to, 0), time, () => new Vector3(rectTrans.anchoredPosition.x, 0),
            v => rectTrans.anchoredPosition = new Vector2(v.x, rectTrans.anchoredPosition.y));

    public static LTDescr moveY(RectTransform rectTrans, float to, float time) =>
        Add(rectTrans.gameObject, new Vector3(to, 0), time, () => new Vector3(rectTrans.anchoredPosition.y, 0),
            v => rectTrans.anchoredPosition = new Vector2(rectTrans.anchoredPosition.x, v.x));

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, new Vector3(to, 0), time, () => new Vector3(t.position.x, 0),
            v => t.position = new Vector3(v.x, t.position.y, t.position.z));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, new Vector3(to, 0), time, () => new Vector3(t.localPosition.x, 0),
            v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, new Vector3(to, 0), time, () => new Vector3(t.localPosition.y, 0),
            v => t.localPosition = new Vector3(t.localPosition.x, v.x, t.localPosition.z));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time) =>
        Add(gameObject, to, time, () => gameObject.transform.localScale, v => gameObject.transform.localScale = v);

    /// <summary>Turns the object by the degrees about its own axis, from its rotation at the start.</summary>
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform t = gameObject.transform;
        Quaternion start = t.rotation;
        return Add(gameObject, new Vector3(add, 0), time, () =>
        {
            start = t.rotation;
            return Vector3.zero;
        }, v => t.rotation = start * Quaternion.AngleAxis(v.x, axis));
    }
}
