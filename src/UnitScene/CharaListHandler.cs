/*
 * Drives the paged character list: it loads the whole character status list, splits it into pages
 * the size of the block list, and hands each block one entry plus the current tab number. It also
 * keeps the character info panel in step after a reload. GetItemsData must run before any SetData,
 * since SetData reads dataList.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;
using StatusJunctionFunction = FunctionSets.StatusJunctionFunction;

namespace UnitScene
{
	/// <summary>
	/// キャラクターステータスハンドラー
	/// </summary>
	public class CharaListHandler : CoreMonoBehaviour, IListBlock {
		[SerializeField]
		public CharaInfoHandler dataInfo;
		[SerializeField]
		public UnitInfoHandler unitInfo;
		[SerializeField, SetComponent("modes")]
		private ValueTabControl _tabs;
		[SerializeField, SetComponent("modes/pages")]
		private ValuePagesControl _pages;
		[SerializeField, SetComponent("List")]
		private ValueGameObjectListControl _blocks;
		public StatusJunction.StatusDataList dataList;


		/// <summary>
		/// Reads and writes the tab control's page directly; the tab number is also the display
		/// type passed to each block.
		/// </summary>
		public int tab {
			get {
				return _tabs.page;
			}
			set {
				_tabs.page = value;
			}
		}


		/// <summary>
		/// Starts with both info panels hidden and the first tab selected.
		/// </summary>
		void Awake () {
			dataInfo.OnHide();
			unitInfo.OnHide();
			_tabs.SetPage(0);
		}
		
		void OnDestroy () {
		}

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		// データをセットする
		public void StartSetData () {
			// Reloads the list and shows the first page.
			GetItemsDataPage(0);
		}

		// 全部リスト
		public void GetItemsDataPage() {
			GetItemsData();
			SetData();

			// After a reload, the info panel may still hold an old object; the entry with the same
			// id is looked up in the new list and shown in its place. If that id is gone the panel
			// is left as is.
			StatusData sd = dataInfo.GetStackData<StatusData>();
			if(sd != null) {
				StatusData ndata = dataList.Find(a => a != null && a.id == sd.id);
				if(ndata != null) {
					dataInfo.SetShowStack(ndata);
				}
			}
		}

		// 全部リスト
		public void GetItemsDataPage(int pn) {
			GetItemsData();
			// The page is set before SetData() so that it draws the requested page.
			_pages.page = pn;
			SetData();
		}

		// 全部リスト
		public void GetItemsData() {
			StatusJunctionFunction listData = new StatusJunctionFunction();
			dataList = listData.GetCharaStatusList();
		}

		// ブロックにデータを与える（カレントページ）
		public void SetData() {
			SetData(_pages.page);
		}

		// ブロックにデータを与える
		public void SetData(int pn) {
			// The page count uses integer division: with 25 entries and 10 blocks it is 2.
			int maa = dataList.Count / _blocks.Count;
			_pages.max = maa;
			for(int i=0; i<_blocks.Count; i++) {
				// Block i on page pn shows entry pn * blockCount + i; with 10 blocks, page 2
				// covers entries 20 to 29, and blocks past the end of the list are cleared with
				// null.
				int n = (pn * _blocks.Count) + i;
				CharaListBlockHandler clblock = _blocks[i].GetComponent<CharaListBlockHandler>();
				if(n < dataList.Count) {
					clblock.SetData(dataList[n]);
				}
				else {
					clblock.SetData(null);
				}
				clblock.SetType(_tabs.page);
			}
			// ビューの更新処理
			dataInfo.UpdateData();
		}

		// データを与える
		public void ClearData() {
			dataInfo.ViewClear();
		}

		// セレクト
		public void OnSelect(ButtonEventData e) {
		}
		// ページネーション切り替え
		public void OnPage(int n) {
			// ページを変更する
			SetData(n);
		}
		// Tabs切り替え
		public void OnTabs(int n) {
			// The tab number n is not used; the current page is redrawn and each block reads the
			// tab from _tabs.page.
			SetData(_pages.page);
		}
	}
}
