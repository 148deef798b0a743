/*
 * Defines the records shown on status screens and builds lists of them filled with random values.
 * StatusValueData holds now, max, add, next and a rate, StatusSkillData holds a skill entry, and
 * StatusData holds a character or unit with stats, skills, equipment, sub-units and voice lines.
 * Their copy constructors build new StatusValueData, array and VoicesData objects instead of
 * reusing the source's. StatusJunction builds characters through GetCharaStatus, which calls
 * GetUnitStatus for sub-units. It keeps the character list in the static testList, which every
 * instance and both character-list methods share.
 */
using System.Collections.Generic;
using UnityEngine;
using DataSet;
using FunctionSets;
using CoreSystem;

namespace FunctionSets {
	public class StatusValueData {
		public int now;
		public int max;
		public int add;
		public int next;
        public float par;
        public StatusValueData() {
			now = 0;
			max = 0;
			add = 0;
			next = 0;
            par = 1.0f;
        }

		/// <summary>
		/// Only now, max and add can be given; next starts at 0 and par at 1.0.
		/// </summary>
		public StatusValueData(int n, int m = 0, int a = 0) {
			now = n;
			max = m;
			add = a;
			next = 0;
            par = 1.0f;
        }

		public StatusValueData(StatusValueData d) {
			now = d.now;
			max = d.max;
			add = d.add;
			next = d.next;
            par = d.par;
        }
    }

	public class StatusSkillData {
		public int listidx;
		public int index;
		public string id;
		public string name;
		public string image;
		public string comment;
		/// <summary>
		/// The constructors give value four slots. The copy constructor reads exactly four, so the
		/// source needs at least four, and it puts them in a new array so that edits to the copy
		/// leave the source alone.
		/// </summary>
		public int[] value;
		public int iconType;
		public string header;
		public string icon;

		public StatusSkillData() {
			listidx = 0;
			index = 0;
			id = string.Empty;
			name = string.Empty;
			image = string.Empty;
			comment = string.Empty;
			value = new int[4];
			iconType = 0;
			header = string.Empty;
			icon = string.Empty;
		}

		public StatusSkillData(StatusSkillData d) {
			listidx = d.listidx;
			index = d.index;
			id = d.id;
			name = d.name;
			image = d.image;
			comment = d.comment;
			value = new int[]{ d.value[0], d.value[1], d.value[2], d.value[3] };
			iconType = d.iconType;
			header = d.header;
			icon = d.icon;
		}
	}

	public class StatusData {
		public int listidx;
		public int index;
		public string id;
		public string name;
		public string image;
		public string subimage;
		public StatusValueData level;
		public StatusValueData exp;
		public StatusValueData hp;
		public StatusValueData mp;
		public StatusValueData pow;
		public StatusValueData def;
		public StatusValueData tec;
		public StatusValueData mnd;
        /// <summary>
        /// mat is created with six entries, matching the six indices that GetCharaStatus fills.
        /// </summary>
        public List<StatusValueData> mat;
		public List<StatusSkillData> skilllist;
		public List<StatusSkillData> activeskilllist;
		public ItemsData equip;
		public List<StatusData> unitlist;
		public StatusValueData crest;
		/// <summary>
		/// attribute has seven slots in both constructors.
		/// </summary>
		public int[] attribute;
		public List<int> divine;
		public int job;
		public int rank;
		public bool bookmark;
		public string tag;
		public string comment;
		public List<string> startvoices;
		public VoicesData voices;
		/// <summary>
		/// Each situation holds two lines and select picks the one the properties return, so select
		/// must be 0 or 1.
		/// </summary>
		public class VoicesData {
			public int select;
		    public string[] inDungeon;
		    public string[] events;
		    public string[] treasure;
		    public string[] camp;
		    public string[] goal;

			public VoicesData() {
				select = 0;
				inDungeon = new string[2];
				events = new string[2];
				treasure = new string[2];
				camp = new string[2];
				goal = new string[2];
			}

			public VoicesData(VoicesData d) {
				select = d.select;
				inDungeon = new string[]{ d.inDungeon[0], d.inDungeon[1] };
				events = new string[] { d.events[0], d.events[1] };
				treasure = new string[] { d.treasure[0], d.treasure[1] };
				camp = new string[] { d.camp[0], d.camp[1] };
				goal = new string[] { d.goal[0], d.goal[1] };

			}

			public string InDungeon {
				get {
					return inDungeon[select];
				}
			}
			public string Events {
				get {
					return events[select];
				}
			}
			public string Treasure {
				get {
					return treasure[select];
				}
			}
			public string Camp {
				get {
					return camp[select];
				}
			}
			public string Goal {
				get {
					return goal[select];
				}
			}
		}
		public Sprite sprite;
		public List<string> setcharas;


