/*
 * Turns button clicks into a two-step choice of a pair of slots: the first click marks a slot, a
 * second click on another slot raises an event with both slot indexes, and a click on the marked
 * slot cancels. Update keeps each button's check mark in step with the marked slot every frame.
 */
using UnityEngine;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using UnityEngine.Events;

namespace UnitScene
{
	/// <summary>
	/// キャラパーティハンドラー
	/// </summary>
	public class CharaPartyHandler : CoreMonoBehaviour {
		[SerializeField]
		private ButtonExpander[] _buttons;
		[SerializeField]
		private CharaPartyHandlerEvent _OnSetEvent;

		/// <summary>
		/// -1 means no slot is marked. Being static, the marked slot is shared by every instance of
		/// this class.
		/// </summary>
		static int _stack = -1;


		void Awake () {
		}

		// Use this for initialization
		void Start () {
			for(int i=0; i<_buttons.Length; i++) {
				// Each button's index is its position in the array, so event indexes are array
				// positions.
				_buttons[i].buttonIndex = i;
				_buttons[i].AddClick(new UnityEngine.Events.UnityAction<ButtonEventData>(OnSelect));
			}
		}
		
		// Update is called once per frame
		void Update () {
			UpdateCheck();
		}

		// アップデート内に入れる
		private void UpdateCheck() {
			for(int i=0; i<_buttons.Length; i++) {
				bool active = _buttons[i].buttonIndex == _stack;
				// The check mark is changed only when its active state differs, so nothing is set
				// on frames without a change.
				if(_buttons[i].CheckTarget.gameObject.activeSelf != active) {
					_buttons[i].SetActiveCheck(active);
				}
			}
		}

		// データの切り替え
		protected void SetDataStack(int data) {
			// 同じだったらキャンセル
			if(_stack == data) {
				// A second click on the marked slot clears the mark and raises no event.
				_stack = -1;
				return;
			}

			if(_stack == -1) {
				_stack = data;
				return;
			}

			if(_OnSetEvent != null) {
				// The event gets the first slot, then the second; for clicks on slot 1 then slot 3
				// it is invoked with (1, 3).
				_OnSetEvent.Invoke(_stack, data);
			}

			Debug.Log(StringExtensions.Red("set data!!!!!!!"));

			// スタック情報をリセットする
			_stack = -1;
		}

		// セレクト
		public void OnSelect(ButtonEventData e) {
			SetDataStack(e.buttonIndex);
		}

		// UnityEvent
		[System.Serializable]
		public class CharaPartyHandlerEvent : UnityEvent<int, int>{}
	}
}
