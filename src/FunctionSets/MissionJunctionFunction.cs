/*
 * Lists the missions available for selection and turns each stored MissionDataSet into a
 * MissionsData record. GetItemDataList starts each record from the inherited GetData(ix) and
 * overwrites it through GetData(data, mds). It keeps the record only when the uid is set and
 * either the challenge condition passes or debugSwitch[0] is on. GetData(data, mds) builds the
 * limit text, the reward specials for the current difficulty and the enableOrder flag.
 */
using UnityEngine;
using DataSet;
using FunctionSets;

namespace FunctionSets {
	/// <summary>
	/// ミッション選択シーンとのやりとり
	/// </summary>
	public class MissionJunctionFunction : MissionJunction {
		public MissionJunctionFunction() : base() {
		}
		/// <summary>
		/// ミッション一覧
		/// </summary>
		public override FunctionSets.MissionJunction.MissionsList GetItemDataList() {
			MissionJunction.MissionsList ret = new MissionJunction.MissionsList();
			CoreSystem.Conditions.MissionConditions ver = new CoreSystem.Conditions.MissionConditions();
			ItemsJunction ij = new ItemsJunction();
			for (int ix = 0; ix < LDMissionDataSet.Instance.Count; ix++) {
				MissionsData data = GetData(ix);
				for (int i = 0; i < data.special.Count; i++) {
					ItemsData idata = ij.GetItemDataFind(data.special[i].id);
					data.special[i].image = idata.image;
				}
				MissionDataSet mds = LDMissionDataSet.Instance[ix];
				data = GetData(data, mds);
				// A conditions value of -1 hides the mission unless debugSwitch[0] is on, and any
				// other value still needs GetConditions to pass.
				bool sw = (mds.conditions != -1) || CoreSystem.GameDatas.debugSwitch[0];	// 挑戦条件

				if (mds.uid.IsEmpty() == false) {
					if (sw) {
                        if (ver.GetConditions(mds) == true || CoreSystem.GameDatas.debugSwitch[0]) {
                            if (CoreSystem.GameDatas.debugSwitch[0]) {
								data.name = string.Format("{0:8} {1}:{2}", data.ident, (ver.GetConditions(mds) == true) ? 1 : 0, data.name);
							}
							ret.Add(data);
						}
					}
				}
			}
			// Numbering after filtering keeps listidx contiguous: if missions 0, 2 and 5 pass,
			// they get 0, 1 and 2.
			for (int i = 0; i < ret.Count; i++) {
				ret[i].listidx = i;
			}
			return ret;
		}	

        public MissionsData GetData(MissionsData ret, MissionDataSet m) {
			ret.id = m.uid;
			ret.image = string.Format("missionimage@{0}", m.image);
			ret.name = m.name;
			ret.ident = m.ident;
			ret.difficulty = m.difficulty;
			if (m.limit == -1) {
				ret.advanceLimit = m.advanceLimit;
			}
			else if (m.limit == 0) {
				ret.advanceLimit = CoreSystem.TextResource.Get("scene_order", "期限無", false);
			}
			else {
				ret.advanceLimit = string.Format(CoreSystem.TextResource.Get("scene_order", "章終了", false), m.limit);
			}
			ret.resource[0] = m.reward.resource[0];
			ret.resource[1] = m.reward.resource[1];
			// Clearing drops the five default specials that GetData(ix) added.
			ret.special.Clear();
			// The reward string holds id;value pairs, so "A;3;B;1;" loses its trailing ';' and
			// yields A with 3 and B with 1. An image is set only when the player has an item
			// record with that id.
			string sp = m.reward.special[_user.gameData.difficulty];
			if (string.IsNullOrEmpty(sp) == false) {
				string[] mm = sp.TrimEnd(';').Split(';');
				for (int i = 0; i < mm.Length; i += 2) {
					MissionsData.SpecialData ds = new MissionsData.SpecialData();
					ds.id = mm[i].Trim();
					ds.value = int.Parse(mm[i + 1].Trim());
					ItemData d = _user.itemData.Find(a => a.datas.id == ds.id);
					if (d != null) {
						ds.image = string.Format("itemresource@{0}", d.datas.image);
					}
					ret.special.Add(ds);
				}
			}

			ret.category = m.category;
			ret.comment = m.comments;
			ret.winConditions = m.winConditions;
			ret.spConditions = m.spConditions;
			// When loseConditions is set, ordering needs that item held with a number above zero,
			// and when it is empty ordering is always enabled.
			if (string.IsNullOrEmpty(m.loseConditions) == false) {
				ItemData d = _user.itemData.Find(a => a.datas.id == m.loseConditions);
				ret.enableOrder = ((d != null) && d.number > 0);
			}
			else {
				ret.enableOrder = true;
			}
			return ret;
		}
	}
}
