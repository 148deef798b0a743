/*
 * Drives the adventure screen's button canvas, holding references to a control group (skip, auto,
 * jump) and a system group (save, load, quick save, quick load, page, window off), each bound
 * through a SetComponent child path. Start reads the user's adventure mode from GameDataSaveSet
 * once and turns the jump and save/load buttons on or off to match. After that, callers switch the
 * screen state through SetModes, which toggles whole CanvasGroups plus the page and window-off
 * buttons. The three Set...Check methods show the skip, auto and jump toggle states, and the mode
 * field keeps the last state passed to SetModes.
 */
using DG.Tweening;
using CoreSystem.Expander;
using UnityEngine;
using UnityEngine.Events;

namespace CoreSystem.AdvSystem
{
    /// <summary>
    /// CanvasUIを操作するクラス
    /// </summary>
    public class CanvasUIHandler : CoreMonoBehaviour
    {
        /// <summary>
        /// 操作ボタン
        /// </summary>
        [SetComponent("ControlButton")]
        [SerializeField]
        CanvasGroup m_ControlButtons = null;

        /// <summary>
        /// スキップボタン設定
        /// </summary>
        [SetComponent("ControlButton/SkipButton")]
        public ButtonExpander SkipButton = null;

        /// <summary>
        /// オートボタン設定
        /// </summary>
        [SetComponent("ControlButton/AutoButton")]
        public ButtonExpander AutoButton = null;

        /// <summary>
        /// ジャンプボタン設定
        /// </summary>
        [SetComponent("ControlButton/JumpButton")]
        public ButtonExpander JumpButton = null;

        /// <summary>
        /// 操作・オプションボタン
        /// </summary>
        [SetComponent("SystemButton")]
        [SerializeField]
        CanvasGroup m_SystemButtons = null;

        /// <summary>
        /// セーブ可能フラグ設定
        /// </summary>
        [SetComponent("SystemButton/SaveButton")]
        [SerializeField]
        ButtonExpander m_SaveButton = null;

        /// <summary>
        /// ジャンプ可能フラグ設定
        /// </summary>
        [SetComponent("ControlButton/JumpButton")]
        [SerializeField]
        ButtonExpander _ControlButton = null;

        /// <summary>
        /// ロード可能フラグ設定
        /// </summary>
        [SetComponent("SystemButton/LoadButton")]
        [SerializeField]
        ButtonExpander m_LoadButton = null;

        /// <summary>
        /// クイックセーブ可能フラグ設定
        /// </summary>
        [SetComponent("SystemButton/QSaveButton")]
        [SerializeField]
        ButtonExpander m_QSaveButton = null;

        /// <summary>
        /// クイックロード可能フラグ設定
        /// </summary>
        [SetComponent("SystemButton/QLoadButton")]
        [SerializeField]
        ButtonExpander m_QLoadButton = null;

        /// <summary>
        /// ページめくり可能フラグ設定
        /// </summary>
        [SetComponent("SystemButton/PageButton")]
        [SerializeField]
        ButtonExpander _PageButton = null;

        /// <summary>
        /// ウィンドウ表示のオフかオン
        /// </summary>
        [SetComponent("SystemButton/WindowOffButton")]
        [SerializeField]
        ButtonExpander _WindowOffButton = null;

        /// <summary>
        /// モードのタイプを設定します。
        /// </summary>
        public enum ModeType
        {
            /// <summary>
            /// Text is the state in which SetModes blocks both button groups but keeps the page
            /// button shown and the window-off button usable.
            /// </summary>
            Text,
            Skip,
            Auto,
            Select,
            Wait,
            /// <summary>
            /// None differs from Text only in hiding the page button and disabling the window-off
            /// button.
            /// </summary>
            None
        }

        /// <summary>
        /// 現在のモード
        /// </summary>
        public ModeType mode;

        public void selectReset()
        {
        }

        /// <summary>
        /// 初期化 1/2
        /// </summary>
        void Awake()
        {
        }

