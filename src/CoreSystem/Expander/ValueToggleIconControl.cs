/*
 * Boolean toggle shown by swapping the icon sprite of one ButtonExpander between _enableicon and
 * _disableicon. The state is stored in PlayerPrefs as "1" or "0" when _sid is set, and in _enable
 * otherwise; because _key is not overridden here, the PlayerPrefs key is _sid alone. Start
 * subscribes and draws once. A click flips the state, redraws and raises _OnDrawEvent, while
 * SetToggle redraws without raising it.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


namespace CoreSystem.Expander
{
	/* 真偽型、トグル型 */
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/ValueToggleIconControl")]
	public class ValueToggleIconControl : ValueSavedBaseControl
	{
		[SerializeField] private bool _enable = false;

		[SerializeField] private ButtonExpander _toggle;
		[SerializeField] private Sprite _enableicon;
		[SerializeField] private Sprite _disableicon;
		
		[Serializable]
		public class ControlEvent : UnityEvent<bool> { }
		[SerializeField] private ControlEvent _OnDrawEvent;

		public bool enable { get
			{
				if(!string.IsNullOrEmpty(_sid))
				{
					//値チェック
					CheckSave("0");
					// Any stored value other than "1" reads as off.
					return GetSave() == "1";
				}
				return _enable;
			}
			set
			{
				if(!string.IsNullOrEmpty(_sid))
				{
					SetSave(!value ? "0" : "1");
				}
				else
				{
					_enable = value;
				}
			}
		}

		//=========================================================================
		private void Awake()
		{

		}

		//=========================================================================
		private void Start()
		{
			if (_toggle != null)
			{
				_toggle.AddClick(OnToggleValue);
			}
			DrawUpdate();
		}

		//=========================================================================
		public void DrawUpdate()
		{
			if (_toggle != null)
			{
				_toggle.IconTarget.sprite =  !enable ? _disableicon:_enableicon;
			}
		}

		//=========================================================================
		public void SetToggle(bool n)
		{
			enable = n;
			DrawUpdate();
		}

		//=========================================================================
		public void OnToggleValue(ButtonEventData e)
		{
			// In saved mode, both the read and the write go to PlayerPrefs, so the flip starts
			// from the stored value.
			enable = !enable;
			DrawUpdate();

			if(_OnDrawEvent != null)
			{
				_OnDrawEvent.Invoke(enable);
			}
		}
	}
}
