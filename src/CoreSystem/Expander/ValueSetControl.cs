/*
 * Declares an event that passes the control itself, and a value control that writes its numbers
 * into m_TextTarget. After each draw it raises that event, so listeners can read the control's
 * state.
 */
using UnityEngine;
using UnityEngine.Events;
using TMPro;

namespace CoreSystem.Expander
{
	[System.Serializable]
	public class ValueSetControlEvent : UnityEvent<ValueSetControl> { }

	/* 参照型、SPみたいな型 */
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/valueSetControl")]
	public class ValueSetControl : ValueControl
	{
		[SerializeField] private ValueSetControlEvent _OnDrawEvent;

		//=========================================================================
		public override void drawValue()
		{
			var num1 = GetClamp(m_value1 - aniCount, m_min1, m_max1);
			var num2 = GetClamp(m_value2, m_min2, m_max2);
			// The text is disabled only when m_zeroNone is set and both clamped values are zero.
			var zeroNone = m_zeroNone && (num1 == 0 && num2 == 0);

			if(m_TextTarget != null)
			{
				// 0表示はさせないで、テキストを無効化する
				if (m_TextTarget != null) m_TextTarget.enabled = !zeroNone;

                var n1 = GetInt(num1);
                var n2 = GetInt(max1);
                var n3 = GetInt(num2);
                var n4 = GetInt(max2);
                if (plusOne)
                {
                    ++n1;
                    ++n2;
                    ++n3;
                    ++n4;
                }

                // The four display numbers (clamped, plus one with plusOne) come first, followed
                // by the six raw fields, unclamped and without plusOne, in this order.
                m_TextTarget.text = GetStringP(m_fix, 
					n1, 
					n2,
					n3,
					n4,
					GetInt(m_value1),
					GetInt(m_min1),
					GetInt(m_max1),
					GetInt(m_value2),
					GetInt(m_min2),
					GetInt(m_max2),
					m_mode);
			}

			// The event is raised on every draw, even when there is no text target.
			if(_OnDrawEvent != null)
			{
				_OnDrawEvent.Invoke(this);
			}
		}
	}
}
