/*
 * Turns a hit on one target into final damage and applies follow-on skill effects. CalcDamage
 * either takes a fixed power when the SF001 switch applies, or runs a chain of per-mille factors
 * on a base value from stats, skill power and proficiency. That chain is driven by the critical,
 * block, resist and condition data already stored in the command's target entry and the units'
 * correction lists. It returns a four-slot list whose slot 0 holds HP damage; ExtraDamageProc can
 * add to slot 1 and to the entry's recovery totals. CheckSC026 and DecSC026 handle the SC026
 * skill's flag and counts, and ExtraDamageSE builds per-attribute extra damage. DOUBLE here is
 * System.Double.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DataSet;
using SkillConfig;

namespace FunctionDataSets
{
	using DOUBLE = System.Double;	// グローバルの DOUBLE クラスではなく double で計算する
	public partial class BattleCalcFunction : FunctionDataSetBase
	{
		/// <summary>
		/// checkAdd enables the SC016 factor, and a non-zero overridePower replaces the power-based
		/// base damage. swSF001 picks the fixed-power path: never for 0, always above 1, and for 1
		/// only when CheckSF001 finds the skill. On the normal path, a miss returns all zeros
		/// without calling DelCondSkill.
		/// </summary>
		public List<int> CalcDamage(DataSet.BattleSkillWork.BTLCommand com, int effIndex, int defIndex, bool checkAdd = false, int overridePower = 0, int swSF001 = 0)
		{
			List<int> retval = DataSetDef.SetInitialize<int>(4, 0);
			DataSet.DivisionData atk = com.atk;
			DataSet.DivisionData def = com.defDataList[effIndex].defData[defIndex].def;
			DataSet.ActiveSkillData asd = (com.attackType == AttackType.NORMAL) ? com.asd : null;
			DataSet.PartyData pdatk = atk.units[0].work.com.pdatk;
			DataSet.PartyData pddef = com.pddef;
			if (asd != null) {
				Debug.Log("CalcDamage()" + "    atk = " + atk.unique + "  def = " + def.unique + "  skill = " + asd.datas.name + "  hit = " + com.defDataList [effIndex].defData [defIndex].hit);
			}
			bool isDamageSqrF001 = (swSF001 == 0) ? false : ((swSF001 > 1) ? true : ((_funcDS.skillsControlF.CheckSF001(pdatk, atk) != null) ? true : false));
			if (!isDamageSqrF001) {
				if (com.defDataList [effIndex].defData [defIndex].hit) {
					// Sleep (condFlg[11]) raises damage by 25% through a 1250 per-mille factor
					// applied later.
					int slpDamRate = !com.defDataList[effIndex].defData[defIndex].condFlg[11] ? 1000 : 1250;
					Debug.Log("slpDamRate = " + slpDamRate);
					// damcutDef is the defender's cut entries 0+1−2+3 minus the sum of all four
					// attacker entries. A positive value is halved by integer division on a
					// critical, and anything ≤0 becomes 0. For example, defender 600 and attacker
					// 100 on a critical give 500/2 = 250, so damage is later kept at 750/1000.
					int damcutDef = def.units[0].work.valDefDamCut[0] + def.units[0].work.valDefDamCut[1] - def.units[0].work.valDefDamCut[2] + def.units[0].work.valDefDamCut[3];
					damcutDef -= atk.units[0].work.valAtkDamCut[0] + atk.units[0].work.valAtkDamCut[1] + atk.units[0].work.valAtkDamCut[2] + atk.units[0].work.valAtkDamCut[3];
					if (damcutDef > 0) {
						damcutDef = !com.defDataList[effIndex].defData[defIndex].critical ? damcutDef : damcutDef/2;
					} else {
						damcutDef = 0;
					}
					Debug.Log("damcutDef = " + damcutDef);
					List<int> valAtk = atk.units[0].work.valAtkDamage;
					List<int> valDef = def.units[0].work.valDefDamage;
					// corr is 1000 plus attacker-minus-defender pairs, except slot 2, where both
					// are subtracted. rate is 1000 plus four coefficients and scales the damage
					// per mille later.
					int corr = 1000 + (valAtk[0] - valDef[0]) + (valAtk[1] - valDef[1]) - (valAtk[2] + valDef[2]) + (valAtk[3] - valDef[3]);
					int rate = 1000 + ExtraConstants.VAL_DAMAGE_RATE_COEFF_ATK + ExtraConstants.VAL_DAMAGE_RATE_COEFF_DEF + ExtraConstants.VAL_DAMAGE_RATE_COEFF_SPECIAL + ExtraConstants.VAL_DAMAGE_RATE_COEFF_SPECIAL_PARTY;
					Debug.Log("   val" + string.Join(",    val", valAtk.Select((int value, int index) => string.Format("[{0}]{1}", index, value)).ToArray()));
					Debug.Log(       "valdef" + string.Join(", valdef", valDef.Select((int value, int index) => string.Format("[{0}]{1}", index, value)).ToArray()));
					Debug.Log("corr = " + corr);
					Debug.Log("rate = " + rate);
					// A cut of 1000 or more skips the whole chain and leaves 0 in slots 0 and 1.
					if (damcutDef < 1000) {
						int baseDam;
						int corr2;
						// corr2 scales corr by an attack-stat mix over a defence-stat mix, and
						// baseDam uses a matching mix; both are chosen by atkType. Integer
						// arithmetic multiplies before dividing. For example, POW with corr 1000,
						// pow 100 and mnd 50 against mnd 60 and def 90 gives 1000×150/150 = 1000,
						// and baseDam (200+50)/3 = 83.
						switch (atk.units[0].work.atkType) {
						case DataSet.BattleParamData.UnitData.WorkData.ATK_TYPE.POW:
							corr2 = corr  * (atk.status.pow + atk.status.mnd) / (def.status.mnd + def.status.def);
							Debug.Log("物理６属性攻撃");
							Debug.Log("補正値計算(" + corr + ")×(攻撃側攻撃値(" + atk.status.pow + ")＋攻撃側知力値(" + atk.status.mnd + "))÷(防御側知力値(" + def.status.mnd + ")＋防御側防御値(" + def.status.def + ")) ＝ " + corr2);
							baseDam = (atk.status.pow * 2 + atk.status.mnd) / 3;
							Debug.Log("baseDam = (atk.status.pow(" + atk.status.pow + ") * 2 + atk.status.mnd(" + atk.status.mnd + ")) / 3 = " + baseDam);
							break;
						case DataSet.BattleParamData.UnitData.WorkData.ATK_TYPE.MND:
							corr2 = corr  * (atk.status.mnd * 2 + atk.status.tec) / (def.status.mnd * 3);
							Debug.Log("術式攻撃");
							Debug.Log("補正値計算(" + corr + ")×(攻撃側知力値(" + atk.status.mnd + ")×2+攻撃側技量値(" + atk.status.tec + ")÷(防御側知力値(" + def.status.mnd + ")×3) ＝ " + corr2);
							baseDam = (atk.status.mnd * 2 + atk.status.tec) / 3;
							Debug.Log("baseDam = (atk.status.mnd(" + atk.status.mnd + ") * 2 + atk.status.tec(" + atk.status.tec + ")) / 3 = " + baseDam);
							break;
						default:
							corr2 = corr  * (atk.status.pow * 2 + atk.status.tec) / (def.status.mnd * 3);
							Debug.Log("物理無属性攻撃");
							Debug.Log("補正値計算(" + corr + ")×(攻撃側攻撃値(" + atk.status.pow + ")×2+攻撃側技量値(" + atk.status.tec + ")÷(防御側知力値(" + def.status.mnd + ")×3) ＝ " + corr2);
							baseDam = (atk.status.pow * 2 + atk.status.tec) / 3;
							Debug.Log("baseDam = (atk.status.pow(" + atk.status.pow + ") * 2 + atk.status.tec(" + atk.status.tec + ")) / 3 = " + baseDam);
							break;
						}
						Debug.Log("corr2 = " + corr2);
						corr2 = Math.Min(ExtraConstants.MAX_STATUS_CORRE, Math.Max(ExtraConstants.MIN_STATUS_CORRE, corr2));
						Debug.Log("corr2[0.01~3.00] = " + corr2);
						// attriCorrec uses the index CheckResistAtrribute stored in com.asdAttri:
						// (skill attribute + 100 − defender attribute) × 10, e.g. 20 + 100 − 30 →
						// 900. It is then clamped and applied per mille after the sleep and cut
						// steps.
						int attriCorrec = ((asd == null ? 0 : asd.datas.attribute[com.asdAttri]) + 100 - def.attribute[com.asdAttri]) * 10;
						attriCorrec = Math.Min(ExtraConstants.MAX_ATTRIBUTE_COMP, Math.Max(ExtraConstants.MIN_ATTRIBUTE_COMP, attriCorrec));
						Debug.Log("属性相性値 = " + attriCorrec);
						Debug.Log("属性相性値反映後  corr2 = " + corr2);
						DOUBLE criRateD = (DOUBLE)0;
						// On a critical, the power bonus is VAL_DAMAGE_CRITICAL_RATE_BASE plus the
						// deadlyVal stored by CalcCritical plus the sum of GetValueFind's entries,
						// clamped. It is divided by 1000 below into a fraction added to 1. Block
						// and resist each subtract a constant fraction when their flags are set.
						if (com.defDataList [effIndex].defData [defIndex].critical) {
							List<int> val = DataSetDef.SetInitialize<int>(4, 0);
							GetValueFind(pdatk, atk, val);
							criRateD = (float)Math.Min(ExtraConstants.MAX_DAMAGE_CRITICAL_RATE, Math.Max(ExtraConstants.MIN_DAMAGE_CRITICAL_RATE, ExtraConstants.VAL_DAMAGE_CRITICAL_RATE_BASE + com.defDataList [effIndex].defData [defIndex].deadlyVal + val.Sum ()));
						}
						DOUBLE blocRateD = !com.defDataList [effIndex].defData [defIndex].block ? 0 : ExtraConstants.DOUBLE_DAMAGE_BLOCK;
						DOUBLE resiRateD = !com.defDataList [effIndex].defData [defIndex].resist ? 0 : ExtraConstants.DOUBLE_DAMAGE_RESIST;
						Debug.Log("ＣＲ発生フラグ = " + com.defDataList [effIndex].defData [defIndex].critical);
						Debug.Log("ＣＲ威力倍率  criRateD = " + criRateD);
						criRateD /= 1000;
						// Base damage is baseDam × the first power value ÷ 100 in integer
						// arithmetic, times 1 + (proficiency difference)/10000. For example, 83 ×
						// 150 / 100 = 124, and a difference of 500 gives 124 × 1.05 = 130.2. A
						// non-zero overridePower replaces the whole expression, proficiency factor
						// included.
						DOUBLE dam = overridePower != 0 ? (float)overridePower : (DOUBLE)(float)(baseDam * asd.datas.effect [effIndex].GetPower (com.asdLevel) [0] / 100) * ((DOUBLE)(float)(atk.units[0].proficiency - def.units[0].proficiency) / 10000 + 1);
						Debug.Log(overridePower != 0 ? "overridePower = " + overridePower : "baseDam(" + baseDam + ") + (asd.datas.effect[" + effIndex + "].GetPower(" + com.asdLevel + ") = " + asd.datas.effect[effIndex].GetPower(com.asdLevel)[0] + ") / 100");
						Debug.Log("dam = " + dam);
						List<int> powerSA021 = DataSetDef.SetInitialize<int>(4, 0);
						GetValueAddPowerSA021(pdatk, atk, powerSA021);
						int powerSA021all = powerSA021[0] + powerSA021[1] - powerSA021[2] + powerSA021[3];
						// SA021 adds dam × total / 1000, rounded half away from zero; e.g. 130.2
						// with a total of 100 adds 13.
						dam += (double)(int)Math.Round((double)(dam * powerSA021all) / 1000, MidpointRounding.AwayFromZero);
						Debug.Log((powerSA021all <= 0) ? "SA021（Ｅバースト）なし" : "SA021（Ｅバースト）あり　累計power = " + powerSA021all + "    加算後 dam = " + dam);
						// From here dam passes through corr2, then the critical/block/resist
						// factor, then rate, each per mille and in this order. The random bonus of
						// 0 to 9 is added only to a positive value; anything ≤0 becomes 0.
						dam *= (float)corr2;
						Debug.Log("dam *= corr2(" + corr2 + ")    dam = " + dam);
						dam /= 1000;
						Debug.Log("dam /= 1000d    dam = " + dam);
						dam *= 1 + criRateD - blocRateD - resiRateD;
						Debug.Log("dam *= 1d + criRateD(" + criRateD + ") - bloRateD(" + blocRateD + ") - regRateD(" + resiRateD + ")    dam = " + dam);
						dam *= rate;
						Debug.Log("dam *= rate(" + rate + ")    dam = " + dam);
						dam /= 1000;
						Debug.Log("dam /= 1000d    dam = " + dam);
						dam = (dam <= 0.0) ? 0 : dam + (float)UnityEngine.Random.Range(0, 10);
						Debug.Log("dam(ランダム追加後) = " + dam);
						// Sleep, the damage cut, attribute correction and the burn/poison rate
						// follow as per-mille factors. Burn on the attacker lowers damRatedam by
						// 50 and poison on the defender raises it by 50, so together they cancel.
						dam *= (float)slpDamRate;
						Debug.Log("dam *= slpDamRate(" + slpDamRate + ")    dam = " + dam);
						dam /= 1000;
						Debug.Log("dam /= 1000    dam(眠りによるダメージ増加後) = " + dam);
						dam *= (float)(1000 - damcutDef);
						Debug.Log("dam *= 1000 - damcutDef(" + damcutDef + ")    dam = " + dam);
						dam /= 1000;
						Debug.Log("dam /= 1000    dam(防御によるダメージカット後) = " + dam);
						int damRatedam = 1000;
						if (_funcDS.skillsControlF.CheckSE001(pdatk, atk))
						{
							damRatedam-=50;
							Debug.Log("攻撃側燃焼あり　与ダメージ-5％");
						}
						if (_funcDS.skillsControlF.CheckSE003(pddef, def))
						{
							damRatedam+=50;
							Debug.Log("防御側毒気あり　与ダメージ+5％");
						}
						dam *= attriCorrec;
						Debug.Log("dam *= attriCorre(" + attriCorrec + ")    dam = " + dam);
						dam /= 1000;
						Debug.Log("dam /= 1000    dam(燃焼・毒気後) = " + dam);
						dam *= damRatedam;
						Debug.Log("dam *= damRatedam(" + damRatedam + ")    dam = " + dam);
						dam /= 1000;
						Debug.Log("dam /= 1000    dam(燃焼・毒気後) = " + dam);
						// SC016 applies only when checkAdd is set and the attacker division's
						// CalcSC016 value is positive. The factor uses the first unit's CalcSC016
						// entry, and DelSkillSC016 is then called on that unit's skills.
						if (checkAdd && atk.work.CalcSC016[0] > 0)
						{
							Debug.Log("atk.work.CalcSC016[0](" + atk.work.CalcSC016[0] + ") > 0");
							dam *= atk.units [0].work.CalcSC016 [0] + 1000;
							Debug.Log("dam *= atk.units[0].work.CalcSC016[0](" + atk.units [0].work.CalcSC016 [0] + ") + 1000    dam = " + dam);
							dam /= 1000;
							Debug.Log("dam /= 1000    dam(渾身) = " + dam);
							DelSkillSC016(atk.units[0].skills);
						}
						List<int> powerSC017 = DataSetDef.SetInitialize<int>(4, 0);
						GetValueAddPowerSC017(pdatk, atk, powerSC017);
						// SC017 grows with lost HP: the rate is (1 − hp.Per) × the entry total,
						// and the added dam × rate is truncated toward zero, so at Per 1 it adds
						// nothing. SC018 then adds dam × its total / 1000 without truncation.
						double rateSC017 = ((1d - atk.hp.Per) * (powerSC017[0] + powerSC017[1] - powerSC017[2] + powerSC017[3]));
						dam += (double)(int)(double)((dam * (rateSC017)));
						Debug.Log("SC017（背水）    rate(double) = " + rateSC017 + "    →  dam = " + dam);
						List<int> powerSC018 = DataSetDef.SetInitialize<int>(4, 0);
						GetValueAddPowerSC018(pdatk, atk, powerSC018);
						dam += (dam * (powerSC018[0] + powerSC018[1] - powerSC018[2] + powerSC018[3])) / 1000;
						Debug.Log("SC018（重撃）    rate = " + (powerSC018[0] + powerSC018[1] - powerSC018[2] + powerSC018[3]) + "    →  dam = " + dam);
						// SC024 removes sc024Val per mille of the damage; a value of 300 removes
						// 30%.
						if (com.defDataList [effIndex].defData [defIndex].sc024Val > 0) {
							dam -= (dam * com.defDataList [effIndex].defData [defIndex].sc024Val) / 1000;
						}
						Debug.Log("SC024（かばう）    rate = " + com.defDataList [effIndex].defData [defIndex].sc024Val + "    →  dam = " + dam);
						// The MIN_DAMAGE floor comes before the int cast, which truncates, and the
						// result is capped at MAX_DAMAGE. CheckSC026 then runs for the defender.
						// HP/MP extra effects apply only to normal attacks, while
						// CalcAssaultAddDamage runs for every attack type.
						retval [0] = Math.Min(ExtraConstants.MAX_DAMAGE, (int)Math.Max(ExtraConstants.MIN_DAMAGE, dam));
						Debug.Log("ret(最終ダメージdamリミット後)  ret[0] = " + retval [0]);
						CheckSC026(pddef, def);
						if (com.attackType == AttackType.NORMAL) {
							ExtraDamageProc (com, effIndex, defIndex, ref retval);
						}
						CalcAssaultAddDamage (com, ref retval);
					} else {
						Debug.Log("100%カット");
						retval[1] = retval [0] = 0;
					}
					// DelCondSkill runs for normal attacks after either the full-cut result or the
					// computed path.
					if (com.attackType == AttackType.NORMAL) {
						DelCondSkill(com, effIndex, defIndex);
					}
				}
			} else {
				Debug.Log("ダメージ固定値用(Skill_SF001あり)");
				// The fixed path uses the power value, or overridePower, as damage with no stats,
				// modifiers or randomness; only the SC024 share, the clamp and CheckSC026 apply.
				// The hit flag is not read here.
				DOUBLE dam = overridePower != 0 ? overridePower : asd.datas.effect [effIndex].GetPower (com.asdLevel) [0];
				if (com.defDataList [effIndex].defData [defIndex].sc024Val > 0) {
					dam -= (dam * com.defDataList [effIndex].defData [defIndex].sc024Val) / 1000;
				}
				Debug.Log("SC024（かばう）    rate = " + com.defDataList [effIndex].defData [defIndex].sc024Val + "    →  dam = " + dam);
				retval[0] = Math.Min(ExtraConstants.MAX_DAMAGE, (int)Math.Max(ExtraConstants.MIN_DAMAGE, dam));
				Debug.Log("ret(最終ダメージdamリミット後)  ret[0] = " + retval [0]);
				CheckSC026(pddef, def);
			}

			return retval;
		}

		/// <summary>
		/// Returns true and sets the first unit's flgSC026 when the defender has SC026 with both
		/// count and useCount positive. When the skill exists but either count is at or below 0, it
		/// calls SubUseCount with 1 and returns false.
		/// </summary>
		public bool CheckSC026(DataSet.PartyData pd, DataSet.DivisionData dd) {
			DataSet.PartyData pdAtk;
			DataSet.DivisionData ddAtk;
			bool isFlag = false;
			SkillConfig.SkillBase sb = _funcDS.skillsControlF.CheckSC026(pd, dd, out pdAtk, out ddAtk);
			Debug.Log("CheckSC026" + "    pd = " + pd.unique + "    dd = " + dd.unique);
			if (sb != null) {
				Debug.Log("不屈スキルあり" + "    count = " + sb.count + "    useCount = " + sb.useCount);
				if (sb.useCount > 0	&& sb.count > 0) {
					dd.units[0].work.flgSC026 = true;
					isFlag = true;
					Debug.Log("不屈スキル実装" + "    　count = " + sb.count + "    useCount = " + sb.useCount + "    dd.units[0].work.flgSC026 = " + dd.units[0].work.flgSC026);
				} else {
					_funcDS.skillsControlF.SubUseCount (sb, 1);
					Debug.Log("使用制限を越えたので無効化" + "    execActive = " + sb.execActive + "    count = " + sb.count + "    useCount = " + sb.useCount);
				}
			}
			return isFlag;
		}

		/// <summary>
		/// Applies SC026 to a pending damage value. retdam starts as dam and changes only through
		/// CheckDamageHP1, whose result is also returned. flgDec decides whether a successful use
		/// calls SubUseCount. With no skill, or dam ≤0, retdam stays equal to dam and the result is
		/// false.
		/// </summary>
		public bool DecSC026(DataSet.PartyData pd, DataSet.DivisionData dd, int dam, bool flgDec, out int retdam) {
			retdam = dam;
			DataSet.PartyData pdAtk;
			DataSet.DivisionData ddAtk;
			bool flg = false;
			Debug.Log("DecSC026" + "    pd = " + pd.unique + "    dd = " + dd.unique + "    dam = " + dam);
			SkillConfig.SkillBase sb = _funcDS.skillsControlF.CheckSC026(pd, dd, out pdAtk, out ddAtk);
			if (sb != null && dam > 0)
			{
				Debug.Log("不屈スキルあり" + "    count = " + sb.count + "    useCount = " + sb.useCount);
				if (sb.useCount > 0	&& sb.count > 0) {
					if (flg = dd.hp.CheckDamageHP1 (dam, out retdam)) {
						if (flgDec) {
							_funcDS.skillsControlF.SubUseCount (sb, 1);
							Debug.Log("count減算");
						}
						Debug.Log("不屈スキル実行" + "    　count = " + sb.count + "    useCount = " + sb.useCount + "    dd.units[0].work.flgSC026 = " + dd.units[0].work.flgSC026);
					}
				}
				// This check reads the counts after the possible SubUseCount above, so when that
				// call leaves either count at or below 0, SubUseCount runs again here in the same
				// call.
				if (sb.useCount <= 0	|| sb.count <= 0) {
					_funcDS.skillsControlF.SubUseCount (sb, 1);
					Debug.Log("使用制限を越えたので無効化" + "    execActive = " + sb.execActive + "    count = " + sb.count + "    useCount = " + sb.useCount);
				}
			}
			Debug.Log ("retdam = " + retdam + "    HP1補正フラグ = " + flg);
			return flg;
		}

		/// <summary>
		/// Applies MP attack, HP drain, MP drain and HM attack, each when its skill check passes,
		/// in that order. All four compute from basedam, a copy taken before any change, so an
		/// earlier effect does not shrink a later one. Each amount is rounded half away from zero
		/// and capped at val[1].
		/// </summary>
		void ExtraDamageProc(DataSet.BattleSkillWork.BTLCommand com, int effIndex, int defIndex, ref List<int> dam) {
			Debug.Log("ＨＰ・ＭＰ吸収/攻撃");
			Debug.Log("com.pdatk = " + com.pdatk.unique + "    com.atk = " + com.atk.unique + "    effIndex = " + effIndex + "    defIndex = " + defIndex + "    dam = " + string.Join(", ", dam.Select((int value, int index) => string.Format("[{0}]{1}", index, value)).ToArray()));
			List<int> val;
			List<int> basedam = DataSetDef.ListCopy(dam);
			// MP attack divides by 10 where the others divide by 1000; e.g. 200 damage with val[0]
			// 5 gives 100, capped at val[1]. The amount is added to slot 1, and HP damage is set
			// to 0.
			if (_funcDS.skillsControlF.CheckSA011(com.pdatk, com.atk, com.skills.skills)) {	// ＭＰ攻撃
				val = GetValueSA011(com.pdatk);
				double db = basedam[0] * val[0];
				db /= 10;
				double rd = Math.Round(db, MidpointRounding.AwayFromZero);
				int recoverMP = (int)rd;
				dam[1] += (recoverMP <= val[1]) ? recoverMP : val[1];
				dam[0] = 0;
				Debug.Log ("CheckSA011()  ＭＰ攻撃  True    val" + string.Join(", val", val.Select((int value, int index) => string.Format("[{0}]{1}", index, value)).ToArray()));
				Debug.Log ("ＭＰ攻撃単体時のみHPダメージが0になる");
				Debug.Log ("dam  " + string.Join(", ", dam.Select((int value, int index) => string.Format("[{0}]{1}", index, value)).ToArray()));
			}
			// HP drain adds to the entry's recovery[0]; e.g. 200 with val[0] 250 gives 50. Setting
			// dam[0] back to basedam[0] here and in the later branches undoes the MP attack's
			// zeroing, so slot 0 stays 0 only when MP attack applies without the others.
			if (_funcDS.skillsControlF.CheckSA009(com.pdatk, com.atk, com.skills.skills)) {	// ＨＰ吸収
				val = GetValueSA009(com.pdatk);
				double db = basedam[0] * val[0];
				db /= 1000;
				double rd = Math.Round(db, MidpointRounding.AwayFromZero);
				int recoverHP = (int)rd;
				com.defDataList[effIndex].recovery[0] += (recoverHP <= val[1]) ? recoverHP : val[1];
				dam[0] = basedam [0];
				Debug.Log ("CheckSA009()  ＨＰ吸収  True    val" + string.Join(", val", val.Select((int value, int index) => string.Format("[{0}]{1}", index, value)).ToArray()));
				Debug.Log ("com.defDataList[" + effIndex + "].recovery[0] = " + com.defDataList[effIndex].recovery[0]);
				Debug.Log ("dam  " + string.Join(", ", dam.Select((int value, int index) => string.Format("[{0}]{1}", index, value)).ToArray()));
			}
			if (_funcDS.skillsControlF.CheckSA010(com.pdatk, com.atk, com.skills.skills)) {	// ＭＰ吸収
				val = GetValueSA010(com.pdatk);
				double db = basedam[0] * val[0];
				db /= 1000;
				double rd = Math.Round(db, MidpointRounding.AwayFromZero);
				int recoverMP = (int)rd;
				com.defDataList[effIndex].recovery[1] += (recoverMP <= val[1]) ? recoverMP : val[1];
				dam[0] = basedam [0];
				Debug.Log ("CheckSA010()  ＭＰ吸収  True    val" + string.Join(", val", val.Select((int value, int index) => string.Format("[{0}]{1}", index, value)).ToArray()));
				Debug.Log ("com.defDataList[" + effIndex + "].recovery[1] = " + com.defDataList[effIndex].recovery[1]);
				Debug.Log ("dam  " + string.Join(", ", dam.Select((int value, int index) => string.Format("[{0}]{1}", index, value)).ToArray()));
			}
			// HM attack adds its capped amount to slot 1, on top of any MP attack amount.
			if (_funcDS.skillsControlF.CheckSA012(com.pdatk, com.atk, com.skills.skills)) {	// ＨＭ攻撃
				val = GetValueSA012(com.pdatk);
				double db = basedam[0] * val[0];
				db /= 1000;
				double rd = Math.Round(db, MidpointRounding.AwayFromZero);
				int hm = (int)rd;
				dam[1] += (hm <= val[1]) ? hm : val[1];
				dam[0] = basedam [0];
				Debug.Log ("CheckSA012()  ＨＭ攻撃  True    val" + string.Join(", val", val.Select((int value, int index) => string.Format("[{0}]{1}", index, value)).ToArray()));
				Debug.Log ("dam  " + string.Join(", ", dam.Select((int value, int index) => string.Format("[{0}]{1}", index, value)).ToArray()));
			}
		}

		/// <summary>
		/// Builds per-attribute extra damage when dam is positive. For indices 0–5, the value is
		/// the party's plus the defender unit's CalcSE028..SE033 entry, reduced by
		/// (MAX_ATTRIBUTE_REDUCTION − clamped defender attribute) / 100 in integer division, so a
		/// defender attribute at the maximum removes nothing. For dam ≤0 the newly built list is
		/// returned unchanged.
		/// </summary>
		public DataSet.BattleSkillWork.AttributeDamageList ExtraDamageSE(DataSet.BattleSkillWork.BTLCommand com, int effIndex, int defIndex, int dam) {
			DataSet.DivisionData def = com.defDataList[effIndex].defData[defIndex].def;
			DataSet.PartyData pddef = com.pddef;
			DataSet.BattleSkillWork.AttributeDamageList retAtriDam = new DataSet.BattleSkillWork.AttributeDamageList();
			Debug.Log("ExtraDamageSE()");
			int attributeCmp = 0;
			if (dam > 0) {
				for(int i = 0; i < DataSetDef.STR_ATTRIBUTE.Count; i++) {
					switch(i) {
					case 0:
						Debug.Log("SE028（炎撃）  pddef.work.CalcSE028[0] = " + pddef.work.CalcSE028[0] + "  def.units[0].work.CalcSE028[0] = " + def.units[0].work.CalcSE028[0]);
						retAtriDam.val[i] = pddef.work.CalcSE028[0] + def.units[0].work.CalcSE028[0];
						attributeCmp = def.attribute[0];
						break;
					case 1:
						Debug.Log("SE029（水撃）  pddef.work.CalcSE029[0] = " + pddef.work.CalcSE029[0] + "  def.units[0].work.CalcSE029[0] = " + def.units[0].work.CalcSE029[0]);
						retAtriDam.val[i] = pddef.work.CalcSE029[0] + def.units[0].work.CalcSE029[0];
						attributeCmp = def.attribute[1];
						break;
					case 2:
						Debug.Log("SE030（風撃）  pddef.work.CalcSE030[0] = " + pddef.work.CalcSE030[0] + "  def.units[0].work.CalcSE030[0] = " + def.units[0].work.CalcSE030[0]);
						retAtriDam.val[i] = pddef.work.CalcSE030[0] + def.units[0].work.CalcSE030[0];
						attributeCmp = def.attribute[2];
						break;
					case 3:
						Debug.Log("SE031（土撃）  pddef.work.CalcSE031[0] = " + pddef.work.CalcSE031[0] + "  def.units[0].work.CalcSE031[0] = " + def.units[0].work.CalcSE031[0]);
						retAtriDam.val[i] = pddef.work.CalcSE031[0] + def.units[0].work.CalcSE031[0];
						attributeCmp = def.attribute[3];
						break;
					case 4:
						Debug.Log("SE032（光撃）  pddef.work.CalcSE032[0] = " + pddef.work.CalcSE032[0] + "  def.units[0].work.CalcSE032[0] = " + def.units[0].work.CalcSE032[0]);
						retAtriDam.val[i] = pddef.work.CalcSE032[0] + def.units[0].work.CalcSE032[0];
						attributeCmp = def.attribute[4];
						break;
					case 5:
						Debug.Log("SE033（闇撃）  pddef.work.CalcSE033[0] = " + pddef.work.CalcSE033[0] + "  def.units[0].work.CalcSE033[0] = " + def.units[0].work.CalcSE033[0]);
						retAtriDam.val[i] = pddef.work.CalcSE033[0] + def.units[0].work.CalcSE033[0];
						attributeCmp = def.attribute[5];
						break;
					}
					attributeCmp = Math.Min(ExtraConstants.MAX_ATTRIBUTE_REDUCTION, Math.Max(ExtraConstants.MIN_ATTRIBUTE_REDUCTION, attributeCmp));
					retAtriDam.val[i] = retAtriDam.val[i] - (ExtraConstants.MAX_ATTRIBUTE_REDUCTION - attributeCmp) / 100;
				}
			}
			return retAtriDam;
		}
	}
}
