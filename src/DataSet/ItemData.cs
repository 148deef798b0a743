/*
 * Defines two serializable item types. ItemDataSet is the master definition of an item. ItemData
 * is a per-player record that stores only an open flag, an index into the master list, a held
 * count and two cost counters. ItemData gets almost every descriptive value by looking up its
 * baseIndex in the LDItemDataSet singleton, so those values exist only while that index points at
 * a real master entry. Several getters clamp their field and write the clamped value back, so
 * reading a property can change what is serialized. Each type's copy constructor runs Set and then
 * SetRPG. ItemDataSet also has a separate InitSLG/SetSLG pair that covers a different set of
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;

namespace DataSet
{
    /// <summary>
    /// Per-player item state. Only the DataMember fields (open flag, base index, count and the two
    /// costs) are written by DataContract serialization; everything else is either derived from the
    /// master entry or ignored.
    /// </summary>
    [DataContract]
    public class ItemData : DataSetBase
    {

        #region  [フィールド]

        /// <summary>
        ///開放しているかどうか
        /// </summary>
        [DataMember]
        private bool _open = false;

        /// <summary>
        /// Position of this item's master ItemDataSet in the LDItemDataSet instance; read it
        /// through baseIndex, which clamps it.
        /// </summary>
        [DataMember]
        protected int _baseIndex;

        /// <summary>
        /// 所持数
        /// </summary>
        [DataMember]
        private int _number;

        /// <summary>
        /// 上級クラスに最大色できる回数
        /// </summary>
        [DataMember]
        private int _cost;

        /// <summary>
        /// Second cost counter, subtracted from number by COUNTDE in the same way _cost is
        /// subtracted by COUNTCS.
        /// </summary>
        [DataMember]
        private int _costDE;

        [IgnoreDataMember]
        protected int _max;

        /// <summary>
        /// 装備解放数
        /// </summary>
        [IgnoreDataMember]
        protected int _equips;
        #endregion

        #region [コンストラクタ　デストラクタ]
        /// <summary>
        /// InitBase clears the open flag and InitRPG sets the index to NONINDEX and zeroes the
        /// counters, so datas returns null until a real baseIndex is assigned.
        /// </summary>
        public ItemData()
        {
            this.InitBase();
            this.InitRPG();
        }

        /// <summary>
        /// Set copies the open flag and SetRPG copies the index and counters; SetRPG reads the
        /// source through its clamping getters, so the copy gets clamped values and the source's
        /// fields are normalized too.
        /// </summary>
        public ItemData(ItemData dat)
        {
            Set(dat);
            SetRPG(dat);
        }

        /// <summary>
        /// 所持しているデータ区分を作る場合　Controllerで使用
        /// </summary>
        public ItemData(int index)
        {
            // Marks the entry open, then InitRPG(index) stores the master index and zeroes the
            // counts; ItemDataControl.Set overwrites this open flag with the master entry's open
            // value right after construction.
            open = true;
            InitRPG(index);
        }
        /// <summary>
        /// Resets only the open flag; the index and counters are reset separately by InitRPG.
        /// </summary>
        public void InitBase()
        {
            _open = false;
        }
        /// <summary>
        /// Copies only the open flag; SetRPG copies the index and counters.
        /// </summary>
        public void Set(ItemData dat)
        {
            this._open = dat.open;
        }

        /// <summary>
        /// Returns null when baseIndex is NONINDEX or lower, or not below the master count. For
        /// example, with 10 master entries an index of 10 gives null and 9 gives entry 9. name and
        /// id fall back to DataSetDef.NULL, but the other forwarding getters here dereference datas
        /// directly and need it to be non-null.
        /// </summary>
        [IgnoreDataMember]
        public ItemDataSet datas
        {
            get
            {
                if (this.baseIndex <= DataSetDef.NONINDEX || this.baseIndex >= LDDataSetBase<LDItemDataSet, ItemDataSet>.Instance.Count)
                    return null;

                return LDDataSetBase<LDItemDataSet, ItemDataSet>.Instance[this.baseIndex];
            }
        }

        [IgnoreDataMember]
        public int baseIndex
        {
            get
            {
                // Clamps the stored index into NONINDEX..MAXINDEX and writes it back, so a read
                // normalizes the serialized field; the setter stores any value unchecked until the
                // next read.
                return _baseIndex = Math.Min(DataSetDef.MAXINDEX, Math.Max(DataSetDef.NONINDEX, _baseIndex));
            }
            set
            {
                _baseIndex = value;
            }
        }
        #region [フィールド別名]
        [IgnoreDataMember]
        public string name
        {
            get
            {
                // Falls back to DataSetDef.NULL both when there is no master entry and when the
                // master name itself is null.
                return this.datas != null ? (this.datas.name ?? DataSetDef.NULL) : DataSetDef.NULL;
            }
        }

        [IgnoreDataMember]
        public bool open
        {
            get
            {
                return _open;
            }
            set
            {
                _open = value;
            }
        }

        [IgnoreDataMember]
        public int number
        {
            get
            {
                // Raises negative counts to 0 and, when a master entry exists, caps the count at
                // its limit, then stores the result. For example, with limit 99, a stored 150
                // reads as 99 and _number becomes 99; a stored -3 reads as 0. With no master entry
                // only the lower bound applies.
                return _number = this.datas != null ? Math.Min(this.datas.limit, Math.Max(0, _number)) : Math.Max(0, _number);
            }
            set
            {
                _number = value;
            }
        }

        [IgnoreDataMember]
        public int cost
        {
            get
            {
                return _cost;
            }
            set
            {
                _cost = value;
            }
        }

        [IgnoreDataMember]
        public int costDE
        {
            get
            {
                return _costDE;
            }
            set
            {
                _costDE = value;
            }
        }

        // DataSet....................
        [IgnoreDataMember]
        public int index
        {
            get
            {
                // Returns the master entry's own index field, which is not necessarily equal to
                // baseIndex.
                return this.datas.index;
            }
        }

        [IgnoreDataMember]
        public string id
        {
            get
            {
                // Same fallback rule as name: DataSetDef.NULL when there is no master entry or its
                // id is null.
                return this.datas != null ? (this.datas.id ?? DataSetDef.NULL) : DataSetDef.NULL;
            }
        }

        [IgnoreDataMember]
        public int flags
        {
            get
            {
                return this.datas.flags;
            }
        }

        [IgnoreDataMember]
        public string openItem
        {
            get
            {
                return this.datas.openItem;
            }
        }

        [IgnoreDataMember]
        public int rare
        {
            get
            {
                return this.datas.rare;
            }
        }

        [IgnoreDataMember]
        public int price
        {
            get
            {
                return this.datas.price;
            }
        }

        [IgnoreDataMember]
        public bool sale
        {
            get
            {
                return this.datas.sale;
            }
        }

        [IgnoreDataMember]
        public int limit
        {
            get
            {
                return this.datas.limit;
            }
        }


        #endregion

        [IgnoreDataMember]
        public ItemDataSet dataset
        {
            get
            {
                
                // Alias of datas with the same null rule.
                return this.datas;
            }
        }

        [IgnoreDataMember]
        public int max
        {
            // Has no storage of its own: reads and writes go through number, so a value set here
            // is clamped on the next read.
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }

        [IgnoreDataMember]
        public int saleprice
        {
            get
            {
                // Returns the master price unchanged, the same value as price.
                return this.datas.price;
            }
        }

        [IgnoreDataMember]
        public EquipType equipType
        {
            get
            {
                return this.datas.equipType;
            }
        }

        [IgnoreDataMember]
        public int equips
        {
            get
            {
                // Clamps into MIN_ITEMDATASET_MAX..MAX_ITEMDATASET_MAX and writes back; the field
                // is not serialized.
                return _equips = Math.Min(DataSetDef.MAX_ITEMDATASET_MAX, Math.Max(DataSetDef.MIN_ITEMDATASET_MAX, _equips));
            }
            set
            {
                _equips = value;
            }
        }

        [IgnoreDataMember]
        public string material
        {
            get
            {
                // Always returns DataSetDef.NULL and does not read the master entry's material.
                return DataSetDef.NULL;
            }
        }
        #endregion

        #region [便利プロパティ]

        public int COUNT
        {
            get
            {
                // Same value as number, including its clamping.
                return this.number;
            }
        }

        public int COUNTCS
        {
            get
            {
                // Not floored at zero: number 3 with cost 5 gives -2.
                return this.number - this.cost;
            }
        }

        public int COUNTDE
        {
            get
            {
                // Same calculation as COUNTCS but with costDE: number 10 with costDE 4 gives 6.
                return this.number - this.costDE;
            }
        }

        #endregion


        /// <summary>
        /// ユニットデータを所得
        /// </summary>
        public UnitData UNITDATA
        {
            get
            {
                // Chooses the unit lookup from the master flags: 0 looks up GetEquipDic and 1
                // looks up GetSoushinDic, both keyed by the master type string; any other flag
                // value leaves the result null.
                UnitData val = null;
                if(this.datas.flags == 0)
                {
                    val = userData.unitData.GetEquipDic(this.datas.type);
                }
                else if (this.datas.flags == 1)
                {
                    val = userData.unitData.GetSoushinDic(this.datas.type);
                }

                return val;
            }
        }

        /// <summary>
        /// RPG用の初期化
        /// </summary>
        public void InitRPG()
        {
            // Writes fields directly, bypassing the setters; NONINDEX makes datas return null
            // until an index is set.
            this._baseIndex = DataSetDef.NONINDEX;
            this._number = 0;
            this._cost = 0;
            this._costDE = 0;
        }

        /// <summary>
        /// Only delegates to SetRPG; nothing is reset first.
        /// </summary>
        public void InitRPG(ItemData dat)
        {
            SetRPG(dat);
        }

        public void SetRPG(ItemData dat)
        {
            // Reading the source through baseIndex and number clamps those values (and writes the
            // clamped values back on the source) before they are copied; the open flag is not
            // copied here.
            this._baseIndex = dat.baseIndex;
            this._number = dat.number;
            this._cost = dat.cost;
            this._costDE = dat.costDE;
        }

        /// <summary>
        ///　所持しているデータ区分を作る場合　Controllerで使用
        /// </summary>
        public void InitRPG(int index)
        {
            // The index is stored unclamped; baseIndex clamps it on the next read.
            _baseIndex = index;
            _number = 0;
            _cost = 0;
            _costDE = 0;
        }

    }

    /// <summary>
    /// Typed master item list; ItemData.datas reads its Instance, and ItemDataControl.Set builds
    /// one ItemData per entry.
    /// </summary>
    public class LDItemDataSet : LDDataSetBase<LDItemDataSet, ItemDataSet>
    {

    }

    /// <summary>
    /// Master item definition. All fields marked DataMember are serialized, including the public
    /// material, cost, equipType, status and attach fields, which only InitSLG and SetSLG assign.
    /// </summary>
    [DataContract]
    public class ItemDataSet : DataSetBase
    {
        #region [フィールド]

        [DataMember]
        protected int _index;

        [DataMember]
        protected string _id;

        [DataMember]
        protected int _flags;

        [DataMember]
        protected string _name;

        [DataMember]
        protected int _rare;

        [DataMember]
        protected int _price;

        [DataMember]
        protected bool _sale;

        [DataMember]
        protected int _limit;

        [DataMember]
        protected string _comment;

        [DataMember]
        protected bool _open;

        [DataMember]
        protected string _image;

        [DataMember]
        protected string _openItem;

        [DataMember]
        protected int _useing;

        [DataMember]
        protected int _grade;

        [DataMember]
        protected int _category;

        [DataMember]
        protected string _type;

        [DataMember]
        protected string _permission;

        [DataMember]
        protected int _attribute;

        [DataMember]
        protected string _recipe;

        /// <summary>
        /// SetRPG builds a new TacticsData from the source's value rather than assigning the same
        /// reference.
        /// </summary>
        [DataMember]
        protected TacticsData _active;

        /// <summary>
        /// This field and the public fields below are handled by InitSLG/SetSLG only; the
        /// constructors, InitRPG and SetRPG leave them at their C# defaults or unchanged.
        /// </summary>
        [DataMember]
        public string material;

        [DataMember]
        public int cost;

        [DataMember]
        public EquipType equipType;

        [DataMember]
        public List<SkillData> status;

        [DataMember]
        public List<SkillData> attach;

        #endregion

        #region [コンストラクタ　デストラクタ]

        /// <summary>
        /// Assigns the basic fields and then InitRPG reassigns most of them, adds grade, category,
        /// type, permission, attribute and recipe, and creates _active. _useing is set only here.
        /// </summary>
        public ItemDataSet()
        {
            _index = DataSetDef.NONINDEX;
            _id = DataSetDef.NULL;
            _name = DataSetDef.NULL;
            _flags = DataSetDef.MIN_ITEMDATASET_FLAGS;
            _rare = DataSetDef.MIN_ITEMDATASET_RARE;
            _price = DataSetDef.MIN_ITEMDATASET_PRICE;
            _sale = false;
            _limit = DataSetDef.MIN_ITEMDATASET_LIMIT;
            _comment = DataSetDef.NULL;
            _open = false;
            _openItem = DataSetDef.NULL;
            _image = DataSetDef.NULL;
            _useing = DataSetDef.MININDEX;
            InitRPG();
        }

        public ItemDataSet(ItemDataSet dat)
        {
            // Set copies the basic fields through their properties, then SetRPG overwrites them
            // and adds the RPG-only fields; useing and the SLG public fields are not copied.
            Set(dat);
            SetRPG(dat);
        }

        #endregion

        #region [フィールド別名]

        [IgnoreDataMember]
        public int index
        {
            get
            {
                return this._index;
            }

            set
            {
                _index = value;
            }
        }

        [IgnoreDataMember]
        public string id
        {
            get
            {
                return this._id;
            }

            set
            {
                _id = value;
            }
        }

        [IgnoreDataMember]
        public int flags
        {
            get
            {
                return this._flags;
            }

            set
            {
                _flags = value;
            }
        }

        [IgnoreDataMember]
        public string name
        {
            get
            {
                return this._name;
            }

            set
            {
                _name = value;
            }
        }

        [IgnoreDataMember]
        public int rare
        {
            get
            {
                return this._rare;
            }

            set
            {
                _rare = value;
            }
        }

        [IgnoreDataMember]
        public int price
        {
            get
            {
                return this._price;
            }

            set
            {
                _price = value;
            }
        }

        [IgnoreDataMember]
        public bool sale
        {
            get
            {
                return this._sale;
            }

            set
            {
                _sale = value;
            }
        }

        [IgnoreDataMember]
        public int limit
        {
            get
            {
                return this._limit;
            }

            set
            {
                _limit = value;
            }
        }

        [IgnoreDataMember]
        public string comment
        {
            get
            {
                return this._comment;
            }

            set
            {
                _comment = value;
            }
        }

        [IgnoreDataMember]
        public bool open
        {
            get
            {
                return this._open;
            }

            set
            {
                _open = value;
            }
        }

        [IgnoreDataMember]
        public string image
        {
            get
            {
                return this._image;
            }

            set
            {
                _image = value;
            }
        }

        [IgnoreDataMember]
        public string openItem
        {
            get
            {
                return this._openItem;
            }

            set
            {
                _openItem = value;
            }
        }
        [IgnoreDataMember]
        public int useing
        {
            get
            {
                return this._useing;
            }

            set
            {
                _useing = value;
            }
        }
        #endregion

        #region [メソッド]

        public void Set(ItemDataSet dat)
        {
            // Unlike SetRPG, this leaves grade, category, type, permission, attribute, recipe and
            // active untouched.
            this.index = dat.index;
            this.id = dat.id;
            this.name = dat.name;
            this.flags = dat.flags;
            this.rare = dat.rare;
            this.price = dat.price;
            this.sale = dat.sale;
            this.limit = dat.limit;
            this.comment = dat.comment;
            this.open = dat.open;
            this.openItem = dat.openItem;
            this.image = dat.image;
        }

        [IgnoreDataMember]
        public int grade
        {
            get
            {
                return _grade;
            }

            set
            {
                _grade = value;
            }
        }

        [IgnoreDataMember]
        public int category
        {
            get
            {
                return _category;
            }

            set
            {
                _category = value;
            }
        }

        [IgnoreDataMember]
        public string type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }

        [IgnoreDataMember]
        public string permission
        {
            get
            {
                return _permission;
            }

            set
            {
                _permission = value;
            }
        }

        [IgnoreDataMember]
        public int attribute
        {
            get
            {
                return _attribute;
            }

            set
            {
                _attribute = value;
            }
        }

        [IgnoreDataMember]
        public string recipe
        {
            get
            {
                return _recipe;
            }

            set
            {
                _recipe = value;
            }
        }

        [IgnoreDataMember]
        public TacticsData active
        {
            get
            {
                return _active;
            }

            set
            {
                _active = value;
            }
        }

        /// <summary>
        /// RPG用の初期化
        /// </summary>

        public void InitRPG()
        {

            // Does not touch _useing or the SLG public fields; _active is always a fresh
            // TacticsData afterwards, so it is not null after this call.
            this._index = DataSetDef.NONINDEX;
            this._id = DataSetDef.NULL;
            this._name = DataSetDef.NULL;
            this._flags = DataSetDef.MIN_ITEMDATASET_FLAGS;
            this._rare = DataSetDef.MIN_ITEMDATASET_RARE;
            this._grade = DataSetDef.MIN_ITEMDATASET_GRADE;
            this._category = DataSetDef.INIT_ITEMDATASET_CATEGORY;
            this._type = DataSetDef.NULL;
            this._permission = DataSetDef.NULL;
            this._attribute = DataSetDef.INIT_ITEMDATASET_ATTRIBUTE;
            this._recipe = DataSetDef.NULL;
            this._price = DataSetDef.MIN_ITEMDATASET_PRICE;
            this._sale = false;
            this._limit = DataSetDef.MIN_ITEMDATASET_LIMIT;
            this._comment = DataSetDef.NULL;
            this._open = false;
            this._openItem = DataSetDef.NULL;
            this._image = DataSetDef.NULL;

            this._active = new TacticsData();
        }

        public void InitRPG(ItemDataSet dat)
        {
            SetRPG(dat);
        }

        public void SetRPG(ItemDataSet dat)
        {
            this._index = dat.index;
            this._id = dat.id;
            this._name = dat.name;
            this._flags = dat.flags;
            this._rare = dat.rare;
            this._grade = dat.grade;
            this._category = dat.category;
            this._type = dat.type;
            this._permission = dat.permission;
            this._attribute = dat.attribute;
            this._price = dat.price;
            this._sale = dat.sale;
            this._limit = dat.limit;
            this._comment = dat.comment;
            this._open = dat.open;
            this._openItem = dat.openItem;
            this._recipe = dat.recipe;
            this._image = dat.image;
            // A new TacticsData is constructed from dat.active, so this instance does not share
            // the source's object reference.
            this._active = new TacticsData(dat.active);
        }

        public void InitSLG()
        {
            // Resets the SLG field set through the properties. cost is set from
            // MIN_ITEMDATASET_LIMIT, and status and attach are rebuilt by SetInitialize sized by
            // their ITEMDATASET constants.
            this.index = DataSetDef.NONINDEX;
            this.id = DataSetDef.NULL;
            this.flags = DataSetDef.MIN_ITEMDATASET_FLAGS;
            this.name = DataSetDef.NULL;
            this.rare = DataSetDef.MIN_ITEMDATASET_RARE;
            this.price = DataSetDef.MIN_ITEMDATASET_PRICE;
            this.sale = false;
            this.limit = DataSetDef.MIN_ITEMDATASET_LIMIT;
            this.material = DataSetDef.NULL;
            this.cost = DataSetDef.MIN_ITEMDATASET_LIMIT;
            this.comment = DataSetDef.NULL;
            this.equipType = new EquipType();
            this.status = DataSetDef.SetInitialize<SkillData>(DataSetDef.ITEMDATASET_STATUS);
            this.attach = DataSetDef.SetInitialize<SkillData>(DataSetDef.ITEMDATASET_ATTACH);
            this.open = false;
            this.image = DataSetDef.NULL;
            openItem = DataSetDef.NULL;
        }

        public void InitSLG(ItemDataSet dat)
        {
            SetSLG(dat);
        }
        public void SetSLG(ItemDataSet dat)
        {
            // equipType, status and attach are rebuilt with new EquipType and ListClassCopy
            // instead of sharing the source's objects; grade, category, type, permission,
            // attribute, recipe, active and useing are not copied.
            this.index = dat.index;
            this.id = dat.id;
            this.flags = dat.flags;
            this.name = dat.name;
            this.rare = dat.rare;
            this.price = dat.price;
            this.sale = dat.sale;
            this.limit = dat.limit;
            this.material = dat.material;
            this.cost = dat.cost;
            this.comment = dat.comment;
            this.equipType = new EquipType(dat.equipType);
            this.status = DataSetDef.ListClassCopy(dat.status);
            this.attach = DataSetDef.ListClassCopy(dat.attach);
            this.open = dat.open;
            this.image = dat.image;
            openItem = dat.openItem;
        }
        #endregion
    }
}
