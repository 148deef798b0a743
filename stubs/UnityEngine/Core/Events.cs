// Stand-in for the Unity engine (UnityEngine.Events): not Unity's code. UnityEvent keeps its runtime listeners and
// calls them in order on Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
	public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

	[Serializable]
	public abstract partial class UnityEventBase
	{
		protected readonly List<Delegate> m_Calls = new List<Delegate>();
		protected void Add(Delegate d) { if (d != null) { m_Calls.Add(d); } }
		protected void Remove(Delegate d) { m_Calls.Remove(d); }
		public void RemoveAllListeners() { m_Calls.RemoveAll(d => !m_Persistent.Contains(d)); }
		public int GetPersistentEventCount() { return m_Persistent.Count; }
	}

	[Serializable]
	public partial class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void Invoke() { foreach (Delegate d in m_Calls.ToArray()) { ((UnityAction)d)(); } }
	}

	[Serializable]
	public partial class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { foreach (Delegate d in m_Calls.ToArray()) { ((UnityAction<T0>)d)(arg0); } }
	}

	[Serializable]
	public partial class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { Add(call); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (Delegate d in m_Calls.ToArray()) { ((UnityAction<T0, T1>)d)(arg0, arg1); } }
	}
}
