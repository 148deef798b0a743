/*
 * Holds one unit's runtime state for a single active skill, and derives its costs and timers from
 * the master record that datas looks up by _baseIndex in LDActiveSkillDataSet.Instance.
 * CalcCostGrowth produces the level-scaled values from the master's magic, recast and charge
 * curves. MP grows with level, while recast and charge shrink toward a floor of 1. In use,
 * SetCharge and SetRecast load the countdowns, AddRecast, SubRecast, AddCharge and SubCharge move
 * them, and CHECK_USE reports the skill usable only when both countdowns are 0. RECAST adjusts the
 * level-scaled base by the haste and slow entries of recastAddRate, read as per-mille: base 200
 * with haste 100 and slow 0 gives 200 - 20 = 180.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Runtime.Serialization;

namespace DataSet
{
    /// <summary>
    /// アクティブスキルデータベース
    /// </summary>
    public class ActiveSkillData : DataSetBase
    {
        /// <summary>
        /// アクティブスキルID
        /// </summary>
        [DataMember]
        protected int _baseIndex;

        /// <summary>
        /// ユニットコントロールID
        /// </summary>
        [DataMember]
        protected int _index;

        /// <summary>
        /// アクティブスキルレベル
        /// </summary>
        [DataMember]
        protected int _level;

        /// <summary>
        /// アクティブスキル使用MP
        /// </summary>
        [DataMember]
        protected int _mp;

        /// <summary>
        /// アクティブスキル使用MP率
        /// </summary>
        [DataMember]
        protected int _mpRate;

        /// <summary>
        /// アクティブスキル使用再詠唱
        /// </summary>
        [DataMember]
        protected int _recast;

        /// <summary>
        /// アクティブスキル使用再詠唱加算値
        /// </summary>
        [DataMember]
        protected List<int> _recastAddRate;

        /// <summary>
        /// アクティブスキル使用時溜時間(使用可状態までの時間)
        /// </summary>
        [DataMember]
        protected int _charge;

        /// <summary>
        /// アクティブスキルポイント
        /// </summary>
        [DataMember]
        protected int _points;

        /// <summary>
        /// アクティブスキル開放フラグ
        /// </summary>
        [DataMember]
        protected bool _open;

        /// <summary>
        /// コンストラクタ(初期化用)
        /// </summary>
        public ActiveSkillData()
        {
            // Both ids start at DataSetDef.NONINDEX, so datas returns null until a master index is
            // assigned; mp, power and InitCharge need datas to resolve to a master entry.
            _baseIndex = DataSetDef.NONINDEX;
            _index = DataSetDef.NONINDEX;
            _level = 1;
            _mp = 0;
            // The mp getter multiplies the level-scaled MP by this rate, so 1 leaves the cost
            // unchanged.
            _mpRate = 1;
            // Zeroes the recast countdown and rebuilds the haste/slow rate list; unlike
            // InitCharge, this needs no master lookup, so it can run before _baseIndex is usable.
            InitRecast();
            // Charge stays 0 here, so with recast also 0 a default-built record counts as usable
            // by CHECK_USE until SetCharge or InitCharge runs.
            _charge = 0;
            _points = 0;
            _open = false;
        }
        /// <summary>
        /// コンストラクタ(複製用)
        /// </summary>
        public ActiveSkillData(ActiveSkillData dat)
        {
            // Set reads the source through its properties, so the copied baseIndex and index come
            // out clamped to NONINDEX..MAXINDEX, and the rate list is resized and clamped before
            // it is copied.
            Set(dat);
        }
        /// <summary>
        /// コンストラクタ(作成用)
        /// </summary>
        public ActiveSkillData(ActiveSkillDataSet dat, int baseIdx, int idx = -1, int lv = 1)
        {
            // A baseIdx at or below NONINDEX falls back to the master record's own index, so
            // callers may pass NONINDEX when the master already knows its position.
            _baseIndex = (baseIdx <= DataSetDef.NONINDEX) ? dat.index : baseIdx;
            // ActiveSkillDataControl passes a running counter here that equals the skill's
            // position in its list.
            _index = idx;
            _level = lv;
            _mpRate = 1;
            InitRecast();
            // Must follow the _baseIndex and _level assignments, because InitCharge reads datas
            // and level; a new skill therefore starts with its full level-scaled charge time still
            // to wait out.
            InitCharge();
            // Points are copied once from the master as an int; later edits to the master record
            // do not reach this value.
            _points = dat.point;
            _open = false;
        }

        /// <summary>
        /// アクティブスキルマスター
        /// </summary>
        [IgnoreDataMember]
        public ActiveSkillDataSet datas { get { return (_baseIndex > DataSetDef.NONINDEX && LDUnitDataSet.Instance != null && _baseIndex < LDActiveSkillDataSet.Instance.Count) ? LDActiveSkillDataSet.Instance[_baseIndex] : null; } }

        /// <summary>
        /// アクティブスキルID
        /// </summary>
        [IgnoreDataMember]
        public int baseIndex { get { return _baseIndex = Math.Min(DataSetDef.MAXINDEX, Math.Max(DataSetDef.NONINDEX, _baseIndex)); } set { _baseIndex = value; } }

        /// <summary>
        /// ユニットコントロールID
        /// </summary>
        [IgnoreDataMember]
        public int index { get { return _index = Math.Min(DataSetDef.MAXINDEX, Math.Max(DataSetDef.NONINDEX, _index)); } set { _index = value; } }

        /// <summary>
        /// アクティブスキルレベル
        /// </summary>
        [IgnoreDataMember]
        public int level { get { return _level; } set { _level = value; } }

        /// <summary>
        /// アクティブスキル使用MP
        /// </summary>
        [IgnoreDataMember]
        public int mp { get { return _mp = CalcCostGrowth(level, datas.magic, true) * mpRate; } set { _mp = value; } }

        /// <summary>
        /// アクティブスキル使用MP率
        /// </summary>
        [IgnoreDataMember]
        public int mpRate { get { return _mpRate; } set { _mpRate = value; } }

        /// <summary>
        /// アクティブスキル使用再詠唱
        /// </summary>
        [IgnoreDataMember]
        public int recast { get { return _recast; } set { _recast = value; } }

        /// <summary>
        /// アクティブスキル使用再詠唱加算値
        /// </summary>
        [IgnoreDataMember]
        public List<int> recastAddRate { get { _recastAddRate = DataSetDef.SetList<int>(_recastAddRate, DataSetDef.ACTIVESKILLDATA_RECASTADDRATE); _recastAddRate[0] = Math.Min(DataSetDef.MAX_ACTIVESKILLDATA_RECASTADDRATE_HASTE, Math.Max(DataSetDef.MIN_ACTIVESKILLDATA_RECASTADDRATE_HASTE, _recastAddRate[0])); _recastAddRate[1] = Math.Min(DataSetDef.MAX_ACTIVESKILLDATA_RECASTADDRATE_SLOW, Math.Max(DataSetDef.MIN_ACTIVESKILLDATA_RECASTADDRATE_SLOW, _recastAddRate[1])); return _recastAddRate; } set { _recastAddRate = value; } }

        /// <summary>
        /// アクティブスキル使用時溜時間(使用可状態までの時間)
        /// </summary>
        [IgnoreDataMember]
        public int charge { get { return _charge; } set { _charge = value; } }

        /// <summary>
        /// アクティブスキルパワーレート
        /// </summary>
        [IgnoreDataMember]
        public int power { get { return datas.power; } }

        /// <summary>
        /// アクティブスキルポイント
        /// </summary>
        [IgnoreDataMember]
        public int points { get { return _points; } set { _points = value; } }

        /// <summary>
        /// アクティブスキル開放フラグ
        /// </summary>
        [IgnoreDataMember]
        public bool open { get { return _open; } set { _open = value; } }

        /// <summary>
        /// メンバーをセットする
        /// </summary>
        public void Set(ActiveSkillData dat)
        {
            _baseIndex = dat.baseIndex;
            _index = dat.index;
            _level = dat.level;
            // The rate is not taken from the source: the copy starts at 1. mp itself is not
            // copied, because its getter recomputes it from level, master and rate.
            _mpRate = 1;
            _recast = dat.recast;
            // Taken through the clamping recastAddRate getter and passed to DataSetDef.ListCopy.
            _recastAddRate = DataSetDef.ListCopy<int>(dat.recastAddRate);
            _charge = dat.charge;
            _points = dat.points;
            _open = dat.open;
        }

        /// <summary>
        /// 再詠唱の初期化
        /// </summary>
        public void InitRecast()
        {
            // Recast 0 together with charge 0 is the state CHECK_USE treats as usable.
            _recast = 0;
            // Every rate entry is reset to the haste minimum constant through ClearRecastAddRate.
            ClearRecastAddRate();
        }
        /// <summary>
        /// 発動溜まで時間の初期化
        /// </summary>
        public void InitCharge()
        {
            // Full charge time for the current level, taken from the master's charge curve; datas
            // must be non-null here.
            _charge = CalcCostGrowth(level, datas.charge);
        }

        /// <summary>
        /// CalcCostGrowth(ベース値、レベル)
        /// </summary>
        public int CalcCostGrowth(int lv, CostGrowthBase dat, bool magicFlg = false)
        {
            int rtn = 0;
            // Zero growth, or level 1 or below, returns the base cost unchanged, so the level has
            // no effect on such curves.
            if (dat.growth == 0 || lv <= 1)
            {
                rtn = dat.cost;
            }
            else
            {
                // Growth is a percentage of the base cost per level above 1, using integer
                // division: cost 100, growth 5, level 3 gives 100*5*2/100 = 10.
                int growvalue = (dat.cost * dat.growth * (lv - 1)) / 100;
                // Time costs (magicFlg false) drop by that amount but never below 1: 100 becomes
                // 90, while cost 10, growth 50, level 5 gives 10 - 20 and is raised to 1. MP
                // (magicFlg true) grows instead, so 100 becomes 110.
                rtn = (!magicFlg) ? ((dat.cost - growvalue) <= 1) ? 1 : (dat.cost - growvalue) : (dat.cost + growvalue);
            }
            return rtn;
        }

        /// <summary>
        /// アクティブスキルのRECASTベース値
        /// </summary>
        public int RECASTBASE { get { return CalcCostGrowth(level, datas.recast); } }

        /// <summary>
        /// アクティブスキルのRECAST
        /// 攻撃速度(Haste,Slow)バフにより、アクティブスキルの使用再詠唱が変化します。
        /// Hasteの場合はそのスキルの再詠唱時間が短くなり、Slowの場合はそのスキルの再詠唱時間が長くなります。
        /// </summary>
        public int RECAST { get { int recast = RECASTBASE; List<int> haste_slow = DataSetDef.SetInitialize<int>(DataSetDef.ACTIVESKILLDATA_RECASTADDRATE); haste_slow[0] = (int)Math.Round((double)RECASTBASE * recastAddRate[0] / 1000.0, MidpointRounding.AwayFromZero); haste_slow[1] = (int)Math.Round((double)RECASTBASE * recastAddRate[1] / 1000.0, MidpointRounding.AwayFromZero); recast += (haste_slow[1] - haste_slow[0]); return recast; } }

        /// <summary>
        /// アクティブスキルのCHARGE(溜時間)
        /// </summary>
        public int CHARGE { get { return CalcCostGrowth(level, datas.charge); } }

        /// <summary>
        /// アクティブスキルの再詠唱セット
        /// </summary>
        public int SetRecast() { return _recast = (_recast <= 0 || _recast == RECAST) ? RECAST : _recast; }

        /// <summary>
        /// アクティブスキルの溜時間セット
        /// </summary>
        public int SetCharge() { return _charge = (_charge <= 0 || _charge == CHARGE) ? CHARGE : _charge; }

        /// <summary>
        /// スキルが有効かどうか
        /// </summary>
        public bool CHECK_USE { get { return ((recast == 0 && charge == 0) ? true : false); } }

        /// <summary>
        /// アクティブスキルの再詠唱加算
        /// </summary>
        public int AddRecast(int val) { return recast += val; }

        /// <summary>
        /// アクティブスキルの再詠唱減少（制限の数値以下にはしない）
        /// </summary>
        public int SubRecast(int sub, int limit = 0) { int rtn = (recast <= sub + limit) ? limit : recast - sub; recast = rtn; return rtn; }

        /// <summary>
        /// アクティブスキルの再詠唱加減算率加算
        /// </summary>
        public void AddRecastRate(int idx, int addrate) { if (idx > DataSetDef.NONINDEX && idx < _recastAddRate.Count) { _recastAddRate[idx] += addrate; } }

        /// <summary>
        /// アクティブスキルの再詠唱加減算率直接セット
        /// </summary>
        public void SetRecastRate(List<int> setRate) { if (setRate.Count == DataSetDef.ACTIVESKILLDATA_RECASTADDRATE) { for (int i = 0; i < DataSetDef.ACTIVESKILLDATA_RECASTADDRATE; ++i) { SetRecastRate(i, setRate[i]); } } }
        /// <summary>
        /// アクティブスキルの再詠唱加減算率1個指定セット
        /// </summary>
        public void SetRecastRate(int idx, int setRate) { _recastAddRate[idx] = setRate; }

        /// <summary>
        /// アクティブスキルの加減算リストクリア
        /// </summary>
        public void ClearRecastAddRate() { _recastAddRate = DataSetDef.SetInitialize<int>(DataSetDef.ACTIVESKILLDATA_RECASTADDRATE, DataSetDef.MIN_ACTIVESKILLDATA_RECASTADDRATE_HASTE); }

        /// <summary>
        /// 再詠唱加算・減算
        /// </summary>
        public int AddSubRecast(int val, int limit = 0) { return (val <= 0) ? ((val < 0) ? AddRecast(-val) : val) : SubRecast(val, limit); }

        /// <summary>
        /// 溜時間加算
        /// </summary>
        public int AddCharge(int val) { return charge += val; }

        /// <summary>
        /// 溜時間減算（制限の数値以下にはしない）
        /// </summary>
        public int SubCharge(int sub, int limit = 0) { int rtn = (charge <= sub + limit) ? limit : charge - sub; charge = rtn; return rtn; }
    }
}
