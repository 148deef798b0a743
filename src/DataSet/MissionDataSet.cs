/*
 * Holds one mission's master record as public data-contract fields: identifiers, chapter and
 * category numbers, map and event-battle name lists, limits, costs, a nested RewardData and the
 * condition and scenario strings. The default constructor gives every field a DataSetDef sentinel
 * or minimum. Set copies another record field by field, and the copy constructor simply delegates
 * to it. LimitFree and LimitSpecial read limit as flags, and DBSetDifficulty writes difficulty and
 * hands the new value back.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace DataSet
{
    /// <summary>
    /// ミッションマスターデータ
    /// </summary>
    [DataContractAttribute]
    public class MissionDataSet : DataSetBase
    {
        /// <summary>
        /// Each field is public and marked as a data member, so it is read and written directly
        /// with no clamping or null handling. The defaults below hold only when the parameterless
        /// constructor ran.
        /// </summary>
        [DataMemberAttribute] public string uid;
        [DataMemberAttribute] public string ident;
        [DataMemberAttribute] public string name;
        [DataMemberAttribute] public int chapter;
        [DataMemberAttribute] public string title;
        [DataMemberAttribute] public int type;
        [DataMemberAttribute] public int category;
        [DataMemberAttribute] public int difficulty;
        [DataMemberAttribute] public string display;
        [DataMemberAttribute] public string mapdata;
        /// <summary>
        /// mapdatasIndex and evbattlesIndex each pair with the list declared after it, and both
        /// start at DataSetDef.NONINDEX. Nothing in this class checks either index against its
        /// list's length.
        /// </summary>
        [DataMemberAttribute] public int mapdatasIndex;
        [DataMemberAttribute] public List<string> mapdatas;
        [DataMemberAttribute] public int evbattlesIndex;
        [DataMemberAttribute] public List<string> evbattles;
        [DataMemberAttribute] public string connect;
        [DataMemberAttribute] public string comments;
        [DataMemberAttribute] public int limit;
        [DataMemberAttribute] public string advanceLimit;
        [DataMemberAttribute] public List<int> character;
        [DataMemberAttribute] public int moved;
        [DataMemberAttribute] public int costTurn;
        [DataMemberAttribute] public string image;
        [DataMemberAttribute] public int provision;
        [DataMemberAttribute] public int goal;
        [DataMemberAttribute] public int attacks;
        [DataMemberAttribute] public int battleReward;
        /// <summary>
        /// reward is a nested object, and Set builds a fresh RewardData from the source's reward
        /// instead of sharing that instance.
        /// </summary>
        [DataMemberAttribute] public RewardData reward;
        [DataMemberAttribute] public int conditions;
        [DataMemberAttribute] public string winConditions;
        [DataMemberAttribute] public string loseConditions;
        [DataMemberAttribute] public string spConditions;
        [DataMemberAttribute] public string challenge;
        [DataMemberAttribute] public string preScenario;
        [DataMemberAttribute] public string openScenario;
        [DataMemberAttribute] public string missionFace;
        [DataMemberAttribute] public string situation;
        [DataMemberAttribute] public int id;

        /// <summary>
        /// データの初期化
        /// </summary>
        public MissionDataSet()
        {
            // Assigns each of the 37 fields, so a fresh record starts from known defaults rather
            // than language defaults. Strings get DataSetDef.NULL, and numbers get a DataSetDef
            // minimum, NONINDEX or 0.
            this.id = 0;
            this.uid = DataSetDef.NULL;
            this.ident = DataSetDef.NULL;
            this.name = DataSetDef.NULL;
            this.chapter = DataSetDef.MIN_MISSIONDATASET_CHAPTER;
            this.title = DataSetDef.NULL;
            this.type = DataSetDef.MIN_MISSIONDATASET_TYPE;
            this.category = DataSetDef.MIN_MISSIONDATASET_CATEGORY;
            this.difficulty = DataSetDef.MIN_MISSIONDATASET_DIFF;
            this.display = DataSetDef.NULL;
            this.mapdata = DataSetDef.NULL;
            this.mapdatasIndex = DataSetDef.NONINDEX;
            // The map and event-battle lists are built by SetInitialize with a count of 5 and
            // DataSetDef.NULL as the fill value. character instead uses the
            // MISSIONDATASET_CHARACTER count filled with NONINDEX.
            this.mapdatas = DataSetDef.SetInitialize<string>(5, DataSetDef.NULL);
            this.evbattlesIndex = DataSetDef.NONINDEX;
            this.evbattles = DataSetDef.SetInitialize<string>(5, DataSetDef.NULL);
            this.connect = DataSetDef.NULL;
            this.comments = DataSetDef.NULL;
            this.limit = DataSetDef.MIN_MISSIONDATASET_LIMIT;
            this.advanceLimit = DataSetDef.NULL;
            this.character = DataSetDef.SetInitialize<int>(DataSetDef.MISSIONDATASET_CHARACTER, DataSetDef.NONINDEX);
            this.moved = DataSetDef.MIN_MISSIONDATASET_MOVED;
            this.costTurn = DataSetDef.MIN_MISSIONDATASET_COSTTURN;
            this.image = DataSetDef.NULL;
            this.provision = DataSetDef.MIN_MISSIONDATASET_PROVISION;
            this.goal = DataSetDef.MIN_MISSIONDATASET_PROVISION;
            this.attacks = DataSetDef.MIN_MISSIONDATASET_ATTACKS;
            this.battleReward = DataSetDef.NONINDEX;
            this.reward = new RewardData();
            this.conditions = 0;
            this.winConditions = DataSetDef.NULL;
            this.loseConditions = DataSetDef.NULL;
            this.spConditions = DataSetDef.NULL;
            this.challenge = DataSetDef.NULL;
            this.preScenario = DataSetDef.NULL;
            this.openScenario = DataSetDef.NULL;
            this.missionFace = DataSetDef.NULL;
            this.situation = DataSetDef.NULL;
        }

        /// <summary>
        /// データのコピーによる初期化
        /// </summary>
        /// <param name="dat"></param>
        public MissionDataSet(MissionDataSet dat)
        {
            // Only Set runs here, so none of the defaults above apply and every field comes from
            // dat. A null dat throws NullReferenceException on its first read.
            this.Set(dat);
        }

        /// <summary>
        /// データのセット
        /// </summary>
        /// <param name="dat"></param>
        public void Set(MissionDataSet dat)
        {
            // Copies field by field in the constructor's order, assigning scalars and strings
            // directly. The three lists go through DataSetDef.ListCopy and the reward through the
            // RewardData copy constructor, rather than taking over dat's references.
            this.id = dat.id;
            this.uid = dat.uid;
            this.ident = dat.ident;
            this.name = dat.name;
            this.chapter = dat.chapter;
            this.title = dat.title;
            this.type = dat.type;
            this.category = dat.category;
            this.difficulty = dat.difficulty;
            this.display = dat.display;
            this.mapdata = dat.mapdata;
            this.mapdatasIndex = dat.mapdatasIndex;
            this.mapdatas = DataSetDef.ListCopy<string>(dat.mapdatas);
            this.evbattlesIndex = dat.evbattlesIndex;
            this.evbattles = DataSetDef.ListCopy<string>(dat.evbattles);
            this.connect = dat.connect;
            this.comments = dat.comments;
            this.limit = dat.limit;
            this.advanceLimit = dat.advanceLimit;
            this.character = DataSetDef.ListCopy<int>(dat.character);
            this.moved = dat.moved;
            this.costTurn = dat.costTurn;
            this.image = dat.image;
            this.provision = dat.provision;
            this.goal = dat.goal;
            this.attacks = dat.attacks;
            this.battleReward = dat.battleReward;
            this.reward = new RewardData(dat.reward);
            this.conditions = dat.conditions;
            this.winConditions = dat.winConditions;
            this.loseConditions = dat.loseConditions;
            this.spConditions = dat.spConditions;
            this.challenge = dat.challenge;
            this.preScenario = dat.preScenario;
            this.openScenario = dat.openScenario;
            this.missionFace = dat.missionFace;
            this.situation = dat.situation;
        }

        // コード時以外無効プロパティ群
        [IgnoreDataMember] public bool LimitFree { get { return (limit == 0) ? true : false; } }
        /// <summary>
        /// Both flags are derived from limit and excluded from serialization. A limit of 0 makes
        /// LimitFree true, -1 makes LimitSpecial true, and any other value, such as 5, leaves both
        /// false, so the two are never true together.
        /// </summary>
        [IgnoreDataMember] public bool LimitSpecial { get { return (limit == -1) ? true : false; } }

        /// <summary>
        /// 難易度の設定
        /// </summary>
        /// <param name="diff"></param>
        /// <returns></returns>
        public int DBSetDifficulty(int diff)
        {
            // Returns the value of the assignment, so DBSetDifficulty(3) stores 3 and returns 3.
            // No check against MIN_MISSIONDATASET_DIFF is made.
            return (this.difficulty = diff);
        }
    }
}
