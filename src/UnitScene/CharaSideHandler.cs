/*
 * Shows the front characters in five portrait slots along with the current and added standby
 * points. The character data is fetched again from StatusJunctionFunction on each call, and the
 * points come from the game info data.
 */
using UnityEngine;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;
using StatusJunctionFunction = FunctionSets.StatusJunctionFunction;

namespace UnitScene
{
	/// <summary>
	/// キャラサイドハンドラー
	/// </summary>
	public class CharaSideHandler : CoreMonoBehaviour {
		[SerializeField, SetComponent("Block{0}", 5)]
		private CharaSingleHandler[] _chara;
		[SerializeField]
		private ValueBarControl _spb;
		[SerializeField]
		private ValueBlockControl _sps;
		public StatusJunction.StatusDataList dataList;


		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		// 全部リスト
		public void GetItemsData() {
		}

		// キャラデータを参照する
		public void SetData() {
			// Both this method and UpdateSetData pass dataList, but the list is fetched again
			// inside SetData.
			SetData(dataList);
		}

		// キャラデータを更新して参照する
		public void UpdateSetData() {
			SetData(dataList);
		}

		// キャラデータを参照する
		public void SetData(StatusJunction.StatusDataList obj) {
			// まとめなおす
			StatusJunctionFunction jdata = new StatusJunctionFunction();
			// The argument is replaced by GetCharaStatusListFront, so what is passed in does not
			// change what is shown.
			obj = jdata.GetCharaStatusListFront();
			if(obj != null) {
				for(int i=0; i<_chara.Length; i++) {
					// Entries that are null or lack an id clear their slot; the list is read by
					// slot index, once per slot.
					if(obj[i] != null && !string.IsNullOrEmpty(obj[i].id)) {
						_chara[i].ViewData(obj[i]);
					}
					else {
						_chara[i].ViewData(null);
					}
				}
				// ビューの画像更新
				if(_spb != null) {
					// スタンバイポイントを更新
					FunctionSets.GamedataJunctionFunction gamedata = new FunctionSets.GamedataJunctionFunction();
					FunctionSets.GameInfoData gameinfoData = gamedata.GetGameInfoData();
					// _spb is the only null check, so _sps must be bound whenever _spb is.
					_spb.value1 = gameinfoData.sp.now;
					_sps.value1 = gameinfoData.sp.add;
				}
			}
			else {
				// With no front list, every slot is cleared and both point values are set to 0.
				ClearData();
			}
		}

		// キャラデータを参照する
		public void ClearData() {
			for(int i=0; i<_chara.Length; i++) {
				_chara[i].ViewData(null);
			}
			// ビューの画像更新
			if(_spb != null) {
				_spb.value1 = 0;
				_sps.value1 = 0;
			}
		}
	}
}
