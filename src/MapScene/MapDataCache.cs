/*
 * Keeps a lazily created, process-wide cache of the bases shown in the map scene, plus the UI
 * selection state. Each base gets one MapDataCaches holding its division list as read at build
 * time. SetMapDataCache replaces the whole cache and resets the selection; the getters look up by
 * id or collect data and positions in cache order. SetStayPlayerInit searches only cached bases,
 * so it needs the mission's bases loaded first.
 */
using UnityEngine;
using System.Collections.Generic;
using DataSet;
namespace MapScene
{
	/// <summary>
	/// マップシーンで使う拠点データのキャッシュ (シーンをまたいで1つ)
	/// </summary>
	public class MapDataCache
	{
		static MapDataCache _instance;
		public static MapDataCache Instance
		{
			get
			{
				// The instance is created on first access, so Instance never returns null.
				CheckInstance ();
				return _instance;
			}
		}
		public static void CheckInstance ()
		{
			if (_instance == null) {
				_instance = new MapDataCache ();
			}
		}
		// 拠点ごとのキャッシュ
		List < MapDataCaches > _caches = new List < MapDataCaches > ();
		// 選択中の拠点・移動先
		public UIMapData UIDatas = new UIMapData ();
		// 表示する拠点で作り直す
		public void SetMapDataCache (List < MapData > maps)
		{
			_caches = new List < MapDataCaches > ();
			for (int i = 0; i < maps.Count; i++) {
				var c = new MapDataCaches (maps [i]);
				// divs is read once here from GetDivisionsList when the cache is built.
				c.divs = maps [i].GetDivisionsList ();
				_caches.Add (c);
			}
			UIDatas.Reset ();
		}
		public List < MapData > GetMapData ()
		{
			var l = new List < MapData > ();
			for (int i = 0; i < _caches.Count; i++) {
				l.Add (_caches [i].mapdata);
			}
			return l;
		}
		// 拠点IDから
		public MapData GetMapData (int id)
		{
			// Returns null for an id that is not cached. When ids repeat, the first cached entry
			// wins.
			var c = _caches.Find (a => a.mapdata.id == id);
			return (c != null) ? c.mapdata : null;
		}
		// 拠点の位置 (カメラの移動範囲用)
		public List < Vector3 > GetMapDataPosition ()
		{
			var l = new List < Vector3 > ();
			for (int i = 0; i < _caches.Count; i++) {
				MapData m = _caches [i].mapdata;
				l.Add (new Vector3 (m.posX, m.posY, m.posZ));
			}
			return l;
		}
		// プレイヤーのいる拠点
		public MapData GetStayMapData ()
		{
			return GetMapData (UserDataSet.Save.mapData.StayPlyerIndex);
		}
		// ミッション開始: プレイヤーをスタート拠点 (管理種別start、無ければヘッダーのstart) に置く
		public void SetStayPlayerInit ()
		{
			var md = UserDataSet.Save.mapData;
			// The header's start base is the default. The loop replaces it with the first cached
			// base whose admin type is start.
			MapData st = GetMapData (md.headData.start);
			for (int i = 0; i < _caches.Count; i++) {
				if (_caches [i].mapdata.admin == (int)MapBaseDataSet.Admin.start) {
					st = _caches [i].mapdata;
					break;
				}
			}
			// The stay list is cleared even when no start base is found, and in that case
			// StayPlyerIndex keeps its old value.
			md.StayPlyerList.Clear ();
			if (st != null) {
				md.StayPlyerIndex = st.id;
				// The start base is marked as player-held.
				st.dominion = DataSetDef.PLYER_DOMINION;
			}
			UIDatas.Reset ();
		}
	}
}
