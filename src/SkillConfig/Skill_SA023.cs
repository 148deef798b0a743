/*
 * Writes a per-unit figure into slot 0 of CalcSA023 on one pass. Targets come from CheckTo,
 * falling back to the caster from CheckFrom when CheckTo returns none. A valid unit gets power
 * times value when CheckSC062 approves it for value, and 0 otherwise. The skill then disarms
 * itself by zeroing count and clearing execActive.
 */
using System.Collections.Generic;
using DataSet;

namespace SkillConfig{
	[System.Serializable]
	[SkillClassSetupAttribute]
	public class Skill_SA023 : SkillBase{
		public Skill_SA023() : base()
		{}
		public override void setInfo()
		{
			//id,type,mode,name,power,hierarchy,timing,comment
            id = "SA023";
            type = SkillType.Active0;
            mode = SkillMode.Skill;
            name = "Ｅレイジング";
            power= 0;
            hierarchy = Hierarchy;
            timing = SkillTiming.計算;
            comment = "自分のバフ領域にフィルが存在している場合、それを精度値に設定された個数消費してスキルの実行回数をスキル性能値％分増加させる。【1～9999/1～5】同時に２以上のフィルを消費した場合、スキルの実行回数増加値は累計される。スキル性能値1000は、100％に相当する。結果値の小数点第一位１以下は切り捨て。";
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
				// If no targets are returned, the caster becomes the single unit, so the loop
				// below always has at least one entry.
				List<UnitData> units = CheckTo();
				if (units.Count == 0)
					units = new List<UnitData> { CheckFrom() };
				for (int ui = 0; ui < units.Count; ui++) {
					if (units[ui]!=null && units[ui].index > DataSetDef.NONINDEX) {
						if(FunctionDataSet.Instance.skillsControlF.CheckSC062(units[ui], value)==true){
							// Example: power 500 and value 3 give 1500.
							units[ui].work.CalcSA023[0]=power*value;
						}else{
							// A failed check writes 0 rather than leaving an older figure behind.
							units[ui].work.CalcSA023[0]=0;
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
