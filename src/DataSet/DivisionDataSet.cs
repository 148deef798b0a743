/*
 * Defines the stored record for one division: name, identity, owner, leader, settings, member
 * entries and media references. The record is serialized through DataContract fields.
 * LDDivisionDataSet adds no members; it only binds this record type into the generic
 * LDDataSetBase. DivisionDataSet is seeded with DataSetDef defaults by its parameterless
 * constructor. The copy constructor and Set copy another instance field by field instead, so the
 * two construction paths never mix.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataSet
{
    //======================================DIVISIONDATA(＝部隊データ・部隊編成ファイル)
    public class LDDivisionDataSet : LDDataSetBase<LDDivisionDataSet, DivisionDataSet>
    {
    }

    /// <summary>
    /// Every _ field is a DataMember, while the matching public properties are IgnoreDataMember.
    /// Serialized state is therefore exactly these fields, regardless of property logic.
    /// </summary>
    [DataContract]
    public class DivisionDataSet : DataSetBase
    {
        [DataMember] protected int _index; //部隊番号
        [DataMember] protected string _id; //部隊固有ＩＤ(IDENTIFIER)
        [DataMember] protected string _name; //部隊名
        [DataMember] protected string _unique; //武将
        [DataMember] protected string _troops; //兵種
        [DataMember] protected int _dominion; //領主番号

        [DataMember] protected int _leader; //統率者番号（＝武将番号）

        [DataMember] protected int _role; //役割フラグ

        [DataMember] protected int _useSkill; //スキル使用設定

        [DataMember] protected int _reinforcements; //増援

        [DataMember] protected string _bgm; //BGM
        [DataMember] protected string _bg; //戦闘画面背景


        /// <summary>
        /// Starts at the literal 0 rather than at a DataSetDef minimum like its neighbours.
        /// </summary>
        [DataMember] protected int _force; //パラメータ倍率

        /// <summary>
        /// Created in the constructor at length DIVISIONDATASET_DIVS through SetInitialize.
        /// </summary>
        [DataMember] protected List<DiviData> _divs; //部隊員情報

        [DataMember] protected int _script; //交戦時スクリプト
        [DataMember] protected List<string> _image1; //画像

        /// <summary>
        /// These three are private rather than protected, so derived classes reach them only
        /// through the properties.
        /// </summary>
        [DataMember] private int _useAssist; //援軍スキル使用設定
        [DataMember] private int _ai; //AI
        [DataMember] private int _progress; //進捗

        /// <summary>
        /// Each field gets a DataSetDef constant. The two lists are built by SetInitialize at fixed
        /// lengths, with _image1 given DataSetDef.NULL as its fill value.
        /// </summary>
        public DivisionDataSet()
        {
            _index = DataSetDef.NONINDEX;
            _id = DataSetDef.NULL;
            _name = DataSetDef.NULL;
            _unique = DataSetDef.NULL;
            _troops = DataSetDef.NULL;
            _dominion = DataSetDef.MIN_DOMINION;
            _leader = DataSetDef.NON_DIVISIONDATASET_LEADER;
            _role = DataSetDef.MIN_DIVISIONDATASET_ROLE;

            _useSkill = DataSetDef.MIN_DIVISIONDATASET_USESKILL;
            _useAssist = DataSetDef.INIT_DIVISIONDATASET_USEASSIST;
            _ai = DataSetDef.MIN_DIVISIONDATASET_AI;
            _reinforcements = DataSetDef.MIN_DIVISIONDATASET_REINFORCEMENTS;

            _bgm = DataSetDef.NULL;
            _bg = DataSetDef.NULL;

            _force = 0;
            _progress = DataSetDef.MIN_DIVISIONDATASET_PROGRESS;

            _divs = DataSetDef.SetInitialize<DiviData>(DataSetDef.DIVISIONDATASET_DIVS);
            _script = DataSetDef.MIN_DIVISIONDATASET_SCRIPT;
            _image1 = DataSetDef.SetInitialize(DataSetDef.DIVISIONDATASET_IMAGE1, DataSetDef.NULL);
        }


        /// <summary>
        /// Skips the default seeding entirely; every field comes from dat via Set, and a null dat
        /// throws when its first property is read.
        /// </summary>
        public DivisionDataSet(DivisionDataSet dat)
        {
            Set(dat);
        }

        /// <summary>
        /// Unlike EquipData, these properties do no clamping or null substitution, so anything
        /// assigned, including null lists, is returned as is.
        /// </summary>
        [IgnoreDataMember]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        [IgnoreDataMember]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        [IgnoreDataMember]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [IgnoreDataMember]
        public string unique
        {
            get { return _unique; }
            set { _unique = value; }
        }

        [IgnoreDataMember]
        public string troops
        {
            get { return _troops; }
            set { _troops = value; }
        }

        [IgnoreDataMember]
        public int dominion
        {
            get { return _dominion; }
            set { _dominion = value; }
        }

        [IgnoreDataMember]
        public int leader
        {
            get { return _leader; }
            set { _leader = value; }
        }

        [IgnoreDataMember]
        public int role
        {
            get { return _role; }
            set { _role = value; }
        }

        [IgnoreDataMember]
        public int useSkill
        {
            get { return _useSkill; }
            set { _useSkill = value; }
        }

        [IgnoreDataMember]
        public int reinforcements
        {
            get { return _reinforcements; }
            set { _reinforcements = value; }
        }

        [IgnoreDataMember]
        public string bgm
        {
            get { return _bgm; }
            set { _bgm = value; }
        }

        [IgnoreDataMember]
        public string bg
        {
            get { return _bg; }
            set { _bg = value; }
        }

        [IgnoreDataMember]
        public int force
        {
            get { return _force; }
            set { _force = value; }
        }

        [IgnoreDataMember]
        public List<DiviData> divs
        {
            get { return _divs; }
            set { _divs = value; }
        }

        [IgnoreDataMember]
        public int script
        {
            get { return _script; }
            set { _script = value; }
        }

        [IgnoreDataMember]
        public List<string> image1
        {
            get { return _image1; }
            set { _image1 = value; }
        }

        [IgnoreDataMember]
        public int useAssist
        {
            get { return _useAssist; }
            set { _useAssist = value; }
        }

        [IgnoreDataMember]
        public int ai
        {
            get { return _ai; }
            set { _ai = value; }
        }

        [IgnoreDataMember]
        public int progress
        {
            get { return _progress; }
            set { _progress = value; }
        }


        /// <summary>
        /// Reads the source through its properties and assigns each field. The two lists go through
        /// DataSetDef helpers instead of taking the source's list references directly.
        /// </summary>
        public void Set(DivisionDataSet dat)
        {
            _index = dat.index;
            _id = dat.id;
            _name = dat.name;
            _unique = dat.unique;
            _troops = dat.troops;
            _dominion = dat.dominion;
            _leader = dat.leader;
            _role = dat.role;

            _useSkill = dat.useSkill;
            _useAssist = dat.useAssist;
            _ai = dat.ai;
            _reinforcements = dat.reinforcements;

            _bgm = dat.bgm;
            _bg = dat.bg;

            _force = dat.force;
            _progress = dat.progress;

            // A null dat.divs or dat.image1 is passed straight to the helpers.
            _divs = DataSetDef.ListClassCopy(dat.divs);
            _script = dat.script;
            _image1 = DataSetDef.ListCopy(dat.image1);
        }
    }
}
