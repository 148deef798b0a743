/*
 * Tests the shop's item making on a shop canvas built with SceneObjects: item list blocks, the
 * information panel and the edit panel, linked to one another, with a "done" button that calls
 * OnItemCreate. Tests open the shop in the town, switch to the use tab, pick the potion's block by
 * a simulated pointer click and press done. They then check the gold, the herb count and the
 * potions made. Block finds a list block by the item id its ExpanderData holds, and Count reads
 * the held number.
 */
using System.Collections.Generic;
using System.Linq;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;
using ShopScene;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace GameTests
{
	public class ShopTests
	{
		/// <summary>
		/// The shop scene: its control, the item list (blocks that show and select an item), the item information and the
		/// workshop panel whose "done" button makes the item (the scene's links and buy counts set as the scene holds them).
		/// </summary>
		internal static GameObject ShopObjects(int blocks = 12)
		{
			GameObject shop = SceneObjects.Build("ShopCanvas", null, typeof(ShopControl));
			ItemListHandler list = shop.transform.Find("EventCanvas/itemList").GetComponent<ItemListHandler>();
			ItemInfoHandler info = shop.transform.Find("EventCanvas/itemInfo").GetComponent<ItemInfoHandler>();
			ItemEditHandler edit = shop.transform.Find("EventCanvas/controlpanel").GetComponent<ItemEditHandler>();
			var items = new GameObject[blocks];
			for (int i = 0; i < blocks; i++)
			{
				// Each block holds an ItemListBlockHandler and an ItemInfoReceiver, and the
				// receiver is linked to the block's own ExpanderData and to the information
				// handler.
				items[i] = SceneObjects.Build("Block" + i, list.transform.Find("List"), typeof(ItemListBlockHandler), typeof(ItemInfoReceiver));
				SceneObjects.Set(items[i].GetComponent<ItemInfoReceiver>(), "_ExpanderData", items[i].GetComponent<ExpanderData>());
				SceneObjects.Set(items[i].GetComponent<ItemInfoReceiver>(), "_infoHandlerBase", info);
				items[i].SetActive(true);
			}
			SceneObjects.Set(list.transform.Find("List").GetComponent<ValueGameObjectListControl>(), "_block", items);
			SceneObjects.Set(list.transform.Find("filters").GetComponent<ValueTabSwitchControl>(), "_enables", "111111111111111111111111");
			list.dataInfo = info;
			SceneObjects.Set(info, "_itemEdit", edit);
			SceneObjects.Set(info, "_OnShow", true);
			SceneObjects.Set(info, "_info", info.transform.Find("panel").gameObject);
			SceneObjects.Set(edit, "_itemList", list);
			SceneObjects.Set(edit, "_itemInfo", info);
			// The buy-count control steps through 1, 5 and 10.
			SceneObjects.Set(edit.transform.Find("buycount").GetComponent<ValueCountUpControl>(), "values", new[] { 1, 5, 10 });
			GameObject done = SceneObjects.Build("done", edit.transform, typeof(ButtonExpander));
			// The done button's click calls the edit handler's OnItemCreate; it is stored in _done
			// and given a stub button image table.
			done.GetComponent<ButtonExpander>().AddClick(edit.OnItemCreate);
			done.SetActive(true);
			SceneObjects.Set(edit, "_done", done.GetComponent<ButtonExpander>());
			SceneObjects.Set(edit, "_buttonImage", SceneObjects.Asset(typeof(ButtonImageSoundObject)));
			return shop;
		}

		static void Click(GameObject go)
		{
			// Sends pointer enter and then click with the left button, as a mouse would.
			var pointer = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left, clickCount = 1 };
			ExecuteEvents.Execute(go, pointer, ExecuteEvents.pointerEnterHandler);
			ExecuteEvents.Execute(go, pointer, ExecuteEvents.pointerClickHandler);
		}

		static GameObject Block(GameObject shop, string id)
		{
			var blocks = (GameObject[])SceneObjects.Get(shop.transform.Find("EventCanvas/itemList/List").GetComponent<ValueGameObjectListControl>(), "_block");
			// First throws if no block shows the item; blocks that hold no ItemsData are skipped
			// by ?.
			return blocks.First(b => b.GetComponent<ExpanderData>().Get<ItemsData>()?.id == id);
		}

		static int Count(string id) { return UserDataSet.Save.itemData.GetItem(id).COUNT; }

		[Fact]
		public void BuyingAnItemTakesItsGoldAndMaterialsUntilTheGoldIsShort()
		{
			using (var run = new SceneRun("Town"))
			{
				var resource = UserDataSet.Save.gameData.resource;
				// With 100 gold and 6 herbs, each potion costs 50 gold and 2 herbs: gold goes 100,
				// 50, 0 and herbs go 6, 4, 2.
				resource[0] = 100;
				resource[1] = 0;
				new ItemsJunctionFunction().AddItem("i6000", 6);
				int potions = Count("i6001");

				GameObject shop = ShopObjects();
				run.Open<ShopControl>(shop);
				ButtonExpander done = shop.transform.Find("EventCanvas/controlpanel/done").GetComponent<ButtonExpander>();

				// on the tab of the items for use, the potion is chosen: its price (50 gold, 2 herbs) is shown
				shop.transform.Find("EventCanvas/itemList").GetComponent<ItemListHandler>().OnSetTab((int)ItemsJunction.FindType.use);
				Click(Block(shop, "i6001"));
				var info = shop.transform.Find("EventCanvas/itemInfo").GetComponent<ItemInfoHandler>();
				Assert.Equal("i6001", ((ItemsData)info.Stack).id);
				var gold = (ValueControl)SceneObjects.Get(shop.transform.Find("EventCanvas/controlpanel").GetComponent<ItemEditHandler>(), "_gold");
				// The gold control shows 50 needed against the 100 held.
				Assert.Equal(new[] { 50.0, 100.0 }, new[] { gold.value1, gold.value2 });
				Assert.True(done.interactable);

				Click(done.gameObject);
				Assert.Equal(50, resource[0]);
				Assert.Equal(4, Count("i6000"));
				Assert.Equal(potions + 1, Count("i6001"));

				Click(done.gameObject);
				Assert.Equal(0, resource[0]);
				Assert.Equal(potions + 2, Count("i6001"));

				// no gold left: the button is shut and a click makes nothing
				Assert.False(done.interactable);
				Click(done.gameObject);
				Assert.Equal(0, resource[0]);
				Assert.Equal(2, Count("i6000"));
				Assert.Equal(potions + 2, Count("i6001"));
				Assert.Empty(run.Errors);
			}
		}

		[Fact]
		public void APurchaseShortOfMaterialsIsRefusedThoughTheGoldIsThere()
		{
			using (var run = new SceneRun("Town"))
			{
				// There is ample gold but only one herb, against the two the potion needs.
				UserDataSet.Save.gameData.resource[0] = 500;
				new ItemsJunctionFunction().AddItem("i6000", 1);
				int potions = Count("i6001");
				GameObject shop = ShopObjects();
				run.Open<ShopControl>(shop);
				shop.transform.Find("EventCanvas/itemList").GetComponent<ItemListHandler>().OnSetTab((int)ItemsJunction.FindType.use);
				Click(Block(shop, "i6001"));

				ButtonExpander done = shop.transform.Find("EventCanvas/controlpanel/done").GetComponent<ButtonExpander>();
				// The shortage shuts the button, and a click changes neither the gold, the herbs
				// nor the potions.
				Assert.False(done.interactable);
				Click(done.gameObject);
				Assert.Equal(500, UserDataSet.Save.gameData.resource[0]);
				Assert.Equal(1, Count("i6000"));
				Assert.Equal(potions, Count("i6001"));
				Assert.Empty(run.Errors);
			}
		}
	}
}
