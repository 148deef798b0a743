/*
 * Computes the player force's domestic economy for the domestic screen and for turn end:
 * production in six categories, investment in city ranks, and the checks that gate investment.
 * Each category's production is a city part plus a skill part. The city part comes from GetAddCalc
 * and depends on the city's rank and on materials summed from the player's map tiles. The skill
 * part comes from each division leader's first administration skill, scaled by wisdom and
 * difficulty. GetProduction ties these together and also rewrites the domestic city counts and
 * every led division's work values. All state is read from and written to _user.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DataSet;
using SkillConfig;
using System.Linq;

namespace FunctionSets
{
    /// <summary>
    /// Holds no fields of its own, so every result is recomputed from the inherited _user state on
    /// each call.
    /// </summary>
    public class DomesticFunction : FunctionSetBase
    
    {
        public DomesticFunction()

        {                       
        }
        #region 内政画面用
        /// <summary>
        /// 全拠点の生産量を配列で返す
        /// </summary>
        /// <returns></returns>
        public int[] GetAllPproduction()
        {
            var result = new int[6];
            // GetProduction is not a pure read: it refreshes city counts and reruns every leader's
            // skill calculation before the first six categories are copied out.
            var resultList = GetProduction();
            for (int i = 0; i < 6; i++)
            {
                result[i] = resultList[i];
            }
            return result;

        }        
        /// <summary>
        /// 全拠点のGetBaseCountValueを配列で返す
        /// </summary>
        /// <returns></returns>
        public int[] GetAllBaseCount()
        {
            // Length follows DataSetDef.DOMESTICDATA_CITY, but only the first four slots can be
            // non-zero, since GetBaseCountValue sums only four material fields.
            return GetBaseCountValue().ToArray();
        }
        /// <summary>
        /// 全拠点のnext（コスト）を配列で返す
        /// </summary>
        /// <returns></returns>
        public int[] GetNextCost()
        {
            var result = new int[6];
            for (int i = 0; i < 6; i++)
            {
                result[i] = _user.forceData.domestic.city[i].next;
            }
            return result;

        }
        /// <summary>
        /// 全拠点のランクを配列で返す
        /// </summary>
        /// <returns></returns>
        public int[] GetAllRank()
        {
            var result = new int[6];
            for (int i = 0; i < 6; i++)
            {
                result[i] = _user.forceData.domestic.city[i].rank;
            }
            return result;
        }
        /// <summary>
        /// 指定の師団の生産量を算出する
        /// </summary>
        /// <param name="dd"></param>
        /// <returns></returns>
        public int GetDivisionPproduction(DivisionData dd)
        {
            // A leader index of -1 means no leader, so the division produces nothing and its work
            // values are left untouched.
            if (dd.leader != -1)
            {
                // Recomputes this division's work values in place before summing them; the plain
                // sum is unaffected by how slots 4 and 5 are crossed elsewhere, e.g. values
                // (10,0,0,0,0,5) return 15.
                InternalSkillExecCalc(dd);
                return dd.work.CalcX001[0] + dd.work.CalcX002[0] +dd.work.CalcX003[0] + dd.work.CalcX004[0] + dd.work.CalcX005[0] + dd.work.CalcX006[0];
            }            
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 投資ボタンを押した際の処理
        /// </summary>
        /// <param name="ix"></param>
        public void Investment(int ix)
        {
            // Categories 0-3 are paid from resource 0 and categories 4-5 from resource 1, and any
            // other index changes nothing. No affordability or rank-limit test is made here, so
            // the precondition is that ErrorCheck returned an empty string.
            switch (ix)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    _user.forceData.resource[0].now -= _user.forceData.domestic.city[ix].next;
                    _user.forceData.domestic.city[ix].rank++;
                    break;
                case 4:
                case 5:
                    _user.forceData.resource[1].now -= _user.forceData.domestic.city[ix].next;
                    _user.forceData.domestic.city[ix].rank++;
                    break;
            }
        }
        /// <summary>
        /// 投資ボタンを押せるかのチェック
        /// </summary>
        /// <param name="ix"></param>
        /// <returns></returns>
        public bool RankCheck(int ix)
        {
            var ii = _user.forceData.domestic.city[ix];
            // True means investment is blocked because the city is at or above its limit, e.g.
            // rank 5 with rankLimit 5 returns true.
            return ii.rank >= ii.rankLimit;
        }
        /// <summary>
        /// 投資ボタンを押せるかのチェック
        /// </summary>
        /// <param name="ix"></param>
        /// <returns></returns>
        public bool CostCheck(int ix)
        {
            var ii = _user.forceData.domestic.city[ix];            
            int hasResource = 0;
            // Uses the same resource split as Investment: categories 0-3 are checked against
            // resource 0 and categories 4-5 against resource 1.
            switch (ix)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    hasResource = _user.forceData.resource[0].now;                    
                    break;
                case 4:
                case 5:                    
                    hasResource = _user.forceData.resource[1].now;
                    break;
            }
             // True means the cost cannot be paid; equal cost and stock counts as affordable, e.g.
             // next 100 with 100 held returns false.
             return ii.next > hasResource;
        }
        /// <summary>
        /// 投資ボタンを押すための確認とエラーメッセージを格納
        /// </summary>
        /// <param name="ix"></param>
        /// <returns></returns>
        public string ErrorCheck(int ix)
        {
            var ii = _user.forceData.domestic.city[ix];            
            // The rank limit is tested before cost, so a city that is both capped and unaffordable
            // reports only the rank message. An empty string means investment is allowed.
            if (RankCheck(ix))
            {
                return "この難易度でのランクが上限です。";
            }
            if (CostCheck(ix))
            {
                return "コストが足りません。";
            }
            return string.Empty;
        }

        #endregion
        #region 計算
        /// <summary>
        /// 生産量を算出する
        /// </summary>
        /// <param name="cat"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public int GetBaseValue(int cat, int val)
        {            
            // The coefficient is looked up by difficulty, then by category, in the same table that
            // GetAddCalc uses for its city term.
            DOUBLE COEFF = ExtraConstants.COEFF_CITY[_user.gameData.difficulty][cat];
            // The int cast truncates toward zero, e.g. val 7 with coefficient 1.5 gives 10.
            return (int)((float)val * COEFF);
        }
        /// <summary>
        /// 生産量関連のみの値を計算して更新する
        /// </summary>
        /// <param name="dom"></param>
        public void DomesticDataUpdateDatas(DomesticData dom)
        {
            // mapCount counts every tile, while mapOverrideCount counts only enabled tiles.
            dom.mapCount = GetMapCount(true);
            dom.mapOverrideCount = GetMapCount(false);            
            var cntList = GetBaseCountValue();
            // For each city i, baseCount becomes the number of player tiles whose admin equals i,
            // and baseCountValue becomes material-sum slot i. GetResourceAddCalc reads these, so
            // they must be refreshed first.
            for (int i = 0; i < dom.city.Count; i++)
            {
                BaseInfo ii = dom.city[i];
                ii.baseCount = GetBaseCount(i);
                ii.baseCountValue = cntList[i];
            }            
        }                
        /// <summary>
        /// マップデータから拠点数を算出して返す
        /// DOMESTICFUNCTION_DOMINION_COUNT
        /// </summary>
        /// <returns></returns>
        public List<int> GetMapCount(bool allFlg)
        {
            //0:自国 1:他国 2:なし 3:全体
            List<int> result = DataSetDef.SetInitialize(DataSetDef.DOMESTICFUNCTION_DOMINION_COUNT, 0);
            for (int i = 0; i < _user.mapData.Count; i++)
            {
                // With allFlg true every tile is counted; with allFlg false only enabled tiles are
                // counted.
                if (allFlg || (!allFlg && _user.mapData[i].enabled))
                {
                    // Dominion -1 goes to slot 2, dominion 0 (the player) to slot 0 and any other
                    // owner to slot 1. Slot 3 counts every tile that passed the filter, so it
                    // equals the sum of the other three slots.
                    if (_user.mapData[i].dominion == -1) { result[2]++; }
                    else if (_user.mapData[i].dominion == 0) { result[0]++; }
                    else { result[1]++; }
                    result[3]++;
                }
            }
            return result;
        }
        /// <summary>
        /// 自軍の指定した種別の拠点数を返す
        /// </summary>
        /// <param name="admin"></param>
        /// <returns></returns>
        public int GetBaseCount(int admin)
        {
            int result = 0;
            for (int i = 0; i < _user.mapData.Count; i++)
            {
                // Unlike GetBaseCountValue, this does not test the enabled flag, so disabled
                // player tiles are still counted.
                if (_user.mapData[i].dominion == 0 && _user.mapData[i].admin == admin)
                {
                    result++;
                }
            }
            return result;
        }
        /// <summary>
        /// 自軍の種別ごとの資源合計値を計算し、配列で返す
        /// DOMESTICDATA_CITY
        /// </summary>
        public List<int> GetBaseCountValue()
        {
            Debug.Log("GetBaseCountValue()  自軍の種別ごとの資源合計値");
            List<int> result = DataSetDef.SetInitialize(DataSetDef.DOMESTICDATA_CITY, 0);
            for (int i = 0; i < _user.mapData.Count; i++)
            {
                // Only enabled tiles owned by the player (dominion 0) contribute.
                if (!_user.mapData[i].enabled || _user.mapData[i].dominion != 0) { continue; }
                Debug.Log(_user.mapData[i].name + "    " + _user.mapData[i].id + "    食料 = " + _user.mapData[i].material[0] + "    魔力 = " + _user.mapData[i].material[1] + "    資材 = " + _user.mapData[i].material[2] + "    資金 = " + _user.mapData[i].material[3]);
                // A negative material value is skipped rather than added, e.g. a tile with
                // materials (5,-1,3,0) adds 5, 0, 3 and 0 to the four slots. Any slots past index
                // 3 stay zero.
                if (_user.mapData[i].material[0] > -1)
                { result[0] += _user.mapData[i].material[0]; }
                if (_user.mapData[i].material[1] > -1)
                { result[1] += _user.mapData[i].material[1]; }
                if (_user.mapData[i].material[2] > -1)
                { result[2] += _user.mapData[i].material[2]; }
                if (_user.mapData[i].material[3] > -1)
                { result[3] += _user.mapData[i].material[3]; }
            }
            Debug.Log("自軍の種別ごとの資源合計値 = (" + result[0] + ", " + result[1] + ", " + result[2] + ", " + result[3] + ")");
            return result;
        }
        /// <summary>
        /// 全師団のリーダー内政スキル実行し、内政スキル合計値を返す
        /// </summary>
        /// <returns></returns>
        public List<int> InternalSkillExecCalc()
        {
            Debug.Log("InternalSkillExecCalc()  全師団のリーダー内政スキル実行し、内政スキル合計値を返す");
            // Divisions whose leader is not above NONINDEX are neither recomputed nor summed.
            for (int i = 0; i < _user.divisions.player.Count; i++)
            {
                if (_user.divisions.player[i].leader > DataSetDef.NONINDEX)
                {
                    InternalSkillExecCalc(_user.divisions.player[i]);
                }
            }
            // The totals are summed only after every led division has been recomputed, so they
            // reflect the current leaders and difficulty.
            List<int> result = GetInternalSkillValue();
            Debug.Log("リーダー内政スキル合計値 = (" + result[0] + ", " + result[1] + ", " + result[2] + ", " + result[3] + ", " + result[4] + ", " + result[5] + ")");
            return result;
        }
        /// <summary>
        /// 指定師団の内政スキル
        /// なにもない場合は改善されず帰ってくる
        /// </summary>
        /// <param name="dd"></param>
        public void InternalSkillExecCalc(DivisionData dd)
        {
            // Work values are reset first, so a leader with no administration skill ends with the
            // cleared values rather than results left from an earlier call.
            dd.work.ClearX();
            // Only the first administration entry is used; any later entries are ignored.
            if (dd.LEADER.unitDatas.administration != null && dd.LEADER.unitDatas.administration.Count > 0)
            {
                var sdc = new SkillDataControl();
                // A fresh SkillDataControl holds just this one skill, so the skill executor below
                // sees only it.
                var _dat = sdc.AddSkillsId(dd.LEADER.unitDatas.administration[0].id, new int[0]);
                if (_dat != null)
                {
                    // The leader's own power and value are copied onto the loaded skill before it
                    // runs.
                    _dat.power = dd.LEADER.unitDatas.administration[0].power;
                    _dat.value = dd.LEADER.unitDatas.administration[0].value;
                    FunctionDataSet.Instance.skillsControlF.InternalSkillExecCalc(sdc.skills, dd, dd.LEADER);
                }                                
                // Scaling still runs when the skill id did not resolve, and then it applies to the
                // cleared values.
                int WIS = dd.WIS;
                int diff = _user.gameData.difficulty;
                // Each positive value is multiplied by the division's WIS and a difficulty
                // coefficient, then truncated; zero or negative values pass through unscaled. For
                // example, WIS 40, value 3 and coefficient 0.25 give (int)(120*0.25) = 30.
                dd.work.CalcX001[0] = dd.work.CalcX001[0] <= 0 ? dd.work.CalcX001[0] : (int)((float)(WIS * dd.work.CalcX001[0]) * ExtraConstants.COEFF_SKILL[diff][0]);
                dd.work.CalcX002[0] = dd.work.CalcX002[0] <= 0 ? dd.work.CalcX002[0] : (int)((float)(WIS * dd.work.CalcX002[0]) * ExtraConstants.COEFF_SKILL[diff][1]);
                dd.work.CalcX003[0] = dd.work.CalcX003[0] <= 0 ? dd.work.CalcX003[0] : (int)((float)(WIS * dd.work.CalcX003[0]) * ExtraConstants.COEFF_SKILL[diff][2]);
                dd.work.CalcX004[0] = dd.work.CalcX004[0] <= 0 ? dd.work.CalcX004[0] : (int)((float)(WIS * dd.work.CalcX004[0]) * ExtraConstants.COEFF_SKILL[diff][3]);
                // CalcX005 uses coefficient column 5 and CalcX006 uses column 4, matching the
                // crossed slots in GetInternalSkillValue and GetInternalDivisionCount.
                dd.work.CalcX005[0] = dd.work.CalcX005[0] <= 0 ? dd.work.CalcX005[0] : (int)((float)(WIS * dd.work.CalcX005[0]) * ExtraConstants.COEFF_SKILL[diff][5]);
                dd.work.CalcX006[0] = dd.work.CalcX006[0] <= 0 ? dd.work.CalcX006[0] : (int)((float)(WIS * dd.work.CalcX006[0]) * ExtraConstants.COEFF_SKILL[diff][4]);
            }
        }
        /// <summary>
        /// 各師団の実行結果を合算し返す
        /// </summary>
        /// <returns></returns>
        public List<int> GetInternalSkillValue()
        {
            Debug.Log("GetInternalSkillValue()  各師団の内政スキル生産量を合算");
            // Reads the work values as they stand without recomputing them, so the result matches
            // the current leaders only when InternalSkillExecCalc has run first. The result must
            // have at least six slots.
            List<int> result = DataSetDef.SetInitialize(DataSetDef.STR_BASEINFO_CATEGORY.Count, 0);
            for (int i = 0; i < _user.divisions.player.Count; i++)
            {
                if (_user.divisions.player[i].leader > DataSetDef.NONINDEX)
                {
                    Debug.Log(_user.divisions.player[i].unique + "    リーダー：" + _user.divisions.player[i].LEADER.unique);
                    Debug.Log("内政スキル値 = (" + _user.divisions.player[i].work.CalcX001[0] + ", " + _user.divisions.player[i].work.CalcX002[0] + ", " + _user.divisions.player[i].work.CalcX003[0] + ", " + _user.divisions.player[i].work.CalcX004[0] + ", " + _user.divisions.player[i].work.CalcX005[0] + ", " + _user.divisions.player[i].work.CalcX006[0] + ")");
                    result[0] += _user.divisions.player[i].work.CalcX001[0];
                    result[1] += _user.divisions.player[i].work.CalcX002[0];
                    result[2] += _user.divisions.player[i].work.CalcX003[0];
                    result[3] += _user.divisions.player[i].work.CalcX004[0];
                    // CalcX005 lands in slot 5 and CalcX006 in slot 4, the same crossing used for
                    // the coefficient columns.
                    result[5] += _user.divisions.player[i].work.CalcX005[0];
                    result[4] += _user.divisions.player[i].work.CalcX006[0];
                }
            }
            Debug.Log("全師団内政スキル生産量の合計 = (" + result[0] + ", " + result[1] + ", " + result[2] + ", " + result[3] + ", " + result[4] + ", " + result[5] + ")");
            return result;
        }
        /// <summary>
        /// 内政圧制が行われた部隊数を返す
        /// </summary>
        /// <returns></returns>
        public List<int> GetInternalDivisionCount()
        {
            List<int> result = DataSetDef.SetInitialize(DataSetDef.STR_BASEINFO_CATEGORY.Count, 0);
            for (int i = 0; i < _user.divisions.player.Count; i++)
            {
                // Each led division is counted at most once, in the first category whose value is
                // positive, checked in order from CalcX001 to CalcX006. A division with no
                // positive value is not counted, and the work values are not recomputed here.
                if (_user.divisions.player[i].leader > DataSetDef.NONINDEX)
                {
                    if (_user.divisions.player[i].work.CalcX001[0] > 0)
                    {
                        result[0]++;
                        Debug.Log(_user.divisions.player[i].unique + "    リーダー：" + _user.divisions.player[i].LEADER.unique + "    農業従事(" + _user.divisions.player[i].work.CalcX001[0] + ")");
                    }
                    else if (_user.divisions.player[i].work.CalcX002[0] > 0)
                    {
                        result[1]++;
                        Debug.Log(_user.divisions.player[i].unique + "    リーダー：" + _user.divisions.player[i].LEADER.unique + "    魔術従事(" + _user.divisions.player[i].work.CalcX002[0] + ")");
                    }
                    else if (_user.divisions.player[i].work.CalcX003[0] > 0)
                    {
                        result[2]++;
                        Debug.Log(_user.divisions.player[i].unique + "    リーダー：" + _user.divisions.player[i].LEADER.unique + "    工業従事(" + _user.divisions.player[i].work.CalcX003[0] + ")");
                    }
                    else if (_user.divisions.player[i].work.CalcX004[0] > 0)
                    {
                        result[3]++;
                        Debug.Log(_user.divisions.player[i].unique + "    リーダー：" + _user.divisions.player[i].LEADER.unique + "    商業従事(" + _user.divisions.player[i].work.CalcX004[0] + ")");
                    }
                    else if (_user.divisions.player[i].work.CalcX005[0] > 0)
                    {
                        // Crossed as elsewhere: CalcX005 counts in slot 5 and CalcX006 in slot 4.
                        result[5]++;
                        Debug.Log(_user.divisions.player[i].unique + "    リーダー：" + _user.divisions.player[i].LEADER.unique + "    軍事従事(" + _user.divisions.player[i].work.CalcX005[0] + ")");
                    }
                    else if (_user.divisions.player[i].work.CalcX006[0] > 0)
                    {
                        result[4]++;
                        Debug.Log(_user.divisions.player[i].unique + "    リーダー：" + _user.divisions.player[i].LEADER.unique + "    医療従事(" + _user.divisions.player[i].work.CalcX006[0] + ")");
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// ターン終了毎の拠点生産増加量計算「GetAddCalc」の実行結果を6資源分実行し、配列で返す
        /// </summary>
        /// <returns></returns>
        public List<int> GetResourceAddCalc()
        {
            List<int> result = DataSetDef.SetInitialize(DataSetDef.STR_BASEINFO_CATEGORY.Count, 0);
            // Uses rank and baseCountValue as stored on each city, so baseCountValue matches the
            // map only after DomesticDataUpdateDatas has run. The city list needs at least as many
            // entries as there are categories.
            for (int i = 0; i < DataSetDef.STR_BASEINFO_CATEGORY.Count; i++) { result[i] = GetAddCalc(_user.forceData.domestic.city[i].rank, _user.forceData.domestic.city[i].baseCountValue, i); }
            return result;
        }
        /// <summary>
        /// ターン終了毎の拠点生産増加量計算
        /// </summary>
        /// <param name="rank"></param>
        /// <param name="baseCountValue"></param>
        /// <param name="idx"></param>
        /// <returns></returns>
        public int GetAddCalc(int rank, int baseCountValue, int idx)
        {
            Debug.Log("GetAddCalc()  １ターンの拠点生産増加量  " + (idx == 0 ? "農業" : idx == 1 ? "魔術" : idx == 2 ? "工業" : idx == 3 ? "商業" : idx == 4 ? "軍事" : "医療"));
            int BASE = ExtraConstants.ADD_BASE[_user.gameData.difficulty][idx];
            int RANK = ExtraConstants.RANKBOUNUS_DOMESTIC[_user.gameData.difficulty][idx];
            // The result is BASE + RANK * rank plus baseCountValue times the city coefficient,
            // truncated. For example, BASE 10, RANK 2, rank 3, baseCountValue 40 and coefficient
            // 0.5 give 10 + 6 + 20 = 36.
            int cal = (int)((float)(BASE + RANK * rank) + (float)baseCountValue * ExtraConstants.COEFF_CITY[_user.gameData.difficulty][idx]);            
            Debug.Log("拠点生産増加量(" + (idx == 0 ? "農業" : idx == 1 ? "魔術" : idx == 2 ? "工業" : idx == 3 ? "商業" : idx == 4 ? "軍事" : "医療") + ") = 難度別基本増加量(" + BASE + ") + 内政ボーナス(" + RANK + ") * 内政ランク(" + rank + ") + 累計都市増加量(" + baseCountValue + ") * 都市生産係数(" + ExtraConstants.COEFF_CITY[_user.gameData.difficulty][idx] + ")    = " + cal);
            return cal;
        }
        /// <summary>
        /// 総生産を計算して配列で返す（総収益ベース　時間帯による倍率はかかっていない
        /// </summary>
        /// <returns></returns>
        public List<int> GetProduction()
        {
            Debug.Log("GetProduction()  １ターンでの総生産ベース（曜日昼夜による倍率は入っていない）");
            List<int> result = DataSetDef.SetInitialize(DataSetDef.STR_BASEINFO_CATEGORY.Count, 0);
            // Order matters: city data is refreshed before GetResourceAddCalc reads
            // baseCountValue, and InternalSkillExecCalc recomputes the work values before they are
            // summed.
            DomesticDataUpdateDatas(_user.forceData.domestic);
            List<int> calcA = GetResourceAddCalc();
            List<int> calcB = InternalSkillExecCalc();
            // The loop runs over resource.Count, so both calc lists need at least that many
            // entries; any category past that count stays zero.
            for (int i = 0; i < _user.forceData.resource.Count; i++)
            {
                result[i] = calcA[i] + calcB[i];
                // Only categories 4 and upward are clamped between MIN_BATTLESKILLWORK_X and
                // MAX_RESOURCEDATA_NOW999. Categories 0-3 are unbounded, so a negative skill sum
                // can lower them.
                if (i >= 4) { result[i] = System.Math.Min(DataSetDef.MAX_RESOURCEDATA_NOW999, System.Math.Max(DataSetDef.MIN_BATTLESKILLWORK_X, result[i])); }
                Debug.Log((i == 0 ? "農業" : i == 1 ? "魔術" : i == 2 ? "工業" : i == 3 ? "商業" : i == 4 ? "軍事" : "医療") + " = 拠点生産増加量(" + calcA[i] + ") + 内政スキル生産量(" + calcB[i] + ")  = " + result[i]);

            }
            return result;
        }
        /// <summary>
        /// ターン終了時の処理
        /// </summary>
        public void TurnEndProc()
        {
            // Production is recomputed here, so it reflects the map, ranks and leaders as they
            // stand when the turn ends.
            var now = GetProduction();
            _user.forceData.resource[0].add = now[0];
            _user.forceData.resource[1].add = now[1];
            _user.forceData.resource[2].add = now[2];
            _user.forceData.resource[3].add = now[3];
            _user.forceData.resource[5].add = now[5];// 軍事
            _user.forceData.resource[4].add = now[4];// 医療
            var times = _user.gameData.GetTime;// 0:曜日 1:時間
            // The rate is looked up by weekday, then by time slot, with both GetTime values cast
            // to int for indexing.
            var WEEK_RATE = ExtraConstants.WEEK_RATE[(int)times[0]][(int)times[1]] ;
            // Only resources 0-3 are multiplied by the rate and added to now. Resources 4 and 5
            // keep their unscaled add, and their now is not changed by this method.
            _user.forceData.resource[0].add *= WEEK_RATE;
            _user.forceData.resource[1].add *= WEEK_RATE;
            _user.forceData.resource[2].add *= WEEK_RATE;
            _user.forceData.resource[3].add *= WEEK_RATE;
            _user.forceData.resource[0].now += _user.forceData.resource[0].add;
            _user.forceData.resource[1].now += _user.forceData.resource[1].add;
            _user.forceData.resource[2].now += _user.forceData.resource[2].add;
            _user.forceData.resource[3].now += _user.forceData.resource[3].add;
            TurnEndProcHpExp();
        }
        public void TurnEndProcHpExp()
        {            
        }
        #endregion
    }
}
