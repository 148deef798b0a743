/*
 * Holds the state of one battle between the player party (battleParty[0]) and the current enemy
 * party (battleParty[1]), and steps through the initiative list kept in the shared battle-calc
 * function object. The expected order is: InitBattleParty binds the parties from save data,
 * InitInputData resets the per-slot targets and skills, the inputs are filled, CreateInitiative
 * builds and sorts the action list, and UnitBattle is then called again and again. Each UnitBattle
 * call moves the shared initiativeExecIndex forward past entries that can't act, until one entry
 * yields tags. It sets isRoundBattleEnd once the list is used up. The other methods check the end
 * of battle, refill the front slots from reserves, and redraw the initiative text view.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using TMPro;
using CoreSystem;

using DataSet;
using static DataSetDef;

using ActiveSkillList;
using PassiveSkillList;
using BattleGround;
using UiUtility;
using FunctionDataSets;
using InformationID;


namespace BattleSystem.Selnevex
{
	public class BattleCalc : MonoBehaviour
	{   
		[SerializeField] private BattleView view;
		[SerializeField] private BattleControl ctrl;
		[SerializeField] private BattleExec exec;
		[SerializeField] private UiHandler handl;
		[SerializeField] private InformationScroll Explanation;
		[SerializeField] private TestInitiativeView initiativeView;
		
		public List<Material> spriteMaterials;
        public List<Material> ailmentMaterials;
        public List<GameObject> ailmentEffects;

		private BattleCalcFunction battleFunc;
		private CalcStatusFunction statusFunc;
		private DivisionDataFunction divisionFunc;
		private PartyDataFunction partyFunc;
		private SkillsControlFunction skillFunc;
		private UnitDataFunction unitFunc;

		[HideInInspector] public int movement;
		[HideInInspector] public bool isPlaySoundDefender;
		[HideInInspector] public List<int> exp;
		[HideInInspector] public int gold;
		[HideInInspector] public int ether;
		
		/// <summary>
		/// Ten zero entries, set when the field is initialised and so before Start runs.
		/// </summary>
		public List<int> barrierAbsorption = SetInitialize(10, 0);
        /// <summary>
        /// Unlike specialStock, this list has no value until Start gives it three zeros.
        /// </summary>
        public List<int> specialGauge;
		public List<int> specialStock = SetInitialize(2, 0);

		/// <summary>
		/// Two placeholder entries. InitBattleParty replaces both with the saved player party and
		/// the first saved enemy party.
		/// </summary>
		[HideInInspector] public List<PartyData> battleParty = SetInitialize(2, new PartyData());
		[HideInInspector] public List<PartyData> enemyParty = new List<PartyData>();
		/// <summary>
		/// One string list per side, indexed like battleParty.
		/// </summary>
		[HideInInspector] public List<string>[] panelLists = new List<string>[2]{new List<string>(), new List<string>()};

		private List<ActionCode> TagsAttack;
		private List<ActionCode> TagsDefend;
		private List<StatusCode> TagsUpdate;

		/// <summary>
		/// Each of the four target lists has one entry per front slot (0-4), and -1 means no
		/// target. p2e and e2p give the opposing slot that slot i attacks. p2p and e2e give a
		/// support target on the slot's own side.
		/// </summary>
		[HideInInspector] public List<int> p2eTargetList;
		[HideInInspector] public List<int> e2pTargetList;
		[HideInInspector] public List<int> p2pTargetList;
		[HideInInspector] public List<int> e2eTargetList;
		
		[HideInInspector] public List<ActiveSkillData> playerInputSkills;
		[HideInInspector] public List<ActiveSkillData> enemyInputSkills;
		
		[HideInInspector] public List<int> playerInputSkillsLevel;
		[HideInInspector] public List<int> enemyInputSkillsLevel;
		
		//戦闘勝利時解放フラグ
		[HideInInspector] public bool unLockFlag;
		//作成した敵パーティの番号
		[HideInInspector] public int enemyPartyIndex;

		/// <summary>
		/// CreateInitiative sets this to false; UnitBattle sets it to true once initiativeExecIndex
		/// has reached the end of initiativeData.
		/// </summary>
		public bool isRoundBattleEnd;

		public BattleView BV { get { return view; } }
		private LDUnitDataSet unitDataSet { get { return LDUnitDataSet.Instance; } }
		private LDUnitScriptDataSet unitScriptDataSet { get { return LDUnitScriptDataSet.Instance; } }
		private UnitDataControl unitdata { get { return UserDataSet.Save.unitData; } }
		private LDEnemyPartyDataSet enemyPartyDataSet { get { return LDEnemyPartyDataSet.Instance; } }
		private DivisionDataControl divisions { get { return UserDataSet.Save.divisions; } }
		private PartyData players { get { return UserDataSet.Save.partys.player; } }
		private List<PartyData> enemys { get { return UserDataSet.Save.partys.enemy; } }
		private LDMissionDataSet missionData { get { return UserDataSet.missionDataSet; } }
		private GameData gamedata { get { return UserDataSet.Save.gameData; } }
		private LDActiveSkillDataSet activeSkillDataSet { get { return LDActiveSkillDataSet.Instance; } }
		private ActiveSkillDataControl activeSkillData { get { return UserDataSet.Save.activeSkill; } }
		private ItemDataControl itemData { get { return UserDataSet.Save.itemData; } }
		private LDDropDataSet dropDataSet { get { return LDDropDataSet.Instance; } }
		/// <summary>
		/// Valid only after InitBattleParty has run; before that these return the placeholder
		/// entries.
		/// </summary>
		public PartyData BTL_Player { get { return battleParty[0]; } }
		public PartyData BTL_Enemy { get { return battleParty[1]; } }

		/// <summary>
		/// Stores references to the shared function objects. UnitBattle reads
		/// battleFunc.initiativeData but also reads FunctionDataSet.Instance.battleCalcF directly,
		/// so both must keep pointing to the same object.
		/// </summary>
		private void Start()
		{
			battleFunc 		= FunctionDataSet.Instance.battleCalcF;
			statusFunc 		= FunctionDataSet.Instance.calcStatusF;
			divisionFunc	= FunctionDataSet.Instance.divisionDataF;
			partyFunc 		= FunctionDataSet.Instance.partyDataF;
			skillFunc 		= FunctionDataSet.Instance.skillsControlF;
			unitFunc 		= FunctionDataSet.Instance.unitDataF;
			
			specialGauge 	= SetInitialize(3, 0);
		}

		public void InitBattleParty()
		{
			battleParty[0] = UserDataSet.Save.partys.player;
			// Only the first saved enemy party takes part in the fight; enemyParty keeps a
			// reference to the whole saved list.
			battleParty[1] = UserDataSet.Save.partys.enemy[0];
			enemyParty = UserDataSet.Save.partys.enemy;
		}

		//	PLレギオンのユニットの数を数える
		public List<int> GetPlayerPartyCount()
		{
			// count[0] is the number of usable units in slots 0-4, and count[1] is the first such
			// slot, or -1 if there is none. Example: slot 0 dead, slot 1 alive, slot 2 empty, slot
			// 3 alive gives {2, 1}.
			List<int> count = new List<int>{ 0, -1 };
			
			for(int i = 0; i < 5; i++)
			{
				// A unit that can't act (INABILITY) is not counted, even when it is alive.
				if(BTL_Player.division[i].IsNull() || BTL_Player.division[i].DEATH || BTL_Player.division[i].INABILITY) continue;
				count[0]++;
				if(count[1] == -1) count[1] = i;
			}

			return count;
		}

		//	自動選択補正
		public void SelsectAutoTarget()
		{
			Debug.Log(" 敵軍自動ターゲット取得処理：" + view.statusGroupCtrlEnemy.target);
			// The -1 test comes first, so the division lookup never receives -1. If no enemy slot
			// is alive, the loop assigns nothing and the target stays as it was.
			if(view.statusGroupCtrlEnemy.target == -1 || BTL_Enemy.division[view.statusGroupCtrlEnemy.target].IsNull() || BTL_Enemy.division[view.statusGroupCtrlEnemy.target].DEATH) {
				for(int i = 0; i < 5; i++)
				{
					if(BTL_Enemy.division[i].IsNull() || BTL_Enemy.division[i].DEATH) continue;
			
					view.statusGroupCtrlEnemy.target = i;
					break;
				}
			}
			Debug.Log(" 取得後：" + view.statusGroupCtrlEnemy.target);
		}

		//	ユニットの行動ターゲット決定
		public void InitInputData()
		{
			// Resets all four target lists to -1, both skill lists to null and both level lists to
			// 0 for five slots. The inputs must be filled after this and before CreateInitiative.
			p2eTargetList = SetInitialize(5, -1);
			e2pTargetList = SetInitialize(5, -1);
			p2pTargetList = SetInitialize(5, -1);
			e2eTargetList = SetInitialize(5, -1);
			
			playerInputSkills = SetInitialize(5, (ActiveSkillData)null);
			enemyInputSkills = SetInitialize(5, (ActiveSkillData)null);
			
			playerInputSkillsLevel = SetInitialize(5, 0);
			enemyInputSkillsLevel = SetInitialize(5, 0);
		}
		
		//	レギオン内のユニットを取得
		public int BTL_Side(int battlePartyIndex) { return((battlePartyIndex <= NONINDEX) ? -1 : (battlePartyIndex <= MAX_BATTLECALC_BATTLEDIVISION_PLAYER) ? 0 : (battlePartyIndex <= MAX_BATTLECALC_BATTLEDIVISION_ENEMY) ? 1 : -1); }

		//	1ラウンド処理
		public List<string> UnitBattle()
		{
			// Runs at most one action per call. Entries whose attacker is dead, unable to act,
			// paralysed or charmed are skipped inside the loop. A real action or an MP shortage
			// adds tags and then breaks. If every remaining entry is skipped, the call returns an
			// empty log and the round ends.
			float UnitBattleTime = Time.realtimeSinceStartup;
			List<string> log = new List<string>();

			isPlaySoundDefender = false;

			while(FunctionDataSet.Instance.battleCalcF.initiativeExecIndex < FunctionDataSet.Instance.battleCalcF.initiativeData.Count)
			{	
				Debug.Log("ユニット戦闘中");
				Debug.Log("　　リスト数：" + FunctionDataSet.Instance.battleCalcF.initiativeData.Count);
				Debug.Log("　進行中番号：" + FunctionDataSet.Instance.battleCalcF.initiativeExecIndex);
				//　アクティブスキルを発動
				BattleCalcFunction.BTLInitiative data = battleFunc.initiativeData[FunctionDataSet.Instance.battleCalcF.initiativeExecIndex++];

				Debug.Log("　行動勢力："+(data.index >= 5 ? "敵軍" : "自軍")
					+ "　行動ユニット構成：" + data.atk.units[0].unique
					+ "　使用スキル："+data.asd.datas.name);

				Debug.Log("　自軍⇨敵軍：" + string.Join("/", p2eTargetList.ConvertAll<string>(delegate(int a){ return a.ToString(); }).ToArray()));
				Debug.Log("　　　└─>自軍⇨自軍：" + string.Join("/", p2pTargetList.ConvertAll<string>(delegate(int a){ return a.ToString(); }).ToArray()));
				Debug.Log("　敵軍⇨自軍：" + string.Join("/", e2pTargetList.ConvertAll<string>(delegate(int a){ return a.ToString(); }).ToArray()));
				Debug.Log("　　　└─>敵軍⇨敵軍：" + string.Join("/", e2eTargetList.ConvertAll<string>(delegate(int a){ return a.ToString(); }).ToArray()));
				foreach(var udata in BTL_Enemy.division)
				{
					if(udata == null || udata.index <= -1) continue;
					Debug.Log(udata.unique + "    hp = " + udata.hp.now);	
				}

				//死亡時の攻撃停止
				if(data.atk.DEATH)
				{
				
					Debug.Log("<color=#660033><b>"+data.atk.unique + " [死亡]による攻撃停止</b></color>");

					// 死亡してるので、スキルは使えないが、
					// 本来スキルが実行される前の処理中のリソースを減らしてしまうので、
					// 前回アイテム数から-1している
					// UI的にUnitBattleの後で辛うじて-1しているので、戻す
					ItemData item = UserDataSet.Save.itemData.Find((ItemData a) => { return a.datas.active.id == data.asd.datas.id; });
					// Skills not tied to an item find none, and the cost > 0 test keeps cost from
					// going below zero. The same guard is repeated in each skip branch below.
					if(!item.IsNull() && item.cost > 0)
					{
						item.cost -= 1;
						Debug.Log("【アイテム非消費】"
							+"skill"+data.asd.datas.id
							+" item="+item.number+"("+item.cost+")");
					}
				}
				else
				{

					//MP不足時の攻撃停止
					if(data.atk.mp.now < data.asd.mp)
					{
						log.AddRange(exec.CreateLackOfMpTagList(FunctionDataSet.Instance.battleCalcF.initiativeExecIndex, data));
						Debug.Log("<color=#660033><b>"+data.atk.unique + " [ＭＰ不足]タグ作成</b></color>");
						break;
					}
					
					//	眠り/スタン/停止による攻撃停止
					if(data.atk.INABILITY)
					{
						Debug.Log("<color=#660033><b>"+data.atk.unique + " [眠り/スタン/停止]による攻撃停止</b></color>");
						
						ItemData item = UserDataSet.Save.itemData.Find((ItemData a) => { return a.datas.active.id == data.asd.datas.id; });
						if(!item.IsNull() && item.cost > 0)
						{
							item.cost -= 1;
							Debug.Log("【アイテム非消費】"
								+"skill"+data.asd.datas.id
								+" item="+item.number+"("+item.cost+")");
						}

						continue;
					}
					
					//	麻痺（20％の確率で行動停止）
					if(data.atk.units[0].skills.skills.CheckSkillId("SE002"))
					{
						int random = UnityEngine.Random.Range(0, 100);
						if(random < 20)
						{
							Debug.Log("<color=#660033><b>"+data.atk.unique+" [麻痺 20%("+random+")]による攻撃停止</b></color>");
							
							ItemData item = UserDataSet.Save.itemData.Find((ItemData a) => { return a.datas.active.id == data.asd.datas.id; });
							if(!item.IsNull() && item.cost > 0)
							{
								item.cost -= 1;
								Debug.Log("【アイテム非消費】"
									+"skill"+data.asd.datas.id
									+" item="+item.number+"("+item.cost+")");
							}
							continue;
						}
					}
					//	魅了（20％の確率で行動停止）
					if(data.atk.units[0].skills.skills.CheckSkillId("SE006"))
					{
						int random = UnityEngine.Random.Range(0, 100);
						if(random < 20)
						{
							Debug.Log("<color=#660033><b>"+data.atk.unique+" [魅了 20%]による攻撃停止</b></color>");
							
							ItemData item = UserDataSet.Save.itemData.Find((ItemData a) => { return a.datas.active.id == data.asd.datas.id; });
							if(!item.IsNull() && item.cost > 0)
							{
								item.cost -= 1;
								Debug.Log("【アイテム非消費】"
									+"skill"+data.asd.datas.id
									+" item="+item.number+"("+item.cost+")");
							}
							continue;
						}
					}
						
					Debug.Log("イニシアチブ現在処理番号："+(FunctionDataSet.Instance.battleCalcF.initiativeExecIndex-1));
					ViewInitiativeList(FunctionDataSet.Instance.battleCalcF.initiativeExecIndex-1);

					Debug.Log(
						data.atk.unique
						+"  com:"+data.atk.units[0].work.com.IsNull()
						+" id:"+data.asd.datas.id
						+" "+string.Join("/", data.asd.datas.effect.ConvertAll<string>(delegate(SkillData a){ return a.id; }).ToArray()));
					//	バトル情報の取得（キャラ情報と対象の組み合わせからスキルの適用範囲とかを決定する）
					battleFunc.BTLNegateInit(new PartyData[]{BTL_Player, BTL_Enemy});
					battleFunc.BTLSetEffectAll(data);

					//	タグ作成
					log.AddRange(exec.CreateActionTagList(FunctionDataSet.Instance.battleCalcF.initiativeExecIndex, data));
					
					// <<<<<<<<<<<<アイテム消費>>>>>>>>>>>>
					// ラウンド処理はすべて仮実行で、
					// 実際にアイテムが消費されるのはアニメーションが終わったあと
					// ここで、アイテム消費データのみスタック
					ItemData consumeItem = UserDataSet.Save.itemData.Find((ItemData a) => { return a.datas.active.id == data.asd.datas.id; });
					// For an action that goes ahead, the item's number is reduced through the item
					// function by one, keyed by the item's own id rather than the skill id.
					if(!consumeItem.IsNull() && consumeItem.cost > 0)
					{
						FunctionDataSet.Instance.itemDataF.SubNumber(consumeItem.datas.id, 1);
						Debug.Log("【アイテム消費】"
							+"skill"+data.asd.datas.id
							+" item="+consumeItem.number+"("+consumeItem.cost+")");
					}


					break;
				}
			}

			// Becomes true as soon as the last entry has been read, even if that entry was skipped
			// without producing tags.
			isRoundBattleEnd = (FunctionDataSet.Instance.battleCalcF.initiativeExecIndex >= FunctionDataSet.Instance.battleCalcF.initiativeData.Count);

			// TagComplete等の処理が終わってこのラウンドの正当性を確認できるのはすべてのアニメが終わった後なので、
			// BattleControl側で実行を予約

			UnitBattleTime = Time.realtimeSinceStartup - UnitBattleTime;
			Debug.Log("--[ラウンド処理時間：" + UnitBattleTime.ToString("0.00000") + "]");
			return log;
		}
		
		//	レギオン内のユニットが全滅しているか確認
		public bool CheckAllDeath()
		{
			// Uses the party-level DEATH flag on each side; either side being wiped out ends the
			// battle.
			if(BTL_Player.DEATH) return true;
			if(BTL_Enemy.DEATH) return true;

			return false;
		}
		/// <summary>
		/// The debug block only logs each front unit's SC062 value; it changes nothing. The battle
		/// ends when a side is wiped out, or when the enemy party has a nonzero limit that r has
		/// reached. Example: limit 10 and r = 10 gives true, and limit 0 never ends the battle by
		/// round count.
		/// </summary>
		public bool CheckBattleEnd(int r)
		{

			// <<<<<<<<<<<<<<<<< デバッグ用 >>>>>>>>>>>>>>>>>>
			Debug.Log("エーテル（SC062）状況");
			for(int i = 0; i < 2; i++)
			{
				for(int j = 0; j < PARTYDATA_BATTLEMEMBER; j++)
				{
					if(battleParty[i].division[j] == null || (int)battleParty[i].division[j].index <= NONINDEX) continue;

					List<SkillConfig.SkillBase> skill = battleParty[i].division[j].units[0].skills.skills.GetSkillIdActive("SC062");
					Debug.Log(battleParty[i].division[j].unique+"    SC062[value] = " + ((skill == null || skill.Count <= 0) ? "スキルなし" : skill[0].value.ToString()));
					
				}
			}

			// <<<<<<<<<<<<<<<<< デバッグ用 >>>>>>>>>>>>>>>>>>
			Debug.Log("戦闘終了判定[全滅：" + CheckAllDeath() + "]" + "[制限：" + battleParty[1].EnemyPartyData.limit + " > " 
				+ r + "]");
			if(CheckAllDeath()) return true;
			if(battleParty[1].EnemyPartyData.limit != 0 && battleParty[1].EnemyPartyData.limit <= r) return true;

			return false;
		}

		//	ルーラー部隊の前衛の部隊が全滅しているか確認
		public bool CheckAnnihilationPlayerFront()
		{
			Debug.Log("前衛全滅チェック");

			// Unlike GetPlayerPartyCount, units that can't act still count here, so only empty or
			// dead front slots make this return true.
			int member = 0; 
			for(int i = 0; i < 5; i++)
			{
				if(battleParty[0].division[i].IsNull() || battleParty[0].division[i].DEATH) continue;
				member++;
			}
			Debug.Log("　Mem=" + member);
			return member == 0;
		}
		//	ルーラー部隊の補欠編成
		public List<string> PartyReplacement()
		{
			// Collects up to five living reserve indices from slot 5 onward, in slot order.
			// member[i] is placed into front slot i. Example: living reserves at 6 and 8 fill
			// slots 0 and 1, and slots 2-4 are not touched. Tags are built only when at least one
			// reserve was found.
			List<string> log = new List<string>();
			List<int> member = new List<int>();	//	production用のリストを設定
			//		用意した部隊リストから未死亡部隊を追加していく
			for(int i = 5; i < battleParty[0].division.Count; i++)
			{
				if(battleParty[0].division[i].IsNull() || battleParty[0].division[i].DEATH) continue;
				member.Add(i);
				Debug.Log("追加入替メンバ：" + i);
				//		全滅部隊数分入れ替えたら終了
				if(member.Count == 5) break;
			}
			Debug.Log("member.Count=" + member.Count);
			Debug.Log("member=" + string.Join("/", member.ConvertAll<string>(delegate(int a){ return a.ToString(); }).ToArray()));
			
			if(member.Count > 0)
			{
				//	productionから該当データを探し、戦闘用パーティに設定する
				for(int i = 0; i < 5; i++)
				{
					if(member.Count <= i) break;
					Debug.Log("member["+i+"]="+member[i]);
					partyFunc.SetPartyData(battleParty[0], i, member[i]);
				}
				//	入替部隊表示用に変更
				log.AddRange(exec.CreateTagUnitsPlayer("Create", true));
			}
			return log;
		}

		//	アイテムを所持しているか
		public bool CheckArtifact()
		{
			Debug.Log("消耗品のチェック");
			foreach(ItemData data in UserDataSet.Save.itemData)
			{
				//	消耗品で残り回数があるかどうか
				if(data.datas.flags == 2 && data.number > 0) return true;
			}

			return false;
		}

		//	敵パーティを作る
		public void CreateEnemyParty(int n)
		{
			Debug.Log("LDEnemyPartyDataSet.Instance.Count=" + LDEnemyPartyDataSet.Instance.Count);

			// Wraps n in a one-element array and returns nothing; the created party is not bound
			// to battleParty here.
			FunctionDataSet.Instance.partyDataF.CreatePartyDataEnemy(new int[]{ n });
		}

		public void CreateInitiative()
		{
			// Resets the end flag and clears the list, then adds one entry for each living slot
			// 0-4 on each side that is able to act, player side first. GetInitiative then sorts
			// the list.
			isRoundBattleEnd = false;
			//	先制を設定
			FunctionDataSet.Instance.battleCalcF.ClearInitiative();
			
			DivisionData attacker;
			DivisionData attackerDef;
			DivisionData defender;
			
			//	自軍の行動をイニシアチブ表に設定
			for(int i = 0; i < 5; i++)
			{
				if(BTL_Player.division[i].IsNull() || BTL_Player.division[i].DEATH || BTL_Player.division[i].INABILITY) continue;
				attacker = BTL_Player.division[(int)i];
				// A support target of -1 becomes a null atkdef.
				attackerDef = p2pTargetList[i] != -1 ? BTL_Player.division[p2pTargetList[i]] : null;
				Debug.Log("p2eTargetList["+i+"]="+p2eTargetList[i]);
				// The attack target is used directly as an index, so every player slot that acts
				// needs a valid enemy slot in p2eTargetList. A -1 here would be an out-of-range
				// index.
				defender = BTL_Enemy.division[p2eTargetList[i]];
				FunctionDataSet.Instance.battleCalcF.AddInitiative(attacker, attackerDef, defender, playerInputSkills[i], playerInputSkillsLevel[i], true);
			}
			//	敵軍の行動を設定
			for(int i = 0; i < 5; i++)
			{
				if(BTL_Enemy.division[i].IsNull() || BTL_Enemy.division[i].DEATH || BTL_Enemy.division[i].INABILITY) continue;
				attacker = BTL_Enemy.division[(int)i];
				attackerDef = e2eTargetList[i] != -1 ? BTL_Enemy.division[e2eTargetList[i]] : null;
				Debug.Log("e2pTargetList["+i+"]="+e2pTargetList[i]);
				// Same rule for the enemy side: e2pTargetList must hold a valid player slot for
				// each enemy slot that acts.
				defender = BTL_Player.division[e2pTargetList[i]];
				FunctionDataSet.Instance.battleCalcF.AddInitiative(attacker, attackerDef, defender, enemyInputSkills[i], enemyInputSkillsLevel[i], true);
			}
			//	表をソートする
			FunctionDataSet.Instance.battleCalcF.GetInitiative();

			#region 戦闘の流れの確認
			Debug.Log("イニシアチブリストの作成");
			for(int i = 0; i < FunctionDataSet.Instance.battleCalcF.initiativeData.Count; i++)
			{
				BattleCalcFunction.BTLInitiative init = FunctionDataSet.Instance.battleCalcF.initiativeData[i];
				Debug.Log("　[" + i.ToString("00") + "番目("+" index:"+init.index+" )]"
					+"攻撃者：" + init.atk.unique + "　値：" + init.val + "　使用スキル：" + init.asd.datas.name);
				Debug.Log("　攻撃目標：" + init.def.unique + " 支援目標：" + (!init.atkdef.IsNull() ? init.atkdef.unique : "!!None!!"));
			}
			#endregion
		}
		
		/*	イニシアチブリストの戦闘の流れを確認する	*/
		private void ViewInitiativeDatas(int n, BattleCalcFunction.BTLInitiative data)
		{
			Debug.Log("＋＋＋アクティブスキル実行[" + n + "番]＋＋＋");
			Debug.Log(" 　攻撃者：" + data.atk.unique + " PT内位置:" + data.index);
			Debug.Log(" 攻撃対象：" + data.def.unique);
			
			Debug.Log(" 支援対象：" + (!data.atkdef.IsNull() ? data.atkdef.unique : "None.."));

			Debug.Log("defDataList.Count=" + data.atk.units[0].work.com.defDataList.Count);
			for(int i = 0; i < data.atk.units[0].work.com.defDataList.Count; i++)
			{
				if(data.atk.units[0].work.com.defDataList[i].IsNull()) continue;
				if(data.atk.units[0].work.com.defDataList[i].defData.IsNull()) continue;
				
				List<DivisionData> lis = data.atk.units[0].work.com.GetDefData(i);
				Debug.Log(" 攻撃範囲：" + string.Join("/", lis.ConvertAll<string>(delegate(DivisionData a){ return a.unique; }).ToArray()));
				Debug.Log("defData.Count=" + data.atk.units[0].work.com.defDataList[i].defData.Count);
				for(int d = 0; d < data.atk.units[0].work.com.defDataList[i].defData.Count; d++)
				{
					BattleSkillWork.BTLDefData defData = data.atk.units[0].work.com.defDataList[i].defData[d];

					if(defData.IsNull()) continue;
					Debug.Log("└スキルエフェクト DefData [defDataList:"+i+"][defData:"+d+"]");
					Debug.Log("　実行スキルID：" + string.Join("/", defData.execId.ConvertAll<string>(delegate(string a){ return a; }).ToArray()));
					Debug.Log("　属性：" + defData.attri);
					Debug.Log("　属性相性値：" + defData.attriVal);
					Debug.Log("　対象ユニット：" + defData.def.unique);
					Debug.Log("　対象の状態[" + defData.condFlg.Count + "]："
						+ string.Format("重撃:{0}/暗闇:{1}/麻痺:{2}/遠隔:{3}/飛行:{4}/看破:{5}/潜伏:{6}/必殺:{7}/見切:{8}/魅了:{9}/間隙:{10}/眠り:{11}", defData.condFlg[0], defData.condFlg[1], defData.condFlg[2], defData.condFlg[3], defData.condFlg[4], defData.condFlg[5], defData.condFlg[6], defData.condFlg[7], defData.condFlg[8], defData.condFlg[9], defData.condFlg[10], defData.condFlg[11]));
					Debug.Log("　必殺値：" + defData.deadlyVal);
					Debug.Log("　Hit：" + defData.hit);
					Debug.Log("　Critical：" + defData.critical);
					Debug.Log("　Block：" + defData.block);
					Debug.Log("　Resist：" + defData.resist);
					Debug.Log("　damage：" + defData.damageHP);
					Debug.Log("　PartyData：" + (!defData.tarParty.IsNull() ? defData.tarParty.unique : "Null"));
				}
			}
		}

		/// <summary>
		/// Builds one TextMeshPro rich-text line per entry. Entry no is red, bold, marked with an
		/// arrow and set to size 17. Earlier entries are white, and later ones are green for player
		/// slots (index &lt; 5) or blue for enemy slots. A dead attacker turns grey, and this
		/// overrides every other colour, including the current entry's. Example: with no = 3,
		/// entries 0-2 are white, 3 is red, and 4 onward follow their side.
		/// </summary>
		public void ViewInitiativeList(int no)
		{
			List<BattleCalcFunction.BTLInitiative> init = FunctionDataSet.Instance.battleCalcF.initiativeData;

			StringBuilder sb = new StringBuilder();

			for(int i = 0; i < init.Count; i++)
			{
				string mark;
				string startmark;
				string endmark;
				string openSize;
				string closeSize;

				if(i == no)
				{
					mark = "red";
					startmark = "<b>→";
					endmark = "</b>";
					openSize = "<size=17>";
					closeSize = "</size>";
				}
				else 
				{
					mark = init[i].index < 5
							 ? "#bfff7f"
							 : "#7fbfff";
					if(no > i) mark = "#ffffff";
					startmark = string.Empty;
					endmark = string.Empty;
					openSize = string.Empty;
					closeSize = string.Empty;
				}

				// <<<<<<<<<<<<< アニメ未対応のため自動で倒れたユニットの表記をグレーに >>>>>
				if(init[i].atk.DEATH)
				{
					mark = "#cccccc";
				}
				
				// {i:00} pads the order number to two digits and {val:000} pads the initiative
				// value to three, so the columns line up.
				sb.Append(openSize + startmark + $"<color={mark}>{i:00}順.{ (( init[i].index < 5 ) ? "自軍" : "敵軍" ) }側{init[i].index}番　値:{init[i].val:000}　【{init[i].atk.unique} SK:{init[i].asd.datas.name}(N:{init[i].atk.hp.now}/M:{init[i].atk.hp.max})】</color>" + endmark + closeSize + "\n");
			}

			initiativeView.text.text = sb.ToString();
			initiativeView.OnView();
		}
		public void HideInitiativeList()
		{
			initiativeView.OnHide();
		}

		/// <summary>
		/// Runs in this order: base battle skills for both sides, then passive skills, then a full
		/// status recalculation with setNowFlg false. After that come the battle-start skills, the
		/// AB count for the player side only, and recast setup for both parties. The battle-start
		/// skills therefore see statuses already recomputed from the passives.
		/// </summary>
		public void ExecCalcBattleInitSkillCalcAll()
		{
			FunctionDataSet.Instance.calcStatusF.SetBaseSkillBaseBattle(BTL_Player);
			FunctionDataSet.Instance.calcStatusF.SetBaseSkillBaseBattle(BTL_Enemy);
				
			FunctionDataSet.Instance.battleCalcF.ExecCalcPassiveSkillCalcAll(BTL_Player);
			FunctionDataSet.Instance.battleCalcF.ExecCalcPassiveSkillCalcAll(BTL_Enemy);
			FunctionDataSet.Instance.calcStatusF.CalcPartyStatus(
				new List<PartyData>(){ BTL_Player, BTL_Enemy },
				allFlg: true,
				setNowFlg: false,
				refreshFlg: true,
				battleFlg: true
			);
			FunctionDataSet.Instance.battleCalcF.ExecCalcBattleInitSkillCalcAll(BTL_Player);
			FunctionDataSet.Instance.battleCalcF.ExecCalcBattleInitSkillCalcAll(BTL_Enemy);
			
			FunctionDataSet.Instance.calcStatusF.SetBaseSkillBaseBattleABCount(BTL_Player);
			
			FunctionDataSet.Instance.battleCalcF.ProcRecastBattleStart(new PartyData[]{BTL_Player, BTL_Enemy });

		}

	
	}



}
