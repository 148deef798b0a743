/*
 * Draws a value as a row of segments. floor(m_max1) segments are shown, bars below the value are
 * full, and the bar at the value's whole part gets its fractional part.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/ValueSp2Control")]
	public class ValueSp2Control : ValueControl
	{
		[SerializeField] protected Image[] m_ImageTarget = null;
		[SerializeField] protected Image[] m_BarTarget = null;

		//=========================================================================
		public override void drawValue()
		{
			// クッランプする
			double num1 = m_value1;
			if (m_max1 < num1) { num1 = m_max1; }
			if (m_min1 > num1) { num1 = m_min1; }

			// A value of 2.5 with max 4 shows four segments and fills bars 0 to 2, then sets bar 2
			// to 0.5; the loop compares against the unclamped m_value1.
			int truncated = (int)Mathf.Floor((float)(num1));
			for (int i = 0; i < m_ImageTarget.Length; ++i)
			{
				if (m_ImageTarget[i] != null)
				{
					var enable = i < Mathf.Floor((float)m_max1);
					if(m_value1 > i)
					{
						m_BarTarget[i].fillAmount = 1;
					}
					else
					{
						m_BarTarget[i].fillAmount = 0;
					}

					m_ImageTarget[i].gameObject.SetActive(enable);
				}
			}

			if (truncated >= 0 && truncated < m_BarTarget.Length)
			{
				m_BarTarget[truncated].fillAmount = (float)(num1 % 1);
			}
		}
	}
}
