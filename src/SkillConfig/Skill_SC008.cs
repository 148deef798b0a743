/*
 * Grants the 異常精度付与 buff. {power, value} goes to SetList2Val in 加算 mode for CalcSC008 on each
 * unit. The units are taken from toParty, or from CheckTo when toParty is null or empty.
 * SetCountProc sets count from value. execCalac checks count and execActive without resetting
 * them.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_SC008 : SkillBase{
		public Skill_SC008() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "SC008";
            type = SkillType.Active0;
            mode = SkillMode.Enhance;
            name = "異常精度付与";
            power= 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド継続;
            comment= "状態異常攻撃の成功率にボーナスを得る。【0～1000/1～99】";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void SetCountProc()
		{
			// Swaps the MAXCOUNT default from setInfo for a count based on value.
			SetCount(value);
		}
        public override List<string> execCalac()
        {
			List<string> wks = new List<string>();
			if (execActive == true && count > 0)
			{
				if(toParty!=null && toParty.Count>0){
					for (int li = 0; li < toParty.Count; li++) {
						DataSetDef.SetList2Val(toParty[li].work.CalcSC008,
							2, 0,
							DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power, value});
					}
				} else {
					// CheckTo is the fallback only; a toParty with entries is never combined with
					// it.
					List<UnitData> units = CheckTo();
					if(units!=null && units.Count>0){
						for (int li = 0; li < units.Count; li++) {
							DataSetDef.SetList2Val(units[li].work.CalcSC008,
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
