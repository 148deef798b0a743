using System.Linq;
using CoreSystem;
using CoreSystem.Expander;
using CoreSystem.RootManager;
using DataSet;
using FunctionSets;
using OrderScene;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// The OrderScene scene's objects: the order control with its list (three blocks), the order's info panel, the Done
	/// button and the bottom menu, wired as the scene wires them.
	/// </summary>
	public sealed class OrderSceneObjects
	{
		public GameObject Root;
		public OrderControl Control;
		public OrderListHandler List;
		public OrderInfoHandler Info;
		public ButtonExpander Done;
		public OrderListBlockHandler[] Blocks;

		public static OrderSceneObjects Create()
		{
			var s = new OrderSceneObjects();
			// These are image tables with no art, sized with empty sprite slots.
			var cates = ScriptableObject.CreateInstance<OrderImageObject>();
			cates.sprites = new Sprite[4];
			var front = ScriptableObject.CreateInstance<FrontImageObject>();
			front.background = new Sprite[3];

			s.Root = new GameObject("OrderScene");
			// Root stays inactive while its fields are set. Unity runs no Awake on an inactive
			// object, so OrderControl first starts fully wired, at SetActive(true) in Open.
			s.Root.SetActive(false);
			s.Control = SceneObjects.Add<OrderControl>(s.Root);
			s.List = SceneObjects.Get<OrderListHandler>(s.Control, "_orderList");
			s.Info = SceneObjects.Get<OrderInfoHandler>(s.Control, "_orderInfo");
			s.Done = SceneObjects.Get<ButtonExpander>(s.Control, "_startbutton");
			SceneObjects.Set(SceneObjects.Get<SceneBottomMenuHandler>(s.Control, "_sceneBottomMenu"), "_frontImageObject", front);

			s.List.dataInfo = s.Info;
			// The pages control needs its slider set before it awakes.
			var pages = s.List.transform.Find("Slider").GetComponent<ValuePagesSliderControl>();
			SceneObjects.Set(pages, "_slider", pages.gameObject.AddComponent<Slider>());
			s.Blocks = new OrderListBlockHandler[3];
			for (int i = 0; i < s.Blocks.Length; i++)
			{
				GameObject b = SceneObjects.Child(s.List.gameObject, "List/block" + i);
				s.Blocks[i] = SceneObjects.Add<OrderListBlockHandler>(b);
				SceneObjects.Set(s.Blocks[i], "_cates", cates);
				// Every block's receiver points at the one shared Info, so a click on any block
				// fills the same info panel.
				var receiver = b.AddComponent<OrderInfoReceiver>();
				SceneObjects.Set(receiver, "_ExpanderData", b.GetComponent<ExpanderData>());
				SceneObjects.Set(receiver, "_infoHandlerBase", s.Info);
				SceneObjects.Set(receiver, "_enableTarget", SceneObjects.Child(b, "panel"));
				SceneObjects.Set(receiver, "_check", SceneObjects.Child(b, "Check"));
			}
			// The list control shows its orders only in these three blocks.
			SceneObjects.Set(s.List.transform.Find("List").GetComponent<ValueGameObjectListControl>(), "_block", s.Blocks.Select(b => b.gameObject).ToArray());

			SceneObjects.Set(s.Info, "_cates", cates);
			SceneObjects.Set(s.Info, "_info", s.Info.transform.Find("panel").gameObject);
			var info = s.Info.transform.Find("panel/info").GetComponent<OrderInfoPanelHandler>();
			SceneObjects.Set(info, "_reward", ValueList(info.gameObject, "panel/reward", 2));
			SceneObjects.Set(info, "special", ValueList(info.gameObject, "panel/special", 5));

			// the scene's events: a stacked (clicked) order checks the Done button, which takes the order
			SceneObjects.Get<UnityEvent<object>>(s.Info, "_stackEvent").AddListener(s.Control.OnDoneCheck);
			SceneObjects.Get<UnityEvent<ButtonEventData>>(s.Done, "m_OnClick").AddListener(s.Control.OnDone);
			return s;
		}

		/// <summary>A new game whose story offers M0001 and M0002 (s0204), in town; the OrderScene scene's objects built and shown.</summary>
		public static OrderSceneObjects Open()
		{
			MissionTests.NewGameAt("s0204");
			RootManager.GoToNode("Town", "rootnode");
			PlayerLoop.RunFrames(3);
			// One frame lets the load finish. Objects created afterwards belong to the newly
			// active OrderScene.
			SceneManager.LoadScene("OrderScene");		// the bottom menu's "order" (CoreModalControl.RestorModalGoScene)
			PlayerLoop.RunFrames(1);
			OrderSceneObjects order = Create();
			// The core system is built after the order objects but before they are activated, so
			// the control finds it when it awakes.
			MapScene2Objects.CreateCoreSystem();
			order.Root.SetActive(true);
			// Waits up to 600 frames until the control is shown and the modal is idle.
			Assert.True(PlayerLoop.RunUntil(() => order.Control.IsShow && CoreModalControl.Instance.ModalState == CoreModalControl.State.Standby, 600));
			return order;
		}

		static ValueListControl ValueList(GameObject parent, string path, int n)
		{
			var list = SceneObjects.Add<ValueListControl>(parent, path);
			var values = Enumerable.Range(0, n).Select(i => SceneObjects.Add<ValueControl>(list.gameObject, "value" + i)).ToArray();
			foreach (ValueControl v in values)
			{
				SceneObjects.Set(v, "m_targetImage", v.gameObject.AddComponent<Image>());
			}
			SceneObjects.Set(list, "_block", values);
			return list;
		}

		/// <summary>Points at a block, then clicks it, as the mouse does.</summary>
		public void Pick(int block)
		{
			var ev = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, clickCount = 1 };
			ExecuteEvents.Execute(Blocks[block].gameObject, ev, ExecuteEvents.pointerEnterHandler);
			ExecuteEvents.Execute(Blocks[block].gameObject, ev, ExecuteEvents.pointerClickHandler);
			PlayerLoop.RunFrames(1);
		}

		public bool ClickDone()
		{
			var ev = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, clickCount = 1 };
			// This returns whether a handler took the click, not whether an order was taken. A
			// click on a disabled Done is checked by the node staying "town".
			return ExecuteEvents.Execute(Done.gameObject, ev, ExecuteEvents.pointerClickHandler);
		}
	}

	public class OrderTests
	{
		static string Text(OrderListBlockHandler b, string field) { return SceneObjects.Get<ValueControl>(b, field).text; }

		[Fact]
		public void TheOrderListComesFromTheMissionsOfferedAndTakingOneGoesToItsMap()
		{
			OrderSceneObjects order = OrderSceneObjects.Open();

			// the two orders offered, in table order, with their limits; the third block empty
			Assert.Equal(new[] { "始まりの村", "東の砦" }, order.Blocks.Take(2).Select(b => Text(b, "_name")));
			Assert.Equal(new[] { "30章終了", "40章終了" }, order.Blocks.Take(2).Select(b => Text(b, "_value")));
			// Only two orders are offered, so the third block's panel is left off.
			Assert.False(order.Blocks[2].transform.Find("panel").gameObject.activeSelf);
			Assert.False(order.Done.interactable);

			// M0002 needs the key K01-01, which the player has not: shown, but it cannot be taken
			order.Pick(1);
			Assert.Equal("東の砦", SceneObjects.Get<ValueControl>(order.Info, "_name").text);
			Assert.Equal("砦を落とせ", SceneObjects.Get<ValueControl>(order.Info, "_comment").text);
			Assert.False(order.Done.interactable);
			order.ClickDone();
			PlayerLoop.RunFrames(5);
			Assert.Equal("town", Node());
			Assert.NotEqual("M0002", UserDataSet.Save.gameData.missionData?.uid);

			// M0001 taken: its mission and map are the player's, and the game goes to its node and map scene
			order.Pick(0);
			Assert.True(order.Done.interactable);
			order.ClickDone();
			// Taking an order loads MapScene2 over several frames, so the test waits for it
			// instead of running a fixed count.
			Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "MapScene2", 600));
			Assert.Equal("m0001", Node());
			Assert.Equal("M0001", UserDataSet.Save.gameData.missionData.uid);
			Assert.Equal(UIMapState.first, UserDataSet.Save.mapData.mapstate);
			Assert.Equal("map01", UserDataSet.Save.mapData.headData.name);
			Assert.Equal(10, UserDataSet.Save.mapData.Count);
		}

		static string Node() { return GameDataSaveSet.Instance.rootManagerSaveSet.currentNode.guid; }
	}
}
