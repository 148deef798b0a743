/*
 * Shows the first value as a row of block images. Blocks whose index is below the maximum stay
 * active. In gauge mode, every block below the value is enabled; with swap set, only the block at
 * the value's index is enabled, acting as a marker.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
    [AddComponentMenu("Core/Value/ValueBlockControl")]
    [DisallowMultipleComponent]
    public class ValueBlockControl : ValueControl
    {
        [SerializeField]
        bool _swap = false;
        [SerializeField]
        Image[] _blocks;

        [SerializeField]
        Color _enabledColor = Color.white;
        [SerializeField]
        Color _disabledColor = Color.black;

        public Color enabledColor
        {
            get { return _enabledColor; }
        }
        public Color disabledColor
        {
            get { return _disabledColor; }
        }

        public bool swap
        {
            get { return _swap; }
        }

        public Image[] blocks
        {
            get { return _blocks; }
        }

        public override void drawValue()
        {
            double v1 = GetClamp(m_value1 - aniCount, m_min1, m_max1);

            for (int i = 0; i < _blocks.Length; i++)
            {
                if (_blocks[i] != null)
                {
                    _blocks[i].gameObject.SetActive(i < m_max1);
                    if (_swap)
                    {
                        // For example, a value of 2 with swap lights only block 2, while without
                        // swap it lights blocks 0 and 1.
                        _blocks[i].color = i != m_value1 ? _disabledColor : _enabledColor;
                    }
                    else
                    {
                        _blocks[i].color = i < m_value1 ? _enabledColor : _disabledColor;
                    }
                }
            }

        }
        /// <summary>
        /// Shows or hides every block regardless of the maximum; the next drawValue call reapplies
        /// the maximum-based visibility.
        /// </summary>
        public void SetActive(bool bf)
        {
            for (int i = 0; i < _blocks.Length; i++)
                blocks[i].gameObject.SetActive(bf);
        }
    }
}
