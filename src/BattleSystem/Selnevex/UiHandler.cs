/*
 * Runs the battle command screen: it deals a hand of skill cards for one party member, plays them
 * out again, and shows, enables and answers the shared menu buttons, plus a boss banner sequence.
 * InitCreateSkillCardDeck instantiates one card per active skill and starts DealCards, which
 * slides the member portrait and the cards into place, enables them and sets rightClickPermit.
 * DelCards sends them off and then calls ctrl.NextMember or ctrl.PrevMember, and
 * DestroySkillCardDeck removes them once the exit tweens end. _cardCounter, isMove and
 * view.isAction are counters that tweens raise and lower and that coroutines wait on.
 */
using BattleSystem.ActiveSkillSetting;
using CoreSystem;
using CoreSystem.Expander;
using CoreSystem.SoundManager;
using DataSet;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Linq;
using UnityEngine.UI.Extensions;
using TMPro;

namespace BattleSystem.Selnevex
{

    /// <summary>
    /// ボタン評価クラス
    /// </summary>
    public class UiHandler : ComponentsBase
    {
        public DebugCardCommandListViewer debugCardCommandListViewer;
        [SerializeField]
        BattleView view;
        [SerializeField]
        BattleControl ctrl;
        [SerializeField]
        SkillEffectInformation skillInfo;
        [SerializeField]
        ItemUseControl itemUse;
        [SerializeField]
        List<StatusControl> statusCtrl;

        //サウンド
        [SerializeField]
        AudioClip click;
        [SerializeField]
        AudioClip cancel;
        [SerializeField]
        AudioClip hover;

        [SerializeField]
        GameObject CommonCommands;
        [SerializeField]
        List<Image> CurrentMemberImages;


        /// <summary>
        /// These are portrait target positions, indexed by imagePosition. Slot 0 ends at x -300 and
        /// slot 1 at x 300, each sliding in from its StartimagePostion entry at x -900 or 900.
        /// </summary>
        List<Vector2> EndimagePostion = new List<Vector2>()
        {
            new Vector2( -300,-128 ),
            new Vector2( 300,-128 ),
        };
        List<Vector2> StartimagePostion = new List<Vector2>()
        {
            new Vector2( -900,-128 ),
            new Vector2( 900,-128 ),
        };

        /// <summary>
        /// SetupCommonCommand toggles this. True means the next call moves CommonCommands to Y 400,
        /// and false means Y 332.
        /// </summary>
        public bool isCommonView = true;
        //キャラクターごとのカードコマンド
        [SerializeField]
        List<CardCommandControl> CardCtrls;
        //カードを展開する一番上のオブジェクト割り当て
        [SerializeField]
        GameObject skillCardArea;
        //スキルカードのプレハブ割り当て
        [SerializeField]
        GameObject skillCardPrefab;
        //解説
        [SerializeField]
        InformationScroll explanation;
        /* カードコマンド */
        public int commandMode = 5;


        public bool buttonEnable = false;

        /// <summary>
        /// メニューボタン配列
        /// </summary>
        [SerializeField]
        List<GameObject> menuButtons;
        /// <summary>
        /// Builds a new list, with one GetComponent call per entry, on every access, so each named
        /// property below rebuilds it. Indices 0 to 6 follow the order of menuButtons, and reading
        /// a missing one throws ArgumentOutOfRangeException.
        /// </summary>
        public List<Button> MENUs
        {
            get
            {
                var list = new List<Button>();
                foreach (var o in menuButtons)
                {
                    list.Add(o.GetComponent<Button>());
                }
                return list;
            }
        }

        Button back { get { return MENUs[0]; } }
        Button information { get { return MENUs[1]; } }
        Button option { get { return MENUs[2]; } }
        Button item { get { return MENUs[3]; } }
        Button escape { get { return MENUs[4]; } }
        Button skip { get { return MENUs[5]; } }
        Button auto { get { return MENUs[6]; } }

        //UI用監視
        public bool ButtonStatus = false;

        //カードコマンドボタン削除用
        public int currentCard;

        PointerEventData pointer;

        Vector2 cardsize = new Vector2(112, 148);

        private void Start()
        {
            pointer = new PointerEventData(EventSystem.current);
        }

