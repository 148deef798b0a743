/*
 * Shows one pop-up above a unit: a damage number, a combo count or a status label. Init (enemy
 * side, with camera and position conversion) or InitPlayer sets it up. SetDamage, SetDamagePlate,
 * SetAttribute and SetComb fill it in, and Play starts it. ShowDamage writes the text for the
 * current mode and starts ShowDamagePlate, which waits, animates according to the mode, and always
 * finishes through Delete and HideDamage. mode selects the textObjs entry, so SetDamage must come
 * before SetDamagePlate.
 */
using CoreSystem;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using SkillConfig;

namespace BattleSystem.Selnevex
{
    public class DamageView : PanelViewBase
    {
        #region GameObject

        public List<GameObject> textObjs;
        public Image plate;
        public Image attribute;
        public GameObject comb;
        public GameObject hit;

        #endregion

        private bool side;
        private bool isMove;
        private float xWait;
        private Coroutine viewPanel;
        private bool isClickWait;

        #region PublicMetod

        private int _damage;
        /// <summary>
        /// Stores the absolute value, so −120 becomes 120.
        /// </summary>
        private int damage
        {
            get { return _damage; }
            set { _damage = (value >= 0) ? value : -value; }
        }

        private int combValue;

        /// <summary>
        /// Indexes textObjs and selects the animation branch in ShowDamagePlate.
        /// </summary>
        private int mode;

        /// <summary>
        /// ダメージインジケータの情報セット
        /// </summary>
        public void SetDamage(int m, int v)
        {
            damage = v;
            mode = m;
        }

