// A small working replacement for DOTween (DG.Tweening) written for this project, not DOTween's code. Chainable
// settings, sequence building and the control calls of a tween.
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) { t.ease = ease; } return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null && !t.startFired) { t.delay = Mathf.Max(delay, 0f); } return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			if (t == null) { return t; }
			t.loops = loops < 0 ? (t.parent != null ? 1 : -1) : Mathf.Max(loops, 1);
			t.loopType = loopType;
			return t;
		}
		public static T SetRelative<T>(this T t) where T : Tween { return SetRelative(t, true); }
		public static T SetRelative<T>(this T t, bool isRelative) where T : Tween { if (t != null && !t.setupDone) { t.isRelative = isRelative; } return t; }
		public static T From<T>(this T t) where T : Tweener { if (t != null && !t.setupDone) { t.isFrom = true; } return t; }

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null) { t.onStart = action; } return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) { t.onComplete = action; } return t; }

		public static Sequence Append(this Sequence s, Tween t) { s?.Add(s.duration, t, null); return s; }
		public static Sequence Join(this Sequence s, Tween t) { s?.Add(s.lastInsert, t, null); return s; }
		public static Sequence AppendInterval(this Sequence s, float interval) { if (s != null) { s.duration += Mathf.Max(interval, 0f); } return s; }
		public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s?.Add(s.duration, null, callback); return s; }
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween
		{
			if (t != null && t.active && !t.playing)
			{
				t.playing = true;
				if (t.startFired) { t.Fire(t.onPlay); }
			}
			return t;
		}
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || !t.active || t.parent != null) { return; }
			if (complete) { t.DoComplete(); }
			t.DoKill();
		}
		/// <summary>
		/// This stub returns its own CustomYieldInstruction. DOTween's WaitForCompletion instead
		/// returns a YieldInstruction for a coroutine to yield on.
		/// </summary>
		public static CustomYieldInstruction WaitForCompletion(this Tween t) { return new TweenWait(t, false); }
	}
}
