/*
 * Builds scene objects in code and drives the title, handover, extra and jump scenes through a
 * simulated player loop. SceneObjects creates inactive GameObjects and uses reflection to fill
 * their [SetComponent], serialized UI and [SetAsset] fields, creating the named children on
 * demand. SceneRun starts a new game at a node, builds the CoreSystem object with its FrontCanvas,
 * Dialog and InformationCutin, and then activates the test's objects. It collects logged errors
 * until it is disposed. Each test opens its control through SceneRun.Open, which runs frames until
 * that control is the shown modal, and then calls control methods and checks node guids, the modal
 * stack and saved data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CoreSystem;
using CoreSystem.RootManager;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

namespace GameTests
{
	/// <summary>
	/// A scene's objects as the scene file would hold them: the object, its [SetComponent] children, the fields set.
	/// </summary>
	static partial class SceneObjects
	{
		/// <summary>
		/// Walks from the runtime type up through each base type with DeclaredOnly, so private
		/// fields declared on a base class are found too. The first class that declares the name
		/// wins, so a derived field hides a base field of the same name. If no class in the chain
		/// declares it, a MissingFieldException naming the runtime type is thrown.
		/// </summary>
		public static void Set(object target, string field, object value)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, value); return; }
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		/// <summary>
		/// Uses the same lookup as Set and returns the value boxed, so callers cast it themselves,
		/// as in (int)Get(mb, "_max").
		/// </summary>
		public static object Get(object target, string field)
		{
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
				if (f != null) { return f.GetValue(target); }
			}
			throw new MissingFieldException(target.GetType().Name, field);
		}

		/// <summary>An inactive object holding the components, with the children their [SetComponent] paths name.</summary>
		public static GameObject Build(string name, Transform parent, params Type[] components)
		{
			// A RectTransform root matches the children Path creates, so the whole tree is
			// UI-style.
			var go = new GameObject(name, typeof(RectTransform));
			// The object is deactivated before any component is added, so nothing wakes until Wire
			// has filled the fields and the caller activates it.
			go.SetActive(false);
			if (parent != null) { go.transform.SetParent(parent, false); }
			foreach (Type t in components) { go.AddComponent(t); }
			Wire(go);
			return go;
		}

		/// <summary>Sets the empty [SetComponent] fields of every component under the object (making the named children),
		/// then lets the expanders take their parts (SetControlComponents).</summary>
		public static void Wire(GameObject go)
		{
			// Up to 8 passes run because each pass can add new behaviours (buttons, value blocks,
			// [SetComponent] targets) whose own fields need filling. The loop stops early after a
			// pass that adds nothing.
			for (int pass = 0; pass < 8; pass++)
			{
				bool added = false;
				foreach (CoreSystem.Expander.ButtonExpander b in go.GetComponentsInChildren<CoreSystem.Expander.ButtonExpander>(true))
				{
					// a button as the UI makes it: its label, icon and check mark
					if (b.transform.Find("Text") != null) { continue; }
					Set(b, "m_MLabelTarget", Path(b.transform, "Text").gameObject.AddComponent<TMPro.TextMeshProUGUI>());
					Set(b, "m_IconTarget", Path(b.transform, "Icon").gameObject.AddComponent<UnityEngine.UI.Image>());
					Set(b, "m_CheckTarget", Path(b.transform, "Check").gameObject);
				}
				foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
				{
					// the UI controls' own parts (texts, images, sliders, buttons); the sort and count controls are buttons; a pages
					// control has a page; a value list has its values
					if (mb.GetType().Namespace != "CoreSystem.Expander" || mb is CoreSystem.Expander.ButtonExpander) { continue; }
					// A _max of 0 becomes 1, so a pages control has at least one page.
					if (mb is CoreSystem.Expander.ValuePagesControl && (int)Get(mb, "_max") == 0) { Set(mb, "_max", 1); }
					if (mb is CoreSystem.Expander.ValueListControl values && values.Count == 0)
					{
						// An empty value list gets six ValueControl children, named block0 to
						// block5.
						Set(values, "_block", Enumerable.Range(0, 6).Select(i => Path(values.transform, "block" + i).gameObject.AddComponent<CoreSystem.Expander.ValueControl>()).ToArray());
						added = true;
					}
					// A sort-up or count-up control without a ButtonExpander on its own object
					// gets one.
					if ((mb is CoreSystem.Expander.ValueSortUpControl || mb is CoreSystem.Expander.ValueCountUpControl) && mb.GetComponent<CoreSystem.Expander.ButtonExpander>() == null)
					{
						mb.gameObject.AddComponent<CoreSystem.Expander.ButtonExpander>();
						added = true;
					}
					// Each class from the runtime type up to MonoBehaviour is scanned for its
					// declared fields.
					for (Type type = mb.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
					{
						foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							// Only public or [SerializeField] fields are filled, and only when
							// they don't hold a live Unity object. The Unity bool conversion
							// treats a destroyed object as empty.
							if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(mb) as UnityEngine.Object) { continue; }
							Type ft = f.FieldType;
							if (ft == typeof(TMPro.TextMeshProUGUI) || ft == typeof(UnityEngine.UI.Image) || ft == typeof(UnityEngine.UI.Slider) || ft == typeof(CoreSystem.Expander.ButtonExpander))
							{
								// The child is named after the field with its leading underscores
								// removed, so _gold becomes child "gold" carrying a new component
								// of the field's type.
								f.SetValue(mb, Path(mb.transform, f.Name.TrimStart('_')).gameObject.AddComponent(ft));
								added = true;
							}
							else if (ft == typeof(GameObject)) { f.SetValue(mb, Path(mb.transform, f.Name.TrimStart('_')).gameObject); }
						}
					}
				}
				// Fill runs on every behaviour, and |= keeps a true from any earlier step of this
				// pass.
				foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) { added |= Fill(mb); }
				if (!added) { break; }
			}
			foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
			{
				// After wiring, each non-CoreMonoBehaviour that has a public parameterless
				// SetControlComponents has it invoked; types without one are skipped through ?.
				if (!(mb is CoreMonoBehaviour)) { mb.GetType().GetMethod("SetControlComponents", Type.EmptyTypes)?.Invoke(mb, null); }
			}
		}

		/// <summary>The blocks of a list (children of its "List", given to its ValueGameObjectListControl), awake.</summary>
		public static GameObject[] Blocks(Transform list, int count, params Type[] components)
		{
			// The list must already hold a "List" child carrying a ValueGameObjectListControl.
			// Each block is built under it and activated, and then the whole array replaces the
			// control's _block.
			var blocks = new GameObject[count];
			for (int i = 0; i < count; i++)
			{
				blocks[i] = Build("Block" + i, list.Find("List"), components);
				blocks[i].SetActive(true);
			}
			Set(list.Find("List").GetComponent<CoreSystem.Expander.ValueGameObjectListControl>(), "_block", blocks);
			return blocks;
		}

		/// <summary>An information panel (InfoHandlerBase) shows on its "panel".</summary>
		public static T Info<T>(Transform t) where T : InfoHandlerBase
		{
			// T must already be on t, because Set on a null target throws.
			T info = t.GetComponent<T>();
			// The "panel" child is created if it is absent.
			Set(info, "_info", Path(t, "panel").gameObject);
			Set(info, "_OnShow", true);
			return info;
		}

		/// <summary>An image table asset ([SetAsset]) as the project holds it: 16 entries each (no art: the images are none).</summary>
		public static ScriptableObject Asset(Type type)
		{
			ScriptableObject so = ScriptableObject.CreateInstance(type);
			// Every array field the type reports is replaced with a 16-entry array.
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!f.FieldType.IsArray) { continue; }
				Array a = Array.CreateInstance(f.FieldType.GetElementType(), 16);
				// String entries are set to string.Empty instead of null; other element types keep
				// their defaults, which is null for references.
				if (f.FieldType.GetElementType() == typeof(string)) { for (int i = 0; i < 16; i++) { a.SetValue(string.Empty, i); } }
				f.SetValue(so, a);
			}
			return so;
		}

		/// <summary>
		/// Fills the [SetAsset] and [SetComponent] fields of one behaviour and returns whether it
		/// added any component, which drives Wire's next pass.
		/// </summary>
		static bool Fill(MonoBehaviour c)
		{
			bool added = false;
			for (Type type = c.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// A null ScriptableObject field marked [SetAsset] gets a fresh stub table from
					// Asset.
					if (f.GetCustomAttribute<SetAssetAttribute>() != null && typeof(ScriptableObject).IsAssignableFrom(f.FieldType) && f.GetValue(c) == null)
					{
						f.SetValue(c, Asset(f.FieldType));
					}
					var attr = f.GetCustomAttribute<SetComponentAttribute>();
					if (attr == null) { continue; }
					bool array = f.FieldType.IsArray;
					Type ft = array ? f.FieldType.GetElementType() : f.FieldType;
					// Array fields take attr.count entries; single fields take one.
					int count = array ? attr.count : 1;
					Array values = array ? f.GetValue(c) as Array : null;
					// A missing or short array is replaced by a new empty one of the full count,
					// so earlier entries are dropped and refilled below.
					if (array && (values == null || values.Length < count)) { values = Array.CreateInstance(ft, count); f.SetValue(c, values); }
					for (int i = 0; i < count; i++)
					{
						object current = array ? values.GetValue(i) : f.GetValue(c);
						// A slot that already holds a live Unity object is kept.
						if (current is UnityEngine.Object o && o) { continue; }
						// The path is formatted with the index, so a path such as "Block{0}" gives
						// "Block2" for i = 2. The child is created even when no value gets
						// assigned below.
						Transform t = Path(c.transform, string.Format(attr.path, i));
						object value = null;
						if (ft == typeof(GameObject)) { value = t.gameObject; }
						else if (typeof(Component).IsAssignableFrom(ft) || ft.IsInterface)
						{
							value = t.GetComponent(ft);
							// An existing component of the type is reused. A concrete class that
							// is missing is added and sets added. Abstract and interface types
							// that find nothing stay unset.
							if (value == null && !ft.IsAbstract && !ft.IsInterface) { value = t.gameObject.AddComponent(ft); added = true; }
						}
						// Field types that are neither GameObject nor a component or interface are
						// skipped.
						if (value == null) { continue; }
						if (array) { values.SetValue(value, i); } else { f.SetValue(c, value); }
					}
				}
			}
			return added;
		}

		static Transform Path(Transform root, string path)
		{
			// An empty path, "this" or "." mean the root itself.
			if (string.IsNullOrEmpty(path) || path == "this" || path == ".") { return root; }
			if (path.StartsWith("./")) { path = path.Substring(2); }
			Transform t = root;
			// Each segment is found, or created as a RectTransform child, so
			// "Setting/takeOver/over1" yields three nested objects that later calls reuse.
			foreach (string part in path.Split('/'))
			{
				Transform next = t.Find(part);
				if (next == null) { next = new GameObject(part, typeof(RectTransform)).transform; next.SetParent(t, false); }
				t = next;
			}
			return t;
		}
	}

	/// <summary>
	/// The scene's "CoreSystem" (GameStarter, CoreModalControl, its FrontCanvas) in the node's scene, and the errors logged.
	/// </summary>
	sealed class SceneRun : IDisposable
	{
		/// <summary>
		/// Holds only Error and Exception messages logged while the handler is subscribed, between
		/// the end of the constructor and Dispose.
		/// </summary>
		public readonly List<string> Errors = new List<string>();
		/// <summary>
		/// Modal is set by Start and stays null until then.
		/// </summary>
		public CoreModalControl Modal;

		/// <summary>A new game's data, at the node (the title when none is named), its scene loaded.</summary>
		public SceneRun(string node = null)
		{
			// NewGame resets the game's data, and a null node goes to the title.
			TestEnvironment.NewGame();
			if (node == null) { RootManager.GoToTitle(); } else { RootManager.GoToNode(node, "rootnode"); }
			// Five frames let the node's scene load.
			PlayerLoop.RunFrames(5);
			// The handler is subscribed after the start-up frames, so logs from the load are not
			// collected.
			Application.logMessageReceived += Log;
		}

		void Log(string message, string stack, LogType type)
		{
			if (type == LogType.Exception || type == LogType.Error) { Errors.Add(message); }
		}

		/// <summary>
		/// The scene's objects awake in the same frame as its "CoreSystem" (GameStarter, CoreModalControl, the FrontCanvas
		/// and the Dialog it holds), as when the scene loads. GameStarter starts first (its execution order) and
		/// CoreModalControl holds back the controls that wait for it (IModalStartDelay), as its Awake does.
		/// </summary>
		public CoreModalControl Start(params GameObject[] sceneObjects)
		{
			// The core object is created first, and its three children are built inactive and then
			// activated under it.
			Modal = StartScene.CreateSceneCoreSystem();
			SceneObjects.Build("FrontCanvas", Modal.transform, typeof(FrontView)).SetActive(true);
			SceneObjects.Build("Dialog", Modal.transform, typeof(CanvasGroup), typeof(DialogControl)).SetActive(true);
			SceneObjects.Build("InformationCutin", Modal.transform, typeof(InformationCutinControl)).SetActive(true);
			// The test's objects are activated only after the core system is in place.
			foreach (GameObject go in sceneObjects) { go.SetActive(true); }
			Modal.EnabledDelayList(false);
			return Modal;
		}

		/// <summary>Starts the scene and runs until the control is the open modal.</summary>
		public T Open<T>(GameObject go, params GameObject[] others) where T : ControlBase
		{
			// go is placed first in the array, ahead of the others.
			Start(others.Prepend(go).ToArray());
			T control = go.GetComponent<T>();
			// Waits up to the default 900 frames until the modal is standing by with go active and
			// the control shown. On failure the message lists the collected errors.
			Assert.True(RunUntil(() => Modal.IsStandby && Modal.avtiveGameObject == go && control.IsShow), string.Join("\n", Errors));
			return control;
		}

		/// <summary>
		/// Looks up the Dialog child that Start created, so it is valid only after Start.
		/// </summary>
		public DialogControl Dialog { get { return Modal.transform.Find("Dialog").GetComponent<DialogControl>(); } }

		public bool RunUntil(Func<bool> done, int frames = 900) { return PlayerLoop.RunUntil(done, frames); }

		/// <summary>
		/// Unsubscribes the error handler added by the constructor.
		/// </summary>
		public void Dispose() { Application.logMessageReceived -= Log; }
	}

	public class TitleTests
	{
		static GameObject TitleObjects()
		{
			// The title's view and control are wired by Build, and the _Char array is set empty.
			GameObject title = SceneObjects.Build("Title", null, typeof(TitleScene.TitleView), typeof(TitleScene.TitleControl));
			SceneObjects.Set(title.GetComponent<TitleScene.TitleView>(), "_Char", new UnityEngine.UI.Image[0]);
			// Find returns null and this line throws if Build did not create the panel chain.
			title.transform.Find("TitleCanvas/Title_Panel/Panel").gameObject.AddComponent<CanvasGroup>();
			return title;
		}

		/// <summary>The screen a scene loaded additively holds, built as the system tests build it.</summary>
		static readonly Dictionary<string, Action<GameObject>> Screens = new Dictionary<string, Action<GameObject>>
		{
			{ "SaveloadScene", SystemScenes.SaveloadScene },
			{ "OptionScene", SystemScenes.OptionScene },
		};

		/// <summary>
		/// Each row gives the title method to invoke, the node guid it must reach and the scene
		/// that must end up loaded.
		/// </summary>
		[Theory]
		[InlineData("OnStart", "start", "AdvViews")]
		[InlineData("OnSceneRecollection", "special", "ExtraScene")]
		[InlineData("OnLoadShow", "title", "SaveloadScene")]
		[InlineData("OnOptionShow", "title", "OptionScene")]
		public void TitleButtonsLeadToTheirNodeOrScreen(string button, string node, string scene)
		{
			GameObject screen = null;
			// For the save/load and option scenes, a load callback captures the scene's root and
			// builds its screen. It is registered before the run starts, so it is in place when
			// the scene loads.
			if (Screens.ContainsKey(scene))
			{
				Ui.OnSceneLoad(scene, root => { screen = root; Screens[scene](root); });
			}
			using (var run = new SceneRun())
			{
				// These static flags are reset so state left by other tests does not change the
				// outcome.
				SaveLoadControl.isLoad = false;
				OptionControl.isLoad = false;
				GameDataSaveSet.Instance.advDataControlUser.RecollectionMode = false;
				TitleScene.TitleControl title = run.Open<TitleScene.TitleControl>(TitleObjects());
				run.Modal.gameObject.AddComponent<SaveLoadMode>();
				// The handler is invoked by name with a single null argument.
				typeof(TitleScene.TitleControl).GetMethod(button).Invoke(title, new object[] { null });
				// The wait result is not asserted here; the checks below report what went wrong.
				run.RunUntil(() => SceneManager.GetSceneByName(scene).isLoaded && run.Modal.IsStandby && (screen == null || run.Modal.avtiveGameObject == screen), 900);

				Assert.Empty(run.Errors);
				Assert.Equal(node, GameDataSaveSet.Instance.rootManagerSaveSet.currentNode.guid);
				Assert.True(SceneManager.GetSceneByName(scene).isLoaded);
				// Only the recollection button leaves RecollectionMode on.
				Assert.Equal(button == "OnSceneRecollection", GameDataSaveSet.Instance.advDataControlUser.RecollectionMode);
				if (Screens.ContainsKey(scene))
				{
					Assert.Equal(screen, run.Modal.avtiveGameObject);
					// The modal stack lists the top first, so the screen sits above the title.
					Assert.Equal(new[] { screen, title.gameObject }, run.Modal.modalStack);
				}
				if (scene == "SaveloadScene")
				{
					// Opened from the title's load button, the save screen is in Load mode.
					Assert.Equal(SaveLoadControl.ModeType.Load, SceneObjects.Get(screen.GetComponent<SaveLoadControl>(), "_mode"));
				}
			}
		}

		[Fact]
		public void TheTitleStartsANewGameFromTheStartDataAndASaveLoadedThereKeepsItsOwn()
		{
			// the player's data: progress, the units' joins and levels, the items held, the resources
			Func<string> data = () =>
			{
				UserDataSet u = UserDataSet.Save;
				return string.Join(" / ", u.gameData.progress, string.Join(",", u.unitData.player.Select(x => x.id + ":" + x.release + ":" + x.LEVEL)),
					string.Join(",", u.itemData.Select(i => i.id + ":" + i.number)), string.Join(",", u.gameData.resource));
			};
			using (var run = new SceneRun())
			{
				string start = data();
				// a play: progress, a join, an item, gold; saved in slot 7
				UserDataSet.Save.gameData.progress = 11;
				UserDataSet.Save.unitData.GetPlayerDic("c1002").release = 1;
				FunctionDataSet.Instance.unitDataF.SetLevelPlayer("c1000", 5);
				FunctionDataSet.Instance.itemDataF.AddNumber("i6000", 5);
				UserDataSet.Save.gameData.resource[0] = 777;
				// The altered data is saved to slot 7 and registered there before its snapshot is
				// taken.
				GameDatas.Instance.SaveUserDatas(7, (Texture2D)null);
				GameDatas.Instance.saveloadUserCheckAdd(7);
				string played = data();

				// back at the title: its start begins from the start data
				TitleScene.TitleControl title = run.Open<TitleScene.TitleControl>(TitleObjects());
				title.OnStart(null);
				Assert.True(run.RunUntil(() => GameDataSaveSet.Instance.rootManagerSaveSet.currentNode.guid == "start"));
				// Starting from the title must restore the snapshot taken before the changes.
				Assert.Equal(start, data());

				// at the title again, the save loaded there has its own data
				RootManager.GoToTitle();
				// Five frames let the title scene load before it is opened again.
				PlayerLoop.RunFrames(5);
				run.Open<TitleScene.TitleControl>(TitleObjects());
				try
				{
					GameDatas.Instance.LoadProcess(7);
					PlayerLoop.RunFrames(5);
				}
				finally
				{
					// isLoaded is reset even if the load throws, so the static flag does not leak
					// into other tests.
					GameDatas.isLoaded = false;
				}
				// Loading slot 7 brings back exactly the data saved there.
				Assert.Equal(played, data());
				Assert.Empty(run.Errors);
			}
		}
	}

	public class HandoverTests
	{
		[Fact]
		public void HandoverStartsTheNextGameWithTheClearedGameCarriedOver()
		{
			using (var run = new SceneRun())
			{
				// A clear count of 1 makes the take-over option appear, which the next checks rely
				// on.
				UserDataSet.Save.gameData.clear = 1;
				GameObject hand = SceneObjects.Build("Handover", null, typeof(TitleScene.TitleView), typeof(TitleScene.HandoverControl));
				GameObject setting = SceneObjects.Build("SettingCanvas", null, typeof(GameSettingControl));
				run.Start(hand, setting);
				// The setting screen opens above the handover, as the stack order below shows.
				Assert.True(run.RunUntil(() => run.Modal.IsStandby && run.Modal.avtiveGameObject == setting));
				Assert.Equal(new[] { setting, hand }, run.Modal.modalStack);

				// a cleared game offers the take-over; take it and start
				var control = setting.GetComponent<GameSettingControl>();
				Assert.True(setting.transform.Find("Setting/takeOver/over1").gameObject.activeSelf);
				// Button index 1 picks the take-over option, and the start then asks for
				// confirmation through the dialog.
				control.OnTakeOver(new CoreSystem.Expander.ButtonEventData { buttonIndex = 1 });
				control.OnInitStart(null);
				Assert.True(run.RunUntil(() => run.Modal.IsStandby && run.Modal.avtiveGameObject == run.Dialog.gameObject));
				// Applying the dialog confirms, and the new game reaches the start node.
				run.Dialog.OnApply(null);

				Assert.True(run.RunUntil(() => GameDataSaveSet.Instance.rootManagerSaveSet.currentNode.guid == "start"), string.Join("\n", run.Errors));
				Assert.Empty(run.Errors);
				// Taking over counts one transfer, and the clear count is kept.
				Assert.Equal(1, UserDataSet.Save.gameData.transfers);
				Assert.Equal(1, UserDataSet.Save.gameData.clear);
			}
		}
	}

	public class ExtraTests
	{
		/// <summary>The extra scene: its control, the mode buttons and the CG, BGM, scenario and recollection pages.</summary>
		static GameObject ExtraObjects()
		{
			// Each page is built as a child of the canvas, the button handler is linked to every
			// page handler, and the pages are activated once the links are set.
			GameObject extra = SceneObjects.Build("ExtraCanvas", null, typeof(ExtraScene.ExtraControl));
			Transform t = extra.transform;
			GameObject menu = SceneObjects.Build("menu", t, typeof(ExtraScene.ExtraButtonHandler));
			GameObject cg = SceneObjects.Build("cg", t, typeof(ExtraScene.ExtraEventHandler), typeof(ExtraScene.ExtraCgHandler));
			GameObject bgm = SceneObjects.Build("bgm", t, typeof(ExtraScene.ExtraBgmHandler));
			GameObject all = SceneObjects.Build("all", t, typeof(ExtraScene.ExtraEventHandler), typeof(ExtraScene.ExtraAllHandler));
			GameObject h = SceneObjects.Build("h", t, typeof(ExtraScene.ExtraEventHandler), typeof(ExtraScene.ExtraHHandler));
			var buttons = menu.GetComponent<ExtraScene.ExtraButtonHandler>();
			SceneObjects.Set(buttons, "_extraCg", cg.GetComponent<ExtraScene.ExtraCgHandler>());
			SceneObjects.Set(buttons, "_extraBgm", bgm.GetComponent<ExtraScene.ExtraBgmHandler>());
			SceneObjects.Set(buttons, "_extraAll", all.GetComponent<ExtraScene.ExtraAllHandler>());
			SceneObjects.Set(buttons, "_extraH", h.GetComponent<ExtraScene.ExtraHHandler>());
			SceneObjects.Set(extra.GetComponent<ExtraScene.ExtraControl>(), "_ExtraButton", buttons);
			foreach (GameObject page in new[] { menu, cg, bgm, all, h }) { page.SetActive(true); }
			return extra;
		}

		/// <summary>
		/// Reads a field through SceneObjects.Get and casts it, throwing InvalidCastException if
		/// the type differs.
		/// </summary>
		static T Field<T>(object o, string name) { return (T)SceneObjects.Get(o, name); }

		[Fact]
		public void ExtraListsTheUnlockedCgsBgmsAndScenesAndKeepsTheLockedShut()
		{
			using (var run = new SceneRun("Special"))
			{
				// The cached extra data, the scene's statics and the debug switches are cleared,
				// so unlocks depend only on the logs set below.
				ExtraSceneDatas.Instance = null;
				ExtraScene.ExtraControl.ResetScene();
				Array.Clear(GameDatas.debugSwitch, 0, GameDatas.debugSwitch.Length);
				var log = SystemDataSet.Save.advDataControl;
				// The logs are emptied and then given one picture, one track and one scenario.
				log.imageLog.Clear(); log.bgmLog.Clear(); log.scenarioLog.Clear();
				log.SetImageLog("ev01_a");
				log.SetBgmLog("td15_bgm01");
				log.SetSceneLog("adv_sample");

				GameObject extra = ExtraObjects();
				run.Open<ExtraScene.ExtraControl>(extra);
				Assert.Empty(run.Errors);

				// CG page: ev01 seen (1 of 2 pictures), ev02 locked, the title picture always open
				var items = Field<ExtraScene.ExtraCgButtonHandler[]>(extra.transform.Find("cg").GetComponent<ExtraScene.ExtraEventHandler>(), "_items");
				// The expander data of the first three CG items is read as ButtonDatas to get
				// their view flag and count of pictures seen.
				var cgs = items.Take(3).Select(i => Field<CoreSystem.Expander.ExpanderData>(i, "_expanderData").Get<ExtraScene.ButtonDatas>()).ToArray();
				Assert.Equal(new[] { true, false, true }, cgs.Select(d => d.view));
				Assert.Equal(new[] { 1, 0, 0 }, cgs.Select(d => d.now));
				Assert.Equal(new[] { true, false, true }, items.Take(3).Select(i => Field<CoreSystem.Expander.ButtonExpander>(i, "_buttons").interactable));
				// The fourth item is shut as well.
				Assert.False(items[3].GetComponent<CoreSystem.Expander.ButtonExpander>().interactable);

				// scenario page: the prologue played, the town scene not
				var menu = extra.transform.Find("menu").GetComponent<ExtraScene.ExtraButtonHandler>();
				// Switching to the ALL page shows its panel and hides the CG panel.
				menu.SetPages(new CoreSystem.Expander.ButtonEventData { buttonIndex = (int)ExtraScene.ExtraMode.ALL });
				var scenes = Field<ExtraScene.ExtraCgButtonHandler[]>(extra.transform.Find("all").GetComponent<ExtraScene.ExtraEventHandler>(), "_items");
				Assert.True(extra.transform.Find("all/panel").gameObject.activeSelf);
				Assert.False(extra.transform.Find("cg/panel").gameObject.activeSelf);
				Assert.Equal(new[] { true, false }, scenes.Take(2).Select(i => Field<CoreSystem.Expander.ButtonExpander>(i, "_buttons").interactable));

				// BGM page: the first track heard and named, the second shut
				menu.SetPages(new CoreSystem.Expander.ButtonEventData { buttonIndex = (int)ExtraScene.ExtraMode.BGM });
				var bgm = extra.transform.Find("bgm").GetComponent<ExtraScene.ExtraBgmHandler>();
				var tracks = Field<CoreSystem.Expander.ButtonExpander[]>(bgm, "_Tracks");
				Assert.Equal(new[] { true, false }, tracks.Take(2).Select(b => b.interactable));
				// The third track button is hidden altogether.
				Assert.False(tracks[2].gameObject.activeSelf);
				Assert.Equal("はじまり", Field<TMPro.TextMeshProUGUI>(bgm, "_TrackText").text);
				// Viewing the locked track clears the track name.
				bgm.ViewTrack(new CoreSystem.Expander.ButtonEventData { buttonIndex = 1 });
				Assert.Equal(string.Empty, Field<TMPro.TextMeshProUGUI>(bgm, "_TrackText").text);

				// a shut scenario does not play; a played one goes to its node again
				var control = extra.GetComponent<ExtraScene.ExtraControl>();
				// A click event carries the expander data of the scenario item at index i, as the
				// item's button would send it.
				Func<int, CoreSystem.Expander.ButtonEventData> click = i => new CoreSystem.Expander.ButtonEventData { expanderData = new[] { Field<CoreSystem.Expander.ExpanderData>(scenes[i], "_expanderData") } };
				control.OnPlayShow(click(1));
				// Thirty frames pass, and the node must still be "special".
				PlayerLoop.RunFrames(30);
				Assert.Equal("special", GameDataSaveSet.Instance.rootManagerSaveSet.currentNode.guid);
				control.OnPlayShow(click(0));
				Assert.True(run.RunUntil(() => GameDataSaveSet.Instance.rootManagerSaveSet.currentNode.guid == "start"));
				Assert.Empty(run.Errors);
			}
		}

		[Fact]
		public void AHeardBgmTrackClickedPlaysItsMusicAndTheStopButtonStopsIt()
		{
			// Only the first track is logged as heard, so it is the one that can play.
			using (var run = new SceneRun("Special"))
			{
				ExtraSceneDatas.Instance = null;
				ExtraScene.ExtraControl.ResetScene();
				SystemDataSet.Save.advDataControl.SetBgmLog("td15_bgm01");
				GameObject extra = ExtraObjects();
				run.Open<ExtraScene.ExtraControl>(extra);
				var menu = extra.transform.Find("menu").GetComponent<ExtraScene.ExtraButtonHandler>();
				menu.SetPages(new CoreSystem.Expander.ButtonEventData { buttonIndex = (int)ExtraScene.ExtraMode.BGM });

				// the track buttons and the stop button call the page as the scene file wires them
				var bgm = extra.transform.Find("bgm").GetComponent<ExtraScene.ExtraBgmHandler>();
				var tracks = Field<CoreSystem.Expander.ButtonExpander[]>(bgm, "_Tracks");
				Ui.Persist(tracks[0].onClick, bgm.SelectTrack);
				Ui.Persist(Field<CoreSystem.Expander.ButtonExpander>(bgm, "_StopButton").onClick, bgm.BgmStop);
				Ui.Click(tracks[0]);
				var sound = CoreSystem.SoundManager.SoundManager5.Instance;
				// Waits until the BGM source plays, with the collected errors as the failure
				// message.
				Assert.True(run.RunUntil(() => sound.bgm.Source.isPlaying), string.Join("\n", run.Errors));
				Assert.Equal("td15_bgm01", sound.bgm.Source.clip.name);
				Assert.Equal("はじまり", Field<TMPro.TextMeshProUGUI>(bgm, "_PlayTrackText").text);

				Ui.Click(Field<CoreSystem.Expander.ButtonExpander>(bgm, "_StopButton"));
				// The stop button must end playback and clear the playing track's name.
				Assert.True(run.RunUntil(() => !sound.bgm.Source.isPlaying));
				Assert.Equal(string.Empty, Field<TMPro.TextMeshProUGUI>(bgm, "_PlayTrackText").text);
				Assert.Empty(run.Errors);
			}
		}
	}

	public class JumpTests
	{
		/// <summary>
		/// Each row gives the route block to click, the node it must reach and the mission it must
		/// set; an empty mission means none.
		/// </summary>
		[Theory]
		[InlineData("Block1", "town", "")]
		[InlineData("Block2", "town", "M0001")]
		public void TheJumpSceneListsItsRoutesAndAButtonGoesToItsNodeWithItsMission(string block, string node, string mission)
		{
			using (var run = new SceneRun())
			{
				// The mission is cleared first, so a route without one leaves it empty.
				UserDataSet.Save.gameData.mission = string.Empty;
				GameObject jump = SceneObjects.Build("JumpCanvas", null, typeof(DammyJumpControl));
				GameObject panel = SceneObjects.Build("panel", jump.transform, typeof(DammyJumpHandler));
				// Each route object in the handler's buttons array gets a Button and a "Text"
				// label child before the scene starts.
				foreach (GameObject b in (GameObject[])SceneObjects.Get(panel.GetComponent<DammyJumpHandler>(), "buttons"))
				{
					// each route button with its label
					b.AddComponent<UnityEngine.UI.Button>();
					SceneObjects.Build("Text", b.transform, typeof(UnityEngine.UI.Text)).SetActive(true);
				}
				SceneObjects.Set(jump.GetComponent<DammyJumpControl>(), "_DammyJumpHandler", panel.GetComponent<DammyJumpHandler>());
				run.Open<DammyJumpControl>(jump);

				var buttons = (GameObject[])SceneObjects.Get(panel.GetComponent<DammyJumpHandler>(), "buttons");
				// Exactly the first three route blocks are shown.
				Assert.Equal(new[] { "Block0", "Block1", "Block2" }, buttons.Where(b => b.activeSelf).Select(b => b.name));
				Assert.Equal("町", buttons[1].transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);

				// The button's onClick is invoked directly, with no pointer event.
				buttons.Single(b => b.name == block).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
				Assert.True(run.RunUntil(() => GameDataSaveSet.Instance.rootManagerSaveSet.currentNode.guid == node), string.Join("\n", run.Errors));
				Assert.Equal(mission, UserDataSet.Save.gameData.mission);
				Assert.Empty(run.Errors);
			}
		}
	}
}
