/*
 * Holds the state of one battle command for an active skill: the attacker, the defender, the skill
 * and its level, and a target list for each effect. The constructor that takes divisions resolves
 * the attacking and defending parties from UserDataSet.Save, and Init empties the command for
 * reuse. SetDefData stores targets per effect index in defDataList. BTLSetEffect builds each skill
 * effect through calcStatusF.SetSkillData and drops any target whose BTLDefData reports a negating
 * skill. SetEffectProcIndex runs BTLSetEffect over every effect and then orders the resulting
 * skills by hierarchy.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataSet
{
	/// <summary>
	/// 戦闘中発動型スキル関連データ
	/// </summary>
	public partial class BattleSkillWork : DataSetBase
	{
		public partial class BTLDefData
		{
			/// <summary>
			/// Returns which negation case applies, checked in this order: 1 when slot 1 has run
			/// and is enabled; 2 when slot 2 has run and is enabled but slot 3 has not run; 3 when
			/// slots 2 and 3 have both run and slot 2 is enabled; otherwise 0. Slot 0 is never
			/// read, and the list needs at least four entries. Example: slot 1 not run, slot 2 run
			/// and enabled, slot 3 run gives 3.
			/// </summary>
			[System.Runtime.Serialization.IgnoreDataMember]
			public int RUNNegateSkill
			{
				get
				{
					if (negateSkill[1].CheckRun &&
						negateSkill[1].flgEnable)
						return 1;

					if (!negateSkill[3].CheckRun &&
						negateSkill[2].CheckRun &&
						negateSkill[2].flgEnable)
						return 2;
					
					if (negateSkill[3].CheckRun &&
						negateSkill[2].CheckRun &&
						negateSkill[2].flgEnable)
						return 3;

					return 0;
				}
			}

			/// <summary>
			/// True only for cases 1 and 2, so a target in case 3 is kept; BTLSetEffect uses this
			/// to drop targets. The getter evaluates RUNNegateSkill twice.
			/// </summary>
			[System.Runtime.Serialization.IgnoreDataMember]
			public bool CHECKDELNegateSkill
			{
				get { return RUNNegateSkill == 1 || RUNNegateSkill == 2 ? true : false; }
			}

			public void ClearNegateSkill()
			{
				// Calls Init on every entry; the list keeps its length.
				negateSkill.ForEach (n => n.Init());
			}
		}

		/// <summary>
		/// Target list for one effect slot; BTLCommand keeps one of these per effect index in
		/// defDataList.
		/// </summary>
		public class BTLDefDataList
		{
			/// <summary>
			/// Stays null until SetDefData fills it, and both BTLSetEffect and GetDefData index
			/// into it without a null check.
			/// </summary>
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<BTLDefData>	defData;
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<int> 		recovery;

			public BTLDefDataList()
			{
				defData = null;

				// Two counters, both starting at zero.
				recovery = DataSetDef.SetInitialize<int>(2, 0);
			}

			public void InitRecovery()
			{
				// Sets both recovery entries back to 0 with the 代入 mode on the existing list,
				// since the field is never reassigned.
				DataSetDef.SetList2Val(this.recovery, 2, 0, DataSetDef.ENUM_SETPOWVAL.代入, 0);
			}
		}

		public class BTLCommand
		{
			[System.Runtime.Serialization.IgnoreDataMember]
			public DivisionData			atk;
			[System.Runtime.Serialization.IgnoreDataMember]
			public DivisionData			atkdef;
			[System.Runtime.Serialization.IgnoreDataMember]
			public DivisionData			def;
			[System.Runtime.Serialization.IgnoreDataMember]
			public DivisionData			def2;
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<DivisionData>	def3;
			[System.Runtime.Serialization.IgnoreDataMember]
			public ActiveSkillData		asd;
			[System.Runtime.Serialization.IgnoreDataMember]
			public int					asdLevel;
			[System.Runtime.Serialization.IgnoreDataMember]
			public int					asdAttri;
			[System.Runtime.Serialization.IgnoreDataMember]
			public SkillConfig.SkillDataControl	skills;
			/// <summary>
			/// One entry per effect slot, starting at 0.
			/// </summary>
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<int>			effectProc;
			/// <summary>
			/// -1 marks an unused slot; SetEffectProcIndex fills the leading slots with skill
			/// indices in processing order.
			/// </summary>
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<int>			effectProcIndex;
			[System.Runtime.Serialization.IgnoreDataMember]
			public PartyData			pdatk;
			[System.Runtime.Serialization.IgnoreDataMember]
			public PartyData			pddef;
			[System.Runtime.Serialization.IgnoreDataMember]
			public bool					flgSB001003; // 再行動フラグ
			[System.Runtime.Serialization.IgnoreDataMember]
			public bool					flgSC018;	 // 共鳴しました
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<int>			dropFrame;	 // 対象者ﾌﾚｰﾑｶｳﾝﾄ
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<DropDataSet>	dropData;	 // ドロップ予定データ
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<int>			dropRate;	 // ドロップ倍率
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<DropItem>		drop;
			[System.Runtime.Serialization.IgnoreDataMember]
			public int					attackType;
			[System.Runtime.Serialization.IgnoreDataMember]
			public bool					flgSA001;    // 致命の一撃
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<PartyData>		parSA001;    // 致命の一撃　部隊
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<DivisionData>	divSA001;    // 致命の一撃　部隊
			[System.Runtime.Serialization.IgnoreDataMember]
			public int					hits;		// 攻撃回数
			[System.Runtime.Serialization.IgnoreDataMember]
			public int					hitMembers;	// 攻撃回数のみMEMBERSに使用
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<int>			addGauge;	// 闘志ゲージの増減値
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<float>			atkGaugeScale;	// 攻撃者闘志ゲージの倍率
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<float>			defGaugeScale;	// 防御者闘志ゲージの倍率
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<int> CalcSB006;
			/// <summary>
			/// One BTLDefDataList per effect slot, indexed by effect index in SetDefData,
			/// GetDefData and BTLSetEffect.
			/// </summary>
			[System.Runtime.Serialization.IgnoreDataMember]
			public List<BTLDefDataList>	defDataList;

			/// <summary>
			/// Effect ids that BTLSetEffect builds in SubProc mode with the skill's own level
			/// instead of the level passed in.
			/// </summary>
			private List<string> CheckTotalSkillId;
			/// <summary>
			/// Effect ids that are built in Calc mode, after which SetCountProc runs on the result.
			/// </summary>
			private List<string> CheckPowerCount;

			/// <summary>
			/// Builds the id lists that BTLSetEffect checks, then empties everything through Init.
			/// Init does not set flgSA001, parSA001, divSA001 or hitMembers, so here they keep
			/// their default values.
			/// </summary>
			public BTLCommand()
			{
				this.CheckTotalSkillId = new List<string>
				{
					"SC062"
				};

				this.CheckPowerCount = new List<string>
				{
					"SE010"
				};

				Init();
			}

			/// <summary>
			/// atkDiv and defDiv must be non-null, because PLAYER is read on both to pick either
			/// the player party or the enemy party at partyIndex. hitMembers is not set here and
			/// stays 0.
			/// </summary>
			public BTLCommand(DivisionData atkDiv, DivisionData atkdefDiv, DivisionData defDiv, ActiveSkillData useSkill, int useSkillLevel)
			{
				this.CheckTotalSkillId = new List<string>
				{
					"SC062"
				};

				this.CheckPowerCount = new List<string>
				{
					"SE010"
				};

				this.atk        = atkDiv;
				this.atkdef     = atkdefDiv;
				this.def        = defDiv;
				this.def2       = null;
				this.def3       = null;
				this.defDataList= DataSetDef.SetInitialize<BTLDefDataList>(DataSetDef.ACTIVESKILLDATASET_EFFECT);
				this.asd        = useSkill;
				this.asdLevel   = useSkillLevel;
				this.asdAttri	= (int)SkillConfig.SkillAttribute.なし;
				this.skills     = new SkillConfig.SkillDataControl();
				this.effectProc = DataSetDef.SetInitialize<int>(DataSetDef.ACTIVESKILLDATASET_EFFECT, 0);
				this.effectProcIndex = DataSetDef.SetInitialize<int>(DataSetDef.ACTIVESKILLDATASET_EFFECT, -1);
				this.pdatk		= atk.PLAYER ? UserDataSet.Save.partys.player : UserDataSet.Save.partys.enemy[atkDiv.partyIndex];
				this.pddef		= def.PLAYER ? UserDataSet.Save.partys.player : UserDataSet.Save.partys.enemy[defDiv.partyIndex];
				this.flgSB001003= false;
				this.flgSC018	= false;
				this.dropFrame	= null;
				this.dropData	= null;
				this.dropRate	= null;
				this.drop		= null;
				this.attackType	= (int)SkillConfig.AttackType.Normal;
				// The first unit's SA state is cleared only when the division's index is above
				// NONINDEX.
				if (atk != null && atk.index > DataSetDef.NONINDEX)
				{
					atk.units[0].work.ClearSA();
				}
				this.flgSA001	= false;
				this.parSA001	= new List<PartyData>();
				this.divSA001	= new List<DivisionData>();
				this.hits		= 0;
				this.addGauge	= new List<int>();
				this.atkGaugeScale = new List<float>();
				this.defGaugeScale = new List<float>();
				this.CalcSB006 = DataSetDef.SetInitialize<int>(4, 0);
			}

			/// <summary>
			/// Resets the command for reuse; the per-effect lists are rebuilt at full length rather
			/// than emptied.
			/// </summary>
			public void Init()
			{
				this.atk         = null;
				this.atkdef      = null;
				this.def         = null;
				this.def2        = null;
				this.def3        = null;
				this.defDataList = DataSetDef.SetInitialize<BTLDefDataList>(DataSetDef.ACTIVESKILLDATASET_EFFECT);
				this.asd         = null;
				this.asdLevel    = 0;
				this.asdAttri	= (int)SkillConfig.SkillAttribute.なし;
				this.skills      = null;
				this.effectProc  = DataSetDef.SetInitialize<int>(DataSetDef.ACTIVESKILLDATASET_EFFECT, 0);
				this.effectProcIndex = DataSetDef.SetInitialize<int>(DataSetDef.ACTIVESKILLDATASET_EFFECT, -1);
				this.pdatk		 = null;
				this.pddef		 = null;
				this.flgSB001003 = false;
				this.flgSC018	 = false;
				this.dropFrame	 = null;
				this.dropData	 = null;
				this.dropRate	 = null;
				this.drop		 = null;
				this.attackType	 = (int)SkillConfig.AttackType.Normal;
				if (atk != null && atk.index > DataSetDef.NONINDEX)
				{
					atk.units[0].work.ClearSA();
				}
				this.hits		 = 0;
				this.addGauge	 = new List<int>();
				this.atkGaugeScale = new List<float>();
				this.defGaugeScale = new List<float>();
				this.CalcSB006 = DataSetDef.SetInitialize<int>(4, 0);
			}

			/// <summary>
			/// 未登録のスキルから階層が最小のindexを取得する
			/// </summary>
			int SetEffectProcIndexGetMin(List<SkillConfig.SkillBase> sbl)
			{
				// Returns the index in sbl of the lowest hierarchy among skills not yet in
				// effectProcIndex. On a tie it returns the earliest index, and it returns -1 when
				// none remain. Example: hierarchies [2,0,1] with nothing registered: i=0 sets min
				// to 0, the inner scan finds j=1 with hierarchy 0, and i=1 and i=2 are not lower,
				// so 1 is returned.
				int min = -1;
				int lastMin = int.MaxValue;

				for (int i = 0; i < sbl.Count; i++)
				{
					if (this.effectProcIndex.FindIndex (a => a == i) == -1 &&
						lastMin > (int)sbl [i].hierarchy)
					{
						lastMin = (int)sbl [i].hierarchy;
						min = i;
						for (int j = 0; j < sbl.Count; j++)
						{
							if (j == i) continue;

							if (this.effectProcIndex.FindIndex (a => a == j) == -1 &&
								(int)sbl [j].hierarchy < lastMin)
							{
								lastMin = (int)sbl [j].hierarchy;
								min = j;
								break;
							}
						}
					}
				}
				return min;
			}

			/// <summary>
			/// スキルのindex
			/// </summary>
			public void SetEffectProcIndex()
			{
				// Starts from all -1, so every skill counts as unused.
				this.effectProcIndex = DataSetDef.SetInitialize<int>(DataSetDef.ACTIVESKILLDATASET_EFFECT, -1);
				// A separate control collects the skills. No targets are passed and the return
				// values are discarded; the skills are then read back from sdc.
				SkillConfig.SkillDataControl sdc = new SkillConfig.SkillDataControl();
				for (int effidx = 0; effidx < this.asd.datas.effect.Count; effidx++)
				{
					BTLSetEffect (this.asd, effidx, this.atk.units [0], this.atk, null, null, null, sdc, this.asdLevel);
				}
				// Each pass stores the next lowest-hierarchy skill, so hierarchies [2,0,1] give
				// effectProcIndex [1,2,0,-1,...]. The loop stops at the first result that is -1 or
				// not below ACTIVESKILLDATASET_EFFECT.
				for (int i = 0; i < sdc.skills.skill.Count; i++)
				{
					int val = SetEffectProcIndexGetMin (sdc.skills.skill);
					if (val > DataSetDef.NONINDEX && val < DataSetDef.ACTIVESKILLDATASET_EFFECT)
					{
						this.effectProcIndex [i] = val;
					}
					else
					{
						break;
					}
				}
			}


			/// <summary>
			/// debug用
			/// </summary>
			/// <param name="effidx">Effidx.</param>
			public void DebugLogDivPar(int effidx)
			{
			}


			/// <summary>
			/// スキル効果データを生成する
			/// </summary>
			/// <returns>The skill effect.</returns>
			/// <param name="asd">Active skill.</param>
			/// <param name="effIdx">Eff index.</param>
			/// <param name="atkunit">User.</param>
			/// <param name="atk">Atk.</param>
			/// <param name="defunit">Defunit.</param>
			/// <param name="def">Def.</param>
			/// <param name="par">Par.</param>
			/// <param name="sdc">Skill data control.</param>
			/// <param name="asdLevel">Skill level.</param>
			public SkillConfig.SkillBase BTLSetEffect(ActiveSkillData asd
				, int effIdx
				, UnitData atkunit
				, DivisionData atk
				, List<UnitData> defunit
				, List<DivisionData> def
				, List<PartyData> par
				, SkillConfig.SkillDataControl sdc
				, int asdLevel
			)
			{
				// Stays null when effIdx is past the end of the skill's effect list.
				SkillConfig.SkillBase ret = null;

				if (effIdx < asd.datas.effect.Count)
				{
					switch (asd.datas.effect [effIdx].id)
					{
					// With targets, SC029 is built only when its first power value at this level
					// exceeds the first target's current barrier; otherwise ret stays null.
					// Without targets, it is built in Init mode and its power is forced to 0.
					case "SC029": //無し
						if (def != null && 0 < def.Count)
						{		
							if(asd.datas.effect [effIdx].GetPower (asdLevel) [0] > def [0].hp.barrier) ret = FunctionDataSet.Instance.calcStatusF.SetSkillData(atkunit, atk, defunit, def, sdc, asd.datas.effect[effIdx], asdLevel, atk.dominion, -1, -1, (int)SkillConfig.RunProcType.Exe);
						}
						else
						{
							ret = FunctionDataSet.Instance.calcStatusF.SetSkillData(atkunit, atk, defunit, def, sdc, asd.datas.effect[effIdx], asdLevel, atk.dominion, -1, -1, (int)SkillConfig.RunProcType.Init);
							ret.power = 0;
						}
						break;

					default:
						// All other ids pick their run mode from the two id lists.
						if (!this.CheckTotalSkillId.Contains (asd.datas.effect [effIdx].id))
						{
							if (!this.CheckPowerCount.Contains(asd.datas.effect [effIdx].id))
								ret = FunctionDataSet.Instance.calcStatusF.SetSkillData (atkunit, atk, defunit, def, sdc, asd.datas.effect [effIdx], asdLevel, atk.dominion, -1, -1, (int)SkillConfig.RunProcType.Exe);
							else
							{
								ret = FunctionDataSet.Instance.calcStatusF.SetSkillData (atkunit, atk, defunit, def, sdc, asd.datas.effect [effIdx], asdLevel, atk.dominion, -1, -1, (int)SkillConfig.RunProcType.Calc);
								ret.SetCountProc ();
							}
						}
						else
						{
							// Uses asd.level, not the asdLevel argument.
							ret = FunctionDataSet.Instance.calcStatusF.SetSkillData (atkunit, atk, defunit, def, sdc, asd.datas.effect [effIdx], asd.level, atk.dominion, -1, -1, (int)SkillConfig.RunProcType.SubProc);
						}
						break;
					}

					if (ret != null)
					{
						ret.SetToParty (par);
						ret.SetEffectIndex (effIdx); //【確実】呼び出し後、ID検査、範囲変更、ENP消失チェック前
						// Follow-up by resulting id. The listed counter skills take their use
						// count from the skill data. The barrier skills set each target division's
						// barrier from that unit's max HP and the effect power, then set the
						// count.
						switch (ret.id)
						{
						case "SA001": //致命の一撃
						case "SB001": //挑発
						case "SB002": //献身
						case "SB003": //かばう
							ret.useCount = asd.datas.count;
							break;

						case "AB013": //攻撃無効
						case "SC029": //無し
							for (int i = 0; i < ret.unitTo.Count; i++)
							{
								ret.unitTo[i].DIVISION.hp.barrier = FunctionDataSet.Instance.skillsControlF.CalcBarrierSkillPower(ret.unitTo[i].hp.max, ret.power);
							}
							ret.SetCount(ret.value, atkunit);
							break;
						}
						// Party targets: negated parties are removed from toParty by index, and
						// the effect is cancelled when none remain. The BTLDefData comes from
						// atkunit's own command, not from this one, so SetDefData must already
						// have filled that slot there.
						if (par != null && 0 < par.Count)	//最初から指定したパーティーだけが来る
						{
							ret.toDiv = null;

							List<BTLDefData> defData = atkunit.work.com.defDataList [effIdx].defData;
							for (int i = 0; i < defData.Count; ++i)
							{
								if (defData [i].CHECKDELNegateSkill) ret.toParty.RemoveAll (a => a.index == defData [i].tarParty.index);
							}


							if (ret.toParty.Count == 0)
							{
								ret = null; //対象がいない場合はキャンセル
							}

						}
						else                               //最初に指定していない
						{
							// Division targets come from def if it has entries, otherwise from the
							// divisions of defunit. When def is used, negated divisions are
							// removed from the caller's own list.
							List<DivisionData> tarlst = (def != null && 0 < def.Count) ? def : (defunit != null && 0 < defunit.Count) ? defunit.Select(a => a.DIVISION).ToList() : null;
							if (tarlst != null)
							{

								List<BTLDefData> defData = atkunit.work.com.defDataList [effIdx].defData;
								for (int i = 0; i < defData.Count; ++i)
								{
									if (defData [i].CHECKDELNegateSkill) tarlst.RemoveAll (a => a.index == defData [i].def.index);
								}
							}

							// With no def, no defunit and no par, ret is always cancelled here.
							if (tarlst == null || tarlst.Count == 0)
							{
								ret = null; //対象がいない場合はキャンセル
							}
						}
					}
				}

				return ret;
			}

			/// <summary>
			/// 対象の格納
			/// </summary>
			/// <param name="effidx">Eff index.</param>
			/// <param name="divlst">Target divisions.</param>
			/// <param name="pdlst">Target parties.</param>
			public void SetDefData(int effidx, List<DivisionData> divlst, List<PartyData> pdlst = null)
			{
				// 対象パーティー
				if (pdlst != null && 0 < pdlst.Count)
				{
					// Party targets take precedence; divlst is ignored when pdlst has entries.
					this.defDataList [effidx].defData = DataSetDef.SetInitialize<BTLDefData> (pdlst.Count);
					for (int tar = 0; tar < pdlst.Count; tar++)
					{
						this.defDataList [effidx].defData [tar].tarParty = pdlst [tar];
					}
				}
				// フィールド対象
				else if (divlst != null && 0 < divlst.Count)
				{
					// If both lists are null or empty, the slot keeps its previous defData.
					this.defDataList [effidx].defData = DataSetDef.SetInitialize<BTLDefData> (divlst.Count);
					for (int tar = 0; tar < divlst.Count; tar++)
					{
						this.defDataList [effidx].defData [tar].def = divlst [tar];
						// friendlyAttack is true when the target shares the attacker's dominion,
						// so this.atk must be set.
						this.defDataList [effidx].defData [tar].friendlyAttack = (this.atk.dominion != divlst [tar].dominion) ? false : true;
					}
				}
			}

			/// <summary>
			/// Collects the division targets of one slot, skipping entries with no division or with
			/// an index at or below NONINDEX. defData must not be null, so SetDefData must have
			/// filled this slot first.
			/// </summary>
			public List<DivisionData> GetDefData(int effidx)
			{
				List<DivisionData> divlst = new List<DivisionData>();
				for (int tar = 0; tar < this.defDataList [effidx].defData.Count; tar++)
				{
					if (this.defDataList [effidx].defData [tar].def == null || this.defDataList [effidx].defData [tar].def.index <= DataSetDef.NONINDEX) continue;

					divlst.Add (this.defDataList [effidx].defData [tar].def);
				}
				return divlst;
			}
		}
	}
}
