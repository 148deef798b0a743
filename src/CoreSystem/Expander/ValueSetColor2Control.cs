/*
 * Formats four numbers into one text and colors the part of m_fix wrapped in <c>...</c> by value
 * range. The first entry of _zonelist whose range holds the clamped first value supplies the
 * color. With no match, the markers are removed and the text stays uncolored.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/ValueSetColor2Control")]
	public class ValueSetColor2Control : ValueSetControl
	{
		[SerializeField] 
		private List<Zones> _zonelist = new List<Zones>();

		//=========================================================================
		public override void drawValue()
		{
			var num1 = GetClamp(m_value1 - aniCount, m_min1, m_max1);
			var num2 = GetClamp(m_value2, m_min2, m_max2);
			// The image is hidden only when both values are zero; the text itself stays enabled.
			var zeroNone = m_zeroNone && (num1 == 0 && num2 == 0);

			if (m_TextTarget != null)
			{
				m_TextTarget.text = string.Empty;

				// 0表示はさせないで、イメージを無効化する
				if (m_targetImage != null) m_targetImage.enabled = !zeroNone;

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

				string ht = string.Empty;

				// 色レンジ
				int i = 0;
				int max = _zonelist.Count;
				// List order is the priority: with zones [0,30] and [20,100] and a value of 25,
				// the first zone's color is used.
				for (i = 0; i < max; i++)
				{
					var d = _zonelist[i];
					if(num1 >= d.zone.x && num1 <= d.zone.y)
					{
						ht = ColorUtility.ToHtmlStringRGBA(d.color);
						break;
					}
				}

				string fix = m_fix;

				// 空白じゃなかったら
				if (!string.IsNullOrEmpty(m_fix))
				{
					// ここで色を置き換える
					// <c></c>を色タグで置き換える
					if (!string.IsNullOrEmpty(ht))
					{
						fix = m_fix.Replace("<c>", "<color=#" + ht + ">").Replace("</c>", "</color>");
					}
					else
					{
						fix = m_fix.Replace("<c>", string.Empty).Replace("</c>", string.Empty);
					}
				}

				m_TextTarget.text = GetStringP(fix,
					n1,
					n2,
					n3,
					n4,
					m_mode
				);
			}
		}

		//=========================================================================
		[System.Serializable]
		private class Zones
		{
			/// <summary>
			/// An inclusive range with x as the low end and y as the high end, tested against the
			/// clamped first value before plusOne is added.
			/// </summary>
			public Vector2 zone = Vector2.zero;
			public Color color = Color.white;
		}
	}
}
