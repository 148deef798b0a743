/*
 * Stores power times value in slot 0 of CalcSA024 for each valid target unit, or 0 when CheckSC062
 * rejects that unit for value. Targets come from CheckTo, with the caster from CheckFrom as the
 * fallback. The pass runs once, then count and execActive are reset.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_SA024 : SkillBase{
		public Skill_SA024() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "SA024";
            // Unlike the other CheckSC062-gated skills, this one is typed Last rather than
            // Active0.
            type = SkillType.Last;
            mode = SkillMode.Skill;
            name = "真価発現";
            power = 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            comment = "自分のバフ領域にフィルが存在している場合、それを精度値に設定された個数消費して創気技巧よりも後ろに登録されたキーワード効果を発揮させる。【－/1～5】フィルが不足している場合、当該のキーワード効果は発揮されない。";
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
				if(toParty!=null && toParty.Count>0){
					for (int li = 0; li < toParty.Count; li++) {
                        FunctionDataSet.Instance.battleCalcF.SetAttackTarget(toParty, out toDiv, true);
                    }
				}
				// With no targets from CheckTo, the caster alone is processed.
				List<UnitData> units = CheckTo();
				if (units.Count == 0)
					units = new List<UnitData> { CheckFrom() };
				for (int ui = 0; ui < units.Count; ui++) {
					if (units[ui]!=null && units[ui].index > DataSetDef.NONINDEX) {
						if(FunctionDataSet.Instance.skillsControlF.CheckSC062(units[ui], value)==true){
							// power is set to 0 in setInfo, so this stays 0 unless power is
							// assigned elsewhere.
							units[ui].work.CalcSA024[0]=power*value;
						}else{
							units[ui].work.CalcSA024[0]=0;
						}
					}
				}
                count = 0;
                execActive = false;
            }
            return wks;
        }
    }
}
