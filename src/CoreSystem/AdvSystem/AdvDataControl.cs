/*
 * Holds serializable state for the scenario player in three DataContract classes. The first is an
 * index table of scenario branches. The second holds system-wide logs of read lines, choices,
 * scenes, images and BGM. The third holds per-save user state, with a scene record and a bounded
 * call stack. Only DataMember fields are saved; the IgnoreDataMember locks, modes and load flags
 * live in memory only. The log Set methods on AdvDataControlSystem return true only when the entry
 * was already present, while AdvDataControlUser.SetSceneLog returns true only when it adds.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using System.Runtime.Serialization;

namespace CoreSystem.AdvSystem
{
    /// <summary>
    /// Describes one index table: a name, a comment, and entries that each carry parallel five-slot
    /// arrays for tags, next files, next indices and select texts.
    /// </summary>
    [DataContract]
    public class AdvDataControlIndexer
    {
        [DataMember]
        public List<IndexList> indexList;

        [DataMember]
        public string name = string.Empty;

        [DataMember]
        public string commment = string.Empty;

        [DataContract]
        public class IndexList
        {
            [DataMember]
            public string[] tag;

            [DataMember]
            public string filename;

            [DataMember]
            public string[] filenameNext;

            [DataMember]
            public int[] indexNext;

            [DataMember]
            public string saveName;

            [DataMember]
            public string invokeText;

            [DataMember]
            public string invokeTextOpt;

            [DataMember]
            public string[] selectText;

            public IndexList()
            {
                // Every array starts with five empty or zero slots, so a newly built entry gives
                // empty strings or 0 for slots 0–4, never null.
                tag = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                filename = string.Empty;
                filenameNext = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
                indexNext = new int[] { 0, 0, 0, 0, 0 };
                saveName = string.Empty;
                invokeText = string.Empty;
                invokeTextOpt = string.Empty;
                selectText = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            }
        }

        public AdvDataControlIndexer()
        {
            indexList = new List<IndexList>();
            // clearIndexer empties the existing list rather than replacing it, so any code holding
            // indexList sees it emptied.
            clearIndexer();
        }

        public void clearIndexer()
        {
            name = string.Empty;
            commment = string.Empty;
            indexList.Clear();
        }
    }

    /// <summary>
    /// Read logs shared across saves. BGM, image and scene names are stored as sets, and text read
    /// marks as a set of keys for each file name.
    /// </summary>
    [DataContract]
    public class AdvDataControlSystem
    {
        /// <summary>
        /// 既読ログ-BGM
        /// </summary>
        [DataMember]
        public HashSet<string> bgmLog = null;

        /// <summary>
        /// 既読ログ-イメージ
        /// </summary>
        [DataMember]
        public HashSet<string> imageLog = null;

        /// <summary>
        /// 既読ログ-テキスト
        /// </summary>
        [DataMember]
        public Dictionary<string, HashSet<string>> txtLog = null;

        /// <summary>
        /// 既読ログ-シーンクリア
        /// </summary>
        [DataMember]
        public HashSet<string> scenarioLog = null;

        public AdvDataControlSystem()
        {
            // Every log starts as an empty collection; the copy constructor and all the lookups
            // expect them to be non-null.
            bgmLog = new HashSet<string>();
            imageLog = new HashSet<string>();
            txtLog = new Dictionary<string, HashSet<string>>();
            scenarioLog = new HashSet<string>();
        }

        /// <summary>
        /// Builds new sets and a new dictionary with new inner sets, so changing the copy leaves d
        /// untouched. Every collection in d must be non-null.
        /// </summary>
        public AdvDataControlSystem(AdvDataControlSystem d)
        {
            bgmLog = new HashSet<string>();
            foreach (var bl in d.bgmLog)
            {
                bgmLog.Add(bl);
            }

            imageLog = new HashSet<string>();
            foreach (var il in d.imageLog)
            {
                imageLog.Add(il);
            }

            txtLog = new Dictionary<string, HashSet<string>>();
            foreach (var tl in d.txtLog)
            {
                var hl = new HashSet<string>();
                foreach (var tlv in tl.Value)
                {
                    hl.Add(tlv);
                }
                txtLog.Add(tl.Key, hl);
            }
            scenarioLog = new HashSet<string>();
            foreach (var sl in d.scenarioLog)
            {
                scenarioLog.Add(sl);
            }
        }

        #region ExecLog
        /// <summary>
        /// 既読処理-記載
        /// </summary>
        public bool SetLogExec(string fn, string str)
        {
            // A new file name gets its own set holding this key and reports false, meaning not
            // read before. A new key in a known file is added and also reports false. Only a key
            // that already exists reports true.
            if (!txtLog.ContainsKey(fn))
            {
                txtLog.Add(fn, new HashSet<string>());
                txtLog[fn].Add(str);
                return false;
            }
            else
            {
                if (!txtLog[fn].Contains(str))
                {
                    txtLog[fn].Add(str);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 既読処理-参照
        /// </summary>
        public bool GetLogExec(string fn, string str)
        {
            // Reports true only when both the file and the key exist, and adds nothing.
            bool fnck = txtLog.ContainsKey(fn);
            bool text = false;
            if (fnck)
            {
                text = txtLog[fn].Contains(str);
            }
            return fnck && text;
        }

        /// <summary>
        /// 既読処理を配していない
        /// </summary>
        public bool SetReadLog(string fn, int idx)
        {
            if (string.IsNullOrEmpty(fn)) return false;

            // Line reads are stored as the index in decimal, so 12 becomes "12". GetReadLog looks
            // up the same form, so the two agree.
            return SetLogExec(fn, idx.ToString());
        }

        /// <summary>
        /// 記載されている
        /// </summary>
        public bool GetReadLog(string fn, int idx)
        {
            if (string.IsNullOrEmpty(fn)) return false;
            // An empty log answers false straight away, without a lookup.
            if (txtLog.Count == 0) return false;

            return GetLogExec(fn, string.Format("{0}", idx));
        }

        /// <summary> 非既読に戻す </summary>
        public void ClearReadLog() { txtLog.Clear(); }

        /// <summary> 参照カウント </summary>
        public int GetReadLogCount() { return txtLog.Count; }

        /// <summary>
        /// 既読処理を配していない
        /// </summary>
        public bool SetSelectLog(string fn, int idx, int sel)
        {
            if (string.IsNullOrEmpty(fn)) return false;

            // Choices share the per-file set with line reads, keyed as index_selection; idx 12 and
            // sel 1 become "12_1", which cannot clash with a plain index key.
            return SetLogExec(fn, string.Format("{0}_{1}", idx, sel));
        }

        /// <summary>
        /// 記載されている
        /// </summary>
        public bool GetSelectLog(string fn, int idx, int sel)
        {
            if (string.IsNullOrEmpty(fn)) return false;
            if (txtLog.Count == 0) return false;

            return GetLogExec(fn, string.Format("{0}_{1}", idx, sel));
        }
        #endregion

        #region SceneClearLog
        /// <summary>
        /// シーンクリア記録
        /// </summary>
        /// <param name="s">S.</param>
        public bool SetSceneLog(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return false;

            // Returns false when the scene is first recorded and true when it was already there.
            if (!scenarioLog.Contains(fn))
            {
                scenarioLog.Add(fn);
                return false;
            }

            return true;
        }

        /// <summary>
        /// シーンクリア記録取得
        /// </summary>
        /// <returns>The scene log.</returns>
        /// <param name="s">S.</param>
        public bool GetSceneLogCheck(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return false;
            return scenarioLog.Contains(fn);
        }

        /// <summary>
        /// Gives the same exact-name test as GetSceneLogCheck.
        /// </summary>
        public bool CheckSceneLog(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return false;
            return scenarioLog.Contains(fn);
        }

        public bool CheckSceneLog2(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return false;
            // This is a substring match: any recorded scene whose name contains fn counts, so fn
            // ch01 matches ch01_end.
            var check = from a in scenarioLog where !(a.IndexOf(fn) == -1) select a;

            return check.Count() > 0;
        }

        public bool CheckSceneLog2(string[] fn)
        {
            bool check = false;

            if (fn != null && fn.Length > 0)
            {
                // Null or empty names are skipped. The result is true if any given name is
                // contained in any recorded scene, and false for a null or empty array.
                for (int i = 0; i < fn.Length; i++)
                {
                    if (!string.IsNullOrEmpty(fn[i]))
                    {
                        var chk = from a in scenarioLog where !(a.IndexOf(fn[i]) == -1) select a;

                        check |= chk.Count() > 0;
                    }
                }
            }

            return check;
        }

        /// <summary>
        /// シーンクリア記録クリア
        /// </summary>
        /// <returns>The scene log.</returns>
        /// <param name="s">S.</param>
        public void RemoveSceneLog(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return;
            // Removal uses the exact name only, unlike the substring checks above.
            scenarioLog.Remove(fn);
        }

        /// <returns>The scene log.</returns>
        public void ClearSceneLog() { scenarioLog.Clear(); }
        #endregion

        #region ImageLog
        /// <summary>
        /// 画像登録
        /// </summary>
        /// <param name="s">S.</param>
        public bool SetImageLog(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return false;

            // Images are keyed by file name without folder or extension, so bg/room01.png is
            // stored as room01 and different paths to the same file match.
            fn = System.IO.Path.GetFileNameWithoutExtension(fn);

            if (!imageLog.Contains(fn))
            {
                imageLog.Add(fn);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 画像記録取得
        /// </summary>
        /// <param name="s">S.</param>
        public bool CheckImageLog(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return false;
            fn = System.IO.Path.GetFileNameWithoutExtension(fn);
            return imageLog.Contains(fn);
        }

        public bool CheckImageLog2(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return false;
            fn = System.IO.Path.GetFileNameWithoutExtension(fn);
            // After the same stripping, returns true if any recorded name contains fn.
            return (imageLog.Any(a => !(a.IndexOf(fn) == -1)));
        }

        public List<string> GetImageLog2(string fn)
        {
            // Returns null for a null or empty name; otherwise returns a new list, possibly empty,
            // of the recorded names that contain the stripped fn.
            List<string> list = null;
            if (!string.IsNullOrEmpty(fn))
            {
                fn = System.IO.Path.GetFileNameWithoutExtension(fn);
                var check = from a in imageLog where !(a.IndexOf(fn) == -1) select a;
                list = new List<string>();
                foreach (var s in check)
                {
                    list.Add(s);
                }

                return list;
            }

            return list;
        }

        /// <summary>
        /// 画像記録件数取得
        /// </summary>
        /// <param name="s">S.</param>
        public int GetImageLogCount(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return 0;
            fn = System.IO.Path.GetFileNameWithoutExtension(fn);
            // Counts the recorded names that contain the stripped fn; fn ev_a with ev_a01 and
            // ev_a02 recorded gives 2.
            int counter = (from a in imageLog where !(a.IndexOf(fn) == -1) select a).Count();
            return counter;
        }

        /// <summary>
        /// 画像記録クリア
        /// </summary>
        /// <param name="s">S.</param>
        public void RemoveImageLog(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return;
            // The name is stripped in the same way as in SetImageLog, so a full path removes the
            // entry that was stored for it.
            fn = System.IO.Path.GetFileNameWithoutExtension(fn);

            imageLog.Remove(fn);
        }
        #endregion

        #region BGMLog
        public bool SetBgmLog(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return false;
            // The check runs on the raw name before the extension is stripped, so only the exact
            // text stop is excluded; like an empty name, it returns false and records nothing.
            if (fn == "stop") return false;

            fn = System.IO.Path.GetFileNameWithoutExtension(fn);

            if (!bgmLog.Contains(fn))
            {
                bgmLog.Add(fn);
                return false;
            }

            return true;
        }

        /// <summary>
        /// BGM記録取得
        /// </summary>
        /// <param name="s">S.</param>
        public bool CheckBgmLog(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return false;
            // Uses the same stripped form that SetBgmLog stored.
            fn = System.IO.Path.GetFileNameWithoutExtension(fn);
            return bgmLog.Contains(fn);

        }

        /// <summary>
        /// BGM記録クリア
        /// </summary>
        /// <param name="s">S.</param>
        public void RemoveBgmLog(string fn)
        {
            // Strips the name to the same form before removing it, so the path given to SetBgmLog
            // also removes it.
            fn = System.IO.Path.GetFileNameWithoutExtension(fn);
            bgmLog.Remove(fn);
        }
        #endregion

        #region skip
        /// <summary>
        /// シーンスキップ設定
        /// </summary>
        /// <param name="s">S.</param>
        public bool sceneSkipCheck(string tg, AdvOptionDataSet op)
        {
            bool b = false;
            // Trailing semicolons are trimmed before splitting, so a;b; yields the tags a and b,
            // with no empty last tag.
            tg = tg.TrimEnd(new char[] { ';' });
            var tags = tg.Split(new char[] { ';' });

            bool existsT = false;
            foreach (var t in tags)
            {
                // The test looks at the whole string tg rather than t, so every pass gives the
                // same answer. existsT becomes true when tg contains sceneSkipTag and sceneSkipT
                // is set.
                if (tg.IndexOf(op.sceneSkipTag) != -1)
                {
                    // スキップはオフ
                    if (op.sceneSkipT)
                    {
                        // 無条件でスキップする設定
                        existsT = true;
                    }
                }
            }

            // b is only ever set to true, so the result is true when any tag qualifies.
            foreach (var t in tags)
            {
                // A tag containing sceneSkipSaveS is tested first, so a tag that holds both
                // markers follows the S rules only. With sceneSkipS equal to 1, such a tag always
                // skips; with 2 or more, it skips only if that exact tag is in the scene log.
                if (t.IndexOf(op.sceneSkipSaveS) != -1)
                {
                    if (op.sceneSkipS > 0)
                    {
                        //  既読スキップ
                        if (op.sceneSkipS > 1)
                        {
                            //  全て
                            if (CheckSceneLog(t)) { b = true; }
                        }
                        else
                        {
                            //  未読以外
                            b = true;
                        }
                    }
                }
                else if (t.IndexOf(op.sceneSkipSaveH) != -1)
                {
                    // H tags follow the same two modes as S tags, except that existsT prevents the
                    // skip in both.
                    if (op.sceneSkipH > 0)
                    {
                        //  ラインスキップ
                        if (op.sceneSkipH > 1)
                        {
                            //  全て
                            if (CheckSceneLog(t) && !existsT) { b = true; }
                        }
                        else
                        {
                            //  未読以外
                            if (!existsT) { b = true; }
                        }
                    }
                }
            }

            Debug.Log("sceneSkipCheck(" + tg + ")= " + b);
            return b;
        }

        public bool sceneSkipCheck(string tg, AdvOptionDataSet op, string fn, int idx, bool sp)
        {
            bool b = false;
            // This overload decides from the read mark of line idx in file fn, not from the scene
            // log.
            var tags = tg.TrimEnd(new char[] { ';' }).Split(new char[] { ';' });

            bool existsT = false;

            foreach (var t in tags)
            {
                if (tg.IndexOf(op.sceneSkipTag) != -1)
                {
                    // スキップはオフ
                    if (op.sceneSkipT)
                    {
                        // 無条件でスキップする設定
                        existsT = true;
                    }
                }
            }

            foreach (var t in tags)
            {
                // Here b is assigned on each matching tag rather than only raised, so the last
                // matching tag decides. In S mode 1 the result is whether the line was read; in
                // mode 2 it always skips.
                if (t.IndexOf(op.sceneSkipSaveS) != -1)
                {
                    //  既読スキップ全て(1), は該当の動作をスキップ
                    //  未読スキップ初回(2), は既読スキップ
                    if (op.sceneSkipS == 1)
                    {
                        //  未読
                        b = GetReadLog(fn, idx);
                    }
                    else if (op.sceneSkipS == 2)
                    {
                        //  既読
                        b = true;
                    }
                }
                else if (t.IndexOf(op.sceneSkipSaveH) != -1)
                {
                    // H mode 1 uses the read mark when existsT is false and skips outright when it
                    // is true. Mode 2 skips only when existsT is false and otherwise leaves b
                    // unchanged.
                    if (op.sceneSkipH == 1)
                    {
                        //  既読スキップ全て(1), は該当の動作をスキップ
                        //  未読スキップ初回(2), は既読スキップ
                        if (!existsT)
                        {
                            b = GetReadLog(fn, idx);
                        }
                        else
                        {
                            b = true;
                        }
                    }
                    else if (op.sceneSkipH == 2)
                    {
                        // 必要スキップ初回(2)の場合
                        if (!existsT)
                        {
                            //  既読
                            b = true;
                        }
                    }
                }
            }

            return b;
        }

        /// <summary>
        /// シーンスキップ記録
        /// </summary>
        /// <param name="s">S.</param>
        public bool sceneSkipSave(string tgs, AdvOptionDataSet op)
        {
            bool r = false;

            // タグの情報によって記録処理をする
            var tags = tgs.Split(new char[] { ';' });
            foreach (var t in tags)
            {
                // Empty pieces, such as the one after a trailing semicolon, are skipped.
                if (string.IsNullOrEmpty(t)) continue;

                if (t.IndexOf(op.sceneSkipSaveS) != -1 ||
                    t.IndexOf(op.sceneSkipSaveH) != -1)
                {
                    // Every matching tag is recorded, but r keeps only the result for the last
                    // one: true when that tag was already in the log.
                    r = SetSceneLog(t);
                }
            }

            return r;
        }
        #endregion
    }

    /// <summary>
    /// Per-save scenario position and state: the current file and index, jump targets, the index
    /// table, stage state, a scene record and the call stack.
    /// </summary>
    [DataContract]
    public class AdvDataControlUser
    {
        /// <summary>
        /// シーン巻き戻り記録
        /// </summary>
        [DataMember]
        public int indexNum = 0;

        /// <summary>
        /// インデックスの最大
        /// </summary>
        [DataMember]
        public int indexMax = 0;

        /// <summary>
        /// ファイル名
        /// </summary>
        [DataMember]
        public string filename = string.Empty;

        /// <summary>
        /// ジャンプ用記録保存ファイル名
        /// </summary>
        [DataMember]
        public string jumpfile = string.Empty;

        /// <summary>
        /// ジャンプラベル
        /// </summary>
        [DataMember]
        public string jumplabel = string.Empty;

        [DataMember]
        public bool onLoaded = false;

        /// <summary>
        /// インデックスモードか通常かどうかを記録する
        /// </summary>
        [DataMember]
        public bool indexerMode = false;

        /// <summary>
        /// インデックス情報
        /// </summary>
        [DataMember]
        public AdvDataControlIndexer indexerData;

        /// <summary>
        /// キャラ状態
        /// </summary>
        [DataMember]
        public ViewControlData stage = null;

        /// <summary>
        /// シーン記録
        /// </summary>
        [DataMember]
        public Dictionary<string, string> scenarioLog = null;

        [DataMember]
        public XmlDataBase xmlbase = null;

        /// <summary>
        /// ファイル呼び出しスタック
        /// </summary>
        [DataMember]
        public List<CALLSTACKS> callStack = null;

        /// <summary>
        /// コールフラグ
        /// </summary>
        [DataMember]
        public bool IsCall = false;

        /// <summary>
        /// The lock, mode and load fields from here on are IgnoreDataMember, so saved data does not
        /// carry them.
        /// </summary>
        [IgnoreDataMember]
        public bool LockSkipButton = false;

        [IgnoreDataMember]
        public bool LockSkipControl = false;

        [IgnoreDataMember]
        public int LockSkipAuto = -1;

        [IgnoreDataMember]
        public bool LockAutoButton = false;

        [IgnoreDataMember]
        public bool LockJumpButton = false;

        [IgnoreDataMember]
        public bool LockSaveLoad = false;

        [IgnoreDataMember]
        public bool LockSkip = false;

        [IgnoreDataMember]
        public bool LockJump = false;

        [IgnoreDataMember]
        public bool isLoaded = false;

        [IgnoreDataMember]
        public bool RecollectionMode = false;

        [IgnoreDataMember]
        public AdvMode advMode = AdvMode.normal;

        [IgnoreDataMember]
        public AdvStageStatus stageStatus = AdvStageStatus.start;

        [DataContract]
        public class CALLSTACKS
        {
            /// <summary> ファイル </summary>
            [DataMember]
            public string file;
            /// <summary> 位置 </summary>
            [DataMember]
            public int index;
            /// <summary> コールならtrue </summary>
            [DataMember]
            public bool isCall;

            public CALLSTACKS()
            {
                file = string.Empty;
                index = 0;
                isCall = false;
            }

            public CALLSTACKS(CALLSTACKS c)
            {
                file = c.file;
                index = c.index;
                isCall = c.isCall;
            }

            public CALLSTACKS(string s, int n, bool c)
            {
                file = s;
                index = n;
                isCall = c;
            }
        }

        public AdvDataControlUser()
        {
            // The constructor sets every field explicitly and creates empty collections and a new
            // XmlDataBase; stage and onLoaded are not set here.
            indexNum = 0;
            indexMax = 0;
            filename = string.Empty;
            jumpfile = string.Empty;
            jumplabel = string.Empty;
            indexerMode = false;
            indexerData = new AdvDataControlIndexer();
            scenarioLog = new Dictionary<string, string>();
            callStack = new List<CALLSTACKS>();
            IsCall = false;
            LockSkipButton = false;
            LockSkipControl = false;
            LockSkipAuto = -1;
            LockAutoButton = false;
            LockJumpButton = false;
            LockSaveLoad = false;
            LockSkip = false;
            LockJump = false;
            isLoaded = false;
            RecollectionMode = false;
            advMode = AdvMode.normal;
            stageStatus = AdvStageStatus.start;
            xmlbase = new XmlDataBase();
        }

        /// <summary>
        /// Locksの解除
        /// </summary>
        public void SetLockRelease()
        {
            // Only these four locks are cleared; LockSkipAuto, LockSaveLoad, LockSkip and LockJump
            // keep their values.
            LockSkipButton = false;
            LockSkipControl = false;
            LockAutoButton = false;
            LockJumpButton = false;

            Debug.Log(StringExtensions.Magenta("SetLockRelease"));
        }

        #region SCENELOG
        /// <summary>
        /// シーン記録
        /// </summary>
        /// <param name="s">S.</param>
        public bool SetSceneLog(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return false;

            // The name is used as both key and value. Returns true when it is newly added, and
            // false when it was already there or is empty, which is the reverse of the system
            // scene log.
            if (!scenarioLog.ContainsKey(fn))
            {
                scenarioLog[fn] = fn;
                return true;
            }

            return false;
        }

        /// <summary>
        /// シーン記録取得
        /// </summary>
        /// <returns>The scene log.</returns>
        /// <param name="s">S.</param>
        public bool GetSceneLog(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return false;
            return scenarioLog.ContainsKey(fn);
        }

        public bool CheckSceneLog(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return false;
            return scenarioLog.ContainsKey(fn);
        }

        /// <summary>
        /// シーン記録クリア
        /// </summary>
        /// <returns>The scene log.</returns>
        /// <param name="s">S.</param>
        public void RemoveSceneLog(string fn)
        {
            if (string.IsNullOrEmpty(fn)) return;
            if (!scenarioLog.ContainsKey(fn)) return;

            scenarioLog.Remove(fn);
        }

        /// <returns>The scene log.</returns>
        public void ClearSceneLog() { scenarioLog.Clear(); }
        #endregion

        #region CallStack
        /// <summary>
        /// ファイル呼び出し記録
        /// </summary>
        /// <param name="s">S.</param>
        /// <param name="n">The alpha component.</param>
        /// <param name="c">C.</param>
        public void stackCall(string s, int n, bool c)
        {
            // With more than 10 entries, the oldest is dropped before the push, so the stack holds
            // at most 11 calls after a push.
            if (callStack.Count > 10)
            {
                callStack.RemoveAt(0);
            }

            callStack.Add(new CALLSTACKS(s, n, c));

            Debug.Log("stackCall.callStack= " + callStack.Count);
        }

        /// <summary>
        /// ファイル呼び出しから戻り
        /// </summary>
        /// <returns>The call.</returns>
        public CALLSTACKS returnCall()
        {
            // Pops the most recent entry. The stack must not be empty, so check IsEnableCallStack
            // first.
            var d = callStack[callStack.Count - 1];
            callStack.RemoveAt(callStack.Count - 1);

            Debug.Log("returnCall.callStack= " + d.file + "/" + d.index + "/" + callStack.Count);
            return d;
        }

        public bool IsEnableCallStack { get { return callStack.Count > 0; } }
        #endregion
    }
}
