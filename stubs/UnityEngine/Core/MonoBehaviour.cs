// Stand-in for the Unity engine (MonoBehaviour): not Unity's code. Calls the script's messages by name as the engine
// does (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy) and runs its coroutines and Invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public partial class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool _awoken;
		[NonSerialized] internal bool _started;
		[NonSerialized] internal bool _enabledState;

		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = (type, name);
			if (s_methods.TryGetValue(key, out MethodInfo m)) { return m; }
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; break; }
				}
				if (m != null) { break; }
			}
			s_methods[key] = m;
			return m;
		}

		internal object Call(string message)
		{
			MethodInfo m = FindMethod(GetType(), message);
			if (m == null || m.GetParameters().Length != 0) { return null; }
			return Invoke(m, null);
		}

		internal bool CallMessage(string message, object value)
		{
			MethodInfo m = FindMethod(GetType(), message);
			if (m == null) { return false; }
			object ret = Invoke(m, m.GetParameters().Length == 0 ? null : new[] { value });
			if (ret is IEnumerator e) { StartCoroutine(e); }
			return true;
		}

		object Invoke(MethodInfo m, object[] args)
		{
			try { return m.Invoke(this, args); }
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex, this); return null; }
		}

		internal void OnActivated()
		{
			if (!_awoken)
			{
				_awoken = true;
				PlayerLoop.Register(this);
				Call("Awake");
				if (!this || !_gameObject.activeInHierarchy) { return; }
			}
			if (_enabled && !_enabledState)
			{
				_enabledState = true;
				Call("OnEnable");
			}
		}

		internal void OnDeactivated()
		{
			CallDisable();
			PlayerLoop.StopCoroutines(this, null);
		}

		internal void CallDisable()
		{
			if (!_enabledState) { return; }
			_enabledState = false;
			Call("OnDisable");
		}

		internal void OnDestroyed()
		{
			PlayerLoop.StopCoroutines(this, null);
			PlayerLoop.CancelInvokes(this, null);
			if (_awoken) { Call("OnDestroy"); }
		}

		internal void RunStart()
		{
			_started = true;
			if (Call("Start") is IEnumerator e && this) { StartCoroutine(e); }
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) { throw new NullReferenceException("routine is null"); }
			if (_gameObject == null || !_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return PlayerLoop.StartCoroutine(this, routine);
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			Coroutine c = StartCoroutine(e);
			if (c != null) { c.methodName = methodName; }
			return c;
		}
		public void StopCoroutine(IEnumerator routine) { if (routine != null) { PlayerLoop.StopCoroutines(this, c => c.root == routine); } }
		public void StopCoroutine(Coroutine routine) { if (routine != null) { PlayerLoop.StopCoroutines(this, c => c == routine); } }
		public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutines(this, c => c.methodName == methodName); }
		public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this, null); }

		public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }
	}
}
