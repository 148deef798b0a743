/*
 * Drives a special-move gauge made of a fill image, a number label and two star images. SetValues
 * hands in a list of fill fractions that PlayGauge animates one after another, while SetGauge adds
 * points on a 0–999 scale, counting a stock each time the total passes 999 and wrapping the fill.
 * Once two stocks are held, a further overflow pins the gauge at 1000 and sets limitTime, which
 * blocks SetGauge and animation and starts a red flash until UseStock clears it. Update shows the
 * stars from the party stock that calc holds for this side.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CoreSystem;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem.Selnevex
{
    public class SpecialGaugeControl : MonoBehaviour
    {
        [SerializeField] BattleCalc calc;
        [SerializeField] Image gauge;
        [SerializeField] TextMeshProUGUI text;

        [SerializeField] List<Image> stars;

        [HideInInspector] public int gaugeValue = 0;
        [HideInInspector] public List<float> values;
        [HideInInspector] public bool limitTime;
        bool isMove;
        int side;
        int _gv = 0;
        /// <summary>
        /// Every assignment rewrites the label, so a tween on gv animates the text; values above
        /// 1000 are shown minus 1000, e.g. 1030 displays as 30.
        /// </summary>
        public int gv { get => _gv; set { if (value > 1000) _gv = value - 1000; else _gv = value; text.text = _gv.ToString(); } }

        int stock = 0;

        // Start is called before the first frame update
        void Start()
        {

        }
        public void TestAddGauge()
        {
            // The int overload of Random.Range excludes the upper bound, so this adds 1 to 24
            // points.
            SetGauge(UnityEngine.Random.Range(1, 25));
        }
        public void TestSubGauge()
        {
            SetGauge(UnityEngine.Random.Range(-1, -25));
        }
        public void TestUseStock()
        {
            UseStock();
        }
        /// <summary>
        /// The side set here also picks which party entry Update reads for the stars.
        /// </summary>
        public void SetValues(List<float> f, int s)
        {
            values = f;
            side = s;
            Debug.Log(" stock=" + stock + "  values=" + string.Join("/", values.ConvertAll(a => a.ToString()).ToArray()));

            // While limited, the values are stored but not played.
            if (limitTime)
            { 
                return;
            }

            StartCoroutine(PlayGauge());
        }

        IEnumerator PlayGauge()
        {
            Debug.Log("[" + side + "]奥義ゲージ変動：" + string.Join("/", values.ConvertAll(a => a.ToString()).ToArray()));
            for (int i = 0; i < values.Count; i++)
            {

                Debug.Log("奥義％[" + i + "]=" + (int)(values[i] * 100f));

                // Each value is a fraction of a full gauge, shown in the label as a percentage:
                // 0.37 shows 37.
                DOTween.To(() => gv, n => gv = n, (int)(values[i] * 100f), 0.5f).SetEase(Ease.Linear);

                // The label tween runs alongside the fill tween, and the yield waits for the fill
                // to finish before the next value starts.
                yield return gauge.DOFillAmount(values[i], 0.5f).SetEase(Ease.Linear).OnStart(() => isMove = true).OnComplete(() => ResetGauge()).WaitForCompletion();
            }
        }

        void ResetGauge()
        {
            Debug.Log("ゲージリセット：" + gauge.fillAmount + " stock=" + stock);

            isMove = false;
        }
        public void SetGauge(int val)
        {
            Debug.Log("gaugeValue:" + gaugeValue + "  val:" + val + " stock=" + stock);
            if (limitTime) { return; }


            // With two stocks held, overflow caps the gauge: gaugeValue 990 plus 20 becomes 1000
            // and the limit state begins.
            if (stock == 2 && gaugeValue + val > 999)
            {
                gaugeValue = 1000;
                limitTime = true;
            }
            else
            {
                gaugeValue += val;
                // Passing 999 gains a stock, and gaugeValue stays above 999 here until the wrap
                // below reduces it.
                if (gaugeValue > 999)
                {
                    stock++;
                }
            }
            // Negative results are clamped to 0.
            gaugeValue = gaugeValue >= 0 ? gaugeValue : 0;
            // The label tweens to the unwrapped total, so the gv setter shows the overflow part.
            DOTween.To(() => gv, n => gv = n, gaugeValue, 0.5f).SetEase(Ease.Linear);

            if (gaugeValue > 999 && !limitTime)
            {
                // a is the fill still missing in points and b is the overflow; both tween
                // durations are scaled by val so the two steps together take about 0.5 s. Example:
                // fill 0.98, 980 + 30 gives a = 20 and b = 10, so 0.33 s to full, reset to 0, then
                // 0.17 s to 0.01.
                float a = 1000 - gauge.fillAmount * 1000;
                float b = gaugeValue - 1000;
                Sequence sequence = DOTween.Sequence();
                sequence.Append(gauge.DOFillAmount(1, 0.5f * (a / val)).SetEase(Ease.Linear).OnComplete(() => { gauge.fillAmount = 0; })
                        ).Append(gauge.DOFillAmount(b / 1000, 0.5f * (b / val)).SetEase(Ease.Linear));
                // Only the overflow is kept as the new gauge value.
                gaugeValue = (int)b;

            }
            else
            {
                // Flash runs after every plain fill but only acts in the limit state.
                gauge.DOFillAmount(gaugeValue / 1000f, 0.5f).SetEase(Ease.Linear).OnComplete(() => { Flash(); });
            }
        }
        void UseStock()
        {
            if (stock > 0)
            {
                // Leaving the limit state stops the flash, restores white and empties the gauge,
                // and stock keeps its count.
                if (limitTime)
                {

                    gauge.DOKill();
                    gauge.color = new Color(1, 1, 1, 1);
                    gauge.fillAmount = 0;
                    gaugeValue = 0;
                    limitTime = false;
                }
                else
                {
                    stock--;
                }
            }
        }
        void Flash()
        {
            if (limitTime)
            {
                // Loops endlessly between the current colour and red every 0.25 s until DOKill in
                // UseStock.
                gauge.DOColor(Color.red, 0.25f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            }
        }
        void Update()
        {
            // Stock counts outside 0–2 leave the stars as they were.
            switch (calc.battleParty[side].stock)
            {
                case 0:
                    stars[0].enabled = false;
                    stars[1].enabled = false;
                    break;
                case 1:
                    stars[0].enabled = true;
                    stars[1].enabled = false;
                    break;
                case 2:
                    stars[0].enabled = true;
                    stars[1].enabled = true;
                    break;
            }
        }
    }
}