        /// <summary>
        /// 初期化 2/2
        /// </summary>
        void Start()
        {
            Debug.Log("AdventureDataControl.advMode= " + GameDataSaveSet.Instance.advDataControlUser.advMode);
            // lockui set to true means the buttons below are made usable; it stays true if advMode
            // matches none of the cases in the switch.
            var lockui = true;
            switch (GameDataSaveSet.Instance.advDataControlUser.advMode)
            {
                case AdvMode.normal:
                    lockui = true;
                    break;
                case AdvMode.flow:
                    lockui = true;
                    break;
                case AdvMode.locked:
                    lockui = false;
                    break;
                case AdvMode.simple:
                    lockui = false;
                    break;
            }

            // Recollection mode overrides every advMode: flow alone would give true, but with
            // RecollectionMode set the result is false and all five buttons below become
            // non-interactable.
            if (GameDataSaveSet.Instance.advDataControlUser.RecollectionMode)
            {
                lockui = false;
            }

            // _ControlButton is bound to the same child path as JumpButton, so this sets the jump
            // button's interactability, while SetJumpCheck only changes its check display.
            _ControlButton.SetInteractable(lockui);

            // Each save/load button takes both its label and its interactability from the same
            // flag, so the two always agree.
            m_SaveButton.SetLabel(lockui);
            m_SaveButton.SetInteractable(lockui);

            m_LoadButton.SetLabel(lockui);
            m_LoadButton.SetInteractable(lockui);

            m_QSaveButton.SetLabel(lockui);
            m_QSaveButton.SetInteractable(lockui);

            m_QLoadButton.SetLabel(lockui);
            m_QLoadButton.SetInteractable(lockui);
        }

        void Update()
        {
        }

        /// <summary>
        /// スキップの表示を設定
        /// </summary>
        /// <param name="b">true : check_on / false : check_off</param>
        public void SetSkipCheck(bool b)
        {
            // The check is changed only when it differs from the current state, so repeated calls
            // with the same value do nothing.
            if (SkipButton.IsCheck != b)
            {
                SkipButton.SetActiveCheck(b);
            }
        }

        /// <summary>
        /// オートの表示を設定
        /// </summary>
        /// <param name="b">true : check_on / false : check_off</param>
        public void SetAutoCheck(bool b)
        {
            if (AutoButton.IsCheck != b)
            {
                // While auto is on, the button's target component is disabled, and turning auto
                // off enables it again; this happens only when the state actually changes.
                AutoButton.SetActiveCheck(b);
                AutoButton.ButtonTarget.enabled = !b;
            }
        }

        /// <summary>
        /// ジャンプの表示を設定
        /// </summary>
        /// <param name="b">true : check_on / false : check_off</param>
        public void SetJumpCheck(bool b)
        {
            if (JumpButton.IsCheck != b)
            {
                JumpButton.SetActiveCheck(b);
            }
        }

        /// <summary>
        /// UIのモードを設定
        /// </summary>
        public void SetModes(ModeType m)
        {
            // mode is stored before the switch, and every ModeType value has a case, so each call
            // fully sets both groups, the page button and the window-off button.
            mode = m;

            switch (mode)
            {
                case ModeType.None:
                    m_ControlButtons.interactable = false;
                    m_ControlButtons.blocksRaycasts = false;
                    m_SystemButtons.interactable = false;
                    m_SystemButtons.blocksRaycasts = false;
                    _PageButton.gameObject.SetActive(false);
                    _WindowOffButton.interactable = false;
                    break;

                case ModeType.Text:
                    m_ControlButtons.interactable = false;
                    m_ControlButtons.blocksRaycasts = false;
                    m_SystemButtons.interactable = false;
                    m_SystemButtons.blocksRaycasts = false;
                    _PageButton.gameObject.SetActive(true);
                    _WindowOffButton.interactable = true;
                    break;

                // Wait is the only mode in which both groups take input.
                case ModeType.Wait:
                    m_ControlButtons.interactable = true;
                    m_ControlButtons.blocksRaycasts = true;
                    m_SystemButtons.interactable = true;
                    m_SystemButtons.blocksRaycasts = true;
                    _PageButton.gameObject.SetActive(true);
                    _WindowOffButton.interactable = true;
                    break;

                // Skip and Auto keep the control group interactable, so it is not drawn as
                // disabled, but turn off blocksRaycasts so pointer input does not reach its
                // buttons; the system group is fully off.
                case ModeType.Skip:
                    m_ControlButtons.interactable = true;
                    m_ControlButtons.blocksRaycasts = false;
                    m_SystemButtons.interactable = false;
                    m_SystemButtons.blocksRaycasts = false;
                    _PageButton.gameObject.SetActive(true);
                    _WindowOffButton.interactable = false;
                    break;

                case ModeType.Auto:
                    m_ControlButtons.interactable = true;
                    m_ControlButtons.blocksRaycasts = false;
                    m_SystemButtons.interactable = false;
                    m_SystemButtons.blocksRaycasts = false;
                    _PageButton.gameObject.SetActive(true);
                    _WindowOffButton.interactable = false;
                    break;

                // Select is the reverse of Skip: control buttons are off, system buttons are
                // usable, and the page button is hidden.
                case ModeType.Select:
                    m_ControlButtons.interactable = false;
                    m_ControlButtons.blocksRaycasts = false;
                    m_SystemButtons.interactable = true;
                    m_SystemButtons.blocksRaycasts = true;
                    _PageButton.gameObject.SetActive(false);
                    _WindowOffButton.interactable = false;
                    break;
            }
        }
    }
}
