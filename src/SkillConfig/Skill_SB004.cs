/*
 * For each target in the caster's defData at effectIndex, calls bcf.DelSkillSE on that target's
 * first unit's skills, passing -1 and ExtraConstants.UNDEL_SKILL_SE. Targets marked DEATH are
 * skipped. It reads the defData list built earlier under effectIndex and does not build it itself.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_SB004 : SkillBase{
		public Skill_SB004() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "SB004";
            type = SkillType.Active0;
            mode = SkillMode.Skill;
            name = "解除";
            power= 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド;
            comment = "状態異常を解除する【0/－】";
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
				// If CheckFrom returns null, there is no defData to read and nothing is removed.
				if (myTurn != null) {
					List<DataSet.BattleSkillWork.BTLDefData> targets = 
						myTurn.work.com.defDataList [effectIndex].defData;
					
					for (int i = 0; i < targets.Count; i++) {
						// Dead targets are passed over, so only living units have entries removed.
						if (targets [i].def.DEATH)
							continue;
						bcf.DelSkillSE(targets[i].def.units[0].skills, -1,
                                                  ExtraConstants.UNDEL_SKILL_SE);
					}
				}
			}
            return wks;
        }
    }
}
