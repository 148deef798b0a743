/*
 * Loads the item list, filters it by the current tab, then narrows it by the filter switches and
 * sorts it. It lays the result out six items per page over the block objects. GetItemsData fetches
 * all items, or only one character's items when charaItem is set. SetData redraws from that cached
 * dataList, so data changes show only after GetItemsData runs again. Tab changes go back to page
 * zero, and every redraw asks the info handler to update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem.Expander;
using CoreSystem;
using FunctionSets;

namespace ShopScene
{
	/// <summary>
	/// アイテムリストハンドラ
	/// </summary>
	public class ItemListHandler : CoreMonoBehaviour, IListBlock
	{
		[SerializeField]
		public ItemInfoHandler dataInfo;
		[SerializeField, SetAsset("EquipImageObjects")]
		EquipImageObject			_equipsImage;

		public ItemsJunction.ItemsList dataList;

		[SerializeField, SetComponent("panel/pages")]
		ValueTabControl _tabs;
		[SerializeField, SetComponent("panel/pages")]
		ValuePagesBaseControl _pages;
		[SerializeField, SetComponent("List")]
		ValueGameObjectListControl _blocks;
		[SerializeField, SetComponent("filters/Sort")]
		ValueSortUpControl _sorts;
		[SerializeField, SetComponent("filters")]
		ValueTabSwitchControl _switch;
		[SerializeField, SetComponent("Count")]
		ValueControl _count;
		int filterIndex;
		//装備のみ所持キャラに表示
		[SerializeField]
		bool charaItem;
		/// <summary>
		/// Character id used by GetItemsData when charaItem is set.
		/// </summary>
		public string charaID = string.Empty;

		/// <summary>
		/// The current tab; SetData casts it to the filter type.
		/// </summary>
		public int tab
		{
			get{
				return _tabs.page;
			}set{
				_tabs.page = value;
			}
		}

		void Awake()
		{
		}

		void OnDestroy()
		{
		}

		void Start()
		{
			dataInfo.ViewClear();
		}

		void Update()
		{
		}

		/// <summary>
		/// リストを開く時のデータ呼び出し
		/// </summary>
		public void StartSetData(int n = 0)
		{
			if(_tabs != null) _tabs.page = n;
			GetItemsDataPage();
		}

		/// <summary>
		/// リストの表示
		/// </summary>
		public void GetItemsDataPage()
		{
			// Reloads the data, redraws the current page and clears the info selection, then
			// redraws the sort and switch controls.
			GetItemsData();
			GetItemsDataPage(_pages.page);
			_sorts.DrawUpdate();
			_switch.DrawUpdate();
		}

		/// <summary>
		/// リストの表示(P1から)
		/// </summary>
		public void ItemsDataPage()
		{
			// Goes back to the first page using the cached list, without reloading.
			_pages.page = 0;
			SetData();
			_sorts.DrawUpdate();
			_switch.DrawUpdate();
		}

		/// <summary>
		/// リストの表示
		/// </summary>
		/// <param name="pn">P.</param>
		public void GetItemsDataPage(int pn)
		{
			_pages.page = pn;
			SetData();
			// The info selection is cleared after each such redraw.
			dataInfo.ClearStack();
		}

		/// <summary>
		/// アイテム取得
		/// </summary>
		public FunctionSets.ItemsData GetNewItems(string id)
		{
			// Returns null when no loaded item has that id.
			return dataList.Find(a => a != null && a.id == id);
		}

		/// <summary>
		/// アイテムのデータを取得
		/// </summary>
		public void GetItemsData()
		{
			ItemsJunctionFunction status = new ItemsJunctionFunction();
			if(charaItem) dataList = status.GetItemDataChar(charaID);
			else dataList = status.GetItemDataListAll();
		}

		public void OnSetTabs(int n)
		{
			if(_tabs != null) _tabs.page = n;

			// Hides the info panel and redraws the current page without reloading or resetting the
			// page.
			dataInfo.OnHide();
			SetData();
		}

		/// <summary>
		/// 表示タブ変更
		/// </summary>
		/// <param name="n">N.</param>
		public void OnSetTab(int n)
		{
			if(_tabs != null) _tabs.page = n;

			GetItemsDataPage(0);
		}

		/// <summary>
		/// 表示タブ変更（ボタン受付）
		/// </summary>
		/// <param name="e">e.</param>
		public void OnTab(int e)
		{
			// The argument is not read; the tab comes from the tab control.
			GetItemsDataPage(0);
		}

		/// <summary>
		/// A直リストの表示
		/// </summary>
		public void SetData()
		{
			SetData(_pages.page);
		}

		/// <summary>
		/// 直リストの表示
		/// </summary>
		/// <param name="pn">P.</param>
		public void SetData(int pn)
		{
			int tals = 0;
			int bn = 0;
			ItemsJunction.FindType find = (ItemsJunction.FindType)_tabs.page;
			ItemsJunctionFunction itemsfunc = new ItemsJunctionFunction();
			ItemsJunction.ItemsList il = itemsfunc.GetItemDataListFilter(dataList, find);
			//ページ無視の総数
			tals = il.Count;
			il = itemsfunc.GetUnitStatusListJobFavorite(il, _switch.GetEnables());
			il = itemsfunc.GetSort(il, _sorts.index);
			bn = il.Count;

			if(_count != null)
			{
				_count.value1 = bn;//リスト表示数
				_count.max1 = tals;//ページ無視の総数
			}
			int phn = _blocks.Count/6;
			// With 6 blocks, phn is 1. For 14 items, 14/6 is 2 with a remainder, so ps is 2 and
			// the pages run 0 to 2. For 12 items, ps is 2 minus 1, which is 1, giving pages 0 to
			// 1.
			int ps = il.Count/6 - ((il.Count%6 != 0) ? phn - 1 : phn);
			if(ps > 0)
			{
				_pages.max = ps;
			}
			else
			{
				_pages.max = 0;
			}
			for(int i = 0; i < _blocks.Count; i++)
			{
				// Block i on page pn shows item pn*6+i; for example, page 2, block 3 shows index
				// 15. Blocks past the end of the list are emptied, and every block needs an
				// ItemListBlockHandler.
				int li = pn*6+i;
				ItemListBlockHandler bh = _blocks[i].GetComponent<ItemListBlockHandler>();
				if(li < il.Count)
				{
					bh.SetData(il[li]);
				}
				else
				{
					bh.SetData(null);
				}
			}

			// Lets the info handler update after the blocks change.
			dataInfo.UpdateData();
		}

		/// <summary>
		/// データクリア
		/// </summary>
		public void ClearData()
		{
			dataInfo.ViewClear();
		}

		/// <summary>
		/// A selection from a block does nothing at this level.
		/// </summary>
		public void OnSelect(ButtonEventData e)
		{
		}

		/// <summary>
		/// ページ切り替え
		/// </summary>
		/// <param name="n">N.</param>
		public void OnPage(int n)
		{
			SetData(n);
		}
		public void OnPageUp()
		{
			// Moves one page and redraws from the cached list.
			_pages.page += 1;
			SetData();
		}
		public void OnPageDown()
		{
			_pages.page -= 1;
			SetData();
		}
	}
}
