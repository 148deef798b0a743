/*
 * Holds one save slot's game state as a DataContract: only the protected fields are serialized,
 * and the public properties marked IgnoreDataMember are how the rest of the program reads them.
 * Most getters repair the field before returning it. Numbers are clamped into DataSetDef MIN/MAX
 * ranges, nulls are replaced with new objects, and lists are passed through DataSetDef.SetList,
 * with the repaired value written back to the field. Fields form a general group, an RPG group and
 * an SLG group, each with its own initialize and copy methods. The default constructor runs only
 * the general and RPG initialization, so SLG fields keep C# defaults until InitSLG or SetSLG runs.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;
using UnityEngine;

namespace DataSet
{
    //セーブデータに保存するクラス
    [DataContract]
    public class GameData : DataSetBase
    {
        //難易度
        [DataMember]
        protected int _difficulty;

        //難易度2
        [DataMember]
        protected int _difficulty2;

        //ゲームモード
        [DataMember]
        protected int _gameMode;

        //チュートリアルかどうか
        [DataMember]
        protected bool _tutorial;

        //周回数
        [DataMember]
        protected int _transfers;

        //周回のボーナス
        [DataMember]
        protected List<bool> _bonus;

        //プレイヤーストーリー
        [DataMember]
        protected List<int> _startTime;
        /// <summary>
        /// SetTime passes startTime to this object, and IncTurn calls its IncTime each turn.
        /// </summary>
        [DataMember]
        protected WeekTime _weekTime;
        [DataMember]
        protected int _chapter;
        [DataMember]
        protected string _title;
        [DataMember]
        protected int _stage;
        [DataMember]
        protected int _advance;
        [DataMember]
        protected string _storyLog;
        [DataMember]
        protected int _screenMode;
        [DataMember]
        protected int _law;
        [DataMember]
        protected int _chaos;
        /// <summary>
        /// _ruin and the following _moved have no range of their own: the constructor starts them
        /// at MIN_CHAOS, and their getters clamp them to MIN_CHAOS..MAX_CHAOS.
        /// </summary>
        [DataMember]
        protected int _ruin;
        [DataMember]
        protected int _moved;
        [DataMember]
        protected int _route;
        [DataMember]
        protected int _clear;
        [DataMember]
        protected bool _half;

        //ファイル情報
        [DataMember]
        protected string _file;
        [DataMember]
        protected List<string> _bgm;
        [DataMember]
        protected List<string> _message;

        //シナリオ状況
        [DataMember]
        protected List<bool> _scripts;

        //その他
        [DataMember]
        protected bool _weakening;
        [DataMember]
        protected bool _fix;

        //戦闘シーン
        [DataMember]
        protected BattleDataControl _battleData;

        [DataMember]
        protected bool _selecter;

        //RPG
        [DataMember]
        protected List<int> _resource;
        /// <summary>
        /// _TotalTurn and _QuestTurn use the same MIN_TURN..MAX_TURN bounds as the SLG _turn.
        /// </summary>
        [DataMember]
        protected int _TotalTurn;
        [DataMember]
        protected int _QuestTurn;
        [DataMember]
        protected PhaseData _phase;
        /// <summary>
        /// _questData belongs to the RPG group and _missionData to the SLG group; they are separate
        /// MissionDataSet instances, and ClearMissionData touches only the SLG one.
        /// </summary>
        [DataMember]
        protected MissionDataSet _questData;
        [DataMember]
        protected string _quest;
        [DataMember]
        protected int _questClear;
        [DataMember]
        protected List<int> _guild;
        [DataMember]
        protected int _gameOver;
        [DataMember]
        protected int _battleMode;

        //SLG
        [DataMember]
        protected bool _atheist;
        [DataMember]
        protected int _turn;
        [DataMember]
        protected int _missions;
        [DataMember]
        protected MissionDataSet _missionData;
        [DataMember]
        protected string _mission;
        [DataMember]
        protected int _missionClear;
        [DataMember]
        protected int _progress;
        /// <summary>
        /// Read through missionBattleDatas, whose entries are clamped to the final reward bounds;
        /// InitSLG and InitMissionBattleDatas replace it.
        /// </summary>
        [DataMember]
        protected List<int> _missionBattleDatas;
        [DataMember]
        protected int _countBattle;
        [DataMember]
        protected List<int> _resultBattle;
        [DataMember]
        protected bool _eventBattle;
        /// <summary>
        /// SetBattleCount and InitSLG reset _battleCount from _battleRound, and DecBattleCount
        /// lowers it; its getter never returns more than the clamped battleRound.
        /// </summary>
        [DataMember]
        protected int _battleRound;
        [DataMember]
        protected int _battleCount;
        /// <summary>
        /// _finalViewList, _finalItemList and _finalRewardList are reset together by
        /// InitFinalResultData and InitSLG; only _finalRewardList has a fixed count constant.
        /// </summary>
        [DataMember]
        protected List<string> _finalViewList;
        [DataMember]
        protected List<string> _finalItemList;
        [DataMember]
        protected List<int> _finalRewardList;

        //コンストラクタ
        public GameData()
        {
            // Each general field starts at its DataSetDef minimum or initial value.
            _difficulty = DataSetDef.INIT_DIFFICULTY;
            _difficulty2 = DataSetDef.INIT_DIFFICULTY2;
            _gameMode = DataSetDef.MIN_GAMEMODE;
            _tutorial = false;
            _transfers = DataSetDef.MIN_TRANSFERS;
            // Each list is built with DataSetDef.SetInitialize from a GAMEDATA_* count constant
            // and a fill value, the same pair its getter later passes to SetList.
            _bonus = DataSetDef.SetInitialize(DataSetDef.GAMEDATA_BONUS, false);
            _startTime = DataSetDef.SetInitialize(DataSetDef.GAMEDATA_STARTTIME, 0);
            _weekTime = new WeekTime();
            _chapter = DataSetDef.MIN_CHAPTER;
            _title = DataSetDef.NULL;
            _stage = DataSetDef.MIN_STAGE;
            _advance = DataSetDef.MIN_ADVANCE;
            _storyLog = DataSetDef.NULL;
            _screenMode = DataSetDef.MIN_SCREENMODE;
            _law = DataSetDef.MIN_LAW;
            _chaos = DataSetDef.MIN_CHAOS;
            _ruin = DataSetDef.MIN_CHAOS;
            _moved = DataSetDef.MIN_CHAOS;
            _route = DataSetDef.MIN_ROUTE;
            _clear = DataSetDef.MIN_CLEAR;
            _half = false;
            _file = DataSetDef.NULL;
            _bgm = DataSetDef.SetInitialize(DataSetDef.GAMEDATA_BGM, DataSetDef.NULL);
            _message = DataSetDef.SetInitialize(DataSetDef.GAMEDATA_MESSAGE, DataSetDef.NULL);
            _scripts = DataSetDef.SetInitialize(DataSetDef.GAMEDATA_SCRIPTS, false);
            _weakening = false;
            _fix = false;
            _selecter = false;

            // InitRPG also creates _battleData, which the block above does not set. SLG fields are
            // not touched here and stay zero, false or null until InitSLG or SetSLG.
            InitRPG();
        }

        /// <summary>
        /// Copies dat's general group with Set and its RPG group with InitRPG(dat); dat's SLG group
        /// is not copied, so call SetSLG when it is needed.
        /// </summary>
        public GameData(GameData dat)
        {
            Set(dat);

            InitRPG(dat);
        }

        /// <summary>
        /// This is the clamp-on-read pattern most numeric properties use: the getter clamps the
        /// field, stores the result back and returns it, while the setter stores any value
        /// unchecked. For example, with a range of 0..3, setting 7 keeps 7 in the field until the
        /// next read, which returns 3 and rewrites the field to 3. A save therefore holds whatever
        /// was last stored, clamped or not.
        /// </summary>
        [IgnoreDataMember]
        public int difficulty { get { return _difficulty = Math.Min(DataSetDef.MAX_DIFFICULTY, Math.Max(DataSetDef.MIN_DIFFICULTY, _difficulty)); } set { _difficulty = value; } }
        [IgnoreDataMember]
        public int difficulty2 { get { return _difficulty2 = Math.Min(DataSetDef.MAX_DIFFICULTY2, Math.Max(DataSetDef.MIN_DIFFICULTY2, _difficulty2)); } set { _difficulty2 = value; } }
        [IgnoreDataMember]
        public int gameMode { get { return _gameMode = Math.Min(DataSetDef.MAX_GAMEMODE, Math.Max(DataSetDef.MIN_GAMEMODE, _gameMode)); } set { _gameMode = value; } }
        [IgnoreDataMember]
        public bool tutorial { get { return _tutorial; } set { _tutorial = value; } }
        [IgnoreDataMember]
        public int transfers { get { return _transfers = Math.Min(DataSetDef.MAX_TRANSFERS, Math.Max(DataSetDef.MIN_TRANSFERS, _transfers)); } set { _transfers = value; } }
        /// <summary>
        /// List getters hand the stored list to DataSetDef.SetList with its count constant and fill
        /// value, keep what SetList returns as the field, and return that same list object, so
        /// callers edit the stored list.
        /// </summary>
        [IgnoreDataMember]
        public List<bool> bonus { get { return _bonus = DataSetDef.SetList(_bonus, DataSetDef.GAMEDATA_BONUS, false); } set { _bonus = value; } }
        /// <summary>
        /// After SetList, entry 0 is clamped to the week range and entry 1 to the time range, so
        /// the list SetList returns needs at least two entries or the indexing throws.
        /// </summary>
        [IgnoreDataMember]
        public List<int> startTime { get { _startTime = DataSetDef.SetList(_startTime, DataSetDef.GAMEDATA_STARTTIME, 0); _startTime[0] = Math.Min(DataSetDef.MAX_WEEK, Math.Max(DataSetDef.MIN_WEEK, _startTime[0])); _startTime[1] = Math.Min(DataSetDef.MAX_TIME, Math.Max(DataSetDef.MIN_TIME, _startTime[1])); return _startTime; } set { _startTime = value; } }
        /// <summary>
        /// Reference-type getters replace a null field with a new default object and keep it, so
        /// callers never receive null.
        /// </summary>
        [IgnoreDataMember]
        public WeekTime weekTime { get { return _weekTime = _weekTime ?? new WeekTime(); } set { _weekTime = value; } }
        [IgnoreDataMember]
        public int chapter { get { return _chapter = Math.Min(DataSetDef.MAX_CHAPTER, Math.Max(DataSetDef.MIN_CHAPTER, _chapter)); } set { _chapter = value; } }
        [IgnoreDataMember]
        public string title { get { return _title = _title ?? DataSetDef.NULL; } set { _title = value; } }
        [IgnoreDataMember]
        public int stage { get { return _stage = Math.Min(DataSetDef.MAX_STAGE, Math.Max(DataSetDef.MIN_STAGE, _stage)); } set { _stage = value; } }
        [IgnoreDataMember]
        public int advance { get { return _advance = Math.Min(DataSetDef.MAX_ADVANCE, Math.Max(DataSetDef.MIN_ADVANCE, _advance)); } set { _advance = value; } }
        /// <summary>
        /// Unlike title and file, which fall back to DataSetDef.NULL, storyLog returns the field as
        /// stored, including null.
        /// </summary>
        [IgnoreDataMember]
        public string storyLog { get { return _storyLog; } set { _storyLog = value; } }
        [IgnoreDataMember]
        public int screenMode { get { return _screenMode = Math.Min(DataSetDef.MAX_SCREENMODE, Math.Max(DataSetDef.MIN_SCREENMODE, _screenMode)); } set { _screenMode = value; } }
        [IgnoreDataMember]
        public int law { get { return _law = Math.Min(DataSetDef.MAX_LAW, Math.Max(DataSetDef.MIN_LAW, _law)); } set { _law = value; } }
        [IgnoreDataMember]
        public int chaos { get { return _chaos = Math.Min(DataSetDef.MAX_CHAOS, Math.Max(DataSetDef.MIN_CHAOS, _chaos)); } set { _chaos = value; } }
        [IgnoreDataMember]
        public int ruin { get { return _ruin = Math.Min(DataSetDef.MAX_CHAOS, Math.Max(DataSetDef.MIN_CHAOS, _ruin)); } set { _ruin = value; } }
        [IgnoreDataMember]
        public int moved { get { return _moved = Math.Min(DataSetDef.MAX_CHAOS, Math.Max(DataSetDef.MIN_CHAOS, _moved)); } set { _moved = value; } }

        //進行ルート
        [IgnoreDataMember]
        public int route { get { return _route = Math.Min(DataSetDef.MAX_ROUTE, Math.Max(DataSetDef.MIN_ROUTE, _route)); } set { _route = value; } }

        [IgnoreDataMember]
        public int clear { get { return _clear = Math.Min(DataSetDef.MAX_CLEAR, Math.Max(DataSetDef.MIN_CLEAR, _clear)); } set { _clear = value; } }
        [IgnoreDataMember]
        public bool half { get { return _half; } set { _half = value; } }

        //ファイル情報
        [IgnoreDataMember]
        public string file { get { return _file = _file ?? DataSetDef.NULL; } set { _file = value; } }
        [IgnoreDataMember]
        public List<string> bgm { get { return _bgm = DataSetDef.SetList(_bgm, DataSetDef.GAMEDATA_BGM, DataSetDef.NULL); } set { _bgm = value; } }
        [IgnoreDataMember]
        public List<string> message { get { return _message = DataSetDef.SetList(_message, DataSetDef.GAMEDATA_MESSAGE, DataSetDef.NULL); } set { _message = value; } }

        //シナリオ状況
        [IgnoreDataMember]
        public List<bool> scripts { get { return _scripts = DataSetDef.SetList(_scripts, DataSetDef.GAMEDATA_SCRIPTS, false); } set { _scripts = value; } }

        //その他
        [IgnoreDataMember]
        public bool weakening { get { return _weakening; } set { _weakening = value; } }
        [IgnoreDataMember]
        public bool fix { get { return _fix; } set { _fix = value; } }

        //戦闘シーン
        [IgnoreDataMember]
        public BattleDataControl battleData { get { return _battleData = _battleData ?? new BattleDataControl(); } set { _battleData = value; } }

        [IgnoreDataMember]
        public bool selecter { get { return _selecter; } set { _selecter = value; } }

        /// <summary>
        /// Copies the general group through dat's getters, so every copied value arrives clamped or
        /// repaired, and the reads also write the repaired values back into dat. Lists go through
        /// DataSetDef.ListCopy and weekTime through the WeekTime copy constructor. RPG and SLG
        /// fields of this object are left unchanged.
        /// </summary>
        public void Set(GameData dat)
        {
            _difficulty =       dat.difficulty;
            _difficulty2 =      dat.difficulty2;
            _gameMode =         dat.gameMode;
            _tutorial =         dat.tutorial;
            _transfers =        dat.transfers;
            _bonus =            DataSetDef.ListCopy(dat.bonus);
            _startTime =        DataSetDef.ListCopy(dat.startTime);
            _weekTime =         new WeekTime(dat.weekTime);
            _chapter =          dat.chapter;
            _title =            dat.title;
            _stage =            dat.stage;
            _advance =          dat.advance;
            _storyLog =         dat.storyLog;
            _screenMode =       dat.screenMode;
            _law =              dat.law;
            _chaos =            dat.chaos;
            _ruin =             dat.ruin;
            _moved =            dat.moved;
            _route =            dat.route;
            _clear =            dat.clear;
            _half =             dat.half;
            _file =             dat.file;
            _bgm =              DataSetDef.ListCopy(dat.bgm);
            _message =          DataSetDef.ListCopy(dat.message);
            _scripts =          DataSetDef.ListCopy(dat.scripts);
            _weakening =        dat.weakening;
            _fix =              dat.fix;
            // _selecter is read from dat's field; its property is a plain pass-through, so the
            // value is the same.
            _selecter =         dat._selecter;
        }




        //------------------------------------------
        //時間と進行
        //------------------------------------------
        public bool Day { get { return weekTime.Day; } }
        /// <summary>
        /// Like Day above, these delegate to weekTime, whose getter creates a WeekTime first if the
        /// field is null.
        /// </summary>
        [IgnoreDataMember]
        public double[] GetTime { get { return weekTime.GetTime(); } }
        [IgnoreDataMember]
        public string GetWeekS { get { return weekTime.GetWeekS; } }
        [IgnoreDataMember]
        public string GetTimeS { get { return weekTime.GetTimeS; } }

        /// <summary>
        /// Passes the clamped startTime list to weekTime.SetTime and returns its result.
        /// </summary>
        public double[] SetTime()
        {
            return weekTime.SetTime(startTime);
        }

        /// <summary>
        /// Advances one turn. turn is read through the clamped getter, raised and stored, then
        /// weekTime advances and the battle count resets. The returned array reads turn again, so
        /// it holds the clamped value. For example, at turn == MAX_TURN the field becomes MAX_TURN
        /// + 1, but the array gets MAX_TURN and the field is rewritten to MAX_TURN.
        /// </summary>
        public double[] IncTurn()
        {
            turn += 1;
            weekTime.IncTime();
            // Resetting countBattle to MIN_COUNTBATTLE means IncCountBattle counts only battles
            // since this turn began.
            InitCountBattle();
            return new double[] { turn, weekTime.week, weekTime.time };
        }

        /// <summary>
        /// Sets battleCount to the clamped battleRound and returns it; the assignment expression
        /// yields count, not a fresh read of the getter.
        /// </summary>
        public int SetBattleCount()
        {
            int count = battleRound;
            return battleCount = count;
        }
        /// <summary>
        /// Reads the clamped battleCount, stores one less and returns that value before any
        /// clamping. For example, at MIN_BATTLEROUND it returns one below the minimum, but the next
        /// read of battleCount clamps it back up.
        /// </summary>
        public int DecBattleCount()
        {
            return battleCount = (battleCount - 1);
        }
        /// <summary>
        /// 戦闘回数を初期化
        /// </summary>
        public int InitCountBattle()
        {
            int count = DataSetDef.MIN_COUNTBATTLE;
            return countBattle = count;
        }
        /// <summary>
        /// 戦闘回数を+1
        /// </summary>
        public int IncCountBattle()
        {
            // Like DecBattleCount, returns the raised value before clamping. At MAX_COUNTBATTLE it
            // returns one above that bound, and the next read of countBattle brings it back to
            // MAX_COUNTBATTLE.
            return countBattle = (countBattle + 1);
        }

        //最終結果表示用の報酬データの設定を初期化する
        public void InitFinalResultData()
        {
            // The reward list is rebuilt with SetInitialize, while the view and item lists are
            // emptied in place through their getters. Those getters first create the lists if
            // null, which is why the Debug.Log lines can read the fields directly. Clearing in
            // place also empties any list reference a caller already holds.
            _finalRewardList = DataSetDef.SetInitialize(DataSetDef.GAMEDATA_FINALREWARDLIST, 0);
            finalViewList.Clear();
            finalItemList.Clear();
            Debug.Log("最終結果表示[_finalViewList]初期化：" + _finalViewList.Count);
            Debug.Log("最終結果表示[_finalItemList]初期化：" + _finalItemList.Count);
        }


        //RPG
        [IgnoreDataMember]
        public List<int> resource { get { return _resource = DataSetDef.SetList(_resource, DataSetDef.GAMEDATA_RESOURCE, 0); } set { _resource = value; } }
        [IgnoreDataMember]
        public int TotalTurn { get { return _TotalTurn = Math.Min(DataSetDef.MAX_TURN, Math.Max(DataSetDef.MIN_TURN, _TotalTurn)); } set { _TotalTurn = value; } }
        [IgnoreDataMember]
        public int QuestTurn { get { return _QuestTurn = Math.Min(DataSetDef.MAX_TURN, Math.Max(DataSetDef.MIN_TURN, _QuestTurn)); } set { _QuestTurn = value; } }
        [IgnoreDataMember]
        public PhaseData phase { get { return _phase = _phase ?? new PhaseData(); } set { _phase = value; } }
        [IgnoreDataMember]
        public MissionDataSet questData { get { return _questData = _questData ?? new MissionDataSet(); } set { _questData = value; } }
        [IgnoreDataMember]
        public string quest { get { return _quest = _quest ?? DataSetDef.NULL; } set { _quest = value; } }
        [IgnoreDataMember]
        public int questClear { get { return _questClear = Math.Min(DataSetDef.MAX_MISSIONCLEAR, Math.Max(DataSetDef.MIN_MISSIONCLEAR, _questClear)); } set { _questClear = value; } }


        /// <summary>
        /// After SetList, the list is passed to DataSetDef.CompListInt with 1 and the
        /// MIN_GUILD/MAX_GUILD pair, and the same list object is returned.
        /// </summary>
        [IgnoreDataMember]
        public List<int> guild { get { _guild = DataSetDef.SetList(_guild, DataSetDef.GAMEDATA_GUILD, DataSetDef.MIN_GUILD); DataSetDef.CompListInt(_guild, 1, new int[]{DataSetDef.MIN_GUILD, DataSetDef.MAX_GUILD}); return _guild; } set { _guild = value; } }
        [IgnoreDataMember]
        public int gameOver { get { return _gameOver = Math.Min(DataSetDef.MAX_GAMEOVER, Math.Max(DataSetDef.MIN_GAMEOVER, _gameOver)); } set { _gameOver = value; } }

        /// <summary>
        /// battleMode has no clamping; any stored value is returned as is.
        /// </summary>
        [IgnoreDataMember]
        public int battleMode { get { return _battleMode; } set { _battleMode = value; } }

        /// <summary>
        /// True when the clamped battleCount reads as 0. The getter keeps battleCount at or above
        /// MIN_BATTLEROUND, so this can be true only if that minimum allows 0.
        /// </summary>
        [IgnoreDataMember]
        public bool ENDBATTLE { get { return (battleCount != 0 ? false : true); } }


        //RPG初期化
        public void InitRPG()
        {
            // _resource goes through SetList with its current value instead of SetInitialize; when
            // called from the default constructor, the field is still null here.
            _resource = DataSetDef.SetList(_resource, DataSetDef.GAMEDATA_RESOURCE, 0);
            _TotalTurn = DataSetDef.MIN_TURN;
            _QuestTurn = DataSetDef.MIN_TURN;
            _phase = new PhaseData();
            _questData = new MissionDataSet();
            _quest = DataSetDef.NULL;
            _questClear = DataSetDef.MIN_MISSIONCLEAR;
            _guild = DataSetDef.SetInitialize(DataSetDef.GAMEDATA_GUILD, DataSetDef.MIN_GUILD);
            _gameOver = DataSetDef.MIN_GAMEOVER;
            _battleMode = 0;
            // _battleData is recreated, so calling InitRPG on a live object also drops its current
            // battle state.
            _battleData = new BattleDataControl();
        }
        public void InitRPG(GameData dat)
        {
            SetRPG(dat);
        }
        /// <summary>
        /// Copies the RPG group through dat's repairing getters and builds new PhaseData,
        /// MissionDataSet and BattleDataControl objects, so the two GameData objects do not share
        /// those top-level objects. _guild is read from dat's field instead, so it is copied as
        /// stored, without the guild getter's SetList and CompListInt step.
        /// </summary>
        public void SetRPG(GameData dat)
        {
            _resource = DataSetDef.ListCopy(dat.resource);
            _TotalTurn = dat.TotalTurn;
            _QuestTurn = dat.QuestTurn;
            _phase = new PhaseData(dat.phase);
            _questData = new MissionDataSet(dat.questData);
            _quest = dat.quest;
            _questClear = dat.questClear;
            _guild = DataSetDef.ListCopy(dat._guild);
            _gameOver = dat.gameOver;
            _battleMode = dat.battleMode;
            _battleData = new BattleDataControl(dat.battleData);
        }





        [IgnoreDataMember]
        public bool atheist { get { return _atheist; } set { _atheist = value; } }

        [IgnoreDataMember]
        public int turn { get { return _turn = Math.Min(DataSetDef.MAX_TURN, Math.Max(DataSetDef.MIN_TURN, _turn)); } set { _turn = value; } }
        [IgnoreDataMember]
        public int missions { get { return _missions = Math.Min(DataSetDef.MAX_MISSIONS, Math.Max(DataSetDef.MIN_MISSIONS, _missions)); } set { _missions = value; } }
        [IgnoreDataMember]
        public MissionDataSet missionData { get { return _missionData = _missionData ?? new MissionDataSet(); } set { _missionData = value; } }
        [IgnoreDataMember]
        public string mission { get { return _mission = _mission ?? DataSetDef.NULL; } set { _mission = value; } }
        [IgnoreDataMember]
        public int missionClear { get { return _missionClear = Math.Min(DataSetDef.MAX_MISSIONCLEAR, Math.Max(DataSetDef.MIN_MISSIONCLEAR, _missionClear)); } set { _missionClear = value; } }

        [IgnoreDataMember]
        public int progress { get { return _progress; } set { _progress = value; } }

        /// <summary>
        /// Each of the first GAMEDATA_MISSIONBATTLEDATAS entries is clamped to
        /// MIN_FINALREWARDLIST..MAX_FINALREWARDLIST; the loop indexes up to that constant, so the
        /// list from SetList must be at least that long.
        /// </summary>
        [IgnoreDataMember]
        public List<int> missionBattleDatas { get { _missionBattleDatas = DataSetDef.SetList(_missionBattleDatas, DataSetDef.GAMEDATA_MISSIONBATTLEDATAS, 0); for (int i = 0; i < DataSetDef.GAMEDATA_MISSIONBATTLEDATAS; i++) { _missionBattleDatas[i] = Math.Min(DataSetDef.MAX_FINALREWARDLIST, Math.Max(DataSetDef.MIN_FINALREWARDLIST, _missionBattleDatas[i])); } return _missionBattleDatas; } set { _missionBattleDatas = value; } }
        [IgnoreDataMember]
        public int countBattle{ get { return _countBattle = Math.Min(DataSetDef.MAX_COUNTBATTLE, Math.Max(DataSetDef.MIN_COUNTBATTLE, _countBattle)); } set { _countBattle = value; } }
        /// <summary>
        /// Unlike the fixed-count lists, resultBattle may have any length: a null field becomes an
        /// empty list, and each existing entry is clamped to MIN_RESULT..MAX_RESULT.
        /// </summary>
        [IgnoreDataMember]
        public List<int> resultBattle { get { _resultBattle = _resultBattle ?? new List<int>(); for (int i = 0; i < _resultBattle.Count; i++) { _resultBattle[i] = Math.Min(DataSetDef.MAX_RESULT, Math.Max(DataSetDef.MIN_RESULT, _resultBattle[i])); } return _resultBattle; } set { _resultBattle = value; } }
        [IgnoreDataMember]
        public bool eventBattle { get { return _eventBattle; } set { _eventBattle = value; } }
        [IgnoreDataMember]
        public int battleRound { get { return _battleRound = Math.Min(DataSetDef.MAX_BATTLEROUND, Math.Max(DataSetDef.MIN_BATTLEROUND, _battleRound)); } set { _battleRound = value; } }
        /// <summary>
        /// The upper bound is the clamped battleRound, not a constant. For example, with
        /// battleRound 3 a stored 5 reads as 3, and lowering battleRound shrinks battleCount on its
        /// next read.
        /// </summary>
        [IgnoreDataMember]
        public int battleCount { get { return _battleCount = Math.Min(battleRound, Math.Max(DataSetDef.MIN_BATTLEROUND, _battleCount)); } set { _battleCount = value; } }

        //最終結果表示データ用の各List
        [IgnoreDataMember]
        public List<string> finalViewList { get { return _finalViewList = _finalViewList ?? new List<string>(); } set { _finalViewList = value; } }
        [IgnoreDataMember]
        public List<string> finalItemList { get { return _finalItemList = _finalItemList ?? new List<string>(); } set { _finalItemList = value; } }
        /// <summary>
        /// Clamps only the first STR_FINALREWARDLIST.Count entries, so the list from SetList must
        /// be at least that long; any later entries are returned unclamped.
        /// </summary>
        [IgnoreDataMember]
        public List<int> finalRewardList { get { _finalRewardList = DataSetDef.SetList(_finalRewardList, DataSetDef.GAMEDATA_FINALREWARDLIST, 0); for (int i = 0; i < DataSetDef.STR_FINALREWARDLIST.Count; i++) { _finalRewardList[i] = Math.Min(DataSetDef.MAX_FINALREWARDLIST, Math.Max(DataSetDef.MIN_FINALREWARDLIST, _finalRewardList[i])); } return _finalRewardList; } set { _finalRewardList = value; } }


        //SLG初期化
        public void InitSLG()
        {
            // Resets every SLG field. The final result lists are replaced with new objects rather
            // than emptied in place as in InitFinalResultData, so references held elsewhere keep
            // the old contents.
            _atheist = false;
            _turn = DataSetDef.MIN_TURN;
            _missions = DataSetDef.MIN_MISSIONS;
            _missionData = new MissionDataSet();
            _mission = DataSetDef.NULL;
            _missionClear = DataSetDef.MIN_MISSIONCLEAR;
            _progress = 0;
            _missionBattleDatas = DataSetDef.SetInitialize(DataSetDef.GAMEDATA_MISSIONBATTLEDATAS, 0);
            _countBattle = DataSetDef.MIN_COUNTBATTLE;
            _resultBattle = new List<int>();
            _eventBattle = false;
            _battleRound = DataSetDef.MIN_BATTLEROUND;
            // Reads through the getter after _battleRound is set above, so battleCount starts
            // equal to the clamped battleRound; swapping these two lines would read the previous
            // round value.
            _battleCount = battleRound;

            _finalViewList = new List<string>();
            _finalItemList = new List<string>();
            _finalRewardList = DataSetDef.SetInitialize(DataSetDef.GAMEDATA_FINALREWARDLIST, 0);
        }
        public void InitSLG(GameData dat)
        {
            SetSLG(dat);
        }
        /// <summary>
        /// Copies the SLG group. Most values go through dat's getters and arrive clamped, but
        /// _progress, _missionBattleDatas, _finalItemList and _finalRewardList are read from dat's
        /// fields and copied as stored. missionData becomes a new MissionDataSet built from dat's.
        /// </summary>
        public void SetSLG(GameData dat)
        {
            _atheist = dat.atheist;
            _turn = dat.turn;
            _missions = dat.missions;
            _missionData = new MissionDataSet(dat.missionData);
            _mission = dat.mission;
            _missionClear = dat.missionClear;
            _progress = dat._progress;

            _missionBattleDatas = DataSetDef.ListCopy(dat._missionBattleDatas);
            _countBattle = dat.countBattle;
            _resultBattle = DataSetDef.ListCopy(dat.resultBattle);
            _eventBattle = dat.eventBattle;
            _battleRound = dat.battleRound;
            _battleCount = dat.battleCount;
            _finalViewList = DataSetDef.ListCopy(dat.finalViewList);
            _finalItemList = DataSetDef.ListCopy(dat._finalItemList);
            _finalRewardList = DataSetDef.ListCopy(dat._finalRewardList);
        }
        //戦闘データ保存用質のリストを初期化
        public void InitMissionBattleDatas()
        {
            // Replaces the list object rather than resetting entries, so references obtained
            // earlier from missionBattleDatas keep the old list.
            _missionBattleDatas = DataSetDef.SetInitialize(DataSetDef.GAMEDATA_MISSIONBATTLEDATAS, 0);
        }


        // クエスト情報の削除
        public void ClearMissionData()
        {
            // Writes the fields directly, bypassing the setters' callers. missions reads back
            // clamped into MIN_MISSIONS..MAX_MISSIONS, missionData becomes a new MissionDataSet on
            // its next read, and mission is set to string.Empty.
            _missions = 0;
            _missionData = null;
            _mission = string.Empty;
        }
    }
}