		public StatusData() {
			index = -1;
			id = string.Empty;
			name = string.Empty;
			image = string.Empty;
			subimage = string.Empty;
			level = new StatusValueData();
			exp = new StatusValueData();
			hp = new StatusValueData();
			mp = new StatusValueData();
            pow = new StatusValueData();
			def = new StatusValueData();
			tec = new StatusValueData();
			mnd = new StatusValueData();
			mat = new List<StatusValueData>();
			for (int i = 0; i < 6; i++) {
				mat.Add(new StatusValueData());
            }
			skilllist = new List<StatusSkillData>();
			activeskilllist = new List<StatusSkillData>();
			equip = null;
			unitlist = new List<StatusData>();
			crest = new StatusValueData();
			attribute = new int[7];
			job = 0;
			rank = 0;
			divine = new List<int>();
			bookmark = true;
			tag = string.Empty;
			comment = string.Empty;
			voices = new VoicesData();
			sprite = null;
			setcharas = new List<string>();
		}

		/// <summary>
		/// listidx is not copied and stays 0. equip is assigned from the source as is, sprite is
		/// reset to null, and the lists go through Copy.
		/// </summary>
		public StatusData(StatusData d) {
			index = d.index;
			id = d.id;
			name = d.name;
			image = d.image;
			subimage = d.subimage;
			level = new StatusValueData(d.level);
			exp = new StatusValueData(d.exp);
			hp = new StatusValueData(d.hp);
			mp = new StatusValueData(d.mp);
			pow = new StatusValueData(d.pow);
			def = new StatusValueData(d.def);
			tec = new StatusValueData(d.tec);
			mnd = new StatusValueData(d.mnd);
			mat = d.mat.Copy();
			skilllist = d.skilllist.Copy();
			activeskilllist = d.activeskilllist.Copy();
			equip = d.equip;
			unitlist = d.unitlist.Copy();
			crest = new StatusValueData(d.crest);
			attribute = new int[7];
			// The source attributes go into a fresh seven-slot array, so the copy never shares
			// that array with the source.
			for (int i = 0; i < d.attribute.Length; i++) {
				attribute[i] = d.attribute[i];
			}
			job = d.job;
			rank = d.rank;
			divine = d.divine.Copy();
			bookmark = d.bookmark;
			tag = d.tag;
			comment = d.comment;
			voices = new VoicesData(d.voices);
			sprite = null;
			setcharas = d.setcharas.Copy();
		}
	}

}

namespace FunctionSets {
	public class StatusJunction : FunctionSetBase {
		public class StatusDataList : List<StatusData> {
			public StatusDataList() {

			}
			/// <summary>
			/// Adds the entries of b to the new list.
			/// </summary>
			public StatusDataList(List<StatusData> b) {
				AddRange(b);
			}
		}

        /// <summary>
        /// キャラクターステータスリスト
        /// </summary>
        public static StatusDataList testList = null;

		public virtual StatusDataList GetCharaStatusList() {
			if (testList == null) {
				StatusDataList ret = new StatusDataList();
				int cn = 0;

				for (int i = 0; i < 20; i++) {
					StatusData data = null;
                    // Random.Range(0, 3) yields 0, 1 or 2, so a slot is filled about two times in
                    // three. Unfilled slots stay null in the list.
                    bool test = Random.Range(0, 3) > 0;
					// cn numbers the filled slots from 0, so the first filled one gets id "id0",
					// and no more than 16 are filled.
					if (test && cn < 16) {
						data = new StatusData();
						data = GetCharaStatus(cn);
						data.comment = data.comment + data.GetHashCode();
						cn++;
					}
					ret.Add(data);
				}
				testList = ret;
			}
			else {
				// Later calls replace each non-null entry with a new copy and append the copy's
				// hash code again. Callers get new objects each time, and comment grows with every
				// call.
				for (int i = 0; i < testList.Count; i++) {
					if (testList[i] != null) {
						testList[i] = new StatusData(testList[i]);
						testList[i].comment = testList[i].comment + testList[i].GetHashCode();
					}
				}
			}
			return testList;
		}

		public virtual StatusDataList GetCharaStatusListFront() {
			if (testList == null) {
				StatusDataList ret = new StatusDataList();
				int cn = 0;

				for (int i = 0; i < 5; i++) {
					StatusData data = null;
                    bool test = Random.Range(0, 3) > 0;
					if (test && cn < 16) {
						data = new StatusData();
						data = GetCharaStatus(cn);
						data.comment = data.comment + data.GetHashCode();
						cn++;
					}
					ret.Add(data);
				}
				testList = ret;
			}
			else {
				// Only the first five entries are refreshed, even when GetCharaStatusList built
				// testList with twenty.
				for (int i = 0; i < 5; i++) {
					if (testList[i] != null) {
						testList[i] = new StatusData(testList[i]);
						testList[i].comment = testList[i].comment + testList[i].GetHashCode();
					}
				}
			}
			return testList;
		}


