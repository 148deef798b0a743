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
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t != null) { t.isIndependentUpdate = isIndependentUpdate; } return t; }
		public static T SetId<T>(this T t, object id) where T : Tween { if (t != null) { t.id = id; } return t; }
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { if (t != null) { t.autoKill = autoKillOnCompletion; } return t; }
		public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) { t.target = target; } return t; }
		public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween
		{
			if (t != null) { t.link = gameObject; t.hasLink = gameObject != null; }
			return t;
		}
		public static T From<T>(this T t) where T : Tweener { if (t != null && !t.setupDone) { t.isFrom = true; } return t; }

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null) { t.onStart = action; } return t; }
		public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { if (t != null) { t.onPlay = action; } return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null) { t.onUpdate = action; } return t; }
		public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) { t.onStepComplete = action; } return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) { t.onComplete = action; } return t; }
		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null) { t.onKill = action; } return t; }

		public static Sequence Append(this Sequence s, Tween t) { s?.Add(s.duration, t, null); return s; }
		public static Sequence Join(this Sequence s, Tween t) { s?.Add(s.lastInsert, t, null); return s; }
		public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s?.Add(atPosition, t, null); return s; }
		public static Sequence Prepend(this Sequence s, Tween t)
		{
			if (s == null || t == null || t == s || !t.active || t.parent != null) { return s; }
			s.Shift(t.delay + t.FullDuration);
			s.Add(0f, t, null);
			s.items.Insert(0, s.items[s.items.Count - 1]);
			s.items.RemoveAt(s.items.Count - 1);
			return s;
		}
		public static Sequence AppendInterval(this Sequence s, float interval) { if (s != null) { s.duration += Mathf.Max(interval, 0f); } return s; }
		public static Sequence PrependInterval(this Sequence s, float interval) { s?.Shift(Mathf.Max(interval, 0f)); return s; }
		public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s?.Add(s.duration, null, callback); return s; }
		public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) { s?.Add(atPosition, null, callback); return s; }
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
		public static T Pause<T>(this T t) where T : Tween { if (t != null && t.active && t.parent == null) { t.playing = false; } return t; }
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || !t.active || t.parent != null) { return; }
			if (complete) { t.DoComplete(); }
			t.DoKill();
		}
		public static void Complete(this Tween t) { Complete(t, false); }
		public static void Complete(this Tween t, bool withCallbacks) { if (t != null) { DOTween.Complete(t, withCallbacks); } }
		public static void Restart(this Tween t, bool includeDelay = true) { t?.DoRestart(includeDelay); }
		public static bool IsActive(this Tween t) { return t != null && t.active; }
		public static bool IsPlaying(this Tween t) { return t != null && t.active && t.playing; }
		public static bool IsComplete(this Tween t) { return t != null && t.active && t.complete; }
		public static float Duration(this Tween t, bool includeLoops = true) { return t == null ? 0f : (includeLoops ? t.FullDuration : t.duration); }
		public static float Elapsed(this Tween t, bool includeLoops = true)
		{
			if (t == null) { return 0f; }
			if (includeLoops || t.duration <= 0f) { return t.position; }
			return t.complete ? t.duration : t.position - t.completedLoops * t.duration;
		}
		public static CustomYieldInstruction WaitForCompletion(this Tween t) { return new TweenWait(t, false); }
		public static CustomYieldInstruction WaitForKill(this Tween t) { return new TweenWait(t, true); }
	}
}
