namespace FunctionSets {
	/// <summary>
	/// 部隊内のユニット位置 0:指揮官 1～4:創神 5:装備
	/// BUFFER はアクティブスキル一覧のアイテム枠の先頭（DataSetDef.UNITDATA_SKILLITEM 番目から）
	/// </summary>
	public enum E_UNITOBJECT {
		/// <summary>
		/// Values index the slots of a unit array, and MAX is the slot count, so valid slot indices
		/// run from 0 to MAX-1.
		/// </summary>
		LEADER	= 0,
		COURAGE	= 1,
		BUFFER	= 4,
		EQUIP	= 5,
		MAX		= 6,
	}

	/// <summary>
	/// チームの部隊 PARTY:パーティの編成（部隊編成セットのページ 0） MAX:チームの部隊数（DataSetDef.PARTYDATA_BATTLEMEMBER）
	/// </summary>
	public enum E_UNITDATASET_UNIT {
		PARTY	= 0,
		MAX		= 5,
	}

	/// <summary>
	/// パーティ内のチーム MAX:チーム数（DataSetDef.PARTYDATA_DIVISION / PARTYDATA_BATTLEMEMBER）
	/// </summary>
	public enum E_UNITDATASET_TEAM {
		FIRST	= 0,
		MAX		= 4,
	}
}
