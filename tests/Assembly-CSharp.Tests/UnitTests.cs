using System.Linq;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;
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
	}
}
