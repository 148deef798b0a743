/*
 * Animates one main unit's result panel. Start must run before Play, because the exp fills read
 * view.xWait. Init must also come first: it stores the unit data and shows the level, the
 * proficiency and the first expGauge fill. Play tweens the shown exp number, starts the
 * proficiency gauge, and runs a coroutine that fills expGauge through each later percent entry.
 * The exp tween and each fill raise resultCtrl.isMove on start and lower it on completion, so that
 * shared counter tracks running animations here. A fill that ends full wraps the bar, and Update
 * then shows the blinking level-up badge.
 */
using CoreSystem.SoundManager;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using DG;
using DG.Tweening;
namespace BattleSystem.Selnevex
{
    public class ResultMainUnitControl : MonoBehaviour
    {
        private BattleView view;
        [SerializeField]
        private Image face;
        [SerializeField]
        private Image lvup;
        [SerializeField]
        private Image expGauge;
        [SerializeField]
        private Image proGauge;
        [SerializeField]
        private TextMeshProUGUI expText;
        [SerializeField]
        private TextMeshProUGUI proText;
        [SerializeField]
        private TextMeshProUGUI LevelText;
        private BattleResultControl resultCtrl;
        private ResultCode.ResultUnitDatas unitdata;
        private bool levelUp;
        private float proficiency;
        /// <summary>
        /// Backing field for value; setting the property also rewrites expText, which is how the
        /// tween in Play shows the count.
        /// </summary>
        private int _val;

        public int value
        {
            get
            {
                return _val;
            }
            set
            {
                _val = value;
                ((TMP_Text)expText).text = "＋" + (object)_val;
            }
        }

        private void Start()
        {
            view = GameObject.Find("System").GetComponent<BattleView>();
        }

        private void Update()
        {
            // Runs only once per panel: after ResetExpGauge sets levelUp on a unit flagged as
            // levelling, enabling lvup makes later frames return early, so the blink starts once.
            if (!this.levelUp || !this.unitdata.levelUp || ((Behaviour)this.lvup).enabled)
                return;
            ((Behaviour)this.lvup).enabled = true;
            this.LevelUpBlink();
        }

        /// <summary>
        /// Bounces the badge 25 units up and back to where it is, then fades it between its current
        /// alpha and 0.25 forever through an endless yoyo loop.
        /// </summary>
        private void LevelUpBlink()
        {
            ((Transform)((Component)this.lvup).GetComponent<RectTransform>()).DOJump(Vector3.zero, 25f, 1, 1f, false).SetRelative<Sequence>().SetEase<Sequence>(Ease.OutBounce);
            this.lvup.DOFade(0.25f, 0.5f).SetEase<Tweener>(Ease.Linear).SetLoops<Tweener>(-1, LoopType.Yoyo);
        }

        public void Init(BattleResultControl rc, ResultCode.ResultUnitDatas ud, Sprite sp)
        {
            this.resultCtrl = rc;
            this.unitdata = ud;
            ((Image)this.face).sprite = sp;
            ((Behaviour)this.lvup).enabled = false;
            ((TMP_Text)this.LevelText).text = "Lv：" + (object)this.unitdata.level;
            ((TMP_Text)this.proText).text = "習熟度：" + (object)this.unitdata.proficiency[0];
            ((Image)this.expGauge).fillAmount = this.unitdata.percent[0];
            // Proficiency is scaled against 999, so 333 gives a fill of about 0.333; the same
            // fraction is passed to PlayGauge as its second argument.
            this.proficiency = (float)this.unitdata.proficiency[0] / 999f;
            ((Image)this.proGauge).fillAmount = this.proficiency;
        }

        public void Play()
        {
            ((Component)this.proGauge).GetComponent<GaugeControl>().PlayGauge(this.unitdata.proficiency[1], this.proficiency);
            // Counts value from its current number to the earned exp over one second, so expText
            // ticks upward; any exp above 9999999 is shown as 9999999.
            DOTween.To(() =>
            {
                return this.value;
            }, (Damage) =>
            {
                value = Damage;
            }, this.unitdata.exp <= 9999999 ? this.unitdata.exp : 9999999, 1f).SetEase<Tweener>(Ease.Linear).OnStart(() =>
            {
                resultCtrl.isMove++;
                return;
            }).OnComplete(() =>
            {
                resultCtrl.isMove--;
                return;
            });
            this.StartCoroutine(this.PlayExpGauge());
        }

        /// <summary>
        /// Fills expGauge to each percent entry after the first, waiting for each fill to finish.
        /// Duration is the target fill times view.xWait, so a fill to 0.5 with xWait 2 takes 1
        /// second.
        /// </summary>
        private IEnumerator PlayExpGauge()
        {
            for (var i = 1; i < unitdata.percent.Count; i++)
            {
                yield return this.expGauge.DOFillAmount(this.unitdata.percent[i], this.unitdata.percent[i] * this.view.xWait)
                                          .SetEase<Tweener>(Ease.Linear)
                                          .OnStart<Tweener>((TweenCallback)(() =>
                                          {
                                              this.resultCtrl.isMove++;
                                              return;
                                          }))
                                          .OnComplete<Tweener>((TweenCallback)(() => this.ResetExpGauge()))
                                          .WaitForCompletion();
            }
            yield break;
        }

        /// <summary>
        /// Completion handler for each fill: it first balances the isMove increment from OnStart,
        /// then acts only when the bar ended exactly full.
        /// </summary>
        private void ResetExpGauge()
        {
            --this.resultCtrl.isMove;
            if ((double)((Image)this.expGauge).fillAmount != 1.0)
                return;
            ((Image)this.expGauge).fillAmount = 0.0f;
            // levelUp is set on any full bar. The sound and level text change happen only when the
            // unit data flags a level-up, and LevelText becomes the stored level plus one.
            this.levelUp = true;
            if (!this.unitdata.levelUp)
                return;
            Debug.Log((object)"サウンド再生：TN06");
            SoundManager5.Instance.PlaySound(string.Empty, "effectaudio/TN06", 0.0f);
            TextMeshProUGUI lvText = this.LevelText;
            string str = "Lv：";
            int num1 = this.unitdata.level;
            ResultCode.ResultUnitDatas resultUnitDatas1 = this.unitdata;
            int num2 = num1 + 1;
            resultUnitDatas1.level = num2;
            string text = str + (object)num2;
            ((TMP_Text)lvText).text = text;
        }
    }
}
