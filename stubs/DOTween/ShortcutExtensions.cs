// A small working replacement for DOTween (DG.Tweening) written for this project, not DOTween's code. The DOxxx
// shortcuts on engine objects, built on a few tween makers (value lerp, single axis, shake/punch offsets, path, jump).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	internal static class Make
	{
		/// <summary>
		/// The fixed seed makes every run of the program produce the same shake points in the same
		/// order. DOTween's shakes instead draw on Unity's random generator.
		/// </summary>
		static readonly System.Random s_random = new System.Random(1234);

		static float Rand(float min, float max) { return min + (float)s_random.NextDouble() * (max - min); }

		internal static TweenerCore<T, T, TO> Value<T, TO>(object target, DOGetter<T> g, DOSetter<T> s, T end, float d, Func<T, T, float, T> lerp, Func<T, T, T> add) where TO : struct
		{
			var t = new TweenerCore<T, T, TO>(target, g, s, end, d);
			t.read = v => v;
			t.add = add;
			t.eval = (tw, x, loop) => lerp(tw.startValue, tw.endValue, x + loop);
			return t;
		}

		internal static TweenerCore<float, float, FloatOptions> Float(object target, DOGetter<float> g, DOSetter<float> s, float end, float d, bool snapping = false)
		{
			DOSetter<float> set = snapping ? (DOSetter<float>)(v => s(Mathf.Round(v))) : s;
			return Value<float, FloatOptions>(target, g, set, end, d, (a, b, x) => a + (b - a) * x, (a, b) => a + b);
		}
		internal static TweenerCore<Vector2, Vector2, VectorOptions> V2(object target, DOGetter<Vector2> g, DOSetter<Vector2> s, Vector2 end, float d, bool snapping = false)
		{
			return Value<Vector2, VectorOptions>(target, g, Snap2(s, snapping), end, d, Vector2.LerpUnclamped, (a, b) => a + b);
		}
		internal static TweenerCore<Vector3, Vector3, VectorOptions> V3(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 end, float d, bool snapping = false)
		{
			return Value<Vector3, VectorOptions>(target, g, Snap3(s, snapping), end, d, Vector3.LerpUnclamped, (a, b) => a + b);
		}
		internal static TweenerCore<Color, Color, ColorOptions> Col(object target, DOGetter<Color> g, DOSetter<Color> s, Color end, float d)
		{
			return Value<Color, ColorOptions>(target, g, s, end, d, Color.LerpUnclamped, (a, b) => a + b);
		}
		/// <summary>A color tween that only writes the alpha, so a color tween on the same target keeps its RGB.</summary>
		internal static TweenerCore<Color, Color, ColorOptions> Alpha(object target, DOGetter<Color> g, DOSetter<Color> s, float to, float d)
		{
			return Col(target, g, c => { Color cur = g(); cur.a = c.a; s(cur); }, new Color(0f, 0f, 0f, to), d);
		}

		internal static DOSetter<Vector2> Snap2(DOSetter<Vector2> s, bool snapping)
		{
			return snapping ? v => s(new Vector2(Mathf.Round(v.x), Mathf.Round(v.y))) : s;
		}
		internal static DOSetter<Vector3> Snap3(DOSetter<Vector3> s, bool snapping)
		{
			return snapping ? v => s(new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z))) : s;
		}

		/// <summary>Tweens one axis of a Vector3 value, leaving the other axes free for other tweens.</summary>
		internal static TweenerCore<Vector3, Vector3, VectorOptions> Axis3(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, int axis, float end, float d, bool snapping = false)
		{
			Vector3 e = Vector3.zero;
			e[axis] = end;
			var t = new TweenerCore<Vector3, Vector3, VectorOptions>(target, g, Snap3(s, snapping), e, d);
			t.read = v => v;
			t.add = (a, b) => { a[axis] += b[axis]; return a; };
			t.eval = (tw, x, loop) => { Vector3 v = g(); v[axis] = Mathf.LerpUnclamped(tw.startValue[axis], tw.endValue[axis], x + loop); return v; };
			return t;
		}
		internal static TweenerCore<Vector2, Vector2, VectorOptions> Axis2(object target, DOGetter<Vector2> g, DOSetter<Vector2> s, int axis, float end, float d, bool snapping = false)
		{
			Vector2 e = Vector2.zero;
			e[axis] = end;
			var t = new TweenerCore<Vector2, Vector2, VectorOptions>(target, g, Snap2(s, snapping), e, d);
			t.read = v => v;
			t.add = (a, b) => { a[axis] += b[axis]; return a; };
			t.eval = (tw, x, loop) => { Vector2 v = g(); v[axis] = Mathf.LerpUnclamped(tw.startValue[axis], tw.endValue[axis], x + loop); return v; };
			return t;
		}

		/// <summary>Start value plus an offset curve made when the tween starts (shakes and punches end where they began).</summary>
		internal static Tweener Offset(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3 strength, float d, Func<Func<float, Vector3>> build)
		{
			var t = new TweenerCore<Vector3, Vector3, VectorOptions>(target, g, s, strength, d);
			Func<float, Vector3> curve = null;
			t.read = v => v;
			t.onSetup = tw => curve = build();
			t.eval = (tw, x, loop) => tw.startValue + curve(x);
			return t;
		}

		/// <summary>Random points, each roughly opposite the previous one (within randomness degrees), back to zero at the end.</summary>
		internal static Func<float, Vector3> Shake(float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut)
		{
			int n = Mathf.Clamp((int)(vibrato * duration), 2, 2000);
			var pts = new Vector3[n + 1];
			float angle = Rand(0f, 360f);
			for (int i = 1; i < n; i++)
			{
				float k = fadeOut ? 1f - (float)i / n : 1f;
				float a = angle * Mathf.Deg2Rad, b = Rand(-randomness, randomness) * 0.5f * Mathf.Deg2Rad;
				pts[i] = Vector3.Scale(strength, new Vector3(Mathf.Cos(a), Mathf.Sin(a), Mathf.Sin(b))) * k;
				angle += 180f + Rand(-randomness, randomness);
			}
			return x =>
			{
				float f = Mathf.Clamp01(x) * n;
				int i = Mathf.Min((int)f, n - 1);
				return Vector3.LerpUnclamped(pts[i], pts[i + 1], f - i);
			};
		}

		/// <summary>A damped oscillation toward the punch; the swings past the start are scaled by elasticity.</summary>
		internal static Func<float, Vector3> Punch(Vector3 punch, int vibrato, float elasticity)
		{
			float w = Mathf.Max(vibrato, 1) * Mathf.PI, el = Mathf.Clamp01(elasticity);
			return x =>
			{
				x = Mathf.Clamp01(x);
				float k = Mathf.Sin(x * w) * (1f - x);
				return punch * (k < 0f ? k * el : k);
			};
		}

		internal static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotate(object target, DOGetter<Quaternion> g, DOSetter<Quaternion> s, Vector3 end, float d, RotateMode mode)
		{
			var t = new TweenerCore<Quaternion, Vector3, QuaternionOptions>(target, g, s, end, d);
			Quaternion q0 = Quaternion.identity;
			t.read = q => q.eulerAngles;
			t.onSetup = tw => q0 = g();
			switch (mode)
			{
				case RotateMode.WorldAxisAdd:
					t.eval = (tw, x, loop) => Quaternion.Euler(tw.endValue * (x + loop)) * q0;
					break;
				case RotateMode.LocalAxisAdd:
					t.eval = (tw, x, loop) => q0 * Quaternion.Euler(tw.endValue * (x + loop));
					break;
				case RotateMode.FastBeyond360:
					t.add = (a, b) => a + b;
					t.eval = (tw, x, loop) => Quaternion.Euler(Vector3.LerpUnclamped(tw.startValue, tw.endValue, x + loop));
					break;
				default:
					t.add = (a, b) => a + b;
					t.eval = (tw, x, loop) => loop == 0
						? Quaternion.SlerpUnclamped(Quaternion.Euler(tw.startValue), Quaternion.Euler(tw.endValue), x)
						: Quaternion.Euler(Vector3.LerpUnclamped(tw.startValue, tw.endValue, x + loop));
					break;
			}
			return t;
		}

		/// <summary>Moves along the waypoints at constant speed (CatmullRom is smoothed, CubicBezier is taken as linear).</summary>
		internal static TweenerCore<Vector3, Vector3, PathOptions> Path(object target, DOGetter<Vector3> g, DOSetter<Vector3> s, Vector3[] path, float d, PathType type)
		{
			Vector3[] waypoints = path != null ? (Vector3[])path.Clone() : new Vector3[0];
			Vector3 last = waypoints.Length > 0 ? waypoints[waypoints.Length - 1] : Vector3.zero;
			var t = new TweenerCore<Vector3, Vector3, PathOptions>(target, g, s, last, d);
			Vector3[] pts = null;
			float[] acc = null;
			t.read = v => v;
			t.onSetup = tw =>
			{
				pts = new Vector3[waypoints.Length + 1];
				pts[0] = tw.startValue;
				for (int i = 0; i < waypoints.Length; i++) { pts[i + 1] = tw.isRelative ? tw.startValue + waypoints[i] : waypoints[i]; }
				tw.endValue = pts[pts.Length - 1];
				acc = new float[pts.Length];
				for (int i = 1; i < pts.Length; i++) { acc[i] = acc[i - 1] + Vector3.Distance(pts[i - 1], pts[i]); }
			};
			t.eval = (tw, x, loop) => PathMath.Point(pts, acc, x, type == PathType.CatmullRom) + (tw.endValue - tw.startValue) * loop;
			return t;
		}

		/// <summary>A sequence holding one linear move with numJumps parabolic hops on top; SetRelative on the sequence applies.</summary>
		internal static Sequence Jump(Transform target, Vector3 endValue, float jumpPower, int numJumps, float d, bool snapping)
		{
			int jumps = Mathf.Max(numJumps, 1);
			Sequence seq = DOTween.Sequence();
			var t = new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.position, Snap3(v => target.position = v, snapping), endValue, d);
			t.ease = Ease.Linear;
			t.read = v => v;
			t.onSetup = tw => { if (seq.isRelative) { tw.endValue += tw.startValue; } };
			t.eval = (tw, x, loop) =>
			{
				float f = x * jumps;
				f -= Mathf.Floor(f);
				return Vector3.LerpUnclamped(tw.startValue, tw.endValue, x) + Vector3.up * (4f * f * (1f - f) * jumpPower);
			};
			seq.Append(t);
			seq.target = target;
			return seq;
		}
	}

	public static class ShortcutExtensions
	{
		// Colors and fades
		public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
		{
			return Make.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
		}
		public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
		{
			return Make.Col(target, () => target.color, c => target.color = c, endValue, duration);
		}
		public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
		{
			return Make.Float(target, () => target.fillAmount, v => target.fillAmount = v, Mathf.Clamp01(endValue), duration);
		}
		public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return Make.Float(target, () => target.alpha, v => target.alpha = v, endValue, duration);
		}
		public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			return Make.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
		}
		public static TweenerCore<Color, Color, ColorOptions> DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return Make.Col(target, () => target.color, c => target.color = c, endValue, duration);
		}
		public static TweenerCore<Color, Color, ColorOptions> DOFade(this Material target, float endValue, float duration)
		{
			return Make.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
		}
		public static TweenerCore<Color, Color, ColorOptions> DOFade(this Material target, float endValue, string property, float duration)
		{
			return Make.Alpha(target, () => target.GetColor(property), c => target.SetColor(property, c), endValue, duration);
		}
		public static TweenerCore<float, float, FloatOptions> DOFloat(this Material target, float endValue, string property, float duration)
		{
			return Make.Float(target, () => target.GetFloat(property), v => target.SetFloat(property, v), endValue, duration);
		}
		public static TweenerCore<float, float, FloatOptions> DOFade(this AudioSource target, float endValue, float duration)
		{
			return Make.Float(target, () => target.volume, v => target.volume = v, Mathf.Clamp01(endValue), duration);
		}
		public static TweenerCore<float, float, FloatOptions> DOIntensity(this Light target, float endValue, float duration)
		{
			return Make.Float(target, () => target.intensity, v => target.intensity = v, endValue, duration);
		}

		// Camera
		public static TweenerCore<float, float, FloatOptions> DOFieldOfView(this Camera target, float endValue, float duration)
		{
			return Make.Float(target, () => target.fieldOfView, v => target.fieldOfView = v, endValue, duration);
		}
		public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			return DOShakePosition(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
		}
		public static Tweener DOShakePosition(this Camera target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			Transform tr = target.transform;
			return Make.Offset(target, () => tr.localPosition, v => tr.localPosition = v, strength, duration, () => Make.Shake(duration, strength, vibrato, randomness, fadeOut));
		}

		// Transform
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Make.V3(target, () => target.position, v => target.position = v, endValue, duration, snapping);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Make.Axis3(target, () => target.position, v => target.position = v, 0, endValue, duration, snapping);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Make.Axis3(target, () => target.position, v => target.position = v, 1, endValue, duration, snapping);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Make.V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Make.Axis3(target, () => target.localPosition, v => target.localPosition = v, 0, endValue, duration, snapping);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Make.Axis3(target, () => target.localPosition, v => target.localPosition = v, 2, endValue, duration, snapping);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Make.V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
		{
			return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
		{
			return Make.Axis3(target, () => target.localScale, v => target.localScale = v, 0, endValue, duration);
		}
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
		{
			return Make.Axis3(target, () => target.localScale, v => target.localScale = v, 1, endValue, duration);
		}
		public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Make.Rotate(target, () => target.rotation, q => target.rotation = q, endValue, duration, mode);
		}
		public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Make.Rotate(target, () => target.localRotation, q => target.localRotation = q, endValue, duration, mode);
		}
		public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			return DOShakePosition(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);
		}
		public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			return Make.Offset(target, () => target.localPosition, Make.Snap3(v => target.localPosition = v, snapping), strength, duration, () => Make.Shake(duration, strength, vibrato, randomness, fadeOut));
		}
		public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			return Make.Offset(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), strength, duration, () => Make.Shake(duration, strength, vibrato, randomness, fadeOut));
		}
		public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			return Make.Offset(target, () => target.localScale, v => target.localScale = v, strength, duration, () => Make.Shake(duration, strength, vibrato, randomness, fadeOut));
		}
		public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
		{
			return Make.Offset(target, () => target.localPosition, Make.Snap3(v => target.localPosition = v, snapping), punch, duration, () => Make.Punch(punch, vibrato, elasticity));
		}
		public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return Make.Offset(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), punch, duration, () => Make.Punch(punch, vibrato, elasticity));
		}
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			return Make.Offset(target, () => target.localScale, v => target.localScale = v, punch, duration, () => Make.Punch(punch, vibrato, elasticity));
		}
		public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			return Make.Jump(target, endValue, jumpPower, numJumps, duration, snapping);
		}
		public static TweenerCore<Vector3, Vector3, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			// The pathMode, resolution and gizmoColor arguments are ignored in this stub. In
			// DOTween, resolution sets how finely a curved path is sampled, pathMode sets how the
			// target is oriented along the path, and gizmoColor colors the path gizmo in the
			// editor.
			return Make.Path(target, () => target.position, v => target.position = v, path, duration, pathType);
		}

		// RectTransform
		public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return Make.V2(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, snapping);
		}
		public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return Make.Axis2(target, () => target.anchoredPosition, v => target.anchoredPosition = v, 0, endValue, duration, snapping);
		}
		public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
		{
			return Make.Axis2(target, () => target.anchoredPosition, v => target.anchoredPosition = v, 1, endValue, duration, snapping);
		}
		public static TweenerCore<Vector2, Vector2, VectorOptions> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return Make.V2(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, snapping);
		}
		public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, float strength = 100f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			return DOShakeAnchorPos(target, duration, new Vector2(strength, strength), vibrato, randomness, snapping, fadeOut);
		}
		public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, Vector2 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
		{
			Vector3 s3 = strength;
			return Make.Offset(target, () => target.anchoredPosition, Make.Snap3(v => target.anchoredPosition = v, snapping), s3, duration, () => Make.Shake(duration, s3, vibrato, randomness, fadeOut));
		}

		// Any target (component, material, ...)
		public static int DOKill(this UnityEngine.Object target, bool complete = false) { return DOTween.Kill(target, complete); }
		public static int DOComplete(this UnityEngine.Object target, bool withCallbacks = false) { return DOTween.Complete(target, withCallbacks); }
	}
}

namespace DG.Tweening.Plugins.Core.PathCore
{
	internal static class PathMath
	{
		/// <summary>The point at fraction x of the path's length (acc holds the cumulative lengths of the segments).</summary>
		internal static Vector3 Point(Vector3[] p, float[] acc, float x, bool smooth)
		{
			int last = p.Length - 1;
			if (last == 0) { return p[0]; }
			float dist = Mathf.Clamp01(x) * acc[last];
			int i = 1;
			while (i < last && acc[i] < dist) { i++; }
			float seg = acc[i] - acc[i - 1];
			float u = seg > 0f ? (dist - acc[i - 1]) / seg : 1f;
			if (!smooth) { return Vector3.LerpUnclamped(p[i - 1], p[i], u); }
			Vector3 p0 = p[Mathf.Max(i - 2, 0)], p1 = p[i - 1], p2 = p[i], p3 = p[Mathf.Min(i + 1, last)];
			return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
		}
	}
}
