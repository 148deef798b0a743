// Stand-in for the Unity engine's frame loop: not Unity's code. The host (the example, or a test) calls
// PlayerLoop.RunFrames / RunUntil; each frame advances Time, then runs Start, Update, the coroutines, LateUpdate
// (scripts in their [DefaultExecutionOrder], else in the order they woke),
// the end-of-frame coroutines, the delayed destroys and a pending scene load, in the engine's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static partial class PlayerLoop
	{
		/// <summary>1 フレームの時間 (秒)</summary>
		public const float FrameTime = 1f / 60f;

		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Object> s_destroy = new List<Object>();
		static readonly List<(float time, Action action)> s_delayed = new List<(float, Action)>();
		static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
		internal static Action s_pendingSceneLoad;

		class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float repeat; }

		internal static void Register(MonoBehaviour mb) { s_behaviours.Add(mb); }

		/// <summary>n フレーム進める</summary>
		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++) { RunFrame(); }
		}

		/// <summary>条件が真になるまで進める。進めたフレーム数内に真にならなければ false</summary>
		public static bool RunUntil(Func<bool> predicate, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (predicate()) { return true; }
				RunFrame();
			}
			return predicate();
		}

		/// <summary>秒数ぶん進める</summary>
		public static void RunSeconds(float seconds) { RunFrames(Mathf.CeilToInt(seconds / FrameTime)); }

		public static void RunFrame()
		{
			if (s_pendingSceneLoad != null) { Action a = s_pendingSceneLoad; s_pendingSceneLoad = null; a(); }
			// Every frame lasts exactly FrameTime in this stub, while Unity's frame time follows
			// real elapsed time.
			Time.Advance(FrameTime);
			Input.BeginFrame();

			foreach (MonoBehaviour mb in Live())
			{
				if (!mb._started && mb.isActiveAndEnabled) { mb.RunStart(); }
			}
			// FixedUpdate runs exactly once per frame here. Unity runs it zero or more times per
			// frame, one call for each fixed timestep that has passed.
			foreach (MonoBehaviour mb in Live()) { if (mb._started && mb.isActiveAndEnabled) { mb.Call("FixedUpdate"); } }
			foreach (MonoBehaviour mb in Live()) { if (mb._started && mb.isActiveAndEnabled) { mb.Call("Update"); } }
			RunTimers();
			StepCoroutines(false);
			foreach (MonoBehaviour mb in Live()) { if (mb._started && mb.isActiveAndEnabled) { mb.Call("LateUpdate"); } }
			StepCoroutines(true);
			FlushDestroy();
			Input.EndFrame();
		}

		static readonly Dictionary<Type, int> s_order = new Dictionary<Type, int>();

		/// <summary>[DefaultExecutionOrder] of a script (0 without it)</summary>
		static int Order(MonoBehaviour mb)
		{
			Type t = mb.GetType();
			if (!s_order.TryGetValue(t, out int o))
			{
				var a = (DefaultExecutionOrder)Attribute.GetCustomAttribute(t, typeof(DefaultExecutionOrder), true);
				s_order[t] = o = a == null ? 0 : a.order;
			}
			return o;
		}

		static List<MonoBehaviour> Live()
		{
			s_behaviours.RemoveAll(m => !m);
			return s_behaviours.OrderBy(Order).ToList();
		}

		/// <summary>全オブジェクトを破棄し時間を戻す (テストの初期化用)</summary>
		public static void Reset()
		{
			s_pendingSceneLoad = null;
			GameObject.DestroyEverything();
			s_behaviours.Clear();
			s_coroutines.Clear();
			s_destroy.Clear();
			s_delayed.Clear();
			s_invokes.Clear();
			Time.Reset();
			SceneManagement.SceneManager.Reset();
		}

		internal static void DestroyLater(Object obj)
		{
			if (!s_destroy.Contains(obj)) { s_destroy.Add(obj); }
		}

		static void FlushDestroy()
		{
			while (s_destroy.Count > 0)
			{
				Object[] list = s_destroy.ToArray();
				s_destroy.Clear();
				foreach (Object o in list) { if (o) { o.DestroyNow(); } }
			}
		}

		internal static void Delay(float seconds, Action action) { s_delayed.Add((Time.time + seconds, action)); }

		static void RunTimers()
		{
			foreach (var d in s_delayed.Where(d => d.time <= Time.time).ToList()) { s_delayed.Remove(d); d.action(); }
			foreach (InvokeEntry e in s_invokes.ToList())
			{
				if (!e.owner) { s_invokes.Remove(e); continue; }
				if (e.time > Time.time || !e.owner.isActiveAndEnabled) { continue; }
				if (e.repeat > 0f) { e.time += e.repeat; } else { s_invokes.Remove(e); }
				e.owner.CallMessage(e.method, null);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			s_invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			s_invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			s_coroutines.Add(c);
			c.Step();
			if (c.done) { s_coroutines.Remove(c); }
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in s_coroutines.Where(c => c.owner == (object)owner && (match == null || match(c))).ToList())
			{
				c.done = true;
				s_coroutines.Remove(c);
			}
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_coroutines.ToList())
			{
				if (c.done) { s_coroutines.Remove(c); continue; }
				if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; s_coroutines.Remove(c); continue; }
				if (c.Ready(endOfFrame)) { c.Step(); }
				if (c.done) { s_coroutines.Remove(c); }
			}
		}
	}

	public partial class YieldInstruction { }

	public sealed partial class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal string methodName;
		internal bool done;
		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		object _wait;
		int _waitFrame;
		float _waitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			_stack.Push(routine);
		}

		internal bool Ready(bool endOfFrame)
		{
			if (_wait is WaitForEndOfFrame) { return endOfFrame; }
			if (endOfFrame) { return false; }
			if (Time.frameCount <= _waitFrame) { return false; }
			switch (_wait)
			{
				case null: return true;
				case WaitForSeconds w: return Time.time >= _waitUntil;
				case Coroutine c: return c.done;
				case CustomYieldInstruction y: return !y.keepWaiting;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}

		internal void Step()
		{
			_wait = null;
			while (_stack.Count > 0 && !done)
			{
				IEnumerator top = _stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex)
				{
					Debug.LogException(ex, owner);
					done = true;
					return;
				}
				if (done) { return; }
				if (!more) { _stack.Pop(); continue; }
				object cur = top.Current;
				switch (cur)
				{
					case CustomYieldInstruction y:
						if (!y.keepWaiting) { continue; }
						break;
					case IEnumerator nested:
						_stack.Push(nested);
						continue;
					case Coroutine c:
						if (c.done) { continue; }
						break;
					case WaitForSeconds w:
						_waitUntil = Time.time + w.m_Seconds;
						break;
					case AsyncOperation op:
						if (op.isDone) { continue; }
						break;
				}
				_wait = cur;
				_waitFrame = Time.frameCount;
				return;
			}
			done = true;
		}
	}

	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed partial class WaitForEndOfFrame : YieldInstruction { }

	public abstract partial class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public sealed partial class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float _until = -1f;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				if (_until < 0f) { _until = Time.realtimeSinceStartup + waitTime; }
				if (Time.realtimeSinceStartup < _until) { return true; }
				_until = -1f;
				return false;
			}
		}
	}

	public sealed partial class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> _predicate;
		public WaitWhile(Func<bool> predicate) { _predicate = predicate; }
		public override bool keepWaiting { get { return _predicate(); } }
	}

	public sealed partial class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> _predicate;
		public WaitUntil(Func<bool> predicate) { _predicate = predicate; }
		public override bool keepWaiting { get { return !_predicate(); } }
	}

	public partial class AsyncOperation : YieldInstruction
	{
		internal int _doneFrame;
		internal Action<AsyncOperation> _completed;
		public bool isDone { get { return Time.frameCount >= _doneFrame; } }
		/// <summary>
		/// Progress stays fixed at 0.9 until the operation is done and then jumps to 1. In Unity,
		/// progress rises gradually.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0.9f; } }
		/// <summary>
		/// Neither isDone nor progress reads this flag here. In Unity, while it is false, a scene
		/// load stops at progress 0.9 and isDone stays false.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
	}
}
