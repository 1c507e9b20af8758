// Stand-in for LeanTween (the tweening library): color value tweens, eased and looped ping-pong,
// run once a frame by PlayerLoop.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
    easeInOutSine,
    easeOutSine
}

public class LTDescr
{
    internal GameObject target;
    internal Color from;
    internal Color to;
    internal float time;
    internal float passed;
    internal Action<Color> onUpdate;
    internal LeanTweenType ease;
    internal bool pingPong;

    public LTDescr setOnUpdate(Action<Color> onUpdate)
    {
        this.onUpdate = onUpdate;
        return this;
    }

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    public LTDescr setLoopPingPong()
    {
        pingPong = true;
        return this;
    }

    // There is no time scale here, so every tween ignores it.
    public LTDescr setIgnoreTimeScale(bool ignoreTimeScale)
    {
        return this;
    }
}

public static class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        LTDescr tween = new LTDescr { target = gameObject, from = from, to = to, time = time };
        tweens.Add(tween);
        return tween;
    }

    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(tween => tween.target == gameObject);
    }

    internal static void Update(float seconds)
    {
        tweens.RemoveAll(tween => tween.target == null);
        foreach (LTDescr tween in tweens.ToArray())
        {
            tween.passed += seconds;
            float progress = tween.passed / tween.time;
            if (tween.pingPong)
            {
                progress %= 2f;
                progress = progress > 1f ? 2f - progress : progress;
            }
            else if (progress >= 1f)
            {
                progress = 1f;
                tweens.Remove(tween);
            }
            float eased = tween.ease == LeanTweenType.easeInOutSine ? (1f - MathF.Cos(MathF.PI * progress)) / 2f : MathF.Sin(progress * MathF.PI / 2f);
            tween.onUpdate?.Invoke(Color.Lerp(tween.from, tween.to, eased));
        }
    }
}
