/*
 * Drives the character grid: it loads all character statuses and fills the grid cells in order,
 * one entry per cell with no paging. It keeps the info panel pointing at a current object after a
 * reload and can pick a first entry when nothing is selected. GetItemsData must run before
 * SetData, GetNewItems or SetFirstStack, as they all read dataList.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using UnityEngine.Events;
using TMPro;
using FunctionSets;

namespace UnitScene
{
	/// <summary>
	/// キャラマトリックスハンドラー
	/// </summary>
	public class CharaMatrixHandler : CoreMonoBehaviour, IListBlock {
		[SerializeField]
		public CharaInfoHandler dataInfo;
		[SerializeField, SetComponent("List")]
		private ValueGameObjectListControl _blocks;
		public StatusJunction.StatusDataList dataList;


		void Awake () {
			// The info panel starts hidden.
			dataInfo.OnHide();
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
			GetItemsData();
			SetData();
		}

		// 全部リスト
		public void GetItemsDataPage() {
			GetItemsData();
			SetData();

			// After a reload the info panel's held object is swapped for the entry with the same
			// id from the new list, so it shows fresh values.
			StatusData sd = dataInfo.GetStackData<StatusData>();
			if(sd != null) {
				StatusData ndata = dataList.Find(a => a != null && a.id == sd.id);
				if(ndata != null) {
					dataInfo.SetShowStack(ndata);
				}
			}
		}

		// 全部リスト
		public void GetItemsData() {
			StatusJunctionFunction listData = new StatusJunctionFunction();
			dataList = listData.GetCharaStatusList();
		}

		// 新しいオブジェクトを取得する
		public StatusData GetNewItems(string id) {
			// Returns the first non-null entry whose id matches, or null when there is none.
			return dataList.Find(a => a != null && a.id == id);
		}

		// ブロックにデータを与える
		public void SetData() {
			for(int i=0; i<_blocks.Count; i++) {
				// Cell i always shows entry i, so entries beyond the cell count are not shown.
				int n = i;
				CharaMatrixBlockHandler clblock = _blocks[i].GetComponent<CharaMatrixBlockHandler>();
				if(n < dataList.Count) {
					clblock.SetData(dataList[n]);
				}
				else {
					clblock.SetData(null);
				}
				clblock.SetIndexData(n);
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

		// データの中から、nullを省いたデータを返す
		public StatusJunction.StatusDataList GetEnableData() {
			// Builds a new list holding the non-null entries in their original order; dataList
			// itself is left unchanged.
			StatusJunction.StatusDataList nd = new StatusJunction.StatusDataList();

			if(dataList.Count > 0) {
				for(int i=0; i<dataList.Count; i++) {
					if(dataList[i] != null) {
						nd.Add(dataList[i]);
					}
				}
			}

			return nd;
		}

		// 選択状態になかったら、初期値を入れる
		public void SetFirstStack() {
			// Only acts when nothing is held yet, so an existing selection is kept; the first
			// non-null entry is then shown.
			if(dataList.Count > 0 && !dataInfo.IsStack) {
				StatusJunction.StatusDataList ndata = GetEnableData();
				dataInfo.SetShowStack(ndata[0]);
			}
		}
	}
}
