/*
 * Changes which units occupy the positions of a division (DivisionData) and answers queries about
 * its skills, equipment and crest units. Placement and removal end in the four-int SetUnit and the
 * three-argument RemoveUnit; the other overloads only choose a page or a position and forward to
 * them. A successful change writes the divisions save data through SetDivs and adjusts item counts
 * through itemDataF. It then clears or keeps the HP/MP backups depending on map state and
 * recalculates status with CalcStatusBase. The active-skill queries read the equip-position unit
 * for player divisions with that slot filled, and the division-position unit otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataSet;

namespace FunctionDataSets
{
    public class DivisionDataFunction : FunctionDataSetBase
    {
        public DivisionDataFunction()
        {

        }

        /// <summary>
        /// DivisionDataのステータスをリストで取得
        /// </summary>
        /// <param name="dd">DivisionData</param>
        /// <returns>pow, def, tec, mnd, hp.now, hp.max, mp.now, mp.max</returns>
        public List<int> GetStatus(DivisionData dd)
        {
            // The ints are copied into a new list on each call, so editing the result does not
            // change dd; callers read values by position, e.g. index 4 is current HP.
            List<int> dataLst = new List<int>();

            dataLst.Add(dd.status.pow);
            dataLst.Add(dd.status.def);
            dataLst.Add(dd.status.tec);
            dataLst.Add(dd.status.mnd);
            dataLst.Add(dd.hp.now);
            dataLst.Add(dd.hp.max);
            dataLst.Add(dd.mp.now);
            dataLst.Add(dd.mp.max);

            return dataLst;
        }

        /// <summary>
        /// ユニットセット
        /// </summary>
        /// <param name="dd">セットする構成情報</param>
        /// <param name="pos">構成キャラの位置</param>
        /// <param name="ud">ユニットに与える UnitData</param>
        public void SetUnit(DivisionData dd, int pos, UnitData ud)
        {
            // The page is the dominion's current page from save data. With dd plus three ints,
            // overload resolution picks the four-parameter SetUnit rather than the one with the
            // optional bool.
            SetUnit(dd, _user.divisions.currentDivsSet[dd.dominion], pos, ud.index);
        }

        /// <summary>
        /// ユニットセット
        /// </summary>
        /// <param name="dd">セットする構成情報</param>
        /// <param name="page">ページ番号</param>
        /// <param name="udLst">ユニットに与える UnitData のリスト</param>
        public void SetUnit(DivisionData dd, int page, List<UnitData> udLst)
        {
            // Entry i goes to position i, so entry 0 is refused by the position check (pos > 0)
            // and only entries 1 onward are placed; each accepted entry causes its own save update
            // and status recalculation.
            for (int i = 0; i < udLst.Count; i++)
            {
                SetUnit(dd, page, i, udLst[i].index);
            }
        }

        /// <summary>
        /// ユニットセット
        /// </summary>
        /// <param name="dd">セットする構成情報</param>
        /// <param name="page">ページ番号</param>
        /// <param name="pos">構成キャラの位置</param>
        /// <param name="ud">ユニットに与える UnitData</param>
        public void SetUnit(DivisionData dd, int page, int pos, UnitData ud)
        {
            SetUnit(dd, page, pos, ud.index);
        }

        /// <summary>
        /// ユニットセット
        /// </summary>
        /// <param name="dd">セットする構成情報</param>
        /// <param name="page">ページ番号</param>
        /// <param name="pos">構成キャラの位置</param>
        /// <param name="udIndex">ユニットに与える UnitData の index</param>
        /// <param name="flgEquip">装備として扱うか</param>
        public void SetUnit(DivisionData dd, int page, int pos, int udIndex, bool flgEquip = false)
        {
            // flgEquip sends the unit to position 5 whatever pos is.
            if (flgEquip)
            {
                // Four int arguments bind to the overload without the optional bool, so this does
                // not call back into this method.
                SetUnit(dd, page, 5, udIndex);
            }
            else
            {
                // Positions 1 to 4 are used as given, and the target overload empties an occupied
                // slot first; any other pos, including 0 and 5, is replaced by the first empty
                // slot.
                if (pos > 0 && pos < 5)
                {
                    if (dd.CheckUnits(pos))
                    {
                        SetUnit(dd, page, pos, udIndex);
                    }
                    else
                    {
                        SetUnit(dd, page, pos, udIndex);
                    }
                }
                else
                {
                    // SetUnitPos gives -1 when no slot is null, or 0 when slot 0 is null; both are
                    // refused by the position check with a log.
                    SetUnit(dd, page, SetUnitPos(dd), udIndex);
                }
            }
        }

        /// <summary>
        /// ユニットセット
        /// </summary>
        /// <param name="dd">セットする構成情報</param>
        /// <param name="page">ページ番号</param>
        /// <param name="pos">構成キャラの位置</param>
        /// <param name="udIndex">ユニットに与える UnitData の index</param>
        public void SetUnit(DivisionData dd, int page, int pos, int udIndex)
        {
            UnityEngine.Debug.Log("SetUnit()");
            // Valid pages lie strictly between NONINDEX and DIVISIONDATA_DIVSSET; a bad page, a
            // bad position or a locked unit only logs, leaving the division as it was.
            if (page > (int)DataSetDef.NONINDEX && page < (int)DataSetDef.DIVISIONDATA_DIVSSET)
            {
                if (pos > 0 && pos < (int)DataSetDef.DIVISIONDATASET_UNITS)
                {
                    // The upper bound is the size of the candidate list for this position,
                    // udcList[pos]; an udIndex outside it (or a null dd) is treated as a request
                    // to empty the slot.
                    if (dd != null && udIndex > (int)DataSetDef.NONINDEX && udIndex < _user.unitData.udcList[pos].Count)
                    {
                        // A release value of -1 marks a unit that is not yet unlocked, and such a
                        // unit is not placed.
                        if (_user.unitData.udcList[pos][udIndex].release != -1)
                        {
                            // An occupied slot first goes through the full removal path (item
                            // count, standby flag, save entry, status) before the new index is
                            // written.
                            if (dd.CheckUnits(pos))
                            {
                                UnityEngine.Debug.Log("pos " + pos + " にはユニット " + dd.units[pos].unique + " がセットされている");
                                RemoveUnit(dd, page, pos);
                            }

                            //------------------------------------
                            // DivsSetのsaveDataを更新
                            //------------------------------------
                            _user.divisions.SetDivs(dd.dominion, page, dd.index, pos, udIndex);

                            bool isComp;
                            // The slot is checked after the save update; when it holds a unit, one
                            // item of that unit's id is consumed and the unit is put on the
                            // standby list with 1, where RemoveUnit uses 0.
                            if (dd.units[pos] != null)
                            {
                                //------------------------------------
                                // アイテムを１消費
                                //------------------------------------
                                _funcDS.itemDataF.UseNumber(dd.units[pos].id, 1);
                                


                                UnityEngine.Debug.Log("pos " + pos + " にユニット " + dd.units[pos].id + " をセット");

                                dd.units[pos].release = 1;
                                dd.units[pos].SetStandbyList(1);

                                // Map state below 2 clears the HP/MP backups, while 2 or more
                                // keeps them through CompBack.
                                if ((int)_user.mapData.mapstate < 2)
                                {
                                    isComp = true;
                                    dd.hp.ClearBack();
                                    dd.mp.ClearBack();
                                }
                                else
                                {
                                    isComp = false;
                                    dd.hp.CompBack();
                                    dd.mp.CompBack();
                                }
                                // The second argument equals mapstate < 2: mapstate 1 gives true,
                                // mapstate 3 gives false.
                                FunctionDataSet.Instance.calcStatusF.CalcStatusBase(dd, ((int)_user.mapData.mapstate >= 2 ? 0 : 1) != 0, true, false);
                            }
                            else
                            {
                                UnityEngine.Debug.Log("引数のudIndexが不正もしくはUnitDataがありません");
                                //------------------------------------
                                // DivsSetのsaveDataを更新
                                //------------------------------------
                                _user.divisions.SetDivs(dd.dominion, dd.index, pos, (int)DataSetDef.NONINDEX);
                            }

                            // Runs after either branch. Below map state 2 the backups are cleared
                            // again; otherwise RestoreBack is used, and status is recalculated
                            // once more.
                            if ((int)_user.mapData.mapstate < 2)
                            {
                                isComp = true;
                                dd.hp.ClearBack();
                                dd.mp.ClearBack();
                            }
                            else
                            {
                                isComp = false;
                                dd.hp.RestoreBack();
                                dd.mp.RestoreBack();
                            }
                            _funcDS.calcStatusF.CalcStatusBase(dd, ((int)_user.mapData.mapstate >= 2 ? 0 : 1) != 0, true, false);
                        }
                        else
                        {
                            UnityEngine.Debug.Log("ユニットが未開放です");
                        }
                    }
                    else
                    {
                        // An udIndex outside udcList[pos] acts as a clear. If the slot is already
                        // empty, RemoveUnit changes nothing.
                        RemoveUnit(dd, page, pos);
                    }
                }
                else
                {
                    UnityEngine.Debug.Log("セット位置がキャラ位置か不正です");
                }
            }
            else
            {
                UnityEngine.Debug.Log("ページ番号が不正です");
            }
            UnityEngine.Debug.Log("【" + dd.unique + "】");
            // Dumps slots 0 to 5 after every call, including refused ones.
            for (int i = 0; i < 6; i++)
            {
                if (dd.units[i] != null)
                {
                    UnityEngine.Debug.Log("[" + i + "]" + dd.units[i].id + "(" + dd.units[i].unique + ")");
                }
                else
                {
                    UnityEngine.Debug.Log("[" + i + "]" + "null");
                }
            }
        }

        /// <summary>
        /// ユニットセット場所探し
        /// </summary>
        /// <param name="dd">セットする構成情報</param>
        int SetUnitPos(DivisionData dd)
        {
            // Returns the first index whose entry is null, or -1 when every slot is filled.
            return dd.units.FindIndex(_ => _ == null);
        }

        /// <summary>
        /// ユニットリムーブ
        /// </summary>
        public void RemoveUnit(DivisionData dd, int page, int pos, int udIndex, bool flgEquip = false)
        {
            // Mirrors the five-argument SetUnit. flgEquip targets position 5, positions 1 to 4 are
            // used directly, and any other pos is located in save data by udIndex.
            if (flgEquip)
            {
                RemoveUnit(dd, page, 5);
            }
            else
            {
                if (pos > 0 && pos < 5)
                {
                    RemoveUnit(dd, page, pos);
                }
                else
                {
                    // If RemoveUnitPos finds no match, it returns -1, which RemoveUnit's position
                    // check refuses with a log.
                    RemoveUnit(dd, page, RemoveUnitPos(dd, udIndex));
                }
            }
        }

        /// <summary>
        /// ユニットリムーブ場所探し
        /// </summary>
        /// <param name="dd">セットする構成情報</param>
        /// <param name="udIndex">ユニットに与える UnitData の index</param>
        int RemoveUnitPos(DivisionData dd, int udIndex)
        {
            int ret = -1;

            // Positions come from the save-data list for dd.index rather than from dd.units.
            List<int> divsList = _user.divisions.GetDivs(0, dd.index);

            if (udIndex > (int)DataSetDef.NONINDEX)
            {
                // A valid udIndex finds the first position storing that index; otherwise the first
                // position storing any unit is found. Position 0 is searched too, and a result of
                // 0 is later refused by RemoveUnit.
                ret = divsList.FindIndex(_ => _ == udIndex);
            }
            else
            {
                ret = divsList.FindIndex(_ => _ > (int)DataSetDef.NONINDEX);
            }

            return ret;
        }

        /// <summary>
        /// ユニットリムーブ(アイテムID検索)
        /// </summary>
        public void RemoveUnit(DivisionData dd, int page, string itemUnitId)
        {
            //------------------------------------
            // 同じアイテムを持ってるユニットを探し外す
            //------------------------------------
            for (int i = 1; i < (int)DataSetDef.DIVISIONDATASET_UNITS; i++)
            {
                // Empty slots and NONINDEX units are skipped. Every slot whose id matches is
                // emptied, so several units sharing the id are all removed.
                if (dd.units[i] == null || dd.units[i].index == (int)DataSetDef.NONINDEX) continue;
                if (dd.units[i].id == itemUnitId) RemoveUnit(dd, page, i);
            }
        }

        /// <summary>
        /// ユニットリムーブ
        /// </summary>
        /// <param name="dd">構成情報</param>
        /// <param name="pos">構成キャラの位置</param>
        public int RemoveUnit(DivisionData dd, int page, int pos)
        {
            // Returns the removed unit's index, or NONINDEX when pos is out of range or the slot
            // is empty.
            int ret = (int)DataSetDef.NONINDEX;
            if (pos > 0 && pos < (int)DataSetDef.DIVISIONDATASET_UNITS)
            {
                if (dd.CheckUnits(pos))
                {
                    UnityEngine.Debug.Log("pos " + pos + " のユニット " + dd.units[pos].unique + " を外す");
                    // Where SetUnit calls UseNumber for one item, removal calls RemoveNumber with
                    // the same id and count.
                    _funcDS.itemDataF.RemoveNumber(dd.units[pos].id, 1);
                    ret = dd.units[pos].index;

                    //------------------------------------
                    // DivisionDataからユニットを外す
                    //------------------------------------
                    dd.units[pos].release = 1;
                    // The standby flag is set to 0 here, against 1 in SetUnit; release is set to 1
                    // in both.
                    dd.units[pos].SetStandbyList(0);

                    //------------------------------------
                    // DivsSetのsaveDataを更新
                    //------------------------------------
                    _user.divisions.SetDivs(dd.dominion, dd.index, pos, DataSetDef.NONINDEX);

                    bool isComp;
                    // Same map-state split as SetUnit, but the computed isComp is passed straight
                    // to CalcStatusBase.
                    if ((int)_user.mapData.mapstate < 2)
                    {
                        isComp = true;
                        dd.hp.ClearBack();
                        dd.mp.ClearBack();
                    }
                    else
                    {
                        isComp = false;
                        dd.hp.CompBack();
                        dd.mp.CompBack();
                    }
                    FunctionDataSet.Instance.calcStatusF.CalcStatusBase(dd, isComp, true, false);
                }
            }
            else
            {
                UnityEngine.Debug.Log("リムーブ位置がキャラ位置か不正です");
            }

            return ret;
        }

        /// <summary>
        /// 空きを詰めてユニットを並べ直す
        /// </summary>
        /// <param name="dd">構成情報</param>
        void AlignmentUnits(DivisionData dd)
        {
            List<int> divsList = _user.divisions.GetDivs(0, dd.index);

            List<int> dataList = DataSetDef.SetInitialize<int>((int)DataSetDef.DIVISIONDATASET_UNITS, (int)DataSetDef.NONINDEX);

            // Packs the stored indices of positions 1 to 4 toward position 1: (A, NONINDEX, B,
            // NONINDEX) becomes (A, B, NONINDEX, NONINDEX). Slot 0 and the slots after the packed
            // ones keep the initial NONINDEX fill.
            int j = 1;
            for (int i = 1; i < 5; i++)
            {
                if (divsList[i] > (int)DataSetDef.NONINDEX)
                {
                    dataList[j] = divsList[i];
                    j++;
                }
            }

            _user.divisions.SetDivs(0, 0, dd.index, dataList);
        }

        /// <summary>
        /// ソウシンキャラ以外のリセット
        /// </summary>
        public void Reset(DivisionData dd, int sw)
        {
            // Every removal acts on the dominion's current page, and RemoveUnit passes over empty
            // slots in the range.
            int current = _user.divisions.GetCurrent(dd.dominion);

            int spos, epos;
            switch (sw)
            {
                case 1:
                    //---------------------------------------
                    // 装備を除くソウシンキャラをリムーブ
                    //---------------------------------------
                    spos = 1;
                    epos = 3;
                    break;
                case 2:
                    //---------------------------------------
                    // 装備キャラのみリムーブ
                    //---------------------------------------
                    spos = 4;
                    epos = 5;
                    break;
                default:
                    //---------------------------------------
                    // 全員リムーブ
                    //---------------------------------------
                    spos = 1;
                    epos = 5;
                    break;
            }

            // epos is inclusive: sw 1 clears positions 1 to 3, sw 2 clears 4 and 5, and any other
            // value clears 1 to 5.
            for (int i = spos; i <= epos; i++)
            {
                RemoveUnit(dd, current, i);
            }
        }

        /// <summary>
        /// ユニットをコピー
        /// </summary>
        /// <param name="dd">データ</param>
        /// <param name="sPage">元のページ</param>
        /// <param name="dPage">先のページ</param>
        /// <param name="flgOverride">上書きを許可するかどうか</param>
        /// <param name="sUnits">コピー元ユニットデータのリスト</param>
        /// <returns>解放数</returns>
        public List<int> CopyUnit(DivisionData dd, int sPage, int dPage, bool flgOverride, out List<UnitData> sUnits)
        {
            // Holds two entries per position from 1 to UNITS-1, all starting as NONINDEX. Position
            // i writes at (i-1)*2 and (i-1)*2+1, so position 3 fills entries 4 and 5.
            List<int> releaseNum = DataSetDef.SetInitialize<int>(((int)DataSetDef.DIVISIONDATASET_UNITS - 1) * 2, (int)DataSetDef.NONINDEX);

            int dLegion = dd.legion;

            //------------------------------------
            // 他のページから指定したレギオンの情報を取得
            //------------------------------------
            sUnits = _user.divisions.GetDivsUnitData(dd.dominion, sPage, dLegion);

            //------------------------------------
            // 解放数計算
            //------------------------------------
            List<int> checkNum;
            // Positions inside the soushin range are checked with CheckSetUnitSoushin and the rest
            // with CheckSetUnitEquip, both against the destination page. A null result leaves that
            // pair at NONINDEX.
            for (int i = 1; i < (int)DataSetDef.DIVISIONDATASET_UNITS; i++)
            {
                if (i >= (int)DataSetDef.MIN_DIVISIONDATACONTROL_SOUSHIN && i <= (int)DataSetDef.MAX_DIVISIONDATACONTROL_SOUSHIN)
                {
                    checkNum = _user.divisions.CheckSetUnitSoushin(dd.dominion, dPage, sUnits[i].index);
                }
                else
                {
                    checkNum = _user.divisions.CheckSetUnitEquip(dd.dominion, dPage, sUnits[i].index);
                }
                if(checkNum != null)
                {
                    releaseNum[((i - 1) * 2)] = checkNum[0];
                    releaseNum[((i - 1) * 2) + 1] = checkNum[1];
                }
            }
            //------------------------------------
            // 上書き許可されているかどうか
            //------------------------------------
            if (flgOverride)
            {
                //------------------------------------
                // ユニットをコピー
                //------------------------------------
                SetUnit(dd, dPage, sUnits);
            }

            // The counts are computed and sUnits is filled even when flgOverride is false; in that
            // case nothing is written to dPage.
            return releaseNum;
        }

        /////////////////////////
        //------------------------------------
        // Active skill
        //------------------------------------
        /////////////////////////

        /// <summary>
        /// アクティブスキルである指定番号のスキル index を取得
        /// </summary>
        /// <param name="dd">取得するキャラ</param>
        /// <param name="selectNo">指定する番号</param>
        /// <param name="cntStart">走査開始位置</param>
        /// <param name="cntEnd">走査終了位置</param>
        /// <param name="level">レベル</param>
        /// <returns>アクティブスキルの index</returns>
        public int SelectActiveSkillIndex(DivisionData dd, int selectNo, int cntStart, int cntEnd, out int level)
        {
            // These defaults, NONINDEX and the minimum tactics level, are returned when ud is null
            // or no skill is found.
            int ret = (int)DataSetDef.NONINDEX;
            level = (int)DataSetDef.MIN_UNITDATASET_TACTICS_LEVEL;
            // A player division with an occupied equip slot reads skills from that unit; otherwise
            // the division-position unit is used, which may be null.
            UnitData ud = dd.PLAYER && dd.CheckUnits((int)DataSetDef.MIN_DIVISIONDATACONTROL_EQUIP) ? dd.units[(int)DataSetDef.MIN_DIVISIONDATACONTROL_EQUIP] : dd.units[(int)DataSetDef.MIN_DIVISIONDATACONTROL_DIVISION];

            UnityEngine.Debug.Log("SelectActiveSkillIndex()    " + dd.unique + "    selectNo = " + selectNo + "    cntStart = " + cntStart + "    cntEnd = " + cntEnd);

            if (ud != null)
            {
                UnityEngine.Debug.Log(ud.unique + "    activeIndex  " + string.Join(", ", ud.activeIndex.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
                //------------------------------------
                // 指定番号がアクティブスキル持っているかどうか
                //------------------------------------
                if (selectNo > (int)DataSetDef.NONINDEX && selectNo <= cntEnd &&
                    ud.activeIndex[selectNo] > (int)DataSetDef.NONINDEX)
                {
                    UnityEngine.Debug.Log("selectNo(" + selectNo+ ")　にアクティブスキルあり  " + ud.activeIndex[selectNo]);
                    // activeIndex and unitDatas.active share positions, so the level comes from
                    // the same slot as the index.
                    ret = ud.activeIndex[selectNo];
                    level = ud.unitDatas.active[selectNo].level;
                }
                //------------------------------------
                // 指定番号周辺にアクティブスキルなかったら
                //------------------------------------
                else
                {
                    UnityEngine.Debug.Log("selectNo(" + selectNo + ")　にアクティブスキルがないので別をサーチ");
                    //------------------------------------
                    // スタート位置確定
                    //------------------------------------
                    int cnt = (selectNo + 1 <= cntEnd) ? selectNo + 1 : cntStart;

                    //------------------------------------
                    // セレクトサーチ
                    //------------------------------------
                    for (int i = 0, s = cntEnd - cntStart; i < s; i++)
                    {
                        UnityEngine.Debug.Log(i + "  ud.activeIndex[" + cnt + "] = " + ud.activeIndex[cnt]);
                        // The scan starts just after selectNo and wraps from cntEnd to cntStart
                        // for cntEnd - cntStart steps, so it visits every other slot in the range
                        // once. Example: start 0, end 3, selectNo 1 checks 2, 3, then 0, stopping
                        // at the first skill found.
                        if (ud.activeIndex[cnt] > (int)DataSetDef.NONINDEX)
                        {
                            ret = ud.activeIndex[cnt];
                            level = ud.unitDatas.active[cnt].level;
                            UnityEngine.Debug.Log("セレクト  activeIndex = " + ret + "    level = " + level);
                            break;
                        }
                        cnt = ((cnt < cntEnd) ? cnt + 1 : cntStart);
                    }
                }
            }

            UnityEngine.Debug.Log("最終セレクト  activeIndex = " + ret + "    level = " + level);
            return ret;
        }

        /// <summary>
        /// アクティブスキルであるスキルの index を配列データで取得
        /// </summary>
        /// <param name="dd">取得するキャラ</param>
        /// <param name="level">レベル</param>
        /// <param name="checkChargeRecast">チャージとクールダウン回数が0のものに限るかどうか</param>
        /// <returns></returns>
        public List<int> GetActiveSkillIndex(DivisionData dd, out List<int> level, bool checkChargeRecast = false)
        {
            List<int> ret = new List<int>();
            level = new List<int>();
            UnitData ud = dd.PLAYER && dd.CheckUnits((int)DataSetDef.MIN_DIVISIONDATACONTROL_EQUIP) ? dd.units[(int)DataSetDef.MIN_DIVISIONDATACONTROL_EQUIP] : dd.units[(int)DataSetDef.MIN_DIVISIONDATACONTROL_DIVISION];

            if (ud != null)
            {
                // The bound is Count - 1, so the last activeIndex entry is not scanned. ret and
                // level are parallel lists with one pair per skill found.
                for (int i = 0; i < ud.activeIndex.Count - 1; i++)
                {
                    if (ud.activeIndex[i] > (int)DataSetDef.NONINDEX)
                    {
                        ret.Add(ud.activeIndex[i]);
                        level.Add(ud.unitDatas.active[i].level);

                    }
                }

                if (checkChargeRecast)
                {
                    // i advances only when an entry is kept, because RemoveAt shifts the next
                    // entry into position i. Both lists are trimmed together so they stay aligned,
                    // and the skill index is used as a position in activeSkill.skills.
                    for( int i=0;i<ret.Count; )
                    {
                        if( UserDataSet.Save.activeSkill.skills[ret[i]].charge == 0 &&
                            UserDataSet.Save.activeSkill.skills[ret[i]].recast == 0)
                        {
                            i++;
                        }
                        else
                        {
                            ret.RemoveAt(i);
                            level.RemoveAt(i);
                        }
                    }
                }
            }

            return ret;
        }


        /// <summary>
        /// アクティブスキルであるスキルの index を配列データで取得 ＥＸスキル用
        /// </summary>
        /// <param name="dd">取得するキャラ</param>
        /// <param name="level">レベル</param>
        /// <returns></returns>
        public List<int> GetActiveSkillIndexEX(DivisionData dd, out List<int> level)
        {
            List<int> ret = new List<int>();
            level = new List<int>();
            UnitData ud = dd.PLAYER && dd.CheckUnits((int)DataSetDef.MIN_DIVISIONDATACONTROL_EQUIP) ? dd.units[(int)DataSetDef.MIN_DIVISIONDATACONTROL_EQUIP] : dd.units[(int)DataSetDef.MIN_DIVISIONDATACONTROL_DIVISION];

            if (ud != null)
            {
                // Only the EX position is read, so the lists hold zero or one entries.
                if (ud.activeIndex[(int)DataSetDef.POS_UNITDATASET_ACTIVE_EX] > (int)DataSetDef.NONINDEX)
                {
                    ret.Add(ud.activeIndex[(int)DataSetDef.POS_UNITDATASET_ACTIVE_EX]);
                    level.Add(ud.unitDatas.active[(int)DataSetDef.POS_UNITDATASET_ACTIVE_EX].level);
                }
            }
            return ret;
        }

        /// <summary>
        /// アクティブスキルであるスキルの data であることが条件
        /// </summary>
        /// <param name="dd">DivisionData</param>
        /// <param name="flgAll">リキャスト０を含むかどうか</param>
        /// True: 対象はすべて
        /// False: リキャストが0の対象を除外
        /// <returns>SkillData のリスト</returns>
        public List<ActiveSkillData> GetActiveSkillsRecast(DivisionData dd, bool flgAll = false)
        {
            UnityEngine.Debug.Log("GetActiveSkillsRecast()    " + dd.unique + "    flgAll = " + flgAll);
            List<ActiveSkillData> ret = new List<ActiveSkillData>();

            List<int> level;

            //------------------------------------
            // index 取得
            //------------------------------------
            List<int> asdIndex = FunctionDataSet.Instance.divisionDataF.GetActiveSkillIndex(dd, out level);

            //------------------------------------
            // 条件にあたるセット
            //------------------------------------
            if (flgAll)
            {
                // Skills are matched by their index field and come back in activeSkill.skills
                // order. A skill appears at most once even if its index repeats in asdIndex.
                ret = UserDataSet.Save.activeSkill.skills.FindAll(_ => asdIndex.Contains(_.index));
            }
            else
            {
                // Without flgAll, only skills whose recast is above zero are returned.
                ret = UserDataSet.Save.activeSkill.skills.FindAll(_ => asdIndex.Contains(_.index) &&
                                                                            _.recast > 0);
            }

            UnityEngine.Debug.Log("ActiveSkills  " + string.Join(", ", ret.Select((value, index) => string.Format("[{0}]{1}({2} recast({3}))", index, value.datas.id, value.datas.name, value.recast)).ToArray()));
            return ret;
        }

        /// <summary>
        /// ２つあるパーティ装備キャラのitems配列でアイテムデータを取得する
        /// </summary>
        /// <param name="dd">取得するパーティ</param>
        /// <returns>装備アイテムのリスト</returns>
        public List<DataSet.ItemData> GetEquip(DataSet.DivisionData dd)
        {
            // The list is sized DIVISIONDATACONTROL_EQUIP and filled with null; only entries 0 and
            // 1 are assigned, for the first and last equip positions.
            List<ItemData> ret = DataSetDef.SetInitialize<ItemData>((int)DataSetDef.DIVISIONDATACONTROL_EQUIP, null);

            //---------------------------
            // リストにそれぞれのアイテムをセットする
            //---------------------------
            ret[0] = (GetEquip(dd, (int)DataSetDef.MIN_DIVISIONDATACONTROL_EQUIP));
            ret[1] = (GetEquip(dd, (int)DataSetDef.MAX_DIVISIONDATACONTROL_EQUIP));

            return ret;
        }
        
        /// <summary>
        /// ２つあるパーティ装備キャラのitems配列から指定のアイテムデータを取得する
        /// </summary>
        /// <param name="dd">取得するパーティ</param>
        /// <param name="pos">DataSetDef.MIN_DIVISIONDATACONTROL_EQUIP ～ DataSetDef.MAX_DIVISIONDATACONTROL_EQUIP</param>
        /// <returns>itemsの指定アイテム</returns>
        public DataSet.ItemData GetEquip(DataSet.DivisionData dd, int pos)
        {
            // Returns null for a position outside the equip range or for an empty or NONINDEX
            // slot; otherwise the item is looked up by the unit's unitDatas.id.
            return ((pos < (int)DataSetDef.MIN_DIVISIONDATACONTROL_EQUIP || pos > (int)DataSetDef.MAX_DIVISIONDATACONTROL_EQUIP) ? null :
                                                                            (dd.units[pos] == null || dd.units[pos].index <= (int)DataSetDef.NONINDEX) ? null : _user.itemData.GetItemUDS(dd.units[pos].unitDatas.id));
        }

        /// <summary>
        /// 指定のアイテムがセットされているかどうか
        /// </summary>
        /// <param name="dd">取得するパーティ</param>
        /// <param name="itemUnitId">ItemData.unit</param>
        /// <returns>true: 装備済み false: 装備していない</returns>
        public bool CheckSetItem(DataSet.DivisionData dd, string itemUnitId)
        {
            bool ret = false;
            // Same scan as the RemoveUnit overload that takes an item id, stopping at the first
            // match.
            for (int i = 1; i < (int)DataSetDef.DIVISIONDATASET_UNITS; i++)
            {
                if (dd.units[i] == null || dd.units[i].index == (int)DataSetDef.NONINDEX) continue;
                if (dd.units[i].id == itemUnitId)
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// ソウシン位置のユニットデータを重複なしで返す
        /// </summary>
        /// <param name="dd"></param>
        /// <returns></returns>
        public List<UnitData> GetCrest(DivisionData dd)
        {
            List<UnitData> ret = new List<UnitData>();

            // Scans positions 1 through MAX_DIVISIONDATACONTROL_SOUSHIN inclusive, in slot order.
            for (int i = 1; i <= (int)DataSetDef.MAX_DIVISIONDATACONTROL_SOUSHIN; i += 1)
            {
                if (dd.units[i] == null || dd.units[i].index <= (int)DataSetDef.NONINDEX) continue;

                // Keeps the first unit of each id: ids X, Y, X in slots 1 to 3 give [X from slot
                // 1, Y].
                if (ret.Find(_ => _.id == dd.units[i].id) != null) continue;
                ret.Add(dd.units[i]);
            }

            return ret;
        }
    }
}
