/*
 * Lets the user pick a base character and then place units from a unit list onto it. Choosing a
 * character shows it with its units and points the unit list at that character's id; set and
 * reject actions from the unit list are passed on as events holding a slot number and a unit, or
 * null for a reject. The info panel is hidden on each of these steps.
 */
using UnityEngine;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using UnityEngine.Events;
using FunctionSets;

namespace UnitScene
{
	/// <summary>
	/// キャラユニットシフトハンドラー
	/// </summary>
	public class CharaUnitShiftHandler : CoreMonoBehaviour {
		/// <summary>
		/// Both this field and _unit are bound to the same "chara" child.
		/// </summary>
		[SerializeField, SetComponent("chara")]
		protected CharaSingleHandler _chara;
		[SerializeField, SetComponent("chara")]
		protected CharaUnitHandler _unit;
		[SerializeField]
		protected UnitInfoHandler _infoHandler;
		[SerializeField]
		protected UnitListHandler _unitList;
		[SerializeField]
		private HandlerEvent _OnSetEvent;
		[SerializeField]
		private HandlerEvent _OnRejectEvent;

		void Awake () {
			// Starts with the character hidden, the unit slots cleared and the info panel hidden.
			ViewClear();
			_infoHandler.OnHide();
		}

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		public void ViewData(StatusData sd) {
			if(sd != null) {
				if(_chara != null) {
					_chara.gameObject.SetActive(true);
					_chara.ViewData(sd);
				}
				if(_unit != null) {
					// The unit view is given only the character's unit list.
					_unit.ViewData(sd.unitlist);
				}
			}
			else {
				ViewClear();
			}
		}

		public void ViewClear() {
			if(_chara != null) {
				_chara.gameObject.SetActive(false);
			}
			if(_unit != null) {
				// Passing null makes the unit view clear all four slots.
				_unit.ViewData(null);
			}
		}

		// 上化下化下から操作するデータ
		public void OnSetBaseChara(object da) {
			if(da != null) {
				// da must be a StatusData; any other type fails at this cast.
				StatusData sd = (StatusData)da;
				ViewData(sd);
				_infoHandler.OnHide();
				// ユニットリストに対して参照を開始する
				_unitList.charaID = sd.id;
				_unitList.GetItemsDataPage();
			}
			else {
				ViewClear();
				_infoHandler.OnHide();
			}
		}

		// ユニットリストからセットのイベント
		public void OnSetEvent(ButtonEventData e) {
			// The unit is read from the second entry of the event's expander data, and nothing is
			// raised when that entry is empty.
			if(!e.expanderData[1].IsNull) {
				StatusData sd = e.expanderData[1].Get<StatusData>();
				// The slot number comes from the UnitSetInfoReceiver on the clicked object, so
				// that object must carry one.
				UnitSetInfoReceiver usi = e.selectTarget.GetComponent<UnitSetInfoReceiver>();
				if(_OnSetEvent != null) {
					_OnSetEvent.Invoke(usi.pos, sd);
				}
			}
		}

		// ユニットリストからリジェクトのイベント
		public void OnRejectEvent(int n) {
			if(_OnRejectEvent != null) {
				// A reject is sent as slot n with a null unit.
				_OnRejectEvent.Invoke(n, null);
			}
			_infoHandler.OnHide();
		}

		// UnitEvent
		[System.Serializable]
		public class HandlerEvent : UnityEvent<int, object>{}
	}
}
