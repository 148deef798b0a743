/*
 * Writes two value lines. m_TextTarget gets the first value, with aniCount subtracted and then
 * clamped, together with max1, formatted through m_fix and m_mode. m_TextTarget2 gets the clamped
 * second value with max2, formatted through m_fix2 and m_mode2.
 */
using UnityEngine;
using TMPro;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/valueSet2Control")]
	public class ValueSet2Control : ValueControl
	{
		[SerializeField] private Color _TextColor = Color.white;

		//=========================================================================
		public override void drawValue()
		{
			var num1 = GetClamp(m_value1 - aniCount, m_min1, m_max1);
			var num2 = GetClamp(m_value2, m_min2, m_max2);

			// Only the second value decides the hiding, and only m_TextTarget2 is hidden.
			var zeroNone = m_zeroNone && (num2 == 0);

			if (m_TextTarget != null)
			{
				var n1x = GetInt(num1);
				var n2x = GetInt(max1);
				if (plusOne)
				{
					// plusOne turns 0-based numbers into 1-based text, e.g. value 0 of max 4 shows
					// as 1 and 5.
					++n1x;
					++n2x;
				}

				m_TextTarget.text = GetStringP(m_fix,
					n1x,
					n2x,
					m_mode);
			}

			if (m_TextTarget2 != null)
			{
				if(m_TextTarget2 != null) m_TextTarget2.enabled = !zeroNone;

				var n1x = GetInt(num2);
				var n2x = GetInt(max2);
				if (plusOne)
				{
					++n1x;
					++n2x;
				}

				m_TextTarget2.text = GetStringP(m_fix2,
					n1x,
					n2x,
					m_mode2
				);
			}
		}

		public void SetColorNum(Color co)
		{
			m_TextTarget.color = co;
			m_TextTarget2.color = co;
		}

		public void SetColorAll(Color co)
		{
			m_label.color = co;
			m_TextTarget.color = co;
			m_TextTarget2.color = co;
		}
	}
}