        public int commandModeBackup;
        public GameObject bossBattlePlate;
        public GameObject bossText;
        /// <summary>
        /// view.isAction stays raised for the whole banner. The matching decrement runs only when
        /// the final shrink tween completes, which is after this coroutine has already returned.
        /// </summary>
        public IEnumerator ViewBossBattlePlate(string str)
        {
            view.isAction++;
            bossText.GetComponent<TextMeshProUGUI>().text = str;
            // The plate starts flattened to Y scale 0 and the text starts off screen at x 1280, so
            // the tweens below open the plate and slide the text in.
            bossBattlePlate.GetComponent<RectTransform>().localScale = new Vector3(1, 0, 1);
            bossText.GetComponent<RectTransform>().anchoredPosition = new Vector2(1280, 0);
            bossBattlePlate.SetActive(true);
            bossBattlePlate.GetComponent<BattleSystem_DORREZO.UVScroll>().Play(0);
            // This flag is shared with each OnComplete lambda and reset before every tween, so
            // each wait condition stays true only until that tween ends.
            bool isFlags = false;
            bossBattlePlate.GetComponent<RectTransform>().DOScaleY(1, 0.5f).SetEase(Ease.Linear).OnComplete(() => { isFlags = true; });
            yield return new WaitForSecondsSkipFunc(-1, () => !isFlags);

            isFlags = false;
            bossText.GetComponent<RectTransform>().DOAnchorPosX(0, 0.5f).SetEase(Ease.OutExpo).OnComplete(() => { isFlags = true; });
            yield return new WaitForSecondsSkipFunc(-1, () => !isFlags);

            yield return new WaitForSeconds(1.0f);

            isFlags = false;
            bossText.GetComponent<RectTransform>().DOAnchorPosX(-1280, 0.25f).SetEase(Ease.InCirc).OnComplete(() => { isFlags = true; });
            yield return new WaitForSecondsSkipFunc(-1, () => !isFlags);

            // This tween is not waited on. The plate is deactivated and view.isAction lowered only
            // when it finishes.
            bossBattlePlate.GetComponent<RectTransform>().DOScaleY(0, 0.5f).SetEase(Ease.Linear).OnComplete(() => { view.isAction--; bossBattlePlate.SetActive(false); Debug.Log("ボスプレート表示終了"); });
        }

        /// <summary>
        /// Expects at least three clips in the order hover, click, cancel. A shorter array throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void SetSoundClip(AudioClip[] clip)
        {
            hover = clip[0];
            click = clip[1];
            cancel = clip[2];
        }


        /// <summary>
        /// カード作成開始カウント
        /// </summary>
        int _cardCounter;
        /// <summary>
        /// カード作成開始カウント取得用
        /// </summary>
        public int cardCounter { get => _cardCounter; }

        /// <summary>
        /// 総カード数
        /// </summary>
        int _maxCard;
        /// <summary>
        /// 総カード数取得用
        /// </summary>
        public int maxCard { get => _maxCard; }

        /// <summary>
        /// Counts the portrait and card tweens still running in DealCards. Each tween raises it and
        /// lowers it again on completion.
        /// </summary>
        public int isMove;
        /// <summary>
        /// Chooses which CurrentMemberImages entry and which start and end positions are used.
        /// </summary>
        int imagePosition;
        /// <summary>
        /// False while cards are being dealt or sent away. Back does nothing until DealCards sets
        /// it true.
        /// </summary>
        public bool rightClickPermit = false;
        /// <summary>
        /// 作成開始
        /// </summary>
        public void InitCreateSkillCardDeck(int current)
        {
            rightClickPermit = false;
            // The list is replaced rather than cleared, so cards from an earlier hand are removed
            // by DestroySkillCardDeck only if it ran before this call.
            CardCtrls = new List<CardCommandControl>();
            _cardCounter = 0;
            //debug
            Debug.Log("カレント番号：" + current);
            var party = ctrl.calc.battleParty[0];

            //ユニット画像差し替え
            int index = 0;
            DataSet.DivisionData divisionData = party.division[current];
            // The portrait sprite comes from the first unit of the chosen division, loaded as
            // commands/com_ plus its image name.
            CurrentMemberImages[imagePosition].GetComponent<Image>().sprite = CoreSystem.AssetLoad.Load<UnityEngine.Sprite>("commands/com_" + party.division[current].units[index].unitDatas.image);

            //スキルカードの表示数設定

            var activeIndex = FunctionDataSet.Instance.divisionDataF.GetActiveSkillIndex(divisionData, out var equipSkillindexList);
            // The second index list is appended after the first, and its per-card list is appended
            // to equipSkillindexList the same way. Element i of both lists then refers to the same
            // card, provided each call returns lists of equal length.
            activeIndex.AddRange(FunctionDataSet.Instance.divisionDataF.GetActiveSkillIndexEX(divisionData, out var classSkillindexList));
            equipSkillindexList.AddRange(classSkillindexList);


            _maxCard = activeIndex.Count;
            Debug.Log(divisionData.unique + "のスキルカード数：" + _maxCard);
            //カード作成
            for (int i = 0; i < _maxCard; i++)
            {
                Debug.Log(" 作成開始" + $"[{activeIndex[i]}]" + "：" + i + "/" + _maxCard);

                GameObject card = Instantiate(skillCardPrefab, skillCardArea.transform);

                // Every card starts stacked at slot 7, where x = 116 * 7 + 56 = 868 (112 wide plus
                // a 4 gap). DealCards later slides each card to its own slot.
                card.GetComponent<RectTransform>().localPosition = new Vector3((112 + 4) * 7 + (112 / 2), 0, 0);
                card.GetComponent<Button>().interactable = false;
                card.SetActive(true);
                card.GetComponentInChildren<CardCommandControl>().SetInitialize(explanation, ctrl, i);
                // CreateCard runs as a coroutine on this handler and is not awaited, so the loop
                // moves on at once.
                StartCoroutine(card.GetComponentInChildren<CardCommandControl>().CreateCard(
                    party,//プレイヤーパーティ
                    divisionData,
                    UserDataSet.Save.activeSkill.skills[activeIndex[i]],
                    equipSkillindexList[i]
                    ));
                CardCtrls.Add(card.GetComponentInChildren<CardCommandControl>());
                _cardCounter++;
            }

            StartCoroutine(DealCards());
        }


