/*
 * Replaces a ValueTextControl's text with a fixed string while the pointer hovers over this object
 * or after a left click, and restores it when the pointer leaves. The string is written into the
 * target's textover and removed with ClearTextOver. Both paths do nothing without a target and
 * otherwise end by calling the empty OnTextOverride hook.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.Events;
using TMPro;
using UnityEngine.UI;
using CoreSystem.Expander;

namespace CoreSystem
{
    [AddComponentMenu("Core/Value/TextValueOverride")]
    public class TextValueOverride : CoreMonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler
    {
        [SerializeField]
        ValueTextControl _target;

        [SerializeField]
        string _text;
        public string Text
        {
            get { return _text; }
            set
            {
                _text=value;
            }
        }

        void Awake()
        {
        }

		void Start () {

		}

		// フレーム毎に呼ばれる
		void Update () {

		}

        public void OnPointerDown(PointerEventData ev)
        {
            // Right and middle clicks are ignored.
            if(ev.button==PointerEventData.InputButton.Left)
                SetTextOverride();
        }
		// ポインタが領域に入ると呼ぶ
		public virtual void OnPointerEnter (PointerEventData ev) {
            SetTextOverride();
		}

        // ポインタが領域から出たら呼ぶ
        public virtual void OnPointerExit (PointerEventData ev) {
            RecallTextOverride();
		}

        public void SetTextOverride()
        {
            if (_target != null)
            {
                _target.textover = _text;

                OnTextOverride();
            }
        }

        public void RecallTextOverride()
        {
            if (_target != null)
            {
                _target.ClearTextOver();

                OnTextOverride();
            }
        }
        /// <summary>
        /// This only stores the new string and clears any active override. The new string shows on
        /// the next hover or left click, not immediately.
        /// </summary>
        public void SetTextOverride(string tx)
        {
            _text = tx;
            RecallTextOverride();
        }

        public void ClearTextOverride()
        {
            _text = string.Empty;
            RecallTextOverride();
        }

        public void OnTextOverride()
        {
        }
    }
}
