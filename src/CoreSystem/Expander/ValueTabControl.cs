/*
 * Radio-style tabs: _page holds the selected index, and DrawUpdate checks only the button at that
 * position in _buttons. A click takes the page from the event's buttonIndex, redraws and raises
 * _OnDrawEvent, while page and SetPage redraw without raising it. Buttons are not numbered here,
 * so each button's buttonIndex has to equal its array position.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace CoreSystem.Expander
{
	[AddComponentMenu("Core/Value/ValueTabControl")]
	public class ValueTabControl : MonoBehaviour
	{
		// タブ番号
		[SerializeField] private int _page;

		[SerializeField] private ButtonExpander[] _buttons;

		[Serializable]
		public class ControlEvent : UnityEvent<int> { }
		[SerializeField] private ControlEvent _OnDrawEvent;


		// 外部 
		//=========================================================================
		public int page { get { return _page; } set { SetPage(value); } }
		public ButtonExpander[] buttons { get { return _buttons; } }
		//=========================================================================



		//=========================================================================
		private void Awake()
		{

		}

		//=========================================================================
		private void Start()
		{
			for (int i = 0; i < _buttons.Length; i++)
			{
				_buttons[i].AddClick(OnButton);
			}
		}

		//=========================================================================
		public void DrawUpdate()
		{
			for (int i = 0; i < _buttons.Length; i++)
			{
				// With _page 2, only button 2 is checked; a page outside the array leaves no
				// button checked.
				_buttons[i].SetActiveCheck(_page == i);
			}
		}

		//=========================================================================
		public void SetPage(int n)
		{
			_page = n;
			DrawUpdate();
		}

		//=========================================================================
		public void OnButton(ButtonEventData e)
		{
			_page = e.buttonIndex;

			DrawUpdate();

			if (_OnDrawEvent != null)
			{
				_OnDrawEvent.Invoke(_page);
			}
		}
	}
}
