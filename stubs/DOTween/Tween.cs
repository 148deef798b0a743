// A small working replacement for DOTween (DG.Tweening) written for this project, not DOTween's code. Tweens are
// advanced each frame by a hidden "[DOTween]" MonoBehaviour through the stand-in engine's PlayerLoop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG { }

namespace DG.Tweening.Plugins.Options
{
	/// <summary>
	/// These option structs carry no fields in this stub, whereas DOTween's VectorOptions,
	/// FloatOptions and ColorOptions hold settings such as snapping or alphaOnly.
	/// </summary>
	public struct VectorOptions { }
	public struct FloatOptions { }
	public struct ColorOptions { }
	public struct NoOptions { }
	public struct QuaternionOptions { }
	public struct PathOptions { }
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>A value tween: reads T1 through the getter, keeps start and end as T2 and writes what eval computes.</summary>
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		public DOGetter<T1> getter;
		public DOSetter<T1> setter;
		public T2 startValue, endValue;
		internal Func<T1, T2> read;
		internal Func<T2, T2, T2> add;
		internal Func<TweenerCore<T1, T2, TPlugOptions>, float, int, T1> eval;
		internal Action<TweenerCore<T1, T2, TPlugOptions>> onSetup;

		internal TweenerCore(object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration) : base(target, duration)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
		}

		internal override void Setup()
		{
			T2 cur = read(getter());
			if (add == null) { startValue = cur; }
			else if (isFrom) { startValue = isRelative ? add(cur, endValue) : endValue; endValue = cur; }
			else
			{
				startValue = cur;
				if (isRelative) { endValue = add(cur, endValue); }
			}
			onSetup?.Invoke(this);
		}

		internal override void Apply(float eased, int loop)
		{
			setter(eval(this, eased, loopType == LoopType.Incremental ? loop : 0));
		}
	}
}

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate void TweenCallback<in T>(T value);

	public enum LoopType { Restart, Yoyo, Incremental }
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
	public enum PathType { Linear, CatmullRom, CubicBezier }
	public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
	public enum AutoPlay { None, AutoPlaySequences, AutoPlayTweeners, All }

	public abstract class Tween
	{
		internal object target, id;
		internal float duration, delay, elapsedDelay, position;
		internal int loops = 1, completedLoops;
		internal LoopType loopType;
		internal Ease ease;
		internal bool autoKill, isRelative, isFrom, isIndependentUpdate;
		internal bool active = true, playing, setupDone, startFired, complete;
		internal Sequence parent;
		internal GameObject link;
		internal bool hasLink;
		internal TweenCallback onStart, onPlay, onUpdate, onComplete, onKill, onStepComplete;

		internal Tween(object target, float duration)
		{
			this.target = target;
			this.duration = Mathf.Max(duration, 0f);
			ease = DOTween.defaultEaseType;
			autoKill = DOTween.defaultAutoKill;
			AutoPlay ap = DOTween.defaultAutoPlay;
			playing = ap == AutoPlay.All || ap == (this is Sequence ? AutoPlay.AutoPlaySequences : AutoPlay.AutoPlayTweeners);
			DOTween.Register(this);
		}

		internal float FullDuration { get { return loops < 0 ? (duration > 0f ? float.PositiveInfinity : 0f) : duration * loops; } }

		/// <summary>Reads the start values (once).</summary>
		internal abstract void Setup();
		/// <summary>Sets the target for an eased position 0..1 within loop number <paramref name="loop"/>.</summary>
		internal abstract void Apply(float eased, int loop);

		internal void Fire(TweenCallback callback)
		{
			if (callback == null || (parent != null && DOTween.s_skipInnerCallbacks)) { return; }
			try { callback(); }
			catch (Exception ex) { Debug.LogException(ex); }
		}

		internal bool EnsureSetup()
		{
			if (setupDone) { return true; }
			setupDone = true;
			try { Setup(); return true; }
			catch (Exception ex) { Debug.LogException(ex); KillSilently(); return false; }
		}

		/// <summary>One frame of a top-level tween.</summary>
		internal void Tick(float dt)
		{
			if (!active || !playing) { return; }
			if (hasLink && !link) { DoKill(); return; }
			if (target is UnityEngine.Object o && !o) { KillSilently(); return; }
			if (elapsedDelay < delay)
			{
				elapsedDelay += dt;
				if (elapsedDelay < delay)
				{
					if (isFrom && !setupDone && EnsureSetup()) { Render(0, 0f); }
					return;
				}
				dt = elapsedDelay - delay;
				elapsedDelay = delay;
			}
			Goto(position + dt);
		}

		/// <summary>Moves to a time (delay excluded, loops included), firing the callbacks on the way.</summary>
		internal void Goto(float to)
		{
			if (!active) { return; }
			if (target is UnityEngine.Object o && !o) { KillSilently(); return; }
			if (!EnsureSetup()) { return; }
			if (!startFired)
			{
				startFired = true;
				Fire(onStart);
				Fire(onPlay);
				if (!active) { return; }
			}
			float full = FullDuration;
			position = Mathf.Clamp(to, 0f, full);
			bool end = position >= full;
			int loop;
			float local;
			if (end) { loop = Mathf.Max(loops - 1, 0); local = duration; }
			else { loop = (int)(position / duration); local = position - loop * duration; }
			Render(loop, local);
			if (!active) { return; }
			Fire(onUpdate);
			int done = end ? Mathf.Max(loops, 1) : loop;
			if (done > completedLoops) { Fire(onStepComplete); }
			completedLoops = done;
			if (!end) { complete = false; return; }
			if (complete) { return; }
			complete = true;
			Fire(onComplete);
			if (autoKill && parent == null) { DoKill(); }
		}

		internal void Render(int loop, float local)
		{
			float t = duration > 0f ? local / duration : 1f;
			if (loopType == LoopType.Yoyo && (loop & 1) == 1) { t = 1f - t; }
			try { Apply(EaseCurve.Evaluate(ease, t), loop); }
			catch (Exception ex) { Debug.LogException(ex); KillSilently(); }
		}

		internal bool Matches(object targetOrId)
		{
			return targetOrId != null && (ReferenceEquals(target, targetOrId) || (id != null && id.Equals(targetOrId)));
		}

		internal void DoComplete()
		{
			if (!active || parent != null || loops < 0) { return; }
			elapsedDelay = delay;
			Goto(FullDuration);
		}

		internal void DoKill()
		{
			if (!active) { return; }
			active = false;
			Fire(onKill);
			OnKilled();
		}

		/// <summary>Kill without callbacks (the target was destroyed, or the runner went away).</summary>
		internal void KillSilently()
		{
			active = false;
			OnKilled();
		}

		internal virtual void OnKilled() { }

		internal virtual void Rewind() { Render(0, 0f); }
	}

	public abstract class Tweener : Tween
	{
		internal Tweener(object target, float duration) : base(target, duration) { }
	}

	public sealed class Sequence : Tween
	{
		internal sealed class Item
		{
			public float pos;
			public Tween tween;
			public TweenCallback callback;
			public bool fired;
		}

		internal readonly List<Item> items = new List<Item>();
		internal float lastInsert;
		float _time;
		int _loop;

		internal Sequence() : base(null, 0f) { ease = Ease.Linear; }

		internal void Add(float at, Tween t, TweenCallback callback)
		{
			if (t != null)
			{
				if (!t.active || t.parent != null || t == this) { return; }
				t.parent = this;
				DOTween.Unregister(t);
				if (t.loops < 0) { t.loops = 1; }
				lastInsert = at;
			}
			items.Add(new Item { pos = at, tween = t, callback = callback });
			duration = Mathf.Max(duration, at + (t != null ? t.delay + t.FullDuration : 0f));
		}

		internal override void Setup() { }

		internal override void Apply(float eased, int loop)
		{
			float now = eased * duration;
			if (loop != _loop)
			{
				bool wasBackward = loopType == LoopType.Yoyo && (_loop & 1) == 1;
				Move(wasBackward ? 0f : duration);
				if (loopType != LoopType.Yoyo) { Rewind(); }
				_loop = loop;
			}
			Move(now);
		}

		void Move(float now)
		{
			float prev = _time;
			_time = now;
			if (now >= prev)
			{
				foreach (Item it in items.ToArray())
				{
					if (!active) { return; }
					if (it.callback != null)
					{
						if (!it.fired && it.pos <= now) { it.fired = true; if (!DOTween.s_skipInnerCallbacks) { Fire(it.callback); } }
						continue;
					}
					Tween t = it.tween;
					float s = it.pos + t.delay;
					if (!t.active || now < s || (t.complete && prev >= s + t.FullDuration)) { continue; }
					t.Goto(now - s);
				}
				return;
			}
			for (int i = items.Count - 1; i >= 0 && active; i--)
			{
				Item it = items[i];
				if (it.callback != null) { if (now < it.pos) { it.fired = false; } continue; }
				Tween t = it.tween;
				float s = it.pos + t.delay;
				if (!t.active || !t.setupDone || prev < s) { continue; }
				t.Goto(now - s);
			}
		}

		internal override void Rewind()
		{
			for (int i = items.Count - 1; i >= 0; i--)
			{
				Item it = items[i];
				it.fired = false;
				if (it.tween != null && it.tween.active && it.tween.setupDone) { it.tween.Goto(0f); }
			}
			_time = 0f;
			_loop = 0;
		}

		internal override void OnKilled()
		{
			foreach (Item it in items) { it.tween?.KillSilently(); }
		}
	}

	/// <summary>Yield instruction that waits while the tween is alive (and, unless waiting for the kill, not complete).</summary>
	sealed class TweenWait : CustomYieldInstruction
	{
		readonly Tween _tween;
		readonly bool _untilKilled;
		internal TweenWait(Tween tween, bool untilKilled) { _tween = tween; _untilKilled = untilKilled; }
		public override bool keepWaiting { get { return _tween != null && _tween.active && (_untilKilled || !_tween.complete); } }
	}

	public static class DOTween
	{
		public static Ease defaultEaseType = Ease.OutQuad;
		public static bool defaultAutoKill = true;
		public static AutoPlay defaultAutoPlay = AutoPlay.All;
		public static float timeScale = 1f;

		static readonly List<Tween> s_tweens = new List<Tween>();
		static TweenRunner s_runner;
		internal static bool s_skipInnerCallbacks;

		sealed class TweenRunner : MonoBehaviour
		{
			/// <summary>
			/// Here every tween is stepped only in Update, with scaled or unscaled time; DOTween
			/// can also step tweens in LateUpdate, in FixedUpdate or manually through its update
			/// types.
			/// </summary>
			void Update() { Step(Time.deltaTime, Time.unscaledDeltaTime); }
		}

		/// <summary>The live top-level tweens; drops the ones left over when the runner was destroyed (PlayerLoop.Reset).</summary>
		static List<Tween> Live()
		{
			if ((object)s_runner != null && !s_runner)
			{
				foreach (Tween t in s_tweens) { t.KillSilently(); }
				s_tweens.Clear();
				s_runner = null;
			}
			return s_tweens;
		}

		internal static void Register(Tween t)
		{
			Live();
			if (!s_runner)
			{
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_runner = go.AddComponent<TweenRunner>();
			}
			s_tweens.Add(t);
		}

		internal static void Unregister(Tween t) { s_tweens.Remove(t); }

		static void Step(float dt, float unscaledDt)
		{
			foreach (Tween t in s_tweens.ToArray())
			{
				if (t.parent == null) { t.Tick((t.isIndependentUpdate ? unscaledDt : dt) * timeScale); }
			}
			s_tweens.RemoveAll(t => !t.active || t.parent != null);
		}

		static int ForEach(Func<Tween, bool> match, Action<Tween> action)
		{
			int n = 0;
			foreach (Tween t in Live().ToArray())
			{
				if (t.active && t.parent == null && match(t)) { action(t); n++; }
			}
			return n;
		}

		static void Completing(bool withCallbacks, Action action)
		{
			bool old = s_skipInnerCallbacks;
			s_skipInnerCallbacks = !withCallbacks;
			try { action(); }
			finally { s_skipInnerCallbacks = old; }
		}

		public static Sequence Sequence() { return new Sequence(); }
		public static TweenerCore<int, int, Plugins.Options.NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return Make.Value<int, Plugins.Options.NoOptions>(null, getter, setter, endValue, duration, (a, b, x) => (int)Math.Round(a + (b - a) * (double)x), (a, b) => a + b);
		}

		public static int Kill(object targetOrId, bool complete = false)
		{
			return ForEach(t => t.Matches(targetOrId), t => { if (complete) { t.DoComplete(); } t.DoKill(); });
		}
		public static int KillAll(bool complete = false)
		{
			return ForEach(t => true, t => { if (complete) { t.DoComplete(); } t.DoKill(); });
		}
		public static int Complete(object targetOrId, bool withCallbacks = false)
		{
			int n = 0;
			Completing(withCallbacks, () => n = ForEach(t => t.loops >= 0 && t.Matches(targetOrId), t => t.DoComplete()));
			return n;
		}
		public static int CompleteAll(bool withCallbacks = false)
		{
			int n = 0;
			Completing(withCallbacks, () => n = ForEach(t => t.loops >= 0, t => t.DoComplete()));
			return n;
		}
	}
}
