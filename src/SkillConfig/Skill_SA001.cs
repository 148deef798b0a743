/*
 * Performs the active attack SA001. It picks the defenders, then gives each valid defender one or
 * more attempts. For each attempt it stores HP, MP, per-attribute, added and counter damage, plus
 * critical, block and resist flags, in that defender's BTLDefData entry under
 * atk.work.com.defDataList[effectIndex]. Targets come either from toParty via SetAttackTarget,
 * with the attempt count taken from useCount, or from a preset com.def3 with a single attempt. If
 * the attacking party has SF001, hit checks are skipped and every attempt deals fixed damage from
 * power; otherwise each attempt is hit-checked and may be diverted by the defender's SC025. Shared
 * state on atk.work.com (hits, hitMembers, divSA001, parSA001, flgSA001) is updated for reading
 * after this method.
 */
namespace SkillConfig
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using UnityEngine;
	using DataSet;

    [Serializable] [SkillClassSetupAttribute]
	/***********************************************************************
	スキルクラス  SA001[攻撃]  アクティブスキル（スキル効果）
	************************************************************************
	対象:  任意
	**********************************************************************/
    public class Skill_SA001 : SkillBase
	{

		public Skill_SA001() 
		{
		}
		
		/// <summary>
		/// 基本情報
		/// </summary>
		public override void setInfo()
		{
			id = "SA001";
			type = SkillType.Last2;
			mode = SkillMode.Skill;
			name = "攻撃";
			power = 0;
			hierarchy = Hierarchy;
			
			// 計算タイミング
			timing = SkillTiming.計算;
			
			// スキル表記
			comment = "対象にダメージを伴う攻撃行動を行う";

			// 実行回数
			count = MAXCOUNT;

			dominion = -1;
			index = -1;
		}
		
		// 実行回数セット時の処理
		public override void SetCountProc()
		{
		}
        
		// 効果
		public override List<string> execCalac()
        {
			List<string> log = new List<string>();
			Debug.Log("Skill_SA001");
			
			if( execActive && (count > 0) ) {
				UnitData atk = CheckFrom();
				// Defaults to one attempt. Only the toParty branch below replaces it with
				// useCount, and the def3 branch sets it to 1 again.
				int atkcnt = 1; // アクティブスキルの試行回数を格納

				atk.work.com.flgSA001 = true;   // SA001が実行された連絡のためフラグをセットする

				if(atk.work.com.def3 == null)		// com.def3の格納は、SA001が実行された後なので、そもそもの無作為攻撃の属性を判定したい場合は、NARASIを探すしかない。
				{
                    // With a null or empty toParty nothing new is written to defDataList here, so
                    // the logging and loops below work on whatever entry effectIndex already
                    // holds.
                    if (toParty != null && toParty.Count > 0)
                    {
                        Debug.Log("toParty" + string.Join(", toParty", toParty.Select((value, index) => string.Format("[{0}]{1}", index, value.unique)).ToArray()));
                        // SetAttackTarget fills toDiv from toParty, and only a non-empty toDiv
                        // replaces the defender data for effectIndex.
                        FunctionDataSet.Instance.battleCalcF.SetAttackTarget(toParty, out toDiv, true);

                        if (toDiv != null)
                        {
                            if (toDiv.Count > 0)
                            {
                                Debug.Log("toDiv" + string.Join(", toDiv", toDiv.Select((value, index) => string.Format("[{0}]{1}", index, value.unique)).ToArray()));
                                atk.work.com.SetDefData(effectIndex, toDiv);
                            }
                            else
                            {
                                Debug.Log("toDiv.Count == 0");
                            }
                        }
                        else
                        {
                            Debug.Log("toDiv.Count == null");
                        }
                    }
					// The attempt count comes from this skill's useCount. For example, useCount 3
					// gives each defender below three attempts, each with its own slot in the
					// damage lists.
					atkcnt = useCount;
					Debug.Log( "SA001　通常攻撃　　atkcnt（試行回数）は " + atkcnt );
					
					Debug.Log( "攻撃対象　" + string.Join(", ", atk.work.com.defDataList[effectIndex].defData.Select((value, index) => string.Format( "[{0}]{1}", index, value.def.unique )).ToArray() ) );
				} else {  // SA001は含まない  無作為攻撃SE固有なら属性指定済みなのでそれでセットする
					
					// A preset def3 target list gets exactly one attempt, whatever useCount holds.
					atk.work.com.SetDefData(effectIndex, atk.work.com.def3);
					atkcnt = 1;
					
					Debug.Log( "SA001　無作為攻撃　　atkcnt（試行回数）は " + useCount + " → " + atkcnt );
					
					Debug.Log( "攻撃対象　" + string.Join(", ", atk.work.com.defDataList[effectIndex].defData.Select((value, index) => string.Format( "[{0}]{1}", index, value.def.unique )).ToArray() ) );
				}
				
				atk.work.com.defDataList[effectIndex].InitRecovery();	// ダメージではなく回復にした場合の初期化
				
				// pdef is the defending party, used for the SC025 lookup and for removing effects
				// once SC025 runs out.
				PartyData pdef = atk.work.com.pddef;
				Debug.Log("SA001にセットされた試行回数（アクティブスキルの試行回数）  " + useCount);
				// A non-null result selects the fixed-damage branch below; null selects the normal
				// hit-checked branch.
				SkillBase sSF001 = FunctionDataSet.Instance.skillsControlF.CheckSF001( atk.work.com.pdatk, atk.DIVISION ); // SF001（固定ダメージ発生）を持つか
				
				// パーティへの攻撃
				if( sSF001 == null ) {	// SF001がない場合
					bool handoff;
					
					// SC016（必定命中）・SC015（味方へ通常攻撃時の必中）をもっているか
					FunctionDataSet.Instance.skillsControlF.CheckSkillSC016( atk.DIVISION );	// Class BATTLE で生起時に必定命中判定は終わっているが、念のため再判定
					
					// 防御配列
					for( int i=0; i < atk.work.com.defDataList[effectIndex].defData.Count; i++ ) {
						if( atk.work.com.defDataList[effectIndex].defData[i].def.index > DataSetDef.NONINDEX ) {	// defにフィルター掛け済み
							BattleSkillWork.BTLDefData def = atk.work.com.defDataList[effectIndex].defData[i];
							
							Debug.Log("攻撃（" + atk.unique + "）  →  防御（" + def.def.unique + "）" );
							
							// With several attempts, each list gets one slot per attempt, indexed
							// by cnt below, with 0 or false in every slot. With one attempt, the
							// Init methods reset the damage lists and the flag lists get one
							// element, since only slot 0 is used.
							if(atkcnt > 1){	// 試行回数が1回以上の場合は、ダメージを保管する配列を設定。atkcntのデフォルト値は1
								def.damageHP = DataSetDef.SetInitialize<int>(atkcnt, 0);
								def.damageMP = DataSetDef.SetInitialize<int>(atkcnt, 0);
								def.damageCounter = DataSetDef.SetInitialize<int>(atkcnt, 0);
								def.damageAdd = DataSetDef.SetInitialize<int>(atkcnt, 0);
								
								def.ListCri = DataSetDef.SetInitialize<bool>(atkcnt, false);
								def.ListBlo = DataSetDef.SetInitialize<bool>(atkcnt, false);
								def.ListRes = DataSetDef.SetInitialize<bool>(atkcnt, false);
							}else{
								def.InitDamageHP();
								def.InitDamageMP();
								def.InitDamageAdd();
								def.InitDamageCounter();
								
								def.ListCri = DataSetDef.SetInitialize<bool>(1, false);
								def.ListBlo = DataSetDef.SetInitialize<bool>(1, false);
								def.ListRes = DataSetDef.SetInitialize<bool>(1, false);
							}

							// 試行ごとの属性別ダメージを初期化
							def.damageSub = DataSetDef.SetInitialize<BattleSkillWork.AttributeDamageList>(atkcnt);

							// SC025（スキル所持者（対象）を優先して攻撃するか（無作為））を持つか
							SkillBase SC025 = FunctionDataSet.Instance.skillsControlF.CheckSC025( pdef, def.def, atk.work.com.asd.datas.effect[effectIndex].scope ); 
							
							bool useSC025 = false;	// SC025の回数を消費するか
							// useSC025 and handoff are reset for each defender, so SC025 charging
							// and the hitMembers count are judged per target.
							handoff = false;	// ダンジョンで使用するスキルのフラグ処理用
							
							int cnt = 0;
							
							// This is a do-while, so at least one attempt runs for each valid
							// defender.
							do{
								bool goHit = false;
								// 命中判定
								if( atk != null &&	FunctionDataSet.Instance.battleCalcF.CheckHit(atk.work.com, effectIndex, i) ) {
									// A landed hit counts only when SC025 is absent or has no uses
									// left. Otherwise it is handled like a miss and only marks
									// SC025 to be charged after the loop.
									if(SC025 == null || SC025.useCount <= 0){
										goHit = true;
										handoff = true;
									}else{
										useSC025 = true;
									}
								}
								if(goHit){
									// Adds the defender to divSA001 only if no entry has the same
									// dominion and index, so repeated attempts record each unit
									// once.
									if( atk.work.com.divSA001.Find( a => a.dominion == atk.work.com.defDataList[effectIndex].defData[i].def.dominion && a.index == atk.work.com.defDataList[effectIndex].defData[i].def.index ) == null ) {
										atk.work.com.divSA001.Add(atk.work.com.defDataList[effectIndex].defData[i].def);	// 各実行ごとに攻撃対象をリストに保管（SA002：対象への特殊効果カウントを実行するので）
									}
									
									Debug.Log("試行回数  " + cnt + "回目　命中");
									
									FunctionDataSet.Instance.battleCalcF.CheckCR( atk.work.com, effectIndex, i );	// クリティカル判定
									FunctionDataSet.Instance.battleCalcF.CheckBlock( atk.work.com, effectIndex, i );	// 回避無効判定
									// These three checks set critical, block and resist on this
									// defData entry. The next lines copy those single fields into
									// slot cnt so that each attempt keeps its own result.
									FunctionDataSet.Instance.battleCalcF.CheckRegistry( atk.work.com, effectIndex, i );
									
									//ダメージ計算
									atk.work.com.defDataList[effectIndex].defData[i].ListCri[cnt] = atk.work.com.defDataList[effectIndex].defData[i].critical;	// ２回以上攻撃の場合、クリティカル配列に格納
									atk.work.com.defDataList[effectIndex].defData[i].ListBlo[cnt] = atk.work.com.defDataList[effectIndex].defData[i].block;    // ２回以上攻撃の場合、回避配列に格納
									atk.work.com.defDataList[effectIndex].defData[i].ListRes[cnt] = atk.work.com.defDataList[effectIndex].defData[i].resist;    // ２回以上攻撃の場合、無効配列に格納
									
									FunctionDataSet.Instance.battleCalcF.CalcDamageAtk( atk.work.com, effectIndex, i, 0 );	// 攻撃者側の攻撃力を計算し、格納する
									FunctionDataSet.Instance.battleCalcF.CalcDamageDef( atk.work.com, effectIndex, i );	// 防御者側の防御力を計算し、格納する
									// CalcDamageAtk and CalcDamageDef store their figures on com
									// before CalcDamage runs; res[0] and res[1] become this
									// attempt's HP and MP damage.
									List<int> res = FunctionDataSet.Instance.battleCalcF.CalcDamage(atk.work.com, effectIndex, i, true, 0, 0);	
									
									atk.work.com.defDataList[effectIndex].defData[i].damageHP[cnt] = res[0];
									atk.work.com.defDataList[effectIndex].defData[i].damageMP[cnt] = res[1];
									
									// 武器への特殊効果カウントをメインに移動
									FunctionDataSet.Instance.battleCalcF.AddExecId(def, id);

									// 対象の特殊効果SE009・P049などのダメージ減少・変換計算（すべての属性を考慮する）
									atk.work.com.defDataList[effectIndex].defData[i].damageSub[cnt] = FunctionDataSet.Instance.battleCalcF.ExtraDamageSE( atk.work.com, effectIndex, i, atk.work.com.defDataList[effectIndex].defData[i].damageHP[cnt] );
									
									// 追加効果ダメージ処理
									atk.work.com.defDataList[effectIndex].defData[i].damageAdd[cnt] = FunctionDataSet.Instance.battleCalcF.ProcAddDamage( atk.work.com.pdatk, atk.work.com.atk, atk.work.com.defDataList[effectIndex].defData[i].damageHP[cnt] );
									
									// 反撃ダメージ計算処理
									atk.work.com.defDataList[effectIndex].defData[i].damageCounter[cnt] = FunctionDataSet.Instance.battleCalcF.ProcCounter( atk.work.com.pdatk, pdef, atk.work.com.atk, atk.work.com.defDataList[effectIndex].defData[i].def );

                                    atk.work.com.hits++;	// 0頁目だけであっても、SA001、SA002の適用を受けたパーティを記憶する
									Debug.Log("ヒット + 1");

								} else {	// 命中しなかった時
									
									Debug.Log("試行回数  " + cnt + "回目　ハズレ");
									
									// This covers both a real miss and a hit diverted by SC025.
									// The other lists keep their initial values for this slot.
									def.damageHP[cnt] = 0;
								}
								
								Debug.Log("ダメージ  damageHP[" + cnt + "] = " + atk.work.com.defDataList[effectIndex].defData[i].damageHP[cnt]);
                                Debug.Log("    追加ダメージ  val " + string.Join(", ", atk.work.com.defDataList[effectIndex].defData[i].damageSub[cnt].val.Select((value, index) => string.Format("[{0}]{1}", index, value)).ToArray()));
                                Debug.Log("ダメージ  damageAdd[" + cnt + "] = " + atk.work.com.defDataList[effectIndex].defData[i].damageAdd[cnt]);
								Debug.Log("    反撃ダメージ  damageCounter[" + cnt + "] = " + atk.work.com.defDataList[effectIndex].defData[i].damageCounter[cnt]);
								
								// handoff stays true from the first counted hit until this
								// defender's attempts end, so hitMembers rises once per attempt
								// from then on. With three attempts going miss, hit, hit, it rises
								// by 2.
								if(handoff){	// 1頁目に通常攻撃が当たれば適正
									atk.work.com.hitMembers++;	// 今回のターンでとりあえず命中した対象の数が0以上であることの判定用
								}
								
								// 試行回数途中でもHPが0になったら、残りの試行回数をスルーするように設定
								if( def.def.hp.now <= def.damageHP.Sum() ){	// ダメージが隠された状態での攻撃もあるので、("damageSub"を考慮してない)
									Debug.Log("現在のHP(" + def.def.hp.now + ")    ダメージ累計(" + def.damageHP.Sum() + ")  死亡確定なので試行回数の残りスルー");
									break;
								}
								
								cnt++;
							}while(cnt < atkcnt); 		// 試行回数

							// SC025 is charged one use per defender, however many attempts it
							// diverted; three diverted attempts on one defender still subtract 1.
							if(useSC025){ 	// SC025（スキル所持者を優先して攻撃するか（無作為））で攻撃を外した場合
									
								//SC025のサブ回数を引く
								FunctionDataSet.Instance.skillsControlF.SubUseCount( SC025, 1 );
								
								//サブ回数が切れているかチェック
								if(SC025.useCount <= 0){
									// 対象パーティの特殊効果削除
									if( pdef != null ) {
										pdef.skills.skills.DelNoExecActive();
									}
									// 対象部隊の各ユニットの特殊効果削除
									if( def.def != null ) {
										// Once SC025 is used up, null units and units at or below
										// NONINDEX are skipped, and every other unit of the
										// defender has DelNoExecActive run on its skills.
										for( int p = 0; p < def.def.units.Count; p++ ) {
											if( def.def.units[p] == null || def.def.units[p].index <= DataSetDef.NONINDEX ) {
												continue;
											}
											def.def.units[p].skills.skills.DelNoExecActive();
										}
									}
								}
							}
						}
					}
				} else {	// SF001（固定ダメージ発生系SEを持っていた場合、powerは攻撃側にセットされていた）
					// setInfo only sets power to 0, so the fixed amount here is whatever power
					// holds when execCalac runs.
					Debug.Log("SF001あり  固定ダメージ  power = " + power);
					
					for( int i=0; i < atk.work.com.defDataList[effectIndex].defData.Count; i++ ) {
						if( atk.work.com.defDataList[effectIndex].defData[i].def.index > DataSetDef.NONINDEX ) {	// defにフィルター掛け済み
							BattleSkillWork.BTLDefData def = atk.work.com.defDataList[effectIndex].defData[i];
							Debug.Log("攻撃（" + atk.unique + "）  →  防御（" + def.def.unique + "）" );
							
							if( atkcnt > 1 ) {	// 試行回数が1回以上の場合は、ダメージを保管する配列を設定。atkcntのデフォルト値は1
								def.damageHP = DataSetDef.SetInitialize<int>( atkcnt, 0 );
								def.damageMP = DataSetDef.SetInitialize<int>( atkcnt, 0 );
								def.damageCounter = DataSetDef.SetInitialize<int>( atkcnt, 0 );
								def.damageAdd = DataSetDef.SetInitialize<int>( atkcnt, 0 );
							}
							else {
								def.InitDamageHP();
								def.InitDamageMP();
                                def.InitDamageAdd();
                                def.InitDamageCounter();
                            }
                            // 試行ごとの属性別ダメージを初期化
                            def.damageSub = DataSetDef.SetInitialize<BattleSkillWork.AttributeDamageList>(atkcnt);

                            // Each attempt passes power with subtype 1 to CalcDamage and skips the
                            // hit, critical, block and resist checks. Only damageHP is written, so
                            // damageMP, damageAdd, damageCounter and damageSub keep their initial
                            // values.
                            int i1 = 0;
							do {
									// 命中判定は行わない
									//ダメージ計算
									List<int> res = FunctionDataSet.Instance.battleCalcF.CalcDamage(atk.work.com, effectIndex, i, true, power, 1);    // ダメージを計算する  subtype=1
									
									atk.work.com.defDataList[effectIndex].defData[i].damageHP[i1] = res[0];
									
									// 武器への特殊効果カウントをメインに移動
									FunctionDataSet.Instance.battleCalcF.AddExecId(def, id);

									// hits rises on every attempt in this branch, since no attempt
									// can miss.
									atk.work.com.hits++;	// 0頁目だけであっても、SA001、SA002の適用を受けたパーティを記憶する
									Debug.Log("ヒット + 1");
									
									// 試行回数途中でもHPが0になったら、残りの試行回数をスルーするように設定
									if( def.def.hp.now <= def.damageHP.Sum() ){
										Debug.Log("現在のHP(" + def.def.hp.now + ")    ダメージ累計(" + def.damageHP.Sum() + ")  死亡確定なので試行回数の残りスルー");
										break;
									}
							i1++;
							}while(i1 < atkcnt);
							// Unlike the normal branch, hitMembers rises once per valid defender,
							// after its attempts.
							atk.work.com.hitMembers++;	// 今回のターンでとりあえず命中した対象の数が0以上であることの判定用
						}
					}
					// SF001 is set to count 0 and locked only after every defender is processed,
					// so all defenders in this execution receive the fixed damage.
					sSF001.SetCount(0);		//アクティブスキルがダンジョンで再生しなくなるバグ対応
					sSF001.LockExecActive();
				}
				// Runs after either branch; the matching CheckSkillSC016 call happens only at the
				// start of the normal branch.
				FunctionDataSet.Instance.battleCalcF.ClearWorkSC016( atk.DIVISION );	// 攻撃命中ワーク用スキルを外す
				
				// This method only adds to hits and never resets it, so the parSA001 check below
				// also passes on a count already on com. When it passes, the whole toParty list is
				// recorded, not only the units that were hit.
				Debug.Log("今回のヒット回数は " + atk.work.com.hits );
				
				// 今回のアクション適用を受けた対象（pdef あるいは pddef)
				if( toParty != null && toParty.Count > 0 && atk.work.com.hits > 0 )
					atk.work.com.parSA001.AddRange(toParty);

			}
        
            // The log is returned empty; all results travel through atk.work.com.
            return log;
        }

	}
}
