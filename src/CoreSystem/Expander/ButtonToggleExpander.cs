/*
 * Turns a Button into a toggle that can belong to a group led by another ButtonToggleExpander.
 * Each member registers in its Awake with the leader named in _ToggleGroup. A click on a member
 * asks the leader to switch that member on and every other registered member off. SetActiveOn
 * shows the _Toggle object and, if _swap is set, switches the image between _swap and the sprite
 * captured in Awake.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CoreSystem;
using System.Collections.Generic;

namespace CoreSystem.Expander
{
    [RequireComponent(typeof(Button))]
    [DisallowMultipleComponent]
    public class ButtonToggleExpander : ExpanderBase<Button>
    {
        GameObject goFocusSelect;
        [SerializeField]
        GameObject _Panel;
        [SerializeField]
        bool _IsPanel;
        [SerializeField]
        GameObject _Toggle;
        /// <summary>
        /// Original image sprite, captured in Awake before SetActiveOn can replace it.
        /// </summary>
        Sprite _swapOrig;
        [SerializeField]
        Sprite _swap;
        [SerializeField]
        bool _IsOn;
        [SerializeField]
        ButtonToggleExpander _ToggleGroup;
        //中のトグルグループ
        public ButtonToggleExpander SelectToggleGroup;
        //親になった時中のリスト
        HashSet<ButtonToggleExpander> _ToggleGroupList = new HashSet<ButtonToggleExpander>();

        public bool IsPanel { get { return _IsPanel; } }
        public bool IsOn { get { return _IsOn; } }

        public void AddSelect(ButtonToggleExpander s)
        {
            // The HashSet ignores a member that registers twice.
            _ToggleGroupList.Add(s);
        }
        protected override void Awake()
        {
            // This must run before SetActiveOn below; otherwise a toggle that starts on would
            // record _swap as its original.
            _swapOrig = ButtonTarget.image.sprite;
            if (_ToggleGroup != null)
            {
                _ToggleGroup.AddSelect(this);
            }
            SetActivePanel(_IsPanel);
            SetActiveOn(_IsOn);
        }
        protected override void Start()
        {
            
        }
        /// <summary>
        /// Panelをアクティブにする
        /// </summary>
        public void SetActivePanel(bool b)
        {
            _IsPanel = b;
            if (_Panel != null)
            {
                _Panel.SetActive(_IsPanel);
            }
        }
        /// <summary>
        /// トグルをアクティブにする
        /// </summary>
        public void SetActiveOn(bool b)
        {
            _IsOn = b;
            if (_Toggle != null)
            {
                _Toggle.SetActive(_IsOn);
            }
            // With no _swap assigned, the image sprite is never changed by toggling.
            if (_swap != null)
            {
                if (b)
                {
                    ButtonTarget.image.sprite = _swap;
                }
                else
                {
                    ButtonTarget.image.sprite = _swapOrig;
                }
            }
        }
        /// <summary>
        /// すべて非アクティブ
        /// </summary>
        public void ResetToggleGroup()
        {
            // Turns every member off but leaves SelectToggleGroup pointing at the last selection.
            foreach (var v in _ToggleGroupList)
            {
                v.SetActiveOn(false);
            }
        }
        /// <summary>
        /// トグルグループセット
        /// </summary>
        public void SetToggleGroup(ButtonToggleExpander s)
        {
            SelectToggleGroup = s;
            //親になったら中をOff
            foreach (var v in _ToggleGroupList)
            {
                // With members A, B and C and B clicked, B goes on and A and C go off, even if one
                // of them was on.
                v.SetActiveOn(v == SelectToggleGroup);
            }
        }
        public override void OnPointerClick(PointerEventData eventData)
        {
            // The base click handling runs first, then the leader updates all members. A button
            // with no leader gets only the base click.
            base.OnPointerClick(eventData);
            if (_ToggleGroup != null)
            {
                _ToggleGroup.SetToggleGroup(this);
            }
        }
    }
}
