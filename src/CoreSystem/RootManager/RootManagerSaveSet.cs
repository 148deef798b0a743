/*
 * Records save state: the loaded node name, scene and save file names, flags, and node references
 * made of a file name, a guid and a count. The nested isNodeData is the reference type used for
 * the current, next and previous nodes, the isNodes list and the recallList dictionary. It stores
 * files without directory or extension, so references built from different paths to the same file
 * compare equal.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Controllers;
using CoreSystem.Framework.MessageSystem;
using CoreSystem.Framework.Loaders;

using System.Xml.Serialization;
using System.Runtime.Serialization;

// ゲームセーブ管理

namespace CoreSystem.RootManager
{
    // ゲームセーブ用差分データ 
    [DataContract]
    public class RootManagerSaveSet
    {
        // ロードモード用定数
        public enum NodeType
        {
            /// <summary>
            /// Both members have the value 0, so NodeType.name and NodeType.id compare equal.
            /// </summary>
            name = 0,
            id = 0,
        }

        [DataMember]
        public string NodeName;// ロードされたノード名

        [DataMember]
        public int loadmode;   //　マウス、キーから着たかのフラグ管理(回想からのジャンプ時常に最終ページへ行くため

        [DataMember]
        public int status;   // 回想用フラグ

        [DataMember]
        public string loadSceneName;     // 次にロードされるべきシーン名、再読み込み用

        [DataMember]
        public string SaveName;     // セーブ用ユニークなセーブファイル名

        [DataMember]
        public string SaveSubName;  // ゲームが読んでいるファイル名

        [DataMember]
        public string over;// オーバースロー用セーブID ※ゲームID使用で

        [DataMember]
        public string[] overflag;// オーバースロー用セーブID ※ゲームID使用で

        [DataMember]
        public int snapNode = -1;    // ゲーム全体のセーブに必要な情報マウス、キーのどちらから遷移来たかのフラグ0:mouse 1:key -1:none

        [DataMember]
        public int debug = -1;

        [DataMember]
        public List<isNodeData> isNodes;

        [DataMember]
        public isNodeData currentNode;

        [DataMember]
        public isNodeData nextNode;

        [DataMember]
        public isNodeData prevNode;

        [DataMember]
        public Dictionary<string,isNodeData> recallList;

        // コンストラクタ
        public RootManagerSaveSet()
        {
            this.NodeName = string.Empty;
            this.loadmode = 0;
            this.status = 0;
            this.loadSceneName = string.Empty;
            this.SaveName = string.Empty;
            this.SaveSubName = string.Empty;
            this.over = string.Empty;
            this.overflag = new string[] { string.Empty, string.Empty, string.Empty, string.Empty };
            this.snapNode = -1;
            this.debug = -1;
            this.isNodes = new List<isNodeData>();
            // The current node begins with guid "start" and no file. The next and previous nodes
            // begin from isNodeData's reset state, whose guid is "init".
            this.currentNode = new isNodeData("start", string.Empty);
            this.nextNode = new isNodeData();
            this.prevNode = new isNodeData();
            this.recallList = new Dictionary<string, isNodeData>();
        }
        
        public void addInit()
        {
            // Puts back an empty list when isNodes is null, so callers can add to it without a
            // null check.
            if (this.isNodes == null)
            {
                this.isNodes = new List<RootManagerSaveSet.isNodeData>();
            }
        }

        [DataContract]
        public class isNodeData
        {
            [DataMember]
            public string file;

            [DataMember]
            public string guid;

            [DataMember]
            public int count;

            public isNodeData()
            {
                Reset();
            }

            public isNodeData(isNodeData d)
            {
                Set(d);
            }

            public isNodeData(string d, string f)
            {
                Set(d,f);
            }

            public void Reset()
            {
                this.file = string.Empty;
                this.guid = "init";
                this.count = 0;
            }

            public void Set(isNodeData d)
            {
                // Strips directory and extension, so "Data/chapter1.json" becomes "chapter1". guid
                // and count are copied as they are.
                this.file = Path.GetFileNameWithoutExtension(d.file);
                this.guid = d.guid;
                this.count = d.count;
            }

            /// <summary>
            /// Changes only guid and zeroes count; file keeps its current value.
            /// </summary>
            public void Set(string d)
            {
                this.guid = d;
                this.count = 0;
            }

            /// <summary>
            /// Argument order is guid first, then file path; the path is reduced to its bare file
            /// name.
            /// </summary>
            public void Set(string d,string f)
            {
                this.file = Path.GetFileNameWithoutExtension(f);
                this.guid = d;
                this.count = 0;
            }

            public bool Contains(isNodeData d)
            {
                // Compares file and guid only and ignores count, so two references to the same
                // node with different counts match.
                return ((this.file == d.file && this.guid == d.guid));
            }
        }
    }

}
