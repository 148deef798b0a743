/*
 * Works like the HP recovery skill. Targets flow from toParty through SetAttackTarget into toDiv,
 * and SetDefData registers them under effectIndex. Each live slot gets {power, value} in
 * CalcSB002, and CalcRecovery's result is taken off damageHP[0].
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_SB002 : SkillBase{
		public Skill_SB002() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "SB002";
            type = SkillType.Active0;
            mode = SkillMode.Skill;
            name = "蘇生";
            power= 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.ラウンド;
            comment= "ＨＰが０でも回復する【0～999999/－】";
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
				UnitData turn = CheckFrom ();
				if (toParty != null && toParty.Count > 0) {
					// SetAttackTarget gets false here, where the HP and MP recovery skills pass
					// true.
					FunctionDataSet.Instance.battleCalcF.SetAttackTarget (toParty, out toDiv,false);
					turn.work.com.SetDefData (effectIndex, toDiv);
				}
				for (int i = 0; i < toDiv.Count; i++) {
					// Slots whose index is NONINDEX or lower hold no target and are passed over.
					if (toDiv [i].index <= DataSetDef.NONINDEX) {
						continue;
					}
					DataSetDef.SetList2Val(toDiv[i].units[0].work.CalcSB002,2,0,DataSetDef.ENUM_SETPOWVAL.加算,
					new int[]{power, value});
					var hold = turn.work.com.defDataList [effectIndex].defData [i].damageHP;//回復したのでダメージをマイナス方向にする
					// Example: 80 already recorded minus 200 recovered leaves -120.
					hold[0] -= FunctionDataSet.Instance.battleCalcF.CalcRecovery (turn.work.com, effectIndex, i);
				}
			}
			return wks;
        }
    }
}
