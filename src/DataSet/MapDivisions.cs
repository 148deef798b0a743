/*
 * Pairs a list of divisions to reference (dest) with an optional source list (from), taken from
 * lists or from a UIMapData's divisions and unselected units. The indexer reads dest directly,
 * while Count reports zero when dest is null, so callers should check Count before indexing.
 */
using System.Collections.Generic;

namespace DataSet
{
	public class MapDivisions
	{
		//参照する部隊
		public List<DivisionData> dest;
		//取得元列(採用関数で共有は可能だがそれでもリストを渡してはならない)
		//.get(参照)はしてもいいかな...
		//.add(移動)はしないように
		public List<DivisionData> from;

		
		public MapDivisions(){
			dest = null;
			from = null;
		}
		
		/// <summary>
		/// 自軍Initial
		/// </summary>
		public MapDivisions( List<DivisionData> d ){
			dest = d;
			from = null;
		}

		/// <summary>
		/// 自軍の部隊と引用元Initial
		/// </summary>
		public MapDivisions( List<DivisionData> d , List<DivisionData> f ){
			dest = d;
			from = f;
		}

		/// <summary>
		/// 自軍の部隊と引用元Initial(データリンク指定連動)
		/// </summary>
		public MapDivisions( UIMapData um ){
			dest = um.GetDivisions();
			from = um.unselectUnit;
		}

		public DivisionData this[int index]{
			get{ return dest[index] ;}
		}
		
		public int Count{
			get{ return ( dest == null )? 0 : dest.Count ;}
		}
	}
}