        /// <summary>
        /// 手カードのカスケード展開
        /// </summary>
        /// <returns></returns>
        IEnumerator DealCards()
        {
            // Waits while _cardCounter is below _maxCard, the number of cards
            // InitCreateSkillCardDeck has made.
            yield return new WaitForSecondsSkipFunc(-1, () => _cardCounter < _maxCard);


            // The portrait's travel time scales with the hand size: 6 cards with view.xWait 1 give
            // 0.125 * 6 = 0.75 s.
            CurrentMemberImages[imagePosition].GetComponent<RectTransform>().DOAnchorPos(EndimagePostion[imagePosition], 0.125f * _maxCard * view.xWait)
                .SetEase(Ease.OutCubic)
                .OnStart(() => { isMove++; })
                .OnComplete(() => { isMove--; });

            //カスケードカード展開 //速くは出来ない
            for (int i = 0; i < CardCtrls.Count; i++)
            {
                // Raised before the tween is created, so the wait below cannot pass before every
                // card has been counted.
                isMove++;
                var c = CardCtrls[i].transform.parent.gameObject;
                // Slot i sits at x = 116 * i + 56, so card 0 lands at 56 and card 3 at 404.
                c.GetComponent<RectTransform>().DOAnchorPosX((112 + 4) * i + (112 / 2), 0.15f * view.xWait)
                    .SetEase(Ease.OutCirc).OnComplete(() => { isMove--; });
            }
            yield return new WaitForSecondsSkipFunc(-1, () => isMove > 0);


            //カードコマンドボタン有効化
            for (int i = 0; i < CardCtrls.Count; i++)
            {
                CardCtrls[i].SetButtonInteractable();
            }

            //レイヤー判定を上に上げて呼ばれないようになるので、カーソルに当たっているカード判定呼び出し
            List<RaycastResult> results = new List<RaycastResult>();
            // Every UI object under the cursor gets a pointer-enter event, not just the topmost
            // one, and each gets a new PointerEventData.
            pointer.position = Input.mousePosition;
            EventSystem.current.RaycastAll(pointer, results);
            Debug.Log("ヒットしたUI:" + results.Count);
            foreach (var res in results)
            {
                ExecuteEvents.Execute<IPointerEnterHandler>(
                    res.gameObject,
                    new PointerEventData(EventSystem.current),
                    ExecuteEvents.pointerEnterHandler
                );
            }
            rightClickPermit = true;
        }

