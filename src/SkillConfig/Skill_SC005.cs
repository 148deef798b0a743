/*
 * Grants the 必殺付与 buff. For each toParty unit, or each CheckTo unit when toParty is null or empty,
 * it passes {power, value} to SetList2Val in 加算 mode for that unit's CalcSC005. SetCountProc fixes
 * count from value. execCalac runs only while execActive is true and count is above 0, and does
 * not alter either flag.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_SC005 : SkillBase{
		public Skill_SC005() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "SC005";
            type = SkillType.Active0;
            mode = SkillMode.Enhance;
            name = "必殺付与";
            power= 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド継続;
            comment= "クリティカル確率及び威力上昇。 4)【0～1000/1～99】クリティカル率上昇は50％上限。（性能値500相当）クリティカル威力上昇は100％上限。（性能値1000相当）";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
		}
        public override void SetCountProc()
		{
			// Overrides the MAXCOUNT from setInfo with a count based on value.
			SetCount(value);
		}
        public override List<string> execCalac()
        {
			List<string> wks = new List<string>();
			if (execActive == true && count > 0)
			{
				if(toParty!=null && toParty.Count>0){
					for (int li = 0; li < toParty.Count; li++) {
						DataSetDef.SetList2Val(toParty[li].work.CalcSC005,
							2, 0,
							DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power, value});
					}
				} else {
					// A null or empty CheckTo result leaves all CalcSC005 lists untouched.
					List<UnitData> units = CheckTo();
					if(units!=null && units.Count>0){
						for (int li = 0; li < units.Count; li++) {
							DataSetDef.SetList2Val(units[li].work.CalcSC005,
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
