/*
 * Builds the final-result screen from script cues. OnExecCue receives tag arrays: "finalPayment"
 * replaces the single payment record, while "finalBattle" and "finalTreasure" each decode one
 * record and append it to a list. "createResult" then hands all three to the control object and
 * waits while it builds the window. "open" and "close" only toggle IsShow, and "blackin" and
 * "blackout" fade a full-screen panel. Update disables input while a dialog is shown.
 */
using CoreSystem;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using static UnityEngine.UI.Text;
using System.Linq;
using DataSet;
using UnityEngine.UI;
using static BattleSystem_DORREZO.FinalResultBattleCode;
using static System.Collections.Specialized.BitVector32;
using UnityEngine.Events;

namespace BattleSystem_DORREZO
{
    public class FinalResultView : ViewCueBase
    {
        #region インプット
        /// <summary>
        /// Needs an Image component, because both fades change that image's alpha.
        /// </summary>
        [SerializeField]
        GameObject fadePanel;
        #endregion

        #region オブジェクト
        /// <summary>シーン遷移 </summary>
        [SerializeField]
        FinalResultControl ctrl;
        #endregion

        /// <summary>支払報酬一覧ロード用</summary>
        private FinalResultPaymentCode paymentCode;
        /// <summary>戦闘結果一覧ロード用</summary>
        private List<FinalResultBattleCode> battleCode;
        /// <summary>獲得結果一覧ロード用</summary>
        private List<FinalResultTreasureCode> treasuerCode;

        /// <summary>
        /// Creates the empty containers, so a "finalBattle" or "finalTreasure" cue that arrives
        /// before Start runs would append to a null list.
        /// </summary>
        void Start()
        {
            paymentCode = new FinalResultPaymentCode();
            battleCode = new List<FinalResultBattleCode>();
            treasuerCode = new List<FinalResultTreasureCode>();
        }

        void Update()
        {
            // ダイアログ表示中はインタフェースを無効にする
            isStandBy = !DialogControl.isDialog;

            UpdateCall();
        }

        #region ビュー(初期化処理)
        public override void ResetControlComponents()
        {
            SetControlComponents();
        }

        public override void SetControlComponents()
        {

        }
        #endregion

        IEnumerator ShowMotion()
        {
            IsShow = true;

            yield break;
        }

        IEnumerator CreateWindow()
        {
            Debug.Log("最終結果表示");

            // Nothing in this class clears the lists, so records pile up if several "createResult"
            // cues run during one life of this object.
            ctrl.GetPaymentCode(paymentCode);
            ctrl.GetBattleCode(battleCode);
            ctrl.GetTreasureCode(treasuerCode);

            // Waiting on the control's coroutine means this coroutine, and the cue that started
            // it, ends only after the window has been built.
            yield return StartCoroutine(ctrl.CreateWindow());

            yield break;
        }

        IEnumerator CloseMotion()
        {
            Debug.Log("最終結果終了");

            // 消去
            IsShow = false;

            yield break;
        }

        public IEnumerator BlackIn()
        {
            Debug.Log("フェードイン");

            // Fades the alpha to 0 over 0.5 s and hides the panel when done, then waits another
            // 0.5 s of real time, which Time.timeScale does not affect, for about 1 s in all.
            yield return fadePanel.GetComponent<Image>().DOFade(0, 0.5f).OnComplete(()=>fadePanel.SetActive(false)).WaitForCompletion();

            yield return new WaitForSecondsRealtime(0.5f);
        }

        public IEnumerator BlackOut()
        {
            Debug.Log("フェードアウト");

            // The panel is turned on before fading to opaque, because BlackIn leaves it inactive
            // and the fade would not be seen otherwise.
            fadePanel.SetActive(true);

            yield return fadePanel.GetComponent<Image>().DOFade(1, 0.5f).WaitForCompletion();
        }

        #region スクリプトによるシーン演出（コマンドパターン）
        /// <summary>スクリプトによるシーン演出</summary>
        /// <param name="tag">[タグ属性]の配列</param>
        public override void OnExecCue(string[] tag)
        {
            // tag[0] is the cue name, so an empty array throws here before the switch is reached.
            Debug.Log(tag[0] + ".タグ処理：tag[" + string.Join("|", tag) + "]");

            // Any name not matched below is only logged and does nothing else.
            switch (tag[0])
            {
                case "open":
                    Debug.Log($"<b>[{tag[0]}]open</b>");

                    //開く
                    StartCoroutineSynchronized(ShowMotion());
                    break;

                case "close":
                     Debug.Log($"<b>[{tag[0]}]close</b>");

                    //閉じる
                    StartCoroutineSynchronized(CloseMotion());

                    break;

                case "finalPayment":
                    FinalResultPaymentCode fcp = new FinalResultPaymentCode();

                    fcp.Decode(tag);

                    // Assigned rather than added, so only the last "finalPayment" cue before
                    // "createResult" is used.
                    paymentCode = fcp;

                    Debug.Log($"<b>[{tag[0]}]最終結果(支払)</b>");
                    break;

                case "finalBattle":
                    FinalResultBattleCode fcb = new FinalResultBattleCode();

                    fcb.Decode(tag);

                    // Each cue adds one record, kept in the order the cues arrive.
                    battleCode.Add(fcb);

                    Debug.Log($"<b>[{tag[0]}]最終結果(戦闘)</b>");
                    break;

                case "finalTreasure":
                    FinalResultTreasureCode fct = new FinalResultTreasureCode();

                    fct.Decode(tag);

                    treasuerCode.Add(fct);

                    Debug.Log($"<b>[{tag[0]}]最終結果(取得)</b>");
                    break;

                case "createResult":
                    // 結果報告書作成
                    StartCoroutineSynchronized(CreateWindow());

                    Debug.Log($"<b>[{tag[0]}]結果画面作成</b>");
                    break;

                case "blackin":
                    StartCoroutineSynchronized(BlackIn());

                    // 黒画面解除
                    break;

                case "blackout":
                    StartCoroutineSynchronized(BlackOut());

                    // 黒画面表示
                    break;
            }
        }
        #endregion

        #region インタフェース実装関数
        public override void SetInitialize(object obj)
        {
            // 独自の初期化を実装する場合はここに記述
        }

        public override void DrawUpdate()
        {
            // 独自のビューの更新処理を行う場合はこのメソッドをオーバーライド
        }
        #endregion
    }
}
