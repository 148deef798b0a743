/*
 * Keeps ranking counters: attack and kill belong to neither group, repair, dead and resuscitation
 * form an RPG group, and strike, death, battles and winner form an SLG group. Setters store any
 * value. Every getter clamps its field into a DataSetDef MIN/MAX range and writes the clamped
 * value back before returning it. The Init methods reset a group to its minimums, and the Set
 * methods copy a group by reading another record's getters, so copied values arrive already
 * clamped.
 */
using UnityEngine;
using DataSet;
using System.Runtime.Serialization;

using System;

namespace DataSet
{
    /// <summary>
    /// ランキングデータ
    /// </summary>
    [DataContractAttribute]
    public class RankingData : DataSetBase
    {
        /// <summary>
        /// The serialized fields hold whatever raw value was last set, because clamping happens
        /// only when a getter is read.
        /// </summary>
        [DataMemberAttribute] private int _attack;		        // 攻撃回数
        [DataMemberAttribute] private int _kill;                // 討伐数

        [DataMemberAttribute] private int _repair;              // 修復力
        [DataMemberAttribute] private int _dead;                // 戦闘不能回数
        [DataMemberAttribute] private int _resuscitation;       // 復活回数

        [DataMemberAttribute] private int _strike;              // 討伐数
        [DataMemberAttribute] private int _death;               // 被討伐数
        [DataMemberAttribute] private int _battles;             // 出現数
        [DataMemberAttribute] private int _winner;              // 採用率

        /// <summary>
        /// データの初期化
        /// </summary>
        public RankingData()
        {
            // attack and kill are reset here directly because neither InitRPG nor InitSLG covers
            // them.
            this._attack = DataSetDef.MIN_RANKINGDATA_ATTACK;
            this._kill = DataSetDef.MIN_RANKINGDATA_KILL;
            this.InitRPG();
            this.InitSLG();
        }

        /// <summary>
        /// データのコピーによる初期化
        /// </summary>
        /// <param name="dat"></param>
        public RankingData(RankingData dat)
        {
            // Set covers all nine counters, so nothing from the default constructor is needed.
            this.Set(dat);
        }

        /// <summary>
        /// 攻撃回数
        /// </summary>
        [IgnoreDataMember]
        public int attack
        {
            set
            {
                // There is no bounds check on store, so an out-of-range value stays in the field
                // until the getter is read.
                this._attack = value;
            }
            get
            {
                // Clamps with Math.Max then Math.Min and stores the result, so reading has a side
                // effect. With bounds of, say, 0 and 100, a stored 150 reads as 100 and -3 reads
                // as 0, and the field keeps that value afterwards.
                return this._attack = Math.Min(DataSetDef.MAX_RANKINGDATA_ATTACK, Math.Max(DataSetDef.MIN_RANKINGDATA_ATTACK, this._attack));
            }
        }

        /// <summary>
        /// 討伐数
        /// </summary>
        [IgnoreDataMember]
        public int kill
        {
            set
            {
                this._kill = value;
            }
            get
            {
                return (this._kill = Math.Min(DataSetDef.MAX_RANKINGDATA_KILL, Math.Max(DataSetDef.MIN_RANKINGDATA_KILL, this._kill)));
            }
        }

        /// <summary>
        /// データのセット
        /// </summary>
        /// <param name="dat"></param>
        public void Set(RankingData dat)
        {
            // Reads through dat's getters, so out-of-range values in dat are clamped both in this
            // copy and, as a side effect of those getters, in dat itself.
            this._attack = dat.attack;
            this._kill = dat.kill;
            this.SetRPG(dat);
            this.SetSLG(dat);
        }

        /// <summary>
        /// 修復力
        /// </summary>
        [IgnoreDataMember]
        public int repair
        {
            set
            {
                this._repair = value;
            }
            get
            {
                // Uses the same clamp-and-store pattern as attack, with the REPAIR bounds.
                return (this._repair = Math.Min(DataSetDef.MAX_RANKINGDATA_REPAIR, Math.Max(DataSetDef.MIN_RANKINGDATA_REPAIR, this._repair)));
            }
        }

        /// <summary>
        /// 戦闘不能回数
        /// </summary>
        [IgnoreDataMember]
        public int dead
        {
            set
            {
                this._dead = value;
            }
            get
            {
                return (this._dead = Math.Min(DataSetDef.MAX_RANKINGDATA_DEAD, Math.Max(DataSetDef.MIN_RANKINGDATA_DEAD, this._dead)));
            }
        }

