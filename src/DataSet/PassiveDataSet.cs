/*
 * Holds one passive master record in protected fields, each exposed through a plain get/set
 * property with no validation. Only the underscore fields carry DataMember, while the properties
 * are IgnoreDataMember, so each value is serialized once under its field name. The default
 * constructor sets sentinel defaults, and the copy constructor delegates to Set, which copies all
 * six values from another record.
 */
using UnityEngine;
using DataSet;
using System.Runtime.Serialization;

namespace DataSet
{
    /// <summary>
    /// パッシブマスターデータ
    /// </summary>
    [DataContractAttribute]
    public class PassiveDataSet : DataSetBase
    {
        /// <summary>
        /// Protected, so subclasses can reach the stored values directly; other code goes through
        /// the properties below.
        /// </summary>
        [DataMemberAttribute] protected int _index;                 // ラダーインデックス
        [DataMemberAttribute] protected string _id;                 // パッシブID
        [DataMemberAttribute] protected string _name;               // パッシブ名
        [DataMemberAttribute] protected int _type;                  // パッシブ種類
        [DataMemberAttribute] protected string _comment;            // コメント
        [DataMemberAttribute] protected string _active;             // アクティブ一覧

        /// <summary>
        /// データの初期化
        /// </summary>
        public PassiveDataSet()
        {
            // Strings start at DataSetDef.NULL, the index at NONINDEX and the type at
            // MIN_PASSIVEDATASET_TYPE.
            this._index = DataSetDef.NONINDEX;
            this._id = DataSetDef.NULL;
            this._name = DataSetDef.NULL;
            this._active = DataSetDef.NULL;
            this._type = DataSetDef.MIN_PASSIVEDATASET_TYPE;
            this._comment = DataSetDef.NULL;
        }

        /// <summary>
        /// データのコピーによる初期化
        /// </summary>
        /// <param name="dat"></param>
        public PassiveDataSet(PassiveDataSet dat)
        {
            // Skips the default values entirely. A null dat throws NullReferenceException inside
            // Set.
            this.Set(dat);
        }

        /// <summary>
        /// インデックス
        /// </summary>
        [IgnoreDataMember]
        public int index
        {
            set
            {
                _index = value;
            }
            get
            {
                return _index;
            }
        }

        /// <summary>
        /// パッシブID
        /// </summary>
        [IgnoreDataMember]
        public string id
        {
            set
            {
                _id = value;
            }
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// パッシブ名
        /// </summary>
        [IgnoreDataMember]
        public string name
        {
            set
            {
                _name = value;
            }
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// アクティブ一覧
        /// </summary>
        [IgnoreDataMember]
        public string active
        {
            set
            {
                _active = value;
            }
            get
            {
                return _active;
            }
        }

        /// <summary>
        /// パッシブの種類
        /// </summary>
        [IgnoreDataMember]
        public int type
        {
            get { return (_type); }
            set { _type = value; }
        }

        /// <summary>
        /// コメント
        /// </summary>
        [IgnoreDataMember]
        public string comment
        {
            get { return (this._comment); }
            set { this._comment = value; }
        }

        /// <summary>
        /// データのセット
        /// </summary>
        /// <param name="dat"></param>
        public void Set(PassiveDataSet dat)
        {
            // Reads dat through its properties and writes this record's fields directly. All six
            // members are strings or ints, so afterwards nothing mutable is shared with dat.
            this._index = dat.index;
            this._id = dat.id;
            this._name = dat.name;
            this._active = dat.active;
            this._type = dat.type;
            this._comment = dat.comment;
        }
    }
}
