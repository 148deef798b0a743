/*
 * Holds one tactics entry: id and name as base values, level in an RPG group, and image, voice and
 * script in an SLG group. The string getters replace a null field with DataSetDef.NULL, and the
 * level getter clamps into the DataSetDef tactics level range. Each getter stores its result back
 * into the field. Set copies all six values by reading another record's getters, so null strings
 * and out-of-range levels are normalized in both records.
 */
using UnityEngine;
using DataSet;
using System.Runtime.Serialization;

using System;

namespace DataSet
{
    /// <summary>
    /// タクティクス用データ
    /// </summary>
    [DataContractAttribute]
    public class TacticsData : DataSetBase
    {
        [DataMemberAttribute] private string _id;			    // ID
        [DataMemberAttribute] private string _name;			    // 名前
        [DataMemberAttribute] private int _level;				// レベル
        [DataMemberAttribute] private string _image;            // タクティクス用イメージ
        [DataMemberAttribute] private string _voice;            // ボイス
        [DataMemberAttribute] private string _script;           // スクリプト

        /// <summary>
        /// データの初期化
        /// </summary>
        public TacticsData()
        {
            // Runs InitRPG but not InitSLG, so image, voice and script stay null until they are
            // set or until their getters first replace null with DataSetDef.NULL.
            this._id = DataSetDef.NULL;
            this._name = DataSetDef.NULL;

            this.InitRPG();
        }

        /// <summary>
        /// データのコピーによる初期化
        /// </summary>
        /// <param name="dat"></param>
        public TacticsData(TacticsData dat)
        {
            // Set copies every field, so the copy never depends on defaults from the parameterless
            // constructor.
            this.Set(dat);
        }

        /// <summary>
        /// ID
        /// </summary>
        [IgnoreDataMember]
        public string id
        {
            set
            {
                this._id = value;
            }
            get
            {
                // The null-coalescing assignment means the getter never returns null: a null field
                // becomes DataSetDef.NULL and stays that way.
                return (this._id = this._id ?? DataSetDef.NULL);
            }
        }

        /// <summary>
        /// 名前
        /// </summary>
        [IgnoreDataMember]
        public string name
        {
            set
            {
                this._name = value;
            }
            get
            {
                return (this._name = this._name ?? DataSetDef.NULL);
            }
        }

        /// <summary>
        /// データのセット
        /// </summary>
        /// <param name="dat"></param>
        public void Set(TacticsData dat)
        {
            // Reading dat.id and dat.name normalizes dat's own fields as a side effect before they
            // are copied.
            this._id = dat.id;
            this._name = dat.name;
            this.SetRPG(dat);
            this.SetSLG(dat);
        }

        /// <summary>
        /// レベル
        /// </summary>
        [IgnoreDataMember]
        public int level
        {
            set
            {
                // Stored without bounds; clamping happens on the next read.
                this._level = value;
            }
            get
            {
                // Clamps into MIN/MAX_UNITDATASET_TACTICS_LEVEL and stores the result. With bounds
                // of, say, 1 and 10, a stored 0 reads as 1 and 12 reads as 10.
                return (this._level = Math.Min(DataSetDef.MAX_UNITDATASET_TACTICS_LEVEL, Math.Max(DataSetDef.MIN_UNITDATASET_TACTICS_LEVEL, this._level)));
            }
        }

        /// <summary>
        /// データの初期化
        /// </summary>
        public void InitRPG()
        {
            this._level = DataSetDef.MIN_UNITDATASET_TACTICS_LEVEL;
        }

        /// <summary>
        /// データのセット
        /// </summary>
        /// <param name="dat"></param>
        public void SetRPG(TacticsData dat)
        {
            // Reading dat.level clamps dat's field before the value is copied here.
            this._level = dat.level;
        }

        /// <summary>
        /// タクティクス用イメージ
        /// </summary>
        [IgnoreDataMember]
        public string image
        {
            set
            {
                this._image = value;
            }
            get
            {
                // Uses the same null-to-DataSetDef.NULL replacement as id, stored back into the
                // field.
                return (this._image = this._image ?? DataSetDef.NULL);
            }
        }

        /// <summary>
        /// ボイス
        /// </summary>
        [IgnoreDataMember]
        public string voice
        {
            set
            {
                this._voice = value;
            }
            get
            {
                return (this._voice = this._voice ?? DataSetDef.NULL);
            }
        }

        /// <summary>
        /// スクリプト
        /// </summary>
        [IgnoreDataMember]
        public string script
        {
            set
            {
                this._script = value;
            }
            get
            {
                return (this._script = this._script ?? DataSetDef.NULL);
            }
        }

        /// <summary>
        /// データの初期化
        /// </summary>
        public void InitSLG()
        {
            // Neither constructor calls this reset. Calling it sets all three strings to
            // DataSetDef.NULL.
            this._image = DataSetDef.NULL;
            this._voice = DataSetDef.NULL;
            this._script = DataSetDef.NULL;
        }

        /// <summary>
        /// データのセット
        /// </summary>
        /// <param name="dat"></param>
        public void SetSLG(TacticsData dat)
        {
            // Reads through dat's null-coalescing getters, so a null image, voice or script in dat
            // arrives here as DataSetDef.NULL.
            this._image = dat.image;
            this._voice = dat.voice;
            this._script = dat.script;
        }
    }
}
