/*
 * Draws ValueControl's first value as a coloured bar. The value, less aniCount and passed through
 * GetClamp, sets the fill as a fraction of the maximum. The fill takes one colour when the value
 * equals the maximum and another otherwise. The backing image switches to a warning colour when
 * the fraction falls below a threshold. The text, fill and backing targets are each optional and
 * are skipped when unassigned.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
    [AddComponentMenu("Core/Value/ValueBarColorControl")]
    [DisallowMultipleComponent]
    public class ValueBarColorControl : ValueControl
    {

        [SerializeField]
        protected Image _ImageTarget;
        [SerializeField]
        protected Image _ImageBackTarget;
        [SerializeField]
        protected Color _colorMax = new Color(0.0f, 0.6f, 1.0f, 1f);
        [SerializeField]
        protected Color _colorNow = new Color(0.0f, 1.0f, 0.5f, 1f);

        /// <summary>
        /// This is the fraction below which the backing uses _colorBackMin. It is not serialized,
        /// so it stays 0.25 unless code changes it.
        /// </summary>
        protected float _backMin = 0.25f;
        [SerializeField]
        protected Color _colorBack = new Color(0.25f, 0.25f, 0.25f, 1f);
        [SerializeField]
        protected Color _colorBackMin = new Color(1.0f, 0f, 0f, 1f);

        public Image ImageTarget
        {
            get { return _ImageTarget; }
        }
        public Image ImageBackTarget
        {
            get { return _ImageBackTarget; }
        }
        public Color colorMax
        {
            get { return _colorMax; }
        }

        public Color colorNow
        {
            get { return _colorNow; }
        }
        public float backMin
        {
            get { return _backMin; }
        }
        public Color colorBack
        {
            get { return _colorBack; }
        }

        public Color colorBackMin
        {
            get { return _colorBackMin; }
        }

        public override void drawValue()
        {
            double v1 = GetClamp(m_value1 - aniCount, m_min1, m_max1);

            if (m_TextTarget != null)
                m_TextTarget.text = GetString(m_fix, GetInt(v1), GetInt(m_max1), 0, 0);

            // For example, a value of 30 against a maximum of 120 gives 0.25. That is not strictly
            // below _backMin, so the normal back colour is kept.
            float fp = (float)(v1 / m_max1);
            if (_ImageTarget != null)
            {
                _ImageTarget.fillAmount = fp;
                _ImageTarget.color = v1 != m_max1 ? _colorNow : _colorMax;
            }
            if (_ImageBackTarget != null)
            {
                _ImageBackTarget.color = !(fp < _backMin) ? _colorBack : _colorBackMin;
            }
        }
    }
}
