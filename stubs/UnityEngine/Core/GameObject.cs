// Stand-in for the Unity engine (GameObject): not Unity's code. A GameObject holds its components and a Transform,
// is active or not in its hierarchy, and runs its behaviours' life cycle (Awake, OnEnable, OnDisable, OnDestroy).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		static readonly List<GameObject> s_all = new List<GameObject>();
		internal readonly List<Component> ComponentList = new List<Component>();
		internal bool _keepOnLoad;
		internal string _sceneName;
		bool _activeSelf = true;
		bool _building;
		Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) { AddComponent(t); }
		}
		GameObject(string name, bool withTransform)
		{
			this.name = name;
			_sceneName = SceneManagement.SceneManager.ActiveSceneName;
			s_all.Add(this);
			if (withTransform) { AttachTransform(new Transform()); }
		}

		internal void AttachTransform(Transform t)
		{
			_transform = t;
			t._gameObject = this;
			ComponentList.Insert(0, t);
		}

		internal static IEnumerable<GameObject> AllObjects() { return s_all.Where(g => g).ToArray(); }

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is accepted, unlike Unity, which reports an error for a layer outside 0 to 31.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted as a tag, unlike Unity, which throws for a tag that is not
		/// defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public SceneManagement.Scene scene { get { return new SceneManagement.Scene(_keepOnLoad ? "DontDestroyOnLoad" : transform.root.gameObject._sceneName); } }
		/// <summary>
		/// An undefined tag simply compares false here, unlike Unity, which reports an error for
		/// it.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (_destroyed || _building) { return false; }
				Transform p = _transform.parent;
				return _activeSelf && (p == null || p.gameObject.activeInHierarchy);
			}
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value || _destroyed) { return; }
			var before = Subtree().Where(g => g.activeInHierarchy).ToList();
			_activeSelf = value;
			if (value)
			{
				foreach (GameObject g in Subtree()) { if (g.activeInHierarchy) { g.RunActivated(); } }
			}
			else
			{
				foreach (GameObject g in before) { g.RunDeactivated(); }
			}
		}

		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (Transform c in _transform.Children.ToArray())
			{
				foreach (GameObject g in c.gameObject.Subtree()) { yield return g; }
			}
		}

		internal void RunActivated()
		{
			foreach (Component c in ComponentList.ToArray()) { if (c is MonoBehaviour mb && mb) { mb.OnActivated(); } }
		}
		internal void RunDeactivated()
		{
			foreach (Component c in ComponentList.ToArray()) { if (c is MonoBehaviour mb && mb) { mb.OnDeactivated(); } }
		}

		// 親の activeInHierarchy が変わったとき (SetParent)
		internal void ParentChanged(bool wasActive)
		{
			bool now = activeInHierarchy;
			if (wasActive == now) { return; }
			foreach (GameObject g in Subtree().ToList())
			{
				if (now && g.activeInHierarchy) { g.RunActivated(); }
				else if (!now && g._activeSelf) { g.RunDeactivated(); }
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) { return _transform; }
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (t != null && !t.IsAbstract && GetComponent(t) == null) { AddComponent(t); }
				}
			}
			if (type == typeof(RectTransform) || type.IsSubclassOf(typeof(RectTransform))) { return SwapToRectTransform(); }
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = this;
			SerializedFields.InitDefaults(c);
			ComponentList.Add(c);
			if (c is MonoBehaviour mb && activeInHierarchy) { mb.OnActivated(); }
			return c;
		}

		RectTransform SwapToRectTransform()
		{
			if (_transform is RectTransform rt) { return rt; }
			var n = new RectTransform();
			n.CopyFrom(_transform);
			ComponentList.Remove(_transform);
			_transform.ReplaceWith(n);
			AttachTransform(n);
			return n;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return ComponentList.FirstOrDefault(c => c && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return ComponentList.Where(c => c && c is T).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return ComponentList.Where(c => c && type.IsInstanceOfType(c)).ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var list = new List<Component>();
			foreach (GameObject g in Subtree())
			{
				if (!includeInactive && !g.activeInHierarchy) { continue; }
				list.AddRange(g.GetComponents(type));
			}
			return list.ToArray();
		}
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			for (Transform t = _transform; t != null; t = t.parent)
			{
				if (includeInactive || t.gameObject.activeInHierarchy) { list.AddRange(t.gameObject.GetComponents<T>()); }
			}
			return list.ToArray();
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in ComponentList.ToArray())
			{
				if (c is MonoBehaviour mb && mb) { found |= mb.CallMessage(methodName, value); }
			}
			if (!found && options == SendMessageOptions.RequireReceiver) { Debug.LogError("SendMessage " + methodName + " has no receiver!"); }
		}

		public static GameObject Find(string name)
		{
			if (name != null && name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				// "/A/B" starts at a root object; "A/B" at any object named A
				foreach (GameObject root in s_all.Where(g => g && g.activeInHierarchy && (g._transform.parent == null || !name.StartsWith("/")) && g.name == parts[0]))
				{
					Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
					if (parts.Length == 1) { return root; }
					if (t != null && t.gameObject.activeInHierarchy) { return t.gameObject; }
				}
				return null;
			}
			return s_all.FirstOrDefault(g => g && g.activeInHierarchy && g.name == name);
		}
		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return s_all.FirstOrDefault(g => g && g.activeInHierarchy && g.tag == tag); }

		internal override void DestroyNow()
		{
			if (_destroyed) { return; }
			foreach (Transform c in _transform.Children.ToArray()) { c.gameObject.DestroyNow(); }
			bool wasActive = activeInHierarchy;
			if (wasActive) { RunDeactivated(); }
			foreach (Component c in ComponentList.ToArray()) { if (c is MonoBehaviour mb) { mb.OnDestroyed(); } }
			foreach (Component c in ComponentList) { c._destroyed = true; }
			_transform.SetParentInternal(null);
			_destroyed = true;
			s_all.Remove(this);
		}

		// Instantiate: ヒエラルキーを複製 (Awake は全体ができてから)
		internal GameObject CloneTree(Dictionary<object, object> map, Transform parent)
		{
			var copy = new GameObject(name, false) { layer = layer, tag = tag, _activeSelf = _activeSelf, _building = true };
			map[this] = copy;
			Transform t = (Transform)(_transform is RectTransform ? new RectTransform() : new Transform());
			t.CopyFrom(_transform);
			copy.AttachTransform(t);
			map[_transform] = t;
			if (parent != null) { t.SetParentInternal(parent); }
			foreach (Component c in ComponentList)
			{
				if (c is Transform || !c) { continue; }
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n._gameObject = copy;
				copy.ComponentList.Add(n);
				map[c] = n;
			}
			foreach (Transform child in _transform.Children) { child.gameObject.CloneTree(map, t); }
			foreach (Component c in ComponentList)
			{
				if (c is Transform || !c) { continue; }
				SerializedFields.Copy(c, (Component)map[c], map);
			}
			return copy;
		}

		internal void ActivateCloned()
		{
			var all = Subtree().ToList();
			foreach (GameObject g in all) { g._building = false; }
			foreach (GameObject g in all) { if (g.activeInHierarchy) { g.RunActivated(); } }
		}

		internal static void UnloadScene(string keepScene)
		{
			foreach (GameObject g in s_all.ToArray())
			{
				if (g && g._transform.parent == null && !g._keepOnLoad && g._sceneName != keepScene) { g.DestroyNow(); }
			}
		}
		internal static void DestroyEverything()
		{
			foreach (GameObject g in s_all.ToArray()) { if (g && g._transform.parent == null) { g.DestroyNow(); } }
			s_all.Clear();
		}
		internal static IEnumerable<GameObject> Roots(string scene)
		{
			return s_all.Where(g => g && g._transform.parent == null && (g._keepOnLoad ? "DontDestroyOnLoad" : g._sceneName) == scene).ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
