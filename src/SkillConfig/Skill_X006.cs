/*
 * Skill X006: setInfo sets the fixed fields (power 0, count MAXCOUNT, dominion and index -1).
 * execCalac writes {power, value} in 加算 mode through DataSetDef.SetList2Val, count 2 and offset 0,
 * into fromDiv.work.CalcX006. Without a source division it writes nothing, and it always returns
 * an empty list.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_X006 : SkillBase{
		public Skill_X006() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "X006";
            type = SkillType.Last;
			mode = SkillMode.Internal;
            name = "医療従事";
            power= 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.無し;
            comment= "リーダーの師団が医療に従事し、性能値（×師団のWIS）を医療の生産に加える。";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override List<string> execCalac()
        {
			if(fromDiv != null){
				DataSetDef.SetList2Val(fromDiv.work.CalcX006,
					2, 0,
					DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power, value});
			}
			return new List<string>();
        }
    }
}