        /// <summary>
        /// 復活回数
        /// </summary>
        [IgnoreDataMember]
        public int resuscitation
        {
            set
            {
                this._resuscitation = value;
            }
            get
            {
                return (this._resuscitation = Math.Min(DataSetDef.MAX_RANKINGDATA_RESUSCITATION, Math.Max(DataSetDef.MIN_RANKINGDATA_RESUSCITATION, this._resuscitation)));
            }
        }

        /// <summary>
        /// データの初期化
        /// </summary>
        public void InitRPG()
        {
            // Resets only the three RPG counters to their minimums and leaves attack, kill and the
            // SLG group untouched.
            this._repair = DataSetDef.MIN_RANKINGDATA_REPAIR;
            this._dead = DataSetDef.MIN_RANKINGDATA_DEAD;
            this._resuscitation = DataSetDef.MIN_RANKINGDATA_RESUSCITATION;
        }

        /// <summary>
        /// データの初期化
        /// </summary>
        public void InitRPG(RankingData dat)
        {
            // Behaves exactly like SetRPG, copying the three RPG counters from dat through its
            // clamping getters.
            this.SetRPG(dat);
        }

        /// <summary>
        /// データのセット
        /// </summary>
        /// <param name="dat"></param>
        public void SetRPG(RankingData dat)
        {
            this._repair = dat.repair;
            this._dead = dat.dead;
            this._resuscitation = dat.resuscitation;
        }

        /// <summary>
        /// 討伐数
        /// </summary>
        [IgnoreDataMember]
        public int strike
        {
            set
            {
                this._strike = value;
            }
            get
            {
                // Uses the same clamp-and-store pattern as attack, with the STRIKE bounds.
                return (this._strike = Math.Min(DataSetDef.MAX_RANKINGDATA_STRIKE, Math.Max(DataSetDef.MIN_RANKINGDATA_STRIKE, this._strike)));
            }
        }

        /// <summary>
        /// 被討伐数
        /// </summary>
        [IgnoreDataMember]
        public int death
        {
            set
            {
                this._death = value;
            }
            get
            {
                return (this._death = Math.Min(DataSetDef.MAX_RANKINGDATA_DEATH, Math.Max(DataSetDef.MIN_RANKINGDATA_DEATH, this._death)));
            }
        }

        /// <summary>
        /// 出現回数
        /// </summary>
        [IgnoreDataMember]
        public int battles
        {
            set
            {
                this._battles = value;
            }
            get
            {
                return (this._battles = Math.Min(DataSetDef.MAX_RANKINGDATA_BATTLES, Math.Max(DataSetDef.MIN_RANKINGDATA_BATTLES, this._battles)));
            }
        }

        /// <summary>
        /// 採用回数
        /// </summary>
        [IgnoreDataMember]
        public int winner
        {
            set
            {
                this._winner = value;
            }
            get
            {
                return (this._winner = Math.Min(DataSetDef.MAX_RANKINGDATA_WINNER, Math.Max(DataSetDef.MIN_RANKINGDATA_WINNER, this._winner)));
            }
        }

        /// <summary>
        /// データの初期化
        /// </summary>
        public void InitSLG()
        {
            // Resets only the four SLG counters to their minimums, so this group can be cleared
            // without touching attack, kill or the RPG counters.
            this._strike = DataSetDef.MIN_RANKINGDATA_STRIKE;
            this._death = DataSetDef.MIN_RANKINGDATA_DEATH;
            this._battles = DataSetDef.MIN_RANKINGDATA_BATTLES;
            this._winner = DataSetDef.MIN_RANKINGDATA_WINNER;
        }

        /// <summary>
        /// データの初期化
        /// </summary>
        public void InitSLG(RankingData dat)
        {
            // Behaves exactly like SetSLG.
            this.SetSLG(dat);
        }

        /// <summary>
        /// データのセット
        /// </summary>
        /// <param name="dat"></param>
        public void SetSLG(RankingData dat)
        {
            // Copies the four SLG counters via dat's clamping getters. A null dat throws
            // NullReferenceException on the first read.
            this._strike = dat.strike;
            this._death = dat.death;
            this._battles = dat.battles;
            this._winner = dat.winner;
        }
    }
}
