/*
 * When its object is selected, it slides the parent rect so that the object's world bounds fall
 * inside the grandparent's bounds, like a small scroll view. Start caches the parent and
 * grandparent, so both must carry a RectTransform before any selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace CoreSystem.Expander
{
	[RequireComponent(typeof(RectTransform))]
	[DisallowMultipleComponent]
	public class ListInnerExpander : MonoBehaviour, ISelectHandler
	{
		private RectTransform _parent,_block,_target;
		private void Start()
		{
			this._block = this.gameObject.transform.parent.GetComponent<RectTransform>();
			this._parent = this._block.transform.parent.GetComponent<RectTransform>();
			this._target = this.GetComponent<RectTransform>();
		}

		private void Update()
		{

		}

		public void OnSelect(BaseEventData eventData)
		{
			SetScreenFoucas();
		}


		/// <summary>
		/// On each axis the far-edge overhang is corrected first and then the near-edge one, both
		/// measured from the same corners, so a target larger than the grandparent gets both
		/// shifts.
		/// </summary>
		public void SetScreenFoucas()
		{
			if (this._block != null && this._parent != null)
			{
				////ターゲットの座標情報
				Vector3[] tr = new Vector3[4];
				this.GetComponent<RectTransform>().GetWorldCorners(tr);

				////スクロールビューの座標情報
				Vector3[] rct = new Vector3[4];
				this._parent.GetWorldCorners(rct);

				var vec = this._block.transform.position;
				vec.x = (tr[2].x > rct[2].x) ? vec.x - (tr[2].x - rct[2].x) : vec.x;
				vec.x = (tr[0].x < rct[0].x) ? vec.x + (rct[0].x - tr[0].x) : vec.x;
				vec.y = (tr[2].y > rct[2].y) ? vec.y - (tr[2].y - rct[2].y) : vec.y;
				vec.y = (tr[0].y < rct[0].y) ? vec.y + (rct[0].y - tr[0].y) : vec.y;
				this._block.transform.position = vec;
			}
		}
	}
}
