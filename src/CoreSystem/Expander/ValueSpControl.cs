/*
 * Fills two images as fractions of m_SpMax: one with the floored maximum and one with the floored,
 * clamped value. With m_SpMax 10, m_max1 6 and a value of 4.7, they read 0.6 and 0.4.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
	/* 整数型、HPやSPみたいな型 */
	[DisallowMultipleComponent]
	public class ValueSpControl : ValueControl
	{
		[SerializeField] protected Image m_ImageTarget1 = null;
		[SerializeField] protected Image m_ImageTarget2 = null;
		[SerializeField] protected int m_SpMax = 0;

		//=========================================================================
		public override void drawValue()
		{
			// クッランプする
			double num1 = m_value1;
			if (m_max1 < num1) { num1 = m_max1; }
			if (m_min1 > num1) { num1 = m_min1; }

			if (m_ImageTarget1 != null)
			{
				m_ImageTarget1.fillAmount = (float)(System.Math.Floor(m_max1) / m_SpMax);
			}

			if (m_ImageTarget2 != null)
			{
				m_ImageTarget2.fillAmount = (float)(System.Math.Floor(num1) / m_SpMax);
			}
		}
	}
}
