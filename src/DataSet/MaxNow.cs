/*
 * Holds a serializable pair of maximum and current values, with helpers that set, fill, raise and
 * lower the current value and test it against thresholds. Only _max and _now are data members; the
 * helpers read and write through the virtual max and now properties, which serialization skips, so
 * an override changes every helper. Overloads taking FLOAT use a per-mille scale (1000 is 100%),
 * while those taking double or float use a plain fraction (1.0 is 100%).
 */
using System.Runtime.Serialization;
using DataSet;

namespace DataSet
{
    [DataContract]
    public abstract class MaxNow : DataSetBase
    {
        [DataMember]
        protected int _max;
        [DataMember]
        protected int _now;

        public MaxNow()
        {
            Init();
        }

        public MaxNow(MaxNow dat)
        {
            // Reads through the source's virtual properties, so an overriding getter's values are
            // what get copied.
            Set(dat.max, dat.now);
        }

        public MaxNow(int mx, int nw)
        {
            Set(mx, nw);
        }


        public MaxNow(HPMP dat)
        {
            Set(dat.max, dat.now);
        }


        public MaxNow(AbilityBase dat)
        {
            // Both values come from dat.hp, so the new object starts full.
            Set(dat.hp, dat.hp);
        }

        /// <summary>
        /// 最大値
        /// </summary>
        [IgnoreDataMember]
        public virtual int max
        {
            get { return _max; }
            set { _max = value; }
        }
        /// <summary>
        /// 現在値
        /// </summary>
        [IgnoreDataMember]
        public virtual int now
        {
            get { return _now; }
            set { _now = value; }
        }

        /// <summary>
        /// ?数 (1??)
        /// </summary>
        [IgnoreDataMember]
        public virtual float Per
        {
            get
            {
                // Current as a fraction of maximum, for example now 30 and max 120 give 0.25.
                return (float)((FLOAT)(float)now / (FLOAT)(float)max);
            }
        }


        /// <summary>
        /// ?数 (1??)
        /// </summary>
        [IgnoreDataMember]
        public virtual FLOAT PER
        {
            get
            {
                // The same ratio on a 0–100 scale, so 0.25 becomes 25.
                return (FLOAT)(Per * 100f);
            }
        }



        public void Init()
        {
            _max = DataSetDef.MIN_HP;
            _now = DataSetDef.MIN_HP;
        }

        /// <summary>
        /// Writes the fields directly, bypassing the virtual setters that the other helpers go
        /// through.
        /// </summary>
        public void Set(int argmax, int argnow)
        {
            this._max = argmax;
            this._now = argnow;
        }

        /// <summary>
        /// 満タン状?に
        /// </summary>
        public int Full()
        {
            max = max;
            now = max;
            return now;

        }

        /// <summary>
        /// 最大値を現在値に設定 
        /// </summary>
        public int SetMaxNow()
        {
            int val = now;
            // Moves the maximum down or up to the current value.
            max = val;
            return val;
        }
        /// <summary>
        /// 現在値を１に設定 
        /// </summary>
        public int SetNow1()
        {
            int val = 1;
            now = val;
            return val;
        }
        /// <summary>
        /// 現在値を最大値の％で設定 (1000が100%)
        /// </summary>
        public int SetMaxPer(FLOAT per)
        {
            // With max 120 and per 500, this gives 60; the fraction is cut toward zero and not
            // clamped, so per above 1000 sets now above max.
            int val = (int)(double)GetPerMax(per);
            now = val;
            return val;
        }
        /// <summary>
        /// 現在値を0に設定
        /// </summary>
        public int SetNow0()
        {
            int val = 0;
            now = val;
            return val;
        }

        public int AddPer(FLOAT per)
        {
            // Capped at max only: with max 100, now 90 and per 250, 90+25 becomes 100.
            int val = System.Math.Min(max, now + (int)(double)GetPerMax(per));
            now = val;
            return val;
        }

        /// <summary>
        ///現在値を減らす
        /// </summary>
        public int Sub1(int val)
        {
            // Keeps the result at least 1 unless now is already below 1, and never raises it: now
            // 10 with val 25 gives 1, while now 0 stays 0.
            now = System.Math.Min(now, System.Math.Max(1, now - val));
            return now;
        }
        /// <summary>
        /// 最大値の％で現在値を減らす
        /// </summary>
        public int Sub1Per(FLOAT per)
        {
            return Sub1((int)(double)GetPerMax(per));
        }


        /// <summary>
        /// 最大値の％で現在値を減らす
        /// </summary>
        public int Sub1Per(double per)
        {
            // Here per is a fraction, so 0.1 of max 200 removes 20.
            return Sub1((int)GetPerMax(per));
        }
        /// <summary>
        /// 現在値の％で現在値を減らす
        /// </summary>
        public int Sub1PerNow(FLOAT per)
        {
            // Based on the current value: now 80 with per 250 removes 20, leaving 60.
            return Sub1((int)(double)GetPerNow(per));
        }
        /// <summary>
        /// 値以上ならtrue
        /// </summary>
        public bool Check(int val)
        {
            // Inclusive, so now equal to val counts as enough.
            return now < val ? false : true;
        }

        /// <summary>
        /// 割合以上ならtrue
        /// </summary>
        /// <param name="per">1を１００％として、１以下の小数で</param>
        public bool CheckPer(float per)
        {
            return !(Per >= per) ? false : true;
        }

        /// <summary>
        /// 割合以上ならtrue
        /// </summary>
        /// <param name="per">1000を１００％として、１０００以下の小数で</param>
        public bool CheckPer(FLOAT per)
        {
            // Per 0.25 becomes 250 before comparing with a per-mille threshold.
            return !((FLOAT)(Per * 1000f) >= per) ? false : true;
        }

        /// <summary>
        /// 割合以上ならtrue
        /// </summary>
        /// <param name="per">1000を１００％として、１００以下の小数で</param>
        public bool CheckPer(int per)
        {
            // PER 25 times 10 gives 250, truncated to int, then compared on the per-mille scale.
            return (int)(float)(PER * 10f) < per ? false : true;
        }

        /// <summary>
        /// 最大値の%を得る(計算で小数以下が発生するから少数で返す)
        /// </summary>
        public DOUBLE GetPerMax(FLOAT per)
        {
            // max 120 with per 250 gives 30.0.
            return (DOUBLE)(max * ((float)per / 1000d));
        }

        /// <summary>
        /// 現在値の%を得る(計算で小数以下が発生するから少数で返す)
        /// </summary>
        public DOUBLE GetPerNow(FLOAT per)
        {
            return (DOUBLE)((double)now * (double)(float)per / 1000d);
        }

        public double GetPerMax(double per)
        {
            // No division by 1000: per is taken as a fraction of max.
            return max * per;
        }

        public double GetPerNow(double per)
        {
            return now * per;
        }
    }
}
