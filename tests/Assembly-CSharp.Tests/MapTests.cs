using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CoreSystem;
using CoreSystem.RootManager;
using DataSet;
using MapScene;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// (Map scenes) each component with the children its [SetComponent] paths name (and their own).
	/// </summary>
	static partial class SceneObjects
	{
		/// <summary>
		/// Casts whatever the untyped Get returns; a field holding another type throws
		/// InvalidCastException here, not at the assertion.
		/// </summary>
		public static T Get<T>(object target, string field) { return (T)Get(target, field); }

		/// <summary>
		/// Walks a '/'-separated path from the parent and creates each missing part, so
		/// "Panel/Frame/yesButton" on an empty dialog yields three nested objects. "this", "." or
		/// an empty path return the parent itself.
		/// </summary>
		public static GameObject Child(GameObject parent, string path)
		{
			GameObject go = parent;
			if (path == "this" || path == "." || string.IsNullOrEmpty(path)) { return go; }
			foreach (string part in path.Split('/'))
			{
				// A "." inside a path, as in "./Label", stays on the current object.
				if (part == ".") { continue; }
				Transform t = go.transform.Find(part);
				if (t == null)
				{
					var c = new GameObject(part);
					// worldPositionStays false keeps the new child at its parent's local origin.
					c.transform.SetParent(go.transform, false);
					t = c.transform;
				}
				go = t.gameObject;
			}
			return go;
		}

		public static T Add<T>(GameObject go) where T : Component { return (T)Add(go, typeof(T), 0); }

		public static T Add<T>(GameObject parent, string path) where T : Component { return Add<T>(Child(parent, path)); }

		/// <summary>
		/// Builds a component and, from its [SetComponent] fields, the children those fields name,
		/// each with the field's component and that component's own children in turn.
		/// </summary>
		static Component Add(GameObject go, Type type, int depth)
		{
			// An existing component is reused, so two fields naming one path, or a later Add on
			// the same object, never duplicate it.
			Component c = go.GetComponent(type) ?? go.AddComponent(type);
			// Below depth 6 the component still exists but gets no children; this bounds types
			// whose [SetComponent] paths lead back to their own type.
			if (depth > 6) { return c; }
			// DeclaredOnly while walking up the base types reads each field once, at the type that
			// declares it. The walk stops at CoreMonoBehaviour or MonoBehaviour.
			for (Type t = type; t != null && t != typeof(CoreMonoBehaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					SetComponentAttribute a = f.GetCustomAttribute<SetComponentAttribute>();
					if (a == null) { continue; }
					Type ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
					// An array field makes "count" children with the index formatted into the
					// path: "item{0}" with count 3 gives item0, item1 and item2.
					int n = f.FieldType.IsArray ? a.count : 1;
					for (int i = 0; i < n; i++)
					{
						GameObject child = Child(go, string.Format(a.path, i));
						// Abstract types and plain Component give only the empty child object,
						// since AddComponent needs a concrete type.
						if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && ft != typeof(Component))
						{
							Add(child, ft, depth + 1);
						}
					}
				}
			}
			// Runs after every child has its component, so a SetControlComponents that looks its
			// children up finds them. Types without a public parameterless one are skipped.
			c.GetType().GetMethod("SetControlComponents", Type.EmptyTypes)?.Invoke(c, null);
			return c;
		}
	}

	/// <summary>
	/// The player closing each information cut-in at once: their prefabs (Resources/InformationCutin/...) are not
	/// written, so InformationCutinControl marks one shown and nothing would close it.
	/// </summary>
	public sealed class CutinCloser : MonoBehaviour
	{
		void LateUpdate()
		{
			InformationCutinControl c = InformationCutinControl.Instance;
			// LateUpdate comes after every Update of the frame, so a cut-in marked shown during
			// Update is closed that same frame.
			if (c != null && c.IsShow && c.execQueue != null)
			{
				c.execQueue = null;
				c.IsShow = false;
			}
		}
	}

	/// <summary>
	/// The objects of the MapScene2 scene: the control with its view, target and line drawers and motion cue, the map
	/// camera, the move handlers, the bottom menu and the side panel; one town target (its town, three units) as prefab.
	/// </summary>
	public sealed class MapScene2Objects
	{
		public GameObject Root;
		public MapScene2Control Control;
		public TargetDrawer Targets;
		public Camera Camera;
		public MapMove2CameraHandler MoveCamera;
		public PhysicsRaycaster Raycaster;

		/// <summary>The map takes input (its physics raycaster on), as between moves.</summary>
		public bool InputOn { get { return Raycaster.enabled; } }

		public static MapScene2Objects Create()
		{
			var s = new MapScene2Objects();
			// Templates under an inactive parent get no Awake or Update until copied, while their
			// own activeSelf stays true.
			var prefabs = new GameObject("prefabs");
			prefabs.SetActive(false);

			// town model and the town target prefab
			var townModel = new GameObject("town0");
			townModel.transform.SetParent(prefabs.transform, false);
			var emblem = new GameObject("emblem");
			emblem.transform.SetParent(townModel.transform, false);
			var th = townModel.AddComponent<TargetHandlerEmb>();
			th.Emblems = emblem;
			var towns = ScriptableObject.CreateInstance<TownPrefabObject>();
			towns.datas = new[] { townModel };

			var target = new GameObject("target");
			target.transform.SetParent(prefabs.transform, false);
			var mt = target.AddComponent<MapTarget2Handler>();
			GameObject townGo = SceneObjects.Child(target, "town");
			// A collider for the camera's physics raycaster to hit; each unit's "obj" below gets
			// one for the same reason.
			townGo.AddComponent<BoxCollider>();
			var town = townGo.AddComponent<TargetTown2Handler>();
			town._townPrefabObject = towns;
			SceneObjects.Set(town, "_MapTargetHandler", mt);
			mt.towns = town;
			mt.targets = new TargetMotionHandlerBase[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject u = SceneObjects.Child(target, "unit" + i);
				GameObject obj = SceneObjects.Child(u, "obj");
				obj.AddComponent<BoxCollider>();
				var um = u.AddComponent<TargetMotion2Handler>();
				SceneObjects.Set(um, "_objects", obj);
				SceneObjects.Set(um, "_index", i);
				SceneObjects.Set(um, "_MapTargetHandler", mt);
				mt.targets[i] = um;
			}

			var cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			s.Camera = cam.AddComponent<Camera>();
			// Pitched 60 degrees so the camera looks down onto the map plane.
			cam.transform.localEulerAngles = new Vector3(60f, 0f, 0f);

			var root = new GameObject("MapScene2");
			// Kept inactive while its fields are set; Awake and OnEnable run only when Build
			// activates it, with everything wired.
			root.SetActive(false);
			s.Root = root;
			s.Control = SceneObjects.Add<MapScene2Control>(root);
			// Found rather than added; this relies on Add<MapScene2Control> having put a
			// TargetDrawer on the root, and it is null otherwise.
			s.Targets = root.GetComponent<TargetDrawer>();
			var cue = SceneObjects.Add<MapMotionRPGCueControl>(root);

			var moveCamera = SceneObjects.Add<MapMove2CameraHandler>(root, "MoveCamera");
			s.MoveCamera = moveCamera;
			SceneObjects.Set(moveCamera, "_cameraTrans", cam.transform);
			var canvas = SceneObjects.Add<Canvas>(root, "MapCanvas");
			canvas.gameObject.AddComponent<CanvasScaler>();
			canvas.gameObject.AddComponent<GraphicRaycaster>();
			// "MapCanvas/move" exists only because the Add above created it from its
			// [SetComponent] paths.
			var move2 = root.transform.Find("MapCanvas/move").GetComponent<MapMove2Handler>();
			// The 1280x720 reference and the move panel's matching size set the pixel scale the
			// drag test relies on.
			canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1280f, 720f);
			move2.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(1280f, 720f);
			SceneObjects.Set(move2, "_limitBaseEnable", true);
			SceneObjects.Set(move2, "_Canvas", canvas);
			SceneObjects.Set(move2, "_camera", moveCamera);
			var zoom = SceneObjects.Add<Slider>(root, "MapCanvas/zoom");
			SceneObjects.Set(move2, "_slider", zoom);
			var crowd = SceneObjects.Add<MapMoveHandler>(root, "MapCanvas/crowd");
			SceneObjects.Set(crowd, "_slider", zoom);

			SceneObjects.Set(s.Control, "_movecamera", moveCamera);
			// This raycaster's enabled flag is what InputOn reports.
			s.Raycaster = cam.AddComponent<PhysicsRaycaster>();
			SceneObjects.Set(s.Control, "_PhysicsRaycaster", s.Raycaster);
			SceneObjects.Set(s.Control, "_sceneMapBottomMenuHandler", SceneObjects.Add<SceneMapBottomMenuHandler>(root, "BottomCanvas"));
			SceneObjects.Set(s.Control, "_charaSide", SceneObjects.Add<UnitScene.CharaSideHandler>(root, "SideCanvas"));

			var view = root.GetComponent<MapScene2View>();
			SceneObjects.Set(view, "_TargetDrawer", s.Targets);
			SceneObjects.Set(view, "_LineDrawer", root.GetComponent<LineDrawer>());
			SceneObjects.Set(view, "_maincamera", s.Camera);
			SceneObjects.Set(view, "_movecamera", moveCamera);
			// Three empty clip slots.
			SceneObjects.Set(view, "_BoxAudio", new AudioClip[3]);

			var front = SceneObjects.Add<FrontView>(root, "FrontCanvas");
			SceneObjects.Set(cue, "_MapMoveHandler", move2);
			SceneObjects.Set(cue, "_FrontView", front);
			SceneObjects.Set(cue, "_MapSceneEffectsHandler", SceneObjects.Add<MapSceneEffectsHandler>(root, "Effects"));

			// the information panel each unit of a town is given on the map's canvas
			var info = SceneObjects.Add<TargetInfoHandler>(prefabs, "info");
			var lands = ScriptableObject.CreateInstance<LandImageObject>();
			// Four 2x2 land sprites; the info panel test expects the first of them.
			lands.sprites = Enumerable.Range(0, 4).Select(i => Sprite.Create(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), Vector2.zero)).ToArray();
			SceneObjects.Set(info, "_landImage", lands);
			SceneObjects.Set(s.Targets, "_info", info.gameObject);
			SceneObjects.Set(s.Targets, "_targetCanvas", SceneObjects.Child(root, "TargetCanvas").transform);

			SceneObjects.Set(s.Targets, "_prefab", target);
			SceneObjects.Set(s.Targets, "_list", SceneObjects.Child(root, "Targets").transform);
			SceneObjects.Set(s.Targets, "_crowd", crowd);
			SceneObjects.Set(s.Targets, "_mapSceneControl", s.Control);
			SceneObjects.Set(s.Targets, "_maincamera", s.Camera);
			return s;
		}

		/// <summary>The scene's "CoreSystem" object, with the information cut-in, the save/load and the dialog it holds.</summary>
		public static CoreModalControl CreateCoreSystem()
		{
			CoreModalControl modal = StartScene.CreateSceneCoreSystem();
			SceneObjects.Add<InformationCutinControl>(modal.gameObject, "InformationCutin");
			modal.gameObject.AddComponent<CutinCloser>();
			SceneObjects.Add<SaveLoadMode>(modal.gameObject, "SaveLoad");
			GameObject dialog = SceneObjects.Child(modal.gameObject, "Dialog");
			// Inactive while the buttons' labels are wired, so DialogControl starts only once they
			// are set.
			dialog.SetActive(false);
			SceneObjects.Child(dialog, "Panel/Back").AddComponent<RectTransform>();
			SceneObjects.Child(dialog, "Panel").AddComponent<RectTransform>();
			SceneObjects.Add<DialogControl>(dialog);
			foreach (string b in new[] { "yesButton", "noButton" })
			{
				// The buttons under "Panel/Frame" come from DialogControl's own [SetComponent]
				// paths; Find returns null if those paths change.
				var button = dialog.transform.Find("Panel/Frame/" + b).GetComponent<CoreSystem.Expander.ButtonExpander>();
				SceneObjects.Set(button, "m_MLabelTarget", SceneObjects.Add<TMPro.TextMeshProUGUI>(button.gameObject, "Label"));
			}
			dialog.SetActive(true);
			return modal;
		}

		public MapTarget2Handler Target(int id) { return (MapTarget2Handler)Targets.GetTarget(id); }

		/// <summary>
		/// The order M0001 taken (as OrderControl.OnDone takes it), then its node "m0001" (which reads the map of its
		/// option): the MapScene2 scene's objects built and opened. Null when the map did not open.
		/// </summary>
		public static MapScene2Objects Open(Action before = null)
		{
			TestEnvironment.NewGame();
			new FunctionSets.MissionJunction().SetMission("M0001");
			before?.Invoke();
			bool loaded = false;
			// Set by any load of MapScene2, even if other scenes load in between.
			Action<Scene, LoadSceneMode> onLoad = (scene, mode) => loaded |= scene.name == "MapScene2";
			SceneManager.sceneLoaded += onLoad;
			RootManager.GoToNode("m0001", "rootnode");
			// The wait's result is not checked: if the scene never loads, Build's own wait fails
			// and Open returns null.
			PlayerLoop.RunUntil(() => loaded, 30);
			// Unsubscribed so later loads no longer reach this test's closure.
			SceneManager.sceneLoaded -= onLoad;
			return Build();
		}

		/// <summary>The objects of the MapScene2 scene just loaded (by the node, or back from a battle), opened. Null when the map did not open.</summary>
		public static MapScene2Objects Build()
		{
			var map = MapScene2Objects.Create();
			MapScene2Objects.CreateCoreSystem();
			map.Root.SetActive(true);
			// Open means shown, taking input and the modal layer idle. Up to 1200 frames are
			// allowed for the scene's start.
			bool open = PlayerLoop.RunUntil(() => map.Control.IsShow && map.InputOn
				&& CoreModalControl.Instance.ModalState == CoreModalControl.State.Standby, 1200);
			return open ? map : null;
		}

		/// <summary>Clicks a town and runs the move until the map takes input again; the player's unit positions on the way.</summary>
		public List<Vector3> Move(int id)
		{
			// Taken before the click, since the move changes StayPlyerIndex.
			MapTarget2Handler from = Target(UserDataSet.Save.mapData.StayPlyerIndex);
			var path = new List<Vector3>();
			Assert.True(ClickTown(id));
			// The click alone must turn input off, which shows the move began in that call.
			Assert.False(InputOn);
			// The first entry is recorded before the first frame runs, so path[0] is the starting
			// position.
			Assert.True(PlayerLoop.RunUntil(() => { path.Add(from.targets[0].transform.position); return InputOn; }, 1200));
			return path;
		}

		public int[] Movable()
		{
			// Movable means the town takes input; the ids are in the drawer's order.
			return Targets.targets.Where(t => t.towns.IsInput).Select(t => t.mapId).ToArray();
		}

		/// <summary>Clicks a town on the map, as the pointer does.</summary>
		public bool ClickTown(int id)
		{
			var ev = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
			// Execute is true only when the town object has a click handler. No raycast is
			// involved, so the collider is not needed for this.
			return ExecuteEvents.Execute(Target(id).towns.gameObject, ev, ExecuteEvents.pointerClickHandler);
		}
	}

	public class MapTests
	{
		[Fact]
		public void TheUnitMovesAlongTheRoadToALinkedTownAndATurnPasses()
		{
			// night: the map's night scene is the one loaded
			MapScene2Objects map = MapScene2Objects.Open(() => UserDataSet.Save.gameData.weekTime.time = 1);
			Assert.NotNull(map);
			// M0001 is the mission Ms101: its node's pre-event SetMapBgm() sets the map's music
			Assert.Equal("musicaudio/td15_bgm15", CoreSystem.SoundManager.SoundManager5.Instance.bgm.file);
			Assert.True(SceneManager.GetSceneByName("map01_night").isLoaded);

			// the towns of the map table, the player at the start town, only the towns joined to it by an open road movable
			Assert.Equal(10, map.Targets.targets.Count);
			Assert.Equal(new Vector3(-30f, 0f, -10f), map.Target(1).transform.position);
			Assert.Equal(0, UserDataSet.Save.mapData.StayPlyerIndex);
			Assert.Equal(new[] { 1, 2 }, map.Movable());
			int turns = UserDataSet.Save.gameData.missions;

			// the lone town has no road: a click on it does nothing
			map.ClickTown(8);
			Assert.True(map.InputOn);
			Assert.Equal(0, UserDataSet.Save.mapData.StayPlyerIndex);

			List<Vector3> path = map.Move(1);
			Vector3 a = map.Target(0).transform.position, b = map.Target(1).transform.position;
			Assert.Equal(a, path[0]);
			Assert.Contains(path, p => Vector3.Distance(p, b) < 0.01f);
			int arrive = path.FindIndex(p => Vector3.Distance(p, b) < 0.01f);
			// Arriving after more than ten frames shows the unit travels along the road rather
			// than jumping.
			Assert.True(arrive > 10);
			for (int i = 1; i <= arrive; i++)
			{
				// The distance to the goal never grows up to arrival.
				Assert.True(Vector3.Distance(path[i], b) <= Vector3.Distance(path[i - 1], b));
			}

			// the unit stays at the town, which is the player's now (in the save), the roads from there open, a turn passed
			Assert.Equal(1, UserDataSet.Save.mapData.StayPlyerIndex);
			Assert.Equal(DataSetDef.PLYER_DOMINION, UserDataSet.Save.mapData.headData.datas[1].dominion);
			Assert.True(map.Target(1).targets[0].IsActive);
			Assert.False(map.Target(0).targets[0].IsActive);
			Assert.Equal(new[] { 0, 3 }, map.Movable());
			Assert.Equal(turns + 1, UserDataSet.Save.gameData.missions);
			Vector3 cam = map.MoveCamera.transform.position;
			// The move camera ends centred on the new town in x and z. Its height is not compared.
			Assert.Equal((b.x, b.z), (cam.x, cam.z));
		}

		[Theory]
		[InlineData(false, new[] { 2, 3 })]
		[InlineData(true, new[] { 2, 3, 5 })]
		public void ALockedRoadOpensOnlyWithItsKey(bool key, int[] movable)
		{
			// Set before the map opens, so the map reads the key count when it builds its roads.
			MapScene2Objects map = MapScene2Objects.Open(() => UserDataSet.Save.itemData.GetItem("K01-01").number = key ? 1 : 0);
			Assert.NotNull(map);
			int herbs = UserDataSet.Save.itemData.GetItem("i6000").number;

			map.Move(2);		// the bridge's box: two herbs
			Assert.Equal(herbs + 2, UserDataSet.Save.itemData.GetItem("i6000").number);
			map.Move(4);		// the sealed gate: its road to the camp is locked by the key K01-01

			Assert.Equal(4, UserDataSet.Save.mapData.StayPlyerIndex);
			Assert.Equal(movable, map.Movable());
			Assert.Equal(!key, UserDataSet.Save.mapData.headData.datas[4].IsLinkLock());
		}

		[Fact]
		public void DraggingTheMapScrollsTheCameraNoFurtherThanTheOutermostTowns()
		{
			MapScene2Objects map = MapScene2Objects.Open();
			Assert.NotNull(map);
			Vector3 start = map.MoveCamera.transform.position;
			Drag(Screen.width / 2f, Screen.width / 2f - 160f);		// 160 pixels: 10 units (16 a unit)
			Assert.Equal(start.x + 10f, map.MoveCamera.transform.position.x, 3);
			Assert.Equal(start.z, map.MoveCamera.transform.position.z, 3);

			for (int i = 0; i < 2; i++)
			{
				// Twice, so that even a full-width drag cannot carry the camera past the clamp.
				Drag(Screen.width - 1f, 1f);							// far past the easternmost town (x 80)
			}
			Assert.Equal(80f, map.MoveCamera.transform.position.x, 3);
		}

		/// <summary>A mouse drag across the screen, left button held.</summary>
		static void Drag(float fromX, float toX)
		{
			// Each step runs two frames so the press, the move and the release are each seen by an
			// Update.
			Input.mousePosition = new Vector3(fromX, Screen.height / 2f, 0f);
			Input.SetKey(KeyCode.Mouse0, true);
			PlayerLoop.RunFrames(2);
			Input.mousePosition = new Vector3(toX, Screen.height / 2f, 0f);
			PlayerLoop.RunFrames(2);
			Input.SetKey(KeyCode.Mouse0, false);
			PlayerLoop.RunFrames(2);
		}

		/// <summary>
		/// NTDijkstra runs its own sample searches in Start and logs them: a route from start to goal, one node a line
		/// (on a tree of 21 nodes with a locked node, then on a 7x5 grid with costs and a locked square), and the squares
		/// reachable within 3 from square 17.
		/// </summary>
		[Fact]
		public void NTDijkstraLogsTheShortestRoutesOfItsSampleMaps()
		{
			TestEnvironment.Fresh();
			var lines = new List<string>();
			Application.LogCallback log = (text, stack, type) => lines.Add(text);
			Application.logMessageReceived += log;
			try
			{
				new GameObject("dijkstra").AddComponent<NTDijkstra.NTDijkstra>();
				PlayerLoop.RunFrames(2);
			}
			finally
			{
				// Removed in finally so a throwing Start does not leave the handler logging into
				// later tests.
				Application.logMessageReceived -= log;
			}

			var routes = new List<List<int>>();
			foreach (string l in lines)
			{
				string[] w = l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				// Lines without a leading number, such as the grid, are skipped.
				if (w.Length == 0 || !int.TryParse(w[0], out int n)) { continue; }
				// A line ending in the start marker opens a new route. A numbered line before any
				// marker would index routes[-1] and throw.
				if (l.EndsWith("スタート")) { routes.Add(new List<int>()); }
				routes[routes.Count - 1].Add(n);
			}
			Assert.Equal(new[] { 0, 2, 5, 9, 10, 14, 15, 17, 18, 20 }, routes[0]);		// around the cost-10 nodes 6 and 16
			Assert.Equal(new[] { 2, 5, 9, 10, 14, 15, 17, 18 }, routes[1]);
			Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 12, 19, 20, 27, 34 }, routes[2]);		// cost 13, round the locked square 18
			Assert.Equal(3, routes.Count);
			// The reachable-squares grid is compared as one logged message, rows joined by "\n".
			Assert.Contains("□□■□□□□\n□■■■□□□\n■■■■□□□\n□□□□□□□\n□□□□□□□\n", lines);
		}

		/// <summary>The emblem of a town's model: shown while the town is not the player's.</summary>
		static bool Emblem(MapScene2Objects map, int id)
		{
			return map.Target(id).targetHandler.Emblems.activeSelf;
		}

		[Fact]
		public void AReopenedMapShowsWhichTownsThePlayerHolds()
		{
			// back on the map in the middle of the mission (as after a battle or a scene): the towns held are in the save
			MapScene2Objects map = MapScene2Objects.Open(() =>
			{
				new FunctionSets.MissionJunction().SetMapdata(0);		// the map's first opening read its towns
				MapDataControl md = UserDataSet.Save.mapData;
				md.mapstate = UIMapState.standby;
				md.StayPlyerIndex = 1;
				foreach (int id in new[] { 0, 1, 4 })
				{
					md.headData.datas[id].dominion = DataSetDef.PLYER_DOMINION;
				}
			});
			Assert.NotNull(map);
			Assert.False(Emblem(map, 0));
			Assert.False(Emblem(map, 1));
			Assert.True(Emblem(map, 3));		// the enemy's
			Assert.True(Emblem(map, 4));		// the player's, but its gate still locked
			Assert.Equal(new[] { 0, 3 }, map.Movable());		// the roads from where the unit stands

			// the panel of the player's leading unit shows its division's life, and the land its leader moves on
			TargetInfoHandler panel = map.Target(1).targets[0].targetinfo;
			DivisionData leon = UserDataSet.Save.divisions.player[0];
			panel.SetData(leon);
			var life = SceneObjects.Get<CoreSystem.Expander.ValueControl>(panel, "_lifebar");
			// Life and max are 500 each.
			Assert.Equal(new double[] { 500, 500 }, new[] { life.value1, life.max1 });		// Leon's own (he leads it alone)
			Image land = SceneObjects.Get<Image>(panel, "_land");
			Assert.True(land.enabled);
			Assert.Same(SceneObjects.Get<LandImageObject>(panel, "_landImage").sprites[0], land.sprite);		// Leon walks (T001)
		}

		/// <summary>
		/// M0001 taken at the order scene with its party (レオン, セシル, アリア); the unit at 森の小道, then 魔物の巣 (an
		/// enemy town) clicked: the map's own battle.
		/// </summary>
		static MapScene2Objects MapBattle()
		{
			OrderSceneObjects order = OrderSceneObjects.Open();
			for (int i = 0; i < 3; i++) { FunctionDataSet.Instance.partyDataF.SetPartyData(i, UserDataSet.Save.divisions.player[i]); }
			order.Pick(0);
			Assert.True(order.ClickDone());
			// Waits on the active scene, not on sceneLoaded, since the order scene's done loads
			// the map itself.
			Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "MapScene2", 600));
			MapScene2Objects map = MapScene2Objects.Build();
			Assert.NotNull(map);
			map.Move(1);
			Assert.True(map.ClickTown(3));
			Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "BattleScene", 3000));
			// A map battle keeps the mission's node, and battleData.events false sets it apart
			// from the event battle at the fort.
			Assert.Equal("m0001", Node);
			Assert.False(UserDataSet.Save.gameData.battleData.events);
			return map;
		}

		static string Node { get { return GameDataSaveSet.Instance.rootManagerSaveSet.currentNode.guid; } }

		[Fact]
		public void M0001sMapBattleWonTheMapGoesOnToTheCastleWhoseGoalClearsTheMission()
		{
			MapBattle();
			using (BattleScene battle = BattleScene.Open())
			{
				Assert.True(battle.Auto());
				Assert.True(battle.CloseResult());
				Assert.True(battle.RunUntil(() => SceneManager.GetActiveScene().name == "MapScene2", 3000));
			}
			// back on the map: the unit holds the nest, the mission goes on from there (its road to the camp, and on to the castle)
			MapScene2Objects map = MapScene2Objects.Build();
			Assert.NotNull(map);
			Assert.Equal(3, UserDataSet.Save.mapData.StayPlyerIndex);
			Assert.Equal(new[] { 1, 4, 5 }, map.Movable());
			map.Move(5);
			Assert.Equal(new[] { 3, 4, 6, 7, 9 }, map.Movable());
			Assert.Equal("m0001", Node);
			// 魔王城, the goal (the win condition 魔王城に到達する): the map's end "win", the mission's result
			Assert.True(map.ClickTown(7));
			MissionTests.BackToTownWithM0001sReward();
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void M0001sMapBattleLostOrEscapedEndsTheMission(bool escape)
		{
			MapBattle();
			bool dialog = OptionSaveSet.Save.defaultOption.optionDialog;
			// The option is turned off for the battle and restored in finally, whatever the
			// battle's outcome, so later tests see the saved value.
			OptionSaveSet.Save.defaultOption.optionDialog = false;
			try
			{
				using (BattleScene battle = BattleScene.Open())
				{
					if (escape)
					{
						// Escape is issued only once the battle waits for menu input.
						Assert.True(battle.RunUntil(() => battle.ctrl.isInputMenu && battle.ctrl.procWaitSwitch == 1));
						battle.ui.Escape(null);
					}
					else
					{
						// Every player division left at 1 HP so the auto battle is lost.
						foreach (DivisionData d in battle.calc.BTL_Player.division.Where(d => !d.IsNull())) { d.hp.now = 1; }
						Assert.True(battle.Auto());
					}
					Assert.True(battle.RunUntil(() => SceneManager.GetActiveScene().name == "MapScene2", 30000));
				}
			}
			finally { OptionSaveSet.Save.defaultOption.optionDialog = dialog; }
			MapScene2Objects.Build();
			// Losing or escaping ends at the town node.
			Assert.True(PlayerLoop.RunUntil(() => Node == "town", 1200));
		}

		[Fact]
		public void TheEditorTownHandlerKeepsTheLastModelItIsGiven()
		{
			TestEnvironment.Fresh();
			var models = new GameObject("models");
			models.SetActive(false);
			var towns = ScriptableObject.CreateInstance<TownPrefabObject>();
			towns.datas = new[] { new GameObject("castle"), new GameObject("village") };
			foreach (GameObject m in towns.datas)
			{
				m.transform.SetParent(models.transform, false);
			}
			var go = new GameObject("town");
			go.transform.position = new Vector3(5f, 0f, 7f);
			var edit = go.AddComponent<TargetTown2EditHandler>();
			edit._townPrefabObject = towns;

			// Two calls before a frame runs: only the last model remains, a single child placed at
			// the handler's position.
			edit.SetEditTown(1);
			edit.SetEditTown(0);
			PlayerLoop.RunFrames(1);

			Assert.Equal(1, go.transform.childCount);
			Assert.Same(edit.Town.transform, go.transform.GetChild(0));
			Assert.Equal("castle(Clone)", edit.Town.name);
			Assert.Equal(new Vector3(5f, 0f, 7f), edit.Town.transform.position);
		}
	}
}
