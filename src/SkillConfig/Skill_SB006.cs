/*
 * Copies power and value into the caster's CalcSB006 array. The value of scope decides which slot
 * pairs are written. The pass then zeroes count and clears execActive, so it runs once per
 * activation.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_SB006 : SkillBase{
		public Skill_SB006() : base()
		{}
		public override void setInfo()
		{
			//d,type,mode,name,power,hierarchy,timing,comment
            id = "SB006";
            type = SkillType.Active0;
            mode = SkillMode.Skill;
            name = "奥義活性";
            power = 0 ;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド;
            comment= "奥義ゲージをスキル値分増加する【9999/－】1000が１ゲージ分";
            count = MAXCOUNT;
            dominion = -1;
            index = -1;
		}
        public override void SetCountProc()
		{
			//countのセット方法
		}
        public override List<string> execCalac()
        {
			List<string> wks = new List<string>();
			if (execActive == true && count > 0)
			{
				UnitData myTurn = CheckFrom ();
				if (myTurn != null) {
					// Example: scope 5 writes slots 2 and 3, scope 50 writes slots 0 and 1, and
					// scope 150 writes all four.
					if (scope < 10) {
						myTurn.work.com.CalcSB006 [2] 
						= power;
						myTurn.work.com.CalcSB006 [3] 
						= value;
					} else if (scope < 100) {
						myTurn.work.com.CalcSB006 [0] 
						= power;
						myTurn.work.com.CalcSB006 [1] 
						= value;
					} else {
						myTurn.work.com.CalcSB006 [2] = power;
						myTurn.work.com.CalcSB006 [3] = value;
						myTurn.work.com.CalcSB006 [0] = power;
						myTurn.work.com.CalcSB006 [1] = value;
					}
				}
				// count is cleared even when CheckFrom found no caster, so the skill is still
				// spent.
				count = 0;
				execActive = false;
			}
			return wks;
        }
    }
}
