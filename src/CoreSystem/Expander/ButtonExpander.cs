/*
 * Extends a Unity Button with helpers for group check marks, sprite swapping and greying out its
 * label, sub-label and icon. Awake registers the button with an optional ButtonExpanderGroup,
 * which later sets its check state by buttonIndex. The two sprite-swap methods share
 * _SwapSpriteBack, so whichever method swaps first holds the saved original, and a false call to
 * either restores it. The interactable setters assign the inherited interactable flag and paint
 * targets gray when off and white when on.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using CoreSystem;

namespace CoreSystem.Expander
{
    /// <summary>
    /// Serializable so it can be wired in the Inspector as a UnityEvent carrying an int.
    /// </summary>
    [Serializable] public class ScrollSwipeEvent : UnityEvent<int> { }
    /// <summary>
    /// 優先順位 set(bool)→focus→hightレイト値
    /// </summary>
    [AddComponentMenu("Core/Expander/Button/ButtonExpander")]
    [RequireComponent(typeof(Button))]
    [DisallowMultipleComponent]
    public class ButtonExpander : ExpanderBase<Button>
    {
        GameObject goFocusSelect;
        [SerializeField]
        protected ButtonExpanderGroup _CheckGroup;
        [SerializeField]
        protected Sprite _SwapSprite;
        /// <summary>
        /// Holds the sprite that was shown before a swap. A non-null value means a swap is in
        /// effect, and that is what stops a second swap from overwriting the saved original.
        /// </summary>
        protected Sprite _SwapSpriteBack;

        protected override void Awake()
        {
            if (_CheckGroup != null)
            {
                // Without this registration, the group's UpdateCheck would never set this button's
                // check state.
                _CheckGroup.Add(this);
            }
        }
       

        protected override void Start()
        {
            
        }

        /// <summary>
        /// Both overloads forward to the CoreModalControl singleton, so UI events can bind them
        /// with either a GameObject or a string.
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
        /// スプライトを置き換える
        /// </summary>
        /// <param name="b"></param>
        public void SetSwapSprite(bool b)
        {
            // With no _SwapSprite assigned the call does nothing, even on false, so in that case a
            // swap made by SetSwapSpriteDisble is not undone here.
            if (_SwapSprite != null)
            {
                if (b)
                {
                    // Repeated true calls keep the first saved sprite. For example, true, true,
                    // false ends back on the original sprite, not on _SwapSprite.
                    if (_SwapSpriteBack == null)
                    {
                        _SwapSpriteBack = ButtonTarget.image.sprite;
                        ButtonTarget.image.sprite = _SwapSprite;
                    }

                }
                else
                {
                    if (_SwapSpriteBack != null)
                    {
                        ButtonTarget.image.sprite = _SwapSpriteBack;
                        _SwapSpriteBack = null;
                    }
                }
            }
        }
        /// <summary>
        /// スプライトを置き換える Disable
        /// </summary>
        /// <param name="b"></param>
        public void SetSwapSpriteDisble(bool b)
        {
            if (b)
            {
                if (_SwapSpriteBack == null)
                {
                    _SwapSpriteBack = ButtonTarget.image.sprite;
                    // Shows the Button's disabled sprite from its sprite state instead of
                    // _SwapSprite, but records the original in the same shared slot.
                    ButtonTarget.image.sprite = ButtonTarget.spriteState.disabledSprite;
                }
            }
            else
            {
                if (_SwapSpriteBack != null)
                {
                    ButtonTarget.image.sprite = _SwapSpriteBack;
                    _SwapSpriteBack = null;
                }
            }
        }
        /// <summary>
        /// Natural 
        /// </summary>
        /// <param name="b"></param>
        public void SetInteractableAll(bool b)
        {
            interactable = b;
            // Restores any sprite that SetSwapSprite swapped in, so the button shows its base
            // sprite after this call.
            SetSwapSprite(false);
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

            // Only recolours the targets; interactable is left as it was.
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
            // The flags pick targets by position: sw[0] recolours the sub-label and sw[1] the
            // icon, and the main label is never touched. SetInteractable(false, false, true) greys
            // only the icon; with no flags, only interactable changes.
            if (sw.Length > 0)
            {
                if (sw.Length>0&&sw[0])
                    if (m_MLabelTarget != null)
                        m_MLabelTarget.color = !interactable ? Color.gray : Color.white;
                if (sw.Length>1 && sw[1])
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
            // Does the same recolouring as SetInteractableAll, but without resetting the swapped
            // sprite.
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
