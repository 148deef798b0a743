/*
 * Shows an int value in two ways: as the fill ratio of a maximum on an Image and as digits on a
 * text, set at once or tweened over time. Every write to the value property redraws both, and the
 * tween drives that same property, so the display follows each step. The initialized flag lets the
 * first animated change start from whatever fill the Image already shows.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// 数値ゲージ (HP/MP バー, リザルトの資金・エーテル加算, 習熟度ゲージ)
    /// 値を 同じオブジェクトの Image には 値/最大値 の fillAmount で、TextMeshProUGUI には数字で表示する
    /// </summary>
    public class GaugeControl : MonoBehaviour
    {
        [SerializeField] private Image gauge = null;
        [SerializeField] private TextMeshProUGUI text = null;
        /// <summary>最大値 (InitPlayGauge / PlayGauge(List) は [最大値, 現在値] で上書きする)</summary>
        [SerializeField] private int maxValue = 999;
        /// <summary>HP/MP の変化にかける時間</summary>
        [SerializeField] private float duration = 0.5f;

        private int _value;
        private bool initialized;
        private Tweener tween;

        /// <summary>現在の表示値</summary>
        public int value
        {
            get { return _value; }
            private set { _value = value; Draw(); }
        }

        public int max { get { return maxValue; } }

        /// <summary>
        /// When no Image is assigned, one on the same object is used and cached in the field.
        /// </summary>
        Image Gauge { get { if (gauge == null) gauge = GetComponent<Image>(); return gauge; } }

        TextMeshProUGUI Text { get { if (text == null) text = GetComponent<TextMeshProUGUI>(); return text; } }

        /// <summary>
        /// 値と表示文字を即座に設定する
        /// </summary>
        public void InitGauge(int v, string s)
        {
            // Any running tween is stopped so it cannot overwrite the value set here on a later
            // frame.
            tween.Kill();
            initialized = true;
            value = v;
            // The text s replaces the digits that Draw has just written, so the caption can differ
            // from the value.
            if (Text != null) Text.text = s;
        }

        /// <summary>
        /// [最大値, 現在値] で即座に設定する
        /// </summary>
        public void InitPlayGauge(List<int> v)
        {
            tween.Kill();
            initialized = true;
            // With one element, only the current value is set and the max is kept. With two or
            // more, the first is the max and the last is the current value, so [200, 150] shows
            // 150 of 200.
            if (v.Count > 1) maxValue = v[0];
            value = v[v.Count - 1];
        }

        /// <summary>
        /// [最大値, 現在値] へ変化させる
        /// </summary>
        public void PlayGauge(List<int> v)
        {
            // The same list rule as InitPlayGauge applies, but the value then tweens over the
            // serialized duration instead of jumping.
            if (v.Count > 1) maxValue = v[0];
            PlayGauge(v[v.Count - 1], duration);
        }

        /// <summary>
        /// 現在値から target へ time 秒で変化させる
        /// </summary>
        public void PlayGauge(int target, float time)
        {
            if (!initialized)
            {
                // 初期化されていなければ今のゲージ表示から始める
                initialized = true;
                // The starting value is recovered from the fill; for example, fillAmount 0.5 with
                // max 999 gives 499.5, which rounds to 500.
                _value = (Gauge != null) ? Mathf.RoundToInt(Gauge.fillAmount * maxValue) : 0;
            }
            tween.Kill();
            // A zero or negative time sets the target at once, with no tween.
            if (time <= 0f)
            {
                value = target;
                return;
            }
            // The tween reads and writes the value property, so each step redraws; the linear ease
            // changes the count at a steady rate.
            tween = DOTween.To(() => value, x => value = x, target, time).SetEase(Ease.Linear);
        }

        void Draw()
        {
            // A max of zero or less leaves the fill untouched, which avoids dividing by it. Values
            // above the max clamp to a full bar.
            if (Gauge != null && maxValue > 0)
            {
                Gauge.fillAmount = Mathf.Clamp01((float)_value / maxValue);
            }
            if (Text != null)
            {
                Text.text = _value.ToString();
            }
        }
    }
}
