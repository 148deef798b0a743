// Stand-in for the Unity engine (Component, Behaviour): not Unity's code. A component belongs to one GameObject
// and forwards the look-ups and messages to it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Component : Object
	{
		[NonSerialized] internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject?.transform; } }
		public override string name { get { return _gameObject != null ? _gameObject.name : base.name; } set { if (_gameObject != null) { _gameObject.name = value; } else { base.name = value; } } }
		public bool CompareTag(string t) { return _gameObject.CompareTag(t); }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return _gameObject.GetComponentsInParent<T>(includeInactive); }
		public T GetComponentInParent<T>() { return GetComponentsInParent<T>().FirstOrDefault(); }
		public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }

		internal override void DestroyNow()
		{
			if (_destroyed) { return; }
			// Destroying the Transform here destroys its whole GameObject, while Unity refuses to
			// destroy a Transform and only logs an error.
			if (this is Transform) { _gameObject.DestroyNow(); return; }
			if (this is MonoBehaviour mb)
			{
				if (_gameObject.activeInHierarchy) { mb.OnDeactivated(); }
				mb.OnDestroyed();
			}
			_destroyed = true;
			_gameObject.ComponentList.Remove(this);
		}
	}

	public partial class Behaviour : Component
	{
		internal bool _enabled = true;

		public virtual bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) { return; }
				_enabled = value;
				if (this is MonoBehaviour mb && _gameObject != null && _gameObject.activeInHierarchy)
				{
					if (value) { mb.OnActivated(); } else { mb.CallDisable(); }
				}
			}
		}
		public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; } }
	}
}
