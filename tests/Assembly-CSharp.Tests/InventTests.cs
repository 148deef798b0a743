/*
 * Builds the inventory and town objects by hand and opens the inventory through the town's bottom
 * menu, as the game does. TownObjects and OpenInventory are internal so other test classes can
 * reuse them; InfoTests opens the town this way. The test places two divisions in the party and
 * adds herbs before the inventory opens. It then checks the lists and an item used on a party
 * member.
 */
using System;
using System.Linq;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;
using ShopScene;
using UnitScene;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GameTests
{
	public class InventTests
	{
		/// <summary>
		/// The inventory scene's root: its control with the characters, units, items and game data panels, their lists and
		/// information panels linked as the scene links them.
		/// </summary>
		static GameObject InventObjects()
		{
			GameObject invent = SceneObjects.Build("InventScene", null, typeof(InventControl));
			Transform back = invent.transform.Find("BackPanel");
			// The bottom menu gets the shared FrontImageObject asset.
			SceneObjects.Set(back.Find("SceneBottom").GetComponent<InventSceneBottomMenuHandler>(), "_frontImageObject", SceneObjects.Asset(typeof(FrontImageObject)));

			Transform chara = back.Find("chara");
			CharaListHandler charaList = chara.Find("charaList").GetComponent<CharaListHandler>();
			charaList.dataInfo = SceneObjects.Info<CharaInfoHandler>(chara.Find("charaInfo2"));
			charaList.unitInfo = SceneObjects.Info<UnitInfoHandler>(chara.Find("unitInfo2"));
			// Eight character blocks; the unit and item lists below get twelve each.
			SceneObjects.Blocks(charaList.transform, 8, typeof(CharaListBlockHandler));

			Transform unit = back.Find("unit");
			UnitListHandler unitList = unit.Find("unitList").GetComponent<UnitListHandler>();
			unitList.dataInfo = SceneObjects.Info<UnitInfoHandler>(unit.Find("unitInfo"));
			SceneObjects.Blocks(unitList.transform, 12, typeof(UnitListBlockHandler));

			Transform item = back.Find("item");
			ItemListHandler itemList = item.Find("itemList").GetComponent<ItemListHandler>();
			itemList.dataInfo = SceneObjects.Info<ItemInfoHandler>(item.Find("ItemInfo"));
			SceneObjects.Set(itemList.transform.Find("filters").GetComponent<ValueTabSwitchControl>(), "_enables", "111111111111111111111111");
			SceneObjects.Blocks(itemList.transform, 12, typeof(ItemListBlockHandler));

			SceneObjects.Info<OrderScene.OrderInfoHandler>(back.Find("data/orderInfo"));
			return invent;
		}

		/// <summary>The town (FrontScene): its control, the bottom menu and the party at its side.</summary>
		internal static GameObject TownObjects()
		{
			GameObject town = SceneObjects.Build("FrontCanvas", null, typeof(FrontScene.FrontControl));
			var control = town.GetComponent<FrontScene.FrontControl>();
			SceneObjects.Set(control, "_frontImageObject", SceneObjects.Asset(typeof(FrontImageObject)));
			SceneObjects.Set(control, "_charaImage", SceneObjects.Build("chara", town.transform, typeof(UnityEngine.UI.Image)).GetComponent<UnityEngine.UI.Image>());
			SceneObjects.Set(town.transform.Find("SceneBottomCanvas").GetComponent<SceneBottomMenuHandler>(), "_frontImageObject", SceneObjects.Asset(typeof(FrontImageObject)));
			return town;
		}

		/// <summary>
		/// Reads the list's private _block objects and returns each block's data of type T,
		/// dropping blocks that hold none, so only filled entries count.
		/// </summary>
		static T[] Shown<T>(GameObject invent, string list) where T : class
		{
			var blocks = (GameObject[])SceneObjects.Get(invent.transform.Find("BackPanel/" + list + "/List").GetComponent<ValueGameObjectListControl>(), "_block");
			return blocks.Select(b => b.GetComponent<ExpanderData>().Get<T>()).Where(d => d != null).ToArray();
		}

		/// <summary>The town is open; its bottom menu opens the inventory scene (loaded with its objects).</summary>
		internal static GameObject OpenInventory(SceneRun run)
		{
			GameObject town = TownObjects();
			run.Open<FrontScene.FrontControl>(town);
			GameObject invent = null;
			// The scene's objects are built only when InventScene itself loads, then activated so
			// they run.
			Action<Scene, LoadSceneMode> loaded = (sc, mode) => { if (sc.name == "InventScene") { invent = InventObjects(); invent.SetActive(true); } };
			SceneManager.sceneLoaded += loaded;
			try
			{
				InventControl.isLoad = false;
				town.transform.Find("SceneBottomCanvas").GetComponent<SceneBottomMenuHandler>().ToInvent(null);
				// Waits until the inventory exists and is the standby modal. Any logged errors
				// become the failure message.
				Assert.True(run.RunUntil(() => invent != null && run.Modal.IsStandby && run.Modal.avtiveGameObject == invent), string.Join("\n", run.Errors));
			}
			finally { SceneManager.sceneLoaded -= loaded; }
			return invent;
		}

		[Fact]
		public void TheInventoryShowsThePartyAndItemsAndAnItemUsedOnAUnitHealsIt()
		{
			using (var run = new SceneRun("Town"))
			{
				var user = UserDataSet.Save;
				// Divisions 0 and 1 fill slots 0 and 1, so the character list shows Leon and Cecil
				// in that order.
				FunctionDataSet.Instance.partyDataF.SetPartyData(user.partys.player, 0, user.divisions.player[0]);
				FunctionDataSet.Instance.partyDataF.SetPartyData(user.partys.player, 1, user.divisions.player[1]);
				new ItemsJunctionFunction().AddItem("i6000", 3);
				new ItemsJunctionFunction().AddItem("i6011", 1);

				GameObject invent = OpenInventory(run);
				Assert.Equal(new[] { "レオン", "セシル" }, Shown<StatusData>(invent, "chara/charaList").Select(d => d.name));
				ItemListHandler items = invent.transform.Find("BackPanel/item/itemList").GetComponent<ItemListHandler>();
				// The use tab must be selected for the herb to appear in the list.
				items.OnSetTab((int)ItemsJunction.FindType.use);
				Assert.Equal(3, Shown<ItemsData>(invent, "item/itemList").Single(d => d.id == "i6000").count);

				// a herb used on the wounded Cecil (not the hero, who is the user) heals Cecil and is spent; the list shows one less
				DataSet.DivisionData leader = user.partys.player.division[0], cecil = user.partys.player.division[1];
				leader.hp.now = cecil.hp.now = 1;
				Assert.True(FunctionSet.Instance.itemUse.OnExecUsed("i6000", 1, "c1001"));
				Assert.Equal((1, true), (leader.hp.now, cecil.hp.now > 1));
				// The page is read again, so the list shows the spent herb.
				items.GetItemsDataPage();
				Assert.Equal(2, Shown<ItemsData>(invent, "item/itemList").Single(d => d.id == "i6000").count);
				// a revive brings the fallen Cecil back
				cecil.hp.now = 0;
				Assert.True(FunctionSet.Instance.itemUse.OnExecUsed("i6011", 1, "c1001"));
				// The leader's hp stays 1, showing that the revive also went only to Cecil.
				Assert.Equal((1, false), (leader.hp.now, cecil.DEATH));
				Assert.Empty(run.Errors);
			}
		}
	}
}
