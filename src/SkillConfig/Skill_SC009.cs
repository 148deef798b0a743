/*
 * Grants the 遠隔付与 buff. For each toParty unit, or each CheckTo unit if toParty is null or empty,
 * it passes {power, value} in 加算 mode to SetList2Val for CalcSC009. count is set from value by
 * SetCountProc. execCalac acts while execActive is true and count is positive, and leaves both as
 * they are.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_SC009 : SkillBase{
		public Skill_SC009() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "SC009";
            type = SkillType.Active0;
            mode = SkillMode.Enhance;
            name = "遠隔付与";
            power= 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド継続;
            comment= "遠隔攻撃状態になり、命中精度とクリティカル率にボーナス。【0～1000/1～99】";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void SetCountProc()
		{
			// count is based on value here, not on the MAXCOUNT set earlier.
			SetCount(value);
		}
        public override List<string> execCalac()
        {
			List<string> wks = new List<string>();
			if (execActive == true && count > 0)
			{
				if(toParty!=null && toParty.Count>0){
					for (int li = 0; li < toParty.Count; li++) {
						DataSetDef.SetList2Val(toParty[li].work.CalcSC009,
							2, 0,
							DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power, value});
					}
				} else {
					// Both sources empty or null means no unit's CalcSC009 is changed.
					List<UnitData> units = CheckTo();
					if(units!=null && units.Count>0){
						for (int li = 0; li < units.Count; li++) {
							DataSetDef.SetList2Val(units[li].work.CalcSC009,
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
