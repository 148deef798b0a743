/*
 * Describes one node of the scene graph: the scene to load, its options, screen image, BGM and
 * event settings, and a list of named outgoing links in outNode. The constructors either reset the
 * node through Set or copy another node. When copying, id and guid are taken directly and the rest
 * comes through setData. The lookup methods scan outNode by link name and return the target guid.
 * They fall back to a link named "next" and then to a default, so a caller finds the next node by
 * asking with a choice name.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;

using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace CoreSystem.RootManager
{
    // ノードデータ 各シーンアセットバンドル読み込みに使われる。

    [DataContract]
    public class RootManagerDataNode
    {
        [DataMember]
        public int id;               // 固有ID

        [DataMember]
        public string Name = string.Empty;           // 選択肢ラベル

        [DataMember]
        public int group;           // グループ(backlogで使用)

        /// <summary>
        /// Each entry pairs a link name with a target guid. Lookups return the first entry whose
        /// name matches, so when names are duplicated, later entries are never found by name.
        /// </summary>
        [DataMember]
        public List<OutNodes> outNode;     //遷移先指定

        [DataMember]
        public int saveTitle;        // セーブタイトル 

        [DataMember]
        public string Tags = string.Empty;           // タグ用(数値で登録)

        [DataMember]
        public string sceneEvent = string.Empty;     //  使用するシーンイベント (Sceneデータの初期化時に１度だけ呼ばれる)

        [DataMember]
        public string sceneName = string.Empty;      //  呼び出すのプレジェクト資源のシーン名

        [DataMember]
        public int sceneType;        //  呼び出す先のシーンタイプ、

        [DataMember]
        public int flagType;

        [DataMember]
        public bool overthrow;      // 読み直し

        [DataMember]
        public List<string> options;           // option データ格納(sceneOptionManager参照)

        [DataMember]
        public string sceneOption = string.Empty;     // option データ格納(SceneOpetionManager参照)

        [DataMember]
        public string nodeEvent = string.Empty;     // nodeコールバック用

        [DataMember]
        public bool loadImage = false;     // スクリーンイメージ貼り付けを使うかのフラグ

        [DataMember]
        public string loadImageFile = string.Empty;// スクリーンイメージ貼り付けファイル名

        [DataMember]
        public string MainBgm = string.Empty;  // 使用するBGM

        /// <summary>
        /// Set and setData do not assign fadeInBgm or fadeOutBgm, so these keep their initializer
        /// value of 0.5 unless assigned elsewhere.
        /// </summary>
        [DataMember]
        public float fadeInBgm = 0.5f;      // BGMのフェードイン時間

        [DataMember]
        public float fadeOutBgm = 0.5f;    // BGMのフェードアウト時間

        [DataMember]
        public bool restorBgm= false;   // BGMを前のノードのを使用する

        [DataMember]
        public bool stopBgm = false;     // BGMを止めるフラグ

        [DataMember]
        public int nodeModeType;     // ノードの使い方別指定 

        [DataMember]
        public bool skipScreen;

        [DataMember]
        public int skipNode;        // ジャンプノード※最初戻りすぎないように処理注意

        [DataMember]
        public bool systemNode = false;     // システムオプション使用フラグ 

        [DataMember]
        public string memo = string.Empty;           // ノードメモ

        [DataMember]
        public string subFile = string.Empty;        //　ノードのファイル名 ※ノードのファイル分割のため。

        [DataMember]
        public string guid = string.Empty;           // ファイルとのひも付け情報 guidとRootManagerFileとの出力データとひも付ける。

        [DataMember]
        public string nodePreEvent = string.Empty;     // ノード移行前呼び出し

        [DataMember]
        public string nodePostEvent = string.Empty;     // ノード移行後呼び出し

        // データノードのセット ※別ノードへの移行呼び出しではなく、ノードごとの設定。
        public RootManagerDataNode()
        {
            // Starts with id 0 and an empty guid. Set also gives outNode and options new empty
            // lists, so the lookup methods can run on a fresh node.
            Set(0, string.Empty);
        }

        // データノードのセット ※別ノードへの移行呼び出しではなく、ノードごとの設定。
        public RootManagerDataNode(int id, string guid)
        {
            Set(id, guid);
        }

        // データノードのコピー
        public RootManagerDataNode(RootManagerDataNode d)
        {
            // id and guid are copied here because setData copies only the node's content. setData
            // also clones each link and the options list, so the copy shares no lists with d.
            id = d.id;
            guid = d.guid;
            setData(d);
        }

        ////////////////////////////////////////////////////////////////////////////
        // データノードのセット
        public void Set(int id, string guid)
        {
            // Resets the node's content to zero, false and empty values, then assigns the given id
            // and guid. Calling Set on an existing node discards its links and options by
            // replacing both lists.
            this.id = id;
            this.group = 0;
            this.Name = string.Empty;
            this.outNode = new List<OutNodes>();
            this.saveTitle = 0;
            this.Tags = string.Empty;
            this.sceneEvent = string.Empty;
            this.sceneName = string.Empty;
            this.sceneType = 0;
            this.flagType = 0;
            overthrow = false;
            this.options = new List<string>();
            this.sceneOption = string.Empty;
            this.nodeEvent = string.Empty;
            loadImage = false;
            loadImageFile = string.Empty;
            this.MainBgm = string.Empty;
            this.restorBgm = false;
            this.stopBgm = false;
            this.nodeModeType = 0;
            this.skipScreen = false;
            this.skipNode = 0;
            this.systemNode = false;
            this.memo = string.Empty;
            this.subFile = string.Empty;
            this.nodePreEvent = string.Empty;
            this.nodePostEvent = string.Empty;

            this.guid = guid;
        }

        ////////////////////////////////////////////////////////////////////////////
        // データノードのデフォルト移行ノード情報検索
        public string GetDefaultGuid(string def = "")
        {
            // An empty outNode returns def unchanged. Otherwise the first link named "next" wins,
            // and without one the first link is used. For links [a→g1, b→g2] the result is g1; for
            // [a→g1, next→g3] it is g3.
            if (0 < this.outNode.Count)
            {
                int i = this.outNode.FindIndex(delegate (OutNodes a) { return (a.name == "next"); });
                if (i != -1)
                {
                    def = this.outNode[i].guid;
                }
                else
                {
                    def = this.outNode[0].guid;
                }
            }
            return def;
        }

        ////////////////////////////////////////////////////////////////////////////
        // データノードの次移行ノード情報検索
        public string GetNodeGuid(string name)
        {
            // Looks for a link named name, then for one named "next", and returns an empty string
            // when neither exists. A call with a single argument binds to this overload rather
            // than the two-parameter one, because C# prefers the candidate that needs no default
            // argument.
            string tag = string.Empty;
            int i = this.outNode.FindIndex(delegate (OutNodes a) { return (a.name == name); });
            if (i != -1)
            {
                tag = this.outNode[i].guid;
            }
            else
            {
                i = this.outNode.FindIndex(delegate (OutNodes a) { return (a.name == "next"); });
                if (i != -1)
                {
                    tag = this.outNode[i].guid;
                }
            }
            // The result is logged on every call, including when it is empty.
            Debug.Log(StringExtensions.Params("GetNodeGuid({0}) = {1}", name, tag));
            return tag;
        }

        ////////////////////////////////////////////////////////////////////////////
        // データノードの次移行ノード情報検索
        public string GetNodeGuid(string name, string def = "")
        {
            // Logs every link before searching, so the console shows all the names available at
            // this node.
            for (int i = 0; i < this.outNode.Count; i++)
            {
                Debug.Log(StringExtensions.Params("GetNodeGuid({0}) = {1}"
                    , this.outNode[i].name, this.outNode[i].guid));
            }

            string guid = string.Empty;
            // Searches for name, then def, then "next", and returns an empty string if none match.
            // With links [a→g1, next→g2], GetNodeGuid("b", "a") returns g1 and GetNodeGuid("b",
            // "c") returns g2.
            int n = this.outNode.FindIndex(delegate (OutNodes a) { return (a.name == name); });
            if (n != -1)
            {
                guid = this.outNode[n].guid;
            }
            else
            {
                n = this.outNode.FindIndex(delegate (OutNodes a) { return (a.name == def); });
                if (n != -1)
                {
                    guid = this.outNode[n].guid;
                }
                else
                {
                    n = this.outNode.FindIndex(delegate (OutNodes a) { return (a.name == "next"); });
                    if (n != -1)
                    {
                        guid = this.outNode[n].guid;
                    }
                }
            }
            return guid;
        }

        ////////////////////////////////////////////////////////////////////////////
        //　Nodeが存在するかを調べる。
        public bool IsOutNode(string name)
        {
            // True when any link has exactly this name, using case-sensitive string equality.
            OutNodes outNodes = this.outNode.Find((OutNodes a) => a.name == name);
            return outNodes != null;
        }

        ////////////////////////////////////////////////////////////////////////////
        // ノードデータをコピー
        public void setData(RootManagerDataNode d)
        {
            // Copies d's content onto this node but not id or guid, so the target keeps its
            // identity. d.outNode and d.options must be non-null, since both are read to build
            // fresh lists. Each link is duplicated through the OutNodes copy constructor.
            group = d.group;
            Name = d.Name;
            outNode = new List<OutNodes>();
            foreach (OutNodes o in d.outNode)
            {
                outNode.Add(new OutNodes(o));
            }
            saveTitle = d.saveTitle;
            Tags = d.Tags;
            sceneEvent = d.sceneEvent;
            sceneName = d.sceneName;
            sceneType = d.sceneType;
            flagType = d.flagType;
            overthrow = d.overthrow;
            options = new List<string>(d.options);
            sceneOption = d.sceneOption;
            nodeEvent = d.nodeEvent;
            loadImage = d.loadImage;
            loadImageFile = d.loadImageFile;
            MainBgm = d.MainBgm;
            restorBgm = d.restorBgm;
            stopBgm = d.stopBgm;
            nodeModeType = d.nodeModeType;
            skipScreen = d.skipScreen;
            skipNode = d.skipNode;
            systemNode = d.systemNode;
            memo = d.memo;
            subFile = d.subFile;
            nodePreEvent = d.nodePreEvent;
            nodePostEvent = d.nodePostEvent;
        }
    }

}
