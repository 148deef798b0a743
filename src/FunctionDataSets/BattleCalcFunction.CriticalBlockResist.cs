/*
 * Computes three chances for one battle command against one target: critical, block and resist.
 * Each is an integer total built from a base value, correction lists held in each unit's work data
 * and flat bonuses, then scaled per mille and clamped. All three methods find the target through
 * atk.units[0].work.com.defDataList[effIndex].defData[defIndex] and write condition flags,
 * attribute results and the deadly value back into that entry or into com, where CalcDamage reads
 * deadlyVal and com.asdAttri. CalcBlock reads the entry's critical flag, so that flag must already
 * be set before CalcBlock is called. CalcResist runs CheckResistAtrribute before
 * CheckResistStatusDiff because the latter divides by the attriVal the former stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SkillConfig;
using DataSet;
using UnityEngine.UI;

namespace FunctionDataSets
{
	public partial class BattleCalcFunction : FunctionDataSetBase
	{
		/// <summary>
		/// Returns the critical rate for one target, or 0 when the guard below fails. The
		/// attacker's correction lists are cleared and refilled on its work data, so after the call
		/// they describe this target.
		/// </summary>
		private Int32 CalcCritical(DataSet.BattleSkillWork.BTLCommand com, Int32 effIndex, Int32 defIndex)
		{
			Int32 ret = 0;

			UnityEngine.Debug.Log("CalcCritical()");

			DataSet.DivisionData atk = com.atk;

			DataSet.DivisionData def = atk.units[0].work.com.defDataList[effIndex].defData[defIndex].def;

			//アクティブスキル
			DataSet.ActiveSkillData asd = ((com.attackType != 0) ? ( null ) : ( atk.units[0].work.com.asd ));
			//スキル設定クラス
			SkillConfig.SkillsControl skillsControl = ((com.attackType != 0) ? ( null ) : ( atk.units[0].work.com.skills.skills ));

			DataSet.PartyData pdatk = atk.units[0].work.com.pdatk;
			DataSet.PartyData pddef = atk.units[0].work.com.pddef;

			UnityEngine.Debug.Log("com.attackType = " + com.attackType + "    0以外　または");

			if(asd != null) UnityEngine.Debug.Log("asd.datas.type = " + asd.datas.type + "    1以外でかつ");

			UnityEngine.Debug.Log("hit = " + atk.units[0].work.com.defDataList[effIndex].defData[defIndex].hit + "    true時クリティカル判定");
		
			//残りの条件：ダメージ計算に防御を使わない特殊スキルではない
			if( com.attackType != 0 || ( asd.datas.type != 1 && atk.units[0].work.com.defDataList[effIndex].defData[defIndex].hit ) )
			{
				// The block is reached for any non-normal attack, or for a normal attack whose
				// skill type is not 1 and which hit; otherwise ret stays 0. For attackType other
				// than 0, asd is null and the || stops before asd is read.
				atk.units[0].work.ClearValAtkDeadly();
				//攻撃値必殺補正ref
				List<Int32> valAtkDeadly = atk.units[0].work.valAtkDeadly;

				// Each Clear call must come before the matching GetValue call because the lists
				// live on the unit's work data and are reused. The locals hold references to those
				// lists, so the helpers fill the work lists themselves.
				atk.units[0].work.ClearValAtkCritical();
				//攻撃値クリティカル補正ref
				List<Int32> valAtkCritical = atk.units[0].work.valAtkCritical;

				//必殺補正値
				atk.units[0].work.valDeadly = 0;

				// valDeadly is reset just above, so an attacker without the deadly skill adds
				// nothing to the total. When CheckDeadly passes, the value is entries 0+1−2+3+4 of
				// valAtkDeadly, e.g. [30,10,5,0,0] gives 35. It is stored in work.valDeadly and
				// also in the entry's deadlyVal, which CalcDamage adds to critical power, and
				// condFlg[7] records it.
				if(_funcDS.skillsControlF.CheckDeadly( pdatk, atk, skillsControl ))
				{
					UnityEngine.Debug.Log("必殺あり");

					//攻撃値必殺補正更新
					GetValueDeadly(pdatk, atk, valAtkDeadly);
					UnityEngine.Debug.Log("valListDeadly    " + string.Join(", ", valAtkDeadly.Select((value, index) => String.Format("[{0}]{1}", index, value)).ToArray()));

					//必殺補正値
					atk.units[0].work.valDeadly = atk.units[0].work.com.defDataList[effIndex].defData[defIndex].deadlyVal = valAtkDeadly[0] + valAtkDeadly[1] - valAtkDeadly[2] + valAtkDeadly[3] + valAtkDeadly[4];

					//条件フラグ
					atk.units[0].work.com.defDataList[effIndex].defData[defIndex].condFlg[7] = true;
				}

				//防御値クリティカル補正ref
				def.units[0].work.ClearValDefCritical();
				// The defender list is cleared before the range and ascertain helpers run. Range
				// values go into the attacker list, while ascertain values go into the defender
				// list and also set condFlg[8].
				List<Int32> valDefCritical = def.units[0].work.valDefCritical;

				//攻撃値レンジ補正更新
				GetValueRangeAttack(pdatk, atk, valAtkCritical);

				//見切
				if(_funcDS.skillsControlF.CheckAscertain( pddef, def ))
				{
					//防御値見切補正更新
					GetValueAscertain(pddef, def, valDefCritical);
					//条件フラグ
					atk.units[0].work.com.defDataList[effIndex].defData[defIndex].condFlg[8] = true;
				}

				UnityEngine.Debug.Log("遠隔・見切補正");
				UnityEngine.Debug.Log("val    " + string.Join(", ", valDefCritical.Select((value, index) => String.Format("[{0}]{1}", index, value)).ToArray()));

				//暗闇
				atk.units[0].work.valDark = atk.units[0].work.com.defDataList[effIndex].defData[defIndex].condFlg[1] ? 100 : 0;

				// valDark, set just above, is 100 when the entry's condFlg[1] is already set and 0
				// otherwise; this code only reads that flag.
				UnityEngine.Debug.Log("暗闇補正");
				UnityEngine.Debug.Log("valDark    " + atk.units[0].work.valDark);

				//間隙
				if(_funcDS.skillsControlF.CheckGap( pddef, def ))
				{
					//条件フラグ
					atk.units[0].work.com.defDataList[effIndex].defData[defIndex].condFlg[10] = true;
					// Gap sets condFlg[10] and the defender's valGap to 100 when CheckGap passes;
					// the else branch resets both to 0, so the flag and value reflect this target
					// only.
					def.units[0].work.valGap = 100;
				}
				else
				{
					//条件フラグ
					atk.units[0].work.com.defDataList[effIndex].defData[defIndex].condFlg[10] = false;
					def.units[0].work.valGap = 0;
				}

				UnityEngine.Debug.Log("間隙補正");
				UnityEngine.Debug.Log("valGap    " + def.units[0].work.valGap);

				//潜伏補正
				valDefCritical[4] = -(def.units[0].work.valDefHide[0] + def.units[0].work.valDefHide[1] - def.units[0].work.valDefHide[2] + def.units[0].work.valDefHide[3]);

				// Entry 4 of the defender list was just overwritten with the negated hide sum
				// (0+1−2+3 of valDefHide), e.g. [20,10,5,0] gives −25. Because the total subtracts
				// valDefCritical[4], the hide sum ends up added to the rate.
				UnityEngine.Debug.Log("潜伏補正");
				UnityEngine.Debug.Log("valdef    " + string.Join(", ", valDefCritical.Select((value, index) => String.Format("[{0}]{1}", index, value)).ToArray()));


				//リミッター
				LimitCorrectionVal(valAtkCritical);
				// Both lists pass through LimitCorrectionVal only after every entry, including the
				// hide term, has been written.
				LimitCorrectionVal(valDefCritical);

				UnityEngine.Debug.Log("リミッター後");
				UnityEngine.Debug.Log("valatk    " + string.Join(", ", valAtkCritical.Select((value, index) => String.Format("[{0}]{1}", index, value)).ToArray()));
				UnityEngine.Debug.Log("valdef    " + string.Join(", ", valDefCritical.Select((value, index) => String.Format("[{0}]{1}", index, value)).ToArray()));

				//ＣＲ率[ＣＲ下限値[0]～ＣＲ上限値[500]]＝(ＣＲ値＋能力補正総計＋強化補正総計－弱体補正総計＋ＡＳ補正総計＋環境補正総計＋状態補正総計)×倍率値
				Int32 aMaxDiff = 1000 + ExtraConstants.VAL_CRITICAL_RATE_COEFF_ATK + ExtraConstants.VAL_CRITICAL_RATE_COEFF_DEF + ExtraConstants.VAL_CRITICAL_RATE_COEFF_SPECIAL;

				//基本値計算
				Int32 crBase = ( ( atk.status.tec > def.status.tec ) ? ( ExtraConstants.VAL_CRITICAL_BASE + (Int32)((DOUBLE)(float)atk.status.tec).Sqrt * 5 ) : ( ExtraConstants.VAL_CRITICAL_BASE ) );

				// crBase is VAL_CRITICAL_BASE, plus five times the integer part of tec's Sqrt
				// value only when the attacker's tec exceeds the defender's; truncation happens
				// before the ×5. Each slot pairs attacker minus defender, except slot 2, where
				// both entries are subtracted. The dark, gap and deadly bonuses are then added.
				ret += crBase + (valAtkCritical[0] - valDefCritical[0]) + (valAtkCritical[1] - valDefCritical[1]) - (valAtkCritical[2] + valDefCritical[2]) + (valAtkCritical[3] - valDefCritical[3]) + (valAtkCritical[4] - valDefCritical[4]) + atk.units[0].work.valDark + def.units[0].work.valGap + atk.units[0].work.valDeadly;

				UnityEngine.Debug.Log("ＣＲ率[ＣＲ下限値[0]~ＣＲ上限値[500]]＝(ＣＲ値＋能力補正総計＋強化補正総計－弱体補正総計＋ＡＳ補正総計＋環境補正総計＋状態補正総計)×倍率値");
				UnityEngine.Debug.Log("ret += crBase(" + crBase + ")");
				UnityEngine.Debug.Log("+ (val[0](" + valAtkCritical[0] +") - valdef[0](" + valDefCritical[0] + "))");
				UnityEngine.Debug.Log("+ (val[1](" + valAtkCritical[1] +") - valdef[1](" + valDefCritical[1] + "))");
				UnityEngine.Debug.Log("+ (val[2](" + valAtkCritical[2] +") + valdef[2](" + valDefCritical[2] + "))");
				UnityEngine.Debug.Log("+ (val[3](" + valAtkCritical[3] +") - valdef[3](" + valDefCritical[3] + "))");
				UnityEngine.Debug.Log("+ (val[4](" + valAtkCritical[4] +") - valdef[4](" + valDefCritical[4] + "))");
				UnityEngine.Debug.Log("+ atk.units[0].work.valDark(" + atk.units[0].work.valDark +")");
				UnityEngine.Debug.Log("+ def.units[0].work.valGap(" + def.units[0].work.valGap +")");
				UnityEngine.Debug.Log("+ atk.units[0].work.valDeadly(" + atk.units[0].work.valDeadly +");");
				UnityEngine.Debug.Log("ret = " + ret);

				//倍率
				ret *= aMaxDiff;
				UnityEngine.Debug.Log("ret *= rate(" + aMaxDiff + ") = " + ret);
				// Together with the multiply above, this scales ret per mille by aMaxDiff, which
				// is 1000 plus three coefficients. With coefficients summing to 100, aMaxDiff is
				// 1100 and a total of 120 becomes 132. Integer division truncates toward zero.
				ret /= 1000;
				UnityEngine.Debug.Log("ret /= 1000   = " + ret);

				//リミッター
				ret = Math.Min(ExtraConstants.MAX_CRITICAL_TOTAL, Math.Max(ExtraConstants.MIN_CRITICAL_TOTAL, ret));
				UnityEngine.Debug.Log("リミッター（0～500）");
				UnityEngine.Debug.Log("ret = " + ret);
			}

			// ret is 0 when the guard failed; otherwise it is the scaled total, clamped between
			// MIN_CRITICAL_TOTAL and MAX_CRITICAL_TOTAL.
			return ret;
		}

		/// <summary>
		/// Returns the block rate for one target. The rate is non-zero only when three gates pass
		/// in order: the attack is not a normal attack with a type-1 skill, the target was hit
		/// without a critical, and the defender has a block skill.
		/// </summary>
		private Int32 CalcBlock(DataSet.BattleSkillWork.BTLCommand com, Int32 effIndex, Int32 defIndex)
		{
			Int32 ret = 0;

			UnityEngine.Debug.Log("CalcBlock()");

			DataSet.DivisionData atk = com.atk;
			DataSet.DivisionData def = atk.units[0].work.com.defDataList[effIndex].defData[defIndex].def;

			//アクティブスキル
			DataSet.ActiveSkillData asd = atk.units[0].work.com.asd;
			//スキル設定クラス
			SkillConfig.SkillsControl skillsControl = atk.units[0].work.com.skills.skills;

			DataSet.PartyData pdatk = atk.units[0].work.com.pdatk;
			DataSet.PartyData pddef = atk.units[0].work.com.pddef;

			//残りの条件：ダメージ計算に防御を使わない特殊スキルではない
			if( com.attackType != 0 || asd.datas.type != 1 )
			{
				if( atk.units[0].work.com.defDataList[effIndex].defData[defIndex].hit && !atk.units[0].work.com.defDataList[effIndex].defData[defIndex].critical)
				{
					if( _funcDS.skillsControlF.CheckBlockSkill( pddef, def ) )
					{
						UnityEngine.Debug.Log("命中時回復、クリティカル以外でブロックスキルあり");
						// The base stat is the defender's mnd when attackType is not 1 and the
						// skill category is not 0, and def otherwise. The block base is
						// VAL_BLOCK_BASE plus five times the integer part of that stat's Sqrt
						// value.
						DOUBLE blockBaseAdd = ( ( com.attackType != 1 && asd.datas.category != 0 ) ? ( (DOUBLE)(float)def.status.mnd ) : ( (DOUBLE)(float)def.status.def ) );
						UnityEngine.Debug.Log("物理攻撃ならdef(" + def.status.def + ")、術式攻撃ならmnd(" + def.status.mnd +")  blockBaseAdd = " + blockBaseAdd);

						//ブロック基本値計算
						Int32 blockVal = ExtraConstants.VAL_BLOCK_BASE + (Int32)blockBaseAdd.Sqrt * 5;
						UnityEngine.Debug.Log("blockBaseVal = " + blockVal);

						// valDefBlock is cleared before GetValueBlockSkill fills it. CalcResist
						// clears and refills the same list, so after a later CalcResist call it
						// holds resist values.
						def.units[0].work.ClearValDefBlock();
						List<Int32> valDefBlock = def.units[0].work.valDefBlock;

						GetValueBlockSkill(pddef, def, valDefBlock);
						UnityEngine.Debug.Log("GetValueBlockSkill  " + atk.units[0].work.atkType + "    valdef" + string.Join(", valdef", valDefBlock.Select((value, index) => String.Format("[{0}]{1}", index, value)).ToArray()));

						LimitCorrectionVal(valDefBlock);
					
						//倍率値
						Int32 aMaxRate = 1000 + ExtraConstants.VAL_BLOCK_RATE_COEFF_ATK + ExtraConstants.VAL_BLOCK_RATE_COEFF_DEF + ExtraConstants.VAL_BLOCK_RATE_COEFF_SPECIAL + ExtraConstants.VAL_BLOCK_RATE_COEFF_SPECIAL_PARTY;

						// The total is base + entries 0+1−2+3, e.g. base 40 with [10,5,8,0] gives
						// 47. It is then scaled per mille by aMaxRate and clamped to the block
						// bounds.
						ret += blockVal + valDefBlock[0] + valDefBlock[1] - valDefBlock[2] + valDefBlock[3];
						ret *= aMaxRate;
						ret /= 1000;
					
						ret = Math.Min(ExtraConstants.MAX_BLOCK_TOTAL, Math.Max(ExtraConstants.MIN_BLOCK_TOTAL, ret));
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Returns the resist rate for one target. CheckResistAtrribute runs first and stores
		/// attriVal in the entry. A value below 1 gives a flat 1000; otherwise the mnd-based value,
		/// the charm penalty and the resist corrections are combined. A final check can force 0
		/// over either result.
		/// </summary>
		private Int32 CalcResist(DataSet.BattleSkillWork.BTLCommand com, Int32 effIndex, Int32 defIndex)
		{
			Int32 ret = 0;

			DataSet.DivisionData atk = com.atk;
			DataSet.DivisionData def = atk.units[0].work.com.defDataList[effIndex].defData[defIndex].def;

			//アクティブスキル
			DataSet.ActiveSkillData asd = ((com.attackType != 0) ? ( null ) : ( atk.units[0].work.com.asd ));
			//スキル設定クラス
			SkillConfig.SkillsControl skillsControl = ((com.attackType != 0) ? ( null ) : ( atk.units[0].work.com.skills.skills ));

			DataSet.PartyData pdatk = atk.units[0].work.com.pdatk;
			DataSet.PartyData pddef = atk.units[0].work.com.pddef;

			UnityEngine.Debug.Log("CalcResist()");

			if(asd != null)
			{
				UnityEngine.Debug.Log( asd.datas.name + "  type = " + asd.datas.type + "  category = " + asd.datas.category + "  hit = " + atk.units[0].work.com.defDataList[effIndex].defData[defIndex].hit + "  critical = " + atk.units[0].work.com.defDataList[effIndex].defData[defIndex].critical);
			}

			//リストを作成して属性チェック、属性相性を返す
			CheckResistAtrribute(com, effIndex, defIndex);

			UnityEngine.Debug.Log("atk.units[0].work.com.defDataList[" + effIndex + "].defData[" + defIndex + "].attriVal = " + atk.units[0].work.com.defDataList[effIndex].defData[defIndex].attriVal);

			// CheckResistAtrribute caps attriVal at 3000 and turns negatives into 10, so it is
			// below 1 only when the ratio truncates to 0. This branch also keeps
			// CheckResistStatusDiff, which divides by attriVal, from running with 0.
			if( atk.units[0].work.com.defDataList[effIndex].defData[defIndex].attriVal < 1 )
			{
				ret = 1000;
			}
			else
			{
				// resistVal is kept on the defender's work data and is added into the total below.
				def.units[0].work.resistVal = CheckResistStatusDiff(com, effIndex, defIndex);

				UnityEngine.Debug.Log("def.units[0].work.resistVal = " + def.units[0].work.resistVal);

				//魅了
				if(_funcDS.skillsControlF.CheckResistSkill(pddef, def))
				{
					// Charm sets resSub to 100 and condFlg[9]; the else resets both, so an earlier
					// target's charm does not carry over.
					UnityEngine.Debug.Log("魅了あり");
					def.units[0].work.resSub = 100;
					atk.units[0].work.com.defDataList[effIndex].defData[defIndex].condFlg[9] = true;
				}
				else
				{
					UnityEngine.Debug.Log("魅了なし");
					def.units[0].work.resSub = 0;
					atk.units[0].work.com.defDataList[effIndex].defData[defIndex].condFlg[9] = false;
				}

				// The resist corrections are written into valDefBlock, the list CalcBlock uses,
				// after clearing it. resSub is added to entry 2, which the total subtracts, so
				// charm lowers the rate by 100 before scaling.
				def.units[0].work.ClearValDefBlock();
				List<Int32> valDefResist = def.units[0].work.valDefBlock;
				GetValueResistSkill(pddef, def, valDefResist);
				valDefResist[2] = valDefResist[2] + def.units[0].work.resSub;

				LimitCorrectionVal(valDefResist);

				Int32 aMaxRate = 1000 + ExtraConstants.VAL_RESIST_RATE_COEFF_ATK + ExtraConstants.VAL_RESIST_RATE_COEFF_DEF + ExtraConstants.VAL_RESIST_RATE_COEFF_SPECIAL + ExtraConstants.VAL_RESIST_RATE_COEFF_SPECIAL_PARTY;

				// The total is resistVal + entries 0+1−2+3, scaled per mille by aMaxRate and
				// clamped to the resist bounds. For example, resistVal 60 with [0,0,100,0] under
				// charm gives −40 before scaling, and the clamp raises it to at least
				// MIN_RESIST_TOTAL.
				ret += def.units[0].work.resistVal + valDefResist[0] + valDefResist[1] - valDefResist[2] + valDefResist[3];
				ret *= aMaxRate;
				ret /= 1000;
				ret = Math.Min(ExtraConstants.MAX_RESIST_TOTAL, Math.Max(ExtraConstants.MIN_RESIST_TOTAL, ret));
			}

			// Resist is forced to 0, including the flat 1000, for attackType 1, for a skill of
			// type 1 or category 0, and for a hit that was also critical.
			if(com.attackType == 1 || asd.datas.type == 1 || asd.datas.category == 0 || ( atk.units[0].work.com.defDataList[effIndex].defData[defIndex].hit && atk.units[0].work.com.defDataList[effIndex].defData[defIndex].critical ) )
			{
				ret = 0;
			}

			return ret;
		}

		/// <summary>
		/// Picks the attack attribute index, stores it in the entry's attri and in com.asdAttri,
		/// and returns the per-mille attribute affinity, which is also stored in attriVal. For a
		/// normal attack whose skill attributes sum above 0, the index comes from
		/// DataSetDef.GetListIndex over those attributes; otherwise index 6 is used.
		/// </summary>
		private Int32 CheckResistAtrribute(DataSet.BattleSkillWork.BTLCommand com, Int32 effIndex, Int32 defIndex)
		{
			DataSet.DivisionData atk = com.atk;
			DataSet.DivisionData def = atk.units[0].work.com.defDataList[effIndex].defData[defIndex].def;

			//アクティブスキル
			DataSet.ActiveSkillData asd = atk.units[0].work.com.asd;
			//スキル設定クラス
			SkillConfig.SkillsControl skillsControl = atk.units[0].work.com.skills.skills;

			DataSet.PartyData pdatk = atk.units[0].work.com.pdatk;
			DataSet.PartyData pddef = atk.units[0].work.com.pddef;

			//アクティブスキル属性値
			Int32 attri;
			DOUBLE atkAttributeVal;
			DOUBLE defAttributeVal;
			if( com.attackType == 0 )
			{
				if( asd.datas.attribute.Sum() > 0 )
				{
					//属性
					attri = atk.units[0].work.com.defDataList[effIndex].defData[defIndex].attri = DataSetDef.GetListIndex(asd.datas.attribute, true);
					UnityEngine.Debug.Log( asd.datas.name + "スキル　　attri = " + attri + " は " + DataSetDef.STR_ATTRIBUTE[attri] + " 属性");
					// The attacker value is the skill's attribute at that index plus the attacker
					// unit's attribute1 entry.
					atkAttributeVal = (DOUBLE)(float)(asd.datas.attribute[attri] + atk.units[0].work.attribute1[attri]);
					UnityEngine.Debug.Log("アクティブスキル属性値  asd.datas.attribute[" + attri + "](" + asd.datas.attribute[attri] + ") + atk.units[0].work.attribute1[" + attri + "](" + atk.units[0].work.attribute1[attri] + ")    =  " + atkAttributeVal);
				}
				else
				{
					//属性：その他
					attri = atk.units[0].work.com.defDataList[effIndex].defData[defIndex].attri = 6;
					atkAttributeVal = (DOUBLE)(float)atk.units[0].work.attribute1[attri];
					UnityEngine.Debug.Log("アクティブスキル属性値  各属性値が0なので　atk.units[0].work.attribute1[" + attri + "](" + atk.units[0].work.attribute1[attri] + ")のみ    =  " + atkAttributeVal);
				}
			}
			else
			{
				//属性：その他
				attri = atk.units[0].work.com.defDataList[effIndex].defData[defIndex].attri = 6;
				// Non-normal attacks always use index 6; asd may be null here, so its term then
				// counts as 0.
				atkAttributeVal = (DOUBLE)(float)((asd == null ? 0 : asd.datas.attribute[attri]) + atk.units[0].work.attribute1[attri]);
				UnityEngine.Debug.Log("アクティブスキル属性値  asd.datas.attribute[" + attri + "](" + (asd == null ? 0 : asd.datas.attribute[attri]) + ") + atk.units[0].work.attribute1[" + attri + "](" + atk.units[0].work.attribute1[attri] + ")    =  " + atkAttributeVal);
			}

			// CalcDamage reads com.asdAttri to pick the skill and defender attribute for its
			// attribute correction.
			com.asdAttri = attri;

			//防御側アクティブスキル対応属性値
			defAttributeVal = (DOUBLE)(float)def.attribute[attri];
			UnityEngine.Debug.Log("防御側アクティブスキル対応属性値(def.attribute[" + attri + "]) = " + def.attribute[attri] + "    =  " + defAttributeVal);

			//属性相性値計算
			Int32 atkVal = (Int32)(double)( ((atkAttributeVal + 10d) / (defAttributeVal + 10d) ) * 1000d);

			// atkVal is (attacker + 10) / (defender + 10) × 1000, truncated. For example, attacker
			// 20 and defender 5 give 30/15×1000 = 2000.
			UnityEngine.Debug.Log("atkval(" + atkAttributeVal + " + 10) / defval(" + defAttributeVal + " + 10) * 1000 = " + atkVal);

			UnityEngine.Debug.Log("属性相性値  " + ( atkVal <= 3000 ? ( atkVal >= 0 ? ( atkVal.ToString() ) : ("10") ) : ("3000") ));

			atk.units[0].work.com.defDataList[effIndex].defData[defIndex].attriAtkVal = atkAttributeVal;
			atk.units[0].work.com.defDataList[effIndex].defData[defIndex].attriDefVal = defAttributeVal;

			// The stored and returned affinity is atkVal when it lies in 0..3000, 3000 when above,
			// and 10 when negative. The raw attacker and defender values are kept in attriAtkVal
			// and attriDefVal.
			return atk.units[0].work.com.defDataList[effIndex].defData[defIndex].attriVal = ( atkVal <= 3000 ? ( atkVal >= 0 ? ( atkVal ) : (10) ) : (3000) );
		}

		/// <summary>
		/// Derives the mnd-based resist value: VAL_RESIST_BASE plus the Sqrt value of the
		/// defender's mnd, then minus the Sqrt of the mnd gap when the attacker's mnd is higher, or
		/// plus it otherwise. The result is truncated to an integer, then divided by the affinity
		/// and clamped.
		/// </summary>
		private Int32 CheckResistStatusDiff(DataSet.BattleSkillWork.BTLCommand com, Int32 effIndex, Int32 defIndex)
		{
			DataSet.DivisionData atk = com.atk;
			DataSet.DivisionData def = atk.units[0].work.com.defDataList[effIndex].defData[defIndex].def;

			Int32 ret = 0;
			DOUBLE mndDef = (DOUBLE)(float)def.status.mnd;
			UnityEngine.Debug.Log("def.status.mnd(" + def.status.mnd + ")  atk.status.mnd(" + atk.status.mnd + ")");
			DOUBLE mndDiff;
			if( def.status.mnd < atk.status.mnd )
			{
				mndDiff = (DOUBLE)(float)(atk.status.mnd - def.status.mnd);
				UnityEngine.Debug.Log("mndDiff = " + atk.status.mnd + " - " + def.status.mnd + " = " + mndDiff);
				ret = (Int32)(ExtraConstants.VAL_RESIST_BASE + mndDef.Sqrt- mndDiff.Sqrt );
				UnityEngine.Debug.Log("ret = (int)(ExtraConstants.VAL_RESIST_BASE(" + ExtraConstants.VAL_RESIST_BASE + ") + mndDef.Sqrt(" + mndDef.Sqrt + ") - mndDiff.Sqrt(" + mndDiff.Sqrt + "))  = " + ret);
			}
			else
			{
				mndDiff = (DOUBLE)(float)(def.status.mnd - atk.status.mnd);
				UnityEngine.Debug.Log("mndDiff = " + def.status.mnd + " - " + atk.status.mnd + " = " + mndDiff);
				ret = (Int32)(ExtraConstants.VAL_RESIST_BASE + mndDef.Sqrt + mndDiff.Sqrt );
				UnityEngine.Debug.Log("ret = (int)(ExtraConstants.VAL_RESIST_BASE(" + ExtraConstants.VAL_RESIST_BASE + ") + mndDef.Sqrt(" + mndDef.Sqrt + ") + mndDiff.Sqrt(" + mndDiff.Sqrt + "))  = " + ret);
			}

			// Multiplying by 1000 and dividing by attriVal makes the value fall as affinity rises:
			// a base of 50 with attriVal 2000 becomes 50000/2000 = 25, while attriVal 500 gives
			// 100. attriVal must already be at least 1, as CalcResist ensures.
			ret *= 1000;
			UnityEngine.Debug.Log(ret + " / atk.units[0].work.com.defDataList[" + effIndex + "].defData[" + defIndex + "].attriVal(" + atk.units[0].work.com.defDataList[effIndex].defData[defIndex].attriVal + ")");
			ret /= atk.units[0].work.com.defDataList[effIndex].defData[defIndex].attriVal;
			UnityEngine.Debug.Log("リミット前  ret = " + ret);
			// Clamped to MIN_RESIST_DIFF..MAX_RESIST_DIFF before CalcResist adds it to the total.
			return Math.Min(ExtraConstants.MAX_RESIST_DIFF, Math.Max(ExtraConstants.MIN_RESIST_DIFF, ret));
		}
	}
}
