/*
 * Holds the player party, the enemy parties and both sides' unit formations as one serialized data
 * contract. _divsSet is indexed by domain, page, party slot and position. Domain 0 is the player
 * and only ever uses slot 0, while domain 1 is the enemy and uses the slot chosen by
 * _enemyPartyPos. A position holds a unit index, or NONINDEX when empty. Overloads without a page
 * read it from currentDivsSet, whose getter forces the enemy page to 0.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using UnityEngine;

namespace DataSet
{
	// Party Party操作データ
	[DataContract]
	public class PartyDataControl : DataSetBase
	{
		[DataMember]private PartyData 				_player;									// プレイヤーPartyData
		[DataMember]private List<PartyData> 		_enemy;										// エネミーPartyData
		[DataMember]private List<int> _currentDivsSet;											// カレント部隊編成セット
		[DataMember]private List<List<List<List<int>>>> 	_divsSet;							// 部隊編成セット配列
		[DataMember]private int _enemyPartyPos;													// エネミー索敵中のParty位置
		public PartyDataControl()
		{
			_player = new PartyData(0);
			InitDivsSet();
		}
		public PartyDataControl( PartyDataControl dat )
		{
			Set(dat);
		}
		[IgnoreDataMember]public PartyData player
		{
			set{_player = value;} get{return _player  = _player ?? new PartyData(0);}
		}
		[IgnoreDataMember]public List<PartyData> enemy
		{
			set{_enemy = value;} get{return _enemy  = _enemy ?? new List<PartyData>();}
		}
		[IgnoreDataMember]public List<int> currentDivsSet
		{
			set{_currentDivsSet = value;}
			// Normalizes on every read and stores the result: an out-of-range player page falls
			// back to MIN_PARTYDATA_DIVSSET, so a stored page equal to PARTYDATA_DIVSSET reads as
			// MIN_PARTYDATA_DIVSSET, and the enemy page is always reset to 0.
			get{
				_currentDivsSet = DataSetDef.SetList(_currentDivsSet,2);
				_currentDivsSet[0] = (_currentDivsSet[0] < DataSetDef.MIN_PARTYDATA_DIVSSET || _currentDivsSet[0] >= DataSetDef.PARTYDATA_DIVSSET)? DataSetDef.MIN_PARTYDATA_DIVSSET : _currentDivsSet[0];
				_currentDivsSet[1] = 0;
				return _currentDivsSet;
			}
		}
		[IgnoreDataMember]public List<List<List<List<int>>>> divsSet
		{
			set{_divsSet = value;} get{return _divsSet;}
		}
		[IgnoreDataMember]public int enemyPartyPos
		{
			private set{_enemyPartyPos = value;} get{return _enemyPartyPos;}
		}
		/// <summary>
		/// Deep copy: each enemy party and every innermost position list is copied, so later edits
		/// here leave dat untouched. Reading dat.currentDivsSet also normalizes dat's own page
		/// list.
		/// </summary>
		public void Set( PartyDataControl dat )
		{
			_player = new PartyData(dat._player);
			_enemy = new List<PartyData>();
			foreach( var eny in dat.enemy ){
		 		_enemy.Add( new PartyData(eny) );
			}
			_divsSet = new List<List<List<List<int>>>>();
			foreach( var dom in dat._divsSet ){
				var pages = new List<List<List<int>>>();
				foreach( var page in dom ){
					var sets = new List<List<int>>();
					foreach( var div in page ){
						sets.Add( new List<int>(div) );
					}
					pages.Add( sets );
				}
				_divsSet.Add( pages );
			}
			_currentDivsSet = new List<int>(dat.currentDivsSet);
			_enemyPartyPos = dat._enemyPartyPos;
		}
		public void InitDivsSet()
		{
			_divsSet = new List<List<List<List<int>>>>();
			_divsSet = DataSetDef.SetList(_divsSet,2 );
			for( int i=0; i<_divsSet.Count; i++ ){
				InitDivsSet(i);
			}
			enemyPartyPos = 0;
		}
		/// <summary>
		/// Replaces every page of one domain with a single party slot of empty positions; extra
		/// enemy slots disappear, so the enemy position is reset to 0 to keep pointing at an
		/// existing slot.
		/// </summary>
		public void InitDivsSet( int no )
		{
			_divsSet[no] = DataSetDef.SetList(_divsSet[no],DataSetDef.PARTYDATA_DIVSSET);
			for( int i=0; i<DataSetDef.PARTYDATA_DIVSSET; i++ ){
				_divsSet[no][i] = new List<List<int>>();
				AddDivsSet( _divsSet[no][i] );
			}
			if( no != 0 ){
				enemyPartyPos = 0;
			}
		}
		/// <summary>
		/// The new slot is set up by SetList with PARTYDATA_DIVISION and NONINDEX, the value the
		/// lookups below treat as an empty position.
		/// </summary>
		public void AddDivsSet( List<List<int>> ds )
		{
			ds.Add( new List<int>() );
			ds[ds.Count-1] = DataSetDef.SetList(ds[ds.Count-1],DataSetDef.PARTYDATA_DIVISION,DataSetDef.NONINDEX);
		}
		public void ClearEnemyParty()
		{
			InitDivsSet(1);
			enemy.Clear();
		}
		public void SetEnemyPartyPos( int partyPos )
		{
			enemyPartyPos = partyPos;
		}
		public List<int> GetDivs( int dom )
		{
			return ( dom < 0 ||  dom > 1 )? null : GetDivs( dom, currentDivsSet[dom] );
		}
		public List<int> GetDivs( int dom, int page )
		{
			if( page < DataSetDef.MIN_PARTYDATA_DIVSSET || page >= DataSetDef.PARTYDATA_DIVSSET )	return null;
			return ( dom == 0 )?
				 divsSet[dom][page][0] :
					 ( dom == 1 )? divsSet[dom][page][enemyPartyPos] :
						 null ;
		}
		public int GetDivsIndex( int dom, int ddIndex )
		{
			return GetDivsIndex( dom, currentDivsSet[dom], ddIndex );
		}
		/// <summary>
		/// Gives the position holding unit ddIndex, or -1 from FindIndex when absent; a bad page or
		/// domain gives NONINDEX. For example positions [4, NONINDEX, 9] with ddIndex 9 give 2.
		/// </summary>
		public int GetDivsIndex( int dom, int page, int ddIndex )
		{
			if( page < DataSetDef.MIN_PARTYDATA_DIVSSET || page >= DataSetDef.PARTYDATA_DIVSSET )	return DataSetDef.NONINDEX;
			return ( dom == 0 )?
				divsSet[dom][page][0].FindIndex(a=>a==ddIndex) :
					( dom == 1 )? divsSet[dom][page][enemyPartyPos].FindIndex(a=>a==ddIndex) :
						DataSetDef.NONINDEX ;
		}
		public List<int> GetDivsIndexAll( int dom, bool flgAll )
		{
			return GetDivsIndexAll( dom, currentDivsSet[dom], flgAll );
		}
		/// <summary>
		/// Collects positions holding a value above NONINDEX, scanning PARTYDATA_DIVISION positions
		/// when flgAll is set, else PARTYDATA_BATTLEMEMBER. The caller must pass a valid page, and
		/// any domain but 0 reads the enemy slot. [3, NONINDEX, 7] with flgAll gives [0, 2].
		/// </summary>
		public List<int> GetDivsIndexAll( int dom, int page, bool flgAll )
		{
			List<int> list = new List<int>();
			int pos = flgAll? DataSetDef.PARTYDATA_DIVISION : DataSetDef.PARTYDATA_BATTLEMEMBER;
			List<int> division = ( dom == 0 )?
				divsSet[dom][page][0] :
					divsSet[dom][page][enemyPartyPos];
			for( int i=0; i<pos; i++ ){
				if( division[i] > DataSetDef.NONINDEX )	list.Add(i);
			}
			return list;
		}
		public void SetDivs( int dom, int pos, int setIndex )
		{
			SetDivs( dom, currentDivsSet[dom], pos, setIndex );
		}
		/// <summary>
		/// An out-of-range page or position is ignored without error; any domain other than 0
		/// writes into the enemy slot at enemyPartyPos.
		/// </summary>
		public void SetDivs( int dom, int page, int pos, int setIndex )
		{
			if( page < DataSetDef.MIN_PARTYDATA_DIVSSET || page >= DataSetDef.PARTYDATA_DIVSSET )		return;
			if( pos < DataSetDef.MIN_PARTYDATA_POSITION || pos >= DataSetDef.PARTYDATA_DIVISION )		return;
			switch( dom )
			{
			case 0:
				divsSet[dom][page][0][pos] = setIndex;
				break;
			default:
				divsSet[dom][page][enemyPartyPos][pos] = setIndex;
				break;
			}
		}
	}
}
