/*
 * Produces ItemsData objects through GetData, which derives an item's id and image key from its
 * list index and fills the stats with random numbers from UnityEngine.Random. GetItemDataList
 * chooses how many indexes to generate from the FindType. The lookup methods are virtual so a
 * subclass can override them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FunctionSets 
{
	// 部品
	// アイテムリスト
	public class ItemsJunction  : FunctionSetBase  {

		#region memberr
		public enum FindType {
			equip = 0,
			use = 1,
			special = 2,
			material = 3,
			crest = 4,
			used = 5,
		}
		/// <summary>
		/// The second constructor copies the element references of b, not the items themselves.
		/// </summary>
		public class ItemsList : List<ItemsData> {
			public ItemsList() {

			}
			public ItemsList(List<ItemsData> b) {
				this.AddRange(b);
			}
		}

		public ItemsData GetData(int ix) {
			ItemsData d = new ItemsData();
			// Indexes are grouped 30 per major number, and both parts are 1-based. For example, ix
			// 45 gives m = 2 and s = 16, so the id is "E02-16" and the image is
			// "itemresource@E02:E02-16".
			int m = ix / 30 +1;
			int s = ix % 30 +1;

			d.listidx = ix;
			d.id = string.Format("E{0:00}-{1:00}", m, s);
			d.image = string.Format("itemresource@E{0:00}:E{0:00}-{1:00}", m, s);
			d.name = "Name"+ ix.ToString();
			// The int overload of Random.Range excludes the upper bound, so rare is 0–9 and count
			// 0–998. Values are drawn fresh on each call, so two calls for the same ix generally
			// differ.
			d.rare = Random.Range(0, 10);
			d.count = Random.Range(0, 999);
			d.limit = 999;
			d.comment = "テストテストテスト "+ d.id;
			d.hp.now = Random.Range(0, 999);
			d.hp.add = Random.Range(-999, 999);
			d.mp.now = Random.Range(0, 999);
			d.mp.add = Random.Range(-999, 999);
			d.pow.now = Random.Range(0, 999);
			d.pow.add = Random.Range(-999, 999);
			d.def.now = Random.Range(0, 999);
			d.def.add = Random.Range(-999, 999);
			d.tec.now = Random.Range(0, 999);
			d.tec.add = Random.Range(-999, 999);
			d.mnd.now = Random.Range(0, 999);
			d.mnd.add = Random.Range(-999, 999);
			var cnt = Random.Range(0, 3);
			for (int i=0; i<cnt; i++) {
				var s1 = new StatusSkillData();
				s1.name = "passiveSkills" + i.ToString();
				s1.image = "SA001";
				s1.value[0] = Random.Range(0, 999);
				s1.comment = "passiveSkills" + i.ToString();
				d.passiveSkills.Add(s1);
			}
			cnt = Random.Range(0, 6);
			for (int i = 0; i < cnt; i++) {
				var s1 = new StatusSkillData();
				s1.name = "activeSkills" + i.ToString();
				s1.image = "SA001";
				s1.value[0] = Random.Range(0, 999);
				s1.iconType = Random.Range(0, 5);
				s1.comment = "activeSkills" + i.ToString();
				d.activeSkills.Add(s1);
			}
			// Only the first two cost slots get values; cost[2] and cost[3] keep their default 0.
			d.cost[0] = Random.Range(0,9999);
			d.cost[1] = Random.Range(0,9999);
			// Range(1, 3) yields one or two materials, so this list is never empty, unlike the
			// skill lists (0–2 passive, 0–5 active).
			cnt = Random.Range(1, 3);
			for (int i = 0; i < cnt; i++) {
				var m1 = new ItemsData.ItemsDataMaterialData();
				m1.image = string.Format( "itemresource@E12:E12-{0:00}", Random.Range(0, 40));
				m1.cost = Random.Range(1, 10);
				m1.now = 55;
				d.materials.Add(m1);
			}
			return d;
		}
		#endregion
		#region function
		public virtual ItemsList GetItemDataList(FindType fd)
		{
			ItemsList d = new ItemsList();
			// crest and used have no case and return an empty list. equip covers indexes 0–79, so
			// its ids run from E01-01 up to E03-20.
			switch (fd) {
			    case FindType.equip:
				for (int i = 0; i < 80; i++ ) {
					d.Add(GetData(i));
				}
				break;
			    case FindType.use:
				for (int i = 0; i < 20; i++ ) {
					d.Add(GetData(i));
				}
				break;
			    case FindType.material:
				for (int i = 0; i < 40; i++ ) {
					d.Add(GetData(i));
				}
				break;
			    case FindType.special:
				for (int i = 0; i < 10; i++ ) {
					d.Add(GetData(i));
				}
				break;
			}
			return d;
		}
		public virtual ItemsData GetItemDataFind(string id)
		{
			ItemsData d = GetData(0);
			return d;
		}
		public virtual ItemsData GetItemDataFind(int index)
		{
			ItemsData d = GetData(0);
			return d;
		}

		public virtual ItemsList GetItemDataChar(string id)
		{
			ItemsList d = new ItemsList();

			// Generates the same 80 indexes as FindType.equip; the id argument is not read.
			for (int i = 0; i < 80; i++ ) {
				d.Add(GetData(i));
			}
			return d;
		}
		#endregion
	}
}