        /// <summary>
        /// ダメージインジケータの背景をセット(画像)
        /// </summary>
        public void SetDamagePlate(Sprite sp, int n)
        {
            // The plate number sets the font size of the current mode's text: 0 gives 64, 1 hides
            // the text, 2 to 4 give 40, anything else gives 48.
            switch(n)
            {
                case 0:
                    textObjs[mode].GetComponent<TextMeshProUGUI>().fontSize = 64f;
                    break;
                case 1:
                    textObjs[mode].GetComponent<TextMeshProUGUI>().enabled = false;
                    break;
                case 2:
                case 3:
                case 4:
                    textObjs[mode].GetComponent<TextMeshProUGUI>().fontSize = 40f;
                    break;
                default:
                    textObjs[mode].GetComponent<TextMeshProUGUI>().fontSize = 48f;
                    break;
            }

            // A null sprite leaves the plate as it was.
            if(!sp.IsNull())
            {
                plate.sprite = sp;
                plate.SetNativeSize();
                plate.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// コンビネーション回数の表示
        /// </summary>
        public void SetComb(int v)
        {
            combValue = v;
        }

        private UnitMotionControl parentController;

        public void SetUnitMotionControl(UnitMotionControl umc)
        {
            parentController = umc;
        }

        /// <summary>
        /// ダメージの属性画像セット
        /// </summary>
        public void SetAttribute(Sprite sp)
        {
            if (!sp.IsNull())
            {
                attribute.sprite = sp;
                attribute.enabled = true;
            }
            else
                attribute.enabled = false;
        }

        public void ResetAttribute()
        {
            attribute.enabled = false;
        }

        /// <summary>
        /// ダメージ再生開始タイミング調整
        /// </summary>
        public void SetDelay(float d)
        {
            // Stores the value in the inherited delay field that Play also sets.
            delay = d;
        }

        #endregion
        #region EnemyDamage
        /// <summary>
        /// （敵軍用）初期化処理
        /// </summary>
        public void Init(int unit, Camera cam, GameObject obj, Transform target, Vector2 offset, BattleView bv, UnitMotionControl umc)
        {
            Debug.Log("初期化カメラ設定＆座標変換(敵軍側)");
            Init(unit, bv, umc);
            SetCamera(cam, obj);
            OnConvert(target, offset);

            // Copies view.xWait when view.isClick is false, and otherwise uses −1.
            xWait = !view.isClick ? 1f * view.xWait : -1f;
        }

        /// <summary>
        /// （自軍用）初期化処理(パラメータ調整用)
        /// </summary>
        public void InitPlayer(int unit, BattleView bv, UnitMotionControl umc)
        {
            Debug.Log("初期化カメラ設定＆座標変換(自軍側)");
            Init(unit, bv, umc);
            xWait = !view.isClick ? 1f * view.xWait : -1f;
        }

        /// <summary>
        /// 数値表示
        /// </summary>
        private void ShowDamage()
        {
            if(this.gameObject.IsNull()) return;
            Debug.Log("DamageView.ShowDamage(" + this.gameObject + ") ++数値表示++　mode=" + mode + " damage=" + damage);
            OnView();
            // The "#,0" format adds group separators, so 12345 shows as "12,345".
            textObjs[mode].GetComponent<TextMeshProUGUI>().text = damage.ToString("#,0");
            textObjs[mode].SetActive(true);

            if (mode == 4)
                attribute.gameObject.SetActive(true);

            // Mode 5 is the combo display; it is also the mode that waits for a click before
            // closing.
            if(mode == 5)
            {
                comb.GetComponent<TextMeshProUGUI>().text = combValue.ToString();
                comb.SetActive(true);
                hit.SetActive(true);
            }

            // Passing 1 gives a 0.25 s wait before the panel animates.
            StartCoroutine(ShowDamagePlate(1));
        }

        private IEnumerator ShowDamagePlate(int c)
        {
            isMove = true;
            // Waits 0.25 × c seconds in real time, unaffected by timeScale; ShowPanel with c = 3
            // waits 0.75 s.
            yield return new WaitForSecondsRealtime(0.25f * c);
            OnView();

            base.gameObject.SetActive(true);

            // Target x for the slide: side true moves 50 right, false moves 150 left, so x 400
            // gives 450 or 250.
            float set = side ? GetComponent<RectTransform>().position.x + 50f : GetComponent<RectTransform>().position.x - 150f;

            switch (mode)
            {
                case 5:
                    isClickWait = true;
                    StartCoroutine(WaitClick());
                    // Holds until WaitClick clears isClickWait, then deletes the pop-up.
                    yield return new WaitForSecondsSkipFunc(-1f, () => isClickWait);
                    Delete();
                    break;
                case 6:
                case 7:
                    MoveBattleSkillPanelView(side, () => { Delete(); });
                    break;
                default:
                    // ダメージポップ消去
                    MoveDamagePanel(set, () => { Delete(); });
                    break;
            }
            yield break;
        }

        /// <summary>
        /// ダメージポップ消去
        /// </summary>
        private IEnumerator HideDamage()
        {
            // 表示オブジェクト削除
            Debug.Log("削除完了(" + this.gameObject.name + ")");

            // The parent's pop-up count is reduced only when a parent was set. Destroy takes
            // effect at the end of the frame, so OnClose and the isMove reset still run.
            if (!parentController.IsNull()) parentController.paneler--;
            Destroy(this.gameObject);
            OnClose();

            isMove = false;
            yield break;
        }

        #endregion
        #region NormalMethod

        /// <summary>
        /// 実行
        /// </summary>
        public void Play()
        {
            // This overload keeps the side and delay from earlier calls.
            if (gameObject)
            {
                ShowDamage();
            }
        }
        /// <summary>
        /// 実行
        /// </summary>
        public void Play(bool s, float d = 0)
        {
            this.side = s;
            delay = d;
            if (gameObject)
            {
                ShowDamage();
            }
        }

        /// <summary>
        /// 削除処理
        /// </summary>
        public void Delete()
        {
            StartCoroutine(HideDamage());
        }

        /// <summary>
        /// 状態異常表示
        /// </summary>
        /// <param name="c">スピード</param>
        public void ShowPanel(bool s, string sk, int c)
        {
            this.side = s;
            // Forces mode 6 and writes the label into textObjs[0] rather than textObjs[mode].
            mode = 6;
            textObjs[0].GetComponent<TextMeshProUGUI>().text = sk;
            StartCoroutine(ShowDamagePlate(c));
        }

        /// <summary>
        /// 敵軍戦闘終了時に一括クリティカル表示する
        /// </summary>
        public void CriticalHitTotal()
        {
            var hittext = this.hit.GetComponent<TextMeshProUGUI>();
            // Appends one "!" per call, so two calls add "!!".
            hittext.text += "!";
        }
        #endregion
        #region WaitClick

        /// <summary>
        /// クリック待機メカニズム
        /// </summary>
        private IEnumerator WaitClick()
        {
            // Checks once per frame. The loop ends on a left-button release while view.isAction is
            // 0, or, when view.isClick is false and isAction is 0, after waiting view.zWait scaled
            // seconds.
            while (isClickWait)
            {
                if(Input.GetMouseButtonUp(0) && view.isAction == 0)
                {
                    isClickWait = false;
                }

                if (!view.isClick && view.isAction == 0)
                {
                    yield return new WaitForSeconds(view.zWait);
                    isClickWait = false;
                }
                yield return null;
            }
            Debug.Log("※DamageView:クリック待機通過：" + this.gameObject.name);
        }
        #endregion
    }
}
