/*
 * Grants the 看破付与 buff. It writes {power, value} through SetList2Val in 加算 mode into CalcSC010 for
 * each target unit. The units come from toParty, or from CheckTo when toParty is null or empty.
 * SetCountProc sets count from value. execCalac depends on execActive and a positive count and
 * does not reset either.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_SC010 : SkillBase{
		public Skill_SC010() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "SC010";
            type = SkillType.Active0;
            mode = SkillMode.Enhance;
            name = "看破付与";
            power= 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド継続;
            comment= "看破攻撃状態になり、命中精度とクリティカル威力にボーナス。6)【0～1000/1～99】";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void SetCountProc()
		{
			// count follows value instead of staying at MAXCOUNT from setInfo.
			SetCount(value);
		}
        public override List<string> execCalac()
        {
			List<string> wks = new List<string>();
			if (execActive == true && count > 0)
			{
				if(toParty!=null && toParty.Count>0){
					for (int li = 0; li < toParty.Count; li++) {
						DataSetDef.SetList2Val(toParty[li].work.CalcSC010,
							2, 0,
							DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power, value});
					}
				} else {
					// Used only when toParty provides no units; a null or empty CheckTo list ends
					// the pass with no change.
					List<UnitData> units = CheckTo();
					if(units!=null && units.Count>0){
						for (int li = 0; li < units.Count; li++) {
							DataSetDef.SetList2Val(units[li].work.CalcSC010,
								2, 0,
								DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power, value});
						}
					}
				}
			}
			return wks;
        }
    }
}
