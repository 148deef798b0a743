/*
 * Modal controller of the unit screen. On the first open, OnOpen fills the character list and
 * plays the front view's open motion; if the screen is already shown, it only unlocks input.
 * OnClose locks input before the close motion. Each OnSet callback writes the change through the
 * data functions, reloads the affected list pages, and then redraws the shift panel from the
 * StatusData on the character list's stack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CoreSystem;
using FunctionSets;
using ShopScene;

namespace UnitScene
{
	/// <summary>
	/// ユニット画面の制御コントロール
	/// </summary>
	public class UnitControl : ControlBase, IModalStartDelay
	{
		[SerializeField, SetComponent("EventCanvas/charaList")]
		CharaListHandler	_charaList;
		[SerializeField, SetComponent("EventCanvas/unitShift/unitList")]
		UnitListHandler		_unitList;
		[SerializeField, SetComponent("EventCanvas/itemShift/itemList")]
		ItemListHandler		_itemList;
		[SerializeField, SetComponent("EventCanvas/unitShift")]
		CharaUnitShiftHandler	_unitShift;
		[SerializeField, SetComponent("EventCanvas/itemShift")]
		CharaItemShiftHandler	_itemShift;

		void Start()
		{
			CoreModalControl.Instance.ActiveModal(gameObject);
		}

		public override System.Collections.IEnumerator OnOpen()
		{
			// A repeated open while shown neither refills the list nor replays the motion.
			if(IsShow)
			{
				OnUnlockInput();
			}
			else
			{
				IsShow = true;
				_charaList.StartSetData();
				if(_FrontView != null)
				{
					yield return _FrontView.OpenMotion();
				}
				OnUnlockInputFirst();
			}
			yield break;
		}
		public override System.Collections.IEnumerator OnClose()
		{
			IsShow = false;
			OnlockInput();
			if(_FrontView != null)
			{
				yield return _FrontView.CloseMotion(0.2f);
			}
			yield break;
		}
		public override void OnKeyUpdate()
		{
		}

		// パーティの位置の入れ替え (CharaPartyHandler)
		public void OnSetParty(int pos, int pos2)
		{
			FunctionDataSet.Instance.partyDataF.SetPartyData(pos, pos2);
			_charaList.GetItemsDataPage();
		}

		// キャラにユニットをセット (CharaUnitShiftHandler)
		public void OnSetUnit(int pos, object o)
		{
			// o must be a StatusData; its id is joined to the unit list's character at slot pos.
			// The unit list is reloaded before the character list, and the shift view is redrawn
			// last from the refreshed stack.
			new StatusJunctionFunction().SetCharaToUnit(_unitList.charaID, ((StatusData)o).id, pos);
			_unitList.GetItemsDataPage();
			_charaList.GetItemsDataPage();
			_unitShift.ViewData(_charaList.dataInfo.GetStackData<StatusData>());
		}

		// キャラに装備をセット (CharaItemShiftHandler)
		public void OnSetEquip(object o)
		{
			// o must be an ItemsData; it is equipped on the item list's character, and the pages
			// are refreshed in the same order as for units.
			new StatusJunctionFunction().SetCharaToEquip(_itemList.charaID, ((ItemsData)o).id);
			_itemList.GetItemsDataPage();
			_charaList.GetItemsDataPage();
			_itemShift.ViewData(_charaList.dataInfo.GetStackData<StatusData>());
		}
	}
}
