/*
 * Builds UI objects by hand the way scene files hold them, and drives them with synthetic events.
 * Ui creates child paths, adds or reuses components, fills private serialized fields by reflection
 * and adds persistent listeners, so a control finds its parts when its object is activated; roots
 * are made inactive for that reason and activated last. UiTests uses these helpers to check the
 * value controls, paged lists, buttons, toggles, tabs, sliders and drag and drop. It often uses a
 * ValueTabControl's page to record the index an event delivered.
 */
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
			// Walks the path one name at a time, finding each child or creating it with a
			// RectTransform. For example, Panel/Frame/Title reuses Panel and Frame once they exist
			// and adds only Title, so two calls with one path return the same object.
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
			// An empty path means root itself. An existing component is reused, so several calls
			// on one node, such as Button followed by ButtonExpander, never add a second copy.
			GameObject g = path == "" ? root : Node(root, path);
			return g.GetComponent<T>() ?? g.AddComponent<T>();
		}

		/// <summary>A new inactive root object (activate it when its fields are set).</summary>
		public static GameObject Root(string name)
		{
			var g = new GameObject(name, typeof(RectTransform));
			// Created inactive so that components added afterwards do not Awake until their fields
			// are set and the root is activated.
			g.SetActive(false);
			return g;
		}

		static FieldInfo Field(Type t, string name)
		{
			// Each class up the hierarchy is searched with DeclaredOnly, because GetField does not
			// return a base class's private fields. The first class that declares the name wins.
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

		/// <summary>
		/// Set and Get both go through Field, so they reach private serialized fields such as _Text
		/// or m_TextTarget on the object's class or any base class. Get casts to T, which throws if
		/// the field holds another type.
		/// </summary>
		public static void Set(object target, string field, object value) { Field(target.GetType(), field).SetValue(target, value); }

		public static T Get<T>(object target, string field) { return (T)Field(target.GetType(), field).GetValue(target); }

		/// <summary>A listener the scene file sets (persistent).</summary>
		public static void Persist<T0>(UnityEvent<T0> e, UnityAction<T0> call) { UnityEventTools.AddPersistentListener(e, call); }

		/// <summary>
		/// UnityEventTools, from the editor assembly, adds persistent listeners, the kind a scene
		/// file stores, rather than the runtime listeners of AddListener.
		/// </summary>
		public static void Persist<T0, T1>(UnityEvent<T0, T1> e, UnityAction<T0, T1> call) { UnityEventTools.AddPersistentListener(e, call); }

		/// <summary>A button (Button + ButtonExpander + its label) at path, its click going to call.</summary>
		public static ButtonExpander Button(GameObject root, string path, UnityAction<ButtonEventData> call = null, int index = 0)
		{
			// Image, Button, the label and the ButtonExpander exist before SetControlComponents
			// runs, and the label and index are set after it. The index is what handlers such as
			// ValueTabControl.OnButton receive.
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
			// The value control and its text sit on the same node, and the format defaults to {0}.
			var v = Add<ValueTextControl>(root, path);
			Set(v, "m_TextTarget", Add<TextMeshProUGUI>(root, path));
			Set(v, "m_fix", fix);
			return v;
		}

		public static PointerEventData Pointer()
		{
			return new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
		}

		/// <summary>
		/// Sends pointerClick straight to the object without raycasting, so the object needs no
		/// canvas or screen position to be clicked.
		/// </summary>
		public static void Click(GameObject g) { ExecuteEvents.Execute(g, Pointer(), ExecuteEvents.pointerClickHandler); }

		public static void Click(Component c) { Click(c.gameObject); }

		/// <summary>
		/// When the game loads scene name (additive), its objects are built under a root of that name, in that scene.
		/// </summary>
		public static void OnSceneLoad(string name, Action<GameObject> build)
		{
			// handler is declared first so the lambda can remove itself. Loads of other scenes are
			// ignored, and the builder runs once, for the first load of the named scene.
			Action<Scene, LoadSceneMode> handler = null;
			handler = (scene, mode) =>
			{
				if (scene.name != name)
				{
					return;
				}
				SceneManager.sceneLoaded -= handler;
				Scene active = SceneManager.GetActiveScene();
				// New GameObjects go into the active scene, so the loaded scene is made active
				// while the root is built and the previous scene is restored after. The root is
				// activated last, so its controls start with every part and field in place.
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
			// StandaloneInputModule turns key taps into move and submit events on the selected
			// object, which the key tests rely on.
			TestEnvironment.Fresh();
			var g = new GameObject("EventSystem");
			var es = g.AddComponent<EventSystem>();
			g.AddComponent<StandaloneInputModule>();
			return es;
		}

		static T Value<T>(string fix, out TextMeshProUGUI text) where T : ValueControl
		{
			// The root is left inactive, so callers can set further fields before activating it.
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
			// With a count time of 0.5 s, Set(60, 120) counts up from 0. The text reads 0/120 at
			// once, about 30/120 after 0.25 s (20 to 40 is allowed), and 60/120 once the time has
			// passed, with the fill at 60/120 = 0.5.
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
			// SkipCount jumps to the target at once. 20 of 120 turns the back to colorBackMin, and
			// 120 of 120 turns the fill to colorMax.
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
			// min1 is set after activation and before Set, so the value is checked against it.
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
			// A min of -100 lets negative values through. The <c> tag in the format becomes a
			// colour tag: blue above 0, white at 0 and red below. Setting value1 redraws the text
			// at once.
			signed.min1 = -100;
			signed.Set(5, 100);
			Assert.Equal("<color=#0000FFFF>5</color>", text.text);
			signed.value1 = 0;
			Assert.Equal("<color=#FFFFFFFF>0</color>", text.text);
			signed.value1 = -3;
			Assert.Equal("<color=#FF0000FF>-3</color>", text.text);

			var rank = Value<ValueClassControl>("{0}", out TextMeshProUGUI rankText);
			// Class names, thresholds and colours are parallel lists by index. The expected trace
			// is: 50 shows B in red, 300 shows A in white, 700 shows S in yellow, and 2000 shows
			// no class name, in white.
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
			// The toggle starts with the off sprite. One click of its button shows the on sprite
			// and sets enable.
			Assert.Same(off, icon.sprite);
			Ui.Click(button);
			Assert.Same(on, icon.sprite);
			Assert.True(toggle.enable);
		}
	

		//------------------------------------------------------------------ lists

		/// <summary>
		/// A row template as a list scene holds it (the mission-log row: InfomationClearHandler, a button), active under an
		/// inactive holder; a row's receiver tells which data row it shows.
		/// </summary>
		static GameObject Row()
		{
			// The row is active under an inactive holder, so the template itself never runs while
			// the list makes its rows from it. Ui.Button on holder/Row adds the button parts to
			// the row itself.
			GameObject holder = Ui.Root("Templates");
			GameObject row = Ui.Node(holder, "Row");
			row.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 40);
			Ui.Button(holder, "Row");
			foreach (string s in new[] { "rank", "name", "diff", "rate", "rank2" })
			{
				Ui.Text(row, "panel/" + s);
			}
			row.AddComponent<InfomationClearHandler>().SetControlComponents();
			return row;
		}

		static List<object> Missions(int n)
		{
			// Rank letters cycle through GFEDCBAS by index: mission 1 gets F, and mission 8 would
			// get G again.
			return Enumerable.Range(0, n).Select(i => (object)new MissionInfo { name = "M" + i, rank = "GFEDCBAS".Substring(i % 8, 1) }).ToList();
		}

		static string[] Shown(IEnumerable<GameObject> rows)
		{
			// A row whose panel is inactive shows no data and is recorded as -.
			return rows.Select(r => r.transform.Find("panel").gameObject.activeSelf ? r.transform.Find("panel/name").GetComponent<TextMeshProUGUI>().text : "-").ToArray();
		}

		/// <summary>The mission-log list (SimpleListBaseExpander, 1 x 3 rows) with its slider, holding data.</summary>
		static SimpleListBaseExpander BaseList(int data)
		{
			GameObject row = Row();
			GameObject g = Ui.Root("List");
			var list = g.AddComponent<SimpleListBaseExpander>();
			Ui.Set(list, "_Prefab", row);
			// ListCounts (1, 3) gives one column of three rows, so buff holds three rows.
			Ui.Set(list, "_ListCounts", new Vector2(1, 3));
			Ui.Set(list, "_slider", Ui.Add<Slider>(g, "Slider"));
			Ui.Set(list, "_downAw", Ui.Node(g, "Down").GetComponent<RectTransform>());
			g.SetActive(true);
			// One frame lets the list start before its data is set.
			PlayerLoop.RunFrames(1);
			list.SetDatas(Missions(data), true);
			return list;
		}

		static void Wheel(Component list, float y)
		{
			// A scroll event with a negative y moves the list down a line, and a positive y moves
			// it up.
			ExecuteEvents.Execute(list.gameObject, new PointerEventData(EventSystem.current) { scrollDelta = new Vector2(0, y) }, ExecuteEvents.scrollHandler);
		}

		[Fact]
		public void AListBuildsItsRowsFromItsDataPagesAndTellsWhichRowWasChosen()
		{
			Fresh();
			SimpleListBaseExpander list = BaseList(5);
			Assert.Equal(3, list.buff.Length);
			Assert.Equal(new[] { "M0", "M1", "M2" }, Shown(list.buff));
			Assert.Equal("F", list.buff[1].transform.Find("panel/rank").GetComponent<TextMeshProUGUI>().text);

			// One notch down shows M1 to M3, and the last row's receiver then holds data index 3.
			Wheel(list, -1);
			Assert.Equal(new[] { "M1", "M2", "M3" }, Shown(list.buff));
			Assert.Equal(3, list.buff[2].GetComponent<SimpleListBaseExpanderReciever>().listIndex);
		}

		[Fact]
		public void AnEmptyListShowsNoRowsAndPagingStopsAtBothEnds()
		{
			Fresh();
			SimpleListBaseExpander list = BaseList(0);
			// With no data every row is blank, scrolling keeps viewLine at 0 and the Down arrow
			// stays hidden.
			Assert.Equal(new[] { "-", "-", "-" }, Shown(list.buff));
			Wheel(list, -1);
			Assert.Equal(0, list.viewLine);
			Assert.False(list.transform.Find("Down").gameObject.activeSelf);

			// Fewer rows of data than rows: the rest are empty. More: paging stops at the last line and at the first.
			list.SetDatas(Missions(2), true);
			Assert.Equal(new[] { "M0", "M1", "-" }, Shown(list.buff));
			list.SetDatas(Missions(5), true);
			for (int i = 0; i < 4; i++)
			{
				Wheel(list, -1);
			}
			Assert.Equal(new[] { "M2", "M3", "M4" }, Shown(list.buff));
			Assert.True(list.IsEnd);
			Assert.False(list.transform.Find("Down").gameObject.activeSelf);
			for (int i = 0; i < 4; i++)
			{
				Wheel(list, 1);
			}
			Assert.Equal(new[] { "M0", "M1", "M2" }, Shown(list.buff));
			Assert.True(list.transform.Find("Down").gameObject.activeSelf);
		}

		[Fact]
		public void TheSimpleListMovesItsSelectionWithTheKeysAndItsTransitionPages()
		{
			EventSystem events = Fresh();
			GameObject row = Row();
			GameObject g = Ui.Root("List");
			var selected = g.AddComponent<SelectedEventExpander>();
			var list = g.AddComponent<SimpleListExpander>();
			Ui.Set(list, "_selectedEventExpander", selected);
			Ui.Set(list, "_Prefab", row);
			Ui.Set(list, "_ListCounts", new Vector2(1, 3));
			Ui.Set(list, "_slider", Ui.Add<Slider>(g, "Slider"));
			// The SelectedEventExpander reports selection changes to the list through a persistent
			// listener.
			Ui.Persist(selected.OnSelectEvent, list.OnSelectReciever);
			g.SetActive(true);
			PlayerLoop.RunFrames(1);
			list.SetDatas(Missions(5), true);
			Assert.Equal(new[] { "M0", "M1", "M2" }, Shown(list.buff));

			// Each tap gets two frames for the input module to move the selection. Two taps from
			// row 0 reach row 2, so viewCount is 2 and ListData is M2.
			events.SetSelectedGameObject(list.buff[0]);
			Input.Tap(KeyCode.DownArrow);
			PlayerLoop.RunFrames(2);
			Input.Tap(KeyCode.DownArrow);
			PlayerLoop.RunFrames(2);
			Assert.Same(list.buff[2], events.currentSelectedGameObject);
			Assert.Equal(2, list.viewCount);
			Assert.Equal("M2", ((MissionInfo)list.ListData).name);

			// Down past the last row: the transition below the rows pages the list one line and hands the selection back to the list.
			Input.Tap(KeyCode.DownArrow);
			PlayerLoop.RunFrames(2);
			// The selection is expected on the list's own object g, and the rows now start at M1
			// with viewLine 1.
			Assert.Same(g, events.currentSelectedGameObject);
			Assert.Equal(new[] { "M1", "M2", "M3" }, Shown(list.buff));
			Assert.Equal(1, list.viewLine);
		}

	

		//------------------------------------------------------------------ buttons, toggles, tabs, sliders, drag and drop

		/// <summary>A tab control without buttons of its own at path: the scene hands it a button's event, it takes that button's index as its page.</summary>
		static ValueTabControl Tabs(GameObject root, string path)
		{
			// With no buttons of its own, its page changes only through OnButton or SetPage. Page
			// -1 marks that nothing has arrived yet.
			var tabs = Ui.Add<ValueTabControl>(root, path);
			Ui.Set(tabs, "_buttons", new ButtonExpander[0]);
			tabs.page = -1;
			return tabs;
		}

		[Fact]
		public void AButtonCallsItsEventsOnClickSubmitSelectAndEnterAndNotWhenDisabled()
		{
			EventSystem events = Fresh();
			GameObject g = Ui.Root("Menu");
			ValueTabControl clicked = Tabs(g, "Clicked"), selected = Tabs(g, "Selected"), entered = Tabs(g, "Entered");
			ButtonExpander b = Ui.Button(g, "Button", clicked.OnButton, 4);
			Ui.Persist(b.OnSelectEvent, selected.OnButton);
			Ui.Persist(b.OnEnterEvent, entered.OnButton);
			g.SetActive(true);
			PlayerLoop.RunFrames(1);

			// The click reaches only clicked. Selecting then sends 4 to selected, Return submits 4
			// to clicked, and pointer enter sends 4 to entered.
			Ui.Click(b);
			Assert.Equal(new[] { 4, -1, -1 }, new[] { clicked.page, selected.page, entered.page });
			clicked.page = -1;
			events.SetSelectedGameObject(b.gameObject);
			Assert.Equal(new[] { -1, 4, -1 }, new[] { clicked.page, selected.page, entered.page });
			Input.Tap(KeyCode.Return);
			PlayerLoop.RunFrames(2);
			Assert.Equal(4, clicked.page);
			ExecuteEvents.Execute(b.gameObject, Ui.Pointer(), ExecuteEvents.pointerEnterHandler);
			Assert.Equal(4, entered.page);

			clicked.page = -1;
			// Neither a non-interactable button nor one with enableClick off passes a click on, so
			// clicked stays at -1.
			b.interactable = false;
			Ui.Click(b);
			b.interactable = true;
			b.enableClick = false;
			Ui.Click(b);
			Assert.Equal(-1, clicked.page);
		}

		[Fact]
		public void TogglesTabsAndSlidersCallTheirEventsWithTheirChoice()
		{
			Fresh();
			GameObject g = Ui.Root("Panel");
			ValueTabControl chosen = Tabs(g, "Chosen"), shown = Tabs(g, "Shown");

			// Toggles in a group: the one clicked is on, the others off; the one on takes no click.
			var group = Ui.Add<ToggleGroup>(g, "Toggles");
			var toggles = new List<ToggleExpander>();
			for (int i = 0; i < 3; i++)
			{
				var t = Ui.Add<Toggle>(g, "Toggles/T" + i);
				t.group = group;
				var x = Ui.Add<ToggleExpander>(g, "Toggles/T" + i);
				x.SetControlComponents();
				x.buttonIndex = i;
				Ui.Persist(x.onClick, chosen.OnButton);
				toggles.Add(x);
			}
			// Toggle 0 starts on, so the click on toggle 2 is the change. Clicking toggle 2 again
			// while it is on sends nothing and keeps it on.
			toggles[0].isOn = true;

			// Tabs: the page clicked is checked and told.
			var tabs = g.AddComponent<ValueTabControl>();
			var tabButtons = Enumerable.Range(0, 3).Select(i => Ui.Button(g, "Tabs/Tab" + i, null, i)).ToArray();
			foreach (ButtonExpander t in tabButtons)
			{
				Ui.Node(t.gameObject, "Check");
				t.SetControlComponents();
			}
			Ui.Set(tabs, "_buttons", tabButtons);
			// _OnDrawEvent passes the drawn page to shown.SetPage, so the click on tab 1 shows in
			// both tabs.page and shown.page.
			Ui.Persist(Ui.Get<ValueTabControl.ControlEvent>(tabs, "_OnDrawEvent"), shown.SetPage);

			// A slider selector: its help shows on pointing (its value and name go to the option handler: SystemTests).
			var slider = Ui.Add<Slider>(g, "Speed/Slider");
			var expander = Ui.Add<SliderExpander>(g, "Speed/Slider");
			expander.SetControlComponents();
			var selector = Ui.Add<SliderSelector>(g, "Speed");
			var help = Ui.Add<TextMeshProUGUI>(g, "Help");
			Ui.Set(selector, "_sliderButton", expander);
			Ui.Set(selector, "_HelpText", help);
			selector.HelpMess = "Text speed";
			Ui.Persist(slider.onValueChanged, selector.OnChanged);

			g.SetActive(true);
			// Two frames let every control start before the clicks.
			PlayerLoop.RunFrames(2);
			Ui.Click(toggles[2]);
			PlayerLoop.RunFrames(1);
			Assert.Equal(2, chosen.page);
			chosen.page = -1;
			Ui.Click(toggles[2]);
			Assert.Equal(new[] { false, false, true }, toggles.Select(t => t.isOn));
			Assert.Equal(-1, chosen.page);

			Ui.Click(tabButtons[1]);
			Assert.Equal(1, tabs.page);
			Assert.Equal(1, shown.page);
			Assert.Equal(new[] { false, true, false }, tabButtons.Select(t => t.CheckTarget.activeSelf));

			slider.value = 0.75f;
			// Pointing at the selector puts its HelpMess into the help text.
			ExecuteEvents.Execute(selector.gameObject, Ui.Pointer(), ExecuteEvents.pointerEnterHandler);
			Assert.Equal("Text speed", help.text);
		}

		[Fact]
		public void DragAndDropMovesAnItemToItsReceiverOnlyWhenItTakesThatKind()
		{
			Fresh();
			GameObject canvas = Ui.Root("Canvas");
			canvas.AddComponent<Canvas>();
			canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1280, 720);
			GameObject item = Ui.Node(canvas, "Slot/Item");
			item.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
			item.GetComponent<RectTransform>().anchoredPosition = new Vector2(10, 20);
			var data = item.AddComponent<ExpanderData>();
			data.Set("sword");
			// The drag moves item, its _DrugTarget, onto the canvas while dragging. The
			// ExpanderData holds the value that is carried.
			var drag = item.AddComponent<DrugExpander>();
			drag.id = "item";
			Ui.Set(drag, "_DrugTarget", item);
			Ui.Set(drag, "_DrugingTarget", canvas.GetComponent<Canvas>());
			Ui.Set(drag, "_expanderData", data);
			// each box hands a drop to a tab control (a drop event carries no button: index -1)
			DropReciever Box(string name, string id)
			{
				// A drop event carries no button, so a box that takes the drop passes index -1 and
				// its tabs page moves from 1 to -1. A box that refuses the drop leaves the page at
				// 1.
				var box = Ui.Add<DropReciever>(canvas, name);
				box.id = id;
				ValueTabControl tabs = Tabs(canvas, name + "/Tabs");
				tabs.page = 1;
				Ui.Persist(Ui.Get<ExpanderButtonEvent>(box, "m_OnDrop"), tabs.OnButton);
				return box;
			}
			DropReciever bag = Box("Bag", "item"), party = Box("Party", "unit");
			canvas.SetActive(true);
			PlayerLoop.RunFrames(1);

			// Party takes the unit kind and refuses the item, while bag takes the item kind. Both
			// drags behave the same way: the item is on the canvas while dragging and back in Slot
			// at (10, 20) after the drag ends.
			foreach (DropReciever target in new[] { party, bag })
			{
				PointerEventData p = Ui.Pointer();
				p.pointerDrag = item;
				p.pressPosition = p.position = new Vector2(item.transform.position.x, item.transform.position.y);
				ExecuteEvents.Execute(item, p, ExecuteEvents.beginDragHandler);
				float x = item.transform.position.x;
				p.position += new Vector2(300, 200);
				ExecuteEvents.Execute(item, p, ExecuteEvents.dragHandler);
				Assert.Same(canvas.transform, item.transform.parent);
				Assert.True(item.transform.position.x > x);
				ExecuteEvents.Execute(target.gameObject, p, ExecuteEvents.dropHandler);
				ExecuteEvents.Execute(item, p, ExecuteEvents.endDragHandler);
				Assert.Equal("Slot", item.transform.parent.name);
				Assert.Equal(new Vector2(10, 20), item.GetComponent<RectTransform>().anchoredPosition);
			}
			// Only bag's page changed to -1, so only the receiver whose id matches the drag's id
			// received the drop.
			Assert.Equal(new[] { -1, 1 }, new[] { bag, party }.Select(b => b.transform.Find("Tabs").GetComponent<ValueTabControl>().page));
		}

	}
}
