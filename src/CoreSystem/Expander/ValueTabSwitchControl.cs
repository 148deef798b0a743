/*
 * Multi-select tab filter whose on/off state is a string of '0' and '1' characters, one per button
 * index. The string is held in _enables or, when _sid is set, in PlayerPrefs seeded from _enables.
 * A click flips the character at the button's index, redraws the icons and raises _OnDrawEvent
 * with the full state as a bool array. OnResetButton turns everything off when every character is
 * on, and turns everything on otherwise. DrawUpdate reads one entry per button, so the string must
 * be at least as long as _buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace CoreSystem.Expander
{
	/* 真偽型、トグル型 */
	[AddComponentMenu("Core/Value/ValueTabSwitchControl")]
	public class ValueTabSwitchControl : ValueSavedBaseControl
	{
		// 登録ボタン一覧
		[SerializeField] private ButtonExpander[] _buttons;

		[Serializable]
		public class ControlEvent : UnityEvent<bool[]> { }
		[SerializeField] private ControlEvent _OnDrawEvent;

		protected override string _key { get { return "ValueTabSwitchControl_"; } }

		// タブ数
		[SerializeField] private string _enables = "000000000000000000000000";

		// ボタン数
		private int count { get{ return _buttons.Length; } }

		//=========================================================================
		public bool[] GetEnables()
		{
			var b = _enables;
			if (!string.IsNullOrEmpty(_sid))
			{
				CheckSave(_enables);
				b = GetSave();
			}

			bool[] bs = new bool[b.Length];
			for (int ss = 0; ss < b.Length; ss++)
			{
				// Any character other than '1' reads as off.
				bs[ss] = b.Substring(ss, 1) == "1";
			}
			return bs;
		}

		//=========================================================================
		public void SetEnables(int n, bool b)
		{
			if (!string.IsNullOrEmpty(_sid))
			{
				var s = GetSave();
				// Remove followed by Insert replaces one character in place, e.g. "0100" with n 2
				// and true becomes "0110".
				s = s.Remove(n, 1).Insert(n, !b ? "0" : "1");

				SetSave(s);
			}
			else
			{
				_enables = _enables.Remove(n, 1).Insert(n, !b ? "0" : "1");
			}
		}

		//=========================================================================
		private void SetEnablesNot(int n)
		{
			var b = _enables;
			if (!string.IsNullOrEmpty(_sid))
			{
				b = GetSave();
			}

			var a = b.Substring(n, 1) == "1" ? "0" : "1";
			var c = b.Remove(n, 1).Insert(n, a);

			if (!string.IsNullOrEmpty(_sid))
			{
				SetSave(c);
			}
			else
			{
				_enables = c;
			}
		}

		//=========================================================================
		private void Awake()
		{

		}

		//=========================================================================
		private void Start()
		{
			for (int i = 0; i < count; i++)
			{
				// Numbering the buttons by position makes e.buttonIndex the character index that
				// OnButton flips.
				_buttons[i].buttonIndex = i;
				_buttons[i].AddClick(OnButton);
			}
			DrawUpdate();
		}

		//=========================================================================
		public void DrawUpdate()
		{
			var b = GetEnables();

			for (int i = 0; i < count; i++)
			{
				_buttons[i].SetActiveIcon(b[i]);
			}
		}

		//=========================================================================
		public void SetButton(int n, bool b)
		{
			// Only interactivity changes; the stored state is left as it is.
			_buttons[n].SetInteractable(b);
			DrawUpdate();
		}

		//=========================================================================
		public void SetPage(int n, bool b)
		{
			SetEnables(n, b);
			DrawUpdate();
		}

		//=========================================================================
		public void OnButton(ButtonEventData e)
		{
			SetEnablesNot(e.buttonIndex);
			DrawUpdate();

			if (_OnDrawEvent != null)
			{
				// 委譲通知
				var b = GetEnables();
				_OnDrawEvent.Invoke(b);
			}
		}

		//=========================================================================
		public void OnResetButton(ButtonEventData e)
		{
			var b = GetEnables();
			var n_on = 0;
			for (int i = 0; i < b.Length; i++)
			{
				if (b[i])
				{
					n_on++;
				}
			}

			// The count is compared against the stored string's length, not the button count: 24
			// characters with 5 of them on gives 5 != 24, so everything turns on.
			if (n_on == b.Length)
			{
				_enables = "000000000000000000000000";
			}
			else
			{
				_enables = "111111111111111111111111";
			}

			// This write happens even when _sid is empty, in which case the key is the bare
			// prefix.
			SetSave(_enables);

			DrawUpdate();

			if(_OnDrawEvent != null)
			{
				// 委譲通知
				var a = GetEnables();
				_OnDrawEvent.Invoke(a);
			}
		}
	}
}
