// Stand-in for the Unity engine (UnityEngine.Object): not Unity's code. It lets the project's scripts run on .NET:
// objects hold a name, are "null" once destroyed, and are found, cloned and destroyed as the engine would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		static int s_nextId = 1;
		readonly int _id = s_nextId++;
		internal bool _destroyed;
		string _name = string.Empty;

		public virtual string name { get { return _name; } set { _name = value ?? string.Empty; } }
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() { return _id; }
		public override int GetHashCode() { return _id; }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && !IsAlive(this)); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o._destroyed; }
		public static implicit operator bool(Object o) { return IsAlive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool la = IsAlive(a), lb = IsAlive(b);
			if (!la || !lb) { return la == lb; }
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj)) { return; }
			if (t > 0f) { PlayerLoop.Delay(t, () => Destroy(obj, 0f)); return; }
			PlayerLoop.DestroyLater(obj);
		}
		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }
		/// <summary>
		/// The allowDestroyingAssets argument is ignored here. Unity refuses to destroy an asset
		/// unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { if (IsAlive(obj)) { obj.DestroyNow(); } }
		internal virtual void DestroyNow() { _destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) { go.transform.root.gameObject._keepOnLoad = true; }
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Instantiate(original, position, rotation, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			T copy = (T)Clone(original, parent, false);
			GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
			if (go != null) { go.transform.position = position; go.transform.rotation = rotation; }
			return copy;
		}

		static Object Clone(Object original, Transform parent, bool worldStays)
		{
			if (!IsAlive(original)) { throw new ArgumentException("The Object you want to instantiate is null."); }
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				// An object that is not a GameObject or a Component is copied field by field here,
				// so its lists and arrays are shared with the original. Unity copies the
				// serialized fields into the clone.
				Object o = (Object)original.MemberwiseCloneObject();
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = go.CloneTree(map, parent);
			copy.name = go.name + "(Clone)";
			if (parent != null && worldStays) { copy.transform.position = go.transform.position; }
			foreach (var pair in map.ToArray()) { if (pair.Value is Component c) { RemapFields(c, map); } }
			copy.ActivateCloned();
			return original is GameObject ? copy : (Object)map[original];
		}

		internal object MemberwiseCloneObject() { return MemberwiseClone(); }

		static void RemapFields(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsValueType || f.IsInitOnly) { continue; }
					object v = f.GetValue(c);
					if (v == null) { continue; }
					if (map.TryGetValue(v, out object mapped)) { f.SetValue(c, mapped); }
					else if (v is Array arr && arr.Rank == 1 && typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()))
					{
						Array n = (Array)arr.Clone();
						for (int i = 0; i < n.Length; i++) { object e = n.GetValue(i); if (e != null && map.TryGetValue(e, out object m)) { n.SetValue(m, i); } }
						f.SetValue(c, n);
					}
					else if (v is System.Collections.IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
					{
						var n = (System.Collections.IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) { n.Add(e != null && map.TryGetValue(e, out object m) ? m : e); }
						f.SetValue(c, n);
					}
				}
			}
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType<T>(false); }
		public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object { return FindObjectsOfType(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type) { return FindObjectsOfType(type, false); }
		public static Object[] FindObjectsOfType(Type type, bool includeInactive)
		{
			var result = new List<Object>();
			foreach (GameObject go in GameObject.AllObjects())
			{
				if (!includeInactive && !go.activeInHierarchy) { continue; }
				if (type.IsInstanceOfType(go)) { result.Add(go); }
				foreach (Component c in go.ComponentList) { if (IsAlive(c) && type.IsInstanceOfType(c)) { result.Add(c); } }
			}
			return result.ToArray();
		}
	}

	[Flags]
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
}
