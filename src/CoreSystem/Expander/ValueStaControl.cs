/*
 * Writes two clamped values with explicit signs through m_fix, passing the first sign, the first
 * value, the second sign and the absolute second value as {0} to {3}. With m_upd, the text is
 * prefixed by a cyan up arrow or a red down arrow chosen by the sign of the raw m_value2.
 */
using UnityEngine;
using TMPro;

namespace CoreSystem.Expander
{
	/* 整数型、ステータスや装備図鑑のステータス比較の数値比較に使う型 */
	[DisallowMultipleComponent]
	public class ValueStaControl : ValueControl
	{
		[SerializeField] private bool m_upd = false;

		//=========================================================================
		public override void drawValue()
		{
			// 加算前の値は
			// 幅広い表示を可能にするために、クリップを使わない
			double num1 = m_value1 - aniCount;
			// A maximum of 0 means there is no upper bound, while the minimum always applies.
			if (m_max1 < num1 && m_max1 != 0d) { num1 = m_max1; }
			if (m_min1 > num1) { num1 = m_min1; }

			double num2 = m_value2;
			if (m_max2 < num2 && m_max2 != 0d) { num2 = m_max2; }
			if (m_min2 > num2) { num2 = m_min2; }

			string sym1 = "+";
			if (num1 < 0) { sym1 = "-"; }

			string sym2 = "+";
			if (num2 < 0) { sym2 = "-"; }

			// 数値の表示上絶対値
			num2 = Mathf.Abs((int)num2);

			if (m_TextTarget != null)
			{
				string gs = string.Empty;

				gs = string.Format(m_fix,
					sym1,
					(int)num1,
					sym2,
					(int)num2
					);

				// 加算前の値の変化量を表示する
				// 加算前の値が０の時は装備解放
				string up = string.Empty;
				if(m_upd)
				{
					if (m_value2 > 0)
					{
						up = "<color=cyan>↑</color>";
					}
					else if (m_value2 < 0)
					{
						up = "<color=red>↓</color>";
					}
				}

				m_TextTarget.text = up + gs;
			}
		}
	}
}
