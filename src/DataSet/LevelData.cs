/*
 * Stores a character's rank, current experience, a growth value that caps experience, and a
 * coefficient. The level is never stored; the level property derives it from experience through
 * FunctionDataSet.Instance.calcStatusF.GetLevel, while GetExp turns a level into the experience it
 * requires via funcDS.calcStatusF. The progress helpers combine both and express progress in
 * RATE1000 units per level. Most Set overloads end in Set(int, int, int); the overload taking a
 * coefficient assigns its fields directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

namespace DataSet
{
    [DataContract]
    public class LevelData : DataSetBase
    {
        #region [フィールド]

        /// <summary>
        /// 階級。Uに代表されるキャラクタのランク
        /// </summary>
        [DataMember]
        protected int _rank;

        /// <summary>
        /// 現在の経験値
        /// </summary>
        [DataMember]
        protected int _exp;

        /// <summary>
        /// 現在の成長値
        /// </summary>
        [DataMember]
        protected int _growth;

        /// <summary>
        /// レベル計算に使用する係数
        /// </summary>
        [DataMember]
        protected int _coefficient;
        #endregion

        #region [コンストラクタ　デストラクタ]

        public LevelData()
        {
            // growth is left at 0, so the exp getter reads 0 until a growth value is set.
            _rank = DataSetDef.MIN_LEVELDATA_RANK;
            _exp = 0;
        }

        public LevelData(LevelData dat)
        {
            Set(dat);
        }

        public LevelData(params int[] args)
        {
            // Arguments are used as rank, exp and growth, in that order.
            Set(new List<int>(args));
        }

        public LevelData(List<int> dat)
        {
            Set(dat);
        }

        public LevelData(int r, int e, string g)
        {
            Set(r, e, g);
        }

        public LevelData(int r, int e, string g, int c)
        {
            Set(r, e, g, c);
        }

        /// <summary>
        /// 経験値を参照してレベルを返す
        /// </summary>
        public int GetLevel(int ex)
        {
            int level = 1;
            // The level is one more than the integer part of ds.Sqrt and is then clamped to
            // MIN_LEVELDATA_LEVEL..MAX_LEVELDATA_LEVEL. For example, if ex / LEVELUP_COEFFICIENT
            // is 9, ds.Sqrt would give 3 and the level would be 4. The level property does not
            // call this method.
            DOUBLE ds = (DOUBLE)(float)(ex / ExtraConstants.LEVELUP_COEFFICIENT);
            level = (int)ds.Sqrt + 1;
            level = Math.Min(DataSetDef.MAX_LEVELDATA_LEVEL, Math.Max(DataSetDef.MIN_LEVELDATA_LEVEL, level));
            return level;
        }


        #endregion

        #region [メソッド]

        #region 経験値レベル

        public int GetExp(int lv)
        {
            return funcDS.calcStatusF.GetExp(lv);
        }

        public int SetExp(int lv)
        {
            return this._exp = GetExp(lv);
        }

        /// <summary>
        /// 成長レーティングを含む経験値計算を使って現在の成長値と経験値をセット
        /// </summary>
        public int SetGrowthExp(int lv)
        {
            // Sets experience equal to the growth cap, so exp reads as exactly the cap.
            this._growth = GetExp(lv);
            return this._exp = this._growth;
        }

        public int NowExpPer()
        {
            return NowExpPer(this.exp, this.level, this.level + 1);
        }

        private int NowExpPer(int checkExp, int nowLevel, int NextLevel)
        {
            int nowLevelExp = GetExp(nowLevel);
            int nextLevelExp = GetExp(NextLevel);
            int rate = nextLevelExp - nowLevelExp;
            int nowRate = checkExp - nowLevelExp;

            // Progress from the current level toward the next, in RATE1000 units; a non-positive
            // gap returns 0 rather than dividing by zero. For example, with GetExp values of 100
            // and 300 and checkExp 150, the result is 50 * RATE1000 / 200, a quarter of RATE1000.
            return rate <= 0 ? 0 : (nowRate * DataSetDef.RATE1000 / rate);
        }

        public int CalcExpPer(int addExp)
        {
            int per = 0;
            int nextCaluExp;
            int calcLevel = 1;
            // Each whole level crossed by exp + addExp adds RATE1000, and the remainder toward the
            // following level is added at the end. For example, a gain that passes the next level
            // but not the one after it gives RATE1000 plus that partial fraction.
            while(this.exp + addExp >= (nextCaluExp = GetExp(this.level + calcLevel)))
            {
                per += DataSetDef.RATE1000;
                calcLevel++;
            }
            per += NowExpPer(this.exp + addExp, this.level + calcLevel - 1, this.level + calcLevel);
            return per;
        }

        #endregion

        #endregion

        #region [フィールド別名]

        [IgnoreDataMember]
        public int rank
        {
            get
            {
                // Clamps into MIN_LEVELDATA_RANK..MAX_LEVELDATA_RANK and writes the result back.
                return _rank = Math.Min(DataSetDef.MAX_LEVELDATA_RANK, Math.Max(DataSetDef.MIN_LEVELDATA_RANK, _rank));
            }
            set
            {
                _rank = value;
            }
        }

        [IgnoreDataMember]
        public int level
        {
            get
            {
                return FunctionDataSet.Instance.calcStatusF.GetLevel(exp);
            }
        }

        [IgnoreDataMember]
        public int exp
        {
            get
            {
                // Clamps the stored experience between 0 and growth and writes it back. For
                // example, with growth 500 a stored 700 reads as 500.
                return _exp = Math.Min(growth, Math.Max(0, _exp));
            }
            set
            {
                _exp = Math.Min(value, Math.Max(0, value));
            }
        }

        [IgnoreDataMember]
        public int growth
        {
            get
            {
                return _growth;
            }
            set
            {
                _growth = value;
            }
        }

        [IgnoreDataMember]
        public int coefficient
        {
            get
            {
                return _coefficient;
            }
            set
            {
                _coefficient = value;
            }
        }

        [IgnoreDataMember]
        public int MaxLevel
        {
            get
            {
                // The level reached at the experience cap set by growth.
                return FunctionDataSet.Instance.calcStatusF.GetLevel(growth);
            }
        }

        #endregion

        #region [メソッド]

        public void Set(int r, int e, string g)
        {
            // SetGrowth(g) assigns growth, and then Set(int, int, int) assigns the same value
            // again.
            Set(r, e, this.SetGrowth(g));
        }

        public void Set(LevelData dat)
        {
            // Reading through the getters clamps the source's rank and exp first; coefficient is
            // not copied.
            int growth = dat.growth;
            int exp = dat.exp;
            this.Set(dat.rank, exp, growth);
        }

        public void Set(List<int> dat)
        {
            List<int> tmp = DataSetDef.SetList<int>(dat, 3, 0);
            this.Set(tmp[0], tmp[1], tmp[2]);
        }

        public void Set(int r, int e, int g)
        {
            // Values are stored unclamped; the rank and exp getters clamp them on read.
            this._rank = r;
            this._growth = g;
            this._exp = e;
        }
        public void Set(int r, int e, string g, int c)
        {
            // A non-positive coefficient is replaced by LEVELUP_COEFFICIENT.
            this._coefficient = c <= 0 ? ExtraConstants.LEVELUP_COEFFICIENT : c;
            this._rank = r;
            this._growth = SetGrowth(g);
            this._exp = e;
        }

        /// <summary>
        /// ユニットデータの成長率をもとに成長値をセット
        /// </summary>
        public int SetGrowth()
        {
            return this.SetGrowth(this.GetRankIndex());
        }

        public int SetGrowth(int rankIndex)
        {
            // A rank index outside the growth-level list gives a growth of 0, which caps exp at 0.
            int maxLv = (rankIndex <= -1 || rankIndex >= DataSetDef.LIST_UNITDATASET_GROWTHLEVEL.Count) ?
                0 : GetExp(DataSetDef.LIST_UNITDATASET_GROWTHLEVEL[rankIndex]);
            this.growth = maxLv;
            return maxLv;
        }

        public int SetGrowth(string levelMax)
        {
            int dat = 0;
            // A non-numeric or non-positive string falls back to UNITDATA_MAXLEVEL. For example,
            // "abc" and "0" both give GetExp(UNITDATA_MAXLEVEL), while "30" gives GetExp(30).
            int maxLv = (!int.TryParse(levelMax, out dat)) ? GetExp(ExtraConstants.UNITDATA_MAXLEVEL) : GetExp(dat <= 0 ? ExtraConstants.UNITDATA_MAXLEVEL : dat);
            this.growth = maxLv;
            return maxLv;
        }

        public int GetRankIndex()
        {
            // Scans thresholds from the highest down and returns the first index whose threshold
            // is at most the rank. For example, with thresholds {0, 10, 20} a rank of 15 gives 1.
            // The loop stops at 0, so index 0 is returned even when the rank is below every
            // threshold.
            int get = DataSetDef.LIST_UNITDATASET_RANK.Count - 1;
            for (; get > 0; get--)
            {
                if (this.rank >= DataSetDef.LIST_UNITDATASET_RANK[get])
                    break;
            }
            return get;
        }

        #endregion

    }
    /// <summary>
    /// Typed singleton list of MissionDataSet entries.
    /// </summary>
    public class LDMissionDataSet : LDDataSetBase<LDMissionDataSet, MissionDataSet>
    {

    }
}
