/*
 * Grants the 充填付与 buff by feeding {power, value} to SetList2Val in 加算 mode for CalcSC004 on each
 * target. Targets are taken from toParty, or from CheckTo if toParty is null or empty.
 * SetCountProc bases count on value. execCalac only reads count and execActive and does not reset
 * them.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_SC004 : SkillBase{
		public Skill_SC004() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "SC004";
            type = SkillType.Active0;
            mode = SkillMode.Enhance;
            name = "充填付与";
            power= 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド継続;
            comment= "ターン終了時にＭＰをスキル性能値分回復する【0～999999/1～99】";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void SetCountProc()
		{
			// count is derived from value, not left at MAXCOUNT.
			SetCount(value);
		}
        public override List<string> execCalac()
        {
			List<string> wks = new List<string>();
			if (execActive == true && count > 0)
			{
				if(toParty!=null && toParty.Count>0){
					for (int li = 0; li < toParty.Count; li++) {
						DataSetDef.SetList2Val(toParty[li].work.CalcSC004,
							2, 0,
							DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power, value});
					}
				} else {
					// toParty takes precedence; CheckTo is called only when toParty supplies
					// nothing.
					List<UnitData> units = CheckTo();
					if(units!=null && units.Count>0){
						for (int li = 0; li < units.Count; li++) {
							DataSetDef.SetList2Val(units[li].work.CalcSC004,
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
