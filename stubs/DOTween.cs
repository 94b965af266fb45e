// Stand-in for DOTween (DG.Tweening): tweens move a transform as the host steps frames, land on the
// end value and then call OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening;

public delegate void TweenCallback();

public enum RotateMode { Fast }

public class Tween
{
    internal static List<Tween> running = new List<Tween>();

    Transform target;
    bool rotate;
    Vector3 from, to;
    float duration, elapsed;
    TweenCallback onComplete;

    internal Tween(Transform target, bool rotate, Vector3 to, float duration)
    {
        this.target = target;
        this.rotate = rotate;
        this.to = to;
        this.duration = duration;
        from = rotate ? target.localEulerAngles : target.localPosition;
        running.Add(this);
    }

    public Tween OnComplete(TweenCallback action)
    {
        onComplete = action;
        return this;
    }

    internal static void Step(float deltaTime)
    {
        foreach (Tween t in running.ToArray())
        {
            t.elapsed += deltaTime;
            float k = t.elapsed >= t.duration ? 1 : t.elapsed / t.duration;
            Vector3 value = t.from + (t.to - t.from) * k;
            if (t.rotate) t.target.localEulerAngles = value;
            else t.target.localPosition = value;
            if (k < 1) continue;
            running.Remove(t);
            t.onComplete?.Invoke();
        }
    }
}

public static class ShortcutExtensions
{
    public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration) => new Tween(target, false, endValue, duration);
    /// <summary>
    /// The mode is ignored and Euler angles move linearly, so 350 to 10 turns 340 degrees, unlike
    /// DOTween's Fast mode, which takes the shortest way.
    /// </summary>
    public static Tween DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) => new Tween(target, true, endValue, duration);
}
