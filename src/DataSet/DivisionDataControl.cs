/*
 * Holds the player and enemy division lists and a placement table indexed as
 * [side][page][division][position], where side 0 is the player and side 1 the enemy, and each cell
 * holds a unit index or NONINDEX when empty. Range-checked GetDivs and SetDivs overloads read and
 * write the table. GetDivsUnitData turns a cell into UnitData, taking it from the soushin, equip
 * or per-side unit table chosen by the position range. BackUpDivsSet copies page 0 of side 0 to
 * page 1, and RestorDivsSet copies it back. Enemy divisions come from CreateDivisionData, which
 * passes them to CreateEnemyUnits, backed by a unit-data cache keyed by id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// 部隊構成データ	.
/// </summary>
namespace DataSet		
{
	/// <summary>
	/// Serialized under DataContract rules, so only the DataMember fields are written: _player,
	/// _currentDivsSet, _divsSet, _enemy and _group. The public properties are IgnoreDataMember
	/// wrappers over those fields.
	/// </summary>
	[DataContract]
	public class DivisionDataControl : DataSetBase
	{
		[DataMember]
		private List<DivisionData> _player;                   //プレイヤー勢力分隊データ

		/// <summary>
		/// Current page per side. The getter rewrites this list on every read, so entry 0 stays in
		/// the valid page range and entry 1 is always 0.
		/// </summary>
		[DataMember]
		private List<int> _currentDivsSet;				 		

		/// <summary>
		/// Placement table; InitDivsSet shows how each of the four levels is sized.
		/// </summary>
		[DataMember]
		private List<List<List<List<int>>>> _divsSet;

		[Obsolete]
		private List<DivisionData> _players;                    //プレイヤー勢力分隊データ

		[DataMember]
		private List<DivisionData> _enemy;                  //敵勢力分隊データ  make by divisionData manually.

		[Obsolete]
		public List<PlayerStor> _playerStor;

		/// <summary>
		/// Maps DivisionData.index to its enemy division. It is left out of serialization and built
		/// on demand by UpdateEnemyDic.
		/// </summary>
		[IgnoreDataMember]
		private Dictionary<int, DivisionData> _enemyDic = null;

		[DataMember]
		private List<int> _group;

		/// <summary>
		/// Maps UnitDataSet.id to its UnitDataSet and is refilled by CreateCash. It has no
		/// DataMember attribute, so DataContract serialization does not save it.
		/// </summary>
		Dictionary<string, UnitDataSet> sc = new Dictionary<string, UnitDataSet>();              //作成用DB

		/// <summary>
		/// PlayerStor.
		/// </summary>
		[Obsolete]
		public class PlayerStor
		{
			[DataMember]
			public List<int> divs;
			[DataMember]
			public int leader;

			public PlayerStor()
			{
				// A fresh record starts with six division slots and no leader, all marked -1.
				divs = new List<int>() {-1,-1,-1,-1,-1,-1};
				leader = -1;
			}
		}



		//コンストラクタ
		public DivisionDataControl()
		{
			// Builds the empty placement table for both sides before setting both current pages to
			// 0.
			InitDivsSet();
			_currentDivsSet = DataSetDef.SetInitialize(2, 0);
		}

		[IgnoreDataMember]
		public List<DivisionData> player
		{
			// Created on first access, so this getter never returns null.
			get { return _player ?? (_player = new List<DivisionData>()); }
			set { _player = value; }
		}

		[IgnoreDataMember]
		public List<int> currentDivsSet
		{
			get {
				// Each read passes the stored list through SetList with length 2 and then clamps
				// entry 0. If entry 0 lies outside [MIN_DIVISIONDATA_DIVSSET,
				// DIVISIONDATA_DIVSSET), it is reset to MIN_DIVISIONDATA_DIVSSET.
				_currentDivsSet = DataSetDef.SetList (_currentDivsSet, 2);
				_currentDivsSet [0] = (_currentDivsSet [0] < DataSetDef.MIN_DIVISIONDATA_DIVSSET || _currentDivsSet [0] >= DataSetDef.DIVISIONDATA_DIVSSET) ? DataSetDef.MIN_DIVISIONDATA_DIVSSET : _currentDivsSet [0];
				// Forcing entry 1 to 0 here means a page stored for side 1 by SetCurrentDivsSet is
				// lost on the next read, so the enemy side always reads page 0.
				_currentDivsSet [1] = 0;
				return _currentDivsSet;
			}
			set { _currentDivsSet = value; }
		}

		[IgnoreDataMember]
		public List<List<List<List<int>>>> divsSet
		{
			get { return _divsSet; }
			set { _divsSet = value; }
		}

		/// <summary>
		/// プレイヤーの 勢力分隊
		/// </summary>
		[Obsolete]
		public List<DivisionData> players
		{
			get { return _players; }
			set { _players = value; }
		}
		
		/// <summary>
		/// プレイヤー選択OrgOrder
		/// </summary>
		[Obsolete]
		public int selectPlayers { get; set; }
		/// <summary>
		/// 敵の 勢力分隊
		/// </summary>
		[IgnoreDataMember]
		public List<DivisionData> enemy
		{
			get { return _enemy ?? (_enemy = new List<DivisionData>()); }
			set { _enemy = value; }
		}

		/// <summary>
		/// Saveからdivs部分だけ回収
		/// </summary>
		[IgnoreDataMember]
		public List<PlayerStor> playerStor
		{
			get { return _playerStor; }
			set { _playerStor = value; }
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void InitDivsSet()
		{
			// Starts from a new outer list, which discards any earlier content of both sides. It
			// then sizes the list to two sides and fills each one.
			_divsSet = new List<List<List<List<int>>>>();

			_divsSet = DataSetDef.SetList(_divsSet, 2);

			for (int i = 0; i < 2; i++) { 
				InitDivsSet(i);
			}
		}

		/// <summary>
		/// 指定領域初期化
		/// </summary>
		public void InitDivsSet(int no)
		{
			// Sizes the side to DIVISIONDATA_DIVSSET pages, each page to PARTYDATA_DIVISION
			// divisions, and each division to DIVISIONDATA_UNIT positions. NONINDEX is passed to
			// SetList for the innermost level, and GetDivsUnitData treats any cell not above
			// NONINDEX as empty.
			_divsSet[no] = DataSetDef.SetList(_divsSet[no], DataSetDef.DIVISIONDATA_DIVSSET);

			for (int i = 0; i < DataSetDef.DIVISIONDATA_DIVSSET; i++) {
				_divsSet[no][i] = DataSetDef.SetList(_divsSet[no][i], DataSetDef.PARTYDATA_DIVISION);

				for (int j = 0; j < DataSetDef.PARTYDATA_DIVISION; j++) {
					_divsSet[no][i][j] = DataSetDef.SetList(_divsSet[no][i][j], DataSetDef.DIVISIONDATA_UNIT, DataSetDef.NONINDEX);
				}
			}
		}

		/// <summary>
		/// 敵配置初期化
		/// </summary>
		public void ClearEnemyDivision()
		{
			// Resets only side 1 of the table and empties the enemy list. The player side and
			// _enemyDic are left as they are.
			InitDivsSet(1);
			enemy.Clear();
		}

		public void BackUpDivsSetAll()
		{
			// Uses each player list position as the division slot in the table. SetDivs ignores
			// slots outside its division range, so divisions past that range get only their status
			// backed up.
			for (int i = 0; i < player.Count; i++) {
				BackUpDivsSet (i);
			}
		}
		/// <summary>
		/// 指定データのバックアップを作成
		/// </summary>
		public void BackUpDivsSet(int ddIndex)
		{
			//各ステータスのバックアップ
			player[ddIndex].BackUpStatus();

			//マップ配置のバックアップ
			SetDivs (0, 1, ddIndex, divsSet[0][0][ddIndex]);
		}

		/// <summary>
		/// 指定データのバックアップからデータをリストア
		/// </summary>
		public void RestorDivsSet(int ddIndex)
		{
			//各ステータスのリストア
			player[ddIndex].RestorStatus();

			//マップ配置のリストア
			SetDivs (0, 0, ddIndex, divsSet[0][1][ddIndex]);
		}

		/// <summary>
		/// マップ配置の現在のページを更新
		/// </summary>
		public void SetCurrentDivsSet(int dom, int page)
		{
			// An out-of-range side or page is ignored without error. The currentDivsSet getter
			// returns the stored list, so this write updates it in place.
			if (dom >= 0 && dom <= 1 && page >= DataSetDef.MIN_DIVISIONDATA_DIVSSET && page < DataSetDef.DIVISIONDATA_DIVSSET) {
				currentDivsSet[dom] = page;
			}
		}

		/// <summary>
		/// マップ配置の現在のページを取得
		/// </summary>
		public int GetCurrent(int dom)
		{
			// Does no range check on dom; the list only has entries 0 and 1.
			return currentDivsSet[dom];
		}

		/// <summary>
		/// マップ配置の現在のページの指定隊のマップ配置リストを取得
		/// </summary>
		public List<int> GetDivs(int dom, int ddIndex)
		{
			// Uses the side's current page, which for side 1 is always 0.
			return GetDivs(dom, currentDivsSet[dom], ddIndex);
		}

		/// <summary>
		/// マップ配置の指定ページの指定隊のマップ配置リストを取得
		/// </summary>
		public List<int> GetDivs(int dom, int page, int ddIndex)
		{
			// Returns null for any index outside the table. Otherwise it returns the stored inner
			// list itself, so writing to the result changes the table directly.
			if (dom < 0 || dom > 1 || ddIndex < DataSetDef.MIN_DIVISIONDATACONTROL_DIVISION || ddIndex >= DataSetDef.PARTYDATA_DIVISION || page < DataSetDef.MIN_DIVISIONDATA_DIVSSET || page >= DataSetDef.DIVISIONDATA_DIVSSET)
				return null;
			return divsSet [dom][page][ddIndex];
		}

		/// <summary>
		/// カレントマップ配置の指定隊の指定ポジションの配置ユニットを設定（1要素）
		/// </summary>
		public void SetDivs(int dom, int ddIndex, int pos, int setIndex)
		{
			// Takes the page from currentDivsSet and leaves all range checks to the five-argument
			// overload.
			SetDivs(dom, currentDivsSet[dom], ddIndex, pos, setIndex);
		}

		/// <summary>
		/// マップ配置の指定ページの指定隊の指定ポジションの配置ユニットを設定（1要素）
		/// </summary>
		public void SetDivs(int dom, int page, int ddIndex, int pos, int setIndex)
		{
			// Any out-of-range argument makes this a silent no-op. The position must lie in
			// [MIN_DIVISIONDATASET_POSITION, MAX_DIVISIONDATASET_POSITION], inclusive at both
			// ends.
			if (dom >= 0 && dom <= 1 && ddIndex >= DataSetDef.MIN_DIVISIONDATACONTROL_DIVISION && ddIndex < DataSetDef.PARTYDATA_DIVISION && page >= DataSetDef.MIN_DIVISIONDATA_DIVSSET && page < DataSetDef.DIVISIONDATA_DIVSSET && pos >= DataSetDef.MIN_DIVISIONDATASET_POSITION && pos <= DataSetDef.MAX_DIVISIONDATASET_POSITION) {
				divsSet [dom][page][ddIndex][pos] = setIndex;
			}
		}

		/// <summary>
		/// マップ配置の指定ページの指定隊のポジションの配置ユニット群を設定（ddControlDataSetサイズ分）
		/// </summary>
		public void SetDivs(int dom, int page, int ddIndex, List<int> setIndex)
		{
			if (dom >= 0 && dom <= 1 && ddIndex >= DataSetDef.MIN_DIVISIONDATACONTROL_DIVISION && ddIndex < DataSetDef.PARTYDATA_DIVISION && page >= DataSetDef.MIN_DIVISIONDATA_DIVSSET && page < DataSetDef.DIVISIONDATA_DIVSSET) {
				// Copies the first DIVISIONDATASET_UNITS values one by one into the stored list,
				// so that list object is kept and only its elements change. setIndex must hold at
				// least that many entries.
				for(int s = 0; s < DataSetDef.DIVISIONDATASET_UNITS; s++) {
					divsSet [dom][page][ddIndex][s] = setIndex [s];
				}
			}
		}

		/// <summary>
		/// マップ配置の指定隊の配置ユニットのユーザーユニットデータリストを取得
		/// </summary>
		public List<UnitData> GetDivsUnitData(int dom, int page, int ddIndex)
		{
			List<UnitData> udList = new List<UnitData>();

			// Returns exactly DIVISIONDATASET_UNITS entries, one per position in order, with null
			// for empty cells.
			for (int i = 0; i < DataSetDef.DIVISIONDATASET_UNITS; i++) {
				udList.Add(GetDivsUnitData(dom, page, ddIndex, i));
			}

			return udList;
		}
		/// <summary>
		/// マップ配置の指定隊の指定ポジションの配置ユニットのユーザーユニットデータ
		/// </summary>
		public UnitData GetDivsUnitData(int dom, int page, int ddIndex, int pos)
		{
			UnitData ud = null;
			// Does no range checks, so bad indexes fail at this list access.
			int setIndex = divsSet [dom][page][ddIndex][pos];

			// The soushin position range reads unitData.soushin and the equip range reads
			// unitData.equip. Any other position reads the player table on side 0 and the enemy
			// table otherwise. The cell value is used as a list position in the chosen table.
			if (setIndex > DataSetDef.NONINDEX) {
				//召"唱"ユニットの場合
				if (pos >= DataSetDef.MIN_DIVISIONDATACONTROL_SOUSHIN && pos <= DataSetDef.MAX_DIVISIONDATACONTROL_SOUSHIN) {
					ud = userData.unitData.soushin [setIndex];
				//装備ユニットの場合
				} else if (pos >= DataSetDef.MIN_DIVISIONDATACONTROL_EQUIP && pos <= DataSetDef.MAX_DIVISIONDATACONTROL_EQUIP) {
					ud = userData.unitData.equip [setIndex];
				//配置ユニットの場合
				} else {
					ud = (dom == 0) ? userData.unitData.player [setIndex] : userData.unitData.enemy [setIndex];
				}
			}
			return ud;
		}


		/// <summary>
		/// DegreeOfFreemdomの配置交換
		/// </summary>
		public void ExchangeDivs1to5(int dom, int page, int idx1, int idx2)
		{
			// Both lists are the stored ones returned by GetDivs, so the swap below edits the
			// table directly.
			List<int> tempSetted = GetDivs(dom, page, idx2);
			List<int> tempDivisionSetted = GetDivs(dom, page, idx1);

			// Starts at 1, so position 0 of each division stays put. With three positions, idx1
			// [a,b,c] and idx2 [x,y,z] end up as [a,y,z] and [x,b,c].
			for (int i = 1; i < DataSetDef.DIVISIONDATASET_UNITS; i++) {
				int temp = tempSetted[i];
				tempSetted[i] = tempDivisionSetted[i];
				tempDivisionSetted[i] = temp;
			}

			SetDivs(dom, page, idx1, tempDivisionSetted);
			SetDivs(dom, page, idx2, tempSetted);
		}

		/// <summary>
		/// セットポジションをチェック
		/// </summary>
		public List<int> CheckSetUnit(int dom, int page, int type, int chkIndex)
		{
			List<int> poss = null;

			// Type 1 searches the equip positions and type 2 the soushin positions. Any other
			// type, or an invalid side or page, yields null.
			if (dom >= 0 && dom <= 1 && page >= DataSetDef.MIN_DIVISIONDATA_DIVSSET && page < DataSetDef.DIVISIONDATA_DIVSSET) {
				switch (type) {
				case 1:
					poss = CheckSetUnitEquip (dom, page, chkIndex);
					break;
				case 2:
					poss = CheckSetUnitSoushin (dom, page, chkIndex);
					break;
				}
			}
			return poss;
		}

		/// <summary>
		/// セットポジションをチェック
		/// </summary>
		public List<int> CheckSetUnitEquip(int dom, int page, int chkIndex)
		{
			// The upper bound is MAX + 1 because CheckSetUnitProc treats ed as exclusive.
			return CheckSetUnitProc (divsSet [dom][page], DataSetDef.MIN_DIVISIONDATACONTROL_EQUIP, DataSetDef.MAX_DIVISIONDATACONTROL_EQUIP + 1, chkIndex);
		}

		/// <summary>
		/// セットポジションをチェック
		/// </summary>
		public List<int> CheckSetUnitSoushin(int dom, int page, int chkIndex)
		{
			return CheckSetUnitProc (divsSet [dom][page], DataSetDef.MIN_DIVISIONDATACONTROL_SOUSHIN, DataSetDef.MAX_DIVISIONDATACONTROL_SOUSHIN + 1, chkIndex);
		}

		/// <summary>
		/// セットポジションをチェックProc
		/// </summary>
		private List<int> CheckSetUnitProc(List<List<int>> dsdd, int st, int ed, int chkIndex)
		{
			List<int> poss = null;

			// Scans divisions in order and positions st through ed - 1. The poss == null test ends
			// the outer loop after the first hit, since break only leaves the inner loop. If
			// chkIndex sits at division 2, position 7, the result is [2, 7]; with no match it is
			// null.
			for (int d = 0; d < dsdd.Count && poss == null; d++) {
				for (int i = st; i < ed; i++) {
					if (dsdd [d] [i] == chkIndex) {
						poss = new List<int>();
						poss.Add (d);
						poss.Add (i);
						break;
					}
				}
			}
			return poss;
		}

		/// <summary>
		/// 事前配置情報から各装備情報へと部隊属性をセット
		/// </summary>
		public void RestoreDivsSetToUnitData()
		{
			RestoreDivsSetToUnitDataEquip();
			RestoreDivsSetToUnitDataSoushin();
		}

		/// <summary>
		/// 事前配置情報から各ユニット装備情報へと部隊属性をセット
		/// </summary>
		private void RestoreDivsSetToUnitData(int dom, int page, List<DivisionData> ddLst, List<UnitData> udlst, int st, int udCount)
		{
			int startpage;
			int endpage;

			// A valid page limits the pass to that page. Anything else, including the NONINDEX
			// passed by the wrappers, processes every page from MIN_DIVISIONDATA_DIVSSET upward,
			// so a unit placed on several pages keeps the values from the last one.
			if (page > DataSetDef.NONINDEX && page < DataSetDef.DIVISIONDATA_DIVSSET) {
				startpage = page;
				endpage = page + 1;
			} else {
				startpage = DataSetDef.MIN_DIVISIONDATA_DIVSSET;
				endpage = DataSetDef.DIVISIONDATA_DIVSSET;
			}

			for (int p = startpage; p < endpage; p++) {
				// i is both the position in ddLst and the division slot in the table, so ddLst
				// must be ordered by slot. Entries that are null or whose index is NONINDEX are
				// skipped.
				for (int i = 0; i < ddLst.Count; i++) {
					//部隊
					if (ddLst [i] == null || ddLst [i].index == DataSetDef.NONINDEX)
						continue;

					for (int j = 0; j < udCount; j++) {
						// Looks the unit up by its index field, not by list position. Empty cells
						// hold NONINDEX, and the next test skips any unit found with that index.
						UnitData temp = udlst.Find(a => (a.index == divsSet[dom][p][i][st + j]));
						if (temp == null || temp.index == DataSetDef.NONINDEX)
							continue;

						// Stores the absolute table position st + j, not the offset within the
						// equip or soushin range.
						temp.divisionIndex = i;
						temp.division = st + j;
					}
				}
			}
		}

		/// <summary>
		/// 事前部隊設定情報を各自ユニットへ装備
		/// </summary>
		public void RestoreDivsSetToUnitDataEquip()
		{
			// Always uses side 0 and every page, pairing the player divisions with the equip unit
			// table and its positions.
			RestoreDivsSetToUnitData(0, DataSetDef.NONINDEX, userData.divisions.player, userData.unitData.equip, DataSetDef.MIN_DIVISIONDATACONTROL_EQUIP, DataSetDef.DIVISIONDATACONTROL_EQUIP);
		}

		/// <summary>
		/// 事前部隊設定情報を各自ユニットへ装備
		/// </summary>
		public void RestoreDivsSetToUnitDataSoushin()
		{
			// Runs the same pass over the soushin unit table and the soushin positions.
			RestoreDivsSetToUnitData(0, DataSetDef.NONINDEX, userData.divisions.player, userData.unitData.soushin, DataSetDef.MIN_DIVISIONDATACONTROL_SOUSHIN, DataSetDef.DIVISIONDATACONTROL_SOUSHIN);
		}

		/// <summary>
		/// ユニットデータから該当する部隊データを取り出す
		/// </summary>
		public DivisionData GetDivisionData (UnitData ud)
		{
			DivisionData dd = null;

			// ud.PLAYER chooses the list, and divisionIndex is a position in it. The division is
			// returned only when one of its first DIVISIONDATASET_UNITS units has the same index
			// as ud, so a stale divisionIndex yields null.
			if (ud.PLAYER) {
				if (ud.divisionIndex > DataSetDef.NONINDEX && ud.divisionIndex < player.Count) {
					for(int i=0; i<DataSetDef.DIVISIONDATASET_UNITS; i++) {
						if(player[ud.divisionIndex].units[i] != null && player[ud.divisionIndex].units[i].index == ud.index) {
							dd = player[ud.divisionIndex];
							break;
						}
					}
				}
			} else {
				if (ud.divisionIndex > DataSetDef.NONINDEX && ud.divisionIndex < enemy.Count) {
					for(int i=0; i<DataSetDef.DIVISIONDATASET_UNITS; i++) {
						if(enemy[ud.divisionIndex].units[i] != null && enemy[ud.divisionIndex].units[i].index == ud.index) {
							dd = enemy[ud.divisionIndex];
							break;
						}
					}
				}
			}

			return dd;
		}

		public double GetDifference(List<DivisionData> pd, List<DivisionData> ed)
		{
			int a=0, b=0;
			return (a+b != 0) ? (float)((double)a / (double)(a+b)) : -1;
		}

		public List<DivisionData> GetDivision(int[] n, DataSetDef.ENUM_DIVISIONDATACONTROL_SIDE side)
		{
			List<DivisionData> divs = new List<DivisionData>();

			// The 敵軍 side selects the enemy list; every other side value selects the player list.
			List<DivisionData> tmpDivs = (side == DataSetDef.ENUM_DIVISIONDATACONTROL_SIDE.敵軍) ? enemy : player;

			// Matches on DivisionData.index and skips indexes that are not found. The result
			// follows the order of n, and a repeated index is added again.
			foreach (int ix in n) {
				DivisionData tmp = tmpDivs.Find (a => a.index == ix);
				if (tmp != null) {
					divs.Add (tmp);
				}
			}
			return divs;
		}

		public DivisionData FindDivision (int ix, int dm)
		{
			// A negative dm gives null. PLYER_DOMINION selects the player list, and every other
			// non-negative value selects the enemy list.
			if (dm > -1) {
				List<DivisionData> doms = (dm == DataSetDef.PLYER_DOMINION) ? player : enemy;
				return doms.Find (a => a.index == ix);
			}
			return null;
		}

		public DivisionData FindDivision (string id)
		{
			// An id containing a lowercase p anywhere is searched in the player list, and any
			// other id in the enemy list. The first division with an equal id is returned.
			List<DivisionData> doms = (id.Contains("p")) ? player : enemy;
			return doms.Find (a => a.id == id);
		}

		/// <summary>
		/// プレイヤーのDivisionData取得
		/// </summary>
		public DivisionData GetPlayer(int n)
		{
			// n is a list position, unlike GetEnemy, which matches the index field. An n at or
			// past the end returns null.
			if (_player.Count <= n) {
				return null;
			}	
			return _player[n];
		}

		public void UpdateEnemyDic(){
			// Builds the map only once, so later calls change nothing while it exists. If indexes
			// repeat, the last division in _enemy wins.
			if(_enemyDic==null){
				_enemyDic=new Dictionary<int, DivisionData> ();
				foreach(var e in _enemy){
					_enemyDic [e.index] = e;
				}
			}
		}
		/// <summary>
		/// 敵のDivisionData取得(index)
		/// </summary>
		public DivisionData GetEnemy(int n)
		{
			// Returns the first enemy whose index field equals n, or null.
			return _enemy.Find (a => a.index == n);
		}
		/// <summary>
		/// 敵のDivisionData取得(index)
		/// </summary>
		public List<DivisionData> GetEnemys(int[] n)
		{
			List<DivisionData> divs = new List<DivisionData>();

			// Logs the requested indexes and every stored enemy before collecting matches the way
			// GetDivision does for the enemy side.
			Debug.Log ("**********  _enemy");
			foreach (int num in n) {
				Debug.Log ("index = "+num);
			}
			foreach (DivisionData d in _enemy) {
				Debug.Log ("index = "+d.index+"    "+d.unique);
			}
			foreach (int ix in n) {
				DivisionData tmp = _enemy.Find (a => a.index == ix);
				if (tmp != null) {
					divs.Add (tmp);
					Debug.Log ("DivisionData index = " + tmp.index);
				}
			}
			return divs;
		}

		/// <summary>
		/// 敵の分隊の作成を行う
		/// </summary>
		public void CreateDivisionData(int pos, List<int> legion, int enemyAddLevel=0)
		{
			List<DivisionData> ddList = new List<DivisionData>();

			// Each division is built without units, because the single-legion overload defaults
			// createUnitFlag to false. Units are then created once for the whole list.
			for (int i = 0; i < legion.Count; i++) {
				ddList.Add (CreateDivisionData (pos, legion[i], enemyAddLevel));
			}

			// 構成されたdivisionDataに沿ってunitDataを生成
			CreateEnemyUnits (ddList, enemyAddLevel);		
		}
		/// <summary>
		/// 敵の分隊の作成を行う
		/// </summary>
		public DivisionData CreateDivisionData(int pos, int legion, int enemyAddLevel = 0, bool createUnitFlag = false)
		{
			DivisionData dd = new DivisionData();

			//分隊構成にあるユニットの作成
			if (createUnitFlag) {
				// Units are created here only when createUnitFlag is true.
				CreateEnemyUnits (dd, enemyAddLevel);
			}
			return dd;
		}

		/// <summary>
		/// 敵の分隊の作成を行う
		/// </summary>
		public DivisionData CreateDivisionData(int pos, string legion, int enemyAddLevel = 0, bool createUnitFlag = false)
		{
			DivisionData dd = new DivisionData();

			//分隊構成にあるユニットの作成
			if (createUnitFlag) {
				CreateEnemyUnits (dd, enemyAddLevel);
			}

			return dd;
		}

		private void CreateCash()
		{
			// Replaces the cache with a new dictionary built from unitDS and keyed by id; for a
			// repeated id the last entry wins.
			sc = new Dictionary<string, UnitDataSet>();

			foreach (UnitDataSet uds in unitDS) {
				sc[uds.id] = uds;
			}
		}

		/// <summary>
		/// 敵ユニットを作成
		/// </summary>
		/// <param name="div">Div.</param>
		/// <param name="adds">Adds.</param>
		public void CreateEnemyUnits(List<DivisionData> div, int adds = 0)
		{
			// Null or empty input only logs an error, and execution continues.
			if (div == null || div.Count == 0) {
				Debug.LogError ("Enemy division not found.");			
			}

			// The cache is rebuilt on every batch call, so changes to unitDS since the last call
			// are picked up.
			CreateCash();
			Debug.Log("敵ユニット作成＋＋＋　Unit:" + unitDS.Count + " Cache:" + sc.Count);

			for (int i = 0; i < div.Count; i++) {
				CreateEnemyUnits(div[i], adds);		
			}

			Debug.Log("敵ユニットデータ：" + unitD.enemy.Count );
		}

		/// <summary>
		/// 敵ユニットを作成
		/// </summary>
		/// <param name="div">Div.</param>
		/// <param name="adds">Adds.</param>
		public void CreateEnemyUnits(DivisionData div, int adds = 0)
		{
			// A single-division call rebuilds the cache only when it is missing or empty.
			if (sc == null || sc.Count == 0) {
				CreateCash();
			}
			int b = 0;
			// setFreeBattle rewrites the fb_LvPlus flag every time it runs. Only when it returns 0
			// is b derived: turn divided by TURNLEVEL[difficulty][0], capped at
			// TURNLEVEL[difficulty][1]. With a row of {10, 2}, turn 25 gives 2 and turn 7 gives 0.
			if(setFreeBattle() == 0){
				b = gameD.turn / ExtraConstants.TURNLEVEL [gameD.difficulty] [ 0 ];
				b = (b<=ExtraConstants.TURNLEVEL [gameD.difficulty] [1])? b : ExtraConstants.TURNLEVEL [gameD.difficulty] [1];
				int fe = (int)CoreSystem.GameDataSaveSet.Instance.userControlDataSet.Flg ["plusEnemyLevel"];
			}
		}
		//装備しているアイテム１次作成
		private ItemDataSet ChoicetRandomEquip(int poss)
		{
			// Rank bounds come from the current mission id. Random.Range with ints excludes its
			// upper bound, so R[1] + 1 lets the top rank be drawn.
			int[] R = GetRandomRank(UserDataSet.Save.gameData.missionData.id);//ステージデータからランク設定
			//ランク値を元にリストからアイテムを選択
			int i = UnityEngine.Random.Range(R[0], R[1]+1);

			UnityEngine.Debug.Log("選択装備："+"無し");
			return null;
		}


		//装備しているアイテム１次作成
		private ItemDataSet ChoicetRandomEquip(int poss, int index)
		{
			UnityEngine.Debug.Log("選択装備："+"無し");
			return null;
		}

		private int[] GetRandomRank(int stage)
		{
			// Maps the mission id to a row number from 1 to 10. Ids not listed fall to the inner
			// switch, whose own default gives 4.
			switch (stage) {
			case 11:
				stage = 1;
				break;
			case 12:
				stage = 2;
				break;
			case 13:
				stage = 3;
				break;
			case 14:
				stage = 3;
				break;
			case 15:
				stage = 4;
				break;
			case 16:
				stage = 4;
				break;
			case 17:
				stage = 5;
				break;
			case 18:
				stage = 3;
				break;
			case 19:
				stage = 3;
				break;
			case 20:
				stage = 4;
				break;
			case 21:
				stage = 4;
				break;
			case 22:
				stage =5;
				break;
			case 23:
				stage = 5;
				break;
			case 24:
				stage = 3;
				break;
			case 25:
				stage = 3;
				break;
			case 26:
				stage = 4;
				break;
			case 27:
				stage = 4;
				break;
			case 28:
				stage = 5;
				break;
			case 29:
				stage = 3;
				break;
			case 30:
				stage = 3;
				break;
			case 31:
				stage = 4;
				break;
			case 32:
				stage = 4;
				break;
			case 33:
				stage = 5;
				break;
			case 34:
				stage = 6;
				break;
			case 35:
				stage = 6;
				break;
			case 36:
				stage = 7;
				break;
			case 37:
				stage = 7;
				break;
			case 38:
				stage = 8;
				break;
			case 39:
				stage = 9;
				break;
			case 40:
				stage = 7;
				break;
			case 41:
				stage = 8;
				break;
			case 42:
				stage = 9;
				break;
			case 43:
				stage = 10;
				break;
			case 76:
				stage = 5;
				break;
			case 198:
				stage = 1;
				break;
			case 199:
				stage = 3;
				break;
			case 200:
				stage = 5;
				break;
			case 201:
				stage = 2;
				break;
			case 202:
				stage = 4;
				break;
			case 203:
				stage = 6;
				break;
			case 204:
				stage = 2;
				break;
			case 205:
				stage = 4;
				break;
			case 206:
				stage = 6;
				break;
			case 207:
				stage = 2;
				break;
			case 208:
				stage = 4;
				break;
			case 209:
				stage = 6;
				break;
			case 210:
				stage = 2;
				break;
			case 211:
				stage = 4;
				break;
			case 212:
				stage = 6;
				break;
			case 213:
				stage = 5;
				break;
			case 214:
				stage = 6;
				break;
			case 215:
				stage = 7;
				break;
			case 216:
				stage = 8;
				break;
			case 217:
				stage = 9;
				break;
			case 218:
				stage = 8;
				break;
			case 219:
				stage = 9;
				break;
			case 220:
				stage = 10;
				break;
			default:
				switch (stage) {
				case 141:
					stage = 5;
					break;
				case 161:
					stage = 5;
					break;
				default:
					stage = 4;
					break;
				}
				break;
			}

			int[] LO;
			int[] HI;

			//出現ランクの最大、最小
			switch (UserDataSet.Save.gameData.difficulty) {
			// Difficulties 4 and 5 have their own tables, and every other value uses the default
			// ones. Within each, gameMode 0 picks the first pair. The default label sits before
			// case 5, but C# matches case labels regardless of their order.
			case 4:
				if (UserDataSet.Save.gameData.gameMode == 0) {
					LO = new int[10]{  3,  3,  4, 4,  5, 5,  6, 6,  7, 7};
					HI = new int[10]{  5,  6,  6,  7, 7, 8,  8, 9,  9, 10};
				} else {
					LO = new int[10]{  4,  4,  5, 5,  6, 6,  7, 7,  8, 8};
					HI = new int[10]{  6,  7,  7,  8, 8, 9,  9, 10, 10, 11};
				}
				break;
			default:
				if (UserDataSet.Save.gameData.gameMode == 0) {
					LO = new int[10]{  1,  1,  2, 2,  3, 3,  4, 4,  5, 5};
					HI = new int[10]{  2,  3,  3,  4, 4, 5,  5, 6,  6, 7};
				} else {
					LO = new int[10]{  2,  2,  3, 3,  4, 4,  5, 5,  6, 6};
					HI = new int[10]{  3,  4,  4,  5, 5, 6,  6, 7,  7, 8};
				}
				break;

			case 5:
				if (UserDataSet.Save.gameData.gameMode == 0) {
					LO = new int[10]{   5,  5,  6, 6,  7, 7,  8, 8,  9, 9};
					HI = new int[10]{   7,  8,  8,  9, 9, 10, 10, 11, 11, 12};
				} else {
					LO = new int[10]{   6,  6,  7, 7,  8, 8,  9, 9,  10, 10};
					HI = new int[10]{   9,  9, 10, 11, 11, 12, 12, 13, 13, 14};
				}
				break;
			}

			// Returns the bounds for the row. Mission 11 gives row 1, and with difficulty 1 and
			// gameMode 0 the result is {LO[0], HI[0]} = {1, 2}.
			return new int[] {LO[stage-1],HI[stage-1]};
		}

		private int setFreeBattle()
		{
			//0:通常バトル

			switch(UserDataSet.Save.gameData.mission){
			case "XXXXXXX":
				CoreSystem.GameDataSaveSet.Instance.userControlDataSet.Flg["fb_LvPlus"] =1;
				break;
			default:
				CoreSystem.GameDataSaveSet.Instance.userControlDataSet.Flg["fb_LvPlus"] =0;
				break;
			}
			// Returns the flag just written, so the result is 1 only for the mission in the single
			// case and 0 otherwise. The flag stays in the shared flag table after the call.
			return (int)CoreSystem.GameDataSaveSet.Instance.userControlDataSet.Flg["fb_LvPlus"];
		}

		public int[] FindUnitDivision(int fn)			 
		{
			// Returns the first player division position together with the value
			// FindUnitDivision(i, fn) reported for it. If every division reports -1, it returns
			// null.
			for (int i = 0; i < player.Count; i++) {
				int x = FindUnitDivision (i, fn);
				if (x != -1) {
					return new int[2] {i, x};					
				}
			}
			return null;
		}

		public DivisionData FindUnitDivisionData(int fn)			 
		{
			return null;
		}

		public int FindUnitDivision(int dn, int fn)			 
		{
			DivisionData ud = player [dn];

			return -1;
		}

		public void ClearForceAll()
		{
		}

		/// <summary>
		/// 部隊DATA生成
		/// </summary>
		public void CreateDivisionDataTest(DivisionData DD, DivisionDataSet dds)
		{
		}

		/// <summary>
		/// プレイヤー部隊編成初期化
		/// </summary>
		public void InitDivisionDataPlayer(DivisionData DD, int n)
		{
		}
	}
}
