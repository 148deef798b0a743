/*
 * Runs one battle as a single coroutine state machine on a Unity MonoBehaviour. Start sets up
 * flags and the modal, and MainLoop fills the parties from save data or from built-in test data.
 * MainLoop then steps through BattleProc stages, and stages append tag strings to tagCode.
 * procWaitSwitch controls the flow: 2 hands tagCode to TagExec for the view to play, 3 waits until
 * the cue callback sets isExecTag, and 4 calls NextProc to pick the next stage. Command input
 * parks the loop in state 1, where UI calls such as InputCommands, NextMember, InputCancel and the
 * skip and escape dialogs move it on. After the result, it unloads the battle scene and asset
 * bundles, restores player status and leaves for the selector, an event node or the map scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using CoreSystem;
using CoreSystem.Expander;
using CoreSystem.RootManager;
using CoreSystem.SoundManager;
using DataSet;
using DG.Tweening;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// Exposes its view, calc, exec, ui and trail components read-only so other battle parts can
    /// reach them. MainLoop coordinates those components, while UI code reports player choices back
    /// through the public flags and methods below.
    /// </summary>
    public class BattleControl : ControlBase, IModalStartDelay
    {
        /// <summary>
        /// Stage labels for MainLoop. The order between stages comes from the switch in NextProc,
        /// not from these numbers, so the numeric gaps only group related stages.
        /// </summary>
        public enum BattleProc
        {
            初期設定 = 0,
            スタンバイ = 1000,
            開幕効果計算 = 2000,
            開幕効果処理 = 2100,
            戦闘前会話 = 3000,
            コマンド入力 = 4000,
            戦闘前効果計算 = 5000,
            戦闘前効果処理 = 5100,
            イニシアティブ = 5200,
            ラウンド戦闘 = 5300,
            戦闘後効果計算 = 5400,
            戦闘後効果処理 = 5500,
            継続効果計算 = 5600,
            継続効果処理 = 5700,
            ＰＴ入替判定 = 5800,
            ラウンド終了判定 = 5900,
            報酬効果処理 = 6000,
            戦闘勝敗判定 = 6100,
            戦闘後会話 = 7000,
            戦闘結果 = 8000,
            テストモード = 10000,
        }

        /// <summary>
        /// Its ViewBattlePreSkill, ViewBattlePostSkill1 and ViewBattlePostSkill2 methods are called
        /// right after the matching skill calculations in MainLoop.
        /// </summary>
        [SerializeField] private TestMain _TEST;
        /// <summary>
        /// MainLoop turns its test panel off when battleData.window is false.
        /// </summary>
        [SerializeField] private DebugWindowControl _dwc;

        /// <summary>
        /// 戦闘ビュー
        /// </summary>
        [SerializeField] private BattleView _view;

        public BattleView view { get { return _view; } }

        /// <summary>
        /// 戦闘計算
        /// </summary>
        [SerializeField] private BattleCalc _calc;

        public BattleCalc calc { get { return _calc; } }

        /// <summary>
        /// 戦闘タグ
        /// </summary>
        [SerializeField] private BattleExec _exec;

        public BattleExec exec { get { return _exec; } }

        [SerializeField] private UiHandler _ui;

        public UiHandler ui { get { return _ui; } }

        /// <summary>
        /// Cleared each time a tag batch finishes, when state 3 sees isExecTag.
        /// </summary>
        [SerializeField] private InformationScroll Explanation;

        /// <summary>
        /// Draws the movement trails that state 1 spawns while the player is choosing commands.
        /// </summary>
        [SerializeField] private TargetTrailControl _trail;

        public TargetTrailControl trail { get { return _trail; } }

        /// <summary>
        /// OnRightClick checks its mode first and hides it before any other right-click handling.
        /// </summary>
        [SerializeField] private SkillEffectInformation skillInfo;
        /// <summary>
        /// Its mode decides whether a right click cancels an ally selection or closes the item
        /// window. The pre-battle stage also waits on its isMove.
        /// </summary>
        [SerializeField] private ItemUseControl itemUseCrtl;

        /// <summary>
        /// Auto-battle indicator. Start gives it an endless fade tween, and Update shows or hides
        /// it to follow autoSkip.
        /// </summary>
        [SerializeField] private GameObject auto;

        /// <summary>
        /// Shared buffer that each stage appends tags to. State 2 passes it to TagExec and then
        /// clears it. That order works because TagExec copies every tag into the view cue before
        /// returning. A stage must therefore add its tags before it sets procWaitSwitch to 2.
        /// </summary>
        [SerializeField] private List<string> tagCode = null;

        /// <summary>
        /// タグ実行
        /// </summary>
        [HideInInspector] public bool isExecTag;

        /// <summary>
        /// スキル演出
        /// </summary>
        [HideInInspector] public bool isPlaySkill;

        /// <summary>
        /// スリップ演出
        /// </summary>
        [HideInInspector] public bool isPlayDot;

        /// <summary>
        /// Holds the running MainLoop coroutine so that Ignition never starts a second loop.
        /// </summary>
        Coroutine mainLoop;

        /// <summary>
        /// コマンド入力画面
        /// </summary>
        [HideInInspector] public bool isInputMenu;

        /// <summary>
        /// コマンド入力待ち
        /// </summary>
        [HideInInspector] public bool isInput;

        /// <summary>
        /// コマンド自動開始フラグ
        /// </summary>
        [HideInInspector] public bool isStartAuto;

        /// <summary>
        /// 自軍選択フラグ
        /// </summary>
        public bool isAllySelect;

        /// <summary>
        /// 検索中フラグ
        /// </summary>
        public bool isSearch;

        /// <summary>
        /// クリック待ち
        /// </summary>
        [HideInInspector] public bool clickWait { get; private set; }

        /// <summary>
        /// Start creates this list empty, and OnOpen queues its entries as cues when the control is
        /// first shown.
        /// </summary>
        List<string> tags;

        /// <summary>
        /// Created empty in Start.
        /// </summary>
        List<string> logs;

        /// <summary>
        /// 戦闘開始フラグ
        /// </summary>
        [HideInInspector] public bool isFirstAttack;

        /// <summary>
        /// Name of the scene that MainLoop unloads asynchronously once the result display has
        /// closed.
        /// </summary>
        [HideInInspector] public string grandScene;

        /// <summary>
        /// test is cleared in Start and only appears in a log line. selector is copied from
        /// battleData.selector and chooses both the data source and the scene to return to.
        /// </summary>
        bool test;
        bool selector;
        /// <summary>
        /// Set by WinSkip and Escape respectively, marking how the battle was ended from the
        /// command screen.
        /// </summary>
        bool winskip;
        bool escape;

        /// <summary>
        /// When true, the コマンド入力 stage fills every player command through InputCommandAuto instead
        /// of waiting for input.
        /// </summary>
        [HideInInspector] public bool autoSkip;
        /// <summary>
        /// Remembers whether the auto indicator is currently shown, so Update only calls SetActive
        /// when autoSkip changes.
        /// </summary>
        bool autoImage;

        /// <summary>
        /// トレイル表示フラグ
        /// </summary>
        bool viewTrail = true;

        /// <summary>
        /// Trail intervals in seconds, index 0 for the player side and 1 for the enemy side, both
        /// 5.0. The timer list below accumulates Time.deltaTime per side, and trails are spawned
        /// and the timer reset once it passes this limit.
        /// </summary>
        List<float> maxTime = DataSetDef.SetInitialize(2, 5.0f);

        /// <summary>
        /// トレイル表示時刻
        /// </summary>
        List<float> timer = DataSetDef.SetInitialize(2, 0.0f);

        /// <summary>
        /// These shortcut properties read UserDataSet on every access and cache nothing, so they
        /// always follow the save data that is currently loaded.
        /// </summary>
        DataSet.LDUnitDataSet unitDataSet
        {
            get { return UserDataSet.unitDataSet; }
        }

        DataSet.UnitDataControl unitdata
        {
            get { return UserDataSet.Save.unitData; }
        }

        DataSet.DivisionDataControl divisions
        {
            get { return UserDataSet.Save.divisions; }
        }

        DataSet.GameData gamedata
        {
            get { return UserDataSet.Save.gameData; }
        }

        List<DataSet.DivisionData> players
        {
            get { return UserDataSet.Save.divisions.player; }
        }

        List<DataSet.DivisionData> enemys
        {
            get { return UserDataSet.Save.divisions.enemy; }
        }

        List<DataSet.ItemData> items
        {
            get { return UserDataSet.Save.itemData; }
        }

        /// <summary>
        /// Card number chosen by each of the five player slots, with -1 meaning nothing chosen.
        /// InputCommandAuto and InputCancel treat 10 as item use, and InputCommandAuto writes 0.
        /// Start and each new round reset it to five -1 entries.
        /// </summary>
        public List<int> playerInputCommandList = null;

        /// <summary>
        /// Slot index of the player division currently choosing a command. SetCurrentCommander sets
        /// it to -1 when no member can act.
        /// </summary>
        public int currentCommander = 0;

        int playerCount = 5;

        /// <summary>
        /// Counts finished rounds. It is incremented only when ラウンド終了判定 decides to continue, and it
        /// is passed to CheckBattleEnd so the calc side can end a battle by round limit.
        /// </summary>
        int roundCount = 0;

        int round
        {
            get { return gamedata.battleCount; }
        }

        /// <summary>
        /// The values written here are -2 by WinSkip and 2 by Escape. 戦闘結果 builds the result tags
        /// only for -1 and otherwise plays a blackout. At the event return, values of 0 or more
        /// become "lose" and negative values become "win".
        /// </summary>
        public int battleResult = 0;

        /// <summary>
        /// Sub-state of MainLoop: 0 runs the current stage, 1 waits for command input, 2 starts the
        /// tags, 3 waits for the tags to finish, and 4 advances to the next stage. It also indexes
        /// debugColorsProc, which has five entries, so it must stay within 0 to 4.
        /// </summary>
        [HideInInspector] public int procWaitSwitch = 0;

        /// <summary>
        /// Set when a pre-battle script was queued. 戦闘後会話 plays the post-battle script only when
        /// this is true.
        /// </summary>
        [HideInInspector] public bool procScript = false;
        /// <summary>
        /// Read by NextProc at ラウンド終了判定: true returns to コマンド入力, false heads to 報酬効果処理.
        /// </summary>
        [HideInInspector] public bool procNextRound = false;

        /// <summary>
        /// True while tags of a fighting or script stage are playing. OnClick cancels auto battle
        /// only while this holds.
        /// </summary>
        public bool isRoundBattle = false;
        /// <summary>
        /// Set once the initiative list has been fully executed, which moves NextProc from ラウンド戦闘
        /// to 戦闘後効果計算. コマンド入力 clears it.
        /// </summary>
        public bool isRoundEnd = false;

        /// <summary>
        /// Timestamps from Time.realtimeSinceStartup, used only for the timing values written to
        /// the log.
        /// </summary>
        float loop_time = 0.0f;
        float local_time = 0.0f;

        /// <summary>
        /// Names of the stages passed through since the last state 4. State 4 logs it and then
        /// clears it.
        /// </summary>
        List<string> root = new List<string>();

        /// <summary>
        /// HP percent (0 to 100) of the first unit of each player division at the start of the
        /// round, compared against current HP in RoundEndVoice.
        /// </summary>
        List<int> roundStartHPper = DataSetDef.SetInitialize(DataSetDef.PARTYNUMBER, 0);

        /// <summary>
        /// Rich-text log colours indexed by procWaitSwitch.
        /// </summary>
        List<string> debugColorsProc = new List<string>()
        {
            "#008b8b","#008080","#2f4f4f","#006400","#2e8b57",
        };

        /// <summary>
        /// Made non-interactable by SwitchResultTest when the pre-battle calculation starts.
        /// </summary>
        [SerializeField] private Button resultTest;

        /// <summary>
        /// バトルプロセス処理
        /// </summary>
        [HideInInspector] public BattleProc battleProc = BattleProc.初期設定;

        /// <summary>
        /// Forwards to SetControlComponents, which has an empty body in this class.
        /// </summary>
        public override void ResetControlComponents()
        {
            SetControlComponents();
        }

        public override void SetControlComponents()
        {
        }

        public void ReturnSelect(ButtonEventData b)
        {
        }

        /// <summary>
        /// Keeps only script frames in Log stack traces. MainLoop switches them to None before
        /// returning to the main game.
        /// </summary>
        void Awake()
        {
            // Affects every LogType.Log message in the application, not just this component.
            Application.SetStackTraceLogType(LogType.Log, StackTraceLogType.ScriptOnly);
        }

        /// <summary>
        /// スタート
        /// </summary>
        void Start()
        {
            Debug.Log("<b>BattleControl.Start</b>");
            // Prepares the view first so that cue methods used by OnOpen and TagExec find an
            // initialised view.
            view.SetInitialize();
            tags = new List<string>();
            logs = new List<string>();
            test = false;
            winskip = false;
            escape = false;

            autoSkip = false;
            // DOTween fades the indicator to alpha 0.5 over 2 seconds and back, looping without
            // end (-1). The object is then deactivated, and Update reactivates it with the tween
            // still set.
            auto.GetComponent<Image>().DOFade(0.5f, 2).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            auto.SetActive(false);

            // Five slots, all -1, meaning no command chosen yet.
            playerInputCommandList = DataSetDef.SetInitialize(5, -1);

            Debug.Log("＋＋モーダル化[" + gameObject.name + "]＋＋＋");
            // Registers this object as the active modal before the main loop starts.
            CoreModalControl.Instance.ActiveModal(gameObject);

            //直接起動
            if (gamedata.IsNull())
            {
                // No game data yet means the scene was opened directly, so MainStart waits for
                // data before igniting the loop.
                StartCoroutine(MainStart());
            }
            else
            {
                Ignition();
            }
        }

        IEnumerator MainStart()
        {
            Debug.Log("メインループスターター(BattleScene直起動用)");
            // As used throughout this class, the lambda is the condition to keep waiting on. Here
            // that means waiting while gamedata is still null.
            yield return new WaitForSecondsSkipFunc(-1.0f, () => gamedata.IsNull());
            Ignition();
        }

        void Ignition()
        {
            Debug.Log("<color=#dc143c><b>MainLoop() メインループ起動</b></color>");
            // A second call only logs, because mainLoop already holds the running coroutine.
            if (mainLoop == null)
            {
                mainLoop = StartCoroutine(MainLoop());
            }
            else
            {
                Debug.Log("メインループ起動中....");
            }
        }

        /// <summary>
        /// Logs every public property of a unit through dataViews. When no unit is passed, a
        /// freshly constructed UnitData is logged instead.
        /// </summary>
        public void UnitInstanceView(DataSet.UnitData ud = null)
        {
            if (ud.IsNull())
            {
                ud = new DataSet.UnitData();
            }
            this.dataViews(ud);
        }

        /// <summary>
        /// Uses reflection to log each public property as name=value and returns the argument
        /// unchanged. A null argument returns at once without logging.
        /// </summary>
        public T dataViews<T>(T p)
        {
            if (p.IsNull()) { return p; }
            PropertyInfo[] props = p.GetType().GetProperties();
            foreach (PropertyInfo prop in props)
            {
                Debug.Log(prop.Name + "=" + prop.GetValue(p, null));
            }
            return p;
        }


        /// <summary>
        /// 戦闘タグの実行
        /// </summary>
        /// <param name="tags"></param>
        public void TagExec(List<string> tags)
        {
            Debug.Log("<color=red><b>　->TagExec() tags.Count=" + tags.Count + "</b></color>");
            // Cleared before the cue starts so that state 3 cannot read a stale true from the
            // previous batch.
            isExecTag = false;
            view.ResetCue();
            foreach (string tag in tags) { view.AddCue(tag); }
            Debug.Log("---タグ実行開始(" + isExecTag + ")---");
            // The callback runs only after the whole cue has played, not at the time of this call.
            view.ExecCue(() =>
            {
                OnCallback(_calc.unLockFlag);
            });
        }

        /// <summary>
        /// 開始
        /// </summary>
        /// <returns></returns>
        public override IEnumerator OnOpen()
        {
            Debug.Log("<color=#dc143c><b>　->OnOpen(isShow:" + IsShow + ") tags.Count=" + tags.Count + "</b></color>");
            // A repeat open only fires the first-show callback with the current unlock flag and
            // does not replay tags.
            if (IsShow)
            {  // 再表示

                OnFirstCallback(_calc.unLockFlag);
            }
            else
            {  // 新規表示
                // A first show sets IsShow before queuing tags, which also releases the IsShow
                // wait in MainLoop.
                IsShow = true;

                view.ResetCue();
                foreach (string tag in tags) { view.AddCue(tag); }

                Debug.Log("unLockFlag=" + _calc.unLockFlag);
                view.ExecCue(() =>
                {
                    OnFirstCallback(_calc.unLockFlag);
                });
            }
            // Runs in both branches right after the cue is started, without waiting for the cue to
            // finish.
            OnUnlockInput();
            yield break;
        }

        /// <summary>
        /// 終了
        /// </summary>
        /// <returns></returns>
        public override IEnumerator OnClose()
        {
            IsShow = false;
            yield break;
        }

        public void InputLock()
        {
            OnlockInput();
        }

        /// <summary>
        /// 再表示実行タイミングコールバック
        /// </summary>
        /// <param name="b"></param>
        public void OnCallback(bool b)
        {
            Debug.Log("<color=#dc143c><b>タグ実行コールバック(" + b + ")</b></color>");
            if (b)
            {
                OnUnlockInput();
            }
            isExecTag = true;
        }

        /// <summary>
        /// Sets isExecTag only the first time, when view.isViewStage is still false. Later reopen
        /// callbacks therefore cannot release a pending tag wait.
        /// </summary>
        public void OnFirstCallback(bool b)
        {
            Debug.Log("<color=#dc143c><b>初回タグ実行コールバック(m_ViewBase.openEnd：" + view.isViewStage + "/" + b + ") </b></color>");
            if (b)
            {
                OnUnlockInputFirst();
            }
            if (!view.isViewStage)
            {
                view.isViewStage = true;
                isExecTag = true;
            }
            Debug.Log("タグ実行待機フラグ" + isExecTag);
        }

        /// <summary>
        /// Skips empty slots, leaving their old value in place. Each value is the first unit's
        /// hp.PER times 100, truncated, so 0.736 becomes 73.
        /// </summary>
        void GetRoundStartHPper()
        {
            for (int num = 0; num < DataSetDef.PARTYNUMBER; ++num)
            {
                if (calc.BTL_Player.division[num].IsNull()) { continue; }

                roundStartHPper[num] = (int)(calc.BTL_Player.division[num].units[0].hp.PER * 100);
            }
        }

        /// <summary>
        /// Collects player divisions whose first unit began the round above 50 percent and has now
        /// dropped below 0.5. For example, 80 at the start and 0.4 now qualifies, while exactly 50
        /// at the start does not. One candidate is picked at random and plays the first halfline
        /// voice file from its script entry.
        /// </summary>
        IEnumerator RoundEndVoice()
        {
            List<int> getMember = new List<int>();
            for (int num = 0; num < DataSetDef.PARTYNUMBER; ++num) {
                if (calc.BTL_Player.division[num].IsNull()) { continue; }

                if (roundStartHPper[num] > 50
                    && calc.BTL_Player.division[num].units[0].hp.PER < 0.5)
                {
                    getMember.Add(num);
                }
            }
            if (getMember.Count > 0)
            {
                // Random.Range with int arguments excludes the upper bound, so any candidate index
                // from 0 to Count-1 can be picked.
                int pick = getMember[UnityEngine.Random.Range(0, getMember.Count)];
                // Looks up the script entry whose name matches the unit's name, and its first
                // halfline entry gives the voice file name.
                string fn = view.LDunitScriptDataSet[view.LDunitScriptDataSet.FindIndex(
                    a =>
                    a.name == calc.BTL_Player.division[pick].units[0].unitDatas.name)]
                    .halfline[0];
                // The bundle is mounted before Load, and the clip is loaded before the unmount
                // call.
                yield return AssetLoad.AssetBundleMount("voiceaudio/" + fn);
                AudioClip audioClip = AssetLoad.Load<AudioClip>("voiceaudio/" + fn);
                AssetLoad.AssetBundleUnMount("voiceaudio/voiceaudio/" + fn);
                SoundManager5.Instance.PlayVoice(audioClip, "voiceaudio/" + fn, true);
            }
            yield break;
        }

        /// <summary>
        /// メインループ
        /// </summary>
        /// <returns></returns>
        IEnumerator MainLoop() {
            // Makes sure the boss or event plate is shown only once per battle, even though コマンド入力
            // runs every round.
            bool bossBattle = false;

            // Set by 戦闘結果 so that state 4 leaves the while loop after the final tags have played.
            bool loopEndFlg = false;

            // True at the start so that the callback of the first tag batch unlocks input.
            _calc.unLockFlag = true;

            if (!gamedata.battleData.window)
            {
                _dwc.SwitchTestPanel(false);
            }

            selector = gamedata.battleData.selector;

            battleProc = BattleProc.初期設定;
            // Cleared so that a result left from an earlier battle does not leak into this one.
            gamedata.battleData.result = 0;
            Debug.Log("<color=green><b>+++メインループ開始(waitEndFlag:" + isExecTag + ")+++</b></color>");

            Debug.Log("テスト＝" + test + " セレクタ＝" + gamedata.selecter + " RootManager.isStart=" + RootManager.isStart);

            // Index 0 is the player's gauge and index 1 the stock. Index 2, the enemy gauge, is
            // filled below from the enemy party data.
            calc.specialGauge[0] = UserDataSet.Save.partys.player.gauge;
            calc.specialGauge[1] = UserDataSet.Save.partys.player.stock;

            // Data comes from the save either when a selector started the battle or when the main
            // game is running. Otherwise the fixed test data below is used.
            if (selector || RootManager.isStart)
            {
                Debug.Log((RootManager.isStart == false ? "■セレクタ起動によるデータ設定" : "■本編からのデータ設定"));
                Debug.Log("時刻＝" + gamedata.GetTimeS + "　曜日＝" + gamedata.GetWeekS + "　ラウンド＝" + gamedata.battleData.round);
                Debug.Log("難度Ⅰ＝" + gamedata.difficulty + " 難度Ⅱ＝" + gamedata.difficulty2);
                Debug.Log("戦場データ：" + gamedata.battleData.field + " Point:" + gamedata.battleData.point);
                Debug.Log("勝敗結果：" + gamedata.battleData.result);
                Debug.Log("ログ出力：" + gamedata.battleData.logEnable + "　ウインドウ：" + gamedata.battleData.window);
                // Logging is switched off while the enemy party is created. It is turned back on
                // only when battleData.logEnable is set, so with logEnable false it stays off for
                // the rest of the run.
                UnityEngine.Debug.logger.logEnabled = false;
                calc.CreateEnemyParty(gamedata.battleData.enemyData);
                // The enemy gauge is read from the enemy party data entry at the index given by
                // battleData.enemyData.
                calc.specialGauge[2] = DataSet.LDDataSetBase<DataSet.LDEnemyPartyDataSet, DataSet.EnemyPartyDataSet>.Instance[gamedata.battleData.enemyData].gauge;
                if (gamedata.battleData.logEnable)
                {
                    UnityEngine.Debug.logger.logEnabled = true;
                }
            }
            else
            {
                Debug.Log("■直起動によるデータ設定");
                // Test path: builds test player and enemy parties, waits for the equipment
                // coroutine, takes the gauge of enemy party entry 0 and copies the view's
                // background scene and point into battleData.
                CreateTestData.CreatePlayerTest();
                yield return StartCoroutine(CreateTestData.CreateEquip());
                CreateTestData.CreateEnemyTest();
                Debug.Log(calc.specialGauge.Count);
                calc.specialGauge[2] = LDDataSetBase<LDEnemyPartyDataSet, EnemyPartyDataSet>.Instance[0].gauge;
                gamedata.battleData.field = view.bgScene;
                gamedata.battleData.point = view.bgPoint;

                // Fixed test values for the player gauge and stock.
                calc.specialGauge[0] = 2428;
                calc.specialGauge[1] = 0;
                // Adds ten of each listed consumable so that item commands can be tried in a
                // directly started battle.
                FunctionDataSet.Instance.itemDataF.AddNumber("i6003", 10);
                FunctionDataSet.Instance.itemDataF.AddNumber("i6006", 10);
                FunctionDataSet.Instance.itemDataF.AddNumber("i6009", 10);
                FunctionDataSet.Instance.itemDataF.AddNumber("i6012", 10);
                FunctionDataSet.Instance.itemDataF.AddNumber("i6014", 10);
                FunctionDataSet.Instance.itemDataF.AddNumber("i6015", 10);
                FunctionDataSet.Instance.itemDataF.AddNumber("i6016", 10);
                FunctionDataSet.Instance.itemDataF.AddNumber("i6019", 10);

                Debug.Log("時刻＝" + gamedata.GetTimeS + "　曜日＝" + gamedata.GetWeekS + "　ラウンド＝" + gamedata.battleData.round);
                Debug.Log("難度Ⅰ＝" + gamedata.difficulty + " 難度Ⅱ＝" + gamedata.difficulty2);
                Debug.Log("戦場データ：" + gamedata.battleData.field + " Point:" + gamedata.battleData.point);
                Debug.Log("勝敗結果：" + gamedata.battleData.result);
            }

            // Runs after both data paths, so the party setup always sees the enemy party and
            // gauges chosen above.
            calc.InitBattleParty();

            Debug.Log("★準備中★[_calc.battleStartFlg=" + _view.battleStartFlg + "][IsShow=" + IsShow + "]");
            // Waits until view.battleStartFlg is true and the control is shown, because tags
            // played earlier would have no visible stage.
            yield return new WaitForSecondsSkipFunc(-1.0f, () => !view.battleStartFlg || !IsShow);
            Debug.Log("★準備完了★[_calc.battleStartFlg=" + _view.battleStartFlg + "][IsShow=" + IsShow + "]");

            CheckJunction();

            while (true)
            {
                // State 0 runs the body of the current stage once. The stage then sets
                // procWaitSwitch to choose what happens next frame.
                if (procWaitSwitch == 0)
                {
                    // １ループ終了
                    Debug.Log("<color=" + debugColorsProc[procWaitSwitch] + ">[procWaitSwitch:0]</color> <color=blue>メイン処理:" + battleProc + "</color>");

                    // On a difficulty above 0 with debug switch 2 off, menu 5 is hidden. Menu 3 is
                    // hidden whenever CheckArtifact fails. Both checks repeat on every stage pass.
                    if (_userData.gameData.difficulty > 0 && !GameDatas.debugSwitch[2])
                    {
                        _ui.MENUs[5].gameObject.SetActive(false);
                    }
                    if (!calc.CheckArtifact())
                    {
                        _ui.MENUs[3].gameObject.SetActive(false);
                    }

                    switch (battleProc)
                    {
                        // 初期設定
                        case BattleProc.初期設定:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("初期設定");
                                ui.SwitchEnableCommonButtons(false);
                                ui.SwitchStatusButton(false);
                                // The only stage that starts from an empty buffer before adding
                                // tags. It goes to state 2 even if InitBattleUnit returned
                                // nothing.
                                tagCode.Clear();
                                //戦闘者を初期化して入場＆配置
                                tagCode.AddRange(_exec.InitBattleUnit());
                                //初期化完了
                                _view.InitializeEnd = true;
                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                procWaitSwitch = 2;
                                break;
                            }

                        // スタンバイ
                        case BattleProc.スタンバイ:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("スタンバイ");
                                //自軍前衛全滅による入れ替えチェック
                                root.Add("ＰＴ入替判定");
                                // Swaps the party before the first command phase if the player's
                                // front line is already wiped out.
                                if (calc.CheckAnnihilationPlayerFront())
                                {
                                    tagCode.AddRange(calc.PartyReplacement());
                                }
                                //カレントメンバー設定
                                SetCurrentCommander();
                                //ターゲット配列の初期化
                                calc.InitInputData();
                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                // State 2 plays the swap tags. With none, state 4 advances
                                // directly.
                                if (tagCode.Count > 0)
                                {
                                    procWaitSwitch = 2;
                                }
                                else
                                {
                                    procWaitSwitch = 4;
                                }
                                break;
                            }

                        // 開幕効果計算：開幕効果を計算する
                        case BattleProc.開幕効果計算:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("開幕効果計算(自動発動バフ)");
                                // Nothing is calculated in this stage. It only passes straight on
                                // to 開幕効果処理.
                                procWaitSwitch = 4;
                                break;
                            }

                        // 開幕効果処理：開幕効果を適用を表示する
                        case BattleProc.開幕効果処理:
                            {
                                // Waits while any view movement is still running before applying
                                // opening effects.
                                yield return new WaitForSecondsSkipFunc(
                                    -1.0f, () => _view.isMove > 0);
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("開幕効果処理(自動発動バフ)");
                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                if (tagCode.Count > 0)
                                {
                                    procWaitSwitch = 2;
                                    // Marks round playback so that a click can cancel auto battle
                                    // while these tags run.
                                    isRoundBattle = true;
                                }
                                else
                                {
                                    procWaitSwitch = 4;
                                }
                                break;
                            }

                        // 開始前会話
                        case BattleProc.戦闘前会話:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("戦闘前会話");
                                // A script index above -1 means the enemy party has a pre-battle
                                // script. State 2 runs even without one, with whatever tagCode
                                // holds.
                                if(calc.battleParty[1].EnemyPartyData.script > -1)
                                {
                                    tagCode.AddRange(_exec.PreScriptEvent(calc.battleParty[1].EnemyPartyData.script));
                                    procScript = true;
                                    isRoundBattle = true;
                                }
                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                procWaitSwitch = 2;
                                break;
                            }

                        // コマンド入力
                        case BattleProc.コマンド入力:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("コマンド入力");
                                // Leftover initiative display and sounds from the previous round
                                // are cleared before input starts.
                                calc.HideInitiativeList();
                                SoundManager5.Instance.StopAtoms();

                                Debug.Log("++コマンド入力++(" + view.isAuto + "/" + autoSkip + ")");
                                // An enemy party attribute of 1 shows the Boss plate, and any
                                // other positive value shows the Event plate. Both remove the
                                // escape option through EscapeDestroy.
                                if (!bossBattle && calc.BTL_Enemy.EnemyPartyData.attribute > 0)
                                {
                                    if (calc.BTL_Enemy.EnemyPartyData.attribute == 1)
                                    {
                                        StartCoroutine(ui.ViewBossBattlePlate("Boss Battle!!"));
                                    }
                                    else
                                    {
                                        StartCoroutine(ui.ViewBossBattlePlate("Event Battle!!"));
                                    }
                                    ui.EscapeDestroy();
                                    bossBattle = true;
                                }

                                // Waits while units are still moving or acting, then while a skill
                                // cut-in is playing, so that input never overlaps an animation.
                                yield return new WaitForSecondsSkipFunc(
                                    -1.0f, () => _view.isMove > 0 || _view.isAction > 0);
                                yield return new WaitForSecondsSkip(
                                    -1.0f, () => view.SkillCutinPlayCheck);

                                view.ShowSpriteEnemyTarget();

                                // Clears the round-end flag and records round-start HP for the
                                // half-HP voice check.
                                isRoundEnd = false;
                                GetRoundStartHPper();

                                ui.debugCardCommandListViewer.ViewBattleLoop(FunctionDataSet.Instance.battleCalcF.initiativeExecIndex);
                                Debug.Log("ui.commandMode=" + ui.commandMode);
                                // With auto on, every living member gets a command from
                                // InputCommandAuto, and the loop goes to state 2 with tagCode as
                                // it stands, skipping state 1.
                                if (autoSkip)
                                {
                                    Debug.Log("自動行動");
                                    yield return new WaitForSecondsSkipFunc(
                                        -1.0f, () => _view.isAction > 0);
                                    InputCommandAuto();
                                    procWaitSwitch = 2;                         // タグ実行待機
                                }
                                else if (ui.commandMode < 1)
                                {
                                    //有効メンバー無し
                                    Debug.Log("有効メンバーなし");
                                    ui.commandMode = 0;
                                    isInputMenu = true;
                                    isInput = true;
                                    procWaitSwitch = 1;
                                    isRoundBattle = false;
                                }
                                else
                                {
                                    // Normal input: state 1 waits with isInput false until a UI
                                    // call such as NextMember sets it.
                                    isInputMenu = true;
                                    isInput = false;
                                    procWaitSwitch = 1;
                                    isRoundBattle = false;
                                    //カード消去待機
                                    yield return new WaitForSecondsSkipFunc(
                                        -1.0f, () => ui.cardCounter > 0);
                                    //コマンド画面表示
                                    ui.InitCreateSkillCardDeck(currentCommander);
                                    // Waits while rightClickPermit is false, which keeps the
                                    // buttons disabled until the deck is ready.
                                    yield return new WaitForSecondsSkipFunc(
                                        -1.0f, () => !ui.rightClickPermit);
                                    //処理移行
                                    SoundManager5.Instance.StopAtoms();
                                    Debug.Log("　<CoreModal:".Magenta() + CoreModalControl.Instance.avtiveGameObject.name + ">".Magenta());
                                    Debug.Log("コマンド入力待機中：" + isInput);
                                    ui.SwitchEnableCommonButtons(true);
                                    ui.SwitchStatusButton(true);
                                }
                                break;
                            }

                        // 戦闘前効果計算：戦闘前効果を計算する
                        case BattleProc.戦闘前効果計算:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("戦闘前効果計算(先制打)");
                                // The order matters. Enemy commands are chosen first, then the
                                // skill work and pre-battle data of both parties are cleared and
                                // statuses refreshed, then pre-battle skills are calculated for
                                // each side against the other.
                                GetEnemyCommand();
                                ui.SwitchEnableCommonButtons(false);
                                ui.SwitchStatusButton(false);
                                SwitchResultTest(false);
                                view.HideSpriteEnemyTarget();
                                isInputMenu = false;
                                isRoundBattle = true;
                                FunctionDataSet.Instance.battleCalcF.ClearBattleSkillWorkS(_calc.battleParty[0]);
                                FunctionDataSet.Instance.battleCalcF.ClearBattleSkillWorkS(_calc.battleParty[1]);
                                FunctionDataSet.Instance.calcStatusF.RefreshStatusBattle(new PartyData[] { _calc.battleParty[0], _calc.battleParty[1] });
                                FunctionDataSet.Instance.battleCalcF.ClearBattlePre(_calc.battleParty[0]);
                                FunctionDataSet.Instance.battleCalcF.ClearBattlePre(_calc.battleParty[1]);
                                FunctionDataSet.Instance.battleCalcF.ExecCalcBattlePreSkill(_calc.battleParty[0], _calc.battleParty[1]);
                                FunctionDataSet.Instance.battleCalcF.ExecCalcBattlePreSkill(_calc.battleParty[1], _calc.battleParty[0]);
                                _TEST.ViewBattlePreSkill();
                                // Waits while cards remain, while the item-use window is moving,
                                // and while the camera moves after CameraControlX.
                                yield return new WaitForSecondsSkipFunc(
                                    -1.0f, () => ui.cardCounter > 0);
                                yield return new WaitForSecondsSkipFunc(
                                    -1.0f, () => itemUseCrtl.isMove);
                                view.CameraControlX();
                                yield return new WaitForSecondsSkipFunc(
                                    -1.0f, () => view.isMove > 0);
                                procWaitSwitch = 4;
                                break;
                            }

                        // 戦闘前効果処理：戦闘前効果を適用を表示する
                        case BattleProc.戦闘前効果処理:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("戦闘前効果処理(先制打)");
                                _view.isClickSkip = false;
                                view.ActionInit();
                                view.InitTotal();
                                view.nonAttackFx = true;
                                calc.isPlaySoundDefender = false;
                                tagCode.AddRange(exec.CreatePreemptiveTagList());
                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                if (tagCode.Count > 0)
                                {
                                    // modal and roundEndAttack are placed in front and restore is
                                    // appended after the effect tags, and only when effect tags
                                    // exist. Empty batches skip straight to state 4.
                                    tagCode.Insert(0, "modal");
                                    tagCode.Insert(1, "roundEndAttack");
                                    //タグを準備する
                                    tagCode.Add("restore");
                                    procWaitSwitch = 2;
                                }
                                else
                                {
                                    procWaitSwitch = 4;
                                }
                                break;
                            }

                        // 戦闘開始：戦闘開始の処理を行う
                        case BattleProc.イニシアティブ:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("イニシアティブ");
                                // Builds the action order from both sides' inputs and then logs
                                // every chosen target.
                                calc.CreateInitiative();
                                ViewCommandTarget();
                                procWaitSwitch = 4;
                                break;
                            }

                        // ラウンド戦闘：攻撃処理を行う
                        case BattleProc.ラウンド戦闘:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("ラウンド戦闘");
                                _view.isClickSkip = false;
                                view.ActionInit();
                                view.InitTotal();
                                view.isPlaySkillFaceCutin = false;
                                // Each pass appends the tags UnitBattle returns for the current
                                // initiative step. NextProc keeps returning to this stage until
                                // initiativeExecIndex reaches initiativeData.Count.
                                tagCode.AddRange(calc.UnitBattle());
                                if (tagCode.Count > 0)
                                {
                                    // This batch is wrapped only by modal and restore, without the
                                    // roundEndAttack tag that the effect stages add.
                                    tagCode.Insert(0, "modal");
                                    tagCode.Add("restore");
                                }
                                Debug.Log(" イニシアチブ数：" + FunctionDataSet.Instance.battleCalcF.initiativeData.Count);
                                if (FunctionDataSet.Instance.battleCalcF.initiativeExecIndex == FunctionDataSet.Instance.battleCalcF.initiativeData.Count)
                                {
                                    Debug.Log("ラウンド戦闘終了:" + FunctionDataSet.Instance.battleCalcF.initiativeExecIndex);
                                    isRoundEnd = true;
                                }
                                ui.debugCardCommandListViewer.ViewBattleLoop(
                                    FunctionDataSet.Instance.battleCalcF.initiativeExecIndex);
                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                if (tagCode.Count > 0)
                                {
                                    procWaitSwitch = 2;
                                }
                                else
                                {
                                    procWaitSwitch = 4;
                                }
                                // Marks the time the calculation ended, for the log line written
                                // when state 2 runs.
                                local_time = Time.realtimeSinceStartup;
                                break;
                            }

                        // 戦闘後効果計算：戦闘後効果を計算する
                        case BattleProc.戦闘後効果計算:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("戦闘後効果計算(追討打)");
                                // Post-battle skills are calculated for each side in turn, with
                                // the other side as the opponent.
                                FunctionDataSet.Instance.battleCalcF.ExecCalcBattlePostSkill1(_calc.battleParty[0], _calc.battleParty[1]);
                                FunctionDataSet.Instance.battleCalcF.ExecCalcBattlePostSkill1(_calc.battleParty[1], _calc.battleParty[0]);
                                _TEST.ViewBattlePostSkill1();
                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                procWaitSwitch = 4;
                                break;
                            }

                        // 戦闘後効果処理：戦闘後効果を適用を表示する
                        case BattleProc.戦闘後効果処理:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("戦闘後効果処理(追討打)");
                                _view.isClickSkip = false;
                                view.ActionInit();
                                view.InitTotal();
                                view.nonAttackFx = true;
                                calc.isPlaySoundDefender = false;
                                // Wrapped the same way as the pre-battle batch: modal and
                                // roundEndAttack in front, restore at the end.
                                tagCode.AddRange(exec.CreatePursuitTagList());
                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                if (tagCode.Count > 0)
                                {
                                    tagCode.Insert(0, "modal");
                                    tagCode.Insert(1, "roundEndAttack");
                                    //タグを準備する
                                    tagCode.Add("restore");
                                    procWaitSwitch = 2;
                                }
                                else
                                {
                                    procWaitSwitch = 4;
                                }
                                break;
                            }

                        // 継続効果計算
                        case BattleProc.継続効果計算:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("継続効果計算");
                                calc.isPlaySoundDefender = false;
                                // Null parties are skipped. For the others, continuing effects are
                                // calculated and then their battle skill turn is ended, in that
                                // order.
                                foreach (var party in _calc.battleParty)
                                {
                                    if (!party.IsNull())
                                    {
                                        FunctionDataSet.Instance.battleCalcF.ExecCalcBattlePostSkill2(party);
                                        FunctionDataSet.Instance.battleCalcF.BattleSkillTurnEnd(party);
                                    }
                                }
                                _TEST.ViewBattlePostSkill2();
                                procWaitSwitch = 4;
                                break;
                            }

                        // 継続効果処理
                        case BattleProc.継続効果処理:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("継続効果処理");
                                _view.isClickSkip = false;
                                view.ActionInit();
                                view.InitTotal();
                                view.nonAttackFx = true;
                                // Tags are created before the pre and post data is cleared, so
                                // they still reflect this round's effects.
                                tagCode.AddRange(exec.CreateContinuedTagList());
                                foreach (var party in _calc.battleParty)
                                {
                                    if (!party.IsNull())
                                    {
                                        FunctionDataSet.Instance.battleCalcF.ClearBattlePre(party);
                                        FunctionDataSet.Instance.battleCalcF.ClearBattlePost(party, 0);
                                    }
                                }

                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                if (tagCode.Count > 0)
                                {
                                    tagCode.Insert(0, "modal");
                                    tagCode.Insert(1, "roundEndAttack");
                                    //タグを準備する
                                    tagCode.Add("restore");
                                    procWaitSwitch = 2;
                                }
                                else
                                {
                                    procWaitSwitch = 4;
                                }
                                break;
                            }

                        // ＰＴ入替：自軍前衛攻撃されたら入れ替えを行う
                        case BattleProc.ＰＴ入替判定:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("ＰＴ入替判定");
                                // Reached from NextProc when the front line is wiped out after an
                                // effect or fight stage.
                                if (calc.CheckAnnihilationPlayerFront())
                                {
                                    tagCode.AddRange(calc.PartyReplacement());
                                }
                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                if (tagCode.Count > 0)
                                {
                                    procWaitSwitch = 2;
                                }
                                else
                                {
                                    procWaitSwitch = 4;
                                }
                                break;
                            }

                        // ラウンド終了判定
                        case BattleProc.ラウンド終了判定:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                // Round playback is over, so clicks no longer cancel auto battle
                                // during this check.
                                isRoundBattle = false;
                                root.Add("ラウンド終了判定");
                                SoundManager5.Instance.StopAtoms();
                                // If the battle ends, the half-HP voice plays and procNextRound is
                                // cleared. NextProc then moves on towards the result.
                                if (_calc.CheckBattleEnd(roundCount))
                                {
                                    yield return StartCoroutine(RoundEndVoice());
                                    Debug.Log("戦闘終了");
                                    procNextRound = false;
                                }
                                else
                                {
                                    Debug.Log("戦闘継続");
                                    // The round continues: the round count goes up, and recasts
                                    // are logged before and after the turn-end step for diagnosis.
                                    roundCount++;
                                    //スキル残り回数(クールタイム)挟み込み
                                    Debug.Log("ターンエンド　recast減算実行前");
                                    for (int i = 0; i < 2; i++)
                                    {
                                        for (int j = 0; j < DataSetDef.PARTYNUMBER; j++)
                                        {
                                            // Empty slots and divisions with NONINDEX are skipped
                                            // in both log loops.
                                            if (_calc.battleParty[i].division[j] == null ||
                                                _calc.battleParty[i].division[j].index == DataSetDef.NONINDEX)
                                            {
                                                continue;
                                            }
                                            var asd = FunctionDataSet.Instance.divisionDataF.GetActiveSkillsRecast(_calc.battleParty[i].division[j], false);
                                            Debug.Log((asd.Count <= 0 ? "asd.Count = 0" : "asd = " + string.Join(", ", asd.Select((value, index) => string.Format("[{0}]{1}({2} recast({3}))", index, value.datas.id, value.datas.name, value.recast)).ToArray())));
                                        }
                                    }
                                    foreach (var party in _calc.battleParty)
                                    {
                                        if (!party.IsNull())
                                        {
                                            // Turn-end order: continuing skill calculation for
                                            // each party, then active skill turn end, then party
                                            // status recalculation.
                                            FunctionDataSet.Instance.battleCalcF.ExecCalcBattleContinueSkillCalcAll(party);
                                        }
                                    }
                                    FunctionDataSet.Instance.partyDataF.ActiveSkillTurnEnd(new DataSet.PartyData[] { _calc.battleParty[0], _calc.battleParty[1] });
                                    FunctionDataSet.Instance.calcStatusF.CalcPartyStatus(new List<PartyData> { _calc.battleParty[0], _calc.battleParty[1] }, true, false, false, true);
                                    Debug.Log("ターンエンド　recast減算実行後");
                                    for (int i = 0; i < 2; i++)
                                    {
                                        for (int j = 0; j < DataSetDef.PARTYNUMBER; j++)
                                        {
                                            if (_calc.battleParty[i].division[j] == null ||
                                                _calc.battleParty[i].division[j].index == DataSetDef.NONINDEX)
                                            {
                                                continue;
                                            }
                                            var asd = FunctionDataSet.Instance.divisionDataF.GetActiveSkillsRecast(_calc.battleParty[i].division[j], false);
                                            Debug.Log((asd.Count <= 0 ? "asd.Count = 0" : "asd = " + string.Join(", ", asd.Select((value, index) => string.Format("[{0}]{1}({2} recast({3}))", index, value.datas.id, value.datas.name, value.recast)).ToArray())));
                                        }
                                    }
                                    // Field tags, auto-targeting and unit update tags are
                                    // prepared, and the next round's commander and input data are
                                    // reset before the camera returns to its default position.
                                    tagCode.AddRange(_exec.CreateTagField());
                                    calc.SelsectAutoTarget();
                                    tagCode.AddRange(_exec.CreateTagUnits("Update"));
                                    SetCurrentCommander();
                                    calc.InitInputData();
                                    view.DefaultCameraControlX(exec.GetCameraPos());
                                    yield return new WaitForSecondsSkipFunc(
                                        -1.0f, () => view.isMove > 0);
                                    // nextRound is appended after the camera has finished moving,
                                    // so the new round begins at the end of this batch.
                                    tagCode.Add("nextRound");
                                    // Clears the five command slots for the new round.
                                    playerInputCommandList = DataSetDef.SetInitialize(5, -1);
                                    view.EnemySpriteUpdate();
                                    procNextRound = true;
                                }
                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                // This stage always goes to state 2, and unLockFlag is set so the
                                // tag callback unlocks input for the next command phase.
                                procWaitSwitch = 2;
                                _calc.unLockFlag = true;
                                break;
                            }

                        // 報酬効果処理
                        case BattleProc.報酬効果処理:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("報酬効果処理");

                                SoundManager5.Instance.StopAtoms();
                                // This stage only stops sounds. Escape and WinSkip jump here to
                                // reach the result stages.
                                procWaitSwitch = 4;
                                break;
                            }

                        // 戦闘勝敗判定
                        case BattleProc.戦闘勝敗判定:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("戦闘勝敗判定処理");

                                // Clears the buffer before VersusResult so that no tags from the
                                // round remain. State 2 runs only if tags are present.
                                tagCode.Clear();
                                Debug.Log("勝敗判定＆結果プレートの表示:" + gamedata.battleData.result);
                                exec.VersusResult();
                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                if (tagCode.Count > 0)
                                {
                                    procWaitSwitch = 2;
                                }
                                else
                                {
                                    procWaitSwitch = 4;
                                }
                                break;
                            }

                        // 戦闘後会話
                        case BattleProc.戦闘後会話:
                            {
                                // Waits while units are still moving before starting the closing
                                // conversation.
                                yield return new WaitForSecondsSkipFunc(
                                    -1.0f, () => _view.isMove > 0);
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("戦闘後会話");
                                if (procScript)
                                {
                                    tagCode.Clear();
                                    // judge is true for a negative result. WinSkip writes -1,
                                    // giving true, and Escape writes 1, giving false.
                                    bool judge = ((gamedata.battleData.result >= 0) ? false : true);
                                    tagCode.AddRange(_exec.PostScriptEvent(calc.battleParty[1].EnemyPartyData.script, judge));
                                    isRoundBattle = true;
                                }
                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                if (tagCode.Count > 0)
                                {
                                    procWaitSwitch = 2;
                                }
                                else
                                {
                                    procWaitSwitch = 4;
                                }
                                break;
                            }

                        // 戦闘結果
                        case BattleProc.戦闘結果:
                            {
                                loop_time = Time.realtimeSinceStartup;
                                root.Add("戦闘結果");
                                isRoundBattle = false;
                                FunctionDataSet.Instance.itemDataF.ResetUseItemCost();
                                tagCode.Clear();
                                // Only a battleResult of -1 gets the full result tags. Every other
                                // value, including the -2 from WinSkip and the 2 from Escape, gets
                                // only blackout.
                                if (battleResult == -1)
                                {
                                    tagCode.AddRange(_exec.CreateResultTag());
                                }
                                else
                                {
                                    tagCode.Add("blackout");
                                }
                                // The loop ends at the next state 4, after these tags have played.
                                loopEndFlg = true;
                                Debug.Log("タグコード：<color=#4169e1>" + battleProc + "</color>-tagCode.Count=" + tagCode.Count);
                                if (tagCode.Count > 0)
                                {
                                    procWaitSwitch = 2;
                                }
                                else
                                {
                                    procWaitSwitch = 4;
                                }
                                break;
                            }

                        // 未定義
                        default:
                            // Logs an error and leaves procWaitSwitch unchanged.
                            Debug.LogError(battleProc + " => 戦闘行動状態(battleProc)が未定義の状態です。");
                            break;
                    }
                }
                else if (procWaitSwitch == 1)
                {
                    //ユニットの移動軌跡を描く間隔
                    if (viewTrail)
                    {
                        timer[0] += Time.deltaTime;
                        if (maxTime[0] < timer[0])
                        {
                            timer[0] = 0;
                            // Empty player slots are skipped, and a frame is yielded after each
                            // trail so they spread over frames.
                            for (int num = 0; num < 5; ++num)
                            {
                                if (calc.battleParty[0].division[num].IsNull()) { continue; }

                                trail.CreateTrailPlayer(num);
                                yield return null;
                            }
                        }

                        if (gamedata.difficulty < 1) {
                            timer[1] += Time.deltaTime;
                            if (maxTime[1] < timer[1])
                            {
                                timer[1] = 0;
                                for (int num = 0; num < 5; ++num)
                                {
                                    if (calc.battleParty[1].division[num].IsNull()) { continue; }

                                    trail.CreateTrailEnemy(num);
                                    yield return null;
                                }
                            }
                        }
                    }
                    //コマンド自動開始
                    if (isStartAuto)
                    {
                        // Auto start: cards are dropped, the deck is destroyed, and the loop waits
                        // for the cards to clear before returning to state 0 to rerun the current
                        // stage.
                        isStartAuto = false;
                        ui.DelCards(-1);
                        StartCoroutine(ui.DestroySkillCardDeck());
                        yield return new WaitForSecondsSkipFunc(
                            -1.0f, () => ui.cardCounter > 0);
                        Debug.Log("ループ再開");
                        procWaitSwitch = 0;                         // 待機処理
                    }
                    //ユーザーによる処理移行
                    if (isInput)
                    {
                        Debug.Log("<color=" + debugColorsProc[procWaitSwitch] + ">[procWaitSwitch:1]</color> <color=blue>処理移行コマンド入力：.commandMode=" + ui.commandMode + "</color>");
                        // commandMode here is -2 for win skip, -1 for retreat, 0 when every member
                        // has input, and a positive count of members still to choose.
                        switch (ui.commandMode)
                        {
                            case -2:     // 勝利スキップ
                                isInput = false;
                                Debug.Log("勝利スキップボタン：" + ui.commandMode);
                                // With the confirmation option on, a Yes/No dialog is queued and
                                // its callback decides. Otherwise the skip starts at once.
                                if (OptionSaveSet.Save.defaultOption.optionDialog)
                                {
                                    DialogControl.QueueDialog("戦闘をスキップしますか？", "戦闘は勝利となりますが、\n経験値や戦利品は入手できません。", OnSkipCallback, DialogControl.Mode.YesNo);
                                }
                                else
                                {
                                    StartCoroutine(WinSkip());
                                }
                                break;

                            case -1:    // 撤退
                                isInput = false;
                                Debug.Log("撤退ボタン：" + ui.commandMode);
                                if (OptionSaveSet.Save.defaultOption.optionDialog)
                                {
                                    DialogControl.QueueDialog("戦闘から撤退しますか？", "この戦闘は敗北となり、\n経験値や戦利品は入手できません。", OnEscapeCallback, DialogControl.Mode.YesNo);
                                }
                                else
                                {
                                    StartCoroutine(Escape());
                                }
                                break;

                            case 0:     // 戦闘開始
                                Debug.Log("入力待ち人数：" + ui.commandMode + " カレント：" + currentCommander);
                                isInput = false;
                                Debug.Log("戦闘開始：" + ui.commandMode);
                                // Every member has a command, so the loop advances to 戦闘前効果計算
                                // through NextProc.
                                procWaitSwitch = 4;
                                SoundManager5.Instance.PlaySound(string.Empty, "effectaudio/SE0850_systemse.06");
                                break;

                            default:
                                Debug.Log("入力待ち人数：" + ui.commandMode + " カレント：" + currentCommander);

                                Debug.Log("ループ再開");
                                // Members are still left, so state 0 reruns コマンド入力 and builds the
                                // next commander's deck.
                                procWaitSwitch = 0;                         // 待機処理
                                break;
                        }
                    }

                }
                else if (procWaitSwitch == 2)
                {
                    // TagExec copies the tags into the view cue, so clearing tagCode right after
                    // does not affect playback.
                    TagExec(tagCode);
                    procWaitSwitch = 3;
                    tagCode.Clear();

                    //デバッグ
                    if (root.Contains("ラウンド戦闘＆戦術"))
                    {
                        // Timing log for the gap between calculation and tag start, written only
                        // when root holds that entry.
                        local_time = Time.realtimeSinceStartup - local_time;
                        Debug.Log("--[計算～実行間の処理時間[" + procWaitSwitch + "]："
                            + local_time.ToString("0.00000") + "] root=" + string.Join("/", root.ToArray()));
                    }
                    local_time = Time.realtimeSinceStartup;
                }
                else if (procWaitSwitch == 3)
                {
                    /// タグの実行が待機状態がとけると
                    if (isExecTag)
                    {
                        Debug.Log("<color=" + debugColorsProc[procWaitSwitch] + ">[procWaitSwitch:3]</color> <color=blue>タグ実行待機解除</color>");
                        procWaitSwitch = 4;
                        Explanation.ClearText();
                        isExecTag = false;
                    }
                }
                else if (procWaitSwitch == 4)
                {
                    //デバッグ
                    local_time = Time.realtimeSinceStartup - local_time;
                    Debug.Log("--[実行～終了の処理時間[" + procWaitSwitch + "]："
                        + local_time.ToString("0.00000") + "] root=" + string.Join("/", root.ToArray()));
                    float time = Time.realtimeSinceStartup - loop_time;
                    string rt = "--/--";
                    Debug.Log("--[メインループ処理時間[" + rt + "]<" + System.GC.CollectionCount(0) + ">："
                        + time.ToString("0.00000") + "] root=" + string.Join("/", root.ToArray()));
                    root.Clear();
                    // This break leaves the while loop, not a switch, and ends the battle loop
                    // after the final tags.
                    if (loopEndFlg) { break; }

                    /// 処理移行
                    Debug.Log("<color=" + debugColorsProc[procWaitSwitch] + ">[procWaitSwitch:4]</color> <color=blue>処理進行:" + battleProc + "</color>");
                    // Picks the next stage and returns to state 0, which runs it on the next
                    // frame.
                    NextProc();
                    procWaitSwitch = 0;                         // 待機処理
                }
                // Yields once per iteration, so the loop handles at most one sub-state per frame.
                yield return null;
            }
            Debug.Log("戦闘結果表示終了待機:" + view.viewResult.isShow);
            // Waits while the result view is shown, then starts the teardown.
            yield return new WaitForSecondsSkipFunc(
                -1.0f, () => view.viewResult.isShow);
            Debug.Log("戦闘終了処理");
            SoundManager5.Instance.StopBgm(1);

            //シーン情報破棄
            yield return SceneManager.UnloadSceneAsync(grandScene);

            // Unmounts bundles by name fragment, covering audio, images, effects, commands, shared
            // resources and enemies.
            AssetLoad.AssetBundleUnMountContains("effectaudio");
            AssetLoad.AssetBundleUnMountContains("voiceaudio");
            AssetLoad.AssetBundleUnMountContains("musicaudio");
            AssetLoad.AssetBundleUnMountContains("backimage");
            AssetLoad.AssetBundleUnMountContains("fx");
            AssetLoad.AssetBundleUnMountContains("commands");
            AssetLoad.AssetBundleUnMountContains("commonresource");

            AssetLoad.AssetBundleUnMountContains("enemys");

            // Counts this battle towards the battle count for the current turn.
            gamedata.IncCountBattle();
            Debug.Log("ターン内戦闘回数加算：" + gamedata.countBattle);

            // Empty slots and NONINDEX divisions are skipped. Each player division has its base
            // status recalculated and its hp and mp back values cleared.
            for (int num = 0; num < calc.BTL_Player.division.Count; ++num)
            {
                if (calc.BTL_Player.division[num] == null || calc.BTL_Player.division[num].index == DataSetDef.NONINDEX)
                {
                    continue;
                }
                FunctionDataSet.Instance.calcStatusF.CalcStatusBase(calc.BTL_Player.division[num], false, true, false);
                calc.BTL_Player.division[num].hp.ClearBack();
                calc.BTL_Player.division[num].mp.ClearBack();
            }
            // Resets active skill recast charges for the player party after the battle.
            _userData.activeSkill.ClearRecastCharge(_calc.BTL_Player);

            Debug.Log("<color=red><b>---メインループ終了---</b></color>");

            // Selector battles reload the selector scene. In the main game an event battle returns
            // to its node with "win" when battleResult is negative and "lose" otherwise, and any
            // other battle returns to the map.
            if (selector)
            {
                Debug.Log("＋＋＋バトルセレクターに戻る");
                SceneManager.LoadScene("BattleSelector");
            }
            else
            {
                Debug.Log("gamedata.battleSetting.result:" + gamedata.battleData.result);
                Application.SetStackTraceLogType(
                    LogType.Log, StackTraceLogType.None);
                if (RootManager.isStart)
                {
                    if (gamedata.battleData.events)
                    {
                        Debug.Log("＋＋＋イベントバトルにつきノードに戻る");
                        string res = (battleResult >= 0) ? "lose" : "win";
                        CoreModalControl.Instance.RestorModalGoNode(res);
                    }
                    else
                    {
                        Debug.Log("＋＋＋マップシーンに戻る");
                        CoreModalControl.Instance.RestorModalGoScene("MapScene2");
                    }
                }
                else
                {
                    Debug.Log("ーーー直起動による処理終了");
                }
            }
        }

        /// <summary>
        /// Yes starts the retreat. No restores commandMode from the backup kept by ui so that input
        /// resumes as before.
        /// </summary>
        void OnEscapeCallback(bool b)
        {
            if (b)
            {
                StartCoroutine(Escape());
            }
            else
            {
                Debug.Log("撤退キャンセル：   Mode=" + ui.commandMode + "/ buckup=" + ui.commandModeBackup + "" + " isInput=" + isInput);
                ui.commandMode = ui.commandModeBackup;
            }
        }

        /// <summary>
        /// Clears the cards and buttons, then jumps to 報酬効果処理 in state 4. NextProc therefore moves
        /// on to 戦闘勝敗判定 without running the 報酬効果処理 stage body.
        /// </summary>
        IEnumerator Escape()
        {
            Debug.Log("撤退<color=red>開始</color>");
            // ウインドウ消去
            ui.DelCards(-1);
            StartCoroutine(ui.DestroySkillCardDeck());

            ui.SwitchStatusButton(false);
            ui.SwitchEnableCommonButtons(false);

            // 戦闘終了処理に移行する
            battleProc = BattleProc.報酬効果処理;
            procWaitSwitch = 4;
            escape = true;
            // Escape sets battleResult 2 and battleData.result 1, which maps to "lose" for event
            // battles and to a false judge for the post-battle script.
            battleResult = 2;
            gamedata.battleData.result = 1;
            Debug.Log("procWaitSwitch=" + procWaitSwitch);
            // Counts living player divisions in slots 0 to 4. More than one, for example three,
            // plays the group running sound, and one or none plays the single one.
            int liv = 0;
            for (int num = 0; num < 5; ++num)
            {
                DataSet.DivisionData dd = calc.BTL_Player.division[num];
                if (dd.IsNull()) { continue; }
                if (dd.DEATH) { continue; }
                ++liv;
            }
            if(liv > 1)
            {
                SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/ads02_human_runs_02");
            }
            else
            {
                SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/ads02_human_run_02");
            }
            yield break;
        }

        /// <summary>
        /// Yes starts the win skip, and No restores commandMode from the backup.
        /// </summary>
        void OnSkipCallback(bool b)
        {
            Debug.Log("スキップコールバック:" + b);
            if (b)
            {
                Debug.Log("開始");
                StartCoroutine(WinSkip());
            }
            else
            {
                ui.commandMode = ui.commandModeBackup;
            }
        }

        /// <summary>
        /// Works like Escape but records a win: battleResult -2 and battleData.result -1. It also
        /// ends up at 戦闘勝敗判定 through state 4.
        /// </summary>
        IEnumerator WinSkip()
        {
            Debug.Log("勝利スキップ<color=red>開始</color>");
            // ウインドウ消去
            ui.DelCards(-1);
            StartCoroutine(ui.DestroySkillCardDeck());

            ui.SwitchStatusButton(false);
            ui.SwitchEnableCommonButtons(false);

            // 戦闘終了処理に移行する
            battleProc = BattleProc.報酬効果処理;
            procWaitSwitch = 4;
            winskip = true;
            battleResult = -2;
            gamedata.battleData.result = -1;
            Debug.Log("procWaitSwitch=" + procWaitSwitch);
            SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/ads13_knife_slash_01");
            yield break;
        }

        /// <summary>
        /// バトルコマンドを選択して入力する
        /// </summary>
        void InputCommandAuto()
        {
            // For each living slot, a previously chosen skill of classification 1 gets its gauge
            // amount back through CalcGauge(1000), and a previous item choice (10) has its item's
            // cost counter decremented. The slot then takes the first active skill index and level
            // from GetActiveSkillIndex, card 0, and the enemy target currently selected in the
            // view.
            ui.rightClickPermit = false;
            // Reset to slot 0, because auto input fills every slot in a single pass.
            currentCommander = 0;
            for (int num = 0; num < DataSetDef.PARTYNUMBER; ++num)
            {
                DataSet.DivisionData dd = _calc.BTL_Player.division[num];
                if (dd.IsNull()) { continue; }
                if (dd.DEATH) { continue; }
                // The gauge and item adjustments use the choice recorded before this pass
                // overwrites it.
                if (!calc.playerInputSkills[num].IsNull())
                {
                    if (calc.playerInputSkills[num].datas.classification == 1)
                    {

                        view.specialGauges[0].SetValues(calc.BTL_Player.CalcGauge(1000), 0);
                    }
                }

                if (playerInputCommandList[num] == 10)
                {
                    Debug.Log("[" + num + "]アイテム");
                    //消耗品から検索
                    ItemData id = UserDataSet.Save.itemData.Find(a => a.datas.active.id == calc.playerInputSkills[num].datas.id);
                    if (id.IsNull()) { Debug.LogError("消耗品がみつかりません。"); }
                    if (id.cost == 0) { Debug.LogError("仮消費値は0です。"); }
                    --id.cost;
                    Debug.Log("仮消費　" + id.datas.name + ":" + id.cost);
                }

                List<int> sl;
                List<int> ls = FunctionDataSet.Instance.divisionDataF.GetActiveSkillIndex(dd, out sl, false);
                calc.playerInputSkills[num] = UserDataSet.Save.activeSkill.skills[ls[0]];
                calc.playerInputSkillsLevel[num] = sl[0];
                playerInputCommandList[num] = 0;

                /// 敵目標　共通
                Debug.Log("view.statusGroupCtrlEnemy.target=" + view.statusGroupCtrlEnemy.target);
                // Every auto-filled member attacks the same enemy target, the one currently
                // selected in the view.
                calc.p2eTargetList[num] = view.statusGroupCtrlEnemy.target;
                /// カードをターゲットへ設定
                ui.debugCardCommandListViewer.SetCardNumber(0, num, 0);
                Debug.Log("[" + num + "]敵軍目標：" + calc.p2eTargetList[num] + " 自軍目標：" + calc.p2pTargetList[num] + " 使用スキル：" + calc.playerInputSkills[num].datas.name);
            }
        }

        /// <summary>
        /// バトルコマンドを選択して入力する
        /// </summary>
        public void InputCommands(int no, ActiveSkillData skilldata, int level)
        {
            // Records the chosen skill, level and card number for currentCommander and the view's
            // current enemy target. A classification 1 skill spends gauge through
            // CalcGauge(-1000). The commander does not advance here; NextMember does that.
            ui.rightClickPermit = false;
            // Marks a member search as in progress. nextCurrentCommander and InputCancel clear it.
            isSearch = true;
            ui.SwitchEnableCommonButtons(false);
            ui.SwitchStatusButton(false);
            Debug.Log("スキルコマンド入力 " + currentCommander + "番 No." + no + " skilldata=" + skilldata.datas.id);
            calc.playerInputSkills[currentCommander] = skilldata;
            calc.playerInputSkillsLevel[currentCommander] = level;
            if (skilldata.datas.classification == 1)
            {
                List<float> gauge = calc.BTL_Player.CalcGauge(-1000);
                Debug.Log("ストック消費：" + string.Join("/", gauge.ConvertAll(a => a.ToString()).ToArray()));
                view.specialGauges[0].SetValues(gauge, 0);
            }
            playerInputCommandList[currentCommander] = no;
            /// 敵目標　共通
            Debug.Log("view.statusGroupCtrlEnemy.target=" + view.statusGroupCtrlEnemy.target);
            calc.p2eTargetList[currentCommander] = view.statusGroupCtrlEnemy.target;
            /// カード破棄
            ui.DelCards(no);
            // The chosen card is removed and the rest of the deck destroyed, so the next
            // commander's deck can be built.
            StartCoroutine(ui.DestroySkillCardDeck());
            //点膳確認用
            ui.debugCardCommandListViewer.SetCardNumber(0, currentCommander, no);
            Debug.Log("[" + currentCommander + "]敵軍目標：" + calc.p2eTargetList[currentCommander] + " 自軍目標：" + calc.p2pTargetList[currentCommander] + " 使用スキル：" + calc.playerInputSkills[currentCommander].datas.name);
        }

        /// <summary>
        /// 次の人へ
        /// </summary>
        public void NextMember()
        {
            // Advances to the next able member and then sets isInput, so state 1 reads the new
            // commandMode on the next frame.
            Debug.Log("次のメンバーへ");
            /// 次のメンバー検索
            nextCurrentCommander();
            isInput = true;
        }

        /// <summary>
        /// 前の人へ
        /// </summary>
        public void PrevMember()
        {
            // Only returns MainLoop to state 0, which reruns the current stage.
            Debug.Log("前のメンバー");
            procWaitSwitch = 0;                         // 待機処理
        }

        /// <summary>
        /// 現在のメンバー配置を更新
        /// </summary>
        void SetCurrentCommander()
        {
            // As used here, the first entry of the list is the number of members able to act and
            // the second is the slot of the first of them. For example, [3, 1] gives commandMode 3
            // and currentCommander 1.
            List<int> party = calc.GetPlayerPartyCount();
            ui.commandMode = party[0];
            if (ui.commandMode < 1)
            {
                Debug.Log("自軍パーティに有効な人員がいません。(" + ui.commandMode + ")");
                currentCommander = -1;
                return;
            }
            currentCommander = party[1];
            Debug.Log("有効な自軍人数:" + ui.commandMode + "  トップメンバー位置:" + currentCommander);
            ui.debugCardCommandListViewer.Init(
                DataSetDef.SetInitialize(5, " * "),
                DataSetDef.SetInitialize(5, " * "));
        }

        /// <summary>
        /// 次のメンバー
        /// </summary>
        void nextCurrentCommander()
        {
            // Counts one member as done. If members remain, it steps forward from the next slot,
            // moving past empty, dead and unable slots and stopping at the first able one.
            // Example: from 0 with slot 1 dead and slot 2 able, currentCommander becomes 2.
            ui.rightClickPermit = false;
            Debug.Log("次のカレントメンバー検索");
            ui.commandMode--;
            if (ui.commandMode > 0)
            {
                for (int num = currentCommander + 1; num < 5; ++num)
                {
                    if (calc.BTL_Player.division[num].IsNull())
                    {
                        Debug.Log("[" + num + "]存在しない");
                        currentCommander++;
                    }
                    else if (calc.BTL_Player.division[num].DEATH)
                    {
                        Debug.Log("[" + num + "]死んでる");
                        currentCommander++;
                    }
                    else if (calc.BTL_Player.division[num].INABILITY)
                    {
                        Debug.Log("[" + num + "]動けない");
                        currentCommander++;
                    }
                    else
                    {
                        Debug.Log("[" + num + "]次のメンバ");
                        currentCommander++;
                        break;
                    }
                }
            }
            Debug.Log("カレント：" + currentCommander + " 残り：" + ui.commandMode);
            isSearch = false;
        }

        /// <summary>
        /// バトルコマンド入力をキャンセルする
        /// </summary>
        public void InputCancel()
        {
            // A right click during ally selection only cancels that selection. In the menu, unless
            // the current member is the first able one, input walks back to the previous able
            // member and undoes that member's choice.
            ui.rightClickPermit = false;
            Debug.Log("isInputMenu=" + isInputMenu + " isAllySelect=" + isAllySelect);
            if (isAllySelect)
            {
                Debug.Log("自軍対象入力キャンセル " + currentCommander + "番 No.");
                ui.CancelAllySelect();
            }
            else if (isInputMenu && !CheckTopMember())
            {

                Debug.Log("[C-Num:" + currentCommander + "]コマンド入力キャンセル " + (currentCommander - 1) + "番 No." + playerInputCommandList[currentCommander - 1]);
                // Each empty, dead or unable slot passed on the way back has its command cleared.
                // Example: from 3 with slot 2 dead and slot 1 able, slots 2 and 1 become -1,
                // currentCommander becomes 1, and commandMode goes up by one.
                for (int num = currentCommander - 1; num > -1; --num)
                {
                    if (calc.BTL_Player.division[num].IsNull())
                    {
                        Debug.Log("[" + num + "]存在しない");
                        currentCommander--;
                        playerInputCommandList[currentCommander] = -1;
                    }
                    else if (calc.BTL_Player.division[num].DEATH)
                    {
                        Debug.Log("[" + num + "]死んでる");
                        currentCommander--;
                        playerInputCommandList[currentCommander] = -1;
                    }
                    else if (calc.BTL_Player.division[num].INABILITY)
                    {
                        Debug.Log("[" + num + "]動けない");
                        currentCommander--;
                        playerInputCommandList[currentCommander] = -1;
                    }
                    else
                    {
                        // The gauge check and refund use currentCommander - 1, the slot being
                        // returned to, before currentCommander is decremented.
                        if (calc.playerInputSkills[currentCommander - 1].datas.classification == 1)
                        {

                            view.specialGauges[0].SetValues(calc.BTL_Player.CalcGauge(1000), 0);
                        }

                        if (playerInputCommandList[currentCommander - 1] == 10)
                        {
                            Debug.Log("[" + num + "]アイテム");
                            ItemData id = UserDataSet.Save.itemData.Find(a => a.datas.active.id == calc.playerInputSkills[currentCommander - 1].datas.id);
                            if (id.IsNull()) { Debug.LogError("消耗品がみつかりません。"); }
                            if (id.cost == 0) { Debug.LogError("仮消費値は0です。"); }
                            --id.cost;
                            Debug.Log("仮消費　" + id.datas.name + ":" + id.cost);
                        }

                        //戻った前のメンバへ
                        Debug.Log("[" + num + "]前のメンバ");
                        currentCommander--;
                        /// 入力メンバー消去
                        playerInputCommandList[currentCommander] = -1;
                        /// 残り人数追加
                        ui.commandMode++;
                        break;
                    }
                }
                Debug.Log("カレント：" + currentCommander + " 残り：" + ui.commandMode);
                /// ターゲット解除
                calc.p2eTargetList[currentCommander] = -1;
                calc.p2pTargetList[currentCommander] = -1;
                /// ウインドウを消す
                ui.DelCards(-1);
                StartCoroutine(ui.DestroySkillCardDeck());
                //演算用入力を削除
                ui.debugCardCommandListViewer.ResetCardNumber(0, currentCommander);
                isSearch = false;
            }
            else
            {
                // At the first member there is nothing to undo, so the common and status buttons
                // are simply enabled again.
                ui.SwitchEnableCommonButtons(true);
                ui.SwitchStatusButton(true);
            }
        }

        bool CheckTopMember()
        {
            // True when the current slot is the first member able to act, which is where
            // InputCancel stops walking back.
            return currentCommander == calc.GetPlayerPartyCount()[1];
        }

        /// <summary>
        /// ラウンド判定の処理へ移行する
        /// </summary>
        void NextProc()
        {
            // Checks are made in priority order. After the effect and fight stages, a wiped-out
            // front line goes to ＰＴ入替判定 first. Otherwise, after those stages or ラウンド終了判定,
            // CheckBattleEnd sends the flow to 報酬効果処理. Only when neither applies is the fixed
            // transition table below used.
            float time = Time.realtimeSinceStartup;

            Debug.Log("現在の処理から次の処理へ移行する" +
                "[isRoundBattle:" + isRoundBattle + "]" +
                "[isRoundEnd:" + isRoundEnd + "]");

            Debug.Log("<color=#4169e1>　　⇨ 今の処理：" + battleProc + "</color>");

            bool decided = false;

            if (battleProc == BattleProc.戦闘前効果処理 ||
                battleProc == BattleProc.ラウンド戦闘 ||
                battleProc == BattleProc.戦闘後効果処理 ||
                battleProc == BattleProc.継続効果処理)
            {
                if (calc.CheckAnnihilationPlayerFront())
                {
                    Debug.Log("前衛全滅による入れ替え");
                    battleProc = BattleProc.ＰＴ入替判定;
                    decided = true;
                }
            }

            if (!decided && (
                battleProc == BattleProc.戦闘前効果処理 ||
                battleProc == BattleProc.ラウンド戦闘 ||
                battleProc == BattleProc.戦闘後効果処理 ||
                battleProc == BattleProc.継続効果処理 ||
                battleProc == BattleProc.ラウンド終了判定))
            {
                if (calc.CheckBattleEnd(roundCount))
                {
                    Debug.Log("完全全滅|制限時間による戦闘終了");
                    battleProc = BattleProc.報酬効果処理;
                    decided = true;
                }
            }

            if (!decided)
            {
                Debug.Log("【" + battleProc + "】処理移行判定(ラウンド戦闘中？:" + isRoundEnd + ")");
                switch (battleProc)
                {
                    case BattleProc.初期設定:
                        battleProc = BattleProc.スタンバイ;
                        break;
                    case BattleProc.スタンバイ:
                        battleProc = BattleProc.開幕効果計算; //有りスキル発動
                        break;
                    case BattleProc.開幕効果計算:
                        battleProc = BattleProc.開幕効果処理; //キャラクターを移動
                        break;
                    case BattleProc.開幕効果処理:
                        battleProc = BattleProc.戦闘前会話; //キャラクターを移動
                        break;
                    case BattleProc.戦闘前会話:
                        battleProc = BattleProc.コマンド入力;
                        break;
                    case BattleProc.コマンド入力:
                        battleProc = BattleProc.戦闘前効果計算;
                        break;
                    case BattleProc.戦闘前効果計算:
                        battleProc = BattleProc.戦闘前効果処理;
                        break;
                    case BattleProc.戦闘前効果処理:
                        battleProc = BattleProc.イニシアティブ;
                        break;
                    case BattleProc.イニシアティブ:
                        battleProc = BattleProc.ラウンド戦闘;
                        break;
                    case BattleProc.ラウンド戦闘:
                        // The fight stage repeats once per initiative step until isRoundEnd is
                        // set.
                        if (isRoundEnd)
                        {
                            battleProc = BattleProc.戦闘後効果計算;
                        }
                        else
                        {
                            battleProc = BattleProc.ラウンド戦闘;
                        }
                        break;
                    case BattleProc.戦闘後効果計算:
                        battleProc = BattleProc.戦闘後効果処理;
                        break;
                    case BattleProc.戦闘後効果処理:
                        battleProc = BattleProc.継続効果計算;
                        break;
                    case BattleProc.継続効果計算:
                        battleProc = BattleProc.継続効果処理;
                        break;
                    case BattleProc.継続効果処理:
                        battleProc = BattleProc.ラウンド終了判定;
                        break;
                    case BattleProc.ＰＴ入替判定:
                        battleProc = BattleProc.ラウンド終了判定;
                        break;
                    case BattleProc.ラウンド終了判定:
                        // procNextRound was set by the ラウンド終了判定 stage that has just run.
                        if (procNextRound)
                        {
                            battleProc = BattleProc.コマンド入力;
                        }
                        else
                        {
                            battleProc = BattleProc.報酬効果処理;
                        }
                        break;
                    case BattleProc.報酬効果処理:
                        battleProc = BattleProc.戦闘勝敗判定;
                        break;
                    case BattleProc.戦闘勝敗判定:
                        battleProc = BattleProc.戦闘後会話;
                        break;
                    case BattleProc.戦闘後会話:
                        battleProc = BattleProc.戦闘結果;
                        break;
                    // Anything not listed, including 戦闘結果, goes to 戦闘結果. After 戦闘結果 the loop ends
                    // at state 4 before NextProc would be called.
                    default:
                        battleProc = BattleProc.戦闘結果;
                        break;
                }
            }
            Debug.Log("<color=#4169e1>　　⇨ 次の処理：" + battleProc + "</color>");
            time = Time.realtimeSinceStartup - time;
            Debug.Log("--[次処理移行-処理時間："
                + time.ToString("0.00000") + "] 次の処理=" + battleProc);
        }

        void Update()
        {
            // Only changes the indicator's active state when autoSkip differs from what autoImage
            // recorded, instead of calling SetActive every frame.
            if (autoImage == false)
            {
                if (autoSkip)
                {
                    autoImage = true;
                    auto.SetActive(true);
                }
            }
            else if (autoSkip == false)
            {
                autoImage = false;
                auto.SetActive(false);
            }
        }

        public override void OnKeyUpdate()
        {
        }

        public override void OnRightClick()
        {
            // rightClickPermit is cleared and the buttons disabled first, so each permit allows
            // only one right-click action.
            if (ui.rightClickPermit)
            {
                ui.rightClickPermit = false;
                ui.SwitchEnableCommonButtons(false);
                ui.SwitchStatusButton(false);

                // Priority: the skill info panel closes first, then the item window, where an ally
                // selection is cancelled or else the window is hidden, and only then is command
                // input cancelled.
                if (skillInfo.mode)
                {
                    SoundManager5.Instance.PlaySound(string.Empty, "effectaudio/TN08");
                    Debug.Log("右クリック-スキル効果情報消去");
                    skillInfo.Hide();
                }
                else if (itemUseCrtl.mode)
                {
                    Debug.Log("右クリック-アイテム使用ウインドウ消去");
                    if (isAllySelect)
                    {
                        SoundManager5.Instance.PlaySound(string.Empty, "effectaudio/TN08");
                        Debug.Log("自軍対象入力キャンセル " + currentCommander + "番 No.");
                        // 使用アイテムリストから対象を除外する
                        ui.CancelAllySelectItems();
                    }
                    else
                    {
                        itemUseCrtl.HideWindow();
                    }
                }
                else
                {
                    SoundManager5.Instance.PlaySound(string.Empty, "effectaudio/TN08");
                    Debug.Log("右クリック-コマンド入力キャンセル");
                    InputCancel();
                }
            }
        }

        public override void OnClick()
        {
            // Only acts while round tags are playing with auto on. It switches off the view's auto
            // flag and hides the indicator; autoSkip itself is not changed here.
            if (autoSkip && isRoundBattle)
            {
                Debug.Log("BattleControl.OnClick()");
                autoImage = false;
                _view.isAuto = false;
                auto.SetActive(false);
                Debug.Log("自動戦闘キャンセル");
            }
        }

        List<string> BattleLogs()
        {
            List<string> ret = new List<string>();
            return ret;
        }

        List<string> BattleTags()
        {
            List<string> ret = new List<string>();
            return ret;
        }

        public void OnNext()
        {
            // Lets the view continue past its current wait.
            view.WaitReleaser();
        }

        void GetEnemyCommand()
        {
            // For each living enemy, a skill index and level are chosen and its target on the
            // player side is picked from the skill's range.
            Debug.Log("敵行動コマンド取得");
            List<string> sid = new List<string>
            {
                "SB001",
                "SB002",
                "SB003",
            };
            int skillIndex;
            int skillLevel;
            for (int num = 0; num < DataSetDef.PARTYNUMBER; ++num)
            {
                var enemy = calc.battleParty[1].division[num];
                if (enemy.IsNull() || enemy.DEATH) { continue; }
                bool rt = FunctionDataSet.Instance.battleCalcF.GetSelectCommandEnemy(calc.BTL_Enemy, enemy, out skillIndex, out skillLevel);
                calc.enemyInputSkills[num] = UserDataSet.Save.activeSkill.skills[skillIndex];
                calc.enemyInputSkillsLevel[num] = skillLevel;
                calc.e2pTargetList[num] = FunctionDataSet.Instance.battleCalcF.GetMainTargetDivisionEnemy(
                    string.Empty, num, calc.BTL_Player, calc.enemyInputSkills[num].datas.range, true);
                // When the skill has an effect whose id is in sid, a target on the enemy's own
                // side is also picked. Otherwise e2eTargetList is -1.
                SkillData hsd = calc.enemyInputSkills[num].datas.effect.Find(a => sid.Contains(a.id));
                calc.e2eTargetList[num] = (hsd == null) ? -1 : FunctionDataSet.Instance.battleCalcF.GetMainTargetDivisionEnemy(
                    hsd.id, num, calc.BTL_Enemy, calc.enemyInputSkills[num].datas.range, true);
                Debug.Log("ターゲット選定　敵(" + num + ") -> 自(" + calc.e2pTargetList[num] + ")");
                Debug.Log("ターゲット選定　敵(" + num + ") -> 敵(" + calc.e2eTargetList[num] + ")    -1時はeffectに回復系がない");
                Debug.Log("敵ユニットのコマンド選択[" + enemy.units[0].unique + "]=>[" + calc.BTL_Player.division[calc.e2pTargetList[num]].units[0].unique + "]");
                Debug.Log("　カード[" + skillIndex + "]　ID:" + calc.enemyInputSkills[num].datas.id + "  name:" + calc.enemyInputSkills[num].datas.name + " Lv." + calc.enemyInputSkillsLevel[num]);
            }
        }

        void SwitchResultTest(bool sw)
        {
            Debug.Log("戦果ボタン：" + sw);
            // Enables or disables the result test button.
            resultTest.interactable = sw;
        }

        public int EnemySelectTarget()
        {
            // Draws random slots from 0 to 4, as Range excludes 5, until one holds a living player
            // division, and returns that slot.
            Debug.Log("敵軍->自軍　ターゲット選択(ランダム)");
            int div = -1;
            do
            {
                int target = UnityEngine.Random.Range(0, 5);
                if (calc.BTL_Player.division[target].IsNull() ||
                    calc.BTL_Player.division[target].DEATH)
                {
                    continue;
                }
                else
                {
                    div = target;
                }
            }
            while (div == -1);
            return div;
        }

        void GetEnemyCommandTEST()
        {
            // Test variant: every enemy targets the first able player slot and uses a random skill
            // from its active list, with the matching level.
            List<int> alliedNumberOfPeople = calc.GetPlayerPartyCount();
            Debug.Log("敵行動コマンド取得(※テスト用)");
            for (int num = 0; num < DataSetDef.PARTYNUMBER; ++num)
            {
                DataSet.DivisionData division = calc.battleParty[1].division[num];
                if (division.IsNull()) { continue; }
                calc.e2pTargetList[num] = alliedNumberOfPeople[1];
                List<int> level;
                List<int> skill = FunctionDataSet.Instance.divisionDataF.GetActiveSkillIndex(division, out level, false);
                int ass = UnityEngine.Random.Range(0, skill.Count);
                Debug.Log("level=" + level.Count);
                calc.enemyInputSkills[num] = UserDataSet.Save.activeSkill.skills[skill[ass]];
                calc.enemyInputSkillsLevel[num] = level[ass];
            }
        }

        void ViewCommandTarget()
        {
            // Logs each side's targets and chosen skills. A skill target is logged only when it is
            // above -1.
            Debug.Log("■■■ 自軍側目標リスト ■■■");
            for (int num = 0; num < DataSetDef.PARTYNUMBER; ++num)
            {
                if (calc.battleParty[0].division[num].IsNull()) { continue; }
                Debug.Log("　[" + num + "]" + calc.battleParty[0].division[num].unique);
                Debug.Log("　　自軍＝＞敵軍：" + calc.p2eTargetList[num]);
                Debug.Log("　　自軍＝＞自軍：" + calc.p2pTargetList[num]);
                if (calc.playerInputSkills[num].IsNull()) { continue; }
                Debug.Log("　　　使用スキル：" + calc.playerInputSkills[num].datas.name + (calc.p2pTargetList[num] <= -1 ? string.Empty : " => " + calc.battleParty[0].division[calc.p2pTargetList[num]].unique));
            }
            Debug.Log("■■■ 敵軍側目標リスト ■■■");
            for (int num = 0; num < DataSetDef.PARTYNUMBER; ++num)
            {
                if (calc.battleParty[1].division[num].IsNull()) { continue; }
                Debug.Log("　[" + num + "]" + calc.battleParty[1].division[num].unique);
                Debug.Log("　　敵軍＝＞自軍：" + calc.e2pTargetList[num]);
                Debug.Log("　　敵軍＝＞敵軍：" + calc.e2eTargetList[num]);
                if (calc.enemyInputSkills[num].IsNull()) { continue; }
                Debug.Log("　　　使用スキル：" + calc.enemyInputSkills[num].datas.name + (calc.e2eTargetList[num] <= -1 ? string.Empty : " => " + calc.battleParty[1].division[calc.e2eTargetList[num]].unique));
            }
        }

        void CheckJunction()
        {
        }
    }
}
