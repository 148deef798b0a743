// A small working replacement for DOTween (DG.Tweening) written for this project, not DOTween's code. The easing
// curves are the standard Robert Penner formulas; the Flash eases are this project's own simple blink curves.
using System;

namespace DG.Tweening
{
	/// <summary>
	/// The blink count is fixed in this stub: t times 7 splits the time into seven bands. The even
	/// bands (0, 2, 4, 6) give the base curve and the three odd bands give 0. In DOTween, the
	/// number of flashes of these eases comes from the overshoot value set with the ease.
	/// </summary>
	public enum Ease
	{
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
		InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
		Flash, InFlash, OutFlash, InOutFlash
	}
}

namespace DG.Tweening.Core.Easing
{
	internal static class EaseCurve
	{
		const float PI = (float)Math.PI;
		/// <summary>
		/// This is a fixed amount here. SetEase in this stub takes no overshoot argument, so
		/// InBack, OutBack and InOutBack always use this value. DOTween lets the overshoot be set
		/// per tween.
		/// </summary>
		const float Back = 1.70158f;

		static float Pow(float x, float p) { return (float)Math.Pow(x, p); }
		static float In(float t, int p) { return Pow(t, p); }
		static float Out(float t, int p) { return 1f - Pow(1f - t, p); }
		static float InOut(float t, int p) { return t < 0.5f ? Pow(2f, p - 1) * Pow(t, p) : 1f - Pow(-2f * t + 2f, p) / 2f; }

		static float OutBounce(float t)
		{
			const float n = 7.5625f, d = 2.75f;
			if (t < 1f / d) { return n * t * t; }
			if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
			if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
			t -= 2.625f / d;
			return n * t * t + 0.984375f;
		}

		/// <summary>Blinks between the start (0) and the base curve, 3 times, ending on 1.</summary>
		static float Flash(float t, float eased)
		{
			if (t >= 1f) { return 1f; }
			return ((int)(t * 7f) & 1) == 0 ? eased : 0f;
		}

		internal static float Evaluate(Ease ease, float t)
		{
			if (ease == Ease.Unset) { ease = DOTween.defaultEaseType; }
			switch (ease)
			{
				case Ease.InSine: return 1f - (float)Math.Cos(t * PI / 2f);
				case Ease.OutSine: return (float)Math.Sin(t * PI / 2f);
				case Ease.InOutSine: return -((float)Math.Cos(PI * t) - 1f) / 2f;
				case Ease.InQuad: return In(t, 2);
				case Ease.OutQuad: return Out(t, 2);
				case Ease.InOutQuad: return InOut(t, 2);
				case Ease.InCubic: return In(t, 3);
				case Ease.OutCubic: return Out(t, 3);
				case Ease.InOutCubic: return InOut(t, 3);
				case Ease.InQuart: return In(t, 4);
				case Ease.OutQuart: return Out(t, 4);
				case Ease.InOutQuart: return InOut(t, 4);
				case Ease.InQuint: return In(t, 5);
				case Ease.OutQuint: return Out(t, 5);
				case Ease.InOutQuint: return InOut(t, 5);
				case Ease.InExpo: return t <= 0f ? 0f : Pow(2f, 10f * t - 10f);
				case Ease.OutExpo: return t >= 1f ? 1f : 1f - Pow(2f, -10f * t);
				case Ease.InOutExpo:
					if (t <= 0f || t >= 1f) { return t <= 0f ? 0f : 1f; }
					return t < 0.5f ? Pow(2f, 20f * t - 10f) / 2f : (2f - Pow(2f, -20f * t + 10f)) / 2f;
				case Ease.InCirc: return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
				case Ease.OutCirc: return (float)Math.Sqrt(Math.Max(0f, 1f - (t - 1f) * (t - 1f)));
				case Ease.InOutCirc:
					return t < 0.5f
						? (1f - (float)Math.Sqrt(Math.Max(0f, 1f - 4f * t * t))) / 2f
						: ((float)Math.Sqrt(Math.Max(0f, 1f - Pow(-2f * t + 2f, 2))) + 1f) / 2f;
				case Ease.InElastic:
					if (t <= 0f || t >= 1f) { return t <= 0f ? 0f : 1f; }
					return -Pow(2f, 10f * t - 10f) * (float)Math.Sin((10f * t - 10.75f) * (2f * PI / 3f));
				case Ease.OutElastic:
					if (t <= 0f || t >= 1f) { return t <= 0f ? 0f : 1f; }
					return Pow(2f, -10f * t) * (float)Math.Sin((10f * t - 0.75f) * (2f * PI / 3f)) + 1f;
				case Ease.InOutElastic:
					if (t <= 0f || t >= 1f) { return t <= 0f ? 0f : 1f; }
					return t < 0.5f
						? -(Pow(2f, 20f * t - 10f) * (float)Math.Sin((20f * t - 11.125f) * (2f * PI / 4.5f))) / 2f
						: Pow(2f, -20f * t + 10f) * (float)Math.Sin((20f * t - 11.125f) * (2f * PI / 4.5f)) / 2f + 1f;
				case Ease.InBack: return (Back + 1f) * t * t * t - Back * t * t;
				case Ease.OutBack: return 1f + (Back + 1f) * Pow(t - 1f, 3) + Back * Pow(t - 1f, 2);
				case Ease.InOutBack:
				{
					const float c = Back * 1.525f;
					return t < 0.5f
						? Pow(2f * t, 2) * ((c + 1f) * 2f * t - c) / 2f
						: (Pow(2f * t - 2f, 2) * ((c + 1f) * (t * 2f - 2f) + c) + 2f) / 2f;
				}
				case Ease.InBounce: return 1f - OutBounce(1f - t);
				case Ease.OutBounce: return OutBounce(t);
				case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
				case Ease.Flash: return Flash(t, t);
				case Ease.InFlash: return Flash(t, In(t, 2));
				case Ease.OutFlash: return Flash(t, Out(t, 2));
				case Ease.InOutFlash: return Flash(t, InOut(t, 2));
				default: return t;
			}
		}
	}
}
