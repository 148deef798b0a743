using System;
using System.Reflection;
using CoreSystem;
using CoreSystem.Expander;
using TMPro;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// Builds a scene's objects as the scene file holds them: paths of children, components, serialized fields and
	/// the listeners the scene sets on events.
	/// </summary>
	public static class Ui
	{
		/// <summary>The child at path under root (made with RectTransforms where missing).</summary>
		public static GameObject Node(GameObject root, string path)
		{
			Transform t = root.transform;
			foreach (string part in path.Split('/'))
			{
				Transform c = t.Find(part);
				if (c == null)
				{
					c = new GameObject(part, typeof(RectTransform)).transform;
					c.SetParent(t, false);
				}
				t = c;
			}
			return t.gameObject;
		}

		public static T Add<T>(GameObject root, string path) where T : Component
		{
			GameObject g = path == "" ? root : Node(root, path);
			return g.GetComponent<T>() ?? g.AddComponent<T>();
		}

		/// <summary>A new inactive root object (activate it when its fields are set).</summary>
		public static GameObject Root(string name)
		{
			var g = new GameObject(name, typeof(RectTransform));
			g.SetActive(false);
			return g;
		}

		static FieldInfo Field(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null)
				{
					return f;
				}
			}
			throw new MissingFieldException(t + "." + name);
		}

		public static void Set(object target, string field, object value) { Field(target.GetType(), field).SetValue(target, value); }

		public static T Get<T>(object target, string field) { return (T)Field(target.GetType(), field).GetValue(target); }

		/// <summary>A listener the scene file sets (persistent).</summary>
		public static void Persist<T0>(UnityEvent<T0> e, UnityAction<T0> call) { UnityEventTools.AddPersistentListener(e, call); }

		public static void Persist<T0, T1>(UnityEvent<T0, T1> e, UnityAction<T0, T1> call) { UnityEventTools.AddPersistentListener(e, call); }

		/// <summary>A button (Button + ButtonExpander + its label) at path, its click going to call.</summary>
		public static ButtonExpander Button(GameObject root, string path, UnityAction<ButtonEventData> call = null, int index = 0)
		{
			Add<Image>(root, path);
			Add<Button>(root, path);
			var label = Add<TextMeshProUGUI>(root, path + "/Text");
			var b = Add<ButtonExpander>(root, path);
			b.SetControlComponents();
			b.MLabelTarget = label;
			b.buttonIndex = index;
			if (call != null)
			{
				Persist(b.onClick, call);
			}
			return b;
		}

		/// <summary>A text value control (ValueTextControl and its text) at path.</summary>
		public static ValueTextControl Text(GameObject root, string path, string fix = "{0}")
		{
			var v = Add<ValueTextControl>(root, path);
			Set(v, "m_TextTarget", Add<TextMeshProUGUI>(root, path));
			Set(v, "m_fix", fix);
			return v;
		}

		public static PointerEventData Pointer()
		{
			return new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
		}

		public static void Click(GameObject g) { ExecuteEvents.Execute(g, Pointer(), ExecuteEvents.pointerClickHandler); }

		public static void Click(Component c) { Click(c.gameObject); }

		/// <summary>
		/// When the game loads scene name (additive), its objects are built under a root of that name, in that scene.
		/// </summary>
		public static void OnSceneLoad(string name, Action<GameObject> build)
		{
			Action<Scene, LoadSceneMode> handler = null;
			handler = (scene, mode) =>
			{
				if (scene.name != name)
				{
					return;
				}
				SceneManager.sceneLoaded -= handler;
				Scene active = SceneManager.GetActiveScene();
				SceneManager.SetActiveScene(scene);
				GameObject root = Root(name);
				build(root);
				SceneManager.SetActiveScene(active);
				root.SetActive(true);
			};
			SceneManager.sceneLoaded += handler;
		}
	}
}
