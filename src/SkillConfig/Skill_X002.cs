/*
 * Skill X002 has the same fixed fields as the other 従事 skills (power 0, count MAXCOUNT, dominion
 * and index -1). Its execCalac sends power and value in 加算 mode, with count 2 and offset 0,
 * through DataSetDef.SetList2Val into fromDiv.work.CalcX002. It writes nothing without a source
 * division and always returns an empty list.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_X002 : SkillBase{
		public Skill_X002() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "X002";
            type = SkillType.Last;
			mode = SkillMode.Internal;
            name = "魔術従事";
            power= 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.無し;
            comment= "リーダーの師団が魔術に従事し、性能値（×師団のWIS）を魔術の生産に加える。";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
        }
        public override List<string> execCalac()
        {
			if(fromDiv != null){
				DataSetDef.SetList2Val(fromDiv.work.CalcX002,
					2, 0,
					DataSetDef.ENUM_SETPOWVAL.加算, new int[]{power, value});
			}
			return new List<string>();
        }
    }
}
