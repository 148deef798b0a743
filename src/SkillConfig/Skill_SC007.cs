/*
 * Grants the 堅守無視付与 buff. Each target's CalcSC007 receives {power, value} through SetList2Val in
 * 加算 mode. Targets are the units in toParty, or the units from CheckTo when toParty has none.
 * SetCountProc sets count from value. execCalac requires execActive and a positive count but
 * changes neither.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_SC007 : SkillBase{
		public Skill_SC007() : base()
		{}
		public override void setInfo()
		{
			//d,type,mode,name,power,hierarchy,timing,comment
            id = "SC007";
            type = SkillType.Active0;
            mode = SkillMode.Enhance;
            name = "堅守無視付与";
            power= 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド継続;
            comment= "対象の堅守バフのダメージカットをスキル性能値％まで無視する。【1～9999/1～99】性能1000（100％）で完全な防御効果無視。ただし、相手も対策で1200（120％）とかいうこともあり。500の場合、750の相手には攻撃した場合残250（25％）カットになる";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void SetCountProc()
		{
			// value supplies the count, replacing MAXCOUNT.
			SetCount(value);
		}
        public override List<string> execCalac()
        {
			List<string> wks = new List<string>();
			if (execActive == true && count > 0)
			{
				if(toParty!=null && toParty.Count>0){
					for (int li = 0; li < toParty.Count; li++) {
						DataSetDef.SetList2Val(toParty[li].work.CalcSC007,
							2, 0,
							DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power, value});
					}
				} else {
					// Reached only for a null or empty toParty; when CheckTo is null or empty too,
					// nothing is written.
					List<UnitData> units = CheckTo();
					if(units!=null && units.Count>0){
						for (int li = 0; li < units.Count; li++) {
							DataSetDef.SetList2Val(units[li].work.CalcSC007,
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
