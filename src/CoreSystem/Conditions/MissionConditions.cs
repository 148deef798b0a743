/*
 * Decides whether a mission entry should be offered by checking the MissionDataSet passed to
 * GetConditions against scene history and stored flags. It compares the entry's display id,
 * preScenario and openScenario with that state. GetConditions first rejects malformed entries,
 * then branches on the first character of display. Ids starting with s or t are gated by the last
 * main scenario and per-id rules, y and z by a heroine matched on the second character, and o by a
 * short allow-list; every other prefix is refused. Scene history is read only through
 * checkSceneLog, while the _Flg entries, _userData and FunctionDataSet.Instance supply the rest of
 * the state. The lastMainScenario flag must be present before any non-debug entry can pass.
 */
using System;
using UnityEngine;
using CoreSystem;
using DataSet;

namespace CoreSystem.Conditions
{
    /// <summary>
    /// Condition evaluator for mission entries. It has no fields of its own and reads _Flg and
    /// _userData, which this class does not declare, together with the global
    /// FunctionDataSet.Instance.
    /// </summary>
    class MissionConditions : ConditionsBase
    {
        /// <summary>
        /// Nothing to initialise, because every check is recomputed from shared state on each
        /// GetConditions call.
        /// </summary>
        public MissionConditions()
        {

        }

