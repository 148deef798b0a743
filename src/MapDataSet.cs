/*
 * MapDiv keeps a reference to the enemy division list and builds a unit list with one entry per
 * division, namely the loaded definition matching that division's first unit id, so both lists
 * stay index-aligned.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using DataSet;

public partial class UserDataSet
{
	//部隊(プレイヤー)データのセーブ
	//セーブする必要はないのだが
	[Serializable]
	public class MapDiv
	{
		public List<DivisionData> divisions;
		public List<UnitDataSet> unit;

		//プレイヤー部隊のパブリックコンストラクタ
		public MapDiv(){
		}

		public void SetData( UserDataSet sDS ){
			divisions = sDS.divisions.enemy;

			unit = new List<UnitDataSet>();
			for( int i=0 ; i<divisions.Count ; i++ ){
				unit.Add( LDUnitDataSet.Instance.Find( a => a.id==divisions[i].units[0].id ) );
			}
			
			Debug.Log( "divisions.Count" + divisions.Count );
			Debug.Log( "unit.Count" + unit.Count );
		}

	}
}
