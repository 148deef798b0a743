/*
 * Defines the master record for one active skill: identity and owning character, combat numbers,
 * three CostGrowthBase curves for MP, recast and charge, unlock premises, and display, voice,
 * effect and sound asset names. Data moves through underscore fields marked DataMember, while the
 * matching public properties carry IgnoreDataMember, so serialization sees only the fields. The
 * parameterless constructor fills every field with a default: NONINDEX, DataSetDef.NULL, 0, or
 * lists sized by DataSetDef constants. Set copies all fields from another instance and builds new
 * CostGrowthBase objects and lists. ActiveSkillData reads these records by master index for costs,
 * power and points, and ActiveSkillDataControl reads id, character and premise.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization;

namespace DataSet
{
    /// <summary>
    /// アクティブスキルマスターデータベース
    /// </summary>
    [DataContract]
    public class ActiveSkillDataSet : DataSetBase
    {
        /// <summary>
        /// アクティブスキルデータindex
        /// </summary>
        [DataMember]
        protected int _index;

        /// <summary>
        /// アクティブスキルデータID
        /// </summary>
        [DataMember]
        protected string _id;

        /// <summary>
        /// アクティブスキルデータ名
        /// </summary>
        [DataMember]
        protected string _name;

        /// <summary>
        /// 対応キャラクタ
        /// </summary>
        [DataMember]
        protected string _character;

        /// <summary>
        /// スキル属性
        /// </summary>
        [DataMember]
        protected int _category;

        /// <summary>
        /// スキルタイプ
        /// </summary>
        [DataMember]
        protected int _type;

        /// <summary>
        /// 発動時に残す回数（発動時に減少、0で発動できなくなる）
        /// </summary>
        [DataMember]
        protected int _limit;

        /// <summary>
        /// スキルの区分
        /// </summary>
        [DataMember]
        protected int _classification;

        /// <summary>
        /// スキル詠唱成立するまでにかかる時間
        /// </summary>
        [DataMember]
        protected int _speed;

        /// <summary>
        /// スキルの威力
        /// </summary>
        [DataMember]
        protected int _power;

        /// <summary>
        /// 消費MP CostGrowthBase{ 初期値：growth, 成長値(×10が育成成長値)：growth } 
        /// </summary>
        [DataMember]
        protected CostGrowthBase _magic;

        /// <summary>
        /// 再詠唱時間 CostGrowthBase{ DataSetDef.MAXRECASTTIME 秒以内 · growth} 
        /// </summary>
        [DataMember]
        protected CostGrowthBase _recast;

        /// <summary>
        /// 溜時間 CostGrowthBase{ DataSetDef.MAXRECASTTIME 秒以内 · growth}
        /// </summary>
        [DataMember]
        protected CostGrowthBase _charge;

        /// <summary>
        /// スキルの攻撃対象
        /// </summary>
        [DataMember]
        protected int _target;

        /// <summary>
        /// スキルの攻撃範囲
        /// </summary>
        [DataMember]
        protected int _range;

        /// <summary>
        /// スキルの攻撃回数
        /// </summary>
        [DataMember]
        protected int _count;

        /// <summary>
        /// スキルを取った時に表示される属性
        /// </summary>
        [DataMember]
        protected int _display;

        /// <summary>
        /// スキルを取った時に表示される属性(複数選択の場合)
        /// </summary>
        [DataMember]
        protected List<int> _attribute;

        /// <summary>
        /// Stored without a description; it is serialized and exposed unchanged through view.
        /// </summary>
        [DataMember]
        protected int _view;

        /// <summary>
        /// ヘルプテキスト
        /// </summary>
        [DataMember]
        protected string _comment;

        /// <summary>
        /// スキル効果名
        /// </summary>
        [DataMember]
        protected List<SkillData> _effect;

        /// <summary>
        /// スキルのアイコン
        /// </summary>
        [DataMember]
        protected string _icon;

        /// <summary>
        /// スキル所持者のヘッダー名
        /// </summary>
        [DataMember]
        protected string _header;

        /// <summary>
        /// 使用可能時の表示カード
        /// </summary>
        [DataMember]
        protected string _card;

        /// <summary>
        /// アクティブスキルが有効になるタイプ・技能値
        /// </summary>
        [DataMember]
        protected int _open;

        /// <summary>
        /// アクティブスキルが有効になる値
        /// </summary>
        [DataMember]
        protected int _openValue;

        /// <summary>
        /// アクティブスキルポイント
        /// </summary>
        [DataMember]
        protected int _point;

        /// <summary>
        /// 解放に必要な前提条件
        /// </summary>
        [DataMember]
        protected List<Premise> _premise;

        /// <summary>
        /// 条件の拡張(システム側で実装）
        /// </summary>
        [DataMember]
        protected string _extendPremise;

        /// <summary>
        /// ボイス
        /// </summary>
        [DataMember]
        protected List<string> _voice;

        /// <summary>
        /// ターゲットに振動させるかどうか
        /// </summary>
        [DataMember]
        protected int _displayTarget;

        /// <summary>
        /// エフェクト発生位置
        /// </summary>
        [DataMember]
        protected float _delay;

        /// <summary>
        /// エフェクト名1
        /// </summary>
        [DataMember]
        protected List<string> _fx1;

        /// <summary>
        /// エフェクト
        /// </summary>
        [DataMember]
        protected List<string> _sound1;

        /// <summary>
        /// エフェクト名2
        /// </summary>
        [DataMember]
        protected List<string> _fx2;

        /// <summary>
        /// エフェクト
        /// </summary>
        [DataMember]
        protected List<string> _sound2;

        /// <summary>
        /// エフェクト名3
        /// </summary>
        [DataMember]
        protected string _fx3;

        /// <summary>
        /// エフェクト
        /// </summary>
        [DataMember]
        protected string _sound3;

        /// <summary>
        /// スキルすげぇ時のカットイン
        /// </summary>
        [DataMember]
        protected string _skillCutin;

        /// <summary>
        /// コンストラクタ(初期化用)
        /// </summary>
        public ActiveSkillDataSet()
        {
            // Stays NONINDEX until assigned; ActiveSkillData's creating constructor falls back to
            // this index when it gets no base index.
            _index = DataSetDef.NONINDEX;
            // ActiveSkillDataControl keys its dictionaries and its id lookups on this value, and a
            // repeated id makes the dictionaries keep only the later skill.
            _id = DataSetDef.NULL;
            // name appears next to id in the SubRecastChargeProc debug logs.
            _name = DataSetDef.NULL;
            // CheckOpen compares character, so premises count only skills of the same character.
            _character = DataSetDef.NULL;
            _category = 0;
            _type = 0;
            _limit = 0;
            _classification = 0;
            _speed = 0;
            // ActiveSkillData.power returns this value directly, with no level scaling.
            _power = 0;
            // Feeds ActiveSkillData.mp through CalcCostGrowth with magicFlg true, so the cost
            // rises by the growth percent for each level above 1.
            _magic = new CostGrowthBase();
            // Feeds RECASTBASE; with magicFlg false the cost falls with level but never below 1.
            _recast = new CostGrowthBase();
            // Feeds InitCharge and CHARGE, scaled the same way as recast.
            _charge = new CostGrowthBase();
            _target = 0;
            _range = 0;
            _count = 0;
            _display = 0;
            // Built by SetInitialize with the UNITDATASET_ATTRIBUTE count and 0 as the fill value.
            _attribute = DataSetDef.SetInitialize<int>(DataSetDef.UNITDATASET_ATTRIBUTE, 0);
            _view = 0;
            _comment = DataSetDef.NULL;
            // Sized by ACTIVESKILLDATASET_EFFECT; unlike the string lists, no fill value is
            // passed.
            _effect = DataSetDef.SetInitialize<SkillData>(DataSetDef.ACTIVESKILLDATASET_EFFECT);
            _icon = DataSetDef.NULL;
            _header = DataSetDef.NULL;
            _card = DataSetDef.NULL;
            // An int for the unlock-condition type, separate from the bool open flag that
            // ActiveSkillData keeps at runtime.
            _open = 0;
            _openValue = 0;
            // ActiveSkillData's creating constructor copies this into its points.
            _point = 0;
            // Sized by ACTIVESKILLDATASET_PREMISE, the count CheckOpen walks by index;
            // CreatActiveSkillData leaves out skills whose premise list has a non-empty id.
            _premise = DataSetDef.SetInitialize<Premise>(DataSetDef.ACTIVESKILLDATASET_PREMISE);
            _extendPremise = DataSetDef.NULL;
            // String lists are filled with DataSetDef.NULL rather than left without entries.
            _voice = DataSetDef.SetInitialize<string>(DataSetDef.ACTIVESKILLDATASET_VOICE, DataSetDef.NULL);
            _displayTarget = 0;
            // Starts at -1, while the other numeric fields start at 0.
            _delay = -1;
            // fx1 and fx2 use the ACTIVESKILLDATASET_FX count, and sound1 and sound2 the
            // ACTIVESKILLDATASET_SOUND count.
            _fx1 = DataSetDef.SetInitialize<string>(DataSetDef.ACTIVESKILLDATASET_FX, DataSetDef.NULL);
            _sound1 = DataSetDef.SetInitialize<string>(DataSetDef.ACTIVESKILLDATASET_SOUND, DataSetDef.NULL);
            _fx2 = DataSetDef.SetInitialize<string>(DataSetDef.ACTIVESKILLDATASET_FX, DataSetDef.NULL);
            _sound2 = DataSetDef.SetInitialize<string>(DataSetDef.ACTIVESKILLDATASET_SOUND, DataSetDef.NULL);
            // fx3, sound3 and skillCutin are single strings, not lists.
            _fx3 = DataSetDef.NULL;
            _sound3 = DataSetDef.NULL;
            _skillCutin = DataSetDef.NULL;
        }
        /// <summary>
        /// コンストラクタ(複製用)
        /// </summary>
        public ActiveSkillDataSet(ActiveSkillDataSet dat)
        {
            // Every field comes from Set; none of the defaults above are applied.
            Set(dat);
        }
        /// <summary>
        /// アクティブスキルのマスタIndex
        /// </summary>
        [IgnoreDataMember]
        public int index { get { return _index; } set { _index = value; } }

        /// <summary>
        /// アクティブスキルのidを取得
        /// </summary>
        [IgnoreDataMember]
        public string id { get { return _id; } set { _id = value; } }

        /// <summary>
        /// アクティブスキルの名前
        /// </summary>
        [IgnoreDataMember]
        public string name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// 対応キャラクター
        /// </summary>
        [IgnoreDataMember]
        public string character { get { return _character; } set { _character = value; } }

        /// <summary>
        /// スキル属性
        /// </summary>
        [IgnoreDataMember]
        public int category { get { return _category; } set { _category = value; } }

        /// <summary>
        /// スキルタイプ
        /// </summary>
        [IgnoreDataMember]
        public int type { get { return _type; } set { _type = value; } }

        /// <summary>
        /// 発動時に残す回数（発動時に減少、0で発動できなくなる）
        /// </summary>
        [IgnoreDataMember]
        public int limit { get { return _limit; } set { _limit = value; } }

        /// <summary>
        /// スキルの区分
        /// </summary>
        [IgnoreDataMember]
        public int classification { get { return _classification; } set { _classification = value; } }

        /// <summary>
        /// スキル詠唱成立するまでにかかる時間
        /// </summary>
        [IgnoreDataMember]
        public int speed { get { return _speed; } set { _speed = value; } }

        /// <summary>
        /// スキルの威力
        /// </summary>
        [IgnoreDataMember]
        public int power { get { return _power; } set { _power = value; } }

        /// <summary>
        /// 消費MP CostGrowthBase{ 初期値：growth, 成長値(×10が育成成長値)：growth } 
        /// </summary>
        [IgnoreDataMember]
        public CostGrowthBase magic { get { return _magic; } set { _magic = value; } }

        /// <summary>
        /// 再詠唱時間 CostGrowthBase{ DataSetDef.MAXRECASTTIME 秒以内 · growth} 
        /// </summary>
        [IgnoreDataMember]
        public CostGrowthBase recast { get { return _recast; } set { _recast = value; } }

        /// <summary>
        /// 溜時間 CostGrowthBase{ DataSetDef.MAXRECASTTIME 秒以内 · growth}
        /// </summary>
        [IgnoreDataMember]
        public CostGrowthBase charge { get { return _charge; } set { _charge = value; } }

        /// <summary>
        /// スキルの攻撃対象
        /// </summary>
        [IgnoreDataMember]
        public int target { get { return _target; } set { _target = value; } }

        /// <summary>
        /// スキルの攻撃範囲
        /// </summary>
        [IgnoreDataMember]
        public int range { get { return _range; } set { _range = value; } }

        /// <summary>
        /// スキルの攻撃回数
        /// </summary>
        [IgnoreDataMember]
        public int count { get { return _count; } set { _count = value; } }

        /// <summary>
        /// スキルを取った時に表示される属性
        /// </summary>
        [IgnoreDataMember]
        public int display { get { return _display; } set { _display = value; } }

        /// <summary>
        /// スキルを取った時に表示される属性(複数)
        /// </summary>
        [IgnoreDataMember]
        public List<int> attribute { get { return _attribute; } set { _attribute = value; } }

        /// <summary>
        /// Passes _view through unchanged.
        /// </summary>
        [IgnoreDataMember]
        public int view { get { return _view; } set { _view = value; } }

        /// <summary>
        /// ヘルプテキスト
        /// </summary>
        [IgnoreDataMember]
        public string comment { get { return _comment; } set { _comment = value; } }

        /// <summary>
        /// スキル効果
        /// </summary>
        [IgnoreDataMember]
        public List<SkillData> effect { get { return _effect; } set { _effect = value; } }

        /// <summary>
        /// スキルのアイコン
        /// </summary>
        [IgnoreDataMember]
        public string icon { get { return _icon; } set { _icon = value; } }

        /// <summary>
        /// スキル所持者のヘッダー名
        /// </summary>
        [IgnoreDataMember]
        public string header { get { return _header; } set { _header = value; } }

        /// <summary>
        /// スキルを使用する時の表示カード
        /// </summary>
        [IgnoreDataMember]
        public string card { get { return _card; } set { _card = value; } }

        /// <summary>
        /// 解放条件に使用する(1:技能値、2:タイプ)
        /// </summary>
        [IgnoreDataMember]
        public int open { get { return _open; } set { _open = value; } }

        /// <summary>
        /// 解放条件の値(2つめ以降)
        /// </summary>
        [IgnoreDataMember]
        public int openValue { get { return _openValue; } set { _openValue = value; } }

        /// <summary>
        /// アクティブスキルポイント
        /// </summary>
        [IgnoreDataMember]
        public int point { get { return _point; } set { _point = value; } }

        /// <summary>
        /// 前提条件の習得トリガー
        /// </summary>
        [IgnoreDataMember]
        public List<Premise> premise { get { return _premise; } set { _premise = value; } }

        /// <summary>
        /// 条件の拡張(システム側で実装）
        /// </summary>
        [IgnoreDataMember]
        public string extendPremise { get { return _extendPremise; } set { _extendPremise = value; } }

        /// <summary>
        /// ボイス
        /// </summary>
        [IgnoreDataMember]
        public List<string> voice { get { return _voice; } set { _voice = value; } }

        /// <summary>
        /// ターゲットを揺らすか
        /// </summary>
        [IgnoreDataMember]
        public int displayTarget { get { return _displayTarget; } set { _displayTarget = value; } }

        /// <summary>
        /// エフェクトの発生位置（スキルによってタイミングが違ったら個別対応）
        /// </summary>
        [IgnoreDataMember]
        public float delay { get { return _delay; } set { _delay = value; } }

        /// <summary>
        /// スキルのエフェクト名1
        /// </summary>
        [IgnoreDataMember]
        public List<string> fx1 { get { return _fx1; } set { _fx1 = value; } }

        /// <summary>
        /// スキルの音名1
        /// </summary>
        [IgnoreDataMember]
        public List<string> sound1 { get { return _sound1; } set { _sound1 = value; } }

        /// <summary>
        /// スキルのエフェクト名2
        /// </summary>
        [IgnoreDataMember]
        public List<string> fx2 { get { return _fx2; } set { _fx2 = value; } }

        /// <summary>
        /// スキルの音名2
        /// </summary>
        [IgnoreDataMember]
        public List<string> sound2 { get { return _sound2; } set { _sound2 = value; } }

        /// <summary>
        /// スキルのエフェクト名3
        /// </summary>
        [IgnoreDataMember]
        public string fx3 { get { return _fx3; } set { _fx3 = value; } }

        /// <summary>
        /// スキルの音名3
        /// </summary>
        [IgnoreDataMember]
        public string sound3 { get { return _sound3; } set { _sound3 = value; } }

        /// <summary>
        /// スキルすげえよカットイン
        /// </summary>
        [IgnoreDataMember]
        public string skillCutin { get { return _skillCutin; } set { _skillCutin = value; } }

        /// <summary>
        /// メンバーをセットする
        /// </summary>
        public void Set(ActiveSkillDataSet dat)
        {
            // Copies every serialized field in declaration order; ints, the float and strings are
            // assigned directly.
            _index = dat.index;
            _id = dat.id;
            _name = dat.name;
            _character = dat.character;
            _category = dat.category;
            _type = dat.type;
            _limit = dat.limit;
            _classification = dat.classification;
            _speed = dat.speed;
            _power = dat.power;
            // Each curve is built with new CostGrowthBase from the source, so the copy holds its
            // own curve objects, not the source's references.
            _magic = new CostGrowthBase(dat.magic);
            _recast = new CostGrowthBase(dat.recast);
            _charge = new CostGrowthBase(dat.charge);
            _target = dat.target;
            _range = dat.range;
            _count = dat.count;
            _display = dat.display;
            // Lists of ints and strings go through ListCopy, while lists of SkillData and Premise
            // go through ListClassCopy.
            _attribute = DataSetDef.ListCopy<int>(dat.attribute);
            _view = dat.view;
            _comment = dat.comment;
            _effect = DataSetDef.ListClassCopy<DataSet.SkillData>(dat.effect);
            _icon = dat.icon;
            _header = dat.header;
            _card = dat.card;
            _open = dat.open;
            _openValue = dat.openValue;
            _point = dat.point;
            // Premise entries are copied like effect, through ListClassCopy.
            _premise = DataSetDef.ListClassCopy<DataSet.Premise>(dat.premise);
            _extendPremise = dat.extendPremise;
            _voice = DataSetDef.ListCopy<string>(dat.voice);
            _displayTarget = dat.displayTarget;
            // Copied as it stands, including the -1 default.
            _delay = dat.delay;
            _fx1 = DataSetDef.ListCopy<string>(dat.fx1);
            _sound1 = DataSetDef.ListCopy<string>(dat.sound1);
            _fx2 = DataSetDef.ListCopy<string>(dat.fx2);
            _sound2 = DataSetDef.ListCopy<string>(dat.sound2);
            _fx3 = dat.fx3;
            _sound3 = dat.sound3;
            // No member of dat is null-checked, so dat itself must be non-null.
            _skillCutin = dat.skillCutin;
        }
    }
}
