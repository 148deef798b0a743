/*
 * Provides the same interactable and greying helpers as ButtonExpander, but on an IndependenceBase
 * component instead of an ExpanderBase<Button>. Each setter assigns the inherited interactable
 * flag and colours the label, sub-label and icon gray when off and white when on, skipping any
 * target that is null. Awake and Start are empty overrides. Unlike ButtonExpander,
 * SetInteractableAll here changes no sprite.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
    /// <summary>
    /// ボタン
    /// </summary>
    [AddComponentMenu("Core/Expander/Button/ButtonIndependence")]
    [DisallowMultipleComponent]
    public class ButtonIndependence : IndependenceBase
    {

        GameObject goFocusSelect;
        [SerializeField]
        protected ButtonExpanderGroup _CheckGroup;
        [SerializeField]
        protected Sprite _SwapSprite;

        protected Sprite _SwapSpriteBack;



        protected override void Awake()
        {
        }


        protected override void Start()
        {

        }

        /// <summary>
        /// Forwards to the CoreModalControl singleton by GameObject or by name.
        /// </summary>
        public void OnActiveModal(GameObject obj)
        {
            CoreModalControl.Instance.ActiveModal(obj);
        }
        public void OnActiveModal(string s)
        {
            CoreModalControl.Instance.ActiveModal(s);
        }
        /// <summary>
        /// Natural 
        /// </summary>
        /// <param name="b"></param>
        public void SetInteractableAll(bool b)
        {
            interactable = b;
            if (m_LabelTarget != null)
                m_LabelTarget.color = !interactable ? Color.gray : Color.white;
            if (m_MLabelTarget != null)
                m_MLabelTarget.color = !interactable ? Color.gray : Color.white;
            if (m_IconTarget != null)
                m_IconTarget.color = !interactable ? Color.gray : Color.white;
        }
        /// <summary>
        /// アイコンとテキストグレーアウト
        /// </summary>
        /// <param name="b"></param>
        public void SetInteractableIconText(bool b)
        {

            // Recolours the three targets from b alone and leaves interactable unchanged, so a
            // clickable button can still be shown greyed.
            if (m_LabelTarget != null)
                m_LabelTarget.color = !b ? Color.gray : Color.white;
            if (m_MLabelTarget != null)
                m_MLabelTarget.color = !b ? Color.gray : Color.white;
            if (m_IconTarget != null)
                m_IconTarget.color = !b ? Color.gray : Color.white;

        }
        /// <summary>
        /// ボタンのスイッチ
        /// </summary>
        /// <param name="b"></param>
        public void SetInteractable(bool b, params bool[] sw)
        {
            interactable = b;
            if (sw.Length > 0)
            {
                // sw[0] drives the sub-label and sw[1] the icon; the main label keeps its colour.
                // For example, SetInteractable(true, true) whitens only the sub-label.
                if (sw.Length > 0 && sw[0])
                    if (m_MLabelTarget != null)
                        m_MLabelTarget.color = !interactable ? Color.gray : Color.white;
                if (sw.Length > 1 && sw[1])
                    if (m_IconTarget != null)
                        m_IconTarget.color = !interactable ? Color.gray : Color.white;
            }

        }
        /// <summary>
        /// テキストのみ
        /// </summary>
        /// <param name="b"></param>
        public void SetInteractableText(bool b)
        {
            // In this class this matches SetInteractableAll: it sets the flag and all three
            // colours.
            interactable = b;
            if (m_LabelTarget != null)
                m_LabelTarget.color = !interactable ? Color.gray : Color.white;
            if (m_MLabelTarget != null)
                m_MLabelTarget.color = !interactable ? Color.gray : Color.white;
            if (m_IconTarget != null)
                m_IconTarget.color = !interactable ? Color.gray : Color.white;
        }
    }
}