        /// <summary>
        /// 手カードの展開演出　開始
        /// </summary>
        public void DelCards(int selected)
        {
            rightClickPermit = false;
            //画像を下げる
            int count = 0;
            // When the portrait finishes sliding out, ImageMovedComplete moves to the next or
            // previous member depending on selected.
            CurrentMemberImages[imagePosition].GetComponent<RectTransform>().DOAnchorPos(StartimagePostion[imagePosition], 0.15f * view.xWait)
                .SetEase(Ease.Linear)
                .OnComplete(() => { ImageMovedComplete(selected); });

            //再表示のためにカードカウントをリセット
            _cardCounter = CardCtrls.Count;
            // From here _cardCounter counts down as each exit tween completes, and
            // DestroySkillCardDeck waits for zero. With 5 cards and selected 2, cards 0, 1, 3 and
            // 4 leave after 0, 0.05, 0.1 and 0.15 s, and the selected card rises after 0.4 s.
            for (int i = 0; i < CardCtrls.Count; i++)
            {
                var c = CardCtrls[i].transform.parent.gameObject;
                    c.GetComponent<Button>().interactable = false;
                if (i != selected)
                {
                    c.GetComponent<RectTransform>().DOAnchorPosX(1280, 0.15f * view.xWait)
                        .SetDelay(count * 0.05f)
                        .SetEase(Ease.InCirc)
                        .OnComplete(() => { _cardCounter--; });
                    count++;
                }

            }

            // 8 + 1 - 1 is 8, so only selected values 0 to 7 animate a chosen card. With -1, every
            // card slides to x 1280 instead.
            if (selected > -1 && selected < 8 + 1 - 1)
            {
                Ease ease = Ease.Linear;
                var c = CardCtrls[selected].transform.parent.gameObject;
                // The chosen card squashes to X scale 0.05 and stretches to Y scale 5 while it
                // rises to Y 700, with a click sound as the rise starts.
                c.GetComponent<RectTransform>().DOScale(new Vector3(0.05f, 5), 0.15f * view.xWait).SetDelay(count * 0.1f).SetEase(ease);
                c.GetComponent<RectTransform>().DOAnchorPosY(700, 0.25f * view.xWait)
                    .SetDelay(count * 0.1f)
                    .OnStart(() => { SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/TMA1_click94a", 0f); })
                    .SetEase(Ease.InCirc)
                    .OnComplete(() => { _cardCounter--; });
            }
        }

        private void ImageMovedComplete(int selected)
        {
            Debug.Log("メンバーイメージ移動完了後に実行");
            // Any selected of 0 or more advances to the next member, and -1 returns to the
            // previous one.
            if (selected > -1)
            {
                ctrl.NextMember();
            }
            else
            {
                ctrl.PrevMember();
            }
        }

        /// <summary>
        /// 破棄開始
        /// </summary>
        public IEnumerator DestroySkillCardDeck()
        {
            // Waits until every DelCards exit tween has lowered _cardCounter to zero.
            yield return new WaitForSecondsSkipFunc(-1, () => _cardCounter > 0);


            for (int i = 0; i < CardCtrls.Count; i++)
            {
                var c = CardCtrls[i].transform.parent.gameObject;
                // Unity's bool conversion is false for an already destroyed object, so those are
                // skipped. Each card's parent object is what gets destroyed.
                if (c)
                {
                    Destroy(c);
                }
            }


        }
        //カードコマンドのボタンを有効化無効化する
        public void SwitchCardButton(bool sw)
        {
            Debug.Log("カードボタンON/OFF");
            for (int i = 0; i < CardCtrls.Count; i++)
            {
                var c = CardCtrls[i].transform.parent.gameObject;
                // Switches the Button component's enabled flag, not the interactable flag that the
                // deal and exit code set.
                c.GetComponent<Button>().enabled = sw;

            }
        }

        public void SwitchStatusButton(bool sw)
        {
            Debug.Log("ステータスボタンON/OFF");
            foreach (var o in  statusCtrl)
            {
                if(o.gameObject.activeSelf)
                {
                    o.SetButton(sw);
                }
            }
        }




        /// <summary>
        /// 共通コマンド表示切り替え
        /// </summary>
        public void SwitchViewCommonButtons(bool sw)
        {
            // ButtonStatus drops to false before the buttons are hidden and rises to true only
            // after all of them are shown.
            if (!sw)
            {
                ButtonStatus = sw;
            }
            for (int i = 0; i < menuButtons.Count; i++)
                      {
                          menuButtons[i].SetActive(sw);
                      }
            if (sw)
            {
                ButtonStatus = sw;
            }
            // Once EscapeDestroy has run, escape is hidden again after every call, even when sw is
            // true.
            if (escapeDestroy)
            {
                escape.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 共通コマンド有効化切り替え
        /// </summary>
        /// <param name="sw"></param>
        public void SwitchEnableCommonButtons(bool sw)
        {
            if (!sw)
            {
                ButtonStatus = sw;
            }
            for (int i = 0; i < menuButtons.Count; i++)
            {
                MENUs[i].interactable = sw;
            }
            if (sw)
            {
                ButtonStatus = sw;
            }
            if (escapeDestroy)
            {
                escape.gameObject.SetActive(false);
            }
            Debug.Log("メニューボタン：" + (!sw ? "無効" : "有効"));
        }

        public void SetupCommonCommand()
        {
            if (isCommonView)
            {
                // Alternates CommonCommands between Y 400 and Y 332 over 1 s, scaled by
                // view.xWait.
                CommonCommands.GetComponent<RectTransform>().DOAnchorPosY(400, 1f * view.xWait).SetEase(Ease.Linear);
            }
            else
            {
                CommonCommands.GetComponent<RectTransform>().DOAnchorPosY(332, 1f * view.xWait).SetEase(Ease.Linear);
            }
            isCommonView = !isCommonView;
        }

        public void SetCardCommands()
        {
        }



        /* ボタン登録 */
        //メニューコマンドに解説を表示
        public void MenuInformation(string str)
        {
            explanation.Init(str);
        }
        public void MenuInformationExit()
        {
            explanation.ClearText();
        }






        //自動戦闘
        public void Auto(ButtonEventData b)
        {
            // Both flags are set on press, but ReleaseAuto clears only autoSkip and leaves
            // isStartAuto set.
            ctrl.autoSkip = true;

            ctrl.isStartAuto = true;
        }
        public void ReleaseAuto(ButtonEventData b)
        {
            ctrl.autoSkip = false;
        }
        public void EnterAuto()
        {
            Debug.Log("EnterAuto()");
            // The auto panel is tinted red while the pointer is over it and back to white in
            // ExitAuto.
            autoPanel.GetComponent<Image>().color = new Color(1, 0f, 0f, 1);
        }

        public void ExitAuto()
        {
            Debug.Log("ExitAuto()");
            autoPanel.GetComponent<Image>().color = new Color(1, 1f, 1f, 1);
        }
        [SerializeField]
        GameObject autoPanel;
        /* 戦闘スキップ・逃げる */
        public void Skip(ButtonEventData b)
        {
            // Skip and Escape differ only in the code written to commandMode: -2 here and -1 in
            // Escape. Both keep the previous mode in commandModeBackup and raise ctrl.isInput.
            commandModeBackup = commandMode;//リセットの可能性あり
            commandMode = -2;
            ctrl.isInput = true;

        }
        bool escapeDestroy;
        public void Escape(ButtonEventData b)
        {
            Debug.Log("commandMode=" + commandMode);
            commandModeBackup = commandMode;//リセットの可能性あり
            commandMode = -1;
            ctrl.isInput = true;
        }

        /* アイテム使用 */
        public void UseItem(ButtonEventData b)
        {
            itemUse.CreateUseItem();
            itemUse.ShowWindow();
        }

        /* 戦闘アシスト */
        public void Information(ButtonEventData b)
        {
            // Information and back stay disabled while the skill information is shown, until
            // SkillInfoModeHide re-enables them.
            information.interactable = false;
            back.interactable = false;
            skillInfo.Initialized();
            skillInfo.Show();
        }
        public void SkillInfoModeHide()
        {
            information.interactable = true;
            back.interactable = true;
        }


        /* 戻る */
        public void Back(ButtonEventData b)
        {
            // Ignored while cards are being dealt or removed, and while an ally target is being
            // chosen.
            if (rightClickPermit && !ctrl.isAllySelect)
            {
                SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/TN08", 0f);
                ctrl.InputCancel();
            }   
        }


        /* 自軍対象選択キャンセル(カード) */
        public void CancelAllySelect()
        {
                Debug.Log("自軍対象選択キャンセル(カード)");
            SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/TN08", 0f);
            // currentCard must index an existing entry of CardCtrls.
            CardCtrls[currentCard].CancelSelsectAlly();
        }

        /* 自軍対象選択キャンセル(アイテム) */
        public void CancelAllySelectItems()
        {
            Debug.Log("自軍対象選択キャンセル(アイテム)");
            SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/TN08", 0f);
            itemUse.prefabList[itemUse.currentItem].GetComponent<UseItemPrefabControl>().CancelSelsectAlly();
        }

        /* ゲーム設定 */
        public void Option(ButtonEventData b)
        {
            Debug.Log("設定");
            OptionControl.OnShow();
        }

        public void EscapeDestroy()
        {
            // Once this flag is set, both switch methods for the common buttons keep escape
            // hidden.
            escapeDestroy = true;
            // Slides escape to Y 60 over 0.5 s, holding view.isAction raised while it moves.
            escape.GetComponent<RectTransform>().DOAnchorPosY(60, 0.5f).SetEase(Ease.Linear).OnStart(() => { view.isAction++; }).OnComplete(() => { view.isAction--; });
        }


        /* ヘルプ */
        public void Help(ButtonEventData b)
        {
        }


        public override void ResetControlComponents()
        {
        }

        public override void SetControlComponents()
        {
        }
    }
}
