/*
 * Shows the first value less aniCount, padded to three columns, followed by a cyan up arrow or a
 * red down arrow with the gap to m_value2. For example, 10 and 13 give "10  ↑3". Equal values show
 * the number alone, and two zeros show nothing.
 */
using UnityEngine;
using TMPro;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	public class ValueSta2Control : ValueControl
	{
		//=========================================================================
		public override void drawValue()
		{
			// 加算前の値は
			double num1 = m_value1 - aniCount;
			double num2 = m_value2;

			if (m_TextTarget != null)
			{
				var v1 = (int)num1;
				var v2 = (int)num2 - v1;

				var t = "{0,-3}";

				if (v2 > 0)
				{
					t = "{0,-3} <color=cyan>↑{1}</color>";
				}
				else if (v2 < 0)
				{
					t = "{0,-3} <color=red>↓{1}</color>";
				}
				else if(v1 == 0 && v2 == 0)
				{
					// 一緒だったら空白にする
					t = string.Empty;
				}

				m_TextTarget.text = string.Format(t,
						v1,
						Mathf.Abs(v2)
				);
			}
		}
	}
}