		public StatusData GetCharaStatus(int cn) {
			StatusData ret = new StatusData();

			ret.id = "id" + cn.ToString();
			ret.name = "Name" + cn.ToString();
			// For cn 7 the image is "faces/chstatus_1007" and the subimage "faces/bf_1007:E00".
			ret.image = string.Format("faces/chstatus_1{0:000}", cn);
			ret.subimage = string.Format("faces/bf_1{0:000}:E00", cn);
			ret.level.now = Random.Range(0, 999);
			int v = Random.Range(0, 999999);
			ret.exp.now = v;
			int v1 = Random.Range(0, 999999);
			// next is drawn below max, and when max is 0, Random.Range(0, 0) returns 0.
			ret.exp.next = Random.Range(0, v1);
			ret.exp.max = v1;
			// now and max are drawn independently for hp and mp, so now may exceed max.
			ret.hp.now = Random.Range(0, 9999);
			ret.hp.max = Random.Range(0, 9999);
			ret.mp.now = Random.Range(0, 9999);
			ret.mp.max = Random.Range(0, 9999);
			ret.pow.now = Random.Range(0, 999);
			ret.pow.add = Random.Range(0, 999);
			ret.def.now = Random.Range(0, 999);
			ret.def.add = Random.Range(0, 999);
			ret.tec.now = Random.Range(0, 999);
			ret.tec.add = Random.Range(0, 999);
			ret.mnd.now = Random.Range(0, 999);
			ret.mnd.add = Random.Range(0, 999);

			ret.mat[0].now = Random.Range(0, 999);
			ret.mat[1].now = Random.Range(0, 999);
			ret.mat[2].now = Random.Range(0, 999);
			ret.mat[3].now = Random.Range(0, 999);
			ret.mat[4].now = Random.Range(0, 999);
			ret.mat[5].now = Random.Range(0, 999);

			ret.comment = ret.id + " テストテストテスト ";
			// Up to 19 skills and up to 3 sub-units, numbered by position, are attached. One item
			// from ItemsJunction.GetData with an index of 0 to 29 is also attached.
			int smax = Random.Range(0, 20);
			for (int i = 0; i < smax; i++) {
				StatusSkillData ss = new StatusSkillData();
				ss.name = "activeSkills" + i.ToString();
				ss.value[0] = Random.Range(0, 999);
				ss.iconType = Random.Range(0, 5);
				ss.image = "SA001";
				ss.comment = "activeSkills" + i.ToString();
				ret.skilllist.Add(ss);
			}

			smax = Random.Range(0, 4);
			for (int i = 0; i < smax; i++) {
				StatusData us = GetUnitStatus(i);
				us.index = i;
				ret.unitlist.Add(us);
			}

			smax = Random.Range(0, 30);
			ret.equip = new ItemsJunction().GetData(smax);

			return ret;
		}
		/// <summary>
		/// Fifty units whose index equals their position, 0 to 49. The list is built anew on every
		/// call and, unlike testList, is not cached.
		/// </summary>
		public virtual StatusDataList GetUnitStatusList() {
			StatusDataList ret = new StatusDataList();
			for (int i = 0; i < 50; i++) {
				StatusData data = GetUnitStatus(i);
				data.index = i;
				ret.Add(data);
			}
			return ret;
		}
		private StatusData GetUnitStatus(int cn) {
			StatusData ret = new StatusData();
			ret.id = "id" + cn.ToString();
			// For cn 7 the name and image are "smnb_2007" and the subimage is "smnf_2007".
			ret.name = string.Format("smnb_2{0:000}", cn);
			ret.image = string.Format("smnb_2{0:000}", cn);
			ret.subimage = string.Format("smnf_2{0:000}", cn);
			ret.job = Random.Range(0, 5);
			ret.rank = Random.Range(0, 9);
			ret.hp.now = Random.Range(0, 9999);
			ret.mp.now = Random.Range(0, 9999);
			ret.pow.now = Random.Range(0, 999);
			ret.def.now = Random.Range(0, 999);
			ret.tec.now = Random.Range(0, 999);
			ret.mnd.now = Random.Range(0, 999);
			ret.crest.now = Random.Range(0, 99);
			// max is drawn from now up to 98, so it is never below now; with now at 98,
			// Random.Range(98, 99) returns 98.
			ret.crest.max = Random.Range(ret.crest.now, 99);

			int smax = Random.Range(0, 4);
			for (int i = 0; i < smax; i++) {
				StatusSkillData ss = new StatusSkillData();
				ss.name = "activeSkills" + i.ToString();
				ss.image = "SA001";
				ss.value[0] = Random.Range(0, 999);
				ss.iconType = Random.Range(0, 5);
				ss.comment = "activeSkills" + i.ToString();
				ret.skilllist.Add(ss);
			}
			ret.comment = "テストテストテスト " + ret.id;
			// Two divine values, each from 0 to 4, are added.
			ret.divine.Add(Random.Range(0, 5));
			ret.divine.Add(Random.Range(0, 5));
			return ret;
		}
	}

}