        /// <summary>
        /// Returns true when the entry should be available. Many cases end with a negated
        /// checkSceneLog of their own id, which hides the entry once its own scene is logged. Some
        /// cases also need an item opened through itemDataF.CheckOpen, or a unit not yet released
        /// according to unitDataF.CheckRelease.
        /// </summary>
        public override bool GetConditions(object id)
        {
            // The argument is cast straight to MissionDataSet, so any other type throws
            // InvalidCastException instead of returning false. A null argument casts to null and
            // then fails on the member access that follows.
            var d = (MissionDataSet)id;

            // ident is only validated below and plays no further part in the decision; it must
            // hold at least two characters.
            var last = d.ident;
            var idLen = last.Length;

            // This diagnostic log runs before any validation, so an oDebug entry is logged even
            // when it is rejected later.
            var logChk = new string[] { "oDebug" };
            foreach (var t in logChk)
            {
                if (t == d.display)
                {
                    Debug.Log($"display:{d.display}, preScenario:{d.preScenario}, openScenario:{d.openScenario}");
                    break;
                }
            }

            // Rejects entries whose ident is empty or one character long, or whose display is
            // empty. Because display is non-empty past this point, display[0] below is safe to
            // read.
            if (string.IsNullOrEmpty(last) || idLen < 2 || string.IsNullOrEmpty(d.display))
            {
                return false;
            }

            {//debug
                // With debugLevel above zero, an oDebug entry passes without lastMainScenario or
                // any scene history. With debugLevel zero it reaches the o branch and fails there,
                // because only osystem is listed.
                if (GameDatas.debugLevel > 0)
                {
                    switch (d.display)
                    {
                        case "oDebug":
                            return true;
                    }
                }
            }

            //参照クエストクリア状況処理フラグが無い場合
            if (!_Flg.ContainsKey("lastMainScenario"))
            {
                // Without lastMainScenario no entry can pass, so this flag has to be set before
                // missions are evaluated.
                return false;
            }

            // The flag value is cast to string. lm is compared with preScenario for s and t
            // entries and with fixed ids in several cases below.
            var lm = (string)_Flg["lastMainScenario"];
            // The leading character selects the branch: "za0601h" gives "z" and "s0504" gives "s".
            var check = d.display[0].ToString();

            // Shared first gate for the s, t, y, z and v families: the entry is refused if its own
            // display id is already in the scene log. The o family skips this gate, so osystem
            // stays available after it has been seen.
            switch (check)
            {
                case "s":
                case "t":
                case "y":
                case "z":
                case "v":
                    {
                        // The log lookup here uses the untrimmed display, while the s and t switch
                        // below compares display.Trim().
                        if (checkSceneLog(d.display))
                        {
                            return false;
                        }
                        break;
                    }
            }

            // A v entry that passes the log gate has no case in this switch and ends at the final
            // return false, so v ids are never offered.
            switch (check)
            {
                case "s":
                case "t":
                    {

                        // An empty preScenario means there is no prerequisite; otherwise it must
                        // equal the last main scenario exactly. For example, preScenario "s0204"
                        // with lm "s0205" refuses the entry.
                        if (0 < d.preScenario.Length && d.preScenario != lm)
                        {
                            return false;
                        }

                        // Any id not listed in this switch falls through to return true once the
                        // two gates above have passed.
                        switch (d.display.Trim())
                        {
                            case "s0100":
                                // Needs s0101 seen and item p7000 open. The same pattern of a seen
                                // prerequisite, an open item and the id itself unseen repeats for
                                // s0111, s0501 and s0611.
                                return checkSceneLog("s0101") && FunctionDataSet.Instance.itemDataF.CheckOpen("p7000") && !checkSceneLog("s0100");

                            case "s0111":
                                return checkSceneLog("s0110") && FunctionDataSet.Instance.itemDataF.CheckOpen("p7002") && !checkSceneLog("s0111");

                            case "s0204_k":
                                // Available only while the last main scenario is exactly s0204,
                                // with no scene-log test at all.
                                return lm == "s0204";

                            case "s0205":
                                return checkSceneLog("s0204") && !checkSceneLog("s0205");

                            case "s0501":
                                return checkSceneLog("s0414") && FunctionDataSet.Instance.itemDataF.CheckOpen("p7009") && !checkSceneLog("s0501");
                            case "s0502":
                                return checkSceneLog("s0414") && !checkSceneLog("s0502");
                            case "s0503":
                                return checkSceneLog("s0414") && !checkSceneLog("s0503");
                            case "s0504":
                                // Opens only after all three of s0501, s0502 and s0503 are logged,
                                // and each of those three needs s0414 in turn.
                                return checkSceneLog("s0501") && checkSceneLog("s0502") && checkSceneLog("s0503");

                            case "s0611":
                                return checkSceneLog("s0610") && FunctionDataSet.Instance.itemDataF.CheckOpen("p7013") && !checkSceneLog("s0611");

                            case "s0907":
                                // Offered when the last main scenario is either s0905 or s0906.
                                return lm == "s0905" || lm == "s0906";

                            case "s1101":
                            case "s1152":
                                // Both ids need the same three scenes, za0801h, zb0801h and
                                // zc0801h, which are the last steps of the route 2 chains in the y
                                // and z branch.
                                return (checkSceneLog("za0801h") && checkSceneLog("zb0801h") && checkSceneLog("zc0801h"));

                            case "s1161":
                                // s1161, s1171, s1181 and s1191 each accept lm equal to s1152 or
                                // to three of the four branch-end ids, leaving out the one that
                                // shares their own digits. For example, s1161 opens after s1175
                                // but not after s1165.
                                return !checkSceneLog("s1161") && (lm == "s1152" || lm == "s1175" || lm == "s1185" || lm == "s1195");
                            case "s1171":
                                return !checkSceneLog("s1171") && (lm == "s1152" || lm == "s1165" || lm == "s1185" || lm == "s1195");
                            case "s1181":
                                return !checkSceneLog("s1181") && (lm == "s1152" || lm == "s1165" || lm == "s1175" || lm == "s1195");
                            case "s1191":
                                return !checkSceneLog("s1191") && (lm == "s1152" || lm == "s1175" || lm == "s1185" || lm == "s1165");

                            case "s1251":
                                // Requires all four branch-end scenes, s1165, s1175, s1185 and
                                // s1195, to be logged.
                                return checkSceneLog("s1165") && checkSceneLog("s1175") && checkSceneLog("s1185") && checkSceneLog("s1195");

                            case "s2000_k":
                                // s2000_k to s2005_k each need one starting scene and close again
                                // once s1102 or s1256 is logged. s2006_k and s2007_k use different
                                // closing scenes.
                                return checkSceneLog("s0101") && !checkSceneLog("s1102") && !checkSceneLog("s1256");
                            case "s2001_k":
                                return checkSceneLog("s0109") && !checkSceneLog("s1102") && !checkSceneLog("s1256");
                            case "s2002_k":
                                return checkSceneLog("s0201") && !checkSceneLog("s1102") && !checkSceneLog("s1256");
                            case "s2003_k":
                                return checkSceneLog("s0306") && !checkSceneLog("s1102") && !checkSceneLog("s1256");

                            case "s2004_k":
                                return checkSceneLog("s1001") && !checkSceneLog("s1102") && !checkSceneLog("s1256");
                            case "s2005_k":
                                return checkSceneLog("s0725") && !checkSceneLog("s1102") && !checkSceneLog("s1256");
                            case "s2006_k":
                                return checkSceneLog("s0901") && !checkSceneLog("s1206") && !checkSceneLog("s1254");
                            case "s2007_k":
                                return checkSceneLog("s1206") && !checkSceneLog("s1305");

                            case "s3000_k":
                                // Always refused, whatever the history.
                                return false;

                            case "s9901":
                                // Needs at least one of the four listed scenes logged, both items
                                // p7041 and p7028 open, and s9901 itself unseen.
                                return (checkSceneLog("s1306e") || checkSceneLog("s1307e") || checkSceneLog("s1308e") || checkSceneLog("s1257e")) && !checkSceneLog("s9901") && FunctionDataSet.Instance.itemDataF.CheckOpen("p7041") && FunctionDataSet.Instance.itemDataF.CheckOpen("p7028");
                            case "send":
                                // Offered once any of s1305, s1256 or s1306e is logged, and hidden
                                // again once send itself is logged.
                                return (checkSceneLog("s1305") || checkSceneLog("s1256") || checkSceneLog("s1306e")) && !checkSceneLog("send");
                        }

                        return true;
                    }
                case "y":
                case "z":
                    {
                        // The second character of display picks the heroine. For example,
                        // "zb0601h" gives "b", which is compared with advId from SetStatusData(0)
                        // of each non-null heroine; Find returns the first match. display must be
                        // at least two characters long here.
                        var unitAdvId = d.display[1].ToString();
                        var hr = _userData.heroineData.Find(a => a != null && a.SetStatusData(0).advId == unitAdvId);

                        // Both the openIndeviScenario flag and a matching heroine are required; if
                        // either is missing the entry is refused.
                        if (!(_Flg.ContainsKey("openIndeviScenario")) || hr == null)
                        {
                            return false;
                        }

                        // When openIndeviScenario is false, the ids on offer depend on lm: s1151
                        // opens one set, and s1165, s1175, s1185 and s1195 share an identical set.
                        // Any other lm, or an id with no case in the matching set, reaches the
                        // return false after this block. Unlike the s branch, there is no default
                        // true here.
                        if (!(bool)_Flg["openIndeviScenario"])
                        {
                            //インデヴェロワストーリーの流れ
                            if (lm == "s1151")
                            {
                                //誰か１人最終シナリオ前のシーンを分岐元
                                if (0 < d.preScenario.Length && d.preScenario != hr.lastScenario)
                                {
                                    // In these branches preScenario is compared with the matched
                                    // heroine's lastScenario, not with the main scenario.
                                    return false;
                                }

                                switch (d.display.Trim())
                                {
                                    case "za0201h":
                                    case "zb0201h":
                                    case "zc0201h":

                                        // The three 0201h ids close once s1101 is logged.
                                        return !checkSceneLog("s1101");

                                    case "za0601h":
                                        // Each route 2 chain needs its previous step seen: za0601h
                                        // needs za0201h, za0701h needs za0601h, and za0801h needs
                                        // za0701h. zb and zc follow the same pattern, and every
                                        // step also requires gameData.route to equal 2.
                                        return checkSceneLog("za0201h") && _userData.gameData.route == 2 && !checkSceneLog("za0601h");
                                    case "za0701h":
                                        return checkSceneLog("za0601h") && _userData.gameData.route == 2 && !checkSceneLog("za0701h");
                                    case "za0801h":
                                        return checkSceneLog("za0701h") && _userData.gameData.route == 2 && !checkSceneLog("za0801h");
                                    case "zb0601h":
                                        return checkSceneLog("zb0201h") && _userData.gameData.route == 2 && !checkSceneLog("zb0601h");
                                    case "zb0701h":
                                        return checkSceneLog("zb0601h") && _userData.gameData.route == 2 && !checkSceneLog("zb0701h");
                                    case "zb0801h":
                                        return checkSceneLog("zb0701h") && _userData.gameData.route == 2 && !checkSceneLog("zb0801h");
                                    case "zc0601h":
                                        return checkSceneLog("zc0201h") && _userData.gameData.route == 2 && !checkSceneLog("zc0601h");
                                    case "zc0701h":
                                        return checkSceneLog("zc0601h") && _userData.gameData.route == 2 && !checkSceneLog("zc0701h");
                                    case "zc0801h":
                                        return checkSceneLog("zc0701h") && _userData.gameData.route == 2 && !checkSceneLog("zc0801h");
                                    case "yu0101":
                                        // yu0101 and yv0101 need their own item open, and units 17
                                        // and 18 respectively not yet released. They appear with
                                        // the same condition in every lm branch and in the
                                        // selectable branch below.
                                        return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7046") && !checkSceneLog("yu0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(17));
                                    case "yv0101":
                                        return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7047") && !checkSceneLog("yv0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(18));
                                }
                            }
                            else if (lm == "s1165")
                            {
                                //誰か１人最終シナリオ前のシーンを分岐元
                                if (0 < d.preScenario.Length && d.preScenario != hr.lastScenario)
                                {
                                    return false;
                                }

                                // This switch is repeated unchanged for lm s1175, s1185 and s1195,
                                // so any edit has to be copied into all four branches to keep them
                                // in step.
                                switch (d.display.Trim())
                                {
                                    case "zh0401h":
                                        // Each of these three ids waits on one branch-end scene
                                        // being logged: zh0401h on s1175, zd0401h on s1185 and
                                        // zw0301h on s1195.
                                        return checkSceneLog("s1175") && !checkSceneLog("zh0401h");
                                    case "zd0401h":
                                        return checkSceneLog("s1185") && !checkSceneLog("zd0401h");
                                    case "zw0301h":
                                        return checkSceneLog("s1195") && !checkSceneLog("zw0301h");
                                    case "yu0101":
                                        return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7046") && !checkSceneLog("yu0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(17));
                                    case "yv0101":
                                        return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7047") && !checkSceneLog("yv0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(18));
                                }
                            }
                            else if (lm == "s1175")
                            {
                                //誰か１人最終シナリオ前のシーンを分岐元
                                if (0 < d.preScenario.Length && d.preScenario != hr.lastScenario)
                                {
                                    return false;
                                }

                                switch (d.display.Trim())
                                {
                                    case "zh0401h":
                                        return checkSceneLog("s1175") && !checkSceneLog("zh0401h");
                                    case "zd0401h":
                                        return checkSceneLog("s1185") && !checkSceneLog("zd0401h");
                                    case "zw0301h":
                                        return checkSceneLog("s1195") && !checkSceneLog("zw0301h");
                                    case "yu0101":
                                        return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7046") && !checkSceneLog("yu0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(17));
                                    case "yv0101":
                                        return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7047") && !checkSceneLog("yv0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(18));
                                }
                            }
                            else if (lm == "s1185")
                            {
                                //誰か１人最終シナリオ前のシーンを分岐元
                                if (0 < d.preScenario.Length && d.preScenario != hr.lastScenario)
                                {
                                    return false;
                                }

                                switch (d.display.Trim())
                                {
                                    case "zh0401h":
                                        return checkSceneLog("s1175") && !checkSceneLog("zh0401h");
                                    case "zd0401h":
                                        return checkSceneLog("s1185") && !checkSceneLog("zd0401h");
                                    case "zw0301h":
                                        return checkSceneLog("s1195") && !checkSceneLog("zw0301h");
                                    case "yu0101":
                                        return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7046") && !checkSceneLog("yu0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(17));
                                    case "yv0101":
                                        return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7047") && !checkSceneLog("yv0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(18));
                                }
                            }
                            else if (lm == "s1195")
                            {
                                //誰か１人最終シナリオ前のシーンを分岐元
                                if (0 < d.preScenario.Length && d.preScenario != hr.lastScenario)
                                {
                                    return false;
                                }

                                switch (d.display.Trim())
                                {
                                    case "zh0401h":
                                        return checkSceneLog("s1175") && !checkSceneLog("zh0401h");
                                    case "zd0401h":
                                        return checkSceneLog("s1185") && !checkSceneLog("zd0401h");
                                    case "zw0301h":
                                        return checkSceneLog("s1195") && !checkSceneLog("zw0301h");
                                    case "yu0101":
                                        return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7046") && !checkSceneLog("yu0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(17));
                                    case "yv0101":
                                        return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7047") && !checkSceneLog("yv0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(18));
                                }
                            }
                        }
                        else
                        {

                            //2周目以上で最終話クリア済みならインデヴェロワストーリークリア済みキャラ
                            if (!hr.scenarioSelectable)
                            {
                                // Once openIndeviScenario is true, the heroine's
                                // scenarioSelectable must also be set, or nothing in the y and z
                                // family is offered.
                                return false;
                            }

                            // A non-empty openScenario names a scene that must already be logged,
                            // while an empty one adds no requirement.
                            var oldHr = d.openScenario;
                            if (0 < d.openScenario.Length && !checkSceneLog(oldHr))
                            {
                                return false;
                            }

                            var refHeroHr = new HeroineData();
                            // player is indexed at 18 before any id is examined, so it must hold
                            // at least 19 entries or every entry reaching this branch throws.
                            var refHeroUd = _userData.unitData.player[18];

                            var refHeroHm = FunctionDataSet.Instance.unitDataF.GetLevelPlayer("c1018");



                            switch (check)
                            {
                                case "y":
                                case "z":
                                    // preScenario is again compared with the heroine's
                                    // lastScenario.
                                    if (0 < d.preScenario.Length && d.preScenario != hr.lastScenario)
                                    {
                                        return false;
                                    }

                                    // This switch compares the untrimmed display, so an id with
                                    // surrounding spaces matches no case and takes the default
                                    // true below.
                                    switch (d.display)
                                    {
                                        case "za0601h":
                                            // The same route 2 chain as in the lm branches, also
                                            // available here after openIndeviScenario is set.
                                            return checkSceneLog("za0201h") && _userData.gameData.route == 2 && !checkSceneLog("za0601h");
                                        case "za0701h":
                                            return checkSceneLog("za0601h") && _userData.gameData.route == 2 && !checkSceneLog("za0701h");
                                        case "za0801h":
                                            return checkSceneLog("za0701h") && _userData.gameData.route == 2 && !checkSceneLog("za0801h");
                                        case "zb0601h":
                                            return checkSceneLog("zb0201h") && _userData.gameData.route == 2 && !checkSceneLog("zb0601h");
                                        case "zb0701h":
                                            return checkSceneLog("zb0601h") && _userData.gameData.route == 2 && !checkSceneLog("zb0701h");
                                        case "zb0801h":
                                            return checkSceneLog("zb0701h") && _userData.gameData.route == 2 && !checkSceneLog("zb0801h");
                                        case "zc0601h":
                                            return checkSceneLog("zc0201h") && _userData.gameData.route == 2 && !checkSceneLog("zc0601h");
                                        case "zc0701h":
                                            return checkSceneLog("zc0601h") && _userData.gameData.route == 2 && !checkSceneLog("zc0701h");
                                        case "zc0801h":
                                            return checkSceneLog("zc0701h") && _userData.gameData.route == 2 && !checkSceneLog("zc0801h");

                                        case "zh0201h":
                                            // zh0201h has no not-yet-seen clause; the shared log
                                            // gate near the top already refuses it once it is
                                            // logged.
                                            return checkSceneLog("ya0304");
                                        case "ya0101":
                                            // ya0101 and ya0102 close once s0211 is logged, and
                                            // ya0102 also needs ya0101. The ya series continues in
                                            // order: ya0201 needs ya0104, ya0301 needs ya0202, and
                                            // ya0302 needs ya0301 plus item p7018.
                                            return !checkSceneLog("s0211");
                                        case "ya0102":
                                            return checkSceneLog("ya0101") && !checkSceneLog("s0211");
                                        case "ya0201":
                                            return checkSceneLog("ya0104") && !checkSceneLog("ya0201") && !checkSceneLog("s0909");
                                        case "ya0301":
                                            return checkSceneLog("ya0202") && !checkSceneLog("ya0301");
                                        case "ya0302":
                                            return checkSceneLog("ya0301") && FunctionDataSet.Instance.itemDataF.CheckOpen("p7018") && !checkSceneLog("ya0302");
                                        case "ya0401":
                                            return checkSceneLog("za0401h") && !checkSceneLog("ya0401");
                                        case "ya0501":
                                            return checkSceneLog("zw0101h") && !checkSceneLog("ya0501");

                                        case "yb0101":
                                            // yb0101 and yb0102 close once s0414 is logged. yb0201
                                            // needs yb0104 and closes when s0504 is logged.
                                            return !checkSceneLog("s0414");
                                        case "yb0101_k":
                                            return checkSceneLog("yb0101") && checkSceneLog("yb0101");
                                        case "yb0102":
                                            return checkSceneLog("yb0101") && FunctionDataSet.Instance.itemDataF.CheckOpen("p7007") && !checkSceneLog("s0414") && !checkSceneLog("yb0102");

                                        case "yb0201":
                                            return checkSceneLog("yb0104") && !checkSceneLog("yb0201") && !checkSceneLog("s0504");
                                        case "yb0301":
                                            return checkSceneLog("yb0202") && !checkSceneLog("yb0301");

                                        case "yb0401":
                                            // These later y entries each wait for a z scene from a
                                            // chain; for example, yb0401 needs zb0401h and yb0501
                                            // needs zd0301h.
                                            return checkSceneLog("zb0401h") && !checkSceneLog("yb0401");
                                        case "yb0501":
                                            return checkSceneLog("zd0301h") && !checkSceneLog("yb0501");

                                        case "yb0601":
                                            return checkSceneLog("zw0201h") && !checkSceneLog("yb0601");

                                        case "yc0101":
                                            // yc0101 stays open until s0504 is logged. yc0201
                                            // needs yc0101 and closes when s0704 is logged.
                                            return !checkSceneLog("s0504");
                                        case "yc0201":
                                            return checkSceneLog("yc0101") && !checkSceneLog("yc0201") && !checkSceneLog("s0704");
                                        case "yc0301":
                                            return checkSceneLog("zc0301h") && !checkSceneLog("uc0301");
                                        case "yc0501":
                                            return checkSceneLog("zc0401h") && !checkSceneLog("yc0501");
                                        case "ye1102":
                                            return checkSceneLog("ye1101") && FunctionDataSet.Instance.itemDataF.CheckOpen("p7020") && !checkSceneLog("ye1102");
                                        case "ye1301":
                                            return checkSceneLog("zf0201h") && !checkSceneLog("ye1301");
                                        case "ze0101":
                                            return checkSceneLog("zw0401h") && !checkSceneLog("ze0101");
                                        case "yf1301":
                                            return checkSceneLog("ze0201h") && !checkSceneLog("yf1301");
                                        case "yh1102":
                                            return checkSceneLog("yh1101") && FunctionDataSet.Instance.itemDataF.CheckOpen("p7014") && !checkSceneLog("yh1102");
                                        case "yh1201":
                                            return checkSceneLog("zh0201h") && !checkSceneLog("yh1201");
                                        case "yh1202":
                                            return checkSceneLog("yh1201") && FunctionDataSet.Instance.itemDataF.CheckOpen("p7022") && !checkSceneLog("yh1202");
                                        case "zw0201h":
                                            // zw0201h needs yb0501 and item p7024, and yb0601
                                            // above in turn waits for zw0201h.
                                            return checkSceneLog("yb0501") && FunctionDataSet.Instance.itemDataF.CheckOpen("p7024") && !checkSceneLog("zw0201h");
                                        case "yg2101":
                                            return !checkSceneLog("s0708");
                                        case "za0201h":
                                        case "zb0201h":
                                        case "zc0201h":
                                            // As in the s1151 branch, the 0201h ids close once
                                            // s1101 is logged.
                                            return !checkSceneLog("s1101");

                                        case "yp0101":
                                            // The five ids yp0101 to yt0101 share item p7041 and
                                            // differ only in the unit number passed to
                                            // CheckRelease, 12 through 16 in order.
                                            return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7041") && !checkSceneLog("yp0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(12));
                                        case "yq0101":
                                            return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7041") && !checkSceneLog("yq0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(13));
                                        case "yr0101":
                                            return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7041") && !checkSceneLog("yr0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(14));
                                        case "ys0101":
                                            return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7041") && !checkSceneLog("ys0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(15));
                                        case "yt0101":
                                            return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7041") && !checkSceneLog("yt0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(16));
                                        case "yu0101":
                                            return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7046") && !checkSceneLog("yu0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(17));
                                        case "yv0101":
                                            return (FunctionDataSet.Instance.itemDataF.CheckOpen("p7047") && !checkSceneLog("yv0101") && !FunctionDataSet.Instance.unitDataF.CheckRelease(18));
                                    }

                                    // Any y or z id not listed passes once the heroine,
                                    // openScenario and preScenario checks have succeeded.
                                    return true;


                            }

                            return true;
                        }

                        // Reached from the branch where openIndeviScenario is false, when lm is
                        // not one of the five listed scenarios or the id has no case there.
                        return false;
                    }
                // o entries ignore scene history and need no flag beyond lastMainScenario; only
                // osystem passes.
                case "o":
                    {
                        switch (d.display)
                        {
                            case "osystem":
                                return true;
                        }
                        return false;
                    }
            }
            // Entries with any other leading character end here refused, and so do v entries.
            return false;
        }

        /// <summary>
        /// Ignores id and returns 0 in every case.
        /// </summary>
        public int GetClear(string id)
        {
            return 0;
        }

        /// <summary>
        /// Scene-seen test behind every history check in GetConditions. It passes t unchanged to
        /// RootManager.DefaultNodeEventClass.checkSceneLog, so its result depends entirely on that
        /// shared handler.
        /// </summary>
        public bool checkSceneLog(string t)
        {

            return RootManager.DefaultNodeEventClass.checkSceneLog(t);
        }
    }
}
