/*
 * Builds StatusData display records for party characters and owned units out of the user save
 * data, and applies party edits such as unit and equipment assignment, favorites, HP/MP recovery
 * and shifting teams forward. The list getters walk the party divisions or the unit list and pass
 * each entry to GetCharaStatus or SetStatusDataUnit. SetStatusDataUnit has two branches: one for a
 * character placed in a division and one for a standalone unit. It fills skills through
 * SetStatusSkillData and SetStatusSkillDataActive. The edit methods resolve string ids through
 * _user.unitData and hand the actual change to FunctionDataSet.Instance.divisionDataF or
 * partyDataF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSystem;
using DataSet;
using UnityEngine;
using FunctionSets;

namespace FunctionSets {
	/// <summary>
	/// Status-screen implementation of StatusJunction, reading _user data and writing edits back
	/// through the FunctionDataSet helpers.
	/// </summary>
	public class StatusJunctionFunction : StatusJunction {
		/// <summary>
		/// Created lazily with ??= style checks by the list getters and the division branch of
		/// SetStatusDataUnit, so one instance is reused across calls; the unit branch declares its
		/// own local of the same name instead.
		/// </summary>
		private ItemsJunctionFunction   ijf  = null;

		public StatusJunctionFunction() : base() {}
										
									//================================//
									//	ステータス用の必要情報取得
									//================================//
				//--------------------------------//
				//	キャラ＆ユニット一覧
				//--------------------------------//
		public override StatusDataList GetCharaStatusList() {
			// Empty division slots are added as null rather than skipped, so list position i
			// always matches division index i.
			StatusDataList list = new StatusDataList();
			ijf = ijf ?? new ItemsJunctionFunction();
			var divPD = _user.partys.player;
			for (int i = 0; i < DataSetDef.PARTYDATA_DIVISION; i++) {
				StatusData dat = null;
				if (divPD.division[i] != null && divPD.division[i].index != DataSetDef.NONINDEX) {
					// キャラ情報
					dat = GetCharaStatus(divPD.division[i]);
				}
				list.Add(dat);
			}
			return list;
		}
		public override StatusDataList GetCharaStatusListFront() {
			StatusDataList list = new StatusDataList();
			ijf = ijf ?? new ItemsJunctionFunction();
			var divPD = _user.partys.player;
			// Covers only division slots 0 to 4; as above, empty slots stay as null entries so
			// positions line up.
			for (int i = 0; i < 5; i++) {
				StatusData dat = null;
				if (divPD.division[i] != null && divPD.division[i].index != DataSetDef.NONINDEX) {
					// キャラ情報
					dat = GetCharaStatus(divPD.division[i]);
				}
				list.Add(dat);
			}
			return list;
		}

		public override StatusDataList GetUnitStatusList() {
			StatusDataList list = new StatusDataList();
			ijf = ijf ?? new ItemsJunctionFunction();
			List<UnitData> unitdatas = _user.unitData.soushin;
			// Only units with a real index and an item record marked open are listed; unopened
			// units are dropped, so list positions do not match positions in soushin.
			for (int i = 0; i < unitdatas.Count; i++ ) {
				if (unitdatas[i] == null || unitdatas[i].index == DataSetDef.NONINDEX) continue;
				var itemdata = _user.itemData.GetItemUDS(unitdatas[i].id);
				if (itemdata == null || !itemdata.open) continue;
				// ユニット情報
				var dat = SetStatusDataUnit(null, unitdatas[i]);
				list.Add(dat);
			}
			return list;
		}
		/// <summary>
		/// Unlike GetUnitStatusList this does not filter on the item's open flag, and it stamps
		/// each entry with its position in the result.
		/// </summary>
		public StatusDataList GetUnitStatusListChara(string id) {
			StatusDataList list = new StatusDataList();
			ijf = ijf ?? new ItemsJunctionFunction();
			List<UnitData> unitdatas = _user.unitData.soushin;
			for (int i = 0; i < unitdatas.Count; i++ ) {
				if (unitdatas[i] == null || unitdatas[i].index == DataSetDef.NONINDEX) continue;
				// ユニット情報
				var dat = SetStatusDataUnit(null, unitdatas[i]);
				list.Add(dat);
			}
			// listidx is assigned after filling so that it is the 0-based position in the returned
			// list, not in soushin.
			for (int i = 0; i < list.Count; i++) {
				list[i].listidx = i;
			}
			return list;
		}

		/// <summary>
		/// Slot 0 of the division is the character itself; slots COURAGE up to MAX-1 become
		/// unitlist, with null kept for empty slots so each entry's position maps to its slot.
		/// </summary>
		public StatusData GetCharaStatus(DivisionData d) {
			UnitData ud = d.units[0];

			// キャラ
			StatusData dat = SetStatusDataUnit(d, d.units[0]);

			// ユニット
			dat.unitlist = new List<StatusData>();
			for(int i = (int)DataSetDef.E_UNITOBJECT.COURAGE; i < (int)DataSetDef.E_UNITOBJECT.MAX; i++) {
				dat.unitlist.Add((d.units[i] == null) ? null : SetStatusDataUnit(null, d.units[i]));
			}
			return dat;
		}

				//--------------------------------//
				//	ユニット情報詳細
				//--------------------------------//
		public StatusData SetStatusDataUnit(DivisionData d, UnitData ud) {
			StatusData dat = new StatusData();
			if(d != null) {
				dat.index 		= d.index;
				dat.id			= ud.unitDatas.id;
				dat.name		= d.unique;
				dat.image		= $"faces@chstatus_{ud.unitDatas.image}";

				// Face variant from HP ratio: 0 HP gives E04, below 25% E03, below 50% E02, below
				// 100% E01, full E00; e.g. 30/100 is 0.3, which is not below 0.25 but is below
				// 0.5, so E02.
				string faceType = "E00";
				if (d.hp.now == 0) {
					faceType = "E04";
				} else {
					float hpdem = (float)d.hp.now/d.hp.max;
					if (hpdem < 0.25f) {
						faceType = "E03";
					} else if (hpdem < 0.5f) {
						faceType = "E02";
					} else if (hpdem < 1f) {
						faceType = "E01";
					}
				}

				dat.subimage	= $"faces@bf_{ud.unitDatas.image}:{faceType}";

				dat.level.now 	= ud.LEVEL;
				dat.exp.now 	= ud.levelData.exp;
				// In this branch exp.next is the experience earned since the current level began
				// and exp.max is the threshold for the next level; e.g. exp 130, base 100, next
				// 250 gives next 30 and max 250. The unit branch uses exp.next differently.
				int baseexp 	= ud.levelData.GetExp(ud.levelData.level);
				int nextexp 	= ud.levelData.GetExp(ud.levelData.level+1);
				dat.exp.next 	= ud.levelData.exp-baseexp;
				dat.exp.max 	= nextexp;
				
				dat.hp.now 		= d.hp.now;
				dat.hp.max 		= d.hp.max;
				// Each add value is the division's current figure minus the character's first
				// statusList entry, so it shows how far the division value differs from that base.
				dat.hp.add 		= d.hp.now-ud.statusList[0].hp;
				dat.mp.now 		= d.mp.now;
				dat.mp.max 		= d.mp.max;
				dat.mp.add 		= d.mp.now-ud.statusList[0].mp;
				dat.pow.now 	= d.status.pow;
				dat.pow.add 	= d.status.pow-ud.statusList[0].pow;
				dat.def.now 	= d.status.def;
				dat.def.add 	= d.status.def-ud.statusList[0].def;
				dat.tec.now 	= d.status.tec;
				dat.tec.add 	= d.status.tec-ud.statusList[0].tec;
				dat.mnd.now 	= d.status.mnd;
				dat.mnd.add 	= d.status.mnd-ud.statusList[0].mnd;
				
				// Collects passive skills from every slot CheckUnits accepts, starting at slot 0,
				// so the character's own abilities come before those of its attached units.
				for (int i = 0; i < DataSetDef.DIVISIONDATASET_UNITS; i++) {
					if (!d.CheckUnits(i)) continue;
					dat.skilllist.AddRange(SetStatusSkillData(d.units[i]));
				}
				
				ijf = ijf ?? new ItemsJunctionFunction();
				// The equipped item comes from the division's EQUIP slot and is converted to
				// display form through the shared ijf.
				ItemData ed = FunctionDataSet.Instance.divisionDataF.GetEquip(d, (int)DataSetDef.E_UNITOBJECT.EQUIP);
				dat.equip		= ijf.GetData(ed, (int)DataSetDef.E_UNITOBJECT.EQUIP);
				dat.rank		= ud.levelData.rank;
				dat.attribute	= new int[(int)DataSetDef.ATTRIBUTE.MAX];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.FORE]	= d.attribute[(int)DataSetDef.ATTRIBUTE.FORE];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.AQUA]	= d.attribute[(int)DataSetDef.ATTRIBUTE.AQUA];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.WOOD]	= d.attribute[(int)DataSetDef.ATTRIBUTE.WOOD];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.EARTH]	= d.attribute[(int)DataSetDef.ATTRIBUTE.EARTH];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.SHINE]	= d.attribute[(int)DataSetDef.ATTRIBUTE.SHINE];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.DARK]	= d.attribute[(int)DataSetDef.ATTRIBUTE.DARK];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.NEUTRAL]= d.attribute[(int)DataSetDef.ATTRIBUTE.NEUTRAL];

				dat.comment	= ud.unitDatas.comment;
				
				// Voice lines are filled only when a script record with the same index exists;
				// otherwise the voices keep whatever StatusData starts with.
				UnitScriptDataSet unitscr = LDUnitScriptDataSet.Instance.Find(a => a.index == ud.index);
				if (unitscr != null) {
					dat.voices.inDungeon[0] = unitscr.inDungeon[0].Trim();
					dat.voices.inDungeon[1] = unitscr.inDungeon[1].Trim();
					dat.voices.events[0] = unitscr.events[0].Trim();
					dat.voices.events[1] = unitscr.events[1].Trim();
					dat.voices.treasure[0] = unitscr.treasure[0].Trim();
					dat.voices.treasure[1] = unitscr.treasure[1].Trim();
					dat.voices.camp[0] = unitscr.camp[0].Trim();
					dat.voices.camp[1] = unitscr.camp[1].Trim();
					dat.voices.goal[0] = unitscr.goal[0].Trim();
					dat.voices.goal[1] = unitscr.goal[1].Trim();
				}
				
				dat.activeskilllist = SetStatusSkillDataActive(ud);
			} else {
				dat.index			= ud.index;
				dat.id				= ud.unitDatas.id;
				dat.name			= ud.unique;
				// divine[0] is what GetUnitStatusListJobFavorite later uses as the index into its
				// filter array.
				dat.divine.Add(ud.unitDatas.divine[0]);
				dat.image			= $"smnb_{ud.unitDatas.image}";
				dat.subimage		= $"smnf_{ud.unitDatas.image}";
				
				dat.level.now 		= ud.LEVEL;
				dat.exp.now 		= ud.levelData.exp;
				// Here exp.next is the experience needed for LEVEL+1, and par scales NowExpPer
				// down by 1000, so 500 becomes 0.5.
				dat.exp.next 		= ud.levelData.GetExp(ud.LEVEL+1);
				dat.exp.par			= ud.levelData.NowExpPer()/1000f;
				
				// The add values are growth times (level-1); e.g. hp growth 12 at level 5 gives
				// 48, and level 1 gives 0.
				AbilityBase abl = CalcAddStatus(ud.unitDatas.basic, ud.unitDatas.statusGrowth, ud.levelData.level);
				dat.hp.now 		= ud.statusList[0].hp;
				dat.hp.add		= abl.hp;
				dat.mp.now 		= ud.statusList[0].mp;
				dat.mp.add		= abl.mp;
				dat.pow.now 	= ud.statusList[0].pow;
				dat.pow.add		= abl.pow;
				dat.def.now 	= ud.statusList[0].def;
				dat.def.add		= abl.def;
				dat.tec.now 	= ud.statusList[0].tec;
				dat.tec.add		= abl.tec;
				dat.mnd.now 	= ud.statusList[0].mnd;
				dat.mnd.add		= abl.mnd;
				
				dat.skilllist.AddRange(SetStatusSkillData(ud));

				dat.job			= ud.unitDatas.job;
				dat.rank		= ud.levelData.rank;
				
				dat.crest		= new StatusValueData();
				// Relies on an item whose datas.id equals the unit id existing in the save, since
				// its counts are read without a null check.
				var itemd = _user.itemData.Find(a => { return a.datas.id == ud.unitDatas.id; });
				dat.crest.now	= itemd.COUNTDE;
				dat.crest.max	= itemd.costDE;
				
				dat.attribute	= new int[(int)DataSetDef.ATTRIBUTE.MAX];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.FORE]	= ud.unitDatas.attribute[(int)DataSetDef.ATTRIBUTE.FORE];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.AQUA]	= ud.unitDatas.attribute[(int)DataSetDef.ATTRIBUTE.AQUA];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.WOOD]	= ud.unitDatas.attribute[(int)DataSetDef.ATTRIBUTE.WOOD];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.EARTH]	= ud.unitDatas.attribute[(int)DataSetDef.ATTRIBUTE.EARTH];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.SHINE]	= ud.unitDatas.attribute[(int)DataSetDef.ATTRIBUTE.SHINE];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.DARK]	= ud.unitDatas.attribute[(int)DataSetDef.ATTRIBUTE.DARK];
				dat.attribute[(int)DataSetDef.ATTRIBUTE.NEUTRAL]= ud.unitDatas.attribute[(int)DataSetDef.ATTRIBUTE.NEUTRAL];
				
				dat.bookmark	= ud.favorite;
				dat.tag			= string.Empty;
				// Only the text before the first ';' is shown; "A;B" becomes "A", and text without
				// ';' is kept whole.
				dat.comment		= ud.unitDatas.comment.Split(';')[0];
				
				// セット
				ItemsJunctionFunction ijf = new ItemsJunctionFunction();
				var list = ijf.GetCharaSetItem(ud.unitDatas.id);
				for (int i = 0; i < list.Count; i++) {
					var data = list[i];
					// One face icon path is built per character returned as part of this unit's
					// set.
					string strn = $"icon_ch_face32:icon_ch_face32_{data.index}";
					dat.setcharas.Add(strn);
				}
			}
			return dat;
		}
		
				//--------------------------------//
				//	ユニット計算
				//--------------------------------//
		public AbilityBase CalcAddStatus(AbilityBase basic, AbilityBase growth, int level) {
			// Takes only the growth per level times levels gained above 1; the result does not
			// include the base values.
			AbilityBase a = new AbilityBase();
			a.hp = growth.hp*(level-1);
			a.mp = growth.mp*(level-1);
			a.pow = growth.pow*(level-1);
			a.def = growth.def*(level-1);
			a.tec = growth.tec*(level-1);
			a.mnd = growth.mnd*(level-1);
			return a;
		}
		
				//--------------------------------//
				//	ステータスのスキル
				//--------------------------------//
		public List<StatusSkillData> SetStatusSkillData(UnitData ud) {
			string strIcon = "commonresource@icon_passive:icon_passive_";
			List<StatusSkillData> ldat = new List<StatusSkillData>();
			for(int i = 0; i < DataSetDef.UNITDATASET_ABILITY; i++) {
				// Ability slots are read in order and the loop stops at the first empty id, so
				// later slots are ignored even if they are filled.
				if(ud.unitDatas.ability[i].id.IsEmpty()) break;
				// Assumes every ability id has a passive definition, since d is dereferenced right
				// away.
				var d = LDPassiveDataSet.Instance.Find(a => a.id == ud.unitDatas.ability[i].id);
				StatusSkillData dat = new StatusSkillData();
				dat.index		= -1;
				dat.name		= d.name;
				dat.comment		= d.name + "\n" + d.comment;
				dat.image		= strIcon + d.active;
				dat.value		= new int[(int)DataSetDef.ABILITIES_AMOUNT.MAX];
				// Only the POW slot of value is set, using the ability's display value at the
				// unit's current level; the other slots stay 0.
				dat.value[(int)DataSetDef.ABILITIES_AMOUNT.POW]	= ud.unitDatas.ability[i].GetDispVal(ud.LEVEL);
				ldat.Add(dat);
			}
			return ldat;
		}
		
		public List<StatusSkillData> SetStatusSkillDataActive(UnitData ud) {
			List<StatusSkillData>  ldat = new List<StatusSkillData>();

			// スキル
			string strIcon = "commonresource@card_chipset:";
			// Indices point into the saved activeSkill.skills list; ordinary active skills are
			// added first and the EX skills from GetActiveSkillIndexEX follow them.
			List<int> indices = FunctionDataSet.Instance.divisionDataF.GetActiveSkillIndex(ud.DIVISION, out List<int> ex_indices, false);
			for (int i = 0; i < indices.Count; i++) {
				var skill = UserDataSet.Save.activeSkill.skills[indices[i]];
				var dat = new StatusSkillData();
				dat.image = strIcon + "card_buff_" + skill.datas.card;
				dat.header = strIcon + skill.datas.header;
				dat.icon = strIcon + skill.datas.icon;
				dat.comment = SkillInformation(skill);
				ldat.Add(dat);
			}
			List<int> indices_ex = FunctionDataSet.Instance.divisionDataF.GetActiveSkillIndexEX(ud.DIVISION, out List<int> ex_indices_ex);
			for (int i = 0; i < indices_ex.Count; i++) {
				var skill = UserDataSet.Save.activeSkill.skills[indices_ex[i]];
				var dat = new StatusSkillData();
				dat.image = strIcon + "card_buff_" + skill.datas.card;
				dat.header = strIcon + skill.datas.header;
				dat.icon = strIcon + skill.datas.icon;
				dat.comment = SkillInformation(skill);
				ldat.Add(dat);
			}
			return ldat;
		}

		public List<StatusSkillData> SetStatusSkillDataActiveItem(UnitData ud) {
			string strIcon = "commonresource@icon_buff:";
			List<StatusSkillData>  ldat = new List<StatusSkillData>();
			// Scanning starts at the BUFFER index; empty ids and ids with no matching active skill
			// are skipped, and value is left as an all-zero array.
			for (int i = (int)E_UNITOBJECT.BUFFER; i < ud.unitDatas.active.Count; i++) {
				Debug.Log($"ud.unitDatas.active[{i}].id{ud.unitDatas.active[i].id}");
				if(ud.unitDatas.active[i].id.IsEmpty()) continue;
				ActiveSkillData data = _user.activeSkill.GetActiveSkill(ud.unitDatas.active[i].id);
				if (data == null) continue;
				StatusSkillData dat = new StatusSkillData();
				ItemsJunctionFunction ic = new ItemsJunctionFunction();
				List<int> dum = ic.GetActiveSkillMPRecast(data);
				dat.image		= strIcon + data.datas.header;
				dat.name		= data.datas.name;
				dat.comment		= SkillInformation(data);
				dat.value		= new int[(int)DataSetDef.ABILITIES_AMOUNT.MAX];
				ldat.Add(dat);
			}
			return ldat;
		}
				
		/// <summary>
		/// Builds "name [ MP-label mp / recast-label recast ]" then a newline and the description,
		/// where entry 0 of GetActiveSkillMPRecast is shown as MP and entry 1 as recast.
		/// </summary>
		private string SkillInformation(ActiveSkillData data) {
			ItemsJunctionFunction ic = new ItemsJunctionFunction();
			List<int> dum = ic.GetActiveSkillMPRecast(data);
			string dat = string.Format(
                "{0} [ {1} {2} / {3} {4} ]\n{5}",
                data.datas.name,
                TextResource.Get("scene_unit", "skill_mp"),
                dum[0],
                TextResource.Get("scene_unit", "skill_recast"),
                dum[1],
                ExtraConstants.ConvertSkillInformation(data)
            );
			return dat;
		}
		/// <summary>
		/// Replaces numbered placeholders in the skill comment with coloured values, where value =
		/// base + skill level × growth; e.g. power 100, growth 5, level 3 gives 115, so {0:P} shows
		/// 115 and {0:P%10} shows 11.5.
		/// </summary>
		private string ConvertSkillInformation(ActiveSkillData data) {
			// The working lists hold five entries, so only effect indices 0 to 4 fit; null effects
			// are skipped and leave their placeholders untouched.
			List<int> pow = DataSetDef.SetInitialize(5, 0);
			List<int> acc = DataSetDef.SetInitialize(5, 0);
			List<int> er = DataSetDef.SetInitialize(5, 0);
			string dat = data.datas.comment;
			for(int i = 0; i < data.datas.effect.Count; i++) {
				if(data.datas.effect[i] == null) continue;
				pow[i] = data.datas.effect[i].power + data.level*data.datas.effect[i].growth[(int)DataSetDef.ACCURACY.POW];
				acc[i] = data.datas.effect[i].accuracy + data.level*data.datas.effect[i].growth[(int)DataSetDef.ACCURACY.ACC];
				// The plain {i:P} tag cannot match inside {i:P%10}, because the closing brace
				// differs, so the order of these replacements does not matter.
				dat = dat.Replace("{"+i+":P}","<color=#FF63A1> " + pow[i] + " </color>");
				dat = dat.Replace("{"+i+":A}","<color=#A9F1FF> " + acc[i] + " </color>");
				dat = dat.Replace("{"+i+":P%10}","<color=#FF63A1> " + (pow[i]/10f).ToString() + " </color>");
				dat = dat.Replace("{"+i+":A%10}","<color=#A9F1FF> " + (acc[i]/10f).ToString() + " </color>");
				dat = dat.Replace("{"+i+":P%100}","<color=#FF63A1> " + (pow[i]/100f).ToString() + " </color>");
				dat = dat.Replace("{"+i+":A%100}","<color=#A9F1FF> " + (acc[i]/100f).ToString() + " </color>");
				dat = dat.Replace("{"+i+":P%1000}","<color=#FF63A1> " + (pow[i]/1000f).ToString() + " </color>");
				dat = dat.Replace("{"+i+":A%1000}","<color=#A9F1FF> " + (acc[i]/1000f).ToString() + " </color>");
			}
			return dat;
		}
		
									//================================//
									//	アタッチ
									//================================//
				//--------------------------------//
				//	回復
				//--------------------------------//
		public	void	FullHPMP(bool flgHP, bool flgMP) {
			// Both recovery calls simply forward to partyDataF, which owns party HP/MP.
			FunctionDataSet.Instance.partyDataF.FullHPMP(flgHP, flgMP);
		}
		
		public	void	SubPerHPMP(double subHP, double subMP) {
			FunctionDataSet.Instance.partyDataF.SubPerHPMP(subHP, subMP);
		}

				//--------------------------------//
				//	お気に入り
				//--------------------------------//
		public	void	Setfavorite(string id, bool b) {
			// Does nothing when no unit has this id.
			UnitData ud = _user.unitData.soushin.Find(a => a.id == id);
			if(ud != null) ud.favorite = b;
		}

				//--------------------------------//
				//	リスト操作
				//--------------------------------//
		public	StatusDataList	GetSort(StatusDataList dat, int mod) {
			IEnumerable<StatusData> list;
			switch (mod) {
			case 0: list = dat.OrderByDescending(a => a.index); break;
			case 1: list = dat.OrderBy(a => a.index); break;
			case 2: list = dat.OrderByDescending(a => a.name); break;
			case 3: list = dat.OrderBy(a => a.name); break;
			case 4: list = dat.OrderByDescending(a => a.rank); break;
			case 5: list = dat.OrderBy(a => a.rank); break;
			default: list = dat.OrderByDescending(a => a.index); break;
			}
			return new StatusDataList(list.ToList());
		}
		
		public	StatusDataList	GetUnitStatusListJobFavorite(StatusDataList dat, bool[] jo, bool b) {
			StatusDataList list = new StatusDataList();
			for (int i = 0; i < dat.Count; i++) {
				// Keeps only entries whose bookmark equals b exactly, so b false keeps
				// non-bookmarked entries rather than all entries; jo must have an entry for every
				// divine[0] value.
				if(dat[i].bookmark != b) continue;
				if(!jo[dat[i].divine[0]]) continue;
				list.Add(dat[i]);
			}
			return list;
		}

				//--------------------------------//
				//	変更適用
				//--------------------------------//
		public	void		SetCharaToUnit(string ch, string ud, int idx) {
			Debug.LogFormat("SetCharaToUnit({0}, {1}, {2})", ch, ud, idx);
			UnitData cDat = (!ch.IsEmpty() ? _user.unitData.GetPlayerDic(ch) : null);
			UnitData uDat = (!ud.IsEmpty() ? _user.unitData.GetSoushinDic(ud) : null);
			
			if (cDat != null && uDat != null) {
				FunctionDataSet.Instance.divisionDataF.SetUnit(cDat.DIVISION, (int)E_UNITDATASET_UNIT.PARTY, idx+1, uDat.index, false);
			}
		}
		
		public	void		RemoveCharaToUnit(string ch, int idx) {
			// The two-argument overload takes a 0-based unit slot and adds 1, while the
			// three-argument overload passes idx to RemoveUnit as given.
			RemoveCharaToUnit(ch, "", idx+1);
		}
		public	void		RemoveCharaToUnit(string ch, string ud, int idx) {
			Debug.LogFormat("RemoveCharaToUnit({0}, {1}, {2})", ch, ud, idx);
			UnitData cDat = (!ch.IsEmpty() ? _user.unitData.GetPlayerDic(ch) : null);
			UnitData uDat = (!ud.IsEmpty() ? _user.unitData.GetSoushinDic(ud) : null);
			
			if (cDat != null) {
				FunctionDataSet.Instance.divisionDataF.RemoveUnit(cDat.DIVISION
					, (int)E_UNITDATASET_UNIT.PARTY
					, idx
					, (uDat == null ? DataSetDef.NONINDEX : uDat.index)
					,false);
			}
		}
	
		/// <summary>
		/// Runs only if the item exists in the save; the equipment is placed in the EQUIP slot with
		/// the last flag true, unlike the unit calls, which pass false.
		/// </summary>
		public	void		SetCharaToEquip(string ch, string it) {
			ItemData itd = UserDataSet.Save.itemData.GetItem(it);
			if(itd != null) {
				Debug.LogFormat("SetCharaToEquip({0}, {1})", ch, itd);
					UnitData cDat = (!ch.IsEmpty() ? _user.unitData.GetPlayerDic(ch) : null);
					UnitData gDat = (!it.IsEmpty() ? _user.unitData.GetEquipDic(it) : null);
					
					if (cDat != null && gDat != null) {
						FunctionDataSet.Instance.divisionDataF.SetUnit(cDat.DIVISION
							, (int)E_UNITDATASET_UNIT.PARTY
							, (int)E_UNITOBJECT.EQUIP
							, gDat.index
							,true);
					}
					Debug.LogFormat("SetCharaToEquip = {0}, {1}, {2}", cDat, gDat, cDat.DIVISION.units[(int)E_UNITOBJECT.EQUIP]);
			}
		}
		
		public	void		RemoveCharaToEquip(string ch) {
			RemoveCharaToEquip(ch, "");
		}

		/// <summary>
		/// An empty or unknown equipment id is sent as -1 here, not NONINDEX.
		/// </summary>
		public	void		RemoveCharaToEquip(string ch, string im) {
			Debug.LogFormat("SetCharaToEquip({0}, {1})", ch, im);
			UnitData cDat = (!ch.IsEmpty() ? _user.unitData.GetPlayerDic(ch) : null);
			UnitData gDat = (!im.IsEmpty() ? _user.unitData.GetEquipDic(im) : null);
			
			if (cDat != null) {
				FunctionDataSet.Instance.divisionDataF.RemoveUnit(cDat.DIVISION
					, (int)E_UNITDATASET_UNIT.PARTY
					, (int)E_UNITOBJECT.EQUIP
					, (gDat == null ? -1 : gDat.index)
					,true);
			}
		}
		
		public	void	OnChangeCharaToUnit(int n) {
			// Only n == 0 makes the party HP/MP gauges reinitialise; other values do nothing.
			if(n == 0) {
            	FunctionDataSet.Instance.partyDataF.InitHPMPGauge();
			}
		}
		public	void	OnChangeCharaToEquip(int n) {
			if(n == 0) {
            	FunctionDataSet.Instance.partyDataF.InitHPMPGauge();
			}
		}

		public void ZeroPartyToMoveChara() {
			StatusDataList list = new StatusDataList();
			ItemsJunctionFunction ic = new ItemsJunctionFunction();
			var partydata = _user.partys.player;

			// cnt is the number of leading teams with no occupied slot. Each of the first 15 party
			// positions then takes the entry 5×cnt further on, so with cnt 1 position 0 takes 5
			// and 14 takes 19.
			int cnt = ZeroPartyToMoveCharaCheck( (i) => { return (partydata.division[i] != null && partydata.division[i].index != DataSetDef.NONINDEX); } );
			if (cnt > 0){
				for (int i = 0; i < 15; i++){
					FunctionDataSet.Instance.partyDataF.SetPartyData(i, i + 5*cnt);
				}
			}
		}
		public void ZeroPartyToMoveChara2() {
			StatusDataList list = new StatusDataList();
			ItemsJunctionFunction ic = new ItemsJunctionFunction();
			var partydata = _user.partys.player;

			// Counts leading teams that have no living member, rather than teams that are empty.
			int cnt = ZeroPartyToMoveCharaCheck( (i) => { return (partydata.division[i] != null && partydata.division[i].index != DataSetDef.NONINDEX && partydata.division[i].hp.now > 0); } );

			// When that count is 4, the shift uses the count of empty leading teams instead, and
			// every occupied slot in the first team afterwards gets HP set to 1.
			if (cnt == 4){
				cnt = ZeroPartyToMoveCharaCheck( (i) => { return (partydata.division[i] != null && partydata.division[i].index != DataSetDef.NONINDEX); } );
				for (int i = 0; i < 15; i++){
					FunctionDataSet.Instance.partyDataF.SetPartyData(i, i + 5*cnt);
				}
				for (int i = 0; i < (int)E_UNITDATASET_UNIT.MAX; i++) {
					if (partydata.division[i] != null && partydata.division[i].index != DataSetDef.NONINDEX){
						partydata.division[i].hp.now = 1;
					}
				}
			} else if (cnt > 0){
				for (int i = 0; i < 15; i++){
					FunctionDataSet.Instance.partyDataF.SetPartyData(i, i + 5*cnt);
				}
			}
		}

		/// <summary>
		/// Counts consecutive teams from team 0 for which the predicate is false on every slot,
		/// stopping at the first team with a match; slot k = team × 5 + position, so teams are five
		/// slots wide. E.g. team 0 empty and team 1 occupied gives 1.
		/// </summary>
		private int ZeroPartyToMoveCharaCheck(Func<int, bool> a) {
			StatusDataList list = new StatusDataList();
			ItemsJunctionFunction ic = new ItemsJunctionFunction();

			int tot = 0;
			for (int i = 0; i < (int)E_UNITDATASET_TEAM.MAX; i++) {
				int cnt = 0;
				for (int j = 0; j < (int)E_UNITDATASET_UNIT.MAX; j++) {
					int k = i * 5 + j;
					if (a.Invoke(k)){
						cnt++;
					}
				}
				if (cnt == 0){
					tot++;
				} else {
					break;
				}
			}
			return tot;
		}
	} // class
} // namespace
