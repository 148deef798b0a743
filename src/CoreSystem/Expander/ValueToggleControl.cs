/*
 * Declares a bool event and a toggle that keeps its state in _enable and shows it as the check
 * mark of one ButtonExpander. A click flips the state, redraws and raises _OnDrawEvent with the
 * new value, while enable and SetToggle redraw without raising it. Start only subscribes, so the
 * check mark follows _enable from the first SetToggle or click.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace CoreSystem.Expander
{
	[Serializable]
	public class ValueToggleControlEvent : UnityEvent<bool> { }

	/* 真偽型、トグル型 */
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/ValueToggleControl")]
	public class ValueToggleControl : MonoBehaviour
	{
		[SerializeField] private ButtonExpander _toggle;
		[SerializeField] private ValueToggleControlEvent _OnDrawEvent;

		[SerializeField] private bool _enable = true;


		//=========================================================================
		public bool enable { get { return _enable; } set { SetToggle(value); } }



		//=========================================================================
		private void Awake()
		{

		}

		//=========================================================================
		private void Start()
		{
			// Unity's object test is false for a button that is unassigned or destroyed.
			if (_toggle)
			{
				_toggle.AddClick(OnToggleValue);
			}
		}

		//=========================================================================
		public void DrawUpdate()
		{
			if (_toggle)
			{
				_toggle.SetActiveCheck(_enable);
			}
		}

		//=========================================================================
		public void SetToggle(bool n)
		{
			_enable = n;
			DrawUpdate();
		}

		//=========================================================================
		public void OnToggleValue(ButtonEventData e)
		{
			_enable = !_enable;
			DrawUpdate();

			if(_OnDrawEvent != null)
			{
				_OnDrawEvent.Invoke(_enable);
			}
		}
	}
}
