using CoreSystem;
using CoreSystem.SoundManager;
using DataSet;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleSystem_DORREZO
{

    /// <summary>
    /// Result modal. Start builds an ordered list of cue tags, and the view decodes them back into
    /// codes before calling CreateWindow to fill in the panels.
    /// </summary>
    public class FinalResultControl : ControlBase, IModalStartDelay
    {
        [SerializeField]
        FinalResultView view;

        public GameObject backGround;
        public GameObject close;
        public GameObject Window;

        public GameObject vsDataParent;
        public GameObject treasureDataParent;

        public TextMeshProUGUI paymentText;
        public List<TextMeshProUGUI> payment;
        public TextMeshProUGUI clash;

        public GameObject vsDataPrefab;
        public GameObject treasureDataPrefab;

        public Material grayscale;

        public List<Sprite> ragnas;

        public GameObject next;

        private List<GameObject> vsDataPanels = null;
        private List<GameObject> treasureDataPanels = null;

        private FinalResultPaymentCode paymentCode;
        private List<FinalResultBattleCode> battleCode;
        private List<FinalResultTreasureCode> TreasureCode;

        List<string> tags = null;

        bool tagExec;
        bool unLockFlag = false;
        bool isCreate;
        bool isShow;
        bool onSkilp;

        bool test = false;

        DataSet.GameData gamedata => UserDataSet.Save.gameData;

        void Start()
        {
            paymentCode = new FinalResultPaymentCode();
            battleCode = new List<FinalResultBattleCode>();
            TreasureCode = new List<FinalResultTreasureCode>();

            tags = new List<string>();

            vsDataPanels = new List<GameObject>();
            treasureDataPanels = new List<GameObject>();

            Debug.Log("FinalResultControl.Start(" + gamedata.finalViewList.Count
                + "/" + CoreSystem.RootManager.RootManager.isStart + ")　---開始---");

            // When isStart is false, randomly generated test data is used instead of the save.
            if (CoreSystem.RootManager.RootManager.isStart)
            {
                // With no battles recorded, nothing is shown and the flow moves straight on to the
                // next scene or node.
                if (gamedata.finalViewList.Count == 0)
                {
                    GoNode();
                    return;
                }

                // 最終結果データリスト
                paymentCode.payment = gamedata.finalRewardList;
                // There is one battle per finalViewList entry.
                paymentCode.battles = gamedata.finalViewList.Count;
                paymentCode.clash = gamedata.missionBattleDatas[0];

                // タグ
                tags.Add(paymentCode.Encode());
                tags.AddRange(gamedata.finalViewList);
                tags.AddRange(gamedata.finalItemList);

                tags.Add("createResult");
            }
            else
            {
                // スクリプトテスト
                CreateFinalResultTagTest();
            }

            StartCoroutine(MainStart());
        }

        #region スクリプト簡易テスト
        private void CreateFinalResultTagTest()
        {
            FinalResultPaymentCode pc = new FinalResultPaymentCode();
            List<FinalResultBattleCode> bc = new List<FinalResultBattleCode>();
            List<FinalResultTreasureCode> tc = new List<FinalResultTreasureCode>();

            #region 支払報酬総額
            for (int i = 0; i < 4; i++)
            {
                // Range(int,int) excludes the upper bound, so each entry is 0 to 9998. Indices 4
                // and 5 are summed from damage below.
                pc.payment[i] = UnityEngine.Random.Range(0, 9999);
            }
            #endregion

            #region 戦闘
            // 戦闘数
            pc.battles = UnityEngine.Random.Range(1, 12);

            for (int i = 0; i < pc.battles; i++)
            {
                FinalResultBattleCode codeTest = new FinalResultBattleCode();

                Debug.Log("----第" + (i + 1) + "戦闘----");

                // 自軍レギオン
                int myArms = UnityEngine.Random.Range(1, 4);
                Debug.Log("　自軍レギオン数：" + myArms);

                // 敵軍レギオン
                int enemyArmys = UnityEngine.Random.Range(1, 4);
                Debug.Log("　敵軍レギオン数：" + enemyArmys);

                codeTest.index = (i + 1);
                codeTest.side = UnityEngine.Random.Range(0, 2);
                // 侵略側、被侵略側の0,1で判定
                if (codeTest.side == 0)
                {
                    codeTest.invader = "<color＝#84c1ff>地球帝国宇宙軍</color>";
                }
                else
                {
                    codeTest.invader = "<color＝#ff8484>エグゼリオ変動重力源</color>";
                }
                // リザルトは不明
                codeTest.result = UnityEngine.Random.Range(-3, 7);

                for (int j = 0; j < enemyArmys; j++)
                {
                    FinalResultBattleCode.Divisions codeDiv = new FinalResultBattleCode.Divisions();

                    // 師団名称生成
                    codeDiv.name = "第" + UnityEngine.Random.Range(0, 999) + "即応大隊";

                    // 最大HP
                    int maxHp = UnityEngine.Random.Range(1530, 45000);

                    // ダメージ
                    codeDiv.damage = UnityEngine.Random.Range(0, maxHp);

                    // HP(最大HP-damage)
                    codeDiv.hp = maxHp - codeDiv.damage;

                    codeDiv.percent = (float)codeDiv.hp / (float)maxHp;

                    // アイコン
                    for (int k = 0; k < 6; k++)
                    {
                        // Fills six icon slots, each from the first image1 entry of a random unit,
                        // with "*" appended about half the time.
                        codeDiv.icon[k] = UserDataSet.unitDataSet[UnityEngine.Random.Range(0, UserDataSet.unitDataSet.Count)].image1[0]
                            + (UnityEngine.Random.Range(0, 2) != 0 ? string.Empty : "*");
                    }

                    codeTest.enemys.Add(codeDiv);

                    // 累計ダメージは被侵略
                    pc.payment[4] += codeDiv.damage;
                }

                for (int j = 0; j < myArms; j++)
                {
                    FinalResultBattleCode.Divisions codeDiv = new FinalResultBattleCode.Divisions();

                    // 師団名称
                    codeDiv.name = "第" + UnityEngine.Random.Range(0, 999) + "魔道大隊";

                    // 最大HP
                    int maxHp = UnityEngine.Random.Range(1530, 45000);

                    // ダメージ
                    codeDiv.damage = UnityEngine.Random.Range(0, maxHp);

                    // HP(最大HP-damage)
                    codeDiv.hp = maxHp - codeDiv.damage;

                    // %
                    codeDiv.percent = (float)codeDiv.hp / (float)maxHp;

                    // アイコン
                    for (int k = 0; k < 6; k++)
                    {
                        codeDiv.icon[k] = UserDataSet.unitDataSet[UnityEngine.Random.Range(0, UserDataSet.unitDataSet.Count)].image1[0]
                            + (UnityEngine.Random.Range(0, 2) != 0 ? string.Empty : "*");
                    }

                    codeTest.players.Add(codeDiv);

                    // 累計ダメージは侵略
                    pc.payment[5] += codeDiv.damage;
                }

                // A payment tag is added per battle with the running totals. The view keeps only
                // the last one decoded, so the final totals win.
                tags.Add(pc.Encode());

                bc.Add(codeTest);
            }

            Debug.Log("battleTest.Count=" + bc.Count);

            for (int i = 0; i < bc.Count; i++)
            {
                tags.Add(bc[i].Encode());
            }
            #endregion

            #region 獲得
            List<string> list = new List<string>();

            #region 艦艇
            int p = 0;
            // The bound is redrawn on every check, so the count isn't a single draw. Because each
            // draw is at least pc.battles, at least that many ships are added.
            while (p < UnityEngine.Random.Range(pc.battles, pc.battles * 3))
            {
                // 艦艇抽出
                ItemDataSet d;
                // Retries until an item passes the filter. itemDataSet needs at least one matching
                // entry, or this never ends.
                do
                {
                    d = UserDataSet.itemDataSet[UnityEngine.Random.Range(0, UserDataSet.itemDataSet.Count)];
                }
                while (!(!d.id.IsEmpty() && d.flags == 0 && d.rare < 99));

                list.Add(d.id);

                p++;
            }
            #endregion

            #region ドロップ
            p = 0;
            // The bound can be drawn as 0, so a run may have no drops at all.
            while (p < UnityEngine.Random.Range(0, pc.battles * 64))
            {
                // ドロップ抽出(非売品)
                ItemDataSet d;
                // itemDataSet needs at least one entry with flags 2 and rare below 99, or this
                // never ends.
                do
                {
                    d = UserDataSet.itemDataSet[UnityEngine.Random.Range(0, UserDataSet.itemDataSet.Count)];
                }
                while (!(d.flags == 2 && d.rare < 99));

                list.Add(d.id);

                p++;
            }
            #endregion

            #region 獲得データ作成
            // Each draw becomes its own entry with count 1, and CreateWindow merges duplicates
            // later.
            foreach (string d in list)
            {
                FinalResultTreasureCode data = new FinalResultTreasureCode();

                data.id = d;
                data.count = 1;

                // Every id was drawn from itemDataSet, so Find matches here.
                data.name = UserDataSet.itemDataSet.Find(a => a.id == d).name;
                tc.Add(data);
            }
            #endregion

            Debug.Log("TreasureTest.Count=" + tc.Count);

            for (int i = 0; i < tc.Count; i++)
            {
                tags.Add(tc[i].Encode());
            }
            #endregion

            tags.Add("createResult");
        }
        #endregion
        private void CreateFinalResultTag()
        {
        }

        public void GetPaymentCode(FinalResultPaymentCode c)
        {
            Debug.Log("FinalResultPaymentCode　代入");

            // Keeps the caller's reference, so changes made here are seen by the view and the
            // other way round.
            paymentCode = c;
        }

        public void GetBattleCode(List<FinalResultBattleCode> c)
        {
            Debug.Log("FinalResultBattleCode　代入");

            battleCode = c;
        }

        public void GetTreasureCode(List<FinalResultTreasureCode> c)
        {
            Debug.Log("FinalResultTreasureCode　代入");

            TreasureCode = c;
        }

        /// <summary>
        /// Fills the report and spawns one panel per battle and per merged item. payment must have
        /// at least as many text entries as paymentCode.payment, since both are indexed by the same
        /// i.
        /// </summary>
        public IEnumerator CreateWindow()
        {
            Debug.Log("結果画面作成開始：" + paymentCode.battles);

            #region 支払報酬
            // The turn label shows turn plus missions.
            paymentText.text = (gamedata.turn + gamedata.missions) + "ターン　支払報酬総額";

            for (int i = 0; i < paymentCode.payment.Count; i++)
            {
                TextMeshProUGUI text = payment[i];
                int value = paymentCode.payment[i];

                // 支払報酬総額
                text.text = value.ToString("#,0");
            }

            clash.text = paymentCode.clash.ToString();
            #endregion

            #region 戦闘結果データ
            Debug.Log("戦闘：" + battleCode.Count);

            for (int i = 0; i < battleCode.Count; i++)
            {
                Debug.Log("---第" + battleCode[i].index + "戦闘表示処理-------------");

                // プレハブを生成し、戦闘データを渡す
                GameObject panel = Instantiate(vsDataPrefab, vsDataParent.transform);

                Debug.Log("　自軍レギオン数[" + i + "]：" + (battleCode[i].players.Count));
                Debug.Log("　敵軍レギオン数[" + i + "]：" + (battleCode[i].enemys.Count));

                panel.GetComponent<VsDivisionDataControl>().Init(this, battleCode[i]);

                vsDataPanels.Add(panel);
            }
            #endregion

            #region 処理で獲得したアイテム表示
            Debug.Log("獲得：" + TreasureCode.Count);

            // 取得アイテム一覧
            Dictionary<string, int> d = new Dictionary<string, int>();

            #region アイテムリストのマージ
            // ID同士は足し算します
            foreach (FinalResultTreasureCode item in TreasureCode)
            {
                if (d.ContainsKey(item.id))
                {
                    d[item.id] += item.count;
                }
                else
                {
                    d.Add(item.id, item.count);
                }
            }
            #endregion

            // アイテムリスト初期化
            TreasureCode.Clear();

            #region アイテムリストを追加
            // マージ後もう一度アイテムID記号でソート
            foreach (var item in d.OrderBy(a => a.Key))
            {
                FinalResultTreasureCode code = new FinalResultTreasureCode();
                ItemDataSet data = UserDataSet.itemDataSet.Find(a => a.id == item.Key);

                // An id that is not in itemDataSet is dropped and gets no panel.
                if(data.IsNull())
                {
                    continue;
                }

                code.id = item.Key;
                code.count = item.Value;

                code.name = data.name;

                TreasureCode.Add(code);
            }
            #endregion

            Debug.Log("TreasureTest.Count=" + TreasureCode.Count);

            for (int i = 0; i < TreasureCode.Count; i++)
            {
                // プレハブを生成し、獲得データを渡す
                GameObject panel = Instantiate(treasureDataPrefab, treasureDataParent.transform);

                panel.GetComponent<VsTreasureDataControl>().Init(this, TreasureCode[i]);

                treasureDataPanels.Add(panel);
            }
            #endregion

            #region 次へボタン
            // Moves 60 to the right of the current position and restarts, looping forever.
            // HideMove kills it through the RectTransform target.
            next.GetComponent<RectTransform>().DOAnchorPosX(60, 1.0f).SetRelative().SetLoops(-1);
            #endregion

            // ShowMove's wait predicate is !isCreate, so this flag releases it.
            yield return isCreate = true;
        }

        /// <summary>
        /// A result of 0 returns to MapScene. Any other result ends the map scene: mode 0 always
        /// goes to MissionClearScene, otherwise result 2 goes to "lose" and anything else to "win".
        /// IsShow selects the Restor variants.
        /// </summary>
        private void GoNode()
        {
            Debug.Log("--最終結果表示終了-- " + UserDataSet.Save.mapData.result);

            CoreSystem.AssetLoad.AssetBundleUnMount("effectaudio/ads06_book_page_01", false);

            if (UserDataSet.Save.mapData.result != 0)
            {
                FunctionSet.Instance.gameloop.OnMapSceneEnd();

                if (UserDataSet.Save.mapData.headData.mode == 0)
                {
                    if (IsShow)
                    {
                        CoreModalControl.Instance.RestorModalGoScene("MissionClearScene");
                    }
                    else
                    {
                        CoreModalControl.Instance.ModalLoadScene("MissionClearScene");
                    }
                }
                else if (UserDataSet.Save.mapData.result == 2)
                {
                    // 負け
                    if (IsShow)
                    {
                        CoreModalControl.Instance.RestorModalGoNode("lose");
                    }
                    else
                    {
                        CoreModalControl.Instance.ModalGoNode("lose");
                    }
                }
                else
                {
                    // 勝ち
                    if (IsShow)
                    {
                        CoreModalControl.Instance.RestorModalGoNode("win");
                    }
                    else
                    {
                        CoreModalControl.Instance.ModalGoNode("win");
                    }
                }
            }
            else
            {
                if (IsShow)
                {
                    CoreModalControl.Instance.RestorModalGoScene("MapScene");
                }
                else
                {
                    CoreModalControl.Instance.ModalLoadScene("MapScene");
                }
            }
        }

        void Update()
        {
        }

        /// <summary>
        /// 表示用コルーチン
        /// </summary>
        IEnumerator ShowMove()
        {
            // AssetBundleからロードする
            yield return CoreSystem.AssetLoad.AssetBundleMount("effectaudio/ads06_book_page_01");

            // The predicate turns false only after CreateWindow has set isCreate.
            yield return new WaitForSecondsSkipFunc(-1.0f, () => !isCreate);

            AudioClip audioClip = CoreSystem.AssetLoad.Load<AudioClip>("effectaudio/ads06_book_page_01");

            // SE再生
            CoreSystem.SoundManager.SoundManager5.Instance.PlaySound("", audioClip);

            // The window drops to y 0 with an overshoot, and onSkilp is set only after it lands.
            yield return Window.GetComponent<RectTransform>().
                                DOAnchorPosY(0, 0.5f).
                                SetEase(Ease.OutBack).OnComplete(()=> onSkilp = true)
                                .WaitForCompletion();
         }

        private IEnumerator MainStart()
        {
            // The predicate stays true while gamedata is null.
            yield return new WaitForSecondsSkipFunc(-1.0f, () => gamedata.IsNull());

            Debug.Log("***メインループスターター***");

            // 表示
            View();
        }

        /// <summary>
        /// 表示
        /// </summary>
        public void View()
        {
            Debug.Log("＋＋モーダル化[" + gameObject.name + "]＋＋＋");

            CoreModalControl.Instance.ActiveModal(gameObject);

            StartCoroutine(ShowMove());
        }
        public void Close()
        {
            // Only a real run clears the final-result data and moves on. In test mode, closing
            // only unmounts the sound bundle.
            if (CoreSystem.RootManager.RootManager.isStart)
            {
                AudioClip audioClip = CoreSystem.AssetLoad.Load<AudioClip>("effectaudio/ads06_book_page_01");

                // SE再生
                CoreSystem.SoundManager.SoundManager5.Instance.PlaySound("", audioClip);

                Debug.Log("最終結果リスト初期化");
                // データ初期化
                gamedata.InitFinalResultData();
                GoNode();
            }

            CoreSystem.AssetLoad.AssetBundleUnMount("effectaudio/ads06_book_page_01", false);

            Debug.Log("表示終了");
        }

        private IEnumerator HideMove()
        {
            // ボタンのアニメーション停止
            DOTween.Kill(next.GetComponent<RectTransform>());

            // 退場演出
            yield return Window.GetComponent<RectTransform>().
                 DOAnchorPosY(720, 0.5f).
                 SetEase(Ease.InBack).
                 WaitForCompletion();
        }

        /// <summary>
        /// Replaces any queued cues with the given tags. tagExec stays false until the cue callback
        /// runs.
        /// </summary>
        public void TagExec(List<string> tags)
        {
            Debug.Log("<color=red><b>　->TagExec() tags.Count=" + tags.Count + "</b></color>");

            view.ResetCue();

            foreach (var tag in tags)
            {
                view.AddCue(tag);
            }

            tagExec = false;

            Debug.Log("---タグ実行開始(" + tagExec + ")---");

            view.ExecCue(() => OnCallback(unLockFlag));
        }

        public void OnCallback(bool b)
        {
            Debug.Log("<color=magenta><b>タグ実行コールバック(" + b + ")</b></color>");

            // Input is unlocked here only when the flag passed in is true.
            if (b)
            {
                OnUnlockInput();
            }

            tagExec = true;
        }

        public override IEnumerator OnOpen()
        {
            Debug.Log("<color=red><b>　->OnOpen(isShow:" + IsShow + ") tagCode.Count=" + tags.Count + "</b></color>"); 

            // If already shown, the tags are not replayed and only the callback runs again.
            if (IsShow)
            {
                OnCallback(unLockFlag);
            }
            else
            {
                IsShow = true;

                view.ResetCue();

                foreach (string tag in tags)
                {
                    view.AddCue(tag);
                }

                Debug.Log("unLockFlag=" + unLockFlag);
                view.ExecCue(() => OnCallback(unLockFlag));
            }

            // Input is unlocked here on every open, whatever unLockFlag holds.
            OnUnlockInput();

            yield break;
        }

        public override IEnumerator OnClose()
        {
            Debug.Log("<color=red>FinalResultControl.OnClose() 実行</color>");

            IsShow = false;

            yield return HideMove();

            yield break;
        }

        public override void OnPreOpen(GameObject robj)
        {
            base.OnPreOpen(robj);
        }

        public override void OnKeyUpdate()
        {
        }

        public override void OnRightClick()
        {
            // A right click closes the modal only while it is shown.
            if (IsShow)
            {
                Close();
            }
        }

        public override void OnClick()
        {

        }
    }
}
