/*
 * Runs chosen subsets of a skill list through SkillsControl.BattleSkillExecCalc, and answers
 * whether given skill ids are present on a party, on a division's leading unit or on its other
 * units. The Exec methods copy the matching skills into a new SkillsControl, may first reset the
 * unit's or party's work state, and then execute that subset. Nearly every Check method goes
 * through CheckSkillId, and CheckSkillPartyDivision and its RetSB variants apply a fixed search
 * order across party and division on top of it. Other members reduce or clear a skill's value,
 * count and useCount, delete skills by id (some only on a random roll), and decide which targets
 * may take a barrier. The only shared state is the id lists held as fields; everything else
 * changes the SkillBase objects and SkillsControl lists that callers pass in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SkillConfig;
using BattleConfig;


namespace FunctionDataSets
{
//-------------------------------------------------------------------
public class SkillsControlFunction : FunctionDataSetBase
{
    //-------------------------------------------------------------------
    // スキルコントロール設定
    //-------------------------------------------------------------------

    //-------------------------------------------------------------------
    // バリアスキルのリスト
    public List<string>    idlist_Barrier = new List<string>()
    {
        "AB013",
        "SC029",
    };

    //-------------------------------------------------------------------
    // 事後スキル１回使用のスキルリスト
    public List<string>    idlist_PostSkill_1 = new List<string>()
    {
        "AB006",
        "SC021",
    };

    //-------------------------------------------------------------------
    // 事後スキルのリスト
    public List<string>    idlist_PostSkill_2 = new List<string>()
    {
        "AC020",
        "AC021",
        "SC003",
        "SC004",
    };

    //-------------------------------------------------------------------
    // 事後スキルのリスト
    public List<string>    idlist_PostSkill_3 = new List<string>()
    {
        "SE001",
        "SE003",
        "AC050",
        "SE027",
    };

    //-------------------------------------------------------------------
    //リストには入ったけどリストから削除しないスキルの精査
    private List<string>    SA008DELSKILLA = new List<string>()
    {
        "AB009",
        "AB010",
        "AB011",
        "AB014",
        "AB015",
    };

    /// <summary>
    /// ProcSA008 skips these ids before anything else, so these skills stay in the list with their
    /// value, count and useCount untouched and do not use up the removal budget.
    /// </summary>
    private List<string>    SA008UNDEL = new List<string>()
    {
        "SC001",
        "SC002",
        "SC019",
        "SC020",
        "SC021",
        "SC023",
        "SC024",
        "SC028",
        "SC062",
    };

    private List<string>    SC025DEL = new List<string>()
    {
        "SC025"
    };


    //-------------------------------------------------------------------
    // SkillsControlFunction()
    // コンストラクタ
    public SkillsControlFunction()
    {

    }

//-------------------------------------------------------------------
public void ExecCalcStatusCoeffSkillCalc(SkillsControl sctrl,
                                        DataSet.UnitData ud = null)
{
    // The new SkillsControl holds only the filtered subset, so BattleSkillExecCalc sees just those
    // skills. FindAll copies references, so any changes the execution makes to the SkillBase
    // objects also show through sctrl.
    SkillsControl sc = new SkillsControl();

	// アビリティ計算
	sc.skill = sctrl.skill.FindAll((a) =>
                                a.timing == SkillBase.SkillTiming.計算 &&
                                a.mode == SkillBase.SkillMode.Status &&
									(a.hierarchy == SkillBase.SkillHierarchy.Passive0 ||
									 a.hierarchy == SkillBase.SkillHierarchy.Passive1 ||
									 a.hierarchy == SkillBase.SkillHierarchy.Passive2 ||
									 a.hierarchy == SkillBase.SkillHierarchy.Passive3 ||
									 a.hierarchy == SkillBase.SkillHierarchy.Passive4 ||
									 a.hierarchy == SkillBase.SkillHierarchy.Passive5 ||
									 a.hierarchy == SkillBase.SkillHierarchy.Passive6 ||
									 a.hierarchy == SkillBase.SkillHierarchy.Passive7 ||
									 a.hierarchy == SkillBase.SkillHierarchy.Passive8 ||
									 a.hierarchy == SkillBase.SkillHierarchy.Passive9)
								);

	// The unit goes in both as ud and as the only member of uds. With no unit, both are null.
	sc.BattleSkillExecCalc(sc,
                          ud:ud,
                          uds:
                              ud != null ?
                              new List<DataSet.UnitData>(){ud}
                              :null
                          );

}

//-------------------------------------------------------------------
public void ExecCalcStatusBuffSkillCalc(SkillsControl sctrl,
                                        DataSet.UnitData ud = null)
{
    // Same pattern as the status-coefficient pass, but it selects calc-timing Enhance skills in
    // hierarchies Active0 through Active4 or Last.
    SkillsControl sc = new SkillsControl();

	// アビリティ計算
	sc.skill = sctrl.skill.FindAll((a) =>
                                a.timing == SkillBase.SkillTiming.計算 &&
                                a.mode == SkillBase.SkillMode.Enhance &&
                                    (a.hierarchy == SkillBase.SkillHierarchy.Active0 ||
                                        a.hierarchy == SkillBase.SkillHierarchy.Active1 ||
                                        a.hierarchy == SkillBase.SkillHierarchy.Active2 ||
                                        a.hierarchy == SkillBase.SkillHierarchy.Active3 ||
                                        a.hierarchy == SkillBase.SkillHierarchy.Active4 ||
                                        a.hierarchy == SkillBase.SkillHierarchy.Last)
                                );
	// Unlike the passive passes, the unit goes in only through uds and not through the ud
	// parameter.
	sc.BattleSkillExecCalc(sc, uds:
                              ud != null ?
                              new List<DataSet.UnitData>(){ud}
                              :null);
}


//-------------------------------------------------------------------
public void ExecCalcStatusDebuffSkillCalc(SkillsControl sctrl,
                                        DataSet.UnitData ud = null)
{
    // Mirror of the buff pass with mode Abnormal, selecting calc-timing skills in Active0 through
    // Active4 or Last.
    SkillsControl sc = new SkillsControl();

	// アビリティ計算
	sc.skill = sctrl.skill.FindAll((a) =>
                                a.timing == SkillBase.SkillTiming.計算 &&
                                    a.mode == SkillBase.SkillMode.Abnormal &&
                                    (a.hierarchy == SkillBase.SkillHierarchy.Active0 ||
                                        a.hierarchy == SkillBase.SkillHierarchy.Active1 ||
                                        a.hierarchy == SkillBase.SkillHierarchy.Active2 ||
                                        a.hierarchy == SkillBase.SkillHierarchy.Active3 ||
                                        a.hierarchy == SkillBase.SkillHierarchy.Active4 ||
                                        a.hierarchy == SkillBase.SkillHierarchy.Last)
                                );
	// As in the buff pass, only uds carries the unit.
	sc.BattleSkillExecCalc(sc, uds:
                              ud != null ?
                              new List<DataSet.UnitData>(){ud}
                              :null);
}


//-------------------------------------------------------------------
public void ExecCalcPassiveSkillCalc(SkillsControl sctrl,
                                        DataSet.UnitData ud = null)
{
    SkillsControl sc = new SkillsControl();

    // アビリティ計算
    if(ud != null)
    {
        // The unit's statusCoeff is reinitialised before the passives run. When no unit is given,
        // nothing is reset.
        ud.work.statusCoeff.Init();
    }

	// Selects calc-timing passives of every mode except Status. Within Passive0 through Passive9
	// this is the complement of ExecCalcStatusCoeffSkillCalc's filter, so between them the two
	// methods cover all calc-timing passives.
	sc.skill = sctrl.skill.FindAll((a) =>
                                    a.timing == SkillBase.SkillTiming.計算 &&
                                        a.mode != SkillBase.SkillMode.Status &&
                                        (a.hierarchy == SkillBase.SkillHierarchy.Passive0 ||
                                         a.hierarchy == SkillBase.SkillHierarchy.Passive1 ||
                                         a.hierarchy == SkillBase.SkillHierarchy.Passive2 ||
                                         a.hierarchy == SkillBase.SkillHierarchy.Passive3 ||
                                         a.hierarchy == SkillBase.SkillHierarchy.Passive4 ||
                                         a.hierarchy == SkillBase.SkillHierarchy.Passive5 ||
                                         a.hierarchy == SkillBase.SkillHierarchy.Passive6 ||
                                         a.hierarchy == SkillBase.SkillHierarchy.Passive7 ||
                                         a.hierarchy == SkillBase.SkillHierarchy.Passive8 ||
                                         a.hierarchy == SkillBase.SkillHierarchy.Passive9)
                                  );

	// The unit is passed as both ud and the single element of uds, as in the status-coefficient
	// pass.
	sc.BattleSkillExecCalc(sc,
                          ud:ud,
                          uds:
                              ud != null ?
                              new List<DataSet.UnitData>(){ud}
                              :null
                          );


}


//-------------------------------------------------------------------
public void ExecCalcBattleInitSkillCalc(SkillsControl sctrl,
                                        DataSet.UnitData ud = null)
{
    SkillsControl sc = new SkillsControl();

// 初期化計算
if(ud != null)
{
    // Clears the unit's battle-init work state before any ControlInit skill runs. This happens
    // only when a unit is supplied.
    ud.work.ClearBattleInit();
}

	// ControlInit is tested as a bit, so a skill qualifies whenever its timing has that bit set,
	// whatever other bits it carries.
	sc.skill = sctrl.skill.FindAll((a) => (a.timing & SkillBase.SkillTiming.ControlInit) > 0);

	// Only uds carries the unit here.
	sc.BattleSkillExecCalc(sc,
                          uds:
                              ud != null ?
                              new List<DataSet.UnitData>(){ud}
                              :null
                          );

}


//-------------------------------------------------------------------
public void ExecCalcBattleContinueSkillCalc(DataSet.PartyData pd, DataSet.UnitData ud)
{
    // Runs two passes on one SkillsControl: first the party's ControlStart skills with no unit
    // arguments, then the unit's own ControlStart skills with the unit in uds.
    SkillsControl sc = new SkillsControl();

    // 状態変化計算
	sc.skill = pd.skills.skills.skill.FindAll((a) => (a.timing & SkillBase.SkillTiming.ControlStart) > 0);

		// record holds the ids already cleared, so ClearSelect runs once per distinct id even when
		// several skills share it. For example, ids [X, Y, X] lead to ClearSelect(X) and then
		// ClearSelect(Y).
		List<string> record = new List<string>();
		if(pd!=null)
		{
			for(int i=0;i<sc.skill.Count;i++)
			{
				if(!record.Contains(sc.skill[i].id))
				{
					pd.work.ClearSelect(sc.skill[i].id);
					record.Add(sc.skill[i].id);
				}
			}
		}

	// The party pass runs with no ud or uds.
	sc.BattleSkillExecCalc(sc);

	// Replacing the skill list means the second pass sees only the unit's ControlStart skills and
	// none of the party's.
	sc.skill = ud.skills.skills.skill.FindAll((a) => (a.timing & SkillBase.SkillTiming.ControlStart) > 0);

		// record is restarted because the unit's work object is separate from the party's, so ids
		// already cleared at party level must be cleared again on the unit.
		record = new List<string>();
		if(ud!=null)
		{
			for(int i=0;i<sc.skill.Count;i++)
			{
				if(!record.Contains(sc.skill[i].id))
				{
					ud.work.ClearSelect(sc.skill[i].id);
					record.Add(sc.skill[i].id);
				}
			}
		}

	// The unit pass passes the unit through uds.
	sc.BattleSkillExecCalc(sc,
                          uds:
                          ud != null ?
                              new List<DataSet.UnitData>(){ud}
                              :null
                          );

}

//-------------------------------------------------------------------
public void ExecCalcBattleRoundSkillCalc(SkillsControl sctrl,
                                        DataSet.UnitData ud = null)
{
    SkillsControl sc = new SkillsControl();

// Logs entry into the round pass.
Debug.Log("ExecCalcBattleRoundSkillCalc()");

	// Selects every skill whose timing has the Round bit set.
	sc.skill = sctrl.skill.FindAll((a) => (a.timing & SkillBase.SkillTiming.Round) > 0);

		// Clears each distinct Round skill id once on the unit's work before execution. The
		// clearing is skipped when no unit is given.
		List<string> record = new List<string>();
		if(ud!=null)
		{
			for(int i=0;i<sc.skill.Count;i++)
			{
				if(!record.Contains(sc.skill[i].id))
				{
					ud.work.ClearSelect(sc.skill[i].id);
					record.Add(sc.skill[i].id);
				}
			}
		}

	// The unit is passed only through uds.
	sc.BattleSkillExecCalc(sc,
                          uds:
                              ud != null ?
                              new List<DataSet.UnitData>(){ud}
                              :null
                          );

}

//-------------------------------------------------------------------
public List<SkillBase> CheckSkillId(SkillsControl sc, bool checkActive, bool checkCount, params string[] ids)
{

    // A null SkillsControl gives an empty list rather than null, so callers can read Count without
    // a null check.
    if(sc != null)
    {
        // GetSkillId picks the entries whose id is in ids. Each flag below narrows that result
        // further.
        List<SkillBase> sb = sc.GetSkillId(ids);

        // A false flag switches its test off. checkActive=true requires execActive, and
        // checkCount=true requires count above zero. For example, with checkActive=true and
        // checkCount=false, an active skill whose count is 0 is still returned.
        return sb.FindAll(a => (checkActive && a.execActive || !checkActive) &&
                                (checkCount && a.count > 0   || !checkCount));
    }
    return new List<SkillBase>();
}

//-------------------------------------------------------------------
public bool CheckSkillPartyDivision(DataSet.PartyData      pd,
                                        DataSet.DivisionData    dd,
                                        string[]                chkstr0,
                                        string[]                chkstr1,
                                        string[]                chkstr2,
                                        bool                    checkActive=true,
                                        bool                    checkCount=true
                                        )
{
    // Searches in a fixed order: the party with chkstr0, then the division's leading unit with
    // chkstr1, then units 1 up to DIVISIONDATASET_UNITS-1 with chkstr2. It stops at the first
    // match.
    bool    ret = false;

    // Each stage is skipped when its id array is null or empty.
    if(pd != null && chkstr0!=null && chkstr0.Length > 0)
    {
        ret = CheckSkillId(pd.skills.skills,
                            checkActive,
                            checkCount,
                            chkstr0).Count > 0 ? true : false;
    }

    // The division is examined only when the party gave no match.
    if(!ret && dd != null && chkstr1!=null && chkstr1.Length > 0 )
    {
        // Slot 0 is read directly, while slots 1 and up are first checked for null and for an
        // index above NONINDEX.
        ret = CheckSkillId(dd.units[0].skills.skills,
                            checkActive,
                            checkCount,
                            chkstr1).Count > 0 ? true : false;

        // The other units are searched only when the leading unit has no match.
        if(!ret && chkstr2!=null && chkstr2.Length > 0)
        {
            // Starts at 1 because slot 0 was already checked with chkstr1.
            for(int index=1; index<DataSetDef.DIVISIONDATASET_UNITS; index++)
            {
                // Skips empty slots and slots whose index is NONINDEX or lower.
                if(dd.units[index] != null && dd.units[index].index > DataSetDef.NONINDEX)
                {
                    ret = CheckSkillId(dd.units[index].skills.skills,
                                        checkActive,
                                        checkCount,
                                        chkstr2).Count > 0 ? true : false;

                    // The first unit with a match ends the search.
                    if(ret)
                    {
                        break;
                    }
                }
            }
        }
    }

    // Stays false when every array is null or empty, or when pd and dd are both null.
    return ret;
}

//-------------------------------------------------------------------
public SkillBase CheckSkillPartyDivisionRetSB(DataSet.PartyData      pd,
                                                DataSet.DivisionData    dd,
                                                string[]                chkstr0,
                                                string[]                chkstr1,
                                                string[]                chkstr2,
                                                out DataSet.PartyData   retpd,
                                                out DataSet.DivisionData    retdd,
                                                bool                    checkActive=true,
                                                bool                    checkCount=true
                                                )
{
    // Uses the reverse order of CheckSkillPartyDivision: the division (leading unit, then other
    // units) first, and the party only if the division has no match. It returns the first matching
    // skill and reports where it came from through retpd or retdd.
    List<SkillBase>    sbl = null;

    // Both outs start as null, so when nothing matches both stay null.
    retpd   = null;
    retdd   = null;

    // The division is searched only when dd and chkstr1 are both usable. chkstr2 alone never
    // triggers the division search.
    if(dd != null && chkstr1!=null && chkstr1.Length > 0 )
    {
        sbl = CheckSkillId(dd.units[0].skills.skills,
                            checkActive,
                            checkCount,
                            chkstr1);

        // An empty result from the leading unit moves the search on to the other units.
        if(sbl == null || sbl.Count == 0)
        {
            // The other units are searched only when chkstr2 has ids.
            if(chkstr2!=null && chkstr2.Length > 0)
            {
                // Slot 0 is left out because it was searched with chkstr1.
                for(int index=1; index<DataSetDef.DIVISIONDATASET_UNITS; index++)
                {
                    // Empty or NONINDEX slots are skipped.
                    if(dd.units[index] != null && dd.units[index].index > DataSetDef.NONINDEX)
                    {
                        sbl = CheckSkillId(dd.units[index].skills.skills,
                                            checkActive,
                                            checkCount,
                                            chkstr2);

                        // Stops at the first unit that yields a match.
                        if(sbl != null && sbl.Count > 0)
                        {
                            break;
                        }
                    }
                }
            }
        }
    }

    // The party is consulted only when the whole division gave nothing.
    if(sbl == null || sbl.Count == 0)
    {
        if(pd != null && chkstr0!=null && chkstr0.Length > 0)
        {
            sbl = CheckSkillId(pd.skills.skills,
                                checkActive,
                                checkCount,
                                chkstr0);

            // retpd is set only when the party actually matched.
            if(sbl != null && sbl.Count > 0)
            {
                retpd   = pd;
            }
        }
    }
    else
    {
        // retdd is the whole division even when the match came from unit 1 or higher, so callers
        // cannot tell which unit held the skill.
        retdd = dd;
    }

    // Only the first match is returned, in the order GetSkillId produced for the owner that
    // matched.
    return sbl != null && sbl.Count > 0 ? sbl[0] : null;
}

//-------------------------------------------------------------------
public List<SkillBase> CheckSkillPartyDivisionRetSBAll(DataSet.PartyData      pd,
                                                        DataSet.DivisionData    dd,
                                                        string[]                chkstr0,
                                                        string[]                chkstr1,
                                                        string[]                chkstr2,
                                                        bool                    checkActive=true,
                                                        bool                    checkCount=true
                                                        )
{
    // Collects every match instead of stopping at the first. The list is built lazily, so the
    // method returns null rather than an empty list when nothing matches.
    List<SkillBase>    sbl = null;
    List<SkillBase> sbl2    = null;

    if(dd != null && chkstr1!=null && chkstr1.Length > 0 )
    {
        sbl2 = CheckSkillId(dd.units[0].skills.skills,
                            checkActive,
                            checkCount,
                            chkstr1);

        if(sbl2 != null && sbl2.Count > 0)
        {
            // The list is created on the first non-empty result.
            sbl = sbl ?? new List<SkillBase>();
            sbl.AddRange(sbl2);
        }

        // All other units are scanned whether or not the leading unit matched, since this method
        // gathers everything. These scans run only inside the dd and chkstr1 guard.
        for(int index=1; index<DataSetDef.DIVISIONDATASET_UNITS; index++)
        {
            if(dd.units[index] != null && dd.units[index].index > DataSetDef.NONINDEX)
            {
                // chkstr2 is passed straight through as the params array.
                sbl2 = CheckSkillId(dd.units[index].skills.skills,
                                    checkActive,
                                    checkCount,
                                    chkstr2);

                if(sbl2 != null && sbl2.Count > 0)
                {
                    sbl = sbl ?? new List<SkillBase>();
                    sbl.AddRange(sbl2);
                }
            }
        }
    }

    // The party is added last, so the result lists the leading unit, then units 1 and up, then the
    // party.
    if(pd != null && chkstr0!=null && chkstr0.Length > 0)
    {
        sbl2 = CheckSkillId(pd.skills.skills,
                            checkActive,
                            checkCount,
                            chkstr0);

        if(sbl2 != null && sbl2.Count > 0)
        {
            sbl = sbl ?? new List<SkillBase>();
            sbl.AddRange(sbl2);
        }
    }

    // Null when no source produced a match.
    return sbl;
}


//-------------------------------------------------------------------
public bool CheckYobou(DataSet.PartyData pd, DataSet.DivisionData dd, out SkillBase sb)
{
    // The party is checked for SC027, the leading unit for AB011 or SC027, and the other units for
    // AB011.
    string[]    chkstr0 = new string[]{"SC027"};
    string[]    chkstr1 = new string[]{"AB011","SC027"};
    string[]    chkstr2 = new string[]{"AB011"};

    DataSet.PartyData retpd;
    DataSet.DivisionData retdd;

    bool ret = false;

    // Division first, then party. The defaults already require execActive and a count above zero.
    sb = CheckSkillPartyDivisionRetSB(pd, dd, chkstr0, chkstr1, chkstr2, out retpd, out retdd);

    // In addition, useCount must be above zero. sb is still handed back through the out parameter
    // when this test fails.
    if(sb != null && sb.useCount > 0 && sb.count > 0)
    {
        // Both branches give true. A non-null sb always comes with either retdd or retpd set, so
        // ret is true exactly when a found skill has positive useCount and count.
        if(retdd != null)
        {
            ret = true;
        }
        else if(retpd != null)
        {
            ret = true;
        }
    }

    // sb may be non-null while the result is false, when its useCount is zero.
    return ret;
}

//-------------------------------------------------------------------
public bool CheckMuteki(DataSet.PartyData pd, DataSet.DivisionData dd, out SkillBase sb)
{
    // Same structure as CheckYobou with SC028 and AB012: the party is checked for SC028, the
    // leading unit for both ids, and the other units for AB012.
    string[]    chkstr0 = new string[]{"SC028"};
    string[]    chkstr1 = new string[]{"AB012","SC028"};
    string[]    chkstr2 = new string[]{"AB012"};

    DataSet.PartyData retpd;
    DataSet.DivisionData retdd;

    bool ret = false;

    // Returns the first division match, otherwise the party match.
    sb = CheckSkillPartyDivisionRetSB(pd, dd, chkstr0, chkstr1, chkstr2, out retpd, out retdd);

    // Requires positive useCount and count on the skill that was found.
    if(sb != null && sb.useCount > 0 && sb.count > 0)
    {
        // Either source yields true.
        if(retdd != null)
        {
            ret = true;
        }
        else if(retpd != null)
        {
            ret = true;
        }
    }

    // sb is returned through the out parameter whatever the result.
    return ret;
}

//-------------------------------------------------------------------
public bool CheckAntiYobou(DataSet.PartyData pd, DataSet.DivisionData dd, SkillsControl sc)
{
    // Only chkstr0 and chkstr1 reach the division search below. chkstr2 is used against sc.
    string[]    chkstr0 = new string[]{"AC007"};
    string[]    chkstr1 = new string[]{"AC007"};
    string[]    chkstr2 = new string[]{"SA007"};

    DataSet.PartyData retpd;
    DataSet.DivisionData retdd;

    bool ret = false;

	// The given SkillsControl is checked first for an active SA007 with a count above zero.
	List<SkillBase> sb = CheckSkillId(sc,
					                            true,
					                            true,
					                            chkstr2);

	// A match on sc settles the result without looking at the party or division.
	if(sb!= null && sb.Count > 0)
	{
		ret = true;
	}
	else
	{
		// Passing null as the party array means the party is never searched. chkstr0 goes to the
		// leading unit and chkstr1 to the other units, both holding AC007.
		SkillBase sb2 = CheckSkillPartyDivisionRetSB(pd, dd, null, chkstr0, chkstr1, out retpd, out retdd);

		// The result depends only on whether an owner was reported, not on the skill's useCount.
		if(retdd != null)
		{
			ret = true;
		}
		else if(retpd != null)
		{
			ret = true;
		}
	}

    // True when sc or any division unit has the id in the required state.
    return ret;
}

//-------------------------------------------------------------------
public bool CheckSC018(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    // SC018 is the only id checked, for the party and for every unit.
    string[]    chkstr0 = new string[]{"SC018"};
    bool        ret     = false;

// パーティデータスキルチェック
    if(pd != null && CheckSkillId(pd.skills.skills,
                            true,
                            false,
                            chkstr0).Count > 0)
    {
        ret = true;
    }
    else if(dd != null)
    {
        // Starts at 0, so the leading unit is checked with the same id as the other units.
        for(int index=0; index<DataSetDef.DIVISIONDATASET_UNITS; index++)
        {
            if(dd.units[index] != null && dd.units[index].index > DataSetDef.NONINDEX)
            {
                // The first unit with an active SC018 ends the search.
                if(CheckSkillId(dd.units[index].skills.skills,
                                    true,
                                    false,
                                    chkstr0).Count > 0)
                {
                    ret = true;
                    break;
                }
            }
        }
    }

    return  ret;
}


//-------------------------------------------------------------------
public bool CheckSC062(DataSet.PartyData pd, int subVal = -1)
{
    bool        ret     = false;

    if(pd != null)
    {
        // Delegates to the SkillsControl overload. A null party gives false.
        ret = CheckSC062(pd.skills.skills, subVal);
    }

    return  ret;
}

//-------------------------------------------------------------------
public bool CheckSC062(DataSet.UnitData ud, int subVal = -1)
{
    bool        ret     = false;

    if(ud != null)
    {
        // Same delegation, for a unit's own skills.
        ret = CheckSC062(ud.skills.skills, subVal);
    }

    return  ret;
}

//-------------------------------------------------------------------
public bool CheckSC062(SkillsControl sc, int subVal = -1)
{
    // Both ids are queried, but only an active SC062 entry can make the result true.
    string[] ids = new string[]{"AC049", "SC062"};
    bool        ret     = false;

// スキルチェック
    List<SkillBase> ret2 = CheckSkillId(sc,
                            true,
                            false,
                            ids);

    // CheckSkillId never returns null. The null test here only guards the local.
    if ((ret2 != null) && (ret2.Count > 0))
    {
        // When both ids match, only the first SC062 entry is considered.
        SkillBase target = ret2.Find((a) => a.id == "SC062");
        if (target != null)
        {
            // A value of zero or less leaves the skill untouched and returns false.
            if (target.value > 0)
            {
                // Using the skill sets both power and value to 0, so a second call returns false.
                // For example, value 3 gives true once, and the next call finds value 0.
                target.power = target.value = 0;
                ret = true;
            }
        }
    }

    return  ret;
}

//-------------------------------------------------------------------
public bool CheckInfallible(DataSet.PartyData pd, DataSet.DivisionData dd, SkillsControl asdsc)
{
    // chkstr3 is for the ability SkillsControl. The other three arrays drive the party and
    // division search.
    string[]    chkstr0 = new string[]{"SC006"};
    string[]    chkstr1 = new string[]{"AC002","SC006"};
    string[]    chkstr2 = new string[]{"AC002"};
    string[]    chkstr3 = new string[]{"SA003"};
    bool        ret     = false;

// アビリティスキルチェック
    if(asdsc != null)
    {
        // The ability controls are checked first, for an active SA003 with a count above zero.
        ret = CheckSkillId(asdsc,
                            true,
                            true,
                            chkstr3).Count > 0 ? true : false;
    }

// パーティ・ディビジョンスキルチェック
    if(!ret)
    {
        // Party, then leading unit, then other units, with checkActive and checkCount both on.
        ret = CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
    }

    return  ret;
}

//-------------------------------------------------------------------
public bool CheckSC031(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SC031"};
    string[]    chkstr1 = new string[]{"AC028","SC031"};
    string[]    chkstr2 = new string[]{"AC028"};

    // Passing null as the third array limits the search to the party and the division's leading
    // unit.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, null);
}

//-------------------------------------------------------------------
public bool CheckSE002(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    // The party is checked for SE002 and the leading unit for SC031.
    string[]    chkstr0 = new string[]{"SE002"};
    string[]    chkstr1 = new string[]{"SC031"};

    // The other units are not searched.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, null);
}

//-------------------------------------------------------------------
public bool CheckSE007(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SE007"};
    string[]    chkstr1 = new string[]{"SE007"};

    // SE007 is looked for on the party and the leading unit only.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, null);
}
//-------------------------------------------------------------------
public bool CheckFly(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    // The party and leading unit are checked for either id, and the other units for AB002 only.
    string[]    chkstr0 = new string[]{"AB002","SC011"};
    string[]    chkstr1 = new string[]{"AB002","SC011"};
    string[]    chkstr2 = new string[]{"AB002"};

    // All three tiers are searched, stopping at the first match.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
}

//-------------------------------------------------------------------
public bool CheckHide(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    // Same layout as CheckFly with AB003 and SC012.
    string[]    chkstr0 = new string[]{"AB003","SC012"};
    string[]    chkstr1 = new string[]{"AB003","SC012"};
    string[]    chkstr2 = new string[]{"AB003"};

    // Searched in the standard order: party, leading unit, other units.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
}

//-------------------------------------------------------------------
public bool CheckRangeAttack(DataSet.PartyData pd, DataSet.DivisionData dd, SkillsControl asdsc)
{
    string[]    chkstr0 = new string[]{"AC004","SC009"};
    string[]    chkstr1 = new string[]{"AC004","SC009"};
    string[]    chkstr2 = new string[]{"AC004"};
    string[]    chkstr3 = new string[]{"SA005"};

	// With a null asdsc, CheckSkillId returns an empty list, so the check falls through to the
	// party and division.
	List<SkillBase> sb = CheckSkillId(asdsc,
					                            true,
					                            true,
					                            chkstr3);

    // An active SA005 with a count above zero on asdsc answers true at once. Otherwise the
    // three-tier search decides.
    return  sb != null && sb.Count>0 ?
		              true :
              		  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
}

//-------------------------------------------------------------------
public bool CheckFind(DataSet.PartyData pd, DataSet.DivisionData dd, SkillsControl asdsc)
{
    string[]    chkstr0 = new string[]{"AC005","SC010"};
    string[]    chkstr1 = new string[]{"AC005","SC010"};
    string[]    chkstr2 = new string[]{"AC005"};
    string[]    chkstr3 = new string[]{"SA006"};

	// The ability controls are checked for SA006 first.
	List<SkillBase> sb = CheckSkillId(asdsc,
					                            true,
					                            true,
					                            chkstr3);

    // The party and division are searched only if the ability check found nothing.
    return  sb != null && sb.Count>0 ?
              true :
			CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
}

//-------------------------------------------------------------------
public bool CheckSE009(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SE009"};
    string[]    chkstr1 = new string[]{"SE009"};

    // Only the party and leading unit are searched for SE009.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, null);
}

//-------------------------------------------------------------------
public bool CheckSA009(DataSet.PartyData pd, DataSet.DivisionData dd, SkillsControl asdsc)
{
    // The same id, SA009, is looked for in the ability controls, the party and the leading unit,
    // and AC009 on the other units.
    string[]    chkstr0 = new string[]{"SA009"};
    string[]    chkstr1 = new string[]{"AC009","SA009"};
    string[]    chkstr2 = new string[]{"AC009"};
    string[]    chkstr3 = new string[]{"SA009"};

	// The ability controls come first.
	List<SkillBase> sb = CheckSkillId(asdsc,
					                            true,
					                            true,
					                            chkstr3);

    // Falls back to the standard three-tier search.
    return  sb != null && sb.Count>0 ?
              true :
              CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
}

//-------------------------------------------------------------------
public bool CheckSA010(DataSet.PartyData pd, DataSet.DivisionData dd, SkillsControl asdsc)
{
    string[]    chkstr0 = new string[]{"SA010"};
    string[]    chkstr1 = new string[]{"AC010","SA010"};
    string[]    chkstr2 = new string[]{"AC010"};
    string[]    chkstr3 = new string[]{"SA010"};

	// Same pattern as CheckSA009, for SA010 and AC010.
	List<SkillBase> sb = CheckSkillId(asdsc,
					                            true,
					                            true,
					                            chkstr3);

    return  sb != null && sb.Count>0 ?
              true :
              CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
}

//-------------------------------------------------------------------
public bool CheckSA011(DataSet.PartyData pd, DataSet.DivisionData dd,SkillsControl asdsc)
{
    string[]    chkstr0 = new string[]{"SA011"};
    string[]    chkstr1 = new string[]{"AC011","SA011"};
    string[]    chkstr2 = new string[]{"AC011"};
    string[]    chkstr3 = new string[]{"SA011"};

	// Same pattern, for SA011 and AC011.
	List<SkillBase> sb = CheckSkillId(asdsc,
					                            true,
					                            true,
					                            chkstr3);

    return  sb != null && sb.Count>0 ?
              true :
              CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
}

//-------------------------------------------------------------------
public bool CheckSA012(DataSet.PartyData pd, DataSet.DivisionData dd, SkillsControl asdsc)
{
    string[]    chkstr0 = new string[]{"SA012"};
    string[]    chkstr1 = new string[]{"AC012","SA012"};
    string[]    chkstr2 = new string[]{"AC012"};
    string[]    chkstr3 = new string[]{"SA012"};

	// Same pattern, for SA012 and AC012.
	List<SkillBase> sb = CheckSkillId(asdsc,
					                            true,
					                            true,
					                            chkstr3);

    return  sb != null && sb.Count>0 ?
              true :
              CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
}


//-------------------------------------------------------------------
public bool CheckDeadly(DataSet.PartyData pd, DataSet.DivisionData dd, SkillsControl asdsc)
{
    string[]    chkstr0 = new string[]{"SC005"};
    string[]    chkstr1 = new string[]{"AC001","SC005"};
    string[]    chkstr2 = new string[]{"AC001"};
    // The ability controls are checked for SA002, which differs from every id in the party and
    // division arrays.
    string[]    chkstr3 = new string[]{"SA002"};
    bool        ret     = false;

// アビリティスキルチェック
    if(asdsc != null)
    {
        // Runs only when asdsc is given.
        ret = CheckSkillId(asdsc,
                            true,
                            true,
                            chkstr3).Count > 0 ? true : false;
    }

// パーティ・ディビジョンスキルチェック
    if(!ret)
    {
        // Runs only when the ability check found nothing.
        ret = CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
    }
    return  ret;
}

//-------------------------------------------------------------------
public bool CheckAscertain(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"AC023","SC014"};
    string[]    chkstr1 = new string[]{"AC023","SC014"};
    string[]    chkstr2 = new string[]{"AC023"};

    // Searched in the standard order with AC023 and SC014.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
}

//-------------------------------------------------------------------
public bool CheckGap(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SE018"};
    string[]    chkstr1 = new string[]{"SE018"};
    // A null third array means the other units are never searched.
    string[]    chkstr2 = null;

    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
}

//-------------------------------------------------------------------
public bool CheckBlockSkill(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"AC019","SC002"};
    string[]    chkstr1 = new string[]{"AC019","SC002"};
    string[]    chkstr2 = new string[]{"AC019"};

    // AC019 and SC002 are checked for the party and the leading unit, and AC019 alone for the
    // other units.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
}


//-------------------------------------------------------------------
public bool CheckResistSkill(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SE006"};
    string[]    chkstr1 = new string[]{"SE006"};
    // SE006 is checked for the party and the leading unit only.
    string[]    chkstr2 = null;

    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
}

//-------------------------------------------------------------------
public bool CheckSE001(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SE001"};
    string[]    chkstr1 = new string[]{"SE001"};

    // SE001 is checked for the party and the leading unit.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, null);
}

//-------------------------------------------------------------------
public bool CheckSE003(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SE003"};
    string[]    chkstr1 = new string[]{"SE003"};

    // SE003 is checked for the party and the leading unit.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, null);
}

//-------------------------------------------------------------------
public bool CheckSE008(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SE008"};
    string[]    chkstr1 = new string[]{"SE008"};
    // SE008 is checked for the party and the leading unit.
    string[]    chkstr2 = null;

    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, chkstr2);
}

//-------------------------------------------------------------------
// ガード・かばう状態
public SkillBase CheckSC025(DataSet.PartyData pd, DataSet.DivisionData dd, int scope = (int)BattleDef.Switch.Hold)
{
    string[]    chkstr0 = new string[]{"SC025"};
    string[]    chkstr1 = new string[]{"AB009","SC025"};
    string[]    chkstr2 = new string[]{"AB009"};

    DataSet.PartyData retpd;
    DataSet.DivisionData retdd;

    SkillBase   ret     = null;
    SkillBase   ret2    = null;

    // Finds an active SC025 or AB009 with a count above zero, with the division searched before
    // the party.
    ret = CheckSkillPartyDivisionRetSB(pd, dd, chkstr0, chkstr1, chkstr2, out retpd, out retdd);

    if(ret != null)
    {
        // The hold scopes (Hold, HoldParty, HoldEx) keep the skill and return it only while it has
        // uses left. Any other scope removes it.
        if(scope == (int)BattleDef.Switch.Hold ||
            scope == (int)BattleDef.Switch.HoldParty ||
            scope == (int)BattleDef.Switch.HoldEx)
        {
            // A found skill with useCount zero gives null even under a hold scope.
            if(ret.useCount > 0)
            {
                ret2 = ret;
            }
        }
        else
        {
            // Outside the hold scopes, AB009 and SC025 are deleted from the party and from every
            // filled division unit, and their selections are cleared. The method then returns
            // null.
            DelSkillsRate(pd,
                            dd,
                            1000,
                            -1,
                            chkstr1);
        }
    }

    // Null when nothing was found, when useCount ran out, or when the skill was deleted.
    return  ret2;
}

//-------------------------------------------------------------------
// かばう状態を確認
public SkillBase CheckSC026(DataSet.PartyData pd, DataSet.DivisionData dd, out DataSet.PartyData retpd, out DataSet.DivisionData retdd)
{
    string[]    chkstr0 = new string[]{"SC026"};
    string[]    chkstr1 = new string[]{"AB010","SC026"};
    string[]    chkstr2 = new string[]{"AB010"};

    // Returns the first division or party match for SC026 or AB010, and reports through retpd or
    // retdd which one held it.
    SkillBase   ret     = CheckSkillPartyDivisionRetSB(pd, dd, chkstr0, chkstr1, chkstr2, out retpd, out retdd);

    return  ret;
}

//-------------------------------------------------------------------
public bool CheckSC030(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SC030"};
    string[]    chkstr1 = new string[]{"AC027","SC030"};
    string[]    chkstr2 = new string[]{"AC027"};

    // Only the party and leading unit are searched.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, null);
}

//-------------------------------------------------------------------
public bool CheckSC032(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SC032"};
    string[]    chkstr1 = new string[]{"AB014","SC032"};
    string[]    chkstr2 = new string[]{"AB014"};

    // Only the party and leading unit are searched.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, null);
}

//-------------------------------------------------------------------
public bool CheckSC033(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SC033"};
    string[]    chkstr1 = new string[]{"AB015","SC033"};
    string[]    chkstr2 = new string[]{"AB015"};

    // Only the party and leading unit are searched.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, null);
}

//-------------------------------------------------------------------
public bool CheckSC034(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SC034"};
    string[]    chkstr1 = new string[]{"AB016","SC034"};

    // The party is checked for SC034 and the leading unit for AB016 or SC034.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, null);
}

//-------------------------------------------------------------------
public bool CheckSC035(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SC035"};
    string[]    chkstr1 = new string[]{"AB017","SC035"};

    // The party is checked for SC035 and the leading unit for AB017 or SC035.
    return  CheckSkillPartyDivision(pd, dd, chkstr0, chkstr1, null);
}

//-------------------------------------------------------------------
public int CheckSC034035Order(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    // chkstr2 holds the ids that map to result 0. Any other matched id maps to 1.
    string[]    chkstr0 = new string[]{"AB016","AB017"};
    string[]    chkstr1 = new string[]{"SC034","SC035"};
    string[]    chkstr2 = new string[]{"AB016","SC034"};

    // When the party holds SC034 or SC035, the division is not searched at all.
    List<SkillBase> sbl = pd.skills.skills.GetSkillId(chkstr1);

    if(sbl.Count == 0)
    {
        // Iterates over dd.units.Count and includes slot 0, collecting AB016 and AB017 from every
        // filled unit.
        for(int index=0; index<dd.units.Count; index++)
        {
            if(dd.units[index] == null || dd.units[index].index <= DataSetDef.NONINDEX)
            {
                continue;
            }
            sbl.AddRange(dd.units[index].skills.skills.GetSkillId(chkstr0));
        }

        // The leading unit's SC034 and SC035 are appended last, so they decide the result whenever
        // the leading unit has either one.
        sbl.AddRange(dd.units[0].skills.skills.GetSkillId(chkstr1));
    }

    if(sbl.Count > 0)
    {
        // The last collected entry decides the result. For example, with AB017 on unit 2 and SC034
        // on the leading unit, the list ends with SC034, so the result is 0.
        return System.Linq.Enumerable.Contains(chkstr2,sbl[sbl.Count-1].id) ? 0 : 1;
    }
    // NONINDEX signals that none of the four ids was found.
    return  DataSetDef.NONINDEX;
}

//-------------------------------------------------------------------
public SkillBase CheckSF001(DataSet.PartyData pd, DataSet.DivisionData dd)
{
    string[]    chkstr0 = new string[]{"SF001"};
    string[]    chkstr1 = new string[]{"SF001"};
    string[]    chkstr2 = new string[]{"SF001"};
    DataSet.PartyData retpd;
    DataSet.DivisionData retdd;

    // Both flags are false, so SF001 matches whether or not it is active and whatever its count.
    SkillBase   ret     = CheckSkillPartyDivisionRetSB(pd, dd, chkstr0, chkstr1, chkstr2, out retpd, out retdd, false, false);

    // Logs the unique values of the party and division and whether SF001 was found.
    Debug.Log("CheckSF001()    " + pd.unique + "    " + dd.unique);
    Debug.Log(ret==null?"SF001なし":"SF001あり");

    return  ret;
}


//-------------------------------------------------------------------
public void SubUseCount(SkillBase sb, int subcount = 1)
{
    // A null skill is ignored.
    if(sb!=null)
    {
        // Floors useCount at 0. For example, useCount 3 with subcount 1 gives 2, and useCount 1
        // with subcount 2 gives 0.
        sb.useCount = sb.useCount <= subcount ? 0 : sb.useCount - subcount;

        // Once no uses remain, the skill is deactivated and its power, value, count and useCount
        // are all set to 0.
        if(sb.useCount <= 0)
        {
            InactiveSkillBase(sb, 0, 0, 0, 0);
        }
    }
}

//-------------------------------------------------------------------
private void InactiveSkillBase(SkillBase sb, int pow, int val, int cnt, int useCnt)
{
    // Always deactivates the skill. Each argument of -1 or lower keeps the current field, and any
    // other value overwrites it.
    sb.execActive = false;
    // For example, InactiveSkillBase(sb, -1, 0, -1, -1) clears only value.
    sb.power    = pow <= -1 ? sb.power : pow;
    sb.value    = val <= -1 ? sb.value : val;
    sb.count    = cnt <= -1 ? sb.count : cnt;
    sb.useCount = useCnt <= -1 ? sb.useCount : useCnt;
}

//-------------------------------------------------------------------
public bool DeCSkillValueCount(SkillBase sb, int scope)
{
    // Always returns false. The effect is entirely on sb.
    bool    ret = false;

    // Under a hold scope, value is used up one step at a time. Any other scope ends the skill at
    // once.
    if(scope == (int)BattleDef.Switch.Hold ||
        scope == (int)BattleDef.Switch.HoldParty ||
        scope == (int)BattleDef.Switch.HoldEx)
    {
        if(sb != null)
        {
            // Decreases value by one, with a floor of 0. For example, value 2 becomes 1 and the
            // skill stays active, while value 1 becomes 0 and the next call deactivates it.
            sb.value = sb.value > 0 ? sb.value -=1 : 0;
            // Ends the skill once value reaches zero.
            CheckEndSkillValueCount(sb);
        }
    }
    else
    {
        // A non-hold scope zeroes value and count and deactivates the skill, but leaves useCount
        // and power unchanged.
        sb.value    = 0;
        sb.execActive = false;
        sb.count    = 0;
        ret         = false;
    }

    return  ret;
}

//-------------------------------------------------------------------
public void CheckEndSkillValueCount(SkillBase sb)
{
    // Values of zero or less are clamped to 0. The skill is then deactivated and its count zeroed,
    // while useCount and power stay as they were.
    if(sb.value <= 0)
    {
        sb.value    = 0;
        sb.execActive = false;
        sb.count    = 0;
    }
}

//-------------------------------------------------------------------
public int CalcBarrierSkillPower(int hpMax, int skillPower)
{
    // skillPower is read as per-mille of hpMax. For example, hpMax 2500 with skillPower 200 gives
    // 500000 / 1000 = 500. Multiplying first keeps precision, integer division truncates, and the
    // product must fit in an int.
    return  (skillPower * hpMax / 1000);
}


//-------------------------------------------------------------------
public void CheckBarrierSkill(List<DataSet.UnitData> toUnit,
                                List<DataSet.DivisionData> toDiv,
                                out List<DataSet.UnitData> toUnit2,
                                out List<DataSet.DivisionData> toDiv2,
                                string  chkId = null,
                                int     pow = -1)
{
    // chktype 1 lets every target through. chktype 2 applies the barrier rules to each target.
    int chktype = 0;
    List<DataSet.UnitData>  checktgt = null;

    // Both outputs are always non-null lists, which are empty when there are no targets.
    toUnit2 = new List<DataSet.UnitData>();
    toDiv2  = new List<DataSet.DivisionData>();

    // Explicit units take priority. The divisions are used only when toUnit is null or empty.
    if(toUnit != null && toUnit.Count > 0)
    {
        checktgt = toUnit;
    }
    else if(toDiv != null && toDiv.Count > 0)
    {
        checktgt = new List<DataSet.UnitData>();
        for(int index=0; index<toDiv.Count; index++)
        {
            // Each division is represented by its leading unit.
            checktgt.Add(toDiv[index].units[0]);
        }
    }

    if(checktgt != null && checktgt.Count > 0)
    {
        // The barrier rules apply only when the incoming skill id is one of the barrier ids.
        if(!StringExtensions.IsEmpty(chkId) && idlist_Barrier.Contains(chkId))
        {
            chktype = 2;
        }
        else
        {
            chktype = 1;
        }

        for(int index=0; index<checktgt.Count; index++)
        {
            // Finds the first barrier skill already on the target, if there is one.
            SkillBase sb = checktgt[index].skills.skills.skill.Find((a)=>idlist_Barrier.Contains(a.id));

            if(chktype == 2)
            {
                if(sb != null)
                {
                    // An existing barrier is replaced only by a strictly stronger one. For
                    // example, an existing power of 300 with pow 400 clears it and keeps the
                    // target, while pow 300, or -1, drops the target.
                    if(pow != -1 && pow > sb.power)
                    {
                        // The removal happens only when the division's barrier HP has already
                        // reached 0 or less.
                        DelBarrierSkillAll(checktgt[index].DIVISION);
                        // toDiv2 receives the unit's own DIVISION, not the entry from toDiv.
                        toUnit2.Add(checktgt[index]);
                        toDiv2.Add(checktgt[index].DIVISION);
                    }
                }
                else
                {
                    // A target that has no barrier always accepts one.
                    toUnit2.Add(checktgt[index]);
                    toDiv2.Add(checktgt[index].DIVISION);
                }
            }
            else
            {
                // A skill that is not a barrier leaves every target eligible.
                toUnit2.Add(checktgt[index]);
                toDiv2.Add(checktgt[index].DIVISION);
            }
        }
    }
}


//-------------------------------------------------------------------
public void DelBarrierSkillAll(DataSet.DivisionData dd)
{
    // Barrier skills are removed only after the division's barrier HP is used up, and only from
    // the leading unit.
    if(dd!=null && dd.hp.barrier <= 0)
    {
        dd.units[0].skills.skills.Del(idlist_Barrier.ToArray());
    }
}

//-------------------------------------------------------------------
public List<SkillBase> GetPostSkillSC021(SkillsControl sc)
{
    // Works on a copy of the list, so idlist_PostSkill_1 itself is never changed.
    List<string>    checkId = new List<string>();
    checkId.AddRange(idlist_PostSkill_1);
    // Returns the active entries of those ids that have a count above zero.
    return  CheckSkillId(sc, true, true, checkId.ToArray());
}

//-------------------------------------------------------------------
public List<SkillBase> GetPostSkill(SkillsControl sc)
{
    // Merges both post-skill lists, with list 2's ids first.
    List<string>    checkId = new List<string>();
    checkId.AddRange(idlist_PostSkill_2);
    checkId.AddRange(idlist_PostSkill_3);
    return  CheckSkillId(sc, true, true, checkId.ToArray());
}

//-------------------------------------------------------------------
public List<bool> GetPrePostSkillCheck(SkillsControl sc)
{
    // Returns 20 flags, all false at first. Flag n becomes true when sparr[n] is active with a
    // count above zero, so flags 6 to 19 always stay false.
    List<bool>  ret     = DataSetDef.SetInitialize<bool>(20, false);
    List<string>    sparr   = new List<string>(){
        "SE002",    // 窮鼠猫を噛む
        "SE006",    // 抗する者
        "SE008",    // 戦慄の訪れ
        "SE009",    // 舔装の代償
        "SE021",    // 守の壁上の虎
        "SE022"};   // 攻の風前の狼

    // Only active skills with a count above zero set a flag.
    List<SkillBase> sbl     = CheckSkillId(sc, true, true, sparr.ToArray());

    if(sbl != null && sbl.Count > 0)
    {
        for(int index=0; index<sbl.Count; index++)
        {
            // The flag position is the id's position in sparr. For example, a match on SE008 sets
            // ret[2].
            int n = sparr.FindIndex((a) => a == sbl[index].id);
            if(n > -1)
            {
                ret[n] = true;
            }
        }
    }

    return  ret;
}

//-------------------------------------------------------------------
public List<SkillBase> GetPreSkill(SkillsControl sc)
{
    List<string>    checkId = new List<string> {
        "AB005",
        "SC020"};

    // Returns the active entries of AB005 or SC020 that have a count above zero.
    return  CheckSkillId(sc, true, true, checkId.ToArray());
}

//-------------------------------------------------------------------
public List<SkillBase> GetSuicideSkill(SkillsControl sc)
{
    List<string>    checkId = new List<string> {
        "AC028",
        "SC031"};

    // Returns the active entries of AC028 or SC031 that have a count above zero.
    return  CheckSkillId(sc, true, true, checkId.ToArray());

}


//-------------------------------------------------------------------
public void DelSkillsRate(DataSet.PartyData pd,
                                    DataSet.DivisionData dd,
                                    int rate,
                                    int cnt,
                                    params string[] delId)
{
    // A single roll decides the whole call. Deletion happens only when Rand1000() is below rate.
    bool    checkRate = DataSetDef.Rand1000() >= rate ? false : true;

    if(checkRate)
    {
        if(pd != null)
        {
            // After a successful roll, the inner call is given 1000 and -1, so every matching
            // entry on the party is removed without a second limit on the count.
            DelSkillsRate(pd.skills.skills, 1000, -1, delId);
            for(int index=0; index<delId.Length; index++)
            {
                // Each deleted id's selection is also cleared on the party's work.
                pd.work.ClearSelect(delId[index]);
            }
        }
        if(dd != null)
        {
            // Visits every filled unit, including the leading one.
            for(int index=0; index<dd.units.Count; index++)
            {
                if(dd.units[index] == null || dd.units[index].index <= DataSetDef.NONINDEX)
                {
                    continue;
                }
                // All matching entries are deleted from each unit.
                DelSkillsRate(dd.units[index].skills.skills, 1000, -1, delId);
            }
            for(int index=0; index<delId.Length; index++)
            {
                // The division's work is cleared once per id, after all units are processed.
                dd.work.ClearSelect(delId[index]);
            }
        }
    }
}

//-------------------------------------------------------------------
public void DelSkillsRate(SkillsControl sc, int rate, int cnt, params string[] delId)
{
    // Does nothing for a null or empty control or an empty id list.
    if(sc != null && sc.skill != null && sc.skill.Count > 0 && delId.Length > 0)
    {
        // A rate of RATE1000 or more skips the roll. Otherwise the deletion happens only when
        // Rand1000() is below rate.
        if(rate >= DataSetDef.RATE1000 || DataSetDef.Rand1000() < rate)
        {
            // c counts matches across all ids together, and a cnt of -1 means no limit.
            int c = 0;
            List<int> delc = new List<int>();

            for(int did=0; did<delId.Length; did++)
            {
                for(int index=0; index<sc.skill.Count; index++)
                {
                    if(sc.skill[index].id == delId[did])
                    {
                        delc.Add(index);
                        // The break leaves only the inner loop, so once c reaches cnt each later
                        // id still records its first match. For example, cnt 1 with ids [A, B],
                        // each appearing twice, marks one A and one B.
                        if(cnt > -1 && (++c >= cnt))
                        {
                            break;
                        }
                    }
                }
            }

            // Indices are deleted from highest to lowest, so each removal leaves the lower indices
            // still waiting for deletion in place.
            delc.Sort();
            for(int index=delc.Count-1; index>=0; index--)
            {
                sc.Del(delc[index]);
            }
        }
    }
}

//-------------------------------------------------------------------
public void CheckSkillSC016(DataSet.DivisionData dd)
{
    // The leading unit is checked first for an active SC016 with a count above zero.
    List<SkillBase> ret = CheckSkillId(dd.units[0].skills.skills,
                                        true,
                                        true,
                                        "SC016");
    if(ret.Count > 0)
    {
        // Only the first match is executed, and its count is then set to 0.
        ret[0].execCalac();
        ret[0].SetCount(0);
    }
    else
    {
        // Falls back to the owning party. A division that is not the player's looks up the enemy
        // party at partyIndex in the saved data.
        DataSet.PartyData pd = dd.dominion != PartyDef.DOMINION.PLAYER ?
                                                UserDataSet.Save.partys.enemy[dd.partyIndex]
                                                : UserDataSet.Save.partys.player;

        // The same id and the same flags are used on the party's skills.
        ret = CheckSkillId(pd.skills.skills,
                                        true,
                                        true,
                                        "SC016");
        if(ret.Count > 0)
        {
            // As with the unit, the first match is executed and its count set to 0.
            ret[0].execCalac();
            ret[0].SetCount(0);
        }
    }
}

//-------------------------------------------------------------------
public bool CheckCount(SkillBase sb, DataSet.UnitData ud)
{
    // Matches any id that contains AB anywhere, not only as a prefix. Every other id passes at
    // once.
    if(sb.id.Contains("AB"))
    {
        // countIndex is recorded before the count is tested, so it is set even when the result is
        // false.
        sb.countIndex = ud.index;
        // True only while count is above zero.
        return  sb.count <= 0 ? false : true;
    }

    return  true;
}

//-------------------------------------------------------------------
// 抗する者
public void ProcSA008(DataSet.UnitData atk, List<SkillsControl> sc, int pow)
{
    // Each non-null SkillsControl has its own removal budget, equal to pow.
    for(int index=0; index<sc.Count; index++)
    {
        if(sc[index] == null)
        {
            continue;
        }

        // The budget is reset for every control.
        int cnt = pow;

        // Iterates from the end, so RemoveAt does not shift entries that have not been visited
        // yet.
        for(int i=sc[index].skill.Count-1; i>=0; i--)
        {
            if(sc[index].skill[i] == null)
            {
                continue;
            }

            // Protected ids are neither removed nor counted against the budget.
            if(SA008UNDEL.Contains(sc[index].skill[i].id))
            {
                continue;
            }

            // The listed ids have their value, count and useCount zeroed before removal, so any
            // other holder of the same SkillBase sees it spent.
            if(SA008DELSKILLA.Contains(sc[index].skill[i].id))
            {
                sc[index].skill[i].value = 0;
                sc[index].skill[i].count = 0;
                sc[index].skill[i].useCount = 0;

                // Marks on the attacker that a skill was removed.
                atk.work.flgDelSkill = true;

                sc[index].skill.RemoveAt(i);
            }
            else if(sc[index].skill[i].id.Substring(0,2) == "SC")
            {
                // Every other SC-prefixed id is also removed and flagged, but keeps its field
                // values.
                atk.work.flgDelSkill = true;

                //ｓｃスキルはリストから削除
                sc[index].skill.RemoveAt(i);
            }
            else
            {
                // Ids with any other prefix are kept and do not use up the budget.
                continue;
            }

            // At least one removal always happens. For example, pow 2 allows two removals per
            // control, and pow 0 stops after the first because the budget drops to -1.
            if((--cnt) <= 0)
            {
                break;
            }
        }
    }
}


//-------------------------------------------------------------------
public void DelWholeAttack()
{
}


//-------------------------------------------------------------------
public List<string> InternalSkillExecCalc(SkillsControl scSource,
                                            DataSet.DivisionData fromDiv,
                                            DataSet.UnitData fromUnit)
{
    // A fresh control holds only the Internal-mode skills, whatever their timing or hierarchy.
    SkillsControl sc = new SkillsControl();
	sc.skill = scSource.skill.FindAll((a) => a.mode == SkillBase.SkillMode.Internal);
    // Passes fromDiv and fromUnit positionally with two nulls, and returns BattleSkillExecCalc's
    // list of strings unchanged.
    return  sc.BattleSkillExecCalc(sc, fromDiv, null, fromUnit, null);
}
}
}
