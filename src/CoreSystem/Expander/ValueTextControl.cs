/*
 * Shows m_text, or m_textover when that is not empty, after TextPre handles the ';' separators.
 * The result is wrapped in m_fix when m_fix contains "{0}". ClearTextOver drops the override and
 * redraws with m_text.
 */
using UnityEngine;
using TMPro;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/ValueTextControl")]
	public class ValueTextControl : ValueControl
	{
		[SerializeField] protected bool m_split = false;
        [SerializeField] protected bool _Replace = false;

		//=========================================================================
		public override void drawValue()
		{
			var tx = m_text;

			// 上書きがあったら
			if (!string.IsNullOrEmpty(m_textover))
			{
				tx = m_textover;
			}

			// パーサー
			tx = TextPre(tx);

			// 表示
			if (m_TextTarget != null)
			{
                // Without "{0}", string.Format would output m_fix alone and drop the text, so the
                // raw text is shown instead.
                if (!string.IsNullOrEmpty(m_fix) && m_fix.IndexOf("{0}") != -1)
                {
		            m_TextTarget.text = string.Format(m_fix, tx);
                }
                else
                {
		            m_TextTarget.text = tx;
                }
			}
		}

		//=========================================================================
		private string TextPre(string v)
		{
            // 区切り表示
			if (m_split)
			{
				// 末尾に";"があったら消してあげる
				v = !v.EndsWith(";") ? v : v.TrimEnd(';');

				// 改行をいれてみる
				v = v.Replace(";", System.Environment.NewLine);
			}

            // 消してしまう
            if(_Replace)
            {
				// If m_split has already run, no ';' remain and this step only trims whitespace;
				// on its own, it turns "a; b;" into "a b".
				v = v.Replace(";", string.Empty);
				v = v.TrimEnd();
				v = v.TrimStart();
            }

            return v;
		}

		//=========================================================================
		public void ClearTextOver()
		{
			m_textover = string.Empty;
			drawValue();
		}
	}
}
