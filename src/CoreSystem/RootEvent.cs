/*
 * Defines the hooks through which the root manager runs scenario-node scripts. CallFunction or
 * CallEventFunction first unpacks the save set, current node, event type and a default return
 * value into fields, and splits the node's semicolon-separated scene options; it then hands the
 * name to the inherited ExecNcalc or ExecEventFunction. The helpers of RootManagerEvent read those
 * same fields. The SetGoNode family writes the next node's guid, and optionally its file, into the
 * save set and returns the default value, or -1 when no save set or node has been unpacked.
 * OnTagEventPost redirects flow by tag substrings, and recollection mode and the extra mode decide
 * which end tags count.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using CoreSystem.RootManager;
using ExtraScene;
using TMPro;

namespace CoreSystem
{
    namespace RootManager
    {
        /// <summary>
        /// ルートマネージャーのイベントプログラムです。
        /// ユーザーイベント
        /// </summary>
        [AttributeUsage (AttributeTargets.Method)]
        public class RootManagerSceneTypeAttribute : System.Attribute
        {
            /// <summary>
            /// Stores the three constructor values; the properties have private setters, so an
            /// instance's values cannot change after construction.
            /// </summary>
            public RootManagerSceneTypeAttribute (int ix,String tp,string sc){
                Index = ix;
                Types = tp;
                Files = sc;
            }
            
            public int Index{
                get;
                private set;
            }
            public string Types{
                get;
                private set;
            }
            public string Files{
                get;
                private set;
            }
        }

        //イベントマーカー
        [AttributeUsage (AttributeTargets.Class)]
        public class RootManagerEventAttribute:System.Attribute
        {
            /// <summary>
            /// Has no members, so it carries nothing but its presence on a class.
            /// </summary>
            public RootManagerEventAttribute(){
            }
        }
	
        public class RootManagerEventBase:EventClassBase
        {
            protected RootManagerSaveSet 	_savenode;
            protected RootManagerDataNode 	_node;
            protected EventClassBase.EventType _type;
            /// <summary>
            /// Copied from the node's Tags on each call that has a node; a call without a node
            /// keeps the previous call's value.
            /// </summary>
            protected string 			_tag;
            /// <summary>
            /// Reset to null on every call, then filled from the node's sceneOption when that is
            /// non-empty.
            /// </summary>
            protected string[] 			_option;
            /// <summary>
            /// Default result supplied as arg[3] of each call; the helpers return it when they act
            /// normally, so the caller's value passes through unchanged.
            /// </summary>
            protected int  				_return;

            /// <summary>
            /// User-side flag set taken from the game save singleton on each access; _sFlg below is
            /// the system-save counterpart.
            /// </summary>
            protected DataFlagSet _Flg{
                get{
                    return GameDataSaveSet.Instance.userControlDataSet.Flg;
                }
            }
            protected DataFlagSet _sFlg{
                get{
                    return SystemDataSet.Save.Flg;
                }
            }


            public override void ParameterSetter (Dictionary<string, object> pam)
            {
                // Only the user flag set receives the dictionary; the system flags are not
                // touched.
                GameDataSaveSet.Instance.userControlDataSet.Flg.ToObjectCopy (pam);
            }
            public override void ParameterGetter (string name, object value)
            {
                GameDataSaveSet.Instance.userControlDataSet.Flg.ContainsKeyValue (name, value);
            }

            public override object CallFunction (string name,object[] arg)
            {
                // arg must hold at least four entries in this order (save set, node, event type,
                // int default), or the indexing and casts throw; a null arg[3] also fails because
                // it is unboxed to int.
                _savenode = (RootManagerSaveSet)arg [0];
                _node = (RootManagerDataNode)arg [1];
                _type = (EventType)arg [2];
                _return = (int)arg [3];
                _option = null;
                if (_node != null) {
                    _tag = _node.Tags;
                }
                if (_node != null) {
                    if (!string.IsNullOrEmpty (_node.sceneOption)) {
                        // Trailing semicolons are trimmed before splitting so no empty last entry
                        // appears: "fade;wait;" becomes ["fade","wait"]. A doubled separator in
                        // the middle, as in "a;;b", still yields an empty entry.
                        _option = _node.sceneOption.TrimEnd (';').Split (';');
                    }
                }
            
                // The fields are set before this call so that the named function can use them
                // through the helpers below.
                object ret = ExecNcalc (name);
            
                if (ret == null) {
                    return null;
                } else {
                    return ret;
                }
            }
        
            /// <summary>
            /// Same unpacking as CallFunction; it differs only in dispatching to ExecEventFunction.
            /// </summary>
            public override object CallEventFunction (string name,object[] arg)
            {
                _savenode = (RootManagerSaveSet)arg [0];
                _node = (RootManagerDataNode)arg [1];
                _type = (EventType)arg [2];
                _return = (int)arg [3];
                _option = null;
                if (_node != null) {
                    _tag = _node.Tags;
                }
                if (_node != null) {
                    if (!string.IsNullOrEmpty (_node.sceneOption)) {
                        _option = _node.sceneOption.TrimEnd (';').Split (';');
                    }
                }
                object ret = ExecEventFunction (name);
            
                if (ret == null) {
                    return null;
                } else {
                    return ret;
                }
            }
        }
        public class RootManagerEvent : RootManagerEventBase
        {
            public RootManagerEvent ()
            {
            }

            //--------------------

            public virtual void InitializationSystemFlags (DataFlagSet Flg, SystemDataSet dat)
            {
                //初回起動時特殊なイベント
            }



			public virtual void InitializationUserFlags (DataFlagSet Flg, UserDataSet dat)
			{
				//初回起動時特殊なイベント
			}

            public virtual void ClearUserFlags ()
            {
                //１週目クリア時特殊なイベント
            }

            /// <summary>
            /// The default hooks do nothing and return -1, the same value the jump helpers return
            /// when no node is available.
            /// </summary>
            public virtual int OnNodeInitEvent ()
            {
                return -1;
            }

            public virtual int OnNodePreEvent ()
            {
                return -1;
            }

            public virtual int OnNodePostEvent ()
            {
                return -1;
            }
            
            public virtual int OnTagEventPre ()
            {
                return 0;//"return 0"で通常設定を行います。
            }

            public virtual int OnTagEventPost ()
            {
                // Recollection checks come first, so in recollection mode an end tag jumps back
                // before startJump or returnEnd are looked at. ALL and H both end on "EoS;" and
                // ETC ends on "EoE;"; any other extra mode falls through.
                if (GameDataSaveSet.Instance.advDataControlUser.RecollectionMode) {
                    if (ExtraControl.Extramode == ExtraMode.ALL) {
                        if (IsTags (_tag, "EoS;")) {
                            // The name "special" is looked up with file "rootnode"; because the
                            // file argument is non-empty, nextNode.file is also set to "rootnode".
                            SetGoNode ("special", "rootnode");
                            return 1;
                        }
                    } else if (ExtraControl.Extramode == ExtraMode.H) {
                        if (IsTags (_tag, "EoS;")) {
                            SetGoNode ("special", "rootnode");
                            return 1;
							
                        }
                    } else if (ExtraControl.Extramode == ExtraMode.ETC) {
                        if (IsTags (_tag, "EoE;")) {
                            SetGoNode ("special", "rootnode");
                            return 1;
                        }
                    }
                }
                // Returns 1 without touching the next node, so whatever jump is already stored
                // stays in place.
                if (IsTags (_tag, "startJump;")) {
                    return 1;
                }

                if (IsTags (_tag, "returnEnd;")) {
                    // Jumps by the guid looked up for the name "SubEnd", and so also clears the
                    // save set's over field as SetGoNodeGuid does.
                    SetGoNodeGuid (RootManager.GetNameToGuid ("SubEnd"));
                    return 1;
                }
                // No tag matched, so the caller's default is passed through.
                return _return;
            }

            /* かんすう */
            public int SetSelectGoNode (string name, string def = "next")
            {
                // Needs the save set and node unpacked by CallFunction or CallEventFunction;
                // without them nothing is written and -1 is returned.
                if (_savenode != null && _node != null) {
                    // The node resolves the choice name to a guid, with def ("next" unless given)
                    // passed as its second argument.
                    _savenode.nextNode.guid = _node.GetNodeGuid (name, def);
                    Debug.Log (StringExtensions.Params ("SetGoNode({0})= {1} ({2})", new object[]{name, RootManager.Instance.GetGuidToName (_savenode.nextNode.guid), _savenode.nextNode.guid}));
                    return _return;
                } else {
                    return -1;
                }
            }

            public int SetGoNode (int id)
            {
                return SetGoNode (id, String.Empty);
            }

            public int SetGoNode (int id, string fn)
            {
                if (_savenode != null && _node != null) {
                    Debug.Log ("SetGoNode("+id+")= "+id);
                    // Unlike the string overloads, this one leaves _savenode.over unchanged. The
                    // file is stored only when fn is given, without directory or extension:
                    // "scn/ch2.txt" becomes "ch2".
                    _savenode.nextNode.guid = RootManager.Instance.GetFileGuid (id, fn);
                    if(fn!=String.Empty){
                        _savenode.nextNode.file = Path.GetFileNameWithoutExtension(fn);
                    }
                    return _return;
                } else {
                    return -1;
                }
            }

            public int SetGoNode (string name)
            {
                return SetGoNode (name, String.Empty);
            }

            public int SetGoNode (string name, string fn)
            {
                if (_savenode != null && _node != null) {
                    // The log line performs its own GetFileGuid lookup, so the guid is resolved
                    // twice per call.
                    Debug.Log ("SetGoNode("+name+")= "+RootManager.Instance.GetFileGuid (name, fn));
                    _savenode.over = String.Empty;
                    _savenode.nextNode.guid = RootManager.Instance.GetFileGuid (name, fn);
                    if(fn!=String.Empty){
                        _savenode.nextNode.file = Path.GetFileNameWithoutExtension(fn);
                    }
                    return _return;
                } else {
                    return -1;
                }
            }

            public int SetGoNodeGuid (string name)
            {
                return SetGoNodeGuid (name, String.Empty);
            }
            
            public int SetGoNodeGuid (string name, string fn)
            {
                if (_savenode != null && _node != null) {
                    Debug.Log ("SetGoNode("+name+")= "+name);
                    _savenode.over = String.Empty;
                    // name is stored as the guid as it is; no lookup or check is made.
                    _savenode.nextNode.guid = name;
                    if(fn!=String.Empty){
                        _savenode.nextNode.file = Path.GetFileNameWithoutExtension(fn);
                    }
                    return _return;
                } else {
                    return -1;
                }
            }

            public bool IsTags (string tag, string t)
            {
                // Plain substring test: tag "startJump;EoS;" contains "EoS;" and so returns true.
                // A null tag, possible when no node was unpacked, throws here.
                if (tag.IndexOf (t) == (-1)) {
                    return false;
                }
                return true;
            }

            public int SetDebugRoot (object[] arg)
            {
                // arg is indexed by the current debug level. With arg {"a","b"} and debugLevel 1,
                // node "b" is chosen and 1 is returned; with debugLevel 2 nothing changes and the
                // default is returned. _savenode and _node must already be set.
                if (GameDatas.debugLevel < arg.Length) {
                    string s = (string)arg [GameDatas.debugLevel];
                    _savenode.nextNode.guid = _node.GetNodeGuid (s);
                    return 1;
                } else {
                    return _return;
                }
            }

            public int ReturnRc (int ix)
            {
                // Outside recollection mode this does nothing. Inside it, the method jumps through
                // SetGoNode(ix) with no file name and returns 1.
                if (GameDataSaveSet.Instance.advDataControlUser.RecollectionMode) {
                    SetGoNode (ix);
                    return 1;
                } else {
                    return _return;
                }
            }

            public int SetSceneMode (string s)
            {
                // Only the exact string "true" turns recollection on; "True", "1" or null turn it
                // off.
                GameDataSaveSet.Instance.advDataControlUser.RecollectionMode = (s == "true" ? true : false);
                return _return;
            }

            public int OnExtraSetup ()
            {
                // Switches the node's scene to ExtraScene only in recollection mode; 0 is returned
                // either way, and _node must be set.
                if (GameDataSaveSet.Instance.advDataControlUser.RecollectionMode) {
                    _node.sceneName = "ExtraScene";
                }
                return 0;
            }
        }
    }
}
