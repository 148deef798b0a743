/*
 * Builds the unit formation scene and the unit scene in code, opens each inside a SceneRun over
 * the Town scene, and drives them with the pointer events a player sends: clicks on list blocks
 * and party places, and dragging blocks onto slots. The builders wire each list's blocks, info
 * handlers and events to the scene control. Each test prepares UserDataSet.Save before building,
 * then checks what the lists show, what the save holds, and that the run logged no errors.
 */
using System.Linq;
using CoreSystem;
using CoreSystem.Expander;
using DataSet;
using FunctionSets;
using ShopScene;
using UnitScene;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace GameTests
{
	public class UnitTests
	{
		/// <summary>
		/// The unit formation scene (StoneScene): its control and the unit list (blocks that show and select a unit) with the
		/// unit information.
		/// </summary>
		static GameObject StoneObjects()
		{
			// Find returns null for a missing path, so the next line throws unless the built
			// canvas has EventCanvas/unitList.
			GameObject stone = SceneObjects.Build("StoneCanvas", null, typeof(StoneControl));
			UnitListHandler units = stone.transform.Find("EventCanvas/unitList").GetComponent<UnitListHandler>();
			// This one info handler becomes the list's dataInfo, and every block's receiver below
			// points at it, so clicking any block fills units.dataInfo.Stack, which the test
			// reads.
			units.dataInfo = SceneObjects.Info<UnitInfoHandler>(SceneObjects.Build("unitInfo", stone.transform.Find("EventCanvas"), typeof(UnitInfoHandler)).transform);
			units.dataInfo.gameObject.SetActive(true);
			// Twelve blocks, each given its own ExpanderData and the shared info handler.
			foreach (GameObject block in SceneObjects.Blocks(units.transform, 12, typeof(UnitListBlockHandler), typeof(UnitInfoReceiver)))
			{
				SceneObjects.Set(block.GetComponent<UnitInfoReceiver>(), "_ExpanderData", block.GetComponent<ExpanderData>());
				SceneObjects.Set(block.GetComponent<UnitInfoReceiver>(), "_infoHandlerBase", units.dataInfo);
			}
			SceneObjects.Set(units.transform.Find("modes").GetComponent<ValueTabSwitchControl>(), "_enables", "111111111111111111111111");
			return stone;
		}

		/// <summary>
		/// The unit scene (UnitScene): its control; the chara list, whose chosen chara the chara information hands to the unit
		/// and equipment shift panels; the party places; each panel's list of draggable blocks and its slot. The places and
		/// the panels hand a change to the control, as the scene's listeners do.
		/// </summary>
		static GameObject UnitObjects()
		{
			GameObject scene = SceneObjects.Build("UnitCanvas", null, typeof(UnitControl));
			UnitControl control = scene.GetComponent<UnitControl>();
			Transform canvas = scene.transform.Find("EventCanvas");
			// The party is activated only after its buttons and swap event are in place.
			GameObject party = SceneObjects.Build("party", canvas, typeof(CharaPartyHandler));

			CharaListHandler charas = canvas.Find("charaList").GetComponent<CharaListHandler>();
			charas.dataInfo = SceneObjects.Info<CharaInfoHandler>(SceneObjects.Build("charaInfo", charas.transform, typeof(CharaInfoHandler)).transform);
			charas.unitInfo = SceneObjects.Info<UnitInfoHandler>(SceneObjects.Build("unitInfo", charas.transform, typeof(UnitInfoHandler)).transform);
			charas.dataInfo.gameObject.SetActive(true);
			charas.unitInfo.gameObject.SetActive(true);
			foreach (GameObject block in SceneObjects.Blocks(charas.transform, 8, typeof(CharaListBlockHandler), typeof(CharaInfoReceiver)))
			{
				SceneObjects.Set(block.GetComponent<CharaInfoReceiver>(), "_ExpanderData", block.GetComponent<ExpanderData>());
				SceneObjects.Set(block.GetComponent<CharaInfoReceiver>(), "_infoHandlerBase", charas.dataInfo);
			}

			// Five places, button0 to button4, kept in that order in _buttons. The test's
			// places[0] and places[1] are the first two.
			var buttons = Enumerable.Range(0, 5).Select(i => SceneObjects.Build("button" + i, party.transform, typeof(ButtonExpander))).ToArray();
			foreach (GameObject b in buttons) { b.SetActive(true); }
			SceneObjects.Set(party.GetComponent<CharaPartyHandler>(), "_buttons", buttons.Select(b => b.GetComponent<ButtonExpander>()).ToArray());
			var swap = new CharaPartyHandler.CharaPartyHandlerEvent();
			// Ui.Persist registers control.OnSetParty on the event, so a swap made on the places
			// reaches the UnitControl.
			Ui.Persist(swap, control.OnSetParty);
			SceneObjects.Set(party.GetComponent<CharaPartyHandler>(), "_OnSetEvent", swap);
			party.SetActive(true);

			var shift = canvas.Find("unitShift").GetComponent<CharaUnitShiftHandler>();
			UnitListHandler units = shift.transform.Find("unitList").GetComponent<UnitListHandler>();
			units.dataInfo = SceneObjects.Info<UnitInfoHandler>(SceneObjects.Build("unitInfo", shift.transform, typeof(UnitInfoHandler)).transform);
			SceneObjects.Set(units, "charaItem", true);
			// Only the shift panels' blocks get DrugExpander, so these can be dragged, while the
			// formation scene's blocks are only clicked.
			Draggable(SceneObjects.Blocks(units.transform, 12, typeof(UnitListBlockHandler)));
			SceneObjects.Set(units.transform.Find("modes").GetComponent<ValueTabSwitchControl>(), "_enables", "111111111111111111111111");
			SceneObjects.Set(shift, "_infoHandler", units.dataInfo);
			SceneObjects.Set(shift, "_unitList", units);
			var onSet = new CharaUnitShiftHandler.HandlerEvent();
			Ui.Persist(onSet, control.OnSetUnit);
			SceneObjects.Set(shift, "_OnSetEvent", onSet);
			// The unit slot's pos is 1, so a dropped unit goes to the chara's second unit place.
			// The test then finds it at unitlist[1], at units[2], and in place Block1.
			Slot(shift.transform, shift.OnSetEvent).GetComponent<UnitSetInfoReceiver>().pos = 1;
			units.gameObject.SetActive(true);
			units.dataInfo.gameObject.SetActive(true);

			var itemShift = canvas.Find("itemShift").GetComponent<CharaItemShiftHandler>();
			ItemListHandler items = itemShift.transform.Find("itemList").GetComponent<ItemListHandler>();
			items.dataInfo = SceneObjects.Info<ItemInfoHandler>(SceneObjects.Build("itemInfo", itemShift.transform, typeof(ItemInfoHandler)).transform);
			SceneObjects.Set(items, "charaItem", true);
			Draggable(SceneObjects.Blocks(items.transform, 12, typeof(ItemListBlockHandler)));
			SceneObjects.Set(items.transform.Find("filters").GetComponent<ValueTabSwitchControl>(), "_enables", "111111111111111111111111");
			SceneObjects.Set(itemShift, "_infoHandler", items.dataInfo);
			SceneObjects.Set(itemShift, "_itemList", items);
			var onEquip = new CharaItemShiftHandler.HandlerEvent();
			Ui.Persist(onEquip, control.OnSetEquip);
			SceneObjects.Set(itemShift, "_OnSetEvent", onEquip);
			// The equipment slot keeps its default pos.
			Slot(itemShift.transform, itemShift.OnSetEvent);
			items.gameObject.SetActive(true);

			// the chara chosen goes to both panels
			var chosen = SceneObjects.Get(charas.dataInfo, "_stackEvent") as InfoHandlerBase.InfoHandlerBaseStackEvent;
			Ui.Persist(chosen, shift.OnSetBaseChara);
			Ui.Persist(chosen, itemShift.OnSetBaseChara);
			return scene;
		}

		static void Click(GameObject go)
		{
			// A single left click. Pointer enter is sent before the click, as a real pointer
			// reaches a block before pressing it.
			var pointer = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, clickCount = 1 };
			ExecuteEvents.Execute(go, pointer, ExecuteEvents.pointerEnterHandler);
			ExecuteEvents.Execute(go, pointer, ExecuteEvents.pointerClickHandler);
		}

		static GameObject[] Blocks(Component list)
		{
			// The List control's _block array holds every built block, including ones that show no
			// data.
			return (GameObject[])SceneObjects.Get(list.transform.Find("List").GetComponent<ValueGameObjectListControl>(), "_block");
		}

		static string[] Shown(Component list)
		{
			// Blocks with no StatusData are dropped, so the names follow block order and count
			// only filled blocks. One open unit among twelve blocks gives one name.
			return Blocks(list).Select(b => b.GetComponent<ExpanderData>().Get<StatusData>()?.name).Where(n => n != null).ToArray();
		}

		[Fact]
		public void TheUnitListShowsTheUnitsAndTheFormationKeepsAFavourite()
		{
			using (var run = new SceneRun("Town"))
			{
				// The same save object is checked after the scene acts, so the bookmark check sees
				// what the list wrote.
				var user = UserDataSet.Save;
				user.itemData.GetItem("g0001").open = true;     // the crest of the fire god: its unit joins

				GameObject stone = StoneObjects();
				run.Open<StoneControl>(stone);
				UnitListHandler units = stone.transform.Find("EventCanvas/unitList").GetComponent<UnitListHandler>();
				Assert.Equal(new[] { "炎の創神" }, Shown(units));

				// the unit chosen: its status shows
				Click(Blocks(units)[0]);
				// Stack holds the data of the last clicked block, here the unit's StatusData. Its
				// hp.now must match the hp control's first value.
				var status = (StatusData)units.dataInfo.Stack;
				Assert.Equal("g0001", status.id);
				var hp = (ValueControl)SceneObjects.Get(units.dataInfo, "_hp");
				Assert.Equal(status.hp.now, hp.value1);
				Assert.True(status.hp.now > 0);

				// the favourite mark set is kept in the unit's data and shown again
				Assert.False(status.bookmark);
				// Setting the mark writes favorite on the matching soushin entry in the save and
				// refreshes Stack, so both are checked.
				units.OnSetBookmark(true);
				Assert.True(user.unitData.soushin.Single(u => u.id == "g0001").favorite);
				Assert.True(((StatusData)units.dataInfo.Stack).bookmark);
				Assert.Empty(run.Errors);
			}
		}

		/// <summary>A block dragged from its list and dropped on a slot (DrugExpander, DropReciever), as the player does.</summary>
		static void DragAndDrop(GameObject block, GameObject slot)
		{
			// pointerDrag is set so that the slot's drop event receives the dragged block in the
			// same pointer data. Begin, drop, end is the order of a real drag.
			var pointer = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, pointerDrag = block };
			ExecuteEvents.Execute(block, pointer, ExecuteEvents.beginDragHandler);
			ExecuteEvents.Execute(slot, pointer, ExecuteEvents.dropHandler);
			ExecuteEvents.Execute(block, pointer, ExecuteEvents.endDragHandler);
		}

		/// <summary>A list's blocks as the shift panels hold them: each one draggable, carrying its data.</summary>
		static void Draggable(GameObject[] blocks)
		{
			foreach (GameObject b in blocks)
			{
				// DrugExpander drags the block itself and carries the block's ExpanderData to
				// where it is dropped.
				DrugExpander drag = b.AddComponent<DrugExpander>();
				SceneObjects.Set(drag, "_DrugTarget", b);
				SceneObjects.Set(drag, "_expanderData", b.GetComponent<ExpanderData>());
			}
		}

		static GameObject Slot(Transform parent, UnityEngine.Events.UnityAction<ButtonEventData> onDrop)
		{
			// The slot's m_OnDrop gets the panel's OnSetEvent, so a drop passes ButtonEventData to
			// the panel, which raises its own event to the control.
			GameObject slot = SceneObjects.Build("slot", parent, typeof(DropReciever), typeof(UnitSetInfoReceiver));
			var drop = new ExpanderButtonEvent();
			Ui.Persist(drop, onDrop);
			SceneObjects.Set(slot.GetComponent<DropReciever>(), "m_OnDrop", drop);
			slot.SetActive(true);
			return slot;
		}

		[Fact]
		public void TheUnitSceneKeepsAPartySwapAndTheUnitsAndEquipmentDroppedOnAChara()
		{
			using (var run = new SceneRun("Town"))
			{
				var user = UserDataSet.Save;
				user.itemData.GetItem("g0001").open = true;
				// The first two player divisions go into party places 0 and 1, so the chara list
				// starts with those two charas in that order.
				FunctionDataSet.Instance.partyDataF.SetPartyData(user.partys.player, 0, user.divisions.player[0]);
				FunctionDataSet.Instance.partyDataF.SetPartyData(user.partys.player, 1, user.divisions.player[1]);
				DivisionData leon = user.divisions.player[0], cecil = user.divisions.player[1];

				GameObject scene = UnitObjects();
				run.Open<UnitControl>(scene);
				Transform canvas = scene.transform.Find("EventCanvas");
				CharaListHandler charas = canvas.Find("charaList").GetComponent<CharaListHandler>();
				Assert.Equal(new[] { "レオン", "セシル" }, Shown(charas));

				// two party places chosen one after the other swap; a place chosen twice is let go
				GameObject[] places = canvas.Find("party").GetComponentsInChildren<ButtonExpander>().Select(b => b.gameObject).ToArray();
				// Place 0 clicked twice is chosen and then let go, so the click on place 1 only
				// chooses it and the order holds. Place 0 clicked next completes the swap, and
				// GetDivs(0) then starts with the second division's index.
				Click(places[0]);
				Click(places[0]);
				Click(places[1]);
				Assert.Equal(new[] { "レオン", "セシル" }, Shown(charas));
				Click(places[0]);
				Assert.Equal(new[] { "セシル", "レオン" }, Shown(charas));
				Assert.Equal(new[] { cecil.index, leon.index }, user.partys.GetDivs(0).Take(2));

				// レオン chosen: the unit panel lists his units; the fire god dropped on his second place is kept
				Click(Blocks(charas).Single(b => b.GetComponent<ExpanderData>().Get<StatusData>()?.name == "レオン"));
				UnitListHandler units = canvas.Find("unitShift/unitList").GetComponent<UnitListHandler>();
				Assert.Equal(new[] { "炎の創神" }, Shown(units));
				GameObject block = Blocks(units)[0];
				Transform list = block.transform.parent;
				DragAndDrop(block, canvas.Find("unitShift/slot").gameObject);
				// After the drop the block is back in its own list: the slot records the unit but
				// does not keep the block.
				Assert.Same(list, block.transform.parent);
				Assert.Equal("g0001", leon.units[2]?.id);
				Assert.Equal("g0001", ((StatusData)charas.dataInfo.Stack).unitlist[1]?.id);
				// Reads the four unit place blocks, with "-" for an empty one.
				string[] Places() { return Enumerable.Range(0, 4).Select(i => canvas.Find("unitShift/chara/Block" + i).GetComponent<ExpanderData>().Get<StatusData>()?.id ?? "-").ToArray(); }
				Assert.Equal(new[] { "-", "g0001", "-", "-" }, Places());	// his unit places show it at once

				// the sword dropped on his equipment; then the armour on セシル's
				ItemListHandler items = canvas.Find("itemShift/itemList").GetComponent<ItemListHandler>();
				GameObject Item(string id) { return Blocks(items).Single(b => b.GetComponent<ExpanderData>().Get<ItemsData>()?.id == id); }
				GameObject equipSlot = canvas.Find("itemShift/slot").gameObject;
				DragAndDrop(Item("e0001"), equipSlot);
				// E_UNITOBJECT.EQUIP indexes the equipment entry in the division's units.
				Assert.Equal("e0001", leon.units[(int)E_UNITOBJECT.EQUIP]?.id);
				Assert.Equal("e0001", canvas.Find("itemShift/item/Block0").GetComponent<ExpanderData>().Get<ItemsData>()?.id);	// and his equipment place
				// Choosing the second chara moves both panels to it. Its armour must not replace
				// the first chara's sword.
				Click(Blocks(charas).Single(b => b.GetComponent<ExpanderData>().Get<StatusData>()?.name == "セシル"));
				DragAndDrop(Item("a0001"), equipSlot);
				Assert.Equal("a0001", cecil.units[(int)E_UNITOBJECT.EQUIP]?.id);
				Assert.Equal("e0001", leon.units[(int)E_UNITOBJECT.EQUIP]?.id);
				// No errors were logged across the swaps, the clicks and the drops.
				Assert.Empty(run.Errors);
			}
		}
	}
}
