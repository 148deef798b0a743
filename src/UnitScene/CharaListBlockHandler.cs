/*
 * Fills one character row of the list from a StatusData: it shows or hides the row panel, fans the
 * data out to the status view and to three alternative detail views, and switches which detail
 * view is visible. Clicks on the row are passed up to the nearest IListBlock parent. The parent
 * list calls SetData for each row and then SetType.
 */
using UnityEngine;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;

namespace UnitScene
{
	/// <summary>
	/// キャラクターリストのブロックハンドラー
	/// </summary>
	public class CharaListBlockHandler : CoreMonoBehaviour {
		[SerializeField]
		private IListBlock _parent;
		[SerializeField, SetComponent("panel")]
		private GameObject _panel;
		[SerializeField, SetComponent("panel/status")]
		private CharaListBlockStatusHandler _status;
		[SerializeField, SetComponent("panel/type0")]
		private CharaListType0Handler _type0;
		[SerializeField, SetComponent("panel/type1")]
		private CharaUnitHandler _type1;
		[SerializeField, SetComponent("panel/type2")]
		private CharaListType2Handler _type2;
		[SerializeField, SetComponent("this")]
		private ExpanderData _expanderData;

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		// 情報を表示する
		public void SetData(StatusData sd) {
			// A row counts as filled only when the data exists and has a non-empty id; otherwise
			// the row is cleared and its panel hidden.
			if(sd != null && !string.IsNullOrEmpty(sd.id)) {
				if(_expanderData != null) {
					// Stores the data on the row's ExpanderData so that button events raised from
					// this row can carry it.
					_expanderData.Set(sd);
				}
				if(_status != null) {
					_status.ViewData(sd);
				}
				if(_type0 != null) {
					_type0.ViewData(sd);
				}
				if(_type1 != null) {
					// The type1 view is given only the character's unit list, not the whole
					// status.
					_type1.ViewData(sd.unitlist);
				}
				if(_type2 != null) {
					_type2.ViewData(sd);
				}
				// _panel has no null check, so the "panel" child must be bound.
				_panel.SetActive(true);
			}
			else {
				if(_expanderData != null) {
					_expanderData.Set(null);
				}
				_panel.SetActive(false);
			}
		}

		// 表示切り替え
		public void SetType(int n) {
			// Only the view whose number equals n stays active; any n other than 0, 1 or 2 hides
			// all three views.
			if(_type0 != null) {
				_type0.gameObject.SetActive(n == 0);
			}
			if(_type1 != null) {
				_type1.gameObject.SetActive(n == 1);
			}
			if(_type2 != null) {
				_type2.gameObject.SetActive(n == 2);
			}
		}

		// フォワード処理
		public void OnSelect(ButtonEventData e) {
			// The parent is looked up lazily on the first click and cached for later clicks; if
			// none is found the event is dropped.
			if(_parent == null) {
				_parent = GetComponentInParent<IListBlock>();
			}
			if(_parent != null) {
				_parent.OnSelect(e);
			}
		}
	}
}
