/*
 * Keeps the saved state of a campaign map: start and player positions, a stack of occupants at a
 * base, a header whose datas list holds every MapData, and the mission phase, win count and menu
 * locks. The map list lives inside headData, so replacing headData replaces all map entries.
 * SetMapDataControl first builds disabled entries from a base dataset, and Override then enables
 * those matching the difficulty. The queries filter entries by enabled, dominion, head and group.
 * Enemy actions are queued as UIMapData and consumed front-first by GetEnemyCue. Several methods
 * read or write the global UserDataSet.Save state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using UnityEngine;


namespace DataSet
{
	[DataContract]
	public class MapDataControl
	{
		[DataMember] private Vector3 _position; // 開始ポジション
		[DataMember] private List<int> _stayPlyer; // 拠点にいる人リスト
		[DataMember] private Vector3 _plyerposition; // プレイヤー位置。
		[DataMember] private MapHeadData _headData; // ヘッダーデータ。
		[DataMember] private int _mapstate; // タウンマップ上の状態（誰も未操作・決定・攻撃中など）
		/// <summary>
		/// Pending enemy actions. This list is not serialized. Entries are added at the back,
		/// AddEnemyCueReset puts one at the front, and GetEnemyCue takes from the front.
		/// </summary>
		[IgnoreDataMember] private List<UIMapData> _enemyCue;
		[IgnoreDataMember] public int result; // 結果
		[DataMember] private int _missionPhase; // マップフェーズ番号
		[DataMember] private int _winCount; // カウント上限数
		[DataMember] private List<bool> _menuLock; // メニューのロック状態
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MapDataControl()
		{
			_position = new Vector3(0.0f, 40.0f, 0.0f);
			_headData = new MapHeadData();
			_enemyCue = new List<UIMapData>();
			_missionPhase = 0;
			_winCount = 0;
			_mapstate = (int)UIMapState.Non;
			// There are five lock flags. ResetMenuLock clears them in place and keeps the count.
			_menuLock = new List<bool>() { false, false, false, false, false};
			_stayPlyer = new List<int>();
		}

		/// <summary>
		/// This is an alias for headData.datas, so every query below follows whichever header is
		/// currently assigned.
		/// </summary>
		[IgnoreDataMember]
		private List<MapData> _datas
		{
			get { return _headData.datas; }
		}

		[IgnoreDataMember]
		public MapData this[int index]
		{
			get { return _headData.datas[index]; }
		}

		[IgnoreDataMember]
		public int Count
		{
			// Returns 0 when the header's list is null.
			get { return (_headData.datas == null) ? 0 : _headData.datas.Count; }
		}

		[IgnoreDataMember]
		public Vector3 position
		{
			set { _position = value; }
			get { return _position; }
		}

		[IgnoreDataMember]
		public List<int> StayPlyerList
		{
			get { return _stayPlyer; }
		}

		/// <summary>
		/// Works like the top of a stack: the setter inserts at the front instead of replacing, and
		/// the getter reads the front. Setting 3 and then 5 gives the list [5,3] and a read of 5.
		/// An empty list reads as -1.
		/// </summary>
		[IgnoreDataMember]
		public int StayPlyerIndex
		{
			get
			{
				if (_stayPlyer.Count <= 0)
					return -1;

				return _stayPlyer[0];
			}
			set
			{
				_stayPlyer.Insert(0, value);
			}
		}

		[IgnoreDataMember]
		public Vector3 plyerposition
		{
			set { _plyerposition = value; }
			get { return _plyerposition; }
		}

		[IgnoreDataMember]
		public MapHeadData headData
		{
			set { _headData = value; }
			get { return _headData; }
		}

		[IgnoreDataMember]
		public UIMapState mapstate
		{
			set { _mapstate = (int)value; }
			// The state is stored as an int so it serializes plainly, and it is converted back to
			// the enum on each read.
			get { return (UIMapState)Enum.ToObject(typeof(UIMapState), _mapstate); }
		}

		[IgnoreDataMember]
		public int missionPhase
		{
			set { _missionPhase = value; }
			get { return _missionPhase; }
		}


		[IgnoreDataMember]
		public int winCount
		{
			set { _winCount = value; }
			get { return _winCount; }
		}

		[IgnoreDataMember]
		public List<bool> menuLock
		{
			set { _menuLock = value; }
			get { return _menuLock; }
		}
		
		/// <summary>
		/// Resets the position to (0,40,0) and rebuilds the list with one MapData per base entry,
		/// built from its index i. Every entry starts disabled until Override enables it.
		/// </summary>
		public void SetMapDataControl(LDMapBaseDataSet d)
		{
			_position = new Vector3(0.0f, 40.0f, 0.0f);
			_datas.Clear();
			for (int i = 0; i < d.Count; i++)
			{
				var dat = new MapData(i);
				dat.Override(d[i]);
				dat.enabled = false;
				_datas.Add(dat);
			}
		}

		

		public void LoadMapHeader(string ms, int md, int od)
		{
			var ldMapHeadData = CoreSystem.AssetLoad.ReadDataSet<MapHeadData>("dataset/map/" + ms);

		}
		

		public void SetWinCount()
		{
			_winCount = _headData.winData;
		}


		public int GetMapDataStartIndex()
		{
			return GetMapDataAdminIndex((int) MapBaseDataSet.Admin.start);
		}

		public int GetMapDataEndIndex()
		{
			return GetMapDataAdminIndex((int) MapBaseDataSet.Admin.end);
		}

		/// <summary>
		/// Linear search that returns the list index, not the id, of the first entry whose admin
		/// equals a. It returns -1 when there is no match.
		/// </summary>
		public int GetMapDataAdminIndex(int a)
		{
			int index = -1;
			for (var i = 0; i < _datas.Count; ++i)
			{
				if (_datas[i].admin == a)
				{
					index = i;
					break;
				}
			}

			return index;
		}

		//--------------------------------------------------------------------------------
		//	全データのリセット
		//--------------------------------------------------------------------------------
		/// <summary>
		/// 全マップの部隊を外す
		/// </summary>
		public void ClearData()
		{
			for (var i = 0; i < _datas.Count; ++i)
			{
				_datas[i].CorpsRemove();
			}
		}

		/// <summary>
		/// 難易度と一致すれば反映している
		/// </summary>
		public void Override(List<MapBaseDataSet> ld, int bdif, int dif)
		{
			// Disables everything first, so only entries listed for difficulty dif or bdif end up
			// enabled. Each match is found by id and overwritten. If both difficulties list the
			// same id, the later entry in ld is applied last and wins.
			SetEnableAll(false);
			for (int i = 0; i < ld.Count; i++)
			{
				if (ld[i].difficulty == dif)
				{
					MapData dat = _datas.Find(a => a.id == ld[i].id);
					dat.Override(ld[i]);
					dat.enabled = true;
				}
				else if (ld[i].difficulty == bdif)
				{
					MapData dat = _datas.Find(a => a.id == ld[i].id);
					dat.Override(ld[i]);
					dat.enabled = true;
				}
			}
		}

		//--------------------------------------------------------------------------------
		//	全部有効を無効にさせる
		//--------------------------------------------------------------------------------
		/// <summary>
		/// 全部有効を無効にさせる
		/// </summary>
		/// <param name="e"></param>
		public void SetEnableAll(bool e)
		{
			for (int i = 0; i < _datas.Count; i++)
			{
				_datas[i].enabled = e;
			}
		}

		//--------------------------------------------------------------------------------
		//	引数なし：全マップを返す
		//	引数あり：指定マップデータ以外を返す。
		//--------------------------------------------------------------------------------
		/// <summary>
		/// 引数なし：全マップを返す
		/// 引数あり：指定マップデータ以外を返す。
		/// </summary>
		/// <returns></returns>
		public List<MapData> GetAllMaps()
		{
			// Returns a new list, so callers can add or remove items without changing the stored
			// list. The MapData objects themselves are shared.
			var rlist = new List<MapData>();
			for (int i = 0; i < _datas.Count; i++)
			{
				rlist.Add(_datas[i]);
			}
			return rlist;
		}

		/// <summary>
		/// 引数なし：全マップを返す
		/// 引数あり：指定マップデータ以外を返す。
		/// </summary>
		/// <param name="m">指定マップ</param>
		/// <returns></returns>
		public List<MapData> GetAllMaps(MapData m)
		{
			var rlist = new List<MapData>();
			for (int i = 0; i < _datas.Count; i++)
			{
				// This is a reference comparison, so only the exact instance m is left out.
				if (_datas[i] != m)
					rlist.Add(_datas[i]);
			}

			return rlist;
		}

		//--------------------------------------------------------------------------------
		//	有効なマップのみを返す
		//--------------------------------------------------------------------------------
		/// <summary>
		/// 有効なマップのみを返す
		/// </summary>
		/// <returns></returns>
		public List<MapData> GetEnable()
		{
			var rlist = new List<MapData>();
			for (int i = 0; i < _datas.Count; i++)
			{
				if (_datas[i].enabled)
					rlist.Add(_datas[i]);
			}
			return rlist;
		}
		public List<MapData> GetEnable(int d)
		{
			var rlist = new List<MapData>();
			for (int i = 0; i < _datas.Count; i++)
			{
				if (_datas[i].enabled && _datas[i].dominion == d)
					rlist.Add(_datas[i]);
			}
			return rlist;
		}

		public MapData GetMapData(string id)
		{
			// The id string goes through int.Parse, so non-numeric text throws FormatException. An
			// unknown id returns null.
			return _datas.Find(a => a.id == int.Parse(id));
		}

		/// <summary>
		/// activeで指定値のグループだった場合のみ返す。
		/// </summary>
		/// <returns></returns>
		public List<MapData> GetGroupEnable()
		{
			var rlist = new List<MapData>();
			
			for (int i = 0; i < _datas.Count; i++)
			{
				// Each map's group is an index into headData.groups, and only groups set to 1
				// qualify. The enabled flag is not checked here.
				if (headData.groups[_datas[i].group] == 1)
					rlist.Add(_datas[i]);
			}

			return rlist;
		}

		/// <summary>
		/// チーム分けで有効なマップを返す
		/// </summary>
		/// <returns>List<MapData>[0] = 自領である[1] = 攻撃可能となりうる場所</returns>
		public List<MapData>[] GetEnablePlayerEnemy()
		{
			var rlist = new List<MapData>[2];
			rlist[0] = new List<MapData>();
			rlist[1] = new List<MapData>();
			for (int i = 0; i < _datas.Count; i++)
			{
				// Only enabled maps are sorted. Dominion 0 goes to the first list, and dominion -1
				// goes into neither list.
				if (_datas[i].enabled)
				{
					if (_datas[i].dominion == 0)
					{
						rlist[0].Add(_datas[i]);
					}
					else if(_datas[i].dominion != -1)
					{
						rlist[1].Add(_datas[i]);
					}
				}
			}
			return rlist;
		}

		/// <summary>
		/// チーム分けで有効なマップを返す
		/// </summary>
		/// <returns></returns>
		public List<MapData> GetEnableDminion(int d)
		{
			var rlist = new List<MapData>();
			for (int i = 0; i < _datas.Count; i++)
			{
				if (_datas[i].enabled && _datas[i].dominion == d)
				{
					rlist.Add(_datas[i]);
				}
			}
			return rlist;
		}

		/// <summary>
		/// チーム分けで有効なマップを返す
		/// </summary>
		/// <returns></returns>
		public List<MapData> GetEnableDminionHead(int d)
		{
			var rlist = new List<MapData>();
			var rMapData = GetEnableDminion(d);
			
			for (int i = 0; i < rMapData.Count; i++)
			{
				if (rMapData[i].head)
				{
					rlist.Add(rMapData[i]);
				}
			}
			return rlist;
		}

		public int GetEnableDminionHeadCount(int d, bool syusoku = true)
		{
			var r = 0;
			for (var i = 0; i < _datas.Count; ++i)
			{
				// syusoku true counts enabled heads with dominion d. False counts enabled heads
				// with any other dominion, including -1.
				if (syusoku)
				{
					if (_datas[i].enabled && _datas[i].head && _datas[i].dominion == d)
					{
						r = r + 1;
					}
				}
				else
				{
					if (_datas[i].enabled && _datas[i].head && _datas[i].dominion != d)
					{
						r = r + 1;
					}
				}
			}

			return r;
		}


		/// <summary>
		/// 対象データを返す。
		/// </summary>
		/// <param name="i"></param>
		/// <returns></returns>
		public MapData GetID(int i)
		{
			return _datas.Find(a => a.id == i);
		}

		/// <summary>
		/// 初めてのスタート地点。位置情報だけ返す。
		/// </summary>
		/// <returns></returns>
		public Vector3 GetPos()
		{
			// Uses the first enabled head of DataSetDef.PLYER_DOMINION in list order. Height is
			// fixed at 40 and z is offset by -2, so posX 10 and posY 5 give (10,40,3). When
			// nothing matches it falls back to (0,40,-2).
			for (int i = 0; i < _datas.Count; i++)
			{
				if (_datas[i].enabled)
				{
					if (_datas[i].dominion == DataSetDef.PLYER_DOMINION && _datas[i].head)
					{
						return new Vector3(_datas[i].posX, 40.0f, _datas[i].posY - 2.0f);
					}
				}
			}
			return new Vector3(0.0f, 40.0f, -2.0f);
		}


		/// <summary>
		/// 指定インデックスからその地点の位置を返す
		/// </summary>
		/// <param name="n"></param>
		/// <returns></returns>
		public Vector3 GetPos(int n)
		{
			// n is a map id, not a list index.
			for (int i = 0; i < _datas.Count; i++)
			{
				if (_datas[i].id == n)
				{
					return new Vector3(_datas[i].posX, 40.0f, _datas[i].posY - 2.0f);
				}
			}
			return new Vector3(0.0f, 40.0f, -2.0f);
		}
		
		public void GetStartPos()
		{
			_position = GetPos();
		}

		public void GetStartPos(int n)
		{
			_position = GetPos(n);
		}

		

		public void AddEnemyCue(int f, int t, string[] d)
		{
			var uc = new UIMapData();
			uc.selectTown = _datas.Find(a => a.id == f);
			uc.targetTown = _datas.Find(a => a.id == t);
			_enemyCue.Add(uc);
		}

		public void AddEnemyCue(UIMapData m)
		{
			_enemyCue.Add(m);
		}

		public void AddEnemyCue(List<UIMapData> m)
		{
			for (var i = 0; i < m.Count; ++i)
			{
				_enemyCue.Add(m[i]);
			}
		}

		/// <summary>
		/// 敵の援軍を向かわせるときに使用。
		/// </summary>
		public void AddEnemyCueReinforcements()
		{
			var uc = new UIMapData();
			// The reinforcement is queued only when SetReinDivision returns a positive value.
			if (uc.SetReinDivision() > 0)
			{
				_enemyCue.Add(uc);
			}
		}

		public void AddEnemyCueReset(UIMapData uc)
		{
			_enemyCue.Insert(0, uc);
		}

		public void ClearEnemyCue()
		{
			_enemyCue.Clear();
		}

		/// <summary>
		/// Copies the front entry into ui, removes it and returns that removed instance. When the
		/// queue is empty it returns null and leaves ui unchanged.
		/// </summary>
		public UIMapData GetEnemyCue(UIMapData ui)
		{
			UIMapData rdata = null;
			if (_enemyCue.Count > 0)
			{
				rdata = _enemyCue[0];
				ui.Set(_enemyCue[0]);
				_enemyCue.RemoveAt(0);
				
			}
			Debug.Log("GetEnemyCue.Count = " + _enemyCue.Count);
			return rdata;
		}

		public int CountEnemyCue
		{
			get { return _enemyCue.Count; }
		}

		public bool IsEnemyCue
		{
			get { return _enemyCue.Count > 0; }
		}

		/// <summary>
		/// Keys are maps from the second list of GetEnablePlayerEnemy. Each value holds the
		/// adjacent maps from the first list. upper is set when any of those adjacent maps has
		/// corps.
		/// </summary>
		public class FrontLines : Dictionary<MapData, List<MapData>>
		{
			public bool upper = false;
		}

		public FrontLines GetFrontLines()
		{
			var rline = new FrontLines();
			List<MapData>[] ic = GetEnablePlayerEnemy();
			// For each map in the second list, collects the linked ids that belong to first-list
			// maps. A key is added only when at least one such neighbour exists.
			for (var i = 0; i < ic[1].Count; ++i)
			{
					var r = new List<MapData>();
					int[] ln = ic[1][i].GetLink();
					for (var j = 0; j < ln.Length; ++j)
					{
						MapData l = ic[0].Find(a => a.id == ln[j]);

						if (l != null)
						{
							if (l.IsCorps())
								rline.upper = true;

							r.Add(l);
						}
					}
					if(r.Count > 0)
						rline[ic[1][i]] = r;	
			}
			return rline;
		}

		/// <summary>
		/// 一回に派遣できる部隊を得る。
		/// </summary>
		/// <param name="mp">移動する基地</param>
		/// <param name="um">UIマップデータ</param>
		/// <returns></returns>
		public List<MapData> GetEnablePlayerMove(MapData mp, UIMapData um, bool ub = false)
		{
			// mp is always the first entry, and it is the only entry when divisions are locked.
			var olist = new List<MapData>();
			olist.Add(mp);
			if (um.IsUnLockDivisions)
			{
				List<MapData>[] ic = GetEnablePlayerEnemy();
				int ud = um.GetDivisionCount();
				int[] uelist = um.GetLands();
				
				// lm is read in parallel with ln by index. A linked second-list map is added only
				// when its lm value differs from each of the first three entries of GetLands,
				// which therefore needs at least three entries.
				int[] ln = mp.GetLink();
				int[] lm = mp.GetLinkM();
				for (var i = 0; i < ln.Length; ++i)
				{
					MapData ml = ic[1].Find(m => m.id == ln[i]);
					if (ml != null)
					{
						Debug.Log(StringExtensions.Tests("c = {0} {1}={2}:{3}={4}:{5}={6}", new object[] { ml.dominion, uelist[0], lm[i], uelist[1], lm[i], uelist[2], lm[i] }));
						if (ml.dominion != 0 && uelist[0] != lm[i] && uelist[1] != lm[i] && uelist[2] != lm[i])
						{
							olist.Add(ml);
						}
					}
				}
				for (var i = 0; i < ic[0].Count; ++i)
				{
					// With ub set, every first-list map is added. Otherwise a map other than mp is
					// added only when IsCorpsCount(ud) holds for it.
					if (ub)
					{
						olist.Add(ic[0][i]);
					}
					else
					{
						if (ic[0][i] != mp)
						{
							if (ic[0][i].IsCorpsCount(ud))
							{
								olist.Add(ic[0][i]);
							}
						}
					}
				}
			}

			return olist;
		}

		/// <summary>
		/// 部隊交代時のデータを請け負う。
		/// </summary>
		public void SetDiv2TownPosion()
		{
			// For every map holding corps, sets the position of each division it resolves to that
			// map's id.
			for (var i = 0; i < _datas.Count; ++i)
			{
				var md = _datas[i];
				if (md.IsCorps())
				{
					var mds = md.GetCorps2Div(UserDataSet.Save.divisions);

					for (var j = 0; j < mds.Count; ++j)
					{
						mds[j].position = md.id;
					}
				}
			}
		}

		public void SetSingleStartTownPosion()
		{
			// headData.start is used as a list index, because SetSingleTownPosion indexes _datas
			// directly.
			SetSingleTownPosion(_headData.start);
		}
		public void SetSingleTownPosion(int n)
		{
			// n is a list index, unlike the id lookups above. The map needs at least one corps
			// slot, since slot 0 is written after all slots are cleared. It then becomes dominion
			// 0 with no structure.
			var d = _datas[n];

			for (int i = 0; i < d.corps.Count; i++)
			{
				d.corps[i] = string.Empty;
			}
			d.corps[0] = "p0000";
			d.dominion = 0;
			d.structure = (int)MapHeadData.HeadquartersIndex.none;
		}

		public void LoadMapdataData(int n)
		{
			missionPhase = n;
			LoadMapdataData();
		}

		/// <summary>
		/// マップデータをロードする。
		/// </summary>
		public void LoadMapdataData()
		{
			// The enemy division set is loaded from a file named by the saved difficulty.
			// CreateDivisionData then runs on it.
			int dif = UserDataSet.Save.gameData.difficulty;
			string fileLDName = StringExtensions.Params("dataset/LDDivisionDataSet_{0}", new object[] { dif });
			UserDataSet.enemyDivisions = CoreSystem.AssetLoad.ReadDataSet<LDDivisionDataSet>(fileLDName);
			CreateDivisionData();
		}

		/// <summary>
		/// 敵の部隊生成データを作る。
		/// </summary>
		public void CreateDivisionData()
		{
			// Reads the enemy names through UserDataSet.Save.mapData, not this instance's
			// headData. It clears the saved enemy divisions and units, then creates one division
			// per non-empty name.
			var ee = UserDataSet.Save.mapData.headData.enemys;
			UserDataSet.Save.divisions.enemy.Clear();
			UserDataSet.Save.unitData.enemy.Clear();

			for (var i = 0; i < ee.Count; ++i)
			{
				if (!string.IsNullOrEmpty(ee[i]))
				{
					UserDataSet.Save.divisions.CreateDivisionData(-1, ee[i], 0, true);
				}
			}
		}

		public void ResetMenuLock()
		{
			for (int i = 0; i < _menuLock.Count; i++)
			{
				_menuLock[i] = false;
			}
		}
	}

	[DataContract]
	public class MapHeadData : MapBaseHeadDataSet
	{
		[DataMember] public List<MapData> datas; 

		public MapHeadData()
		{
			datas = new List<MapData>();
		}

		/// <summary>
		/// Copies the base header fields, then replaces datas with new MapData objects built from
		/// each source entry instead of sharing the source's instances.
		/// </summary>
		public void Set(MapHeadData d)
		{
			base.Set(d);
			datas.Clear();
			for (var i = 0; i < d.datas.Count; ++i)
			{
				var dat = new MapData(d.datas[i]);
				datas.Add(dat);
			}
		}
	}



}
