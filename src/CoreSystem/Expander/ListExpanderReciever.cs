/*
 * Sits on each pooled cell, holding the data index that ListExpander gave the cell and the
 * direction the list should scroll for it. When selected, it passes the cell's Selectable to its
 * owner's SetSelect; until Set is called, selection does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	public class ListExpanderReciever : MonoBehaviour,ISelectHandler
	{
		private ListExpander _reciever;
		private RectTransform _rectTransform;
		public ListExpander.SelectDirect selectDirection;
		/// <summary>
		/// -1 marks a cell with no data bound.
		/// </summary>
		public int listIndex=-1;

		public void Set(ListExpander o)
		{
			this._reciever = o;
			this._rectTransform = this.GetComponent<RectTransform>();
		}
		public void OnSelect(BaseEventData eventData)
		{
			if (this._reciever != null)
			{
				var _thiss = this.GetComponent<Selectable>();
				_reciever.SetSelect(_thiss);
			}
		}

		/// <summary>
		/// For none and fit, the Selectable itself is returned instead of a neighbour.
		/// </summary>
		private Selectable GetSelectDirection(Selectable s)
		{
			if (s == null) { return null; }
			switch (this.selectDirection)
			{
				case ListExpander.SelectDirect.up:
					return s.navigation.selectOnUp;
				case ListExpander.SelectDirect.down:
					return s.navigation.selectOnDown;
				case ListExpander.SelectDirect.left:
					return s.navigation.selectOnLeft;
				case ListExpander.SelectDirect.right:
					return s.navigation.selectOnRight;
				default:
					return s;
			}
		}

		/// <summary>
		/// Waits until the end of the frame before asking the owner to scroll in this cell's
		/// direction.
		/// </summary>
		private IEnumerator ThrowEventInvoke(Selectable sc)
		{
			yield return new WaitForEndOfFrame();
			_reciever.SetDataUpperEvent(this.selectDirection);
		}
	}
}
