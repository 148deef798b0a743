/*
 * Drives one skill card button in the battle command UI. CreateCard fills the card from skill and
 * division data, shows the recast and unusable overlays, and adds warnings to the tooltip text
 * when MP or the SP gauge is short. SetInitialize supplies the info scroll, BattleControl,
 * BattleCalc and card number that every click and hover handler uses. Hover handlers (OnEnter and
 * OnExit, or OnTouch toggling them) raise and lower the card and record the raised position in
 * positionTmp. OnClick does one of three things: it shakes the card when resources are short,
 * opens the ally picker for ally-scoped skills, or passes the command straight to
 * BattleControl.InputCommands. The picker then ends in SubmitSelsectAlly, which stores the chosen
 * slot as the target before sending the command, or in CancelSelsectAlly, which turns the buttons
 * back on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using DataSet;
using DG.Tweening;

using CoreSystem;
using CoreSystem.SoundManager;

namespace BattleSystem.Selnevex
{
    public class CardCommandControl : MonoBehaviour
    {
        #region SerializeField

        [SerializeField]
        private InformationScroll info;
        [SerializeField]
        private BattleControl ctrl;
        [SerializeField]
        private BattleCalc calc;
        [SerializeField]
        private Image cardImage;
        [SerializeField]
        private Image cardHeader;
        [SerializeField]
        private Image cardIcon;
        [SerializeField]
        private Image onMouseImage;
        [SerializeField]
        private GameObject SpecialMark;
        [SerializeField]
        private TextMeshProUGUI cardName;
        [SerializeField]
        private TextMeshProUGUI cardPawer;
        [SerializeField]
        private TextMeshProUGUI cardMP;
        [SerializeField]
        private TextMeshProUGUI cardRecastView;
        [SerializeField]
        private TextMeshProUGUI cardSpeed;
        [SerializeField]
        private TextMeshProUGUI cardRecast;
        [SerializeField]
        private Image recastGauge;
        [SerializeField]
        private Image unusableMark;
        [SerializeField]
        private Image unusableCover;

        [SerializeField]
        private GameObject selectAlly;
        [SerializeField]
        private List<GameObject> allys;
        [SerializeField]
        private List<Image> allyFace;

        [SerializeField]
        private GameObject _button;
        /// <summary>
        /// Looks up the Button component on _button on every access.
        /// </summary>
        public Button button => _button.GetComponent<Button>();

        /// <summary>
        /// Tooltip text shown by OnEnter; CreateCard builds it and appends any MP or SP gauge
        /// warnings.
        /// </summary>
        [SerializeField]
        private string informationSkillText;

        /// <summary>
        /// Index passed to InputCommands and stored as ui.currentCard when the card is chosen.
        /// </summary>
        [SerializeField]
        private int cardNumber = 0;

        #endregion
        #region PrivateMember

        private ActiveSkillData skillData;
        private DivisionData division;
        private int level;
        /// <summary>
        /// Local position captured when the hover raise finishes; OnClick and the end of the shake
        /// snap the card back to it. Until the first hover completes it holds the default zero
        /// vector.
        /// </summary>
        private Vector2 positionTmp;

        /// <summary>
        /// Set in CreateCard when any effect has scope 11 or 14; it sends OnClick down the
        /// ally-picker path.
        /// </summary>
        private bool isAlly;
        private bool isMove;
        private bool isTouch;
        /// <summary>
        /// True while the failure shake runs, so OnClick returns early instead of starting a second
        /// shake.
        /// </summary>
        private bool isShake;
        /// <summary>
        /// Set when the skill has charge or recast left; it blocks clicks and the hover movement.
        /// </summary>
        public bool isRecast;
        /// <summary>
        /// Read by SetButtonInteractable to enable or disable the button.
        /// </summary>
        public bool unusable;
        #endregion

        #region CustomMethod

        /// <summary>
        /// Fills the gauge to now/max with a duration of 2 × (1 − now/max), restarting forever. For
        /// example, max 4 and now 1 gives a fill of 0.25 over 1.5 s, and now equal to max gives a
        /// zero duration.
        /// </summary>
        private void SetCardRecast(int max, int now)
        {
            cardRecast.text = now.ToString();
            recastGauge.DOFillAmount((float)now / (float)max, 2f * (1f - (float)now / (float)max)).SetEase(Ease.OutCirc).SetLoops(-1, LoopType.Restart);
        }

        /// <summary>
        /// SKILLActiveSkillData → CardControl に変更する
        /// </summary>
        public IEnumerator CreateCard(PartyData pd, DivisionData dd, ActiveSkillData asd, int lv)
        {
            // The coroutine does all its work before the final yield break, so everything runs on
            // the first step, but only if the caller actually iterates it (for example with
            // StartCoroutine).
            Debug.Log("カードコマンド作成");

            // Both overlays start hidden and are only switched on below when their conditions
            // hold.
            SwitchRecastView(false);
            SwitchUnusableView(false);
            skillData = asd;
            division = dd;
            level = lv;

            // SetCardData takes (image, icon, header) and receives Header, Stamp, Icon in that
            // order. So cardImage gets the card_buff sprite keyed by datas.card, cardIcon gets the
            // sprite keyed by datas.icon, and cardHeader gets the sprite keyed by datas.header.
            string Header = "commonresource@card_chipset:card_buff_" + skillData.datas.card;
            string Icon = "commonresource@card_chipset:" + skillData.datas.header;
            string Stamp = "commonresource@card_chipset:" + skillData.datas.icon;

            SetCardData(AssetLoad.Load<Sprite>(Header), AssetLoad.Load<Sprite>(Stamp), AssetLoad.Load<Sprite>(Icon));
            // Classification 1 is also the case that needs the SP gauge, both below and in
            // OnClick.
            SpecialMark.SetActive((skillData.datas.classification == 1));

            informationSkillText = ExtraConstants.ConvertSkillInformation(skillData);

            // Entries that are null or have an empty id are skipped; a single ally-scoped effect
            // is enough to set isAlly.
            for (int i = 0; i < skillData.datas.effect.Count; i++)
            {
                if (!skillData.datas.effect[i].IsNull() && !skillData.datas.effect[i].id.IsEmpty())
                {
                    // 効果範囲が”自軍”の時
                    if (skillData.datas.effect[i].scope == 11 || skillData.datas.effect[i].scope == 14)
                        isAlly = true;
                }
            }

            // リキャスト情報の表示
            if (asd.charge > 0)
            {
                // When both charge and recast are above zero, the recast block runs second. Its
                // text overwrites this one, and a second fill tween is started on the same gauge.
                isRecast = true;
                SwitchRecastView(true);

                SetCardRecast(asd.CHARGE, asd.charge);
            }

            Debug.Log(asd.datas.name + ".リキャスト(現在)=" + asd.recast + " / リキャスト(最大)==" + asd.RECAST);
            if (asd.recast > 0)
            {
                isRecast = true;
                SwitchRecastView(true);

                SetCardRecast(asd.RECAST, asd.recast);
            }

            // Only skills that cost MP are disabled by the division's SKILLUNUSABLE flag; a
            // zero-MP skill stays usable.
            if (dd.SKILLUNUSABLE && asd.mp > 0)
            {
                unusable = true;
                SwitchUnusableView(true);
            }

            // MP量が本数に足りているか
            if (dd.mp.now < asd.mp)
            {
                // An MP shortfall only recolours the name and extends the tooltip; it does not set
                // unusable. OnClick re-checks the same condition and shakes the card instead.
                Debug.Log("使用不能(MP切れ)　" + dd.mp.now + " < " + asd.mp);
                cardName.color = new Color(0.98f, 0.02f, 0.02f);
                informationSkillText += "　<color=#FF0000>【 MPが不足しています 】</color>";
            }
            Debug.Log(skillData.datas.classification);

            // SPゲージ量が足りているか
            if (skillData.datas.classification == 1 && !pd.CheckGauge(1))
            {
                // This check uses the pd passed in, while OnClick checks calc.BTL_Player.
                Debug.Log("使用不能(ゲージ未満)　" + pd.CheckGauge(1));
                cardName.color = new Color(0.98f, 0.02f, 0.02f);
                informationSkillText += "　<color=#FF0000>【 SPゲージが不足しています 】</color>";
            }
            yield break;
        }

        private void SwitchRecastView(bool sw)
        {
            // The counter text and the gauge are always shown or hidden together.
            cardRecast.gameObject.SetActive(sw);
            recastGauge.gameObject.SetActive(sw);
        }

        private void SwitchUnusableView(bool sw)
        {
            // When sw is true, a looping yoyo fade moves the cover alpha to 0.5 over 2 s and back;
            // false only hides the mark.
            unusableMark.gameObject.SetActive(sw);
            if (sw)
            {
                unusableCover.DOFade(0.5f, 2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            }
        }

        public void SetButtonInteractable()
        {
            // Reflects unusable as set by CreateCard, so it needs to be called after that.
            button.interactable = !unusable;
        }

        private void SetCardData(Sprite image, Sprite icon, Sprite header)
        {
            cardImage.sprite = image;
            cardIcon.sprite = icon;
            cardHeader.sprite = header;
            cardName.text = skillData.datas.name;
            cardPawer.text = skillData.power.ToString();
            cardMP.text = skillData.mp.ToString();
            cardSpeed.text = string.Empty;
            // A maximum recast of zero leaves the label blank rather than showing "0".
            cardRecastView.text = skillData.RECAST != 0 ? skillData.RECAST.ToString() : string.Empty;
        }

        public void SetInitialize(InformationScroll ix, BattleControl cl, int n)
        {
            Debug.Log("カード初期化:" + n);
            info = ix;
            // calc is taken from the BattleControl passed in, so both refer to the same battle.
            calc = cl.calc;
            ctrl = cl;
            cardNumber = n;
        }

        /// <summary>
        /// Fills five ally slots from the divisions of calc.battleParty[0], hides empty ones, and
        /// loads each face from the first unit's image key. allys and allyFace need at least five
        /// entries.
        /// </summary>
        private void ViewSelectAlly()
        {
            ctrl.ui.rightClickPermit = true;
            info.Init(" 対象メンバーを選択してください。");
            for (int i=0; i<5; i++)
            {
                DivisionData dd = calc.battleParty[0].division[i];
                if (dd.IsNull())
                {
                    allys[i].SetActive(false);
                    continue;
                }
                allys[i].SetActive(true);
                allyFace[i].sprite = AssetLoad.Load<Sprite>("faces@bf_" + dd.units[0].unitDatas.image + ":E00");
            }
            selectAlly.SetActive(true);
        }

        /// <summary>
        /// no is the slot index of the pressed face. It becomes the current commander's target
        /// before InputCommands runs; the card buttons turned off in OnClick are not turned back on
        /// here.
        /// </summary>
        public void SubmitSelsectAlly(int no)
        {
            ctrl.ui.rightClickPermit = false;
            Debug.Log("自軍対象選択ボタン：" + no);
            info.ClearText();
            selectAlly.SetActive(false);
            ctrl.isAllySelect = false;
            calc.p2pTargetList[ctrl.currentCommander] = no;
            ctrl.InputCommands(cardNumber, skillData, level);
            ctrl.ui.SwitchEnableCommonButtons(true);
            ctrl.ui.SwitchStatusButton(true);
        }

        public void CancelSelsectAlly()
        {
            ctrl.ui.rightClickPermit = false;
            // rightClickPermit is cleared here and set again at the end, so after a cancel it is
            // true.
            SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/TN08", 0f);
            selectAlly.SetActive(false);
            ctrl.isAllySelect = false;
            ctrl.ui.SwitchCardButton(true);
            ctrl.ui.SwitchEnableCommonButtons(true);
            ctrl.ui.SwitchStatusButton(true);
            ctrl.ui.rightClickPermit = true;
        }

        public void OnClick()
        {
            ctrl.ui.rightClickPermit = false;
            // Resources are not rechecked while a recast is pending or a shake is running; the
            // click is simply dropped.
            if (isRecast || isShake) return;

            // Puts the card back to its last raised position before any further handling.
            GetComponent<RectTransform>().localPosition = positionTmp;

            // Same two conditions as the red warnings in CreateCard: current MP below the cost, or
            // a classification-1 skill without enough SP gauge.
            if (this.division.mp.now < this.skillData.mp ||
                (this.skillData.datas.classification == 1 && !calc.BTL_Player.CheckGauge(1)) )
            {
                SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/TMA1_se16", 0f);
                // Shakes for 0.25 s with strength 25, vibrato 50 and randomness 90. The OnStart
                // callback sets isShake, so clicks are ignored until the shake completes.
                GetComponent<RectTransform>().DOShakeAnchorPos(0.25f, 25f, 50, 90f, false, true).SetEase(Ease.Linear)
                    .OnStart(() => isShake = true)
                    .OnComplete(() => { isShake = false; GetComponent<RectTransform>().localPosition = positionTmp; });
                return;
            }

            info.ClearText();
            ctrl.ui.currentCard = this.cardNumber;
            // On the ally path InputCommands is deferred until SubmitSelsectAlly supplies the
            // target.
            if (this.isAlly)
            {
                SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/TN03s", 0f);
                Debug.Log("--自軍対象選択処理--");

                ctrl.isAllySelect = true;
                ctrl.ui.SwitchCardButton(false);
                ctrl.ui.SwitchEnableCommonButtons(false);
                ctrl.ui.SwitchStatusButton(false);
                ViewSelectAlly();
            }
            else
            {
                for (int i = 0; i < this.skillData.datas.effect.Count; i++)
                {
                    if (this.skillData.datas.effect[i].IsNull() || this.skillData.datas.effect[i].id.IsEmpty())
                        continue;
                    // A scope-10 effect targets the commander itself; several such effects all
                    // write the same value.
                    if (this.skillData.datas.effect[i].scope == 10)
                    {
                        calc.p2pTargetList[ctrl.currentCommander] = ctrl.currentCommander;
                    }
                }
                ctrl.InputCommands(this.cardNumber, this.skillData, this.level);
                Debug.Log("カードナンバー：" + this.cardNumber);
            }
        }

        public void OnEnter()
        {
            // The tooltip shows even during recast; only the raise animation is skipped.
            this.info.Init(this.informationSkillText);
            this.onMouseImage.enabled = true;
            if (isRecast) return;

            SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/TMA1_click9h", 0f);
            // Raises the card to anchored y 25 over 0.05 s. positionTmp is only updated on
            // completion, so a click during the tween snaps to the earlier value.
            GetComponent<RectTransform>().DOAnchorPosY(25f, 0.05f, false).SetEase(Ease.Linear)
                .OnStart(() => isMove = true)
                .OnComplete(() =>
                {
                    isMove = false;
                    positionTmp = GetComponent<RectTransform>().localPosition;
                });
        }

        public void OnExit()
        {
            this.info.ClearText();
            this.onMouseImage.enabled = false;
            if (isRecast) return;

            // Lowers the card to anchored y 0 over 0.05 s; positionTmp keeps the raised value.
            GetComponent<RectTransform>().DOAnchorPosY(0f, 0.05f, false).SetEase(Ease.Linear)
                .OnStart(() => isMove = true)
                .OnComplete(() =>
                {
                    isMove = false;
                });
        }

        public void OnTouch()
        {
            // Touch input has no exit event, so alternate touches toggle between hover-in and
            // hover-out.
            if (isTouch)
            {
                isTouch = false;
                OnExit();
            }
            else
            {
                isTouch = true;
                OnEnter();
            }
        }

        #endregion

        void Start()
        {
            // Spins the special mark a full turn every 2 s, forever.
            SpecialMark.transform.DORotate(new Vector3(0f, 0f, 360f), 2f, RotateMode.FastBeyond360)
                .SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        }
    }
}
