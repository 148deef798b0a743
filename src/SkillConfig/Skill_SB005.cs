/*
 * For every entry in the caster's defData at effectIndex, calls bcf.SubRecastAll with that entry's
 * def, power and 1. It relies on defData already being built under effectIndex, and does nothing
 * when CheckFrom yields null.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_SB005 : SkillBase{
		public Skill_SB005() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "SB005";
            type = SkillType.Active0;
            mode = SkillMode.Skill;
            name = "リロード";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド;
            comment= "保有するスキルの待機時間が減少する【99/－】";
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
			if (execActive == true && count > 0) {
				UnitData myTurn = CheckFrom ();
				if (myTurn != null) {
					List<DataSet.BattleSkillWork.BTLDefData> targets = 
						myTurn.work.com.defDataList [effectIndex].defData;
					
					// No DEATH check is made here, so every listed target is handed to
					// SubRecastAll, dead ones included.
					for (int i = 0; i < targets.Count; i++) {
						bcf.SubRecastAll (targets [i].def, power, 1);
					}
				}
			}
			return wks;
        }
    }
}
