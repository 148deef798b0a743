/*
 * Grants the block buff. SetCountProc sets count from value. execCalac passes {power, value} to
 * SetList2Val in 加算 mode for each unit's CalcSC002. The units come from toParty when it has
 * entries, otherwise from CheckTo. Nothing here resets count or execActive, so execCalac acts
 * whenever both checks pass.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_SC002 : SkillBase{
		public Skill_SC002() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "SC002";
            type = SkillType.Active0;
            mode = SkillMode.Enhance;
            name = "ブロック付与";
            power= 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド継続;
            comment= "被ダメージに対して能動防御するブロックが発動するようになる。【0～1000/1～99】ダメージカット率は計算式で一律。クリティカルはブロック不可。1000で100％発動に相当。性能値が発動率で、精度が継続ターン。";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override void SetCountProc()
		{
			// value doubles as the source of count, overriding MAXCOUNT from setInfo.
			SetCount(value);
		}
        public override List<string> execCalac()
        {
			List<string> wks = new List<string>();
			if (execActive == true && count > 0)
			{
				if(toParty!=null && toParty.Count>0){
					for (int li = 0; li < toParty.Count; li++) {
						DataSetDef.SetList2Val(toParty[li].work.CalcSC002,
							2, 0,
							DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power, value});
					}
				} else {
					// A null or empty result from CheckTo leaves every list unchanged.
					List<UnitData> units = CheckTo();
					if(units!=null && units.Count>0){
						for (int li = 0; li < units.Count; li++) {
							DataSetDef.SetList2Val(units[li].work.CalcSC002,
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
