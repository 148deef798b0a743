/*
 * Holds one item's display, stat, skill and material data, with a nested record for a single
 * material entry. A copy constructor builds a new ItemsData from another.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FunctionSets 
{
	#region struct
	public class ItemsData {
		public int listidx =0;
		public int index =-1;
		public int category =0;
		public int subcategory =0;
		public bool sale =false;
		public int number =0;
		public int useing =0;
		public int rare =0;
		public int count =0;
		public int limit =0;
		public int equips =0;
		public string id =string.Empty;
		public string name =string.Empty;
		public string image =string.Empty;
		public int flags =0;
		public string equipTypeName =string.Empty;
		public StatusValueData hp =new StatusValueData();
		public StatusValueData mp =new StatusValueData();
		public StatusValueData pow =new StatusValueData();
		public StatusValueData def=new StatusValueData();
		public StatusValueData tec = new StatusValueData();
		public StatusValueData mnd = new StatusValueData();
		public List<StatusSkillData> passiveSkills =new List<StatusSkillData>();
		public List<StatusSkillData> activeSkills =new List<StatusSkillData>();
		public int price =0;
		public int saleprice =0;
		/// <summary>
		/// Always starts with four slots; the copy constructor reads exactly four entries from its
		/// source.
		/// </summary>
		public int[] cost = new int[4];
		public string comment =string.Empty;
		public bool bookmark =true;
		public string tag =string.Empty;
		public List<ItemsDataMaterialData> materials =new List<ItemsDataMaterialData>();
		public List<ItemsDataMaterialData> disassembly =new List<ItemsDataMaterialData>();
		public bool open =true;
		public Sprite sprite =null;
		/// <summary>
		/// One material entry. ItemsJunction.GetData fills image, cost and now for generated items.
		/// </summary>
		public class ItemsDataMaterialData {
			public int listidx = 0;
			public string name = string.Empty;
			public int rank = 0;
			public string image = string.Empty;
			public string material = string.Empty;
			public int cost = 0;
			public int now = 0;
		}
		public ItemsData() {
		}
		/// <summary>
		/// Plain values and strings are assigned directly. The six status values are rebuilt
		/// through StatusValueData's copy constructor, and the skill and material lists through
		/// Copy().
		/// </summary>
		public ItemsData(ItemsData d) {
			this.listidx = d.listidx;
			this.index = d.index;
			this.id = d.id;
			this.name = d.name;
			this.image = d.image;
			this.flags = d.flags;
			this.count = d.count;
			this.number = d.number;
			
			this.equips = d.equips;
			
			
			this.rare = d.rare;
			this.price = d.price;
			this.saleprice = d.saleprice;
			this.sale = d.sale;
			this.limit = d.limit;
			// A fresh array is allocated, so later edits to this.cost do not reach d.cost. The
			// loop reads d.cost[0] to d.cost[3] and throws IndexOutOfRangeException if the source
			// array was replaced by a shorter one.
			this.cost =new int[4];
			for (int i=0; i<4; i++) {
				this.cost[i] = d.cost[i];
			}
			this.comment = d.comment;
			this.category = d.category;
			this.subcategory = d.subcategory;
			this.equipTypeName = d.equipTypeName;
			this.bookmark =d.bookmark;
			this.tag =d.tag;
			
			this.hp =new StatusValueData(d.hp);
			this.mp =new StatusValueData(d.mp);
			this.pow =new StatusValueData(d.pow);
			this.def =new StatusValueData(d.def);
			this.tec =new StatusValueData(d.tec);
			this.mnd =new StatusValueData(d.mnd);
			this.passiveSkills = d.passiveSkills.Copy();
			this.activeSkills = d.activeSkills.Copy();
			this.materials = d.materials.Copy();
			this.disassembly = d.disassembly.Copy();
			this.useing = d.useing;
			this.open = d.open;
			// The sprite is not carried over. A copy starts with null, and code that needs the
			// sprite must set it again.
			this.sprite = null;
			
		}
	}
	#endregion
}
