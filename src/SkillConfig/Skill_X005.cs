/*
 * Skill X005: setInfo gives power 0, count MAXCOUNT and dominion and index -1. execCalac passes
 * {power, value} in 加算 mode to DataSetDef.SetList2Val for count 2 from offset 0 of the source
 * division's CalcX005 list. It is skipped if fromDiv is null, and no messages are ever returned.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_X005 : SkillBase{
		public Skill_X005() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "X005";
            type = SkillType.Last;
			mode = SkillMode.Internal;
            name = "軍事従事";
            power= 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.無し;
            comment= "リーダーの師団が軍事に従事し、性能値（×師団のWIS）を軍事の生産に加える。";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override List<string> execCalac()
        {
			if(fromDiv != null){
				DataSetDef.SetList2Val(fromDiv.work.CalcX005,
					2, 0,
					DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power, value});
			}
			return new List<string>();
        }
    }
}
