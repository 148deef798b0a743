/*
 * Exposes extended battle-skill values as two-element integer lists that are range-checked each
 * time they are read. Each getter passes its backing field through DataSetDef.SetList with a
 * length of 2, stores the result back into the field, clamps element 0 into a fixed range with
 * Math.Max then Math.Min, and returns that same list. Many getters also clamp element 1; the AD
 * and AG group leave element 1 as stored. Setters store the list reference without checks, so bad
 * values only get corrected on the next read. Every property is marked IgnoreDataMember, so
 * DataContract serializers skip these getters.
 */
namespace DataSet
{
    /// <summary>
    /// 戦闘スキルのワークデータを保持するクラス。
    /// </summary>
    public partial class BattleSkillWork : DataSetBase
    {

        /// <summary>
        /// 拡張データ「減少計算(王国戦争)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAC050
        {
            // Every read normalizes the backing field in place before returning it, so even a
            // plain read changes this object's stored state.
            get
            {
                // The result replaces the field, so the clamps below and later reads all act on
                // that one list. Indexing [0] and [1] afterwards requires it to hold at least two
                // elements.
                _CalcAC050 = DataSetDef.SetList<int>(_CalcAC050, 2);
                // Max runs before Min, so a negative value becomes 0 before the 1000 cap applies:
                // -20 reads as 0, 1200 as 1000, and 450 stays unchanged. Because 0 is not above
                // any cap in this class, this order gives the same result as clamping the other
                // way round.
                _CalcAC050[0] = System.Math.Min(1000,System.Math.Max(0,_CalcAC050[0]));
                // The upper bound comes from DataSetDef.MAX_BATTLESKILLWORK_CALC. Changing that
                // constant moves this limit together with the element-1 limits of CalcSA009 to
                // CalcSA012.
                _CalcAC050[1] = System.Math.Min(DataSetDef.MAX_BATTLESKILLWORK_CALC,System.Math.Max(0,_CalcAC050[1]));
                // The caller receives the field's own list, not a copy, so changes it makes
                // afterwards stay unclamped until the next read.
                return _CalcAC050;
            }
            // Assigns the reference as given, with no range or length checks; out-of-range values
            // stay in the field until the getter next runs.
            set
            { _CalcAC050 = value; }
        }
        /// <summary>
        /// 拡張データ「スライダー攻撃力(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAD001
        {
            // Unlike the properties further down, the AD and AG getters clamp only element 0, so
            // element 1 passes through with whatever value was stored.
            get
            {
                _CalcAD001 = DataSetDef.SetList<int>(_CalcAD001, 2);
                // Caps at 9999: 12000 reads back as 9999, -1 as 0, and 300 stays 300.
                _CalcAD001[0] = System.Math.Min(9999,System.Math.Max(0,_CalcAD001[0]));
                return _CalcAD001;
            }
            // A list assigned here is shared by reference with the caller, so later edits the
            // caller makes to that list show up through this property too.
            set
            { _CalcAD001 = value; }
        }
        /// <summary>
        /// 拡張データ「スライダー速さ(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAD002
        {
            get
            {
                // Fixes the two-slot shape before indexing; element 1 is never range-checked in
                // this getter.
                _CalcAD002 = DataSetDef.SetList<int>(_CalcAD002, 2);
                // Range 0..9999, so 10000 becomes 9999 and is written back into the stored list.
                _CalcAD002[0] = System.Math.Min(9999,System.Math.Max(0,_CalcAD002[0]));
                return _CalcAD002;
            }
            set
            { _CalcAD002 = value; }
        }
        /// <summary>
        /// 拡張データ「スライダー防御力(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAD003
        {
            get
            {
                // Same normalization step as its siblings; the write-back means the field
                // afterwards holds whatever list SetList returned.
                _CalcAD003 = DataSetDef.SetList<int>(_CalcAD003, 2);
                // Same 0..9999 clamp; 9999 is the largest value that survives unchanged.
                _CalcAD003[0] = System.Math.Min(9999,System.Math.Max(0,_CalcAD003[0]));
                return _CalcAD003;
            }
            // No clamping on assignment; the clamp applies only when the value is read.
            set
            { _CalcAD003 = value; }
        }
        /// <summary>
        /// 拡張データ「スライダー魔法防御(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAD004
        {
            get
            {
                _CalcAD004 = DataSetDef.SetList<int>(_CalcAD004, 2);
                // -300 becomes 0 through the Max step, while 9998 passes both steps unchanged.
                _CalcAD004[0] = System.Math.Min(9999,System.Math.Max(0,_CalcAD004[0]));
                return _CalcAD004;
            }
            set
            { _CalcAD004 = value; }
        }
        /// <summary>
        /// 拡張データ「スライダー状態異常耐性(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAD005
        {
            // Reads clamp element 0 to 0..9999 and leave element 1 untouched.
            get
            {
                _CalcAD005 = DataSetDef.SetList<int>(_CalcAD005, 2);
                // Out-of-range input is adjusted silently rather than rejected: 50000 becomes 9999
                // with no exception or other signal to the caller.
                _CalcAD005[0] = System.Math.Min(9999,System.Math.Max(0,_CalcAD005[0]));
                return _CalcAD005;
            }
            set
            { _CalcAD005 = value; }
        }
        /// <summary>
        /// 拡張データ「スライダー与えるダメージ(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAD006
        {
            get
            {
                _CalcAD006 = DataSetDef.SetList<int>(_CalcAD006, 2);
                // 5000 lies inside 0..9999 and is returned as stored; only values outside the
                // range are rewritten.
                _CalcAD006[0] = System.Math.Min(9999,System.Math.Max(0,_CalcAD006[0]));
                return _CalcAD006;
            }
            set
            { _CalcAD006 = value; }
        }
        /// <summary>
        /// 拡張データ「スライダー受けるダメージ(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAD007
        {
            get
            {
                _CalcAD007 = DataSetDef.SetList<int>(_CalcAD007, 2);
                // Shares the 9999 cap with CalcAD001 to CalcAD011; 10001 reads as 9999.
                _CalcAD007[0] = System.Math.Min(9999,System.Math.Max(0,_CalcAD007[0]));
                return _CalcAD007;
            }
            set
            { _CalcAD007 = value; }
        }
        /// <summary>
        /// 拡張データ「スライダー竜クラス時与えるダメージ(>>ゲーム内が竜戦記時への変更KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAD008
        {
            get
            {
                _CalcAD008 = DataSetDef.SetList<int>(_CalcAD008, 2);
                // Element 0 is clamped to 0..9999, for example -7 becomes 0; element 1 is returned
                // exactly as stored.
                _CalcAD008[0] = System.Math.Min(9999,System.Math.Max(0,_CalcAD008[0]));
                return _CalcAD008;
            }
            set
            { _CalcAD008 = value; }
        }
        /// <summary>
        /// 拡張データ「スライダー竜クラス時受けるダメージ(>>ゲーム内が竜戦記時への変更KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAD009
        {
            get
            {
                _CalcAD009 = DataSetDef.SetList<int>(_CalcAD009, 2);
                // Same 0..9999 bound as CalcAD008; an element-1 value such as -5 is kept as is
                // because only index 0 is checked.
                _CalcAD009[0] = System.Math.Min(9999,System.Math.Max(0,_CalcAD009[0]));
                return _CalcAD009;
            }
            set
            { _CalcAD009 = value; }
        }
        /// <summary>
        /// 拡張データ「最終ダメージ可変値（>>0=+,1=-KOTL）」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAD010
        {
            get
            {
                // Normalizes length only; the sign of element 1 is not enforced here.
                _CalcAD010 = DataSetDef.SetList<int>(_CalcAD010, 2);
                // Element 0 is limited to 0..9999, so a stored 20000 comes back as 9999.
                _CalcAD010[0] = System.Math.Min(9999,System.Math.Max(0,_CalcAD010[0]));
                return _CalcAD010;
            }
            set
            { _CalcAD010 = value; }
        }
        /// <summary>
        /// 拡張データ「与えられるヒーリングアイテム効果(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAD011
        {
            get
            {
                _CalcAD011 = DataSetDef.SetList<int>(_CalcAD011, 2);
                // Range 0..9999 on element 0; 0 is both the minimum and the result for any
                // negative input.
                _CalcAD011[0] = System.Math.Min(9999,System.Math.Max(0,_CalcAD011[0]));
                return _CalcAD011;
            }
            set
            { _CalcAD011 = value; }
        }
        /// <summary>
        /// 拡張データ「スキルレベルアップトリガー」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAD012
        {
            get
            {
                _CalcAD012 = DataSetDef.SetList<int>(_CalcAD012, 2);
                // Tighter cap than its neighbours: 0..500, so 600 reads as 500 and 499 stays 499.
                _CalcAD012[0] = System.Math.Min(500,System.Math.Max(0,_CalcAD012[0]));
                return _CalcAD012;
            }
            set
            { _CalcAD012 = value; }
        }
        /// <summary>
        /// 拡張データ「基礎値DEF参照割合(貫通設定)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAG001
        {
            get
            {
                _CalcAG001 = DataSetDef.SetList<int>(_CalcAG001, 2);
                // Range 0..1000, so 1001 reads as 1000; element 1 is left as stored.
                _CalcAG001[0] = System.Math.Min(1000,System.Math.Max(0,_CalcAG001[0]));
                return _CalcAG001;
            }
            set
            { _CalcAG001 = value; }
        }
        /// <summary>
        /// 拡張データ「基礎値MND参照割合(貫通設定)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAG002
        {
            get
            {
                _CalcAG002 = DataSetDef.SetList<int>(_CalcAG002, 2);
                // Same 0..1000 clamp as CalcAG001; for example 2500 becomes 1000.
                _CalcAG002[0] = System.Math.Min(1000,System.Math.Max(0,_CalcAG002[0]));
                return _CalcAG002;
            }
            set
            { _CalcAG002 = value; }
        }
        /// <summary>
        /// 拡張データ「攻撃力UP(マテリアル戦闘バランス調整)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcAG003
        {
            get
            {
                _CalcAG003 = DataSetDef.SetList<int>(_CalcAG003, 2);
                // Clamps element 0 to 0..1000 and returns the live list.
                _CalcAG003[0] = System.Math.Min(1000,System.Math.Max(0,_CalcAG003[0]));
                return _CalcAG003;
            }
            set
            { _CalcAG003 = value; }
        }
        /// <summary>
        /// 拡張データ「カウント発動率(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA001
        {
            get
            {
                _CalcSA001 = DataSetDef.SetList<int>(_CalcSA001, 2);
                // Wide range 0..999999 on element 0; 1000000 reads as 999999.
                _CalcSA001[0] = System.Math.Min(999999,System.Math.Max(0,_CalcSA001[0]));
                // Both bounds are 0, so element 1 always reads as 0: for 7, Max(0,7)=7, then
                // Min(0,7)=0.
                _CalcSA001[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA001[1]));
                return _CalcSA001;
            }
            set
            { _CalcSA001 = value; }
        }
        /// <summary>
        /// 拡張データ「カウント発動時最終与えるダメージ補正（%値）(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA002
        {
            get
            {
                _CalcSA002 = DataSetDef.SetList<int>(_CalcSA002, 2);
                // Element 0 is limited to 0..1000, so 1500 becomes 1000.
                _CalcSA002[0] = System.Math.Min(1000,System.Math.Max(0,_CalcSA002[0]));
                // Element 1 is pinned to 0 in the same way as CalcSA001.
                _CalcSA002[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA002[1]));
                return _CalcSA002;
            }
            set
            { _CalcSA002 = value; }
        }
        /// <summary>
        /// 拡張データ「カウント発動時効果時間変更（%値）(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA003
        {
            get
            {
                _CalcSA003 = DataSetDef.SetList<int>(_CalcSA003, 2);
                // Both elements of this getter clamp to 0..0, so it always returns 0 in slots 0
                // and 1, whatever was assigned.
                _CalcSA003[0] = System.Math.Min(0,System.Math.Max(0,_CalcSA003[0]));
                _CalcSA003[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA003[1]));
                return _CalcSA003;
            }
            set
            { _CalcSA003 = value; }
        }
        /// <summary>
        /// 拡張データ「カウント発動時必発動(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA004
        {
            get
            {
                _CalcSA004 = DataSetDef.SetList<int>(_CalcSA004, 2);
                _CalcSA004[0] = System.Math.Min(9999,System.Math.Max(0,_CalcSA004[0]));
                // Element 0 allows 0..9999 while element 1 is forced to 0; for example, a stored
                // pair (12000, 3) reads as (9999, 0).
                _CalcSA004[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA004[1]));
                return _CalcSA004;
            }
            set
            { _CalcSA004 = value; }
        }
        /// <summary>
        /// 拡張データ「カウント溜める効果(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA005
        {
            get
            {
                _CalcSA005 = DataSetDef.SetList<int>(_CalcSA005, 2);
                // Every value collapses to 0 here: 42 goes Max(0,42)=42, then Min(0,42)=0.
                _CalcSA005[0] = System.Math.Min(0,System.Math.Max(0,_CalcSA005[0]));
                _CalcSA005[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA005[1]));
                return _CalcSA005;
            }
            set
            { _CalcSA005 = value; }
        }
        /// <summary>
        /// 拡張データ「カウント減らす効果(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA006
        {
            get
            {
                _CalcSA006 = DataSetDef.SetList<int>(_CalcSA006, 2);
                // Same zero pinning on both elements as CalcSA005.
                _CalcSA006[0] = System.Math.Min(0,System.Math.Max(0,_CalcSA006[0]));
                _CalcSA006[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA006[1]));
                return _CalcSA006;
            }
            set
            { _CalcSA006 = value; }
        }
        /// <summary>
        /// 拡張データ「カウント与えたダメージ発動(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA007
        {
            get
            {
                _CalcSA007 = DataSetDef.SetList<int>(_CalcSA007, 2);
                // Both slots end up 0 after every read, so any value set through the setter is
                // overwritten in the stored list at the next get.
                _CalcSA007[0] = System.Math.Min(0,System.Math.Max(0,_CalcSA007[0]));
                _CalcSA007[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA007[1]));
                return _CalcSA007;
            }
            set
            { _CalcSA007 = value; }
        }
        /// <summary>
        /// 拡張データ「カウント発動中1秒毎ダメージ(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA008
        {
            get
            {
                _CalcSA008 = DataSetDef.SetList<int>(_CalcSA008, 2);
                // Small range 0..30, so 45 reads as 30; element 1 below is pinned to 0.
                _CalcSA008[0] = System.Math.Min(30,System.Math.Max(0,_CalcSA008[0]));
                _CalcSA008[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA008[1]));
                return _CalcSA008;
            }
            set
            { _CalcSA008 = value; }
        }
        /// <summary>
        /// 拡張データ「蜃気楼(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA009
        {
            get
            {
                _CalcSA009 = DataSetDef.SetList<int>(_CalcSA009, 2);
                // Element 0 allows up to 10000, one more than the 9999 caps above, so 10000 is
                // kept and 10001 becomes 10000.
                _CalcSA009[0] = System.Math.Min(10000,System.Math.Max(0,_CalcSA009[0]));
                // Element 1 uses the shared DataSetDef constant as its cap, as in CalcAC050.
                _CalcSA009[1] = System.Math.Min(DataSetDef.MAX_BATTLESKILLWORK_CALC,System.Math.Max(0,_CalcSA009[1]));
                return _CalcSA009;
            }
            set
            { _CalcSA009 = value; }
        }
        /// <summary>
        /// 拡張データ「バッファ(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA010
        {
            get
            {
                _CalcSA010 = DataSetDef.SetList<int>(_CalcSA010, 2);
                // Same 0..10000 range as CalcSA009.
                _CalcSA010[0] = System.Math.Min(10000,System.Math.Max(0,_CalcSA010[0]));
                // Element 1 is bounded by DataSetDef.MAX_BATTLESKILLWORK_CALC, with negatives
                // raised to 0.
                _CalcSA010[1] = System.Math.Min(DataSetDef.MAX_BATTLESKILLWORK_CALC,System.Math.Max(0,_CalcSA010[1]));
                return _CalcSA010;
            }
            set
            { _CalcSA010 = value; }
        }
        /// <summary>
        /// 拡張データ「反射(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA011
        {
            get
            {
                _CalcSA011 = DataSetDef.SetList<int>(_CalcSA011, 2);
                // 0..10000 on element 0; element 1 follows the shared constant on the next line.
                _CalcSA011[0] = System.Math.Min(10000,System.Math.Max(0,_CalcSA011[0]));
                _CalcSA011[1] = System.Math.Min(DataSetDef.MAX_BATTLESKILLWORK_CALC,System.Math.Max(0,_CalcSA011[1]));
                return _CalcSA011;
            }
            set
            { _CalcSA011 = value; }
        }
        /// <summary>
        /// 拡張データ「呪い戦士クレイジーブレイドダメージ計算方法変更(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA012
        {
            get
            {
                _CalcSA012 = DataSetDef.SetList<int>(_CalcSA012, 2);
                // Same pair of limits as CalcSA009 to CalcSA011: 10000 for element 0 and the
                // DataSetDef constant for element 1.
                _CalcSA012[0] = System.Math.Min(10000,System.Math.Max(0,_CalcSA012[0]));
                _CalcSA012[1] = System.Math.Min(DataSetDef.MAX_BATTLESKILLWORK_CALC,System.Math.Max(0,_CalcSA012[1]));
                return _CalcSA012;
            }
            set
            { _CalcSA012 = value; }
        }
        /// <summary>
        /// 拡張データ「ACT発動・確定倒れる(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA013
        {
            get
            {
                _CalcSA013 = DataSetDef.SetList<int>(_CalcSA013, 2);
                // Element 0 is limited to 0..9999.
                _CalcSA013[0] = System.Math.Min(9999,System.Math.Max(0,_CalcSA013[0]));
                // Element 1 always reads back as 0.
                _CalcSA013[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA013[1]));
                return _CalcSA013;
            }
            set
            { _CalcSA013 = value; }
        }
        /// <summary>
        /// 拡張データ「カウント蓄積(全キャラストッピング専用)(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA014
        {
            get
            {
                _CalcSA014 = DataSetDef.SetList<int>(_CalcSA014, 2);
                // 0..2000 on element 0, so 2001 becomes 2000; element 1 is zeroed.
                _CalcSA014[0] = System.Math.Min(2000,System.Math.Max(0,_CalcSA014[0]));
                _CalcSA014[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA014[1]));
                return _CalcSA014;
            }
            set
            { _CalcSA014 = value; }
        }
        /// <summary>
        /// 拡張データ「攻撃回数+(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA015
        {
            get
            {
                _CalcSA015 = DataSetDef.SetList<int>(_CalcSA015, 2);
                // Same 2000 cap: -1 becomes 0 and 1999 stays.
                _CalcSA015[0] = System.Math.Min(2000,System.Math.Max(0,_CalcSA015[0]));
                _CalcSA015[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA015[1]));
                return _CalcSA015;
            }
            set
            { _CalcSA015 = value; }
        }
        /// <summary>
        /// 拡張データ「攻撃回数 - (KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA016
        {
            get
            {
                _CalcSA016 = DataSetDef.SetList<int>(_CalcSA016, 2);
                // Clamps to 0..2000, matching CalcSA014 and CalcSA015.
                _CalcSA016[0] = System.Math.Min(2000,System.Math.Max(0,_CalcSA016[0]));
                _CalcSA016[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA016[1]));
                return _CalcSA016;
            }
            set
            { _CalcSA016 = value; }
        }
        /// <summary>
        /// 拡張データ「スキルリキャスト延長(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA017
        {
            get
            {
                _CalcSA017 = DataSetDef.SetList<int>(_CalcSA017, 2);
                // Element 0 keeps values from 0 to 2000; element 1 is pinned to 0 below.
                _CalcSA017[0] = System.Math.Min(2000,System.Math.Max(0,_CalcSA017[0]));
                _CalcSA017[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA017[1]));
                return _CalcSA017;
            }
            set
            { _CalcSA017 = value; }
        }
        /// <summary>
        /// 拡張データ「スキルリキャスト短縮(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA018
        {
            get
            {
                _CalcSA018 = DataSetDef.SetList<int>(_CalcSA018, 2);
                // Range 0..2000 on element 0.
                _CalcSA018[0] = System.Math.Min(2000,System.Math.Max(0,_CalcSA018[0]));
                _CalcSA018[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA018[1]));
                return _CalcSA018;
            }
            set
            { _CalcSA018 = value; }
        }
        /// <summary>
        /// 拡張データ「効果時間対象変更(>>0=味方,1=敵KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA019
        {
            get
            {
                _CalcSA019 = DataSetDef.SetList<int>(_CalcSA019, 2);
                // Element 0 is limited to 0..2000 and element 1 is forced to 0, so a stored pair
                // (1, 1) reads as (1, 0).
                _CalcSA019[0] = System.Math.Min(2000,System.Math.Max(0,_CalcSA019[0]));
                _CalcSA019[1] = System.Math.Min(0,System.Math.Max(0,_CalcSA019[1]));
                return _CalcSA019;
            }
            set
            { _CalcSA019 = value; }
        }
        /// <summary>
        /// 拡張データ「NU解除可能設定(>>0=解除可,1=解除不可KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA020
        {
            get
            {
                _CalcSA020 = DataSetDef.SetList<int>(_CalcSA020, 2);
                // The pinning is reversed here: element 0 is forced to 0 while element 1 below
                // keeps a small range.
                _CalcSA020[0] = System.Math.Min(0,System.Math.Max(0,_CalcSA020[0]));
                // Element 1 is limited to 0..5, so 9 reads as 5 and 3 stays 3.
                _CalcSA020[1] = System.Math.Min(5,System.Math.Max(0,_CalcSA020[1]));
                return _CalcSA020;
            }
            set
            { _CalcSA020 = value; }
        }
        /// <summary>
        /// 拡張データ「ニルハイーネのみ行使可設定(>>0=ニルハイーネ,1=ニルハイーネ以外KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA021
        {
            get
            {
                _CalcSA021 = DataSetDef.SetList<int>(_CalcSA021, 2);
                // Element 0 is limited to 0..9999.
                _CalcSA021[0] = System.Math.Min(9999,System.Math.Max(0,_CalcSA021[0]));
                // Element 1 is limited to 0..5, as in CalcSA020.
                _CalcSA021[1] = System.Math.Min(5,System.Math.Max(0,_CalcSA021[1]));
                return _CalcSA021;
            }
            set
            { _CalcSA021 = value; }
        }
        /// <summary>
        /// 拡張データ「ルイ行使不可設定(>>0=ルイ行使不可,1=ルイでも使用可KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA022
        {
            get
            {
                _CalcSA022 = DataSetDef.SetList<int>(_CalcSA022, 2);
                _CalcSA022[0] = System.Math.Min(9999,System.Math.Max(0,_CalcSA022[0]));
                // Element 1 is clamped to 0..5; -2 becomes 0.
                _CalcSA022[1] = System.Math.Min(5,System.Math.Max(0,_CalcSA022[1]));
                return _CalcSA022;
            }
            set
            { _CalcSA022 = value; }
        }
        /// <summary>
        /// 拡張データ「ソロモンの威光(GROの魔神:KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA023
        {
            get
            {
                _CalcSA023 = DataSetDef.SetList<int>(_CalcSA023, 2);
                // Same 9999 and 5 limits as CalcSA021 and CalcSA022.
                _CalcSA023[0] = System.Math.Min(9999,System.Math.Max(0,_CalcSA023[0]));
                _CalcSA023[1] = System.Math.Min(5,System.Math.Max(0,_CalcSA023[1]));
                return _CalcSA023;
            }
            set
            { _CalcSA023 = value; }
        }
        /// <summary>
        /// 拡張データ「スキルリキャスト固定(>>0=解除不可,1=解除可KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSA024
        {
            get
            {
                _CalcSA024 = DataSetDef.SetList<int>(_CalcSA024, 2);
                // Element 0 is always 0 after a read.
                _CalcSA024[0] = System.Math.Min(0,System.Math.Max(0,_CalcSA024[0]));
                // Element 1 ranges 0..5, like the CalcSA020 layout.
                _CalcSA024[1] = System.Math.Min(5,System.Math.Max(0,_CalcSA024[1]));
                return _CalcSA024;
            }
            set
            { _CalcSA024 = value; }
        }
        /// <summary>
        /// 拡張データ「一定確率延長効果」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSB001
        {
            get
            {
                _CalcSB001 = DataSetDef.SetList<int>(_CalcSB001, 2);
                // Element 0 accepts 0..999999; element 1 is pinned to 0.
                _CalcSB001[0] = System.Math.Min(999999,System.Math.Max(0,_CalcSB001[0]));
                _CalcSB001[1] = System.Math.Min(0,System.Math.Max(0,_CalcSB001[1]));
                return _CalcSB001;
            }
            set
            { _CalcSB001 = value; }
        }
        /// <summary>
        /// 拡張データ「範囲属性」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSB002
        {
            get
            {
                _CalcSB002 = DataSetDef.SetList<int>(_CalcSB002, 2);
                // Same 999999 cap, so 1234567 becomes 999999.
                _CalcSB002[0] = System.Math.Min(999999,System.Math.Max(0,_CalcSB002[0]));
                _CalcSB002[1] = System.Math.Min(0,System.Math.Max(0,_CalcSB002[1]));
                return _CalcSB002;
            }
            set
            { _CalcSB002 = value; }
        }
        /// <summary>
        /// 拡張データ「ダメージで解除・与える(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSB003
        {
            get
            {
                _CalcSB003 = DataSetDef.SetList<int>(_CalcSB003, 2);
                // 0..999999 on element 0 and 0 on element 1, matching CalcSB001 and CalcSB002.
                _CalcSB003[0] = System.Math.Min(999999,System.Math.Max(0,_CalcSB003[0]));
                _CalcSB003[1] = System.Math.Min(0,System.Math.Max(0,_CalcSB003[1]));
                return _CalcSB003;
            }
            set
            { _CalcSB003 = value; }
        }
        /// <summary>
        /// 拡張データ「ダメージで解除・受ける(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSB004
        {
            get
            {
                _CalcSB004 = DataSetDef.SetList<int>(_CalcSB004, 2);
                // Both elements are forced to 0, so this getter returns zeros in both slots on
                // every read.
                _CalcSB004[0] = System.Math.Min(0,System.Math.Max(0,_CalcSB004[0]));
                _CalcSB004[1] = System.Math.Min(0,System.Math.Max(0,_CalcSB004[1]));
                return _CalcSB004;
            }
            set
            { _CalcSB004 = value; }
        }
        /// <summary>
        /// 拡張データ「バフ強化(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSB005
        {
            get
            {
                _CalcSB005 = DataSetDef.SetList<int>(_CalcSB005, 2);
                // Cap of 99 on element 0, so 150 reads as 99.
                _CalcSB005[0] = System.Math.Min(99,System.Math.Max(0,_CalcSB005[0]));
                _CalcSB005[1] = System.Math.Min(0,System.Math.Max(0,_CalcSB005[1]));
                return _CalcSB005;
            }
            set
            { _CalcSB005 = value; }
        }
        /// <summary>
        /// 拡張データ「無効化(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSB006
        {
            get
            {
                _CalcSB006 = DataSetDef.SetList<int>(_CalcSB006, 2);
                // Element 0 is limited to 0..9999 and element 1 to 0.
                _CalcSB006[0] = System.Math.Min(9999,System.Math.Max(0,_CalcSB006[0]));
                _CalcSB006[1] = System.Math.Min(0,System.Math.Max(0,_CalcSB006[1]));
                return _CalcSB006;
            }
            set
            { _CalcSB006 = value; }
        }
        /// <summary>
        /// 拡張データ「確率（％値）(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC001
        {
            get
            {
                _CalcSC001 = DataSetDef.SetList<int>(_CalcSC001, 2);
                // From here on, element 1 allows 0..99 instead of being pinned; element 0 here
                // caps at 2000.
                _CalcSC001[0] = System.Math.Min(2000,System.Math.Max(0,_CalcSC001[0]));
                // 120 becomes 99 and 50 stays 50.
                _CalcSC001[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC001[1]));
                return _CalcSC001;
            }
            set
            { _CalcSC001 = value; }
        }
        /// <summary>
        /// 拡張データ「効果値（％値）(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC002
        {
            get
            {
                _CalcSC002 = DataSetDef.SetList<int>(_CalcSC002, 2);
                // Element 0 is limited to 0..1000.
                _CalcSC002[0] = System.Math.Min(1000,System.Math.Max(0,_CalcSC002[0]));
                // Element 1 is limited to 0..99.
                _CalcSC002[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC002[1]));
                return _CalcSC002;
            }
            set
            { _CalcSC002 = value; }
        }
        /// <summary>
        /// 拡張データ「条件値（割合）(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC003
        {
            get
            {
                _CalcSC003 = DataSetDef.SetList<int>(_CalcSC003, 2);
                // Element 0 accepts up to 999999, with element 1 limited to 0..99.
                _CalcSC003[0] = System.Math.Min(999999,System.Math.Max(0,_CalcSC003[0]));
                _CalcSC003[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC003[1]));
                return _CalcSC003;
            }
            set
            { _CalcSC003 = value; }
        }
        /// <summary>
        /// 拡張データ「条件値（固定）(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC004
        {
            get
            {
                _CalcSC004 = DataSetDef.SetList<int>(_CalcSC004, 2);
                // Same limits as CalcSC003: 999999 and 99.
                _CalcSC004[0] = System.Math.Min(999999,System.Math.Max(0,_CalcSC004[0]));
                _CalcSC004[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC004[1]));
                return _CalcSC004;
            }
            set
            { _CalcSC004 = value; }
        }
        /// <summary>
        /// 拡張データ「属性攻撃有効時無効(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC005
        {
            get
            {
                _CalcSC005 = DataSetDef.SetList<int>(_CalcSC005, 2);
                // 0..1000 on element 0 and 0..99 on element 1.
                _CalcSC005[0] = System.Math.Min(1000,System.Math.Max(0,_CalcSC005[0]));
                _CalcSC005[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC005[1]));
                return _CalcSC005;
            }
            set
            { _CalcSC005 = value; }
        }
        /// <summary>
        /// 拡張データ「効果自己解除(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC006
        {
            get
            {
                _CalcSC006 = DataSetDef.SetList<int>(_CalcSC006, 2);
                // Element 0 is pinned to 0.
                _CalcSC006[0] = System.Math.Min(0,System.Math.Max(0,_CalcSC006[0]));
                // Only element 1 can carry a nonzero value, limited to 0..99.
                _CalcSC006[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC006[1]));
                return _CalcSC006;
            }
            set
            { _CalcSC006 = value; }
        }
        /// <summary>
        /// 拡張データ「効果が消えた時のダメージ(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC007
        {
            get
            {
                _CalcSC007 = DataSetDef.SetList<int>(_CalcSC007, 2);
                // Element 0 caps at 9999, so 10500 becomes 9999; element 1 caps at 99.
                _CalcSC007[0] = System.Math.Min(9999,System.Math.Max(0,_CalcSC007[0]));
                _CalcSC007[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC007[1]));
                return _CalcSC007;
            }
            set
            { _CalcSC007 = value; }
        }
        /// <summary>
        /// 拡張データ「最終与えるダメージを自分への回復に変更(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC008
        {
            get
            {
                _CalcSC008 = DataSetDef.SetList<int>(_CalcSC008, 2);
                // Element 0 is limited to 0..1000 and element 1 to 0..99; a pair (-3, 200) reads
                // as (0, 99).
                _CalcSC008[0] = System.Math.Min(1000,System.Math.Max(0,_CalcSC008[0]));
                _CalcSC008[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC008[1]));
                return _CalcSC008;
            }
            set
            { _CalcSC008 = value; }
        }
        /// <summary>
        /// 拡張データ「最終受けるダメージを自分への回復に変更(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC009
        {
            get
            {
                _CalcSC009 = DataSetDef.SetList<int>(_CalcSC009, 2);
                // Same 1000 and 99 limits as CalcSC008.
                _CalcSC009[0] = System.Math.Min(1000,System.Math.Max(0,_CalcSC009[0]));
                _CalcSC009[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC009[1]));
                return _CalcSC009;
            }
            set
            { _CalcSC009 = value; }
        }
        /// <summary>
        /// 拡張データ「基礎値CSP参照割合(貫通設定)(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC010
        {
            get
            {
                _CalcSC010 = DataSetDef.SetList<int>(_CalcSC010, 2);
                // Element 0 is limited to 0..1000.
                _CalcSC010[0] = System.Math.Min(1000,System.Math.Max(0,_CalcSC010[0]));
                _CalcSC010[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC010[1]));
                return _CalcSC010;
            }
            set
            { _CalcSC010 = value; }
        }
        /// <summary>
        /// 拡張データ「追加スキルポイント(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC011
        {
            get
            {
                _CalcSC011 = DataSetDef.SetList<int>(_CalcSC011, 2);
                // 0..1000 and 0..99, so a stored 1001 becomes 1000.
                _CalcSC011[0] = System.Math.Min(1000,System.Math.Max(0,_CalcSC011[0]));
                _CalcSC011[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC011[1]));
                return _CalcSC011;
            }
            set
            { _CalcSC011 = value; }
        }
        /// <summary>
        /// 拡張データ「最大スキルポイント(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC012
        {
            get
            {
                _CalcSC012 = DataSetDef.SetList<int>(_CalcSC012, 2);
                // Same 1000 and 99 limits as the neighbouring getters.
                _CalcSC012[0] = System.Math.Min(1000,System.Math.Max(0,_CalcSC012[0]));
                _CalcSC012[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC012[1]));
                return _CalcSC012;
            }
            set
            { _CalcSC012 = value; }
        }
        /// <summary>
        /// 拡張データ「スキルポイント消費 - (KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC013
        {
            get
            {
                _CalcSC013 = DataSetDef.SetList<int>(_CalcSC013, 2);
                // Clamps element 0 to 0..1000 and element 1 to 0..99.
                _CalcSC013[0] = System.Math.Min(1000,System.Math.Max(0,_CalcSC013[0]));
                _CalcSC013[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC013[1]));
                return _CalcSC013;
            }
            set
            { _CalcSC013 = value; }
        }
        /// <summary>
        /// 拡張データ「スキルポイント消費無効化(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC014
        {
            get
            {
                _CalcSC014 = DataSetDef.SetList<int>(_CalcSC014, 2);
                // Same two limits; 0 stays 0 in both slots.
                _CalcSC014[0] = System.Math.Min(1000,System.Math.Max(0,_CalcSC014[0]));
                _CalcSC014[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC014[1]));
                return _CalcSC014;
            }
            set
            { _CalcSC014 = value; }
        }
        /// <summary>
        /// 拡張データ「最大スキルポイント(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC015
        {
            get
            {
                _CalcSC015 = DataSetDef.SetList<int>(_CalcSC015, 2);
                // Clamps element 0 to 0..1000.
                _CalcSC015[0] = System.Math.Min(1000,System.Math.Max(0,_CalcSC015[0]));
                _CalcSC015[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC015[1]));
                return _CalcSC015;
            }
            set
            { _CalcSC015 = value; }
        }
        /// <summary>
        /// 拡張データ「初期スキルポイント(KOTL)」を取得・設定します。
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public System.Collections.Generic.List<int> CalcSC016
        {
            get
            {
                _CalcSC016 = DataSetDef.SetList<int>(_CalcSC016, 2);
                // Element 0 is limited to 0..1000, so 999 stays 999.
                _CalcSC016[0] = System.Math.Min(1000,System.Math.Max(0,_CalcSC016[0]));
                // Element 1 is limited to 0..99.
                _CalcSC016[1] = System.Math.Min(99,System.Math.Max(0,_CalcSC016[1]));
                return _CalcSC016;
            }
            // Stores the list unchecked, like every setter here; the 1000 and 99 limits apply only
            // when this property is next read.
            set
            { _CalcSC016 = value; }
        }

    }
}
