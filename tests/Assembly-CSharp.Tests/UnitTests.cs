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
		/// The unit formation scene (StoneScene): its control, the unit list (blocks that show and select a unit), the unit
		/// information, and the party buttons and character list of the formation.
		/// </summary>
		static GameObject StoneObjects()
		{
			GameObject stone = SceneObjects.Build("StoneCanvas", null, typeof(StoneControl));
			UnitListHandler units = stone.transform.Find("EventCanvas/unitList").GetComponent<UnitListHandler>();
			units.dataInfo = SceneObjects.Info<UnitInfoHandler>(SceneObjects.Build("unitInfo", stone.transform.Find("EventCanvas"), typeof(UnitInfoHandler)).transform);
			units.dataInfo.gameObject.SetActive(true);
			foreach (GameObject block in SceneObjects.Blocks(units.transform, 12, typeof(UnitListBlockHandler), typeof(UnitInfoReceiver)))
			{
				SceneObjects.Set(block.GetComponent<UnitInfoReceiver>(), "_ExpanderData", block.GetComponent<ExpanderData>());
				SceneObjects.Set(block.GetComponent<UnitInfoReceiver>(), "_infoHandlerBase", units.dataInfo);
			}
			SceneObjects.Set(units.transform.Find("modes").GetComponent<ValueTabSwitchControl>(), "_enables", "111111111111111111111111");

			GameObject party = SceneObjects.Build("party", stone.transform.Find("EventCanvas"), typeof(CharaPartyHandler));
			var buttons = Enumerable.Range(0, 5).Select(i => SceneObjects.Build("button" + i, party.transform, typeof(ButtonExpander))).ToArray();
			foreach (GameObject b in buttons) { b.SetActive(true); }
			SceneObjects.Set(party.GetComponent<CharaPartyHandler>(), "_buttons", buttons.Select(b => b.GetComponent<ButtonExpander>()).ToArray());
			// the formation swaps the two chosen places of the player's party
			var swap = new CharaPartyHandler.CharaPartyHandlerEvent();
			swap.AddListener(FunctionDataSet.Instance.partyDataF.SetPartyData);
			SceneObjects.Set(party.GetComponent<CharaPartyHandler>(), "_OnSetEvent", swap);
			party.SetActive(true);

			GameObject charas = SceneObjects.Build("charaList", stone.transform.Find("EventCanvas"), typeof(CharaListHandler));
			CharaListHandler list = charas.GetComponent<CharaListHandler>();
			list.dataInfo = SceneObjects.Info<CharaInfoHandler>(SceneObjects.Build("charaInfo", charas.transform, typeof(CharaInfoHandler)).transform);
			list.unitInfo = SceneObjects.Info<UnitInfoHandler>(SceneObjects.Build("unitInfo", charas.transform, typeof(UnitInfoHandler)).transform);
			list.dataInfo.gameObject.SetActive(true);
			list.unitInfo.gameObject.SetActive(true);
			SceneObjects.Blocks(charas.transform, 8, typeof(CharaListBlockHandler));
			charas.SetActive(true);
			return stone;
		}

		static void Click(GameObject go)
		{
			var pointer = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, clickCount = 1 };
			ExecuteEvents.Execute(go, pointer, ExecuteEvents.pointerEnterHandler);
			ExecuteEvents.Execute(go, pointer, ExecuteEvents.pointerClickHandler);
		}

		static GameObject[] Blocks(Component list)
		{
			return (GameObject[])SceneObjects.Get(list.transform.Find("List").GetComponent<ValueGameObjectListControl>(), "_block");
		}

		static string[] Shown(Component list)
		{
			return Blocks(list).Select(b => b.GetComponent<ExpanderData>().Get<StatusData>()?.name).Where(n => n != null).ToArray();
		}

		[Fact]
		public void TheUnitListShowsTheUnitsAndTheFormationKeepsAFavouriteAndAPartySwap()
		{
			using (var run = new SceneRun("Town"))
			{
				var user = UserDataSet.Save;
				user.itemData.GetItem("g0001").open = true;     // the crest of the fire god: its unit joins
				FunctionDataSet.Instance.partyDataF.SetPartyData(user.partys.player, 0, user.divisions.player[0]);
				FunctionDataSet.Instance.partyDataF.SetPartyData(user.partys.player, 1, user.divisions.player[1]);

				GameObject stone = StoneObjects();
				run.Open<StoneControl>(stone);
				UnitListHandler units = stone.transform.Find("EventCanvas/unitList").GetComponent<UnitListHandler>();
				Assert.Equal(new[] { "炎の創神" }, Shown(units));

				// the unit chosen: its status shows
				Click(Blocks(units)[0]);
				var status = (StatusData)units.dataInfo.Stack;
				Assert.Equal("g0001", status.id);
				var hp = (ValueControl)SceneObjects.Get(units.dataInfo, "_hp");
				Assert.Equal(status.hp.now, hp.value1);
				Assert.True(status.hp.now > 0);

				// the favourite mark set is kept in the unit's data and shown again
				Assert.False(status.bookmark);
				units.OnSetBookmark(true);
				Assert.True(user.unitData.soushin.Single(u => u.id == "g0001").favorite);
				Assert.True(((StatusData)units.dataInfo.Stack).bookmark);

				// two party places chosen one after the other swap; a place chosen twice is let go
				CharaListHandler charas = stone.transform.Find("EventCanvas/charaList").GetComponent<CharaListHandler>();
				charas.StartSetData();
				Assert.Equal(new[] { "レオン", "セシル" }, Shown(charas));
				GameObject[] places = stone.transform.Find("EventCanvas/party").GetComponentsInChildren<ButtonExpander>().Select(b => b.gameObject).ToArray();
				Click(places[0]);
				Click(places[0]);
				Click(places[1]);
				charas.GetItemsDataPage();
				Assert.Equal(new[] { "レオン", "セシル" }, Shown(charas));
				Click(places[0]);
				charas.GetItemsDataPage();
				Assert.Equal(new[] { "セシル", "レオン" }, Shown(charas));
				Assert.Empty(run.Errors);
			}
		}

		/// <summary>A block dragged from its list and dropped on a slot (DrugExpander, DropReciever), as the player does.</summary>
		static void DragAndDrop(GameObject block, GameObject slot)
		{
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
				DrugExpander drag = b.AddComponent<DrugExpander>();
				SceneObjects.Set(drag, "_DrugTarget", b);
				SceneObjects.Set(drag, "_expanderData", b.GetComponent<ExpanderData>());
			}
		}

		static GameObject Slot(Transform parent, UnityEngine.Events.UnityAction<ButtonEventData> onDrop)
		{
			GameObject slot = SceneObjects.Build("slot", parent, typeof(DropReciever), typeof(UnitSetInfoReceiver));
			var drop = new ExpanderButtonEvent();
			drop.AddListener(onDrop);
			SceneObjects.Set(slot.GetComponent<DropReciever>(), "m_OnDrop", drop);
			slot.SetActive(true);
			return slot;
		}

		[Fact]
		public void AUnitAndAnEquipmentDroppedOnACharaAreKeptInItsDivision()
		{
			using (var run = new SceneRun("Town"))
			{
				var user = UserDataSet.Save;
				user.itemData.GetItem("g0001").open = true;
				var status = new StatusJunctionFunction();
				DivisionData leon = user.divisions.player[0];

				// the unit shift panel: the chara's units to choose from; the scene hands a set unit to the status junction
				GameObject shiftGo = SceneObjects.Build("unitShift", null, typeof(CharaUnitShiftHandler));
				UnitListHandler units = SceneObjects.Build("unitList", shiftGo.transform, typeof(UnitListHandler)).GetComponent<UnitListHandler>();
				units.dataInfo = SceneObjects.Info<UnitInfoHandler>(SceneObjects.Build("unitInfo", shiftGo.transform, typeof(UnitInfoHandler)).transform);
				SceneObjects.Set(units, "charaItem", true);
				Draggable(SceneObjects.Blocks(units.transform, 12, typeof(UnitListBlockHandler)));
				SceneObjects.Set(units.transform.Find("modes").GetComponent<ValueTabSwitchControl>(), "_enables", "111111111111111111111111");
				var shift = shiftGo.GetComponent<CharaUnitShiftHandler>();
				SceneObjects.Set(shift, "_infoHandler", units.dataInfo);
				SceneObjects.Set(shift, "_unitList", units);
				var onSet = new CharaUnitShiftHandler.HandlerEvent();
				onSet.AddListener((pos, o) => status.SetCharaToUnit(units.charaID, ((StatusData)o).id, pos));
				SceneObjects.Set(shift, "_OnSetEvent", onSet);
				GameObject slot = Slot(shiftGo.transform, shift.OnSetEvent);
				slot.GetComponent<UnitSetInfoReceiver>().pos = 1;
				units.gameObject.SetActive(true);
				units.dataInfo.gameObject.SetActive(true);
				shiftGo.SetActive(true);

				shift.OnSetBaseChara(status.GetCharaStatus(leon));
				Assert.Equal(new[] { "炎の創神" }, Shown(units));
				GameObject block = Blocks(units)[0];
				Transform list = block.transform.parent;
				DragAndDrop(block, slot);
				Assert.Same(list, block.transform.parent);
				Assert.Equal("g0001", leon.units[2]?.id);
				Assert.Equal("g0001", status.GetCharaStatus(leon).unitlist[1]?.id);

				// the equipment shift panel: the items the chara may equip; the scene hands a set item to the status junction
				GameObject itemShiftGo = SceneObjects.Build("itemShift", null, typeof(CharaItemShiftHandler));
				GameObject shop = ShopTests.ShopObjects();
				ItemListHandler items = shop.transform.Find("EventCanvas/itemList").GetComponent<ItemListHandler>();
				SceneObjects.Set(items, "charaItem", true);
				GameObject[] itemBlocks = (GameObject[])SceneObjects.Get(items.transform.Find("List").GetComponent<ValueGameObjectListControl>(), "_block");
				Draggable(itemBlocks);
				var itemShift = itemShiftGo.GetComponent<CharaItemShiftHandler>();
				SceneObjects.Set(itemShift, "_infoHandler", items.dataInfo);
				SceneObjects.Set(itemShift, "_itemList", items);
				var onEquip = new CharaItemShiftHandler.HandlerEvent();
				onEquip.AddListener(o => status.SetCharaToEquip(items.charaID, ((ItemsData)o).id));
				SceneObjects.Set(itemShift, "_OnSetEvent", onEquip);
				GameObject equipSlot = Slot(itemShiftGo.transform, itemShift.OnSetEvent);
				shop.SetActive(true);
				itemShiftGo.SetActive(true);
				itemShift.OnSetBaseChara(status.GetCharaStatus(leon));
				Assert.Equal(new[] { "a0001", "e0001" }, itemBlocks.Select(b => b.GetComponent<ExpanderData>().Get<ItemsData>()?.id).Where(id => id != null));
				DragAndDrop(itemBlocks[1], equipSlot);
				Assert.Equal("e0001", leon.units[(int)E_UNITOBJECT.EQUIP]?.id);
				Assert.Empty(run.Errors);
			}
		}
	}
}
