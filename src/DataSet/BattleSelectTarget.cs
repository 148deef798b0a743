/*
 * Describes one attack target on the battle screen: a side, a division number and a list of unit
 * numbers, plus two strings and two flags. Every non-default constructor goes through Set, and Set
 * routes each value through its own single-field setter. Callers then resolve the stored numbers
 * into real data in one of two ways. SetToBattleSelectTarget picks player or enemy divisions from
 * the owner's dominion and appends every listed unit. GetTargetUnitData picks attacker or defender
 * divisions from the side and keeps only units that pass CheckUnit. No field carries DataMember,
 * so a DataContract serializer writes none of this state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataSet
{
    //戦闘画面用・攻撃対象
    [DataContract]
    public class BattleSelectTarget
    {


        /// <summary>
        /// 無し means "no target": ENABLE then reports false, and GetTargetUnitData returns an empty
        /// list.
        /// </summary>
        [IgnoreDataMember] private DataSetDef.ENUM_BATTLE_SIDE_ATTDEF _side;

        [IgnoreDataMember] private int _divNo; //攻撃対象部隊・部隊番号
        [IgnoreDataMember] private List<int> _unitNo; //攻撃対象部隊・部隊員番号（エリアスキル以外は単体１つ）

        [IgnoreDataMember] private string _targetStr;
        [IgnoreDataMember] private string _modeStr;

        /// <summary>
        /// Nothing in this class reads flgJ007 or flgJ031; they are only stored and exposed for
        /// callers.
        /// </summary>
        [IgnoreDataMember] private bool _flgJ007;

        [IgnoreDataMember] private bool _flgJ031;


        /// <summary>
        /// Builds an empty target that ENABLE reports as false, because the side is 無し and unitNo
        /// is empty.
        /// </summary>
        public BattleSelectTarget()
        {
            _side = DataSetDef.ENUM_BATTLE_SIDE_ATTDEF.無し;
            _divNo = DataSetDef.NON_UNITDATA_DIVISION;
            _unitNo = new List<int>();

            _targetStr = DataSetDef.NULL;
            _modeStr = DataSetDef.NULL;

            _flgJ007 = false;
            _flgJ031 = false;
        }

        /// <summary>
        /// The single-unit overloads wrap unitno in a one-element list. Passing NONINDEX therefore
        /// ends as an empty unitNo, since SetUnitNo drops it.
        /// </summary>
        public BattleSelectTarget(DataSetDef.ENUM_BATTLE_SIDE_ATTDEF sid, int divno, int unitno, string targetstr,
            string modestr)
        {
            Set(sid, divno, new List<int>()
            {
                unitno
            }, targetstr, modestr, false, false);
        }


        /// <summary>
        /// With only flgj031 supplied, flgJ007 is set to false.
        /// </summary>
        public BattleSelectTarget(DataSetDef.ENUM_BATTLE_SIDE_ATTDEF sid, int divno, int unitno, string targetstr,
            string modestr, bool flgj031)
        {
            Set(sid, divno, new List<int>
            {
                unitno
            }, targetstr, modestr, false, flgj031);
        }

        public BattleSelectTarget(DataSetDef.ENUM_BATTLE_SIDE_ATTDEF sid, int divno, int unitno, string targetstr,
            string modestr, bool flgj007, bool flgj031)
        {
            Set(sid, divno, new List<int>
            {
                unitno
            }, targetstr, modestr, flgj007, flgj031);
        }


        /// <summary>
        /// The list overloads hand the caller's list to Set. SetUnitNo builds a new list from it,
        /// so later edits to the caller's list do not reach this target.
        /// </summary>
        public BattleSelectTarget(DataSetDef.ENUM_BATTLE_SIDE_ATTDEF sid, int divno, List<int> unitno, string targetstr,
            string modestr)
        {
            Set(sid, divno, unitno, targetstr, modestr, false, false);
        }

        public BattleSelectTarget(DataSetDef.ENUM_BATTLE_SIDE_ATTDEF sid, int divno, List<int> unitno, string targetstr,
            string modestr, bool flgj031)
        {
            Set(sid, divno, unitno, targetstr, modestr, false, flgj031);
        }

        public BattleSelectTarget(DataSetDef.ENUM_BATTLE_SIDE_ATTDEF sid, int divno, List<int> unitno, string targetstr,
            string modestr, bool flgj007, bool flgj031)
        {
            Set(sid, divno, unitno, targetstr, modestr, flgj007, flgj031);
        }

        [IgnoreDataMember]
        public DataSetDef.ENUM_BATTLE_SIDE_ATTDEF side
        {
            get { return _side; }
            set { _side = value; }
        }

        [IgnoreDataMember]
        public int divNo
        {
            // Clamps the stored number into the range NON_UNITDATA_DIVISION to
            // MAX_BATTLECALC_BATTLEDIVISION_POSITION and writes the result back. A value above the
            // maximum is read, and from then on stored, as that maximum.
            get { return _divNo = Math.Min(DataSetDef.MAX_BATTLECALC_BATTLEDIVISION_POSITION, Math.Max(DataSetDef.NON_UNITDATA_DIVISION, _divNo)); }
            set { _divNo = value; }
        }

        [IgnoreDataMember]
        public List<int> unitNo
        {
            // Replaces a null list, which the setter allows, with an empty one, so loops over
            // unitNo never see null.
            get { return _unitNo = _unitNo ?? new List<int>(); }
            set { _unitNo = value; }
        }

        [IgnoreDataMember]
        public string targetStr
        {
            // Returns the stored string after passing it through NTCheckStr against
            // STR_EFFECT_TARGET. The field itself is left unchanged.
            get { return (_targetStr.NTCheckStr(DataSetDef.STR_EFFECT_TARGET, false)); }
            set { _targetStr = value; }
        }

        [IgnoreDataMember]
        public string modeStr
        {
            // Same as targetStr, but checked against STR_CHECKATTACKSKILL.
            get { return (_modeStr.NTCheckStr(DataSetDef.STR_CHECKATTACKSKILL, false)); }
            set { _modeStr = value; }
        }

        [IgnoreDataMember]
        public bool flgJ007
        {
            get { return _flgJ007; }
            set { _flgJ007 = value; }
        }

        [IgnoreDataMember]
        public bool flgJ031
        {
            get { return _flgJ031; }
            set { _flgJ031 = value; }
        }

        public bool ENABLE
        {
            get
            {
                // Only the first unit number is tested. A list such as {3, NONINDEX} is still
                // enabled, although SetUnitNo never stores NONINDEX itself.
                return (side == DataSetDef.ENUM_BATTLE_SIDE_ATTDEF.無し || divNo <= DataSetDef.NONINDEX ||
                        unitNo.Count <= 0 || unitNo[0] <= DataSetDef.NONINDEX)
                    ? false
                    : true;
            }
        }


        /// <summary>
        /// Applies every value through the single-field setters. Only SetUnitNo changes its input;
        /// the others assign as given.
        /// </summary>
        public void Set(DataSetDef.ENUM_BATTLE_SIDE_ATTDEF sid, int divno, List<int> unitno, string targetstr,
            string modestr, bool flgj007, bool flgj031)
        {
            SetSide(sid);
            SetDivNo(divno);
            SetUnitNo(unitno);
            SetTargetStr(targetstr);
            SetModeStr(modestr);
            SetFlgJ007(flgj007);
            SetFlgJ031(flgj031);
        }

        public void SetSide(DataSetDef.ENUM_BATTLE_SIDE_ATTDEF sid)
        {
            _side = sid;
        }

        public void SetDivNo(int divno)
        {
            _divNo = divno;
        }

        /// <summary>
        /// Rebuilds the list and skips NONINDEX entries. For example, {2, NONINDEX, 5} becomes {2,
        /// 5}, and null or empty input leaves an empty list.
        /// </summary>
        public void SetUnitNo(List<int> unitno)
        {
            _unitNo = new List<int>();
            if (unitno != null && unitno.Count > 0)
            {
                for (int i = 0; i < unitno.Count; i++)
                {
                    if (unitno[i] == DataSetDef.NONINDEX)
                    {
                        continue;
                    }

                    // Adds through the property, which returns the new _unitNo just assigned.
                    unitNo.Add(unitno[i]);
                }
            }
        }

        public void SetTargetStr(string targetstr)
        {
            _targetStr = targetstr;
        }

        public void SetModeStr(string modestr)
        {
            _modeStr = modestr;
        }

        public void SetFlgJ007(bool flgj007)
        {
            _flgJ007 = flgj007;
        }

        public void SetFlgJ031(bool flgj031)
        {
            _flgJ031 = flgj031;
        }


        /// <summary>
        /// Chooses btl_Enemy when the target is on 防御側 and fromDominion is 0, or on 攻撃側 and
        /// fromDominion is nonzero. Every other case uses btl_Player, including side 無し. For
        /// example, fromDominion 0 with side 攻撃側 reads btl_Player.
        /// </summary>
        public void SetToBattleSelectTarget(int fromDominion, List<DivisionData> btl_Player,
            List<DivisionData> btl_Enemy, ref List<DivisionData> todiv, ref List<UnitData> to, bool initFlg)
        {
            // When initFlg is false, results are appended to the caller's existing lists, so those
            // must already be non-null.
            if (initFlg)
            {
                todiv = new List<DivisionData>();
                to = new List<UnitData>();
            }

            //BattleSelectTargetの内容によって排出データを変更する
            var refdiv = ((side == DataSetDef.ENUM_BATTLE_SIDE_ATTDEF.防御側 && fromDominion == 0) ||
                          side == DataSetDef.ENUM_BATTLE_SIDE_ATTDEF.攻撃側 && fromDominion != 0)
                ? btl_Enemy
                : btl_Player;

            // divNo is the clamped getter value. The division is added once, then one unit per
            // unitNo entry, with no CheckUnit filtering, unlike GetTargetUnitData.
            if (divNo > DataSetDef.NONINDEX)
            {
                todiv.Add(refdiv[divNo]);

                for (int i = 0; i < unitNo.Count; i++)
                {
                    to.Add(refdiv[divNo].unit[unitNo[i]]);
                }
            }
        }


        // 渡した攻撃側部隊リスト（attdd）と防御側部隊リスト（defdd）から、指定された戦闘に該当するユニットデータを返却する。
        // ※攻略側と防御側の判断処理は含まれていない。
        public List<UnitData> GetTargetUnitData(List<DivisionData> attdd, List<DivisionData> defdd)
        {
            // Same lookup, discarding the division out parameter.
            DivisionData dummy;
            return GetTargetUnitData(attdd, defdd, out dummy);
        }

        /// <summary>
        /// Picks attdd for 攻撃側 and defdd for 防御側. Side 無し yields an empty list with tardd null.
        /// </summary>
        public List<UnitData> GetTargetUnitData(List<DivisionData> attdd, List<DivisionData> defdd,
            out DivisionData tardd)
        {
            tardd = null;
            var tuVal = new List<UnitData>();
            var targetdiv = (side == DataSetDef.ENUM_BATTLE_SIDE_ATTDEF.攻撃側)
                ? attdd
                : (side == DataSetDef.ENUM_BATTLE_SIDE_ATTDEF.防御側)
                    ? defdd
                    : null;

            // Guards the upper bound only. tardd is set whenever this passes, even if no unit
            // survives the filter below.
            if (targetdiv != null && divNo < targetdiv.Count)
            {
                tardd = targetdiv[divNo];
                for (int i = 0; i < unitNo.Count; i++)
                {
                    // Unit numbers rejected by CheckUnit are silently skipped, so the result can
                    // be shorter than unitNo.
                    if (tardd.CheckUnit(unitNo[i]))
                    {
                        tuVal.Add(tardd.unit[unitNo[i]]);
                    }
                }
            }

            return tuVal;
        }
    }
}
