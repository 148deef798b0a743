/*
 * One cell of the character grid: it shows a character portrait, stores its data and index on the
 * cell's ExpanderData, and passes clicks up to the nearest IListBlock parent.
 */
using UnityEngine;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;

namespace UnitScene
{
	/// <summary>
	/// キャラマトリックスブロックハンドラー
	/// </summary>
	public class CharaMatrixBlockHandler : CoreMonoBehaviour {
		[SerializeField]
		private IListBlock _parent;
		[SerializeField, SetComponent("chara")]
		private CharaSingleHandler _chara;
		[SerializeField, SetComponent("this")]
		private ExpanderData _expanderData;

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		/// <summary>
		/// The grid sets each cell's index after its data, so the index matches the cell's position
		/// in the grid.
		/// </summary>
		public void SetIndexData(int n) {
			_expanderData.index = n;
		}

		// データビューを設定
		public void SetData(StatusData obj) {
			// As in the list rows, a character without an id counts as empty; the data is cleared
			// and the portrait hidden.
			if(obj != null && !string.IsNullOrEmpty(obj.id)) {
				_expanderData.Set(obj);
				_chara.ViewData(obj);
				_chara.gameObject.SetActive(true);
			}
			else {
				_expanderData.Set(null);
				_chara.gameObject.SetActive(false);
			}
		}

		// セレクトイベント
		public void OnSelect(ButtonEventData e) {
			// The parent is looked up on the first click and cached; without one the click is
			// ignored.
			if(_parent == null) {
				_parent = GetComponentInParent<IListBlock>();
			}
			if(_parent != null) {
				_parent.OnSelect(e);
			}
		}
		public void OnDoubleClick(ButtonEventData e) {
		}
	}
}
