/*
 * Computes the turn-order (initiative) value and the hit value for the battle commands, plus a
 * rounding helper and a reset for the CalcSC016 work list. Both calculations share one pattern. A
 * per-unit work list is cleared and then filled by the GetValue methods, each of which adds skill
 * and party totals into slots 0 to 3 (and slot 4 for hit). The lists are then clamped by a limiter
 * and folded into a per-mille multiplier on a base of 1000. The correction lists live on the
 * units' work objects, so the values left after a call stay visible to other code until the next
 * clear.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using SkillConfig;
using DataSet;

namespace FunctionDataSets {

	public partial class BattleCalcFunction : FunctionDataSetBase {

		public List<BTLInitiative> initiativeData = new List<BTLInitiative>( );


		public BattleCalcFunction( ) {
		}


		#region	計算基礎処理		@@@Calc
		//--------------------------------------_CALC
		public int CalcRound ( int val , int digit ) {
			int i = val / ( int )System.Math.Pow ( 10 , ( digit - 1 ) );
			int e = i % 10;
			i = e <= 4 ? i / 10 : i / 10 + 1;
			i *= ( int )System.Math.Pow ( 10 , digit );
			return i;
		}
		#endregion


		#region	計算権力の求数値
		/// <summary>
		/// Builds the initiative from skill speed plus technique plus a random bonus, scales it by
		/// the clamped initiative corrections and the fixed rate, clamps it, and writes it to
		/// ini.val as well as returning it.
		/// </summary>
		private int CalcInitiative ( BTLInitiative ini ) {
			DivisionData atk = ini.atk;
			ActiveSkillData asd = ini.asd;
			PartyData partyDataAtk = atk.units [ 0 ].work.com.pdatk;
			Debug.Log ( "CalcInitiative()    " + atk.unique );

			int wk = 0 , _wk;
			int asSpeed;
			// When CheckSC018 passes, the skill's own speed is replaced by 1 and the command is
			// flagged so later code can see that SC018 applied.
			if ( _funcDS.skillsControlF.CheckSC018 ( partyDataAtk , atk ) ) {
				asSpeed = 1;
				atk.units [ 0 ].work.com.flgSC018 = true;
			}
			else {
				asSpeed = asd.datas.speed;
			}
			int rate = 1000 + ExtraConstants.VAL_INITIATIVE_RATE_COEFF + ExtraConstants.VAL_INITIATIVE_RATE_COEFF_PARTY;

			wk = asSpeed + atk.status.tec;
			Debug.Log ( "ret = asSpeed(" + asSpeed + ") + atk.status.tec(" + atk.status.tec + ")  = " + wk );
			// 乱数
			DOUBLE dtec = ( DOUBLE )( float )atk.status.tec;
			// Random.Range with int arguments excludes the upper bound, so the bonus is 0 to
			// (floor of the root minus 1) times 10. For example, tec 100 gives a root of 10 and a
			// bonus of 0 to 90. When the root is below 1 the range is empty and the bonus is 0.
			wk += Random.Range ( 0 , ( int )dtec.Sqrt ) * 10;
			Debug.Log ( "ret += UnityEngine.Random.Range(0, (int)tec.Sqrt(" + ( int )dtec.Sqrt + "))) * 10  = " + wk );

			// Clearing first is required because GetValueInitiative only adds into the list, so
			// stale totals from an earlier command would otherwise accumulate.
			atk.units [ 0 ].work.ClearValAtkInitiative ( );
			this.GetValueInitiative ( partyDataAtk , atk , atk.units [ 0 ].work.valAtkInitiative );
			List<int> val = atk.units [ 0 ].work.valAtkInitiative;
			Debug.Log ( "valAtkInitiative    " + string.Join ( ",  " , val.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) ) );
			// The clamp writes back into the unit's own list, so the stored valAtkInitiative holds
			// the limited values afterwards. The list must have at least four entries.
			this.LimitCorrectionValInitiative ( val );
			Debug.Log ( "リミッター後" );
			Debug.Log ( "valAtkInitiative    " + string.Join ( ",  " , val.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) ) );
			// Per-mille multiplier: slots 0, 1 and 3 raise it and slot 2 lowers it. For example,
			// [50,30,20,0] gives 1060.
			_wk = 1000 + val [ 0 ] + val [ 1 ] - val [ 2 ] + val [ 3 ];
			Debug.Log ( "wkval = val[0] + val[1] - val[2] + val[3]  = " + _wk );

			double wk2 = wk;
			Debug.Log ( "ret = " + wk + "    (double)ret2 = " + wk2 );
			// Continuing the example, wk 150 times 1060 over 1000 is 159.0, which rounds to 159. A
			// .5 result is rounded away from zero.
			wk = ( int )System.Math.Round ( wk2 * _wk / 1000 , System.MidpointRounding.AwayFromZero );
			Debug.Log ( "ret = (int)Math.Round(ret2 * wkval / 1000, MidpointRounding.AwayFromZero)  = " + wk );

			// Integer scaling by the rate truncates. For example, 159 times 1050 over 1000 gives
			// 166.
			wk *= rate;
			wk /= 1000;
			Debug.Log ( "ret = ret * rate(" + rate + ") / 1000  = " + wk );
			wk = System.Math.Min ( ExtraConstants.MAX_INITIATIVE_VALUE , System.Math.Max ( ExtraConstants.MIN_INITIATIVE_VALUE , wk ) );
			Debug.Log ( "リミッター（0～999999）後    ret = " + wk );
			return ini.val = wk;
		}
		/// <summary>
		/// Clamps slots 0 to 3 of a hit correction list to their limits. Slot 4 is clamped only
		/// when the list has exactly five entries, and CalcHit reads slot 4 of both lists it passes
		/// here.
		/// </summary>
		private void LimitCorrectionVal ( List<int> datlst ) {
			datlst [ 0 ] = System.Math.Min ( ExtraConstants.MAX_CORRECTION_ABILITY_TOTAL , System.Math.Max ( ExtraConstants.MIN_CORRECTION_ABILITY_TOTAL , datlst [ 0 ] ) );
			datlst [ 1 ] = System.Math.Min ( ExtraConstants.MAX_CORRECTION_BUFF_TOTAL , System.Math.Max ( ExtraConstants.MIN_CORRECTION_BUFF_TOTAL , datlst [ 1 ] ) );
			datlst [ 2 ] = System.Math.Min ( ExtraConstants.MAX_CORRECTION_DEBUFF_TOTAL , System.Math.Max ( ExtraConstants.MIN_CORRECTION_DEBUFF_TOTAL , datlst [ 2 ] ) );
			datlst [ 3 ] = System.Math.Min ( ExtraConstants.MAX_CORRECTION_PARTY_TOTAL , System.Math.Max ( ExtraConstants.MIN_CORRECTION_PARTY_TOTAL , datlst [ 3 ] ) );
			if ( datlst.Count == 5 ) {
				datlst [ 4 ] = System.Math.Min ( ExtraConstants.MAX_CORRECTION_CONDITION , System.Math.Max ( ExtraConstants.MIN_CORRECTION_CONDITION , datlst [ 4 ] ) );
			}
		}
		/// <summary>
		/// Initiative variant of the limiter with its own bounds. It touches only slots 0 to 3.
		/// </summary>
		private void LimitCorrectionValInitiative ( List<int> datlst ) {
			datlst [ 0 ] = System.Math.Min ( ExtraConstants.MAX_CORRECTION_ABILITY_TOTAL_INITIATIVE , System.Math.Max ( ExtraConstants.MIN_CORRECTION_ABILITY_TOTAL_INITIATIVE , datlst [ 0 ] ) );
			datlst [ 1 ] = System.Math.Min ( ExtraConstants.MAX_CORRECTION_BUFF_TOTAL_INITIATIVE , System.Math.Max ( ExtraConstants.MIN_CORRECTION_BUFF_TOTAL_INITIATIVE , datlst [ 1 ] ) );
			datlst [ 2 ] = System.Math.Min ( ExtraConstants.MAX_CORRECTION_DEBUFF_TOTAL_INITIATIVE , System.Math.Max ( ExtraConstants.MIN_CORRECTION_DEBUFF_TOTAL_INITIATIVE , datlst [ 2 ] ) );
			datlst [ 3 ] = System.Math.Min ( ExtraConstants.MAX_CORRECTION_PARTY_TOTAL_INITIATIVE , System.Math.Max ( ExtraConstants.MIN_CORRECTION_PARTY_TOTAL_INITIATIVE , datlst [ 3 ] ) );
		}
		#endregion


		#region	計算命中の求数値
		/// <summary>
		/// Returns the hit value per mille for one effect against one defender. It returns 1000
		/// when the command is not active, the effect needs no hit check, or CheckInfallible
		/// passes. It returns 0 when the luck condition fires. Otherwise it returns the corrected
		/// and clamped value.
		/// </summary>
		private int CalcHit ( BattleSkillWork.BTLCommand com , int effIndex , int defIndex ) {
			int ret = 1000;
			DivisionData atk = com.atk;
			// The defender comes from the attacker's command data, indexed by effect and by target
			// within that effect.
			DivisionData def = atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].def;
			ActiveSkillData asd = ( com.attackType == ATKTYPE.ACTIVE ) ? atk.units [ 0 ].work.com.asd : null;
			SkillsControl skillsControl = ( com.attackType == ATKTYPE.ACTIVE ) ? atk.units [ 0 ].work.com.skills.skills : null;
			PartyData partydatAtk		= atk.units[0].work.com.pdatk;
			PartyData partydatDef		= atk.units[0].work.com.pddef;

			Debug.Log ( $"クリア前    valDefHide{string.Join ( ", valDefHide" , def.units [ 0 ].work.valDefHide.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
			// valDefHide is reset before anything else so GetValueHide below starts from zero. The
			// logs on either side show the list before and after the reset.
			def.units [ 0 ].work.ClearValDefHide ( );
			Debug.Log ( $"クリア前    valDefHide{string.Join ( ", valDefHide" , def.units [ 0 ].work.valDefHide.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );

			Debug.Log ( "CalcHit()　各skills" );
			Debug.Log ( "********************************************************************************" );
			Debug.Log ( $"攻撃パーティ（{partydatAtk.unique}）" );
			Debug.Log ( $"  skill  {string.Join ( ", " , partydatAtk.skills.skills.skill.Select ( ( value , index ) => $"[{index}]{value.id}({value.name} {value.power}/{value.value})" ).ToArray ( ) )}" );
			Debug.Log ( $"攻撃キャラ（{atk.units [ 0 ].unique}）" );
			Debug.Log ( $"  skill  {string.Join ( ", " , atk.units [ 0 ].skills.skills.skill.Select ( ( value , index ) => $"[{index}]{value.id}({value.name} {value.power}/{value.value})" ).ToArray ( ) )}" );
			//	アクティブスキル
			if ( asd != null && skillsControl != null ) {
				Debug.Log ( $"アクティブスキル（{asd.datas.name}）  処理effect[{effIndex}]{asd.datas.effect [ effIndex ].id}({asd.datas.effect[effIndex].name})" );
				Debug.Log ( $"  skill  {string.Join ( ", " , skillsControl.skill.Select ( ( value , index ) => $"[{index}]{value.id}({value.name} {value.power}/{value.value})" ).ToArray ( ) )}" );
			}
			Debug.Log ( $"防御パーティ（{partydatDef.unique}）" );
			Debug.Log ( $"  skill  {string.Join ( ", " , partydatDef.skills.skills.skill.Select ( ( value , index ) => $"[{index}]{value.id}({value.name} {value.power}/{value.value})" ).ToArray ( ) )}" );
			Debug.Log ( $"防御キャラ（{def.units [ 0 ].unique}）" );
			Debug.Log ( $"  skill  {string.Join ( ", " , def.units [ 0 ].skills.skills.skill.Select ( ( value , index ) => $"[{index}]{value.id}({value.name} {value.power}/{value.value})" ).ToArray ( ) )}" );
			Debug.Log ( "********************************************************************************" );

			Debug.Log ( $"攻撃状態異常属性  {string.Join ( ", " , atk.resist.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
			Debug.Log ( $"攻撃属性          {string.Join ( ", " , atk.attribute.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
			Debug.Log ( $"防御状態異常属性  {string.Join ( ", " , def.resist.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
			Debug.Log ( $"防御属性          {string.Join ( ", " , def.attribute.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );

			// 攻撃条件
			CheckCondAll ( com , effIndex , defIndex );
			// まず命中チェックを行うか確認しなければならない
			if ( com.attackType == ATKTYPE.ACTIVE && this.CheckHitCheck ( asd , effIndex ) ) {
				if ( !_funcDS.skillsControlF.CheckInfallible ( partydatAtk , atk , skillsControl ) ) {
					// Only the attacker list is cleared here. The defender list is cleared after
					// the luck roll, so a 0 result leaves valDefHit untouched.
					atk.units [ 0 ].work.ClearValAtkHit ( );
					List<int> val = atk.units [ 0 ].work.valAtkHit;

					// 運				運負け時、絶対減衰
					bool cond1 = atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].condFlg [ 1 ];
					// When the SE007 condition holds, the hit becomes 0 whenever Rand1000()
					// returns a value below 250.
					if ( cond1 && DataSetDef.Rand1000 ( ) < 250 ) {
						ret = 0;
					}
					else {
						// 麻痺				対象が麻痺なら攻撃命中と能力抵抗が増加
						bool cond2 = atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].condFlg [ 2 ];
						// 抵抗阻害			遠隔なら攻撃命中増加
						bool cond3 = atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].condFlg [ 3 ];
						Debug.Log ( $"ranFlg = {cond3}" );
						Debug.Log ( $"atk.units[0].work.com.defDataList[{effIndex}].defData[{defIndex}].condFlg[3] = {atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].condFlg [ 3 ]}" );

						// 抵抗回避			飛行なら能力抵抗減衰
						bool cond4 = atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].condFlg [ 4 ];
						// 正確追跡			看破なら能力抵抗減衰
						bool cond5 = atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].condFlg [ 5 ];
						// 体型補正			潜伏なら能力抵抗増加
						bool cond6 = atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].condFlg [ 6 ];

						def.units [ 0 ].work.ClearValDefHit ( );
						List<int> valdef = def.units [ 0 ].work.valDefHit;

						if ( cond2 ) {
							Debug.Log ( $"麻痺なので　val[2]({val [ 2 ]}) + 100" );
							Debug.Log ( $"補正前    val{string.Join ( ", val" , val.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
							// Slot 2 is the one the formula below subtracts, so this 100 lowers
							// ret by 100.
							val [ 2 ] += 100;
							Debug.Log ( $"補正後    val{string.Join ( ", val" , val.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
						}
						// Range attack and fly are exclusive: the fly bonus is added to the
						// defender only when the attacker has no range attack. Find and hide below
						// follow the same pattern.
						if ( cond3 ) {
							Debug.Log ( "遠隔があれば精度分を強化" );
							Debug.Log ( $"補正前    val{string.Join ( ", val" , val.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
							this.GetValueRangeAttack ( partydatAtk , atk , val );
							Debug.Log ( $"補正後    val{string.Join ( ", val" , val.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
						}
						else {
							if ( cond4 ) {
								Debug.Log ( "遠隔なし、飛行あり時精度分を弱体" );
								Debug.Log ( $"補正前    valdef{string.Join ( ", valdef" , valdef.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
								this.GetValueFly ( partydatDef , def , valdef );
								Debug.Log ( $"補正後    valdef{string.Join ( ", valdef" , valdef.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
							}
						}
						if ( cond5 ) {
							Debug.Log ( "看破があれば精度分を強化" );
							Debug.Log ( $"補正前    val{string.Join ( ", val" , val.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
							this.GetValueFind ( partydatAtk , atk , val );
							Debug.Log ( $"補正後    val{string.Join ( ", val" , val.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
						}
						else {
							if ( cond6 ) {
								Debug.Log ( "看破なし、潜伏あり時精度分を弱体" );
								Debug.Log ( $"補正前    valDefHide{string.Join ( ", valDefHide" , def.units [ 0 ].work.valDefHide.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
								Debug.Log ( $"補正前    valdef{string.Join ( ", valdef" , valdef.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
								// The hide totals are gathered in their own list and then added
								// into valdef. valdef is reassigned to what SetList2List returns.
								this.GetValueHide ( partydatDef , def , def.units [ 0 ].work.valDefHide );
								valdef = DataSetDef.SetList2List ( valdef , def.units [ 0 ].work.valDefHide , DataSetDef.ENUM_SETPOWVAL.加算 );
								Debug.Log ( $"補正後    valDefHide{string.Join ( ", valDefHide" , def.units [ 0 ].work.valDefHide.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
								Debug.Log ( $"補正後    valdef{string.Join ( ", valdef" , valdef.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
							}
						}
						// 能力値
						Debug.Log ( "回避の精度を加算" );
						Debug.Log ( $"補正前    valdef{string.Join ( ", valdef" , valdef.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );
						// Avoidance totals are always added to the defender list, whatever the
						// flags above were.
						this.GetValueAvoid ( partydatDef , def , valdef );
						Debug.Log ( $"補正後    valdef{string.Join ( ", valdef" , valdef.Select ( ( value , index ) => $"[{index}]{value}" ).ToArray ( ) )}" );

						// Both lists are clamped before use. They need five entries, since slot 4
						// is read below.
						this.LimitCorrectionVal ( val );
						this.LimitCorrectionVal ( valdef );

						int rate = 1000 + ExtraConstants.VAL_HIT_RATE_COEFF_ATK + ExtraConstants.VAL_HIT_RATE_COEFF_DEF + ExtraConstants.VAL_HIT_RATE_COEFF_SPECIAL;
						Debug.Log ( $"rate = {rate}" );
						Debug.Log ( $"状態補正総計  val[4]({val [ 4 ]}) - valdef[4]({valdef [ 4 ]}) = {val [ 4 ] - valdef [ 4 ]}" );
						Debug.Log ( $"ret = ret({ret}) + 能力補正総計({val [ 0 ] - valdef [ 0 ]}) + 強化補正総計({val [ 1 ] - valdef [ 1 ]}) - 弱体補正総計({val [ 2 ] + valdef [ 2 ]}) + 環境補正総計({val [ 3 ] - valdef [ 3 ]}) + 状態補正総計({val [ 4 ] - valdef [ 4 ]})" );
						// Slots 0, 1, 3 and 4 count attacker minus defender, while slot 2
						// subtracts both sides. For example, val [100,50,0,0,0] and valdef
						// [80,0,20,0,0] give 1000 + 20 + 50 - 20 = 1050.
						ret += val [ 0 ] - valdef [ 0 ] + ( val [ 1 ] - valdef [ 1 ] ) - ( val [ 2 ] + valdef [ 2 ] ) + ( val [ 3 ] - valdef [ 3 ] ) + ( val [ 4 ] - valdef [ 4 ] );
						Debug.Log ( $"ret = {ret}" );

						Debug.Log ( $"ret = {ret} * {rate} = {ret * rate}" );
						// The rate is applied with integer division, so it truncates. With a rate
						// of 1000 the example stays 1050 before the final clamp.
						ret *= rate;
						ret /= 1000;
						Debug.Log ( $"ret /= 1000   = {ret}" );

						ret = System.Math.Min ( ExtraConstants.MAX_HIT_VALUE , System.Math.Max ( ExtraConstants.MIN_HIT_VALUE , ret ) );
					}
				}
			}

			return ret;
		}
		/// <summary>
		/// Stores the six condition flags for one effect and target in the attacker's command data.
		/// Flags 1, 2, 3 and 5 are checked on the attacking side and flags 4 and 6 on the defending
		/// side. It reads com.skills.skills without checking the attack type.
		/// </summary>
		private void CheckCondAll ( BattleSkillWork.BTLCommand com , int effIndex , int defIndex ) {
			DivisionData atk = com.atk;
			DivisionData def = atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].def;
			ActiveSkillData asd = atk.units [ 0 ].work.com.asd;
			SkillsControl skillsControl = atk.units [ 0 ].work.com.skills.skills;
			PartyData pdAtk = atk.units [ 0 ].work.com.pdatk;
			PartyData pdDef = atk.units [ 0 ].work.com.pddef;

			// 運				運負け時、絶対減衰
			atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].condFlg [ 1 ] = this._funcDS.skillsControlF.CheckSE007 ( pdAtk , atk );
			Debug.Log ( $"atk.units[0].work.com.defDataList[{effIndex}].defData[{defIndex}].condFlg[1] = {atk.units[0].work.com.defDataList[ effIndex ].defData [ defIndex ].condFlg[1]}" );
			// 麻痺				対象が麻痺なら攻撃命中と能力抵抗が増加
			atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].condFlg [ 2 ] = this._funcDS.skillsControlF.CheckSE002 ( pdAtk , atk );
			Debug.Log ( $"atk.units[0].work.com.defDataList[{effIndex}].defData[{defIndex}].condFlg[2] = {atk.units[0].work.com.defDataList[ effIndex ].defData [ defIndex ].condFlg[2]}" );
			// 抵抗阻害			遠隔なら攻撃命中増加
			atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].condFlg [ 3 ] = this._funcDS.skillsControlF.CheckRangeAttack ( pdAtk , atk , skillsControl );
			Debug.Log ( $"atk.units[0].work.com.defDataList[{effIndex}].defData[{defIndex}].condFlg[3] = {atk.units[0].work.com.defDataList[ effIndex ].defData [ defIndex ].condFlg[3]}" );
			// 抵抗回避			飛行なら能力抵抗減衰
			atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].condFlg [ 4 ] = this._funcDS.skillsControlF.CheckFly ( pdDef , def );
			Debug.Log ( $"atk.units[0].work.com.defDataList[{effIndex}].defData[{defIndex}].condFlg[4] = {atk.units[0].work.com.defDataList[ effIndex ].defData [ defIndex ].condFlg[4]}" );
			// 正確追跡			看破なら能力抵抗減衰
			atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].condFlg [ 5 ] = this._funcDS.skillsControlF.CheckFind ( pdAtk , atk , skillsControl );
			Debug.Log ( $"atk.units[0].work.com.defDataList[{effIndex}].defData[{defIndex}].condFlg[5] = {atk.units[0].work.com.defDataList[ effIndex ].defData [ defIndex ].condFlg[5]}" );
			// 体型補正			潜伏なら能力抵抗増加
			atk.units [ 0 ].work.com.defDataList [ effIndex ].defData [ defIndex ].condFlg [ 6 ] = this._funcDS.skillsControlF.CheckHide ( pdDef , def );
			Debug.Log ( $"atk.units[0].work.com.defDataList[{effIndex}].defData[{defIndex}].condFlg[6] = {atk.units[0].work.com.defDataList[ effIndex ].defData [ defIndex ].condFlg[6]}" );
		}
		/// <summary>
		/// Only effect SA001 on a skill whose category is GENERAL and whose type is DAMAGE needs a
		/// hit check. Any other effect id, or SA001 with another category or type, returns false.
		/// asd must not be null.
		/// </summary>
		private bool CheckHitCheck ( ActiveSkillData asd , int effIndex ) {
			bool ret = false;
			switch ( asd.datas.effect [ effIndex ].id ) {
				case "SA001":		//物理攻撃
					if ( asd.datas.category == ( int )SKILLCATEGORY.GENERAL && asd.datas.type == ( int )TARGDEFALL.DAMAGE ) {
						ret = true;
					}
					break;
			}
			Debug.Log ( !ret ? "術式攻撃なのでHITチェックなし" : "物理攻撃なのでHITチェックを行う" );
			return ret;
		}
		#endregion


		#region	計算SC016専用オブジェクトクリアー処理		@@@Clear
		//--------------------------------------_CLEAR
		//####################################CLEAR
		/// <summary>
		/// 計算SC016専用オブジェクトクリアー処理
		/// </summary>
		/// <param name="dd"></param>
		public void ClearWorkSC016 ( DivisionData dd ) {
			if ( dd != null && dd.index > DataSetDef.NONINDEX ) {
				DataSetDef.SetList2Val ( dd.units [ 0 ].work.CalcSC016 , 2 , 0 , DataSetDef.ENUM_SETPOWVAL.代入 , new int [ ] { 0 , 0 } );
			}
		}
		#endregion


		#region	情報収集処理		@@@GetValue
		//--------------------------------------_GETVALUE
		//--------------------------------------_INITIATIVE
		//####################################INITIATIVE
		/// <summary>
		/// 情報収集処理	権力計算
		/// </summary>
		/// <param name="pdatk"></param>
		/// <param name="atk"></param>
		/// <param name="val"></param>
		public void GetValueInitiative ( PartyData pdatk , DivisionData atk , List<int> val ) {
			val [ 0 ] += atk.units.Where ( a => !( a == null ) ).Sum ( a => a.work.CalcAC025 [ 0 ] );
			val [ 1 ] += atk.units [ 0 ].work.CalcSC022 [ 0 ];
			val [ 2 ] += atk.units [ 0 ].work.CalcSE019 [ 0 ] + pdatk.work.CalcSE019 [ 0 ];
			val [ 3 ] += pdatk.work.CalcAC025 [ 0 ] + pdatk.work.CalcSC022 [ 0 ];
		}


		//--------------------------------------_HIT
		//####################################HIT
		/// <summary>
		/// 情報収集処理	HIT遠隔攻撃チェックあり
		/// </summary>
		/// <param name="pdatk"></param>
		/// <param name="atk"></param>
		/// <param name="val"></param>
		public void GetValueRangeAttack ( PartyData pdatk , DivisionData atk , List<int> val ) {
			val [ 0 ] += atk.units.Where ( a => !( a == null ) ).Sum ( a => a.work.CalcAC004 [ 0 ] );
			val [ 1 ] += atk.units [ 0 ].work.CalcSA005 [ 0 ] + atk.units [ 0 ].work.CalcSC009 [ 0 ];
			val [ 3 ] += pdatk.work.CalcAC004 [ 0 ] + pdatk.work.CalcSC009 [ 0 ];
		}
		/// <summary>
		/// 情報収集処理	HIT回避値飛行チェックあり
		/// </summary>
		/// <param name="pddef"></param>
		/// <param name="def"></param>
		/// <param name="val"></param>
		public void GetValueFly ( PartyData pddef , DivisionData def , List<int> val ) {
			val [ 0 ] += def.units.Where ( a => !( a == null ) ).Sum ( a => a.work.CalcAB002 [ 0 ] );
			val [ 1 ] += def.units [ 0 ].work.CalcSC011 [ 0 ];
			val [ 3 ] += pddef.work.CalcAB002 [ 0 ] + pddef.work.CalcSC011 [ 0 ];
		}
		/// <summary>
		/// 情報収集処理	HIT正確さチェックあり（長遠隔味方）
		/// </summary>
		/// <param name="pdatk"></param>
		/// <param name="atk"></param>
		/// <param name="val"></param>
		public void GetValueFind ( PartyData pdatk , DivisionData atk , List<int> val ) {
			val [ 0 ] += atk.units.Where ( a => !( a == null ) ).Sum ( a => a.work.CalcAC005 [ 0 ] );
			val [ 1 ] += atk.units [ 0 ].work.CalcSA006 [ 0 ] + atk.units [ 0 ].work.CalcSC010 [ 0 ];
			val [ 3 ] += pdatk.work.CalcAC005 [ 0 ] + pdatk.work.CalcSC010 [ 0 ];
		}
		#endregion

	}
}
