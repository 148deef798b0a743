/*
 * Maps the first value onto a named class. The value is clamped, with a maximum of 0 meaning no
 * upper limit. The text target then gets the name and colour of the last entry whose threshold is
 * above the value.
 */
namespace CoreSystem.Expander
{
    using UnityEngine;
    using TMPro;
    using System.Collections.Generic;

    [AddComponentMenu("Core/Value/ValueClassControl")]
    [DisallowMultipleComponent]
    public class ValueClassControl : ValueControl
    {
        [SerializeField]
        List<string> m_ClassName;
        [SerializeField]
        List<int> m_ClassNum;

        [SerializeField]
        List<Color> m_ClassColor;

        public override void drawValue()
        {
            double v1 = m_value1;
            if (m_max1 < v1 && m_max1 != 0)
                v1 = m_max1;

            if (m_min1 > v1)
                v1 = m_min1;

            double v2 = m_value2;
            if (m_max2 < v2 && m_max2 != 0)
                v2 = m_max2;

            if (m_min2 > v2)
                v2 = m_min2;

            if (m_TextTarget != null)
            {
                Color col = Color.white;
                string txt = string.Empty;

                // Later matches overwrite earlier ones. For example, thresholds 10, 50 and 100
                // with a value of 30 pick the entry for 100. With no match, the text is empty and
                // white. m_ClassNum needs at least as many entries as m_ClassName.
                for (int i = 0; i < m_ClassName.Count; i++)
                {
                    if(v1 < m_ClassNum[i])
                    {
                        if (i < m_ClassName.Count)
                            txt = m_ClassName[i];

                        if (i < m_ClassColor.Count)
                            col = m_ClassColor[i];
                    }
                }
                m_TextTarget.text = txt;
                m_TextTarget.color = col;
            }
        }
    }
}
