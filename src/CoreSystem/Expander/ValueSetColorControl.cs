/*
 * Formats four numbers into one text and colors the part of m_fix wrapped in <c>...</c> by the
 * sign of the clamped first value: _colorPlus above zero, _colorMinus below zero and _colorZero at
 * zero. The image is hidden when m_zeroNone is set and both values are zero.
 */
using UnityEngine;
using TMPro;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/ValueSetColorControl")]
	public class ValueSetColorControl : ValueSetControl
	{
		[SerializeField] protected Color _colorPlus = Color.blue;
        [SerializeField] protected Color _colorZero = Color.white;
        [SerializeField] protected Color _colorMinus = Color.red;

		//=========================================================================
		public override void drawValue()
		{
			var num1 = GetClamp(m_value1 - aniCount, m_min1, m_max1);
			var num2 = GetClamp(m_value2, m_min2, m_max2);
			var zeroNone = m_zeroNone && (num1 == 0 && num2 == 0);

			if(m_TextTarget != null)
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

				// The sign is taken before plusOne is applied, so a value of 0 keeps the zero
				// color even when it is shown as 1.
				string ht = ColorUtility.ToHtmlStringRGBA(_colorZero);
				if(num1 > 0)
				{
					ht = ColorUtility.ToHtmlStringRGBA(_colorPlus);
				}
				else if (num1 < 0)
				{
					ht = ColorUtility.ToHtmlStringRGBA(_colorMinus);
				}

				// A color always exists here, so the markers are always turned into a color tag.
				string fix = m_fix;

				// 空白じゃなかったら
				if (!string.IsNullOrEmpty(m_fix))
				{
					// ここで色を置き換える
					// <c></c>を色タグで置き換える
					fix = m_fix.Replace("<c>", "<color=#" + ht + ">");
					fix = fix.Replace("</c>", "</color>");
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
	}
}
