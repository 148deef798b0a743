/*
 * A modal that holds the battle flow until it is released. OnOpen shows the panel after a short
 * delay unless modalMode is set, then unlocks input. When view.isClick is false, it waits through
 * two WaitForSecondsSkipFunc steps tied to view.isAction and view.isClickSkip, and releases itself
 * through ClickWait. A tap or a right click also goes through ClickWait, which releases only when
 * no action is pending and a round battle is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using CoreSystem;
using CoreSystem.SoundManager;

namespace BattleSystem.Selnevex
{
    public class WaitButtonControl : ControlBase
    {
        [SerializeField]
        BattleView view;
        [SerializeField]
        BattleControl ctrl;
        [SerializeField]
        GameObject text;
        [SerializeField]
        GameObject button;
        [SerializeField, SetComponent("Panel")]
        GameObject panel;

        bool _type;
        float _wait;
        bool rclick;

        private void Start()
        {
            // Hidden until OnOpen shows it.
            panel.SetActive(false);
            rclick = false;
        }

        //クリック待機　画像をタップ
        public void ClickWait()
        {
            Debug.Log($"<color=##c71585>【クリック待機解除判定({ctrl.isRoundBattle})】</color> 自動戦闘:{view.isAuto} /行動数:{view.isAction} /待機解除:{view.isClickSkip}");

            // Clicks are ignored while view.isAction is above zero or outside a round battle.
            if (view.isAction == 0 && ctrl.isRoundBattle)
            {
                //デバック用
                Debug.Log("WaitButtonControl: クリックした！！".Red());

                // Set before OnNext, so the automatic path in OnOpen sees it and does not call
                // ClickWait a second time.
                view.isClickSkip = true;
                OnNext();
            }
        }
        /// <summary>
        /// OnNext
        /// </summary>
        public void OnNext()
        {
            Debug.Log("<color=red><b>WaitButtonControl.OnNext()</b></color>");
            // Input is locked before view.WaitReleaser runs.
            OnlockInput();
            view.WaitReleaser();
        }

        public override IEnumerator OnOpen()
        {
            Debug.Log($"★クリック待ちモーダル開始★：{view.isClick}");
            Debug.Log($"<color=red><b>WaitButtonControl.OnOpen({view.modalMode})[view.isAction={view.isAction}]</b></color>");
            IsShow = true;
            if (!view.modalMode)
            {
                // The delay scales with xWait: xWait 2 gives 0.5 seconds, counted in real time
                // whatever the time scale.
                yield return new WaitForSecondsRealtime(0.25f * view.xWait);
                panel.SetActive(true);
            }
            // A fully transparent button image also hides the text.
            if (button.GetComponent<Image>().color.a == 0)
            {
                text.SetActive(false);
            }

            //入力受付開始
            OnUnlockInputFirst();

            //クリック待機ではない場合
            if (!view.isClick)
            {
                //行動が実行されるまで待機(無限)
                yield return new WaitForSecondsSkipFunc(-1, () => view.isAction > 0);
                //指定秒数待機
                yield return new WaitForSecondsSkipFunc(view.zWait, () => !view.isClickSkip);

                Debug.Log("ウエイトモーダル：自動進行中");

                // Runs only if nothing has set isClickSkip during the waits.
                if (!view.isClickSkip)
                {
                    ClickWait();
                }
            }


            yield break;
        }

        public override IEnumerator OnClose()
        {
            Debug.Log($"<color=red><b>WaitButtonControl.OnClose({view.modalMode})[view.isAction={view.isAction}]</b></color>");
            IsShow = false;
            panel.SetActive(false);

            yield break;
        }

        public override void OnKeyUpdate()
        {

        }

        public override void OnClick()
        {

        }

        public override void OnRightClick()
        {
            Debug.Log("ウエイトモーダル：右クリック！");
            // Fires the click event of "Panel/WaitButton", then applies the same release check as
            // a tap.
            CoreModalControl.ExecuteEventClick("Panel/WaitButton");
            ClickWait();
        }

    }


}
