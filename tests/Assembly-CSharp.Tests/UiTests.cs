using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DataSet;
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

	public class UiTests
	{
		/// <summary>A clean engine stand-in with a scene's EventSystem (keys move the selection, as the engine's module does).</summary>
		static EventSystem Fresh()
		{
			TestEnvironment.Fresh();
			var g = new GameObject("EventSystem");
			var es = g.AddComponent<EventSystem>();
			g.AddComponent<StandaloneInputModule>();
			return es;
		}

		static T Value<T>(string fix, out TextMeshProUGUI text) where T : ValueControl
		{
			GameObject g = Ui.Root(typeof(T).Name);
			text = Ui.Add<TextMeshProUGUI>(g, "Text");
			var v = g.AddComponent<T>();
			Ui.Set(v, "m_TextTarget", text);
			Ui.Set(v, "m_fix", fix);
			return v;
		}

		//------------------------------------------------------------------ value controls

		[Fact]
		public void AValueBarShowsItsValueInItsFormatFillAndColourCountingUpToIt()
		{
			Fresh();
			var bar = Value<ValueBarColorControl>("{0}/{1}", out TextMeshProUGUI text);
			Image fill = Ui.Add<Image>(bar.gameObject, "Fill");
			Image back = Ui.Add<Image>(bar.gameObject, "Back");
			Ui.Set(bar, "_ImageTarget", fill);
			Ui.Set(bar, "_ImageBackTarget", back);
			Ui.Set(bar, "m_countTime", 0.5f);
			bar.gameObject.SetActive(true);
			PlayerLoop.RunFrames(1);

			bar.Set(60, 120);
			Assert.Equal("0/120", text.text);
			PlayerLoop.RunSeconds(0.25f);
			Assert.InRange(int.Parse(text.text.Split('/')[0]), 20, 40);
			PlayerLoop.RunSeconds(0.5f);
			Assert.Equal("60/120", text.text);
			Assert.Equal(0.5f, fill.fillAmount, 3);
			Assert.Equal(bar.colorNow, fill.color);
			Assert.Equal(bar.colorBack, back.color);

			// Low: the back turns to its warning colour. Full: the bar takes its full colour.
			bar.Set(20, 120);
			bar.SkipCount();
			Assert.Equal(bar.colorBackMin, back.color);
			bar.Set(120, 120);
			bar.SkipCount();
			Assert.Equal("120/120", text.text);
			Assert.Equal(bar.colorMax, fill.color);
		}

		[Theory]
		[InlineData(150, 0, 100, false, "100/100")]   // past the max: the max
		[InlineData(-5, 0, 100, false, "0/100")]      // under the min: the min
		[InlineData(150, 0, 0, false, "150/0")]       // no max (0): not bounded
		[InlineData(4, 0, 9, true, "5/10")]           // numbered from 1
		public void AValueIsShownWithinItsLimitsAsItsControlSays(double value, double min, double max, bool plusOne, string shown)
		{
			Fresh();
			var v = Value<ValueSetControl>("{0}/{1}", out TextMeshProUGUI text);
			Ui.Set(v, "plusOne", plusOne);
			v.gameObject.SetActive(true);
			v.min1 = min;
			v.Set(value, max);
			Assert.Equal(shown, text.text);
		}

		[Fact]
		public void TheColourClassAndIconAreChosenByTheValue()
		{
			Fresh();
			var signed = Value<ValueSetColorControl>("<c>{0}</c>", out TextMeshProUGUI text);
			signed.gameObject.SetActive(true);
			signed.min1 = -100;
			signed.Set(5, 100);
			Assert.Equal("<color=#0000FFFF>5</color>", text.text);
			signed.value1 = 0;
			Assert.Equal("<color=#FFFFFFFF>0</color>", text.text);
			signed.value1 = -3;
			Assert.Equal("<color=#FF0000FF>-3</color>", text.text);

			var rank = Value<ValueClassControl>("{0}", out TextMeshProUGUI rankText);
			Ui.Set(rank, "m_ClassName", new List<string> { "S", "A", "B" });
			Ui.Set(rank, "m_ClassNum", new List<int> { 1000, 500, 100 });
			Ui.Set(rank, "m_ClassColor", new List<Color> { Color.yellow, Color.white, Color.red });
			rank.gameObject.SetActive(true);
			var shown = new List<string>();
			foreach (int score in new[] { 50, 300, 700, 2000 })
			{
				rank.value1 = score;
				shown.Add(rankText.text + ":" + (rankText.color == Color.red ? "red" : rankText.color == Color.yellow ? "yellow" : "white"));
			}
			Assert.Equal(new[] { "B:red", "A:white", "S:yellow", ":white" }, shown);

			// A toggle's icon: the sprite for its state, swapped by its button.
			GameObject g = Ui.Root("Toggle");
			ButtonExpander button = Ui.Button(g, "Button");
			Image icon = Ui.Add<Image>(g, "Button/Icon");
			button.SetControlComponents();
			var toggle = g.AddComponent<ValueToggleIconControl>();
			Sprite on = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero), off = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
			Ui.Set(toggle, "_toggle", button);
			Ui.Set(toggle, "_enableicon", on);
			Ui.Set(toggle, "_disableicon", off);
			g.SetActive(true);
			PlayerLoop.RunFrames(1);
			Assert.Same(off, icon.sprite);
			Ui.Click(button);
			Assert.Same(on, icon.sprite);
			Assert.True(toggle.enable);
		}
	}
}
