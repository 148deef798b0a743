/*
 * Base for every skill. It holds the serialized skill record (id, type, mode, timing, power,
 * value, counts, recast and charge) plus runtime links to source and target units, divisions and
 * parties, which IgnoreDataMember keeps out of the data contract. Subclasses supply setInfo, which
 * the constructor calls, and execCalac. Callers bind a skill through the setBase overloads, which
 * go through SetDivs, SetUnits and SetScope, then SetCount, SetPower and SetValue; several setters
 * treat -1 or null as "keep". For ids containing "AB", counts are kept per unit in countList,
 * selected by countIndex. CheckTarget and CheckFrom resolve whom an effect reaches.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DataSet;
using FunctionDataSets;


namespace SkillConfig
{
    [DataContract]
    public abstract class SkillBase : DataSetBase
    {
        [DataMember]
        public string id;
        [DataMember]
        public int skillIndex;
        [DataMember]
        public SkillType type;
        [DataMember]
        public SkillMode mode;
        [DataMember]
        public SkillTiming timing;
        [IgnoreDataMember]
        public string name;
        [IgnoreDataMember]
        public SkillHierarchy hierarchy;
        [IgnoreDataMember]
        private string _comment;
        [IgnoreDataMember]
        public List<PartyData> toParty;
        [IgnoreDataMember]
        public DivisionData fromDiv;
        [IgnoreDataMember]
        public List<DivisionData> toDiv;
        [IgnoreDataMember]
        public UnitData from;
        [IgnoreDataMember]
        public List<UnitData> to;
        [DataMember]
        public int scope;		//効果範囲
        [DataMember]
        public int power;		//威力
        [DataMember]
        public int value;		//補正
        [DataMember]
        public string target;
        [DataMember]
        public string range;    //範囲

        /// <summary>
        /// Backing value for count whenever countList is null or countIndex falls outside it.
        /// Unlike the count property, it is not marked DataMember.
        /// </summary>
        public int _count;
        [DataMember]
        public List<int> countList;
        /// <summary>
        /// Per-index flags: SetFlgCountDec sets them and CheckFlgCountDec reads them. SetCount and
        /// ClearFlgCountDec replace the whole list.
        /// </summary>
        [DataMember]
        public List<bool> flgCountDec;

        //原則として全スキル共通フィールド、但し動的即ち受動はラウンド毎に回復したい
        [DataMember]
        public int useCount;	//使った回数
        [DataMember]
        public int dominion; //所持権：涅槃カド
        [DataMember]
        public int index;      //スキルを持つユニット（パーティ、所属）
        [DataMember]
        public bool execActive;
        [IgnoreDataMember]
        public string attribute;
        [IgnoreDataMember]
        public DOUBLE damage; //TalentStatusでも使用する
        /// <summary>
        /// recastBase is the reset value that InitRecast copies into recast. recast then counts
        /// down through DecRecast and AddRecast, never going below 0.
        /// </summary>
        [DataMember]
        protected int recastBase;
        [DataMember]
        protected int recast;
        /// <summary>
        /// chargeBase is the cap that IncCharge climbs toward one step at a time; InitCharge resets
        /// charge to 0.
        /// </summary>
        [DataMember]
        protected int chargeBase;
        [DataMember]
        protected int charge;

        /// <summary>
        /// -1 means no per-unit entry is selected, so count falls back to _count.
        /// </summary>
        [DataMember]
        public int countIndex = -1;

        [DataMember]
        protected int effectIndex;

        [IgnoreDataMember]
        public int assistDiv = DataSetDef.NONINDEX;
        [IgnoreDataMember]
        public int assistUnit = DataSetDef.NONINDEX; //AssistSkillのみで使う

        /// <summary>
        /// DecCount treats a count at or above CHECKCOUNT as unlimited and pins it to MAXCOUNT
        /// instead of decrementing it.
        /// </summary>
        [IgnoreDataMember]
        public static readonly int CHECKCOUNT = 1000;
        [IgnoreDataMember]
        public static readonly int MAXCOUNT = 99999;

        /// <summary>
        /// Never assigned here, so it keeps the int default of 0.
        /// </summary>
        [IgnoreDataMember]
        public static readonly int MINCOUNT;


        /// <summary>
        /// Read from FunctionDataSet.Instance by the field initializer, which runs before the body
        /// of either constructor.
        /// </summary>
        protected FunctionDataSets.BattleCalcFunction bcf = FunctionDataSet.Instance.battleCalcF;
        private GameObject btl;

        public enum DataType
        {
            ユニット = 0,
            カード = 1,
        }

        /// <summary>
        /// Numeric skill kinds. The Hierarchy property maps each Active and Passive value to the
        /// SkillHierarchy member of the same name.
        /// </summary>
        public enum SkillType
        {
            Active0 = 10,
            Active1 = 11,
            Active2 = 12,
            Active3 = 13,       //ユニットカードのポップアップはDataBase
            Active4 = 14,       // ^ 
            InitPassive = 19,
            Passive0 = 20,
            Passive1 = 21,
            Passive2 = 22,
            Passive3 = 23,      //ユニットカードのポップアップはDataBase
            Passive4 = 24,      // ^
            Passive5 = 25,      // ^
            Passive6 = 26,      // ^
            Passive7 = 27,      // ^
            Passive8 = 28,      // ^
            Passive9 = 29,      // ^
            First = 5,//PartyDataページに表示なし
            Last = 1000,//PartyDataページに表示なし
            Last2 = 2000,//PartyDataページに表示なし
            Create = 100,        //パーティページのチタンのページに表示なし
        }

        /// <summary>
        /// Values produced by Hierarchy. The numbers differ from SkillType, so a cast does not keep
        /// names: SkillType.Active0 (10) cast to SkillHierarchy gives First.
        /// </summary>
        public enum SkillHierarchy
        {
            First = 10,
            Assist = 30,
            InitPassive = 90,
            Passive0 = 100,
            Passive1 = 101,
            Passive2 = 102,
            Passive3 = 103,
            Passive4 = 104,
            Passive5 = 105,
            Passive6 = 106,
            Passive7 = 107,
            Passive8 = 108,
            Passive9 = 109,
            ItemSkill = 120,
            Active0 = 200,
            Active1 = 201,
            Active2 = 202,
            Active3 = 203,
            Active4 = 204,
            Last = 1000,
            Create = 300
        }

        /// <summary>
        /// After ItemSkill the numbering is explicit: Abnormal = 6 leaves 5 unused, Enhance follows
        /// as 7, and the search-only modes start at 10.
        /// </summary>
        public enum SkillMode
        {
            Title = 0,//モードを持たない、その場で発動処理されるモード
            Item,//モードを持たない、その場で発動処理されるモード
            Skill,//直接ターゲットを持つスキルで、ターゲット数を持たない、全体系統は1つ
            TitleSkill,//直接ターゲットを持つスキルで、ターゲット数を持つ、全体系統は選ばれた人数以下
            ItemSkill,//直接ターゲットを持たないスキル則ちタイトルスキルで、ターゲット数を持つ
            Abnormal = 6,//直接ターゲットを持たないスキル則ちタイトルスキルで、ターゲット数を持つ
            Enhance,//直接ターゲットを持たないスキル則ちタイトルスキルで、ターゲット数を持たない

            //スキル検索のみのモード参考DataBase.cs
            Map = 10,
            Internal = 11,
            Assist = 12,
            Status = 13
        }

        /// <summary>
        /// The timing.スキルの使用タイミング
        /// スキルの使用タイミングに指定可能な式は、
        /// この「モードによる指定」のスキルの使用タイミング
        /// スキルの発動条件による「プロセスの制限」部分です。
        /// </summary>
        [Flags]
        public enum SkillTiming
        {
            /// <summary>
            /// Bit flags, where each combined member is an OR of single bits. For example, 開幕継続 is
            /// 1 | 2 = 3, and 戦術全タイミング is 256 | 512 | 1024 = 1792. Always sets every bit through
            /// ~0, which is -1 as an int.
            /// </summary>
            無し = 0,
            開幕 = 1,                       //	ラウンド開始時		//1100
            継続 = 2,
            開幕継続 = 開幕 | 継続,           //ラウンド開始 & 即時			//3110

            ラウンド = 4,
            ラウンド継続 = ラウンド | 継続,
            初期 = 16,                      //Calac		//0001
            計算 = 32,						//ラウンド終了時 & ED処理前 && Attack
            初期２ = 64,                    //Calac		//0001
            報酬 = 128,
            開幕計算 = 開幕 | 計算,

            オール = 開幕 | 継続 | ラウンド | 報酬,
            チャージ後即発動 = 256,

            ラウンド開始時のみ = 512,				//開始タイミングでチャージ施行
            ラウンド終了時のみ = 1024,				//終了タイミングでチャージ施行
            戦術全タイミング = チャージ後即発動 | ラウンド開始時のみ | ラウンド終了時のみ,
            ControlInit = 開幕 | 初期 | 初期２,      //戦闘開始（初期配置）時に実行するスキル
            ControlStart = 継続,                    //ラウンド開始時に継続して実行するスキル
            Round = ラウンド,                       //ラウンド毎に実行するスキル
            Always = ~0,                            //全タイミング
        }
        //この「モードによる指定」のスキルの使用タイミング
        //スキルの使用タイミングに指定可能な式は、
        //スキルの発動条件による「プロセスの制限」部分
        //SkillBaseのtimingの場合は継続系統は初期状態に設定するのみで維持はしない
        //Calacによるスキルはround < 9つまりRoundは別で管理　又初期のみのパッシブ　以外は継続
        //Round < 9時の影響力を行使するスキルはSkillExecActiveで設定する


        public SkillBase()
        {
            //初期化するフィールドを記述しておくと、クラス利用側で余計な初期化をしなくて良い
            useCount = 0;       //使用回数
            recastBase = 0;     //リキャスト付与するならば
            recast = 0;
            chargeBase = 0;     //チャージ付与するならば
            charge = 0;

            // setInfo is abstract, so this runs the subclass override before the subclass
            // constructor body. The assignments that follow here (scope, effectIndex, countList,
            // flgCountDec, countIndex) overwrite any values setInfo gave them.
            setInfo();
            InitExecActive();

            scope = 0;

            effectIndex = -1;

            countList = null;
            flgCountDec = null;
            countIndex = -1;
        }

        /// <summary>
        /// 複製コンストラクタ
        /// </summary>
        /// <param name="dat">Dat.</param>
        public SkillBase(SkillBase dat)
        {
            // Only Set runs, so setInfo and InitExecActive are skipped, and execActive and the
            // other fields come from dat. Field initializers such as bcf and countIndex still run
            // first.
            Set(dat);
        }

        [IgnoreDataMember]
        public string comment
        {
            get { return GetComment(); }
            set { _comment = value; }
        }

        [DataMember]
        public int count
        {
            get
            {
                // Returns the selected unit's entry when countList exists and countIndex lies
                // inside it, otherwise _count. For example, with countIndex 3 and countList[3] =
                // 2, the result is 2 whatever _count holds.
                return countList != null && countIndex > -1 && countIndex < countList.Count ? countList[countIndex] : _count;
            }
            set
            {
                if(countList != null && countIndex > -1 && countIndex < countList.Count)
                {
                    countList[countIndex] = value;
                }
                else
                {
                    _count = value;
                }
            }
        }

        /// <summary>
        /// divisionFrom getter
        /// </summary>
        [IgnoreDataMember]
        public DivisionData divFrom
        {
            get { return fromDiv; }
        }

        /// <summary>
        /// divisionTo getter
        /// </summary>
        [IgnoreDataMember]
        public List<DivisionData> divTo
        {
            get { return toDiv; }
        }

        /// <summary>
        /// unitFrom getter
        /// </summary>
        [IgnoreDataMember]
        public UnitData unitFrom
        {
            get { return from; }
        }

        /// <summary>
        /// unitTo getter
        /// </summary>
        [IgnoreDataMember]
        public List<UnitData> unitTo
        {
            get { return to; }
        }

        /// <summary>
        /// Set this instance.
        /// Deep Copy
        /// </summary>
        /// <param name="dat">Dat.</param>
        public void Set(SkillBase dat)
        {
            id = dat.id;
            skillIndex = dat.skillIndex;
            range = dat.range;
            execActive = dat.execActive;
            type = dat.type;
            mode = dat.mode;
            timing = dat.timing;
            name = dat.name;
            hierarchy = dat.hierarchy;

            comment = dat.comment;
            toParty = DataSetDef.ListClassCopy<PartyData>(dat.toParty);
            // fromDiv and from are rebuilt through the DivisionData and UnitData copy
            // constructors, toParty and toDiv go through ListClassCopy, and to goes through
            // ListCopy. How deep each copy goes is decided by those helpers.
            fromDiv = new DivisionData(dat.fromDiv);
            toDiv = DataSetDef.ListClassCopy<DivisionData>(dat.toDiv);
            scope = dat.scope;
            from = new UnitData(dat.unitFrom);
            to = DataSetDef.ListCopy<UnitData>(dat.to);
            power = dat.power;
            value = dat.value;

            count = dat.count;
            countList = dat.countList == null ? null : DataSetDef.ListCopy<int>(dat.countList);
            flgCountDec = dat.flgCountDec == null ? null : DataSetDef.ListCopy<bool>(dat.flgCountDec);
            countIndex = dat.countIndex;
            
            useCount = dat.useCount;
            dominion = dat.dominion;
            index = dat.index;
            attribute = dat.attribute;
            target = dat.target;
            damage = dat.damage;
            effectIndex = dat.effectIndex;
            recastBase = dat.recastBase;
            recast = dat.recast;
            chargeBase = dat.chargeBase;
            charge = dat.charge;
        }

        /// <summary>
        /// Sets the base.
        /// Form系統名、To系統名、From、To、scope「スキル系統名生成」
        /// Count系、Power
        /// 系統名も継承すると問題
        /// </summary>
        /// <param name="fd">FromDivision「系統名」</param>
        /// <param name="td">TokivisionL「系統名」</param>
        /// <param name="f">BfromUnit.</param>
        /// <param name="d">BtoUnit.</param>
        /// <param name="s">使用カードのリストから選択したスキルの効果範囲情報！！.</param>
        public void setBase(DivisionData fd, List<DivisionData> td, UnitData f, List<UnitData> d, int s)
        {
            // A null division or unit list and a negative scope leave the current values in place,
            // so each overload can refresh only part of the binding.
            SetDivs(fd, td);
            SetUnits(f, d);
            SetScope(s);

        }

        public void setBase(DivisionData fd, List<DivisionData> td, UnitData f, List<UnitData> d)
        {
            // Passes -1 so the current scope is kept, since SetScope ignores negative values.
            setBase(fd, td, f, d, -1);
        }

        public void setBase(DivisionData fd, List<DivisionData> td, UnitData f, List<UnitData> d,  int c, int s)
        {
            setBase(fd, td, f, d, s);
            // SetCount is called without a unit here, so for an "AB" skill countIndex becomes -1
            // and the value is kept only in _count.
            SetCount(c);
        }

        public void setBase(DivisionData fd, List<DivisionData> td, UnitData f, List<UnitData> d, int c, int p, int s)
        {
            setBase(fd, td, f, d, s);
            SetCount(c);
            SetPower(p);
        }

        public void setBase(DivisionData fd, List<DivisionData> td, UnitData f, List<UnitData> d, int c, int p, int v, int s)
        {
            setBase(fd,td, f, d, s);
            SetCount(c);
            SetPower(p);
            // SetValue comes last and triggers SetCountProc, so the override sees the count and
            // power that were just set.
            SetValue(v);

        }

        public void SetToParty(List<PartyData> pd)
        {
            // A null list keeps the current parties.
            toParty = pd == null ? toParty : pd;
        }

        public void ClearFlgCountDec()
        {
            if (flgCountDec != null)
            {
                // Only an existing list is replaced with fresh false flags; a null list stays
                // null.
                flgCountDec = DataSetDef.SetInitialize(100, false);
            }
        }
        public void SetFlgCountDec(int idx)
        {
            if(flgCountDec != null)
            {
                // idx must lie within the list, which SetCount and ClearFlgCountDec build with
                // SetInitialize(100, false).
                flgCountDec[idx] = true;
            }
        }
        public bool CheckFlgCountDec(int idx)
        {
            // A null list reads as no flag set.
            return flgCountDec != null && flgCountDec[idx] ? true : false;
        }

        public int SetCount(int c, UnitData ud = null)
        {
            // c of -1 or less keeps the stored value. For ids containing "AB", countIndex comes
            // from ud.index (-1 without a unit), countList is created on first use, and the flags
            // are reset. For example, SetCount(4, u) with u.index 7 stores countList[7] = 4 and
            // returns 4. SetCount(-1, u) returns the existing countList[7]. Without a valid index
            // it returns -1.
            _count = c <= -1 ? _count : c;

            if (id.Contains("AB"))
            {
                countIndex = ud == null ? -1 : ud.index;
                countList = countList == null ? DataSetDef.SetInitialize(100, 0) : countList;
                flgCountDec = DataSetDef.SetInitialize(100, false);
                if (countIndex > -1 && countIndex < countList.Count)
                {
                    int temp = c <= -1 ? countList[countIndex] : c;
                    countList[countIndex] = temp;
                    return temp;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                return _count;
            }

        }

        public int SetUseCount(int c)
        {
            // Returns the resulting use count; negative input leaves it unchanged.
            return useCount = c <= -1 ? useCount : c;
        }

        public string SetName(string nam)
        {
            return name = nam;
        }

        public int SetPower(int pow)
        {
            return power = pow;
        }

        public int AddSubPower(int val)
        {
            return (power += val);
        }

        public int SetValue(int val)
        {
            value = val;
            // SetCountProc is virtual and empty in this class, so each subclass decides what a new
            // value triggers.
            SetCountProc();//countValueが無いとだめ
            return value;
        }


        public void SetDivs(DivisionData fd, List<DataSet.DivisionData> td)
        {
            fromDiv = fd == null ? fromDiv : fd;
            toDiv = td == null ? toDiv : td;
        }

        public void SetDominion(int dom)
        {
            dominion = dom;
        }

        public void SetUnits(UnitData fu, List<UnitData> tu)
        {
            from = fu == null ? from : fu;
            // index follows the new source unit and stays unchanged when fu is null.
            index = fu == null ? index : unitFrom.index;
            to = tu == null ? to : tu;
        }

        public void SetScope(int s)
        {
            if (s > -1)
            {
                scope = s;
            }
        }

        public void SetMode(SkillMode md)
        {
            mode = md;
        }

        public void SetTiming(SkillTiming tm)
        {
            timing = tm;
        }

        public void SetAttribute(string atr)
        {
            attribute = atr;
        }

        public void SetTarget(string efftarget)
        {
            target = string.IsNullOrEmpty(efftarget) ? target : efftarget;
        }

        public void SetEffectIndex(int idx)
        {
            effectIndex = idx;
        }

        public int SetRecastBase(int val)
        {
            return recastBase = val;
        }
        public int InitRecast()
        {
            return SetRecast(recastBase);
        }
        public int SetRecast(int val)
        {
            return recast = val;
        }
        public void AddRecast(int val)
        {
            recast += val;
            // A negative val shortens the recast, clamped at 0. For example, recast 2 plus -5
            // gives 0.
            recast = recast <= 0 ? 0 : recast;
        }

        public int DecRecast()
        {
            // Drops by one per call and stays at 0 once it gets there.
            return (recast = (recast <= 0 ? 0 : recast - 1));
        }

        public bool CHECK_RECAST
        {
            // True whenever recastBase is positive, regardless of the current recast.
            get { return (recastBase <= 0 ? false : true); }
        }

        public int SetChargeBase(int val)
        {
            return chargeBase = val;
        }
        public int InitCharge()
        {
            return SetCharge(0);
        }
        public int SetCharge(int val)
        {
            return charge = val;
        }

        public int IncCharge()
        {
            // Rises by one up to chargeBase, and a charge already above the cap is pulled down to
            // it. With chargeBase 3, successive calls give 1, 2, 3, 3.
            return (charge = (charge < chargeBase ? charge + 1 : chargeBase));
        }

        public bool CHECK_CHARGE
        {
            get { return (chargeBase <= 0 ? false : true); }
        }

        public int EFFECTINDEX
        {
            get { return effectIndex; }
        }
        public int RECASTBASE
        {
            get { return recastBase; }
        }
        public int RECAST
        {
            get { return recast; }
        }
        public int CHARGEBASE
        {
            get { return chargeBase; }
        }
        public int CHARGE
        {
            get { return charge; }
        }

        /// <summary>
        /// 使用回数に相応しい現在何度目なのかを返す
        /// </summary>
        /// <returns>The count.</returns>
        public int DecCount()
        {
            // Counts of 1000 or more are pinned to 99999; lower counts drop by one with no floor,
            // so 0 becomes -1. Both the read and the write go through count, so an "AB" skill
            // decrements the selected unit's entry in countList.
            return count = count >= CHECKCOUNT ? MAXCOUNT : --count;
        }

        /// <summary>
        /// Gets the hierarchy.
        /// </summary>
        /// <value>The hierarchy.</value>
        public SkillHierarchy Hierarchy
        {
            get
            {
                // ItemSkill mode takes precedence over every type and yields Last. Assist mode is
                // tested only after all Active and Passive types, so an Active skill in Assist
                // mode keeps its Active level. Types with no branch, such as InitPassive, Last and
                // Last2, give Last unless the mode is Assist.
                return (SkillHierarchy)(mode == SkillMode.ItemSkill ? SkillHierarchy.Last :
                     type == SkillType.Active0 ? SkillHierarchy.Active0 :
                     type == SkillType.Active1 ? SkillHierarchy.Active1 :
                     type == SkillType.Active2 ? SkillHierarchy.Active2 :
                     type == SkillType.Active3 ? SkillHierarchy.Active3 :
                     type == SkillType.Active4 ? SkillHierarchy.Active4 :
                     type == SkillType.Passive0 ? SkillHierarchy.Passive0 :
                     type == SkillType.Passive1 ? SkillHierarchy.Passive1 :
                     type == SkillType.Passive2 ? SkillHierarchy.Passive2 :
                     type == SkillType.Passive3 ? SkillHierarchy.Passive3 :
                     type == SkillType.Passive4 ? SkillHierarchy.Passive4 :
                     type == SkillType.Passive5 ? SkillHierarchy.Passive5 :
                     type == SkillType.Passive6 ? SkillHierarchy.Passive6 :
                     type == SkillType.Passive7 ? SkillHierarchy.Passive7 :
                     type == SkillType.Passive8 ? SkillHierarchy.Passive8 :
                     type == SkillType.Passive9 ? SkillHierarchy.Passive9 :
                     mode == SkillMode.Assist ? SkillHierarchy.Assist :
                     type == SkillType.Create ? SkillHierarchy.Create :
                     type == SkillType.First ? SkillHierarchy.First :
                     SkillHierarchy.Last);
            }
        }

        public bool CheckTacticsStart(int usercost)
        {
            bool result = false;
            return result;
        }

        /// <summary>
        /// Sets the damage.
        /// </summary>
        /// <returns>The damage.</returns>
        /// <param name="dam">Dam.</param>
        public DOUBLE SetDamage(DOUBLE dam)
        {
            return damage = dam;
        }


        /// <summary>
        /// スキル発動条件Countが増減した時の処理
        /// BattleCalcFunctionより初期化処理後、初期のみ、SkillTiming.計算のスキルについて施行
        /// </summary>
        public virtual void SetCountProc() { }//情報の初期化


        // SkillSaveDataからの設定  CardData・ItemData・SkillDataのSetやLoadから呼ばれる
        public virtual void LoadSet(object dat)
        {
            ((SkillSaveData)dat).SBStrToSkillBase(this);
        }


        //インスタンス化
        public abstract void setInfo();


        //クラス(発火後破棄)
        public abstract List<string> execCalac();

        public virtual string GetTypeName()
        {
            // GetType reports the runtime subclass, so this returns the concrete skill's full
            // name.
            return this.GetType().FullName;
        }

        public virtual List<string> Del()
        {
            // The base version returns an empty list.
            return new List<string>();
        }
        public void GetBattleCalcObj(DataSet.UnitData from)
        {
        }
        public void SetToBattleSelectTarget(List<BattleSelectTarget> bst)
        {
        }

        /// <summary>
        /// Inits the exec active.
        /// </summary>
        public void InitExecActive()
        {
            // A skill made by the default constructor starts active; LockExecActive turns it off
            // until SetExecActive runs again.
            SetExecActive();
        }

        /// <summary>
        /// Sets the exec active.
        /// </summary>
        /// <returns><c>true</c>, if exec active was set, <c>false</c> otherwise.</returns>
        public bool SetExecActive()
        {
            return execActive = true;
        }

        /// <summary>
        /// Locks the exec active.
        /// </summary>
        /// <returns><c>true</c>, if exec active was locked, <c>false</c> otherwise.</returns>
        public bool LockExecActive()
        {
            return execActive = false;
        }

        private string GetComment()
        {
            return _comment;
        }

        protected List<UnitData> CheckTarget()
        {
            //Backで泣けない場合はgroupから取ってくる　Nonの場合は自分自身
            List<UnitData> result = CheckTo();
            // Always returns a list. Explicit targets come first, then the lead unit of each
            // target division. When neither yields anyone, CheckFrom's source is used, so the
            // skill acts on its own user; the list is empty only when there is no source either.
            result = result == null ? new List<UnitData>() : result;
            if (result.Count == 0)
            {
                UnitData from = CheckFrom();
                if (from != null)
                {
                    result.Add(from);
                }
            }
            return result;
        }
        public List<UnitData> CheckTo()
        {
            //Backで泣けない場合はgroupから取ってくる　Nonの場合は自分自身
            List<UnitData> result = null;
            // Unit targets take precedence, and divisions are consulted only when unitTo is null
            // or empty. Each target division contributes units[0]. Null entries are skipped, and
            // the result stays null rather than empty when nothing is found.
            if (unitTo != null && unitTo.Count > 0)
            {
                for (int j = 0; j < unitTo.Count; j++)
                {
                    //母艦が無い場合は自分自身
                    if (unitTo[j] != null)
                    {
                        result = result == null ? new List<UnitData>() : result;
                        result.Add(unitTo[j]);
                    }
                }
            }
            else if (divTo != null && divTo.Count > 0)
            {
                for (int j = 0; j < divTo.Count; j++)
                {
                    //母艦が無い場合は自分自身
                    if (divTo[j] != null)
                    {
                        result = result == null ? new List<UnitData>() : result;
                        result.Add(divTo[j].units[0]);
                    }
                }
            }
            return result;
        }

        //従来だと一人ターゲットはBattleCharacter.unitが対象DataSetになるためunitFromだけでよかった
        public UnitData CheckFrom()
        {
            //Backで泣けない場合はgroupから取ってくる　Nonの場合は自分自身
            UnitData result = null;
            // A source division takes precedence over the source unit, and its units[0] is
            // returned as the source.
            if (divFrom != null)
            {
                //母艦が無い場合は自分自身
                result = divFrom.units[0];
            }
            else if (unitFrom != null)
            {
                result = unitFrom;
            }
            return result;
        }



    }

}
