/*
 * On Awake, collects the active entries of _select and hands them to NavigationSetters to link as
 * a horizontal chain, a vertical chain, or a grid with _row used for the layout and _navigation
 * for the outer sides.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	public class NavigationSetExpander : MonoBehaviour
	{
		public enum PositionSides
		{
			Vertical,Horizontal,Matrix
		}
		[SerializeField]
		private Selectable[] _select;
		[SerializeField]
		private bool _loop;
		[SerializeField]
		private int _row;
		[SerializeField]
		private Navigation _navigation;
		[SerializeField]
		private PositionSides _selectSide = PositionSides.Horizontal;
		private void Awake()
		{
			this.SetNavigation();
		}
		public void SetNavigation()
		{
			// The check counts inactive entries as well, so the active list passed on may still
			// hold fewer than two entries.
			if (this._select.Length > 1)
			{
				// The outer neighbours come from the whole array, not only the active entries:
				// with _loop the last entry goes to one end and the first to the other; without it
				// both are null.
				Selectable _left = (this._loop) ? this._select[this._select.Length - 1] : null;
				Selectable _right = (this._loop) ? this._select[0] : null;
				List<Selectable> list = new List<Selectable>();
				foreach (var s in _select)
				{
					if (s.gameObject.activeSelf)
					{
						list.Add(s);
					}
				}
				switch (this._selectSide)
				{
					case PositionSides.Horizontal:
						{
							NavigationSetters.HorizontalSetter(list, _left, _right);
							break;
						}
					case PositionSides.Vertical:
						{
							NavigationSetters.VerticalSetter(list, _left, _right);
							break;
						}
					case PositionSides.Matrix:
						{
							NavigationSetters.SetterSelectable(list,this._row);
							NavigationSetters.SideSetterSelectable(list,this._navigation, false);
							break;
						}
				}
			}
		}
	}
}
