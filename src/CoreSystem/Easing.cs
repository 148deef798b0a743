/*
 * Maps a progress value in 0 to 1 onto a curve: EaseIn applies the chosen shape, EaseOut mirrors
 * it, and EaseInOut joins the two halves so the result still runs from 0 to 1.
 */
using UnityEngine;

namespace CoreSystem
{
    /// <summary>
    /// 補間カーブの種類
    /// </summary>
    public enum EasingType
    {
        Linear,
        Sine,
        Quadratic,
        Cubic,
    }

    /// <summary>
    /// 0～1 の進行度を補間カーブで変換する
    /// </summary>
    public static class Easing
    {
        static float EaseIn(float t, EasingType type)
        {
            t = Mathf.Clamp01(t);
            switch (type)
            {
                case EasingType.Sine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case EasingType.Quadratic: return t * t;
                case EasingType.Cubic: return t * t * t;
                default: return t;
            }
        }

        static float EaseOut(float t, EasingType type)
        {
            return 1f - EaseIn(1f - Mathf.Clamp01(t), type);
        }

        public static float EaseInOut(float t, EasingType type)
        {
            t = Mathf.Clamp01(t);
            // Each half rescales t to 0..1 and halves the output; e.g. Quadratic at t=0.25 gives
            // EaseIn(0.5)=0.25, halved to 0.125.
            return (t < 0.5f) ? EaseIn(t * 2f, type) / 2f : 0.5f + EaseOut(t * 2f - 1f, type) / 2f;
        }
    }
}
