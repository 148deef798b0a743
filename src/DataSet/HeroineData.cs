/*
 * Defines the per-save state of heroines and the master records it reads from. HeroineData keeps
 * only mutable progress fields and an index into LDHeroineDataSet. Every descriptive property is
 * looked up through that index on each read, so moving the index through status changes what all
 * of them return. Each HeroineData owns a HeroineSpawns: a point pool that is refilled per turn
 * and spent by cost, whose cap depends on the level of the player unit named by the heroine's
 * unitId. HeroineDataControl builds one HeroineData per master entry, so list position matches
 * master index, and offers filtered views keyed on the mother field.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

using DataSet;

namespace DataSet {
	[DataContract]
	public class HeroineSpawns
	{
		/// <summary>
		/// Not a DataMember, so it is not serialized, and the copy constructor leaves it unset.
		/// HeroineData.spawns and HeroineData.Set fill it in, and pointMax needs it to find the
		/// unit.
		/// </summary>
		public string unitID;

		[DataMember] private bool _open;
		[DataMember] private int _count;
		[DataMember] private int _level;
		[DataMember] private bool _chaos;
		[DataMember] private int _pointNow;
		[DataMember] private int _pointMax;

		private int TURN_ADD_POINT = 10;

		public HeroineSpawns()
		{
			this._open = false;
			this._count = 0;
			this._level = 0;
			this._chaos = false;
			this._pointNow = 0;
			this._pointMax = 0;
		}
		public HeroineSpawns( HeroineSpawns d )
		{
			this._open = d._open;
			this._count = d._count;
			this._level = d._level;
			this._chaos = d._chaos;
			this._pointNow = d._pointNow;
			this._pointMax = d._pointMax;
		}

		[IgnoreDataMember]
		public bool open{
			get{
				return this._open;
			}
			set{
				this._open = value;
			}
		}

		[IgnoreDataMember]
		public int count{
			get{
				return this._count;
			}
			set{
				this._count = value;
			}
		}

		[IgnoreDataMember]
		public int level{
			get{
				return this._level;
			}
			set{
				this._level = value;
			}
		}

		[IgnoreDataMember]
		public bool chaos{
			get{
				return this._chaos;
			}
			set{
				this._chaos = value;
			}
		}

		[IgnoreDataMember]
		public int pointNow{
			get{
				return this._pointNow;
			}
			set{
				this._pointNow = value;
			}
		}

		[IgnoreDataMember]
		public int pointMax{
			// The stored _pointMax is not read here. The cap is recomputed from the player's saved
			// units by matching unitID: a unit at LEVEL 3 gives 12, and when no unit matches the
			// cap stays 10.
			get{
				// いまの仕様では、ヒロインの出現ポイントはLV + 9 である、とする。
				int result = 10;
				UnitData unit = UserDataSet.Save.unitData.player.Find( a => a.id == this.unitID );
				if ( unit != null ) {
					result = 9 + unit.LEVEL;
				}
				return result;
			}
		}

		// 初期化処理
		public void InitPointNow()
		{
			// Fills the pool up to its current cap.
			this.pointNow = this.pointMax;
		}

		// ターン加算処理
		public void TurnPointNowAdd( int n )
		{
			// Adds n, then clamps to pointMax: with a cap of 12 and 10 points, adding 5 leaves 12.
			this.pointNow += n;

			if ( this.pointNow > this.pointMax ) {
				this.pointNow = this.pointMax;
			}
		}

		// ポイントの減算処理
		public bool PointSub( int cost )
		{
			// Returns false and leaves the pool untouched when it holds less than cost; an exact
			// match succeeds and leaves 0.
			if ( this.pointNow < cost ) {
				return false;
			}

			this.pointNow -= cost;
			return true;
		}
	}

	[DataContract]
	public class HeroineData : DataSetBase
	{
		/// <summary>
		/// Index into LDHeroineDataSet that the dataset property resolves; the status setter
		/// rewrites it.
		/// </summary>
		[DataMember] private int _idx;
		[DataMember] private bool _joinedAdv;
		[DataMember] private bool _scenarioSelectable;
		[DataMember] private string _lastScenario;
		[DataMember] private string _lastSpawnScenario;
		[DataMember] private int _love;				// 好感度 Lv
		[DataMember] private bool _gotTitleLow;
		[DataMember] private HeroineSpawns _spawns;
		/// <summary>
		/// Position in _exchange that is currently chosen; see the status setter.
		/// </summary>
		[DataMember] private int _status;			// 着せ替え状態
		[DataMember] private List<int> _exchange;	// 着せ替え指数

		// コンストラクタ
		public HeroineData()
		{
			this._idx = 0;
			this._joinedAdv = false;
			this._scenarioSelectable = false;
			this._lastScenario = string.Empty;
			this._lastSpawnScenario = string.Empty;
			this._love = 0;
			this._gotTitleLow = false;
			this._spawns = new HeroineSpawns();
			// Without an index, the exchange list starts as three zeros rather than as a copy of
			// master data.
			this._exchange = new List<int>(){ 0, 0, 0 };
			this._status = 0;
		}
		
		// コンストラクタ
		public HeroineData(int i)
		{
			this._idx = i;
			this._joinedAdv = false;
			this._scenarioSelectable = false;
			this._lastScenario = string.Empty;
			this._lastSpawnScenario = string.Empty;
			this._love = 0;
			this._gotTitleLow = false;
			this._spawns = new HeroineSpawns();
			// Copies the master entry's exchange list, so this reads LDHeroineDataSet.Instance at
			// index i, and that entry has to exist.
			this._exchange = new List<int>( this.dataset.exchange );
			this._status = 0;
		}

		/// <summary>
		/// Resolved fresh on each access, so the read-only properties below follow the current
		/// _idx.
		/// </summary>
		[IgnoreDataMember] private HeroineDataSet dataset {
			get {
				return LDHeroineDataSet.Instance[this._idx];
			}
		}

		[IgnoreDataMember]
		public bool joinedAdv{
			get{
				return this._joinedAdv;
			}
			set{
				this._joinedAdv = value;
			}
		}

		[IgnoreDataMember]
		public bool scenarioSelectable{
			get{
				return this._scenarioSelectable;
			}
			set{
				this._scenarioSelectable = value;
			}
		}

		[IgnoreDataMember]
		public string lastScenario{
			get{
				return this._lastScenario;
			}
			set{
				this._lastScenario = value;
			}
		}

		[IgnoreDataMember]
		public string lastSpawnScenario {
			get {
				return this._lastSpawnScenario;
			}
			set {
				this._lastSpawnScenario = value;
			}
		}

		[IgnoreDataMember]
		public int love{
			get{
				return this._love;
			}
			set{
				this._love = value;
			}
		}

		[IgnoreDataMember]
		public bool gotTitleLow{
			get{
				return this._gotTitleLow;
			}
			set{
				this._gotTitleLow = value;
			}
		}

		[IgnoreDataMember]
		public HeroineSpawns spawns{
			get{
				// unitID is not serialized, so the getter restamps it from the current master
				// entry on every read before handing out the pool.
				this._spawns.unitID = this.unitId;
				return this._spawns;
			}
			set{
				this._spawns = value;
			}
		}

		[IgnoreDataMember]
		public int status{
			get{
				return this._status;
			}
			set{
				this._status = value;
                // Switching status also moves _idx to the master index stored in _exchange at that
                // position, which changes every delegated property. A status outside the list's
                // range throws.
                this._idx = this._exchange[this._status];
            }
		}

		[IgnoreDataMember]
		public List<int> exchange{
			get{
				return this._exchange;
			}
		}

		[IgnoreDataMember]
		public int index {
			get {
				return this.dataset.index;
			}
		}

		[IgnoreDataMember]
		public string advId {
			get {
				return this.dataset.advId;
			}
		}
		[IgnoreDataMember]
		public string unitId {
			get {
				return this.dataset.unitId;
			}
		}
		[IgnoreDataMember]
		public string name {
			get {
				return this.dataset.name;
			}
		}
		[IgnoreDataMember]
		public string origin {
			get {
				return this.dataset.origin;
			}
		}
		[IgnoreDataMember]
		public int type {
			get {
				return this.dataset.type;
			}
		}
		[IgnoreDataMember]
		public bool personalScenario {
			get {
				return this.dataset.personalScenario;
			}
		}
		[IgnoreDataMember]
		public int endBorder {
			get {
				return this.dataset.endBorder;
			}
		}
		[IgnoreDataMember]
		public HeroineUniqueTitles titleLists {
			get {
				return this.dataset.titleLists;
			}
		}
		[IgnoreDataMember]
		public List<HeroineResources> resources {
			get {
				return this.dataset.resources;
			}
		}
		[IgnoreDataMember]
		public string iconImage {
			get {
				return this.dataset.iconImage;
			}
		}
		[IgnoreDataMember]
		public string listImage {
			get {
				return this.dataset.listImage;
			}
		}
		[IgnoreDataMember]
		public string comment {
			get {
				return this.dataset.comment;
			}
		}
		[IgnoreDataMember]
		public int mother {
			get {
				return this.dataset.mother;
			}
		}

		public void Set( HeroineData dat )
		{
			this._idx = dat._idx;
			this._joinedAdv = dat._joinedAdv;
			this._scenarioSelectable = dat._scenarioSelectable;
			this._lastScenario = dat._lastScenario;
			this._lastSpawnScenario = dat._lastSpawnScenario;
			this._love = dat._love;
			this._gotTitleLow = dat._gotTitleLow;
			// Spawns are rebuilt through the copy constructor, which does not carry unitID, so it
			// is set again from the master entry of the copied index.
			this._spawns = new HeroineSpawns( dat._spawns );
			this._spawns.unitID = this.dataset.unitId;
			this._exchange = new List<int>( dat._exchange );
			this._status = dat._status;
		}

		/// <summary>
		/// Only looks up the master entry at _exchange[n]; it does not change status or _idx.
		/// </summary>
		public HeroineDataSet SetStatusData( int n = 0 )
		{
			return LDHeroineDataSet.Instance[ this._exchange[n] ];
		}
	}

	// ヒロイン保存データ
	[DataContract]
	public class HeroineDataControl :List<HeroineData> {

		// コンストラクタ
		public HeroineDataControl() {
		}
		
		// コンストラクタ
		public HeroineDataControl( LDHeroineDataSet da )
		{
			Set( da );
		}

		/// <summary>
		/// Rebuilds the list from scratch with one entry per master record, so position i holds the
		/// heroine whose _idx starts as i.
		/// </summary>
		public void Set( LDHeroineDataSet da )
		{
			this.Clear();

			for ( int i = 0; i < da.Count; i++ ) {
				this.Add( new HeroineData( i ) );
			}

			Debug.Log( "HeroineDataControl = " + this.Count );
		}

		/// <summary>
		/// Returns, in list order, each of the first 19 entries whose mother is not -1. The largest
		/// mother value in the whole list is used only as the result's initial capacity.
		/// </summary>
		public List<HeroineData> GetHeroine( bool b = false )
		{
			int c = -1;
			for ( int i = 0; i < this.Count; i++ ) {
				HeroineData a = this[i];
				if ( c < this[i].mother ) {
					c = this[i].mother;
				}
			}

			List<HeroineData> result = new List<HeroineData>( c );
			for ( int i = 0; i < 19; i++ ) {
				HeroineData a = this[i];
				if ( this[i].mother > -1 ) {
					result.Add( this[i] );
				}
			}

			return result;
		}

		/// <summary>
		/// Keeps, among the first 19 entries, those that have a mother slot, have joinedAdv set and
		/// have the spawn pool opened.
		/// </summary>
		public List<HeroineData> GetHeroineEnable()
		{
			List<HeroineData> result = new List<HeroineData>();

			for ( int i = 0; i < 19; i++ ) {
				HeroineData a = this[i];
				if ( a.mother > -1 && a.joinedAdv ) {
					if ( a.spawns.open && a.mother > -1 && a.spawns.open ) {
						// 全部開いてたらいれる
						result.Add( a );
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Builds nine slots addressed by mother, so mother must fall between 0 and 8. Slots that
		/// no entry claims stay null, and when two entries share a mother the later one wins; an
		/// entry with mother 4 lands in result[4].
		/// </summary>
		public List<HeroineData> GetHeroineEnableIndex()
		{
			List<HeroineData> result = new List<HeroineData>();

			for ( int j = 0; j < 9; j++ ) {
				result.Add(null);
			}

			for ( int i = 0; i < 19; i++ ) {
				HeroineData a = this[i];
				if ( a.mother > -1 ) {
					result[a.mother] = a;
				}
			}

			return result;
		}

		/// <summary>
		/// Looks up the master record by advId. When its first exchange entry is set, the save
		/// entry at that position is returned; otherwise the entry at the record's own index is
		/// returned. Both rely on list position matching master index.
		/// </summary>
		public HeroineData GetAdvIdToHeroineData( string id )
		{
			HeroineDataSet hds = LDHeroineDataSet.Instance.Find( a => a.advId == id );
			if ( hds.exchange[0] != -1 ) {
				return this[hds.exchange[0]];
			} else {
				return this[hds.index];
			}
		}
	}

	// ヒロインのデータ
	[DataContract]
	public class HeroineUniqueTitles
	{
		/// <summary>
		/// Both lists start with six empty strings; the copy constructor copies them through
		/// DataSetDef.ListCopy.
		/// </summary>
		[DataMember] public List<string> prefix;
		[DataMember] public List<string> suffix;

		public HeroineUniqueTitles()
		{
			this.prefix = DataSetDef.SetInitialize( 6, string.Empty );
			this.suffix = DataSetDef.SetInitialize( 6, string.Empty );
		}

		public HeroineUniqueTitles( HeroineUniqueTitles d )
		{
			this.prefix = DataSetDef.ListCopy( d.prefix );
			this.suffix = DataSetDef.ListCopy( d.suffix );
		}
	}

	// ヒロインのデータ
	[DataContract]
	public class HeroineResources
	{
		/// <summary>
		/// Each resource starts with an empty image name and three empty voice entries.
		/// </summary>
		[DataMember] public string images;
		[DataMember] public List<string> voices;

		public HeroineResources()
		{
			this.images = string.Empty;
			this.voices = DataSetDef.SetInitialize( 3, string.Empty );
		}

		public HeroineResources( HeroineResources d )
		{
			this.images = d.images;
			this.voices = DataSetDef.ListCopy( d.voices );
		}
	}

	[DataContract]
	public class LDHeroineDataSet : LDDataSetBase<LDHeroineDataSet, HeroineDataSet> {}

	[DataContract]
	public class HeroineDataSet : DataSetBase
	{
		[DataMember] public int index;
		[DataMember] public string advId;

		[DataMember] public string unitId;
		[DataMember] public string name;
		/// <summary>
		/// -1 means the record has no mother slot and is skipped by the HeroineDataControl views;
		/// other values address the nine slots of GetHeroineEnableIndex.
		/// </summary>
		[DataMember] public int mother;
		[DataMember] public string origin;
		/// <summary>
		/// Three entries that default to -1. HeroineData copies them per save and uses them as
		/// master indices when status changes.
		/// </summary>
		[DataMember] public List<int> exchange;

		[DataMember] public int type;
		[DataMember] public bool personalScenario;
		[DataMember] public int endBorder;
		[DataMember] public HeroineUniqueTitles titleLists;
		[DataMember] public List<HeroineResources> resources;

		[DataMember] public string comment;
		[DataMember] public string iconImage;
		[DataMember] public string listImage;

		public HeroineDataSet()
		{
			this.index = 0;
			this.advId = string.Empty;
			this.unitId = string.Empty;
			this.name = string.Empty;
			this.comment = string.Empty;
			this.origin = string.Empty;
			this.type = -1;
			this.personalScenario = false;
			this.endBorder = -1;
			this.mother = -1;
			this.titleLists = new HeroineUniqueTitles();
			this.resources = DataSetDef.SetInitialize<HeroineResources>( 7 );
			this.exchange = DataSetDef.SetInitialize( 3, -1 );
			this.iconImage = string.Empty;
			this.listImage = string.Empty;
		}

		public HeroineDataSet( HeroineDataSet dat )
		{
			this.Set( dat );
		}
		
		/// <summary>
		/// titleLists and each resource are rebuilt as new objects, and exchange becomes a fresh
		/// list, so this copy does not share those lists with dat.
		/// </summary>
		public void Set( HeroineDataSet dat )
		{
			this.index = dat.index;
			this.advId = dat.advId;
			this.unitId = dat.unitId;
			this.name = dat.name;
			this.comment = dat.comment;
			this.origin = dat.origin;
			this.type = dat.type;
			this.personalScenario = dat.personalScenario;
			this.endBorder = dat.endBorder;
			this.mother = dat.mother;
			this.titleLists = new HeroineUniqueTitles( dat.titleLists );
			this.resources = new List<HeroineResources>();
			foreach(HeroineResources xHero in dat.resources) {
				this.resources.Add( new HeroineResources( xHero ) );
			}
			this.exchange = new List<int>();
			foreach(int eIdx in dat.exchange){
				this.exchange.Add( eIdx );
			}
			this.iconImage = dat.iconImage;
			this.listImage = dat.listImage;
		}
	}
}
