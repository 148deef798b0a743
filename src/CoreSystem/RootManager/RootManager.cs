/*
 * Runs a node graph flow from a persistent singleton MonoBehaviour. InitRootManager stores the
 * loaded RootManagerDatas and the event handler objects and seeds the current node; StartProcess
 * then schedules a coroutine that calls StartProcessLoop. That loop resolves the current node in
 * the active file's NodeDataSave, fires its named and script events, and then loads a Unity scene,
 * enters or returns from a sub file, or moves on through OnEndNode. Position and routing state
 * (current, next and previous node, over, overflag, recallList) live in the shared GameDataSaveSet
 * save set, which the static Go and Set wrappers edit through Instance.
 */
using GameParameterBase;
using CoreSystem.SoundManager;
using SelectFormatBase;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CoreSystem.RootManager
{
    /// <summary>
    /// Serializable record of a named output with a memo and a guid; the constructors set whatever
    /// they are not given to string.Empty, and the copy constructor takes all three values from
    /// another instance.
    /// </summary>
    [DataContract]
    public class OutNodes
    {
        [DataMember]
        public string name;
        [DataMember]
        public string memo;
        [DataMember]
        public string guid;

        public OutNodes()
        {
            name = string.Empty;
            memo = string.Empty;
            guid = string.Empty;
        }

        public OutNodes(string n)
        {
            name = n;
            memo = string.Empty;
            guid = string.Empty;
        }

        public OutNodes(string n, string g)
        {
            name = n;
            memo = string.Empty;
            guid = g;
        }

        public OutNodes(OutNodes d)
        {
            name = d.name;
            memo = d.memo;
            guid = d.guid;
        }
    }

    public class RootManager : MonoBehaviour
    {
        public class RootManagerControl
        {
            public bool eventSkip;
            public int Result;

            public RootManagerControl()
            {
                eventSkip = false;
                Result = 0;
            }
        }

        /// <summary>
        /// Background music settings for the next scene load. StartProcessLoop fills them from the
        /// node just before FirstLoadScene, and GetBgmSetting hands out this same instance, so
        /// readers see the values of the most recent scene-loading node. Both fades default to 0.5.
        /// </summary>
        public class BgmSetting
        {
            public bool bgmStop;
            public string bgmMain;
            public bool bgmRestor;
            public float bgmFadeIn;
            public float bgmFadeOut;
            public BgmSetting()
            {
                bgmStop = false;
                bgmMain = string.Empty;
                bgmRestor = false;
                bgmFadeIn = 0.5f;
                bgmFadeOut = 0.5f;
            }
        }

        /// <summary>
        /// Set to true by every StartProcessLoop step.
        /// </summary>
        public static bool isStart = false;
        public static bool isDummyData = false;
        public int mode = 0;
        public bool LogerEditor = true;

        /// <summary>
        /// Node table of the file currently being run. StartProcessLoop replaces it when the
        /// current file changes and keeps the old table if the new file has no data.
        /// </summary>
        private NodeDataSave _nodedatas = new NodeDataSave();

        public NodeDataSave nodedatas { get { return _nodedatas; } }

        /// <summary>
        /// Taken only from the first RootManagerDatas passed to InitRootManager, so the start node,
        /// save titles and root file stay those of that first data.
        /// </summary>
        private NodeSystemDataSave _nodesystemdatas = null;

        public NodeSystemDataSave nodesystemdatas { get { return _nodesystemdatas; } }

        private RootManagerDatas _rootManagerDatas = null;
        public RootManagerDatas rootManagerDatas { get { return _rootManagerDatas; } }

        /// <summary>
        /// The shared save set that holds all routing state. It is null while
        /// GameDataSaveSet.Instance is null, and the flow methods read it directly, so the save set
        /// must exist before any flow call.
        /// </summary>
        private RootManagerSaveSet _saves
        {
            get
            {
                return GameDataSaveSet.Instance == null ? null : GameDataSaveSet.Instance.rootManagerSaveSet;
            }
        }

        /// <summary>
        /// Primary event handler, called first in every event chain.
        /// </summary>
        private EventClassBase _nodeEvent = null;

        public EventClassBase NodeEvent { get { return _nodeEvent; } }

        /// <summary>
        /// Extra handlers, called after _nodeEvent when a chain passes sb as true; each one
        /// receives the result so far.
        /// </summary>
        private HashSet<EventClassBase> _nodeEvents = null;

        public HashSet<EventClassBase> NodeEvents { get { return _nodeEvents; } }

        /// <summary>
        /// Handler for scene-level calls: Setinitialize, the pre event of default nodes, and the
        /// scene type event functions.
        /// </summary>
        private EventClassBase _sceneEvent = null;

        public EventClassBase SceneEvent { get { return _sceneEvent; } }

        static private RootManager _instance = null;

        public static RootManager Instance { get { return _instance; } }

        public RootManagerDatas ReadData(string fn)
        {
            RootManagerDatas result = null;
            // Resources.Load returns null for a missing path, and the as cast gives null for an
            // asset that is not text, so both cases leave result null.
            TextAsset asset = Resources.Load(fn, typeof(TextAsset)) as TextAsset;
            if (asset != null)
            {
                result = BinaryLoad.JsonToObject<RootManagerDatas>(asset.text);
            }
            Debug.Log(StringExtensions.Params("ReadData({0}) = {1}", fn, result));
            return result;
        }

        /// <summary>
        /// File whose node data is currently in _nodedatas; StartProcessLoop compares it with the
        /// current file so the table is reloaded only when the file changes.
        /// </summary>
        private string backupFile = string.Empty;

        /// <summary>
        /// Keeps the first RootManager alive across scene loads and destroys the GameObject of any
        /// later copy, so scenes that each contain one still end up with a single Instance.
        /// </summary>
        void Awake()
        {
            if (_instance != null)
            {
                Destroy(this.gameObject);
            }
            else
            {
                _instance = this;
                DontDestroyOnLoad(this.gameObject);
                Debug.Log(StringExtensions.Green("RootManager.Standby"));
            }
        }

        // Use this for initialization
        void Start()
        {

        }

        public void RootManagerLog()
        {
            Debug.Log(StringExtensions.Monitor("GUID = {0}/{1}", _saves.currentNode.guid,_saves.currentNode.file));
        }

        /// <summary>
        /// 展開後スタート
        /// </summary>
        /// <param name="sv"></param>
        /// <param name="nod"></param>
        /// <param name="sce"></param>
        /// <param name="nods"></param>
        public void StartRootManager(RootManagerDatas sv, EventClassBase nod, EventClassBase sce, HashSet<EventClassBase> nods)
        {
            // Mode 0 runs the node's init events and then falls into mode 1, so a fresh start also
            // fires OnNodeInitEvent.
            InitRootManager(sv, nod, sce, nods);
            StartProcess(0);
        }

        /// <summary>
        /// 展開
        /// </summary>
        /// <param name="sv"></param>
        /// <param name="nod"></param>
        /// <param name="sce"></param>
        /// <param name="nods"></param>
        public void InitRootManager(RootManagerDatas sv, EventClassBase nod, EventClassBase sce, HashSet<EventClassBase> nods)
        {
            // The scene type table is built on the first call only, because AddNodeType uses
            // Dictionary.Add and would throw on keys that already exist.
            if (_sceneTypes.Count == 0)
                AddNodeType(_sceneTypes);
            _nodeEvent = nod;
            _sceneEvent = sce;
            _nodeEvents = nods;
            _rootManagerDatas = sv;
            // Only the first call seeds the save set: it clears nextNode and places currentNode at
            // guid "init" of the start file. Later calls keep the saved position, so a loaded save
            // resumes where it was.
            if (_nodesystemdatas == null)
            {
                _nodesystemdatas = _rootManagerDatas.nodeSystem;
                _saves.nextNode.Reset();
                _saves.currentNode.Set("init", _nodesystemdatas.startNode);
                Debug.Log(StringExtensions.Monitor("currentNode.GUID = {0} file = {1}", _saves.currentNode.guid,_saves.currentNode.file));
                RootManagerLog();
            }
            // A save with an empty file name falls back to the start file but keeps its guid.
            if (string.IsNullOrEmpty(_saves.currentNode.file))
            {
                _saves.currentNode.file = _nodesystemdatas.startNode;
                Debug.Log(StringExtensions.Monitor("currentNode.GUID = {0} file = {1}", _saves.currentNode.guid, _saves.currentNode.file));
                RootManagerLog();
            }
            GameDatas.Instance.SaveloadUserCheckAll();
        }

        /// <summary>
        /// Scene types keyed by index; key 0 is the default entry named "-", with empty events and
        /// files.
        /// </summary>
        private Dictionary<int, NodeType> _sceneTypes = new Dictionary<int, NodeType>();
        /// <summary>
        /// シーンタイプを登録する
        /// </summary>
        /// <param name="nt"></param>
        private void AddNodeType(Dictionary<int, NodeType> nt)
        {
            //未指定の場合をデフォルトにセットする
            nt.Add(0, new NodeType("-", string.Empty, string.Empty));
            // Each member of DefaultRootClass tagged with RootManagerSceneTypeAttribute becomes an
            // entry. The attribute's Index is the key, the member name is the event function later
            // called on _sceneEvent, and Files is the scene to load. Two attributes with the same
            // Index, or one with Index 0, make Add throw.
            MemberInfo[] mis = typeof(DefaultRootClass).GetMembers(BindingFlags.Public | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (var mi in mis)
            {
                var atts = mi.GetCustomAttributes(typeof(RootManagerSceneTypeAttribute), false);
                foreach (RootManagerSceneTypeAttribute att in atts)
                {
                    nt.Add(att.Index, new NodeType(att.Types, mi.Name, att.Files));
                }
            }
        }

        /// <summary>
        /// Returns the node's Name, or an empty string when the guid is not in the loaded table.
        /// </summary>
        public string GetGuidToName(string guid)
        {
            var nd = _nodedatas.FindNodesGuid(guid);
            if (nd != null)
            {
                return nd.Name;
            }
            return string.Empty;
        }


        /// <summary>
        /// 起動
        /// </summary>
        public void StartProcess()
        {
            StartProcess(1);
        }


        /// <summary>
        /// 起動
        /// </summary>
        public void StartProcess(int n)
        {
            // Only one flow step is pending at a time: any step still waiting is stopped before
            // the new one is scheduled.
            if (_task != null)
            {
                StopCoroutine(_task);
            }
            _task = StartCoroutine(StartProcessExec(n));
        }

        private Coroutine _task = null;


        /// <summary>
        /// Only mode 2 waits, and only if a CoreModalControl exists, until its state becomes End.
        /// The whole node step then runs synchronously in one call, and _task is cleared
        /// afterwards.
        /// </summary>
        public IEnumerator StartProcessExec(int n)
        {
            var modal = CoreModalControl.Instance;
            if ((modal != null) && (n == 2))
            {
                yield return new WaitWhile(() => modal.ModalState != CoreModalControl.State.End);
            }
            StartProcessLoop(n);
            _task = null;
            yield break;
        }

        public void OnDestroy()
        {
            // Stops a step that is still waiting on the modal so it cannot run after this object
            // is gone.
            if (_task != null)
            {
                StopCoroutine(_task);
            }
        }

        /// <summary>
        /// 起動
        /// </summary>
        private void StartProcessLoop(int mode)
        {
            // Recursive state machine for one node step. Mode 0 initializes and falls into 1; mode
            // 1 enters the node and may move on to 2, or back to 1 for a new node; mode 2 leaves
            // through OnEndNode; mode 99 jumps to the node numbered in _saves.debug. Each nested
            // call works on the updated currentNode, so a chain of nodes that need no scene runs
            // within a single call until a scene load is scheduled or a branch stops.
            Debug.Log(StringExtensions.Cyan(StringExtensions.Params("StartProcess({0}) = {1}/{2} ({3})",
                mode, _saves.currentNode.file, GetGuidToName(_saves.currentNode.guid), _saves.currentNode.guid)));
            RootManagerLog();
            isStart = true;
            // The node table is swapped only when the current file differs from the last loaded
            // one. An empty current file keeps the old table.
            if ((StringExtensions.IsEmpty(backupFile)) || (backupFile != _saves.currentNode.file))
            {
                if (!string.IsNullOrEmpty(_saves.currentNode.file))
                {
                    backupFile = _saves.currentNode.file;
                    var dat = _rootManagerDatas.GetNodeDataSave(backupFile);
                    // When the new file has no data, the previous table stays, but backupFile
                    // already holds the new name, so the lookup is not retried until the file
                    // changes again.
                    _nodedatas = dat == null ? _nodedatas : dat;
                }
            }
            if (_nodedatas == null)
            {
                Debug.LogError(StringExtensions.Params("RootManagerDataNode.file = {0}",_saves.currentNode.file));
                return;
            }
            // An unknown guid logs an error and stops the step without moving.
            var dt = _nodedatas.FindNodesGuid(_saves.currentNode.guid);
            if (dt == null)
            {
                Debug.LogError(StringExtensions.Params("RootManagerDataNode.guid = {0}", _saves.currentNode.guid));
                return;
            }
            // Nodes of type 12 are passed through: the current guid follows each one's default
            // output, for at most 99 hops, after which the step goes on with whatever node was
            // reached.
            for (int i = 0; i < 99; i++)
            {
                if (dt.nodeModeType == 12)
                {
                    _saves.currentNode.guid = dt.GetDefaultGuid(string.Empty);
                    dt = _nodedatas.FindNodesGuid(_saves.currentNode.guid);
                    RootManagerLog();
                }
                else
                {
                    break;
                }
            }
            Debug.Log(StringExtensions.Cyan(StringExtensions.Params("RootManager.Start = {0}/{1} ({2})",_saves.currentNode.file,dt.Name,_saves.currentNode.guid)));
            if (dt != null)
            {
                switch (mode)
                {
                    case 0:
                        SetIsNode();
                        // Status 1 marks the init phase. The save name is set only for a nonzero
                        // saveTitle, which is an index into the node system's title list.
                        _saves.status = 1;
                        _saves.NodeName = dt.Name;
                        _saves.loadSceneName = dt.sceneName;
                        if (dt.saveTitle != 0)
                            _saves.SaveName = _nodesystemdatas.saveTitle[dt.saveTitle];
                        // Init events are the named OnNodeInitEvent on the primary handler only,
                        // then the node's pre-event script on all handlers with type Init.
                        EventCallsInner("OnNodeInitEvent", dt, EventClassBase.EventType.Init, false);
                        EventCallsNcalc(dt.nodePreEvent, dt, EventClassBase.EventType.Init, true);
                        StartProcessLoop(1);
                        break;
                    case 1:
                        //イベントの開始前にサウンドを全て停止
                        SoundManager5.Instance.StopSoundAll();
                        SetIsNode();
                        // Status 3 marks entry into the node.
                        _saves.status = 3;
                        if (dt.saveTitle != 0)
                            _saves.SaveName = _nodesystemdatas.saveTitle[dt.saveTitle];
                        _saves.NodeName = dt.Name;
                        // The default next guid is chosen here, on entry, with the current
                        // nextNode guid passed in. OnEndNode moves to this default when no output
                        // name is set.
                        _saves.nextNode.guid = dt.GetDefaultGuid(_saves.nextNode.guid);
                        _saves.nextNode.file = _saves.currentNode.file;
                        Debug.Log("RootManager.InNode " + _saves.prevNode.file + "{" + _saves.prevNode.guid + "} --> " + _saves.currentNode.file + "." + _saves.currentNode.guid);
                        // A positive result n from OnTagEventPre selects outNode[n-1], but a
                        // nonzero skipNode on the node takes precedence. Example: act 2 with
                        // skipNode 0 sets over to the second output's name and leaves at once
                        // through mode 2.
                        int act = EventCallsInner("OnTagEventPre", dt, EventClassBase.EventType.Tag, false);
                        if (dt.skipNode > 0)
                        {
                            _saves.over = dt.outNode[dt.skipNode - 1].name;
                            StartProcessLoop(2);
                        }
                        else if (act > 0)
                        {
                            _saves.over = dt.outNode[act - 1].name;
                            StartProcessLoop(2);
                        }
                        else
                        {
                            // Type 1 initializes the scene handler. With a sceneOption it jumps to
                            // the node with that number in the start file and enters it; without
                            // one it leaves through its outputs.
                            if (dt.nodeModeType == 1)
                            {
                                _sceneEvent.CallEventFunction("Setinitialize", new object[] { _saves, dt, EventClassBase.EventType.Scene, -1 });
                                if (!string.IsNullOrEmpty(dt.sceneOption))
                                {
                                    var nextGuid = _nodedatas.FindGuid(int.Parse(dt.sceneOption));
                                    _saves.nextNode.Set(nextGuid, _nodesystemdatas.startNode);
                                    // prevNode takes the node being left before currentNode is
                                    // overwritten; every jump below repeats the same two-step
                                    // copy.
                                    _saves.prevNode.Set(_saves.currentNode);
                                    _saves.currentNode.Set(_saves.nextNode);
                                    StartProcessLoop(1);
                                }
                                else
                                {
                                    StartProcessLoop(2);
                                }
                            }
                            else if (dt.nodeModeType == 10)
                            {
                                // Type 10 runs its pre events and then jumps to guid "end" in the
                                // start file; type 9 below does the same with guid "title".
                                EventCallsInner("OnNodePreEvent", dt, EventClassBase.EventType.Pre, false);
                                EventCallsNcalc(dt.nodePreEvent, dt, EventClassBase.EventType.Pre, true);
                                _saves.nextNode.Set("end", _nodesystemdatas.startNode);
                                _saves.prevNode.Set(_saves.currentNode);
                                _saves.currentNode.Set(_saves.nextNode);
                                StartProcessLoop(1);
                            }
                            else if (dt.nodeModeType == 9)
                            {
                                EventCallsInner("OnNodePreEvent", dt, EventClassBase.EventType.Pre, false);
                                EventCallsNcalc(dt.nodePreEvent, dt, EventClassBase.EventType.Pre, true);
                                _saves.nextNode.Set("title", _nodesystemdatas.startNode);
                                _saves.prevNode.Set(_saves.currentNode);
                                _saves.currentNode.Set(_saves.nextNode);
                                StartProcessLoop(1);
                            }
                            else if (dt.nodeModeType == 7)
                            {
                                // Type 7 enters a sub file. The current position is stored in
                                // recallList under the sub file's name, and the flow starts at
                                // guid "start" of that file. Entering the same sub file again
                                // before returning overwrites the stored position.
                                Debug.Log("RootManager.SubNext " + _saves.currentNode.file + "(" + _saves.currentNode.guid + ") --> " + dt.subFile + "(0)");
                                EventCallsInner("OnNodePreEvent", dt, EventClassBase.EventType.Pre, false);
                                EventCallsNcalc(dt.nodePreEvent, dt, EventClassBase.EventType.Pre, true);
                                _saves.recallList[dt.subFile] = new RootManagerSaveSet.isNodeData(_saves.currentNode);
                                _saves.currentNode.Set("start", dt.subFile);
                                StartProcessLoop(1);
                            }
                            else if (dt.nodeModeType == 6)
                            {
                                // Type 6 returns from a sub file. The position stored under the
                                // current file name is restored and removed, then that caller node
                                // is left through mode 2. Without a stored entry it leaves the
                                // current node instead, and an empty file name does nothing.
                                if (!string.IsNullOrEmpty(_saves.currentNode.file))
                                {
                                    if (_saves.recallList.ContainsKey(_saves.currentNode.file))
                                    {
                                        var st = _saves.recallList[_saves.currentNode.file];
                                        Debug.Log("RootManager.SubRetrun " + _saves.currentNode.file + "(" + _saves.currentNode.guid + ") --> " + st.file + "(" + st.guid + ")");
                                        _saves.recallList.Remove(_saves.currentNode.file);
                                        _saves.currentNode.Set(st);
                                    }
                                    StartProcessLoop(2);
                                }
                            }
                            else
                            {
                                // Default nodes choose the next step from the pre-event status.
                                // Status 1 stops, 2 leaves at once, 3 re-enters mode 1, and any
                                // other value picks a scene to load.
                                bool isSceneSlip = false;
                                if (_sceneTypes.ContainsKey(dt.sceneType))
                                {
                                    _saves.loadSceneName = _sceneTypes[dt.sceneType].Files;
                                }
                                _sceneEvent.CallEventFunction("OnNodePreEvent", new object[] { _saves, dt, EventClassBase.EventType.Scene, -1 });
                                var status = -1;
                                int ec;
                                ec = EventCallsInner("OnNodePreEvent", dt, EventClassBase.EventType.Pre, false);
                                // Status keeps the last result that is not -1: the named
                                // OnNodePreEvent first, then the script, which overrides it.
                                // Example: the named event returns 2 and the script returns -1, so
                                // status is 2.
                                status = ec == -1 ? status : ec;
                                ec = EventCallsNcalc(dt.nodePreEvent, dt, EventClassBase.EventType.Pre, true);
                                status = ec == -1 ? status : ec;
                                // 実行結果が1の場合はsceneにInして設定してから終了する
                                if (status == 1)
                                {
                                    // Status 1 stops here without loading a scene or leaving; the
                                    // flow continues only on a later call such as GoNode.
                                    isSceneSlip = true;
                                }
                                else if (status == 2)
                                {
                                    StartProcessLoop(2);
                                }
                                else if (status == 3)
                                {
                                    isSceneSlip = true;
                                    // Re-enters the current node, which the pre event may have
                                    // moved; SetToRootNode, for example, moves currentNode and
                                    // returns 3.
                                    StartProcessLoop(1);
                                }
                                else
                                {
                                    // The scene comes from the scene type's Files, and a node
                                    // sceneName other than empty or "-" overrides it.
                                    if (_sceneTypes.ContainsKey(dt.sceneType))
                                    {
                                        _saves.loadSceneName = _sceneTypes[dt.sceneType].Files;
                                    }
                                    else
                                    {
                                        _saves.loadSceneName = string.Empty;
                                    }
                                    if (!string.IsNullOrEmpty(dt.sceneName))
                                        if (dt.sceneName != "-")
                                            _saves.loadSceneName = dt.sceneName;
                                    Debug.Log("loadSceneName= [" + _saves.loadSceneName+"]");
                                    // With no scene to load, the node counts as skipped.
                                    if (string.IsNullOrEmpty(_saves.loadSceneName))
                                    {
                                        isSceneSlip = true;
                                    }
                                    else if (_sceneTypes.ContainsKey(dt.sceneType) && !string.IsNullOrEmpty(_sceneTypes[dt.sceneType].Events))
                                    {
                                        // The scene type's event function may return n greater
                                        // than 0 to skip the load and take outNode[n-1]; null, or
                                        // a value of 0 or less, keeps the load.
                                        var res = _sceneEvent.CallEventFunction(_sceneTypes[dt.sceneType].Events, new object[] { _saves, dt, EventClassBase.EventType.Scene, -1 });
                                        if (res != null)
                                        {
                                            int ret = (int)res;
                                            if (ret > 0)
                                            {
                                                var outno = ret - 1;
                                                isSceneSlip = true;
                                                _saves.over = dt.outNode[outno].name;
                                            }
                                        }
                                    }
                                    // シーンスリップしていない場合はシーンを読込み、している場合は自身を呼出す
                                    if (!isSceneSlip)
                                    {
                                        // The BGM settings are copied from the node just before
                                        // the load; a MainBgm without a slash gets the musicaudio/
                                        // folder prefix.
                                        if (!string.IsNullOrEmpty(_saves.loadSceneName))
                                        {
                                            _BgmSetting.bgmStop = dt.stopBgm;
                                            _BgmSetting.bgmMain = addPath(dt.MainBgm,"musicaudio/");
                                            _BgmSetting.bgmRestor = dt.restorBgm;
                                            _BgmSetting.bgmFadeIn = dt.fadeInBgm;
                                            _BgmSetting.bgmFadeOut = dt.fadeOutBgm;
                                            FirstLoadScene(_saves.loadSceneName);
                                        }
                                    }
                                    else if (dt.outNode.Count > 0)
                                    {
                                        // A skipped scene leaves at once only when the node has
                                        // outputs; a node without outputs stops here.
                                        StartProcessLoop(2);
                                    }
                                }
                            }
                        }
                        break;
                    case 2:
                        // Reached when type 6 has restored the caller position: the type 7 caller
                        // node is left by its default output in its own file.
                        if (dt.nodeModeType == 7)
                        {
                            _saves.nextNode.guid = dt.GetDefaultGuid(string.Empty);
                            _saves.nextNode.file = _saves.currentNode.file;
                        }
                        // OnEndNode returns 1 after moving to a next node, which is then entered
                        // through mode 1. For a node without outputs it returns -1, and the flow
                        // ends here.
                        int nm = OnEndNode(dt, true);
                        if (nm >= 0)
                        {
                            StartProcessLoop(nm);
                        }
                        break;
                    case 99:
                        // Runs the current node's script with type End, moves to the node whose
                        // number is in _saves.debug, resets debug to -1, and enters the new node.
                        _saves.status = 1;
                        _saves.NodeName = dt.Name;
                        _saves.loadSceneName = dt.sceneName;
                        _saves.SaveName = _nodesystemdatas.saveTitle[dt.saveTitle];
                        EventCallsNcalc(dt.nodePreEvent, dt, EventClassBase.EventType.End, true);
                        _saves.currentNode.guid = _nodedatas.FindGuid(_saves.debug);
                        _saves.debug = -1;
                        StartProcessLoop(1);
                        break;
                }
            }
        }
        private void FirstLoadScene(string s)
        {
            // All DOTween tweens are killed before the scene change. The load itself is deferred
            // by DelayLoadScene, so the current step finishes first.
            DG.Tweening.DOTween.KillAll();
            Debug.Log(StringExtensions.Yellow(StringExtensions.Params("SceneManager.LoadScene = {0}", _saves.loadSceneName)));
            Debug.Log(StringExtensions.Cyan(StringExtensions.Params("FirstLoadScene = {0}/{1} ({2})", 
                _saves.currentNode.file, GetGuidToName(_saves.currentNode.guid), _saves.currentNode.guid)));
            StartCoroutine(DelayLoadScene(s));
        }

        /// <summary>
        /// Waits for the end of the frame, then replaces all loaded scenes with s.
        /// </summary>
        private IEnumerator DelayLoadScene(string s)
        {
            yield return new WaitForEndOfFrame();
            SceneManager.LoadScene(s, LoadSceneMode.Single);
            yield break;
        }


        private IEnumerator LoadScene(string s)
        {
            //ロードを開始したシーンのロードが完了する
            yield return SceneManager.LoadSceneAsync(_saves.loadSceneName, LoadSceneMode.Single);
            Debug.Log(StringExtensions.Yellow(StringExtensions.Params("SceneManager.LoadSceneAsync = {0}", _saves.loadSceneName)));
            yield break;
        }

        /// <summary>
        /// Leaves nd and makes nextNode current. A node with outputs sets status 5, runs the post
        /// events when ev is true, and takes the next guid from overflag[flagType-1] when flagType
        /// is greater than 0, otherwise from over. An empty value keeps the default chosen on
        /// entry. Example: flagType 2 with overflag[1] set to "ok" sends the flow to the output
        /// named "ok". A node without outputs only sets status 6.
        /// </summary>
        private int OnEndNode(RootManagerDataNode nd, bool ev)
        {
            if ((nd.outNode.Count > 0))
            {
                _saves.status = 5;
                Debug.Log(StringExtensions.Yellow(StringExtensions.Params("RootManager.OnEndNode {0}={1}", nd.flagType, _saves.over)));
                if (ev)
                {
                    // Post events run in this order: tag post, then the post-event script, then
                    // the named OnNodePostEvent.
                    EventCallsInner("OnTagEventPost", nd, EventClassBase.EventType.Tag, false);
                    EventCallsNcalc(nd.nodePostEvent, nd, EventClassBase.EventType.Post, true);
                    EventCallsInner("OnNodePostEvent", nd, EventClassBase.EventType.Post, false);
                }
                Debug.Log(StringExtensions.Cyan(StringExtensions.Params("RootManager.OnEndNode {0}={1}", nd.flagType, _saves.over)));
                if (nd.flagType > 0)
                {
                    if (!string.IsNullOrEmpty(_saves.overflag[nd.flagType - 1]))
                    {
                        _saves.nextNode.guid = nd.GetNodeGuid(_saves.overflag[nd.flagType - 1]);
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(_saves.over))
                    {
                        _saves.nextNode.guid = nd.GetNodeGuid(_saves.over);
                    }
                }
                // over is cleared unless the node has overthrow set, in which case the output name
                // carries over to the next node.
                if (!nd.overthrow)
                {
                    _saves.over = string.Empty;
                }
                Debug.Log(StringExtensions.Yellow(StringExtensions.Params("RootManager.Next {0}/{1} -> {2}/{3} ({4})",
                    _saves.currentNode.file, nd.Name, _saves.nextNode.file,GetGuidToName(_saves.nextNode.guid), _saves.nextNode.guid)));
                _saves.prevNode.Set(_saves.currentNode);
                _saves.currentNode.Set(_saves.nextNode);
                RootManagerLog();
                GameDatas.isLoaded = false;
                return 1;
            }
            else
            {
                _saves.status = 6;
            }
            return -1;
        }

        private BgmSetting _BgmSetting = new BgmSetting();
        public BgmSetting GetBgmSetting()
        {
            return _BgmSetting;
        }

        /// <summary>
        /// Calls the function named sv on the primary handler and, when sb is true, on each extra
        /// handler, passing the save set, the node, the event type and the result so far. A null
        /// return keeps the previous value, so the result is the last non-null return, or -1 when
        /// every call returns null.
        /// </summary>
        private int EventCallsInner(string sv, RootManagerDataNode nd, EventClassBase.EventType tp, bool sb)
        {
            int ret = -1;
            var res = _nodeEvent.CallEventFunction(sv, new object[] { _saves, nd, tp, ret });
            ret = res == null ? ret : (int)res;
            if (sb)
            {
                foreach (var e1 in _nodeEvents)
                {
                    var res1 = e1.CallEventFunction(sv, new object[] { _saves, nd, tp, ret });
                    ret = res1 == null ? ret : (int)res1;
                }
            }
            return ret;
        }

        private int EventCalls(RootManagerDataNode nd, EventClassBase.EventType tp, bool sb)
        {
            int ret = -1;
            foreach (string st in nd.options)
            {
                if (st.IndexOf('@') == -1)
                {
                    continue;
                }
                string[] s = st.Split('@');
                var res = _nodeEvent.CallEventFunction(s[0], new object[] { _saves, nd, tp, ret });
                ret = res == null ? ret : (int)res;
                if (sb)
                {
                    foreach (var e1 in _nodeEvents)
                    {
                        var res1 = e1.CallEventFunction(s[0], new object[] { _saves, nd, tp, ret });
                        ret = res1 == null ? ret : (int)res1;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Runs a semicolon-separated script: each entry that is not empty and has no '#' is called
        /// through CallFunction on the primary handler and, when sb is true, on the extra handlers.
        /// Example: "a;#b;c;" trims to "a;#b;c", skips "#b", and returns c's result unless c
        /// returns null.
        /// </summary>
        private int EventCallsNcalc(string ev, RootManagerDataNode nd, EventClassBase.EventType tp, bool sb)
        {
            int ret = -1;
            if (!StringExtensions.IsEmpty(ev))
            {
                ev = ev.TrimEnd(';');
                if (!StringExtensions.IsEmpty(ev))
                {
                    foreach (string st in ev.Split(';'))
                    {
                        if (StringExtensions.IsEmpty(st))
                        {
                            continue;
                        }
                        if (st.IndexOf('#') != -1)
                        {
                            continue;
                        }
                        var res = _nodeEvent.CallFunction(st, new object[] { _saves, nd, tp, ret });
                        ret = res == null ? ret : (int)res;
                        if (sb)
                        {
                            foreach (var e1 in _nodeEvents)
                            {
                                var res1 = e1.CallFunction(st, new object[] { _saves, nd, tp, ret });
                                ret = res1 == null ? ret : (int)res1;
                            }
                        }
                    }
                }
            }
            return ret;
        }
        private IEnumerator loadStart()
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(_saves.loadSceneName);
            //シーン読込がすぐに始まらないように一旦falseにする
            async.allowSceneActivation = false;
            //シーン読込が90%までくるまで毎フレーム待機
            while (async.progress < 0.9f)
            {
                yield return new WaitForEndOfFrame();
            }
            //フェードアウトが終わるまで待機
            yield return new WaitForSecondsRealtime(1f);
            async.allowSceneActivation = true;
            yield return null;
        }

        /// <summary>
        /// Prefixes pt only to a bare name: "theme" with "musicaudio/" gives "musicaudio/theme",
        /// "se/theme" stays as it is, and null or empty gives an empty string.
        /// </summary>
        private string addPath(string dat,string pt)
        {
            var ret = string.Empty;
            if (!string.IsNullOrEmpty(dat))
            {
                ret = dat;
                if (!ret.Contains("/"))
                {
                    ret = pt + ret;
                }
            }
            return ret;
        }

        public void SetIsNode()
        {
            // Records the current file and guid in isNodes once. addInit runs on the save set
            // first, and a pair that is already present is not added again.
            _saves.addInit();
            var dt = _saves.isNodes.Find(a => a.file == _saves.currentNode.file && a.guid == _saves.currentNode.guid);
            if (dt != null)
            {
                return;
            }
            else
            {
                _saves.isNodes.Add(new RootManagerSaveSet.isNodeData(_saves.currentNode));
            }
        }
        #region[Global]
        public static readonly string titleSceneName = "TitleScene";
        /// ========================================
        /// クラスからの呼込みに使用します
        /// ========================================
        public static string GetIdToGuid(int s)
        {
            // Looks the guid up in the node table of the file that Instance is currently running.
            return Instance.nodedatas.FindGuid(s);
        }
        public static string GetNameToGuid(string s)
        {
            return Instance.nodedatas.FindGuid(s);
        }

        public RootManagerDataNode GetCurrentNode()
        {
            // Resolves the guid of currentNode in the loaded file's table.
            return _nodedatas.FindNodesGuid(_saves.currentNode.guid);
        }

        public bool IsOutNode(string s)
        {
            var nd = GetCurrentNode();
            Debug.Log("IsOutNode(" + s + ")= " + nd.IsOutNode(s));
            return nd.IsOutNode(s);
        }
        /// <summary>
        /// RootStartNodeからスタート
        /// </summary>
        public static void startRootNode()
        {
            // Enters the current node at mode 1, without the init events of mode 0.
            Instance.StartProcess(1);
        }

        /// <summary>
        /// 次に行く
        /// </summary>
        private void _GoNode()
        {
            // Leaves the current node through mode 2 once any open modal has ended. The output is
            // whatever over or overflag already hold, or else the default.
            Debug.Log(StringExtensions.Yellow("RootManager._GoNode"));
            StartProcess(2);
        }

        /// <summary>
        /// 次に行く
        /// </summary>
        public static void GoNode()
        {
            // This static wrapper and the ones below do nothing when no RootManager exists.
            if (Instance != null)
            {
                Instance._GoNode();
            }
        }

        /// <summary>
        /// 次に行く
        /// </summary>
        private void _GoNode(string s)
        {
            Debug.Log(StringExtensions.Yellow(StringExtensions.Params("RootManager._GoNode = {0}", s)));
            // Names the output s before leaving; OnEndNode resolves it with GetNodeGuid.
            _saves.over = s;
            StartProcess(2);
        }

        /// <summary>
        /// 次に行く
        /// </summary>
        public static void GoNode(string s)
        {
            if (Instance != null)
            {
                Instance._GoNode(s);
            }
        }

        private void _SetOverflag(int n, string s)
        {
            // Slot n is read by OnEndNode for nodes whose flagType is n+1.
            _saves.overflag[n] = s;
        }
        public static void SetOverflag(int n, string s)
        {
            if (Instance != null)
            {
                Instance._SetOverflag(n, s);
            }
        }

        private void _SetOver(string s)
        {
            // Sets the output name used when the current node is next left; unlike GoNode(string),
            // it does not leave.
            _saves.over = s;
        }
        public static void SetOver(string s)
        {
            if (Instance != null)
            {
                Instance._SetOver(s);
            }
        }

        private void _GoNextNode(int n)
        {
            // Resolves node number n within the current file through the node system data, then
            // leaves towards that node.
            GoNextNode(nodesystemdatas.FindGuid(n, _saves.currentNode.file));
        }

        /// <summary>
        /// numで指定したIDのページに飛ばされた配置を、
        ///　Nodeに配置する。
        /// </summary>
        /// <param name="n"></param>
        public static void GoNextNode(int n)
        {
            if (Instance != null)
            {
                Instance._GoNextNode(n);
            }
        }

        /// <summary>
        /// 次に行く
        /// </summary>
        private void _GoNextNode(string n)
        {
            RootManagerSaveSet sv = GameDataSaveSet.Instance.rootManagerSaveSet;
            // Sets the next guid directly and clears over so that OnEndNode keeps it. A node with
            // flagType and a set overflag, or a type 7 node, overrides it in mode 2.
            _saves.nextNode.guid = n;
            _saves.over = string.Empty;
            StartProcess(2);
        }

        /// <summary>
        /// numで指定したIDのページに飛ばされた配置を、
        ///　Nodeに配置する。
        /// </summary>
        /// <param name="n"></param>
        public static void GoNextNode(string n)
        {
            if (Instance != null)
            {
                Instance._GoNextNode(n);
            }
        }

        public string GetFileGuid(int n, string s)
        {
            // Both overloads look up the node number or name n in file s through the node system
            // data.
            return nodesystemdatas.FindGuid(n, s);
        }
        public string GetFileGuid(string n, string s)
        {
            return nodesystemdatas.FindGuid(n, s);
        }

        private void _GoToNode(int n, string s)
        {
            // Jumps straight into the node through GoToNodeGuid, so the post events of the node
            // being left do not run.
            GoToNodeGuid(GetFileGuid(n, s), s);
        }

        /// <summary>
        /// numで指定したIDのページに飛ばされた配置を、
        ///　Nodeに配置する。
        /// </summary>
        /// <param name="n"></param>
        /// <param name="s"></param>
        public static void GoToNode(int n, string s)
        {
            if (Instance != null)
            {
                Instance._GoToNode(n, s);
            }
        }

        private void _GoToNode(string n, string s)
        {
            GoToNodeGuid(GetFileGuid(n, s), s);
        }

        /// <summary>
        /// numで指定したIDのページに飛ばされた配置を、
        ///　Nodeに配置する。
        /// </summary>
        /// <param name="n"></param>
        /// <param name="s"></param>
        public static void GoToNode(string n, string s)
        {
            if (Instance != null)
            {
                Instance._GoToNode(n, s);
            }
        }

        /// <summary>
        /// 飛ばすだけの関数
        /// </summary>
        /// <param name="n"></param>
        /// <param name="s"></param>
        public void GoToNodeGuid(string n, string s)
        {
            // Moves currentNode without touching prevNode and enters it at mode 1. An empty file
            // or guid keeps the current value, so a guid alone stays in the current file.
            if (!string.IsNullOrEmpty(s))
            {
                _saves.currentNode.file = s;
            }
            if (!string.IsNullOrEmpty(n))
            {
                _saves.currentNode.guid = n;
            }
            _saves.over = string.Empty;
            Instance.StartProcess(1);
        }

        public int SetToRootNode(int n, string s)
        {
            // Moves currentNode like GoToNodeGuid but starts no step, and a negative n keeps the
            // guid. Returning 3 as a pre-event result makes StartProcessLoop re-enter mode 1 at
            // the new node.
            if (!string.IsNullOrEmpty(s))
            {
                _saves.currentNode.file = s;
            }
            if (n > -1)
            {
                _saves.currentNode.guid = Instance.nodedatas.FindGuid(n);
            }
            _saves.over = string.Empty;
            RootManagerLog();
            return 3;
        }

        private void _NextRootNode(string s)
        {
            // Same effect as SetOver: records output s without leaving.
            _saves.over = s;
        }
        public static void NextRootNode(string s)
        {
            if (Instance != null)
            {
                Instance._NextRootNode(s);
            }
        }

        private void _GoToTitle()
        {
            // Jumps to guid "title" of the node system's root file.
            GoToNodeGuid("title", Instance._nodesystemdatas.rootFile);
        }
        public static void GoToTitle()
        {
            if (Instance != null)
            {
                Instance._GoToTitle();
            }
        }
        #endregion
    }
}
