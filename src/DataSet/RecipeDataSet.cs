/*
 * Holds one recipe master record split into three groups. Set handles index, id and openItem. The
 * RPG methods handle name, openLevel, openScenario, the open flag, requireItem and the resource
 * and material lists. The SLG methods handle the magna and mother integer lists. The default
 * constructor fills the base fields and then runs InitRPG and InitSLG. The copy constructor runs
 * Set, InitRPG(dat) and InitSLG(dat) in turn, so a full copy needs all three calls.
 */
using UnityEngine;
using DataSet;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace DataSet
{
    /// <summary>
    /// レシピマスターデータ
    /// </summary>
    [DataContractAttribute]
    public class RecipeDataSet : DataSetBase
    {
        /// <summary>
        /// These fields are the serialized storage. The public properties are IgnoreDataMember and
        /// pass values through without checks.
        /// </summary>
        [DataMemberAttribute] protected int _index;                 // ラダーインデックス
        [DataMemberAttribute] protected string _id;                 // レシピID
        [DataMemberAttribute] protected string _openItem;           // 開放アイテム

        [DataMemberAttribute] protected string _name;               // レシピ名
        [DataMemberAttribute] protected int _openLevel;             // 開放レベル
        [DataMemberAttribute] protected string _openScenario;       // シナリオ開放
        [DataMemberAttribute] protected bool _open;                 // レシピ開放フラグ
        [DataMemberAttribute] protected string _requireItem;        // 必須アイテム

        [DataMemberAttribute] protected List<int> _resource;        // リソース
        [DataMemberAttribute] protected List<MaterialData> _material;  // アイテム
        /// <summary>
        /// Unlike the protected fields above, magna and mother are private, so subclasses reach
        /// them only through the properties.
        /// </summary>
        [DataMemberAttribute] private List<int> _magna;			    // Magna
        [DataMemberAttribute] private List<int> _mother;		    // Mother

        /// <summary>
        /// データの初期化
        /// </summary>
        public RecipeDataSet()
        {
            // Only the three base fields are set here; the rest comes from InitRPG and InitSLG.
            this._index = DataSetDef.NONINDEX;
            this._id = DataSetDef.NULL;
            this._openItem = DataSetDef.NULL;
            this.InitRPG();
            this.InitSLG();
        }

        /// <summary>
        /// データのコピーによる初期化
        /// </summary>
        /// <param name="dat"></param>
        public RecipeDataSet(RecipeDataSet dat)
        {
            // Set alone copies only index, id and openItem, so the two Init calls are needed to
            // copy the remaining groups.
            this.Set(dat);
            this.InitRPG(dat);
            this.InitSLG(dat);
        }

        /// <summary>
        /// インデックス
        /// </summary>
        [IgnoreDataMember]
        public int index { get { return _index; } set { _index = value; } }

        /// <summary>
        /// レシピID
        /// </summary>
        [IgnoreDataMember]
        public string id { get { return this._id; } set { this._id = value; } }

        /// <summary>
        /// 開放アイテム
        /// </summary>
        [IgnoreDataMember]
        public string openItem { get { return this._openItem; } set { this._openItem = value; } }

        /// <summary>
        /// データのセット
        /// </summary>
        public void Set(RecipeDataSet dat)
        {
            // Copies only the three base values. It reads dat._id directly, which is allowed
            // because dat is of the same class.
            this._index = dat.index;
            this._id = dat._id;
            this._openItem = dat.openItem;
        }

        [IgnoreDataMember] public string name { get { return this._name; } set { this._name = value; } }
        [IgnoreDataMember] public int openLevel { get { return this._openLevel; } set { this._openLevel = value; } }
        [IgnoreDataMember] public string openScenario { get { return this._openScenario; } set { this._openScenario = value; } }
        [IgnoreDataMember] public bool open { get { return this._open; } set { this._open = value; } }
        [IgnoreDataMember] public string requireItem { get { return this._requireItem; } set { this._requireItem = value; } }

        /// <summary>
        /// The list properties return and accept the list reference itself, so a caller editing the
        /// returned list changes this record.
        /// </summary>
        [IgnoreDataMember] public List<int> resource { get { return this._resource; } set { this._resource = value; } }
        [IgnoreDataMember] public List<MaterialData> material { get { return this._material; } set { this._material = value; } }

        /// <summary>
        /// データの初期化
        /// </summary>
        public void InitRPG()
        {
            this._name = DataSetDef.NULL;
            this._openLevel = 0;
            this._openScenario = DataSetDef.NULL;
            this._open = false;
            this._requireItem = DataSetDef.NULL;

            // resource gets RECIPEDATASET_RESOURCE entries filled with 0. material is built with
            // the same count through the one-argument SetInitialize overload.
            this._resource = DataSetDef.SetInitialize<int>(DataSetDef.RECIPEDATASET_RESOURCE, 0);
            this._material = DataSetDef.SetInitialize<MaterialData>(DataSetDef.RECIPEDATASET_RESOURCE);
        }

        /// <summary>
        /// データの初期化
        /// </summary>
        /// <param name="dat"></param>
        public void InitRPG(RecipeDataSet dat)
        {
            // Behaves exactly like SetRPG.
            this.SetRPG(dat);
        }

        /// <summary>
        /// データのセット
        /// </summary>
        public void SetRPG(RecipeDataSet dat)
        {
            this._name = dat.name;
            this._openLevel = dat.openLevel;
            this._openScenario = dat.openScenario;
            this._open = dat.open;
            this._requireItem = dat.requireItem;

            // resource is copied with ListCopy and material with ListClassCopy, rather than
            // assigning dat's lists.
            this._resource = DataSetDef.ListCopy<int>(dat.resource);
            this._material = DataSetDef.ListClassCopy<MaterialData>(dat.material);
        }

        /// <summary>
        /// Magna
        /// </summary>
        [IgnoreDataMember]
        public List<int> magna
        {
            get { return this._magna; }
            set { this._magna = value; }
        }

        /// <summary>
        /// Mother
        /// </summary>
        [IgnoreDataMember]
        public List<int> mother
        {
            get { return this._mother; }
            set { this._mother = value; }
        }

        /// <summary>
        /// データの初期化
        /// </summary>
        public void InitSLG()
        {
            // magna is sized by DataSetDef.MAGNA and mother by DataSetDef.MOTHER, each filled with
            // its MIN value.
            this._magna = DataSetDef.SetInitialize<int>(DataSetDef.MAGNA, DataSetDef.MIN_MAGNA);
            this._mother = DataSetDef.SetInitialize<int>(DataSetDef.MOTHER, DataSetDef.MIN_MOTHER);
        }

        /// <summary>
        /// データの初期化
        /// </summary>
        public void InitSLG(RecipeDataSet dat)
        {
            this.SetSLG(dat);
        }

        /// <summary>
        /// データのセット
        /// </summary>
        public void SetSLG(RecipeDataSet dat)
        {
            // Assigns dat's list references directly. After a copy both records hold the same
            // magna and mother lists, so an element change through one is seen by the other.
            this._magna = dat.magna;
            this._mother = dat.mother;
        }
    }
}
