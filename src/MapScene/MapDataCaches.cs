/*
 * Bundles one map's data with lists of its divisions and units; both constructors create empty
 * lists, and the parameterless one leaves mapdata null.
 */
using UnityEngine;
using System.Collections.Generic;
using DataSet;
namespace MapScene
{
	public class MapDataCaches
	{
		public MapData mapdata;
		public List < DivisionData >  divs;
		public List < UnitData >  units;
		public MapDataCaches ()
		{
			mapdata = null;
			divs = new List < DivisionData > ();
			units = new List < UnitData > ();
		}
		public MapDataCaches (MapData m)
		{
			mapdata = m;
			divs = new List < DivisionData > ();
			units = new List < UnitData > ();
		}
	}
}
