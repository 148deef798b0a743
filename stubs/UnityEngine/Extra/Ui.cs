// Part of the plain Unity stand-in (not Unity's code): the listeners a scene file sets on an event (persistent
// listeners), as the editor's UnityEventTools adds them. They count in GetPersistentEventCount and stay through
// RemoveAllListeners; Instantiate copies them, pointed at the clone where their target was cloned.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public abstract partial class UnityEventBase
	{
		internal readonly List<Delegate> m_Persistent = new List<Delegate>();
		internal void AddPersistent(Delegate d) { m_Persistent.Add(d); Add(d); }

		internal static object CopyPersistent(UnityEventBase from, UnityEventBase to, Dictionary<object, object> map)
		{
			foreach (Delegate d in from.m_Persistent)
			{
				object target = d.Target != null && map.TryGetValue(d.Target, out object m) ? m : d.Target;
				to.AddPersistent(ReferenceEquals(target, d.Target) ? d : Delegate.CreateDelegate(d.GetType(), target, d.Method));
			}
			return to;
		}
	}
}

namespace UnityEditor.Events
{
	public static class UnityEventTools
	{
		public static void AddPersistentListener<T0>(UnityEvent<T0> e, UnityAction<T0> call) { e.AddPersistent(Checked(call)); }
		public static void AddPersistentListener<T0, T1>(UnityEvent<T0, T1> e, UnityAction<T0, T1> call) { e.AddPersistent(Checked(call)); }

		// a scene file holds a listener as an object and a method name: its target must be a UnityEngine.Object
		static Delegate Checked(Delegate call)
		{
			if (!(call.Target is UnityEngine.Object))
			{
				throw new ArgumentException("Could not register callback " + call.Method.Name + ": its target is not a UnityEngine.Object");
			}
			return call;
		}
	}
}
