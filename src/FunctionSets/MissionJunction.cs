/*
 * Supplies the mission selection scene with mission records and applies a chosen mission to the
 * save data. GetItemDataList builds sixty records through GetData, fills in their reward images
 * from ItemsJunction and numbers them. SetMission stores the matching mission in the save, loads
 * its enemies and map header, notifies the game loop and resets the map state. SetMapdata and
 * SetMapdata2Index reload the header for the mission already held in the save.
 */
using System.Collections.Generic;
using UnityEngine;
using DataSet;
using FunctionSets;

namespace FunctionSets {
    /// <summary>
    /// ミッション選択シーンとのやりとり
    /// </summary>
    public class MissionJunction : FunctionSetBase {
        public class MissionsList : List<FunctionSets.MissionsData> {
        }

        // ミッションデータのセットアップ
        public MissionsData GetData(int ix) {
            MissionsData ret = new MissionsData();

            // For ix 7 the id becomes "E00-07" and the image "itemresource@E00:E00-07", which
            // joins the part of the id before the dash with the full id.
            ret.id = string.Format("E00-{0:00}", ix);
            ret.image = string.Format("itemresource@{0}:{1}", ret.id.Split('-')[0], ret.id);
            ret.name = "Name" + ix.ToString();
            ret.ident = string.Format("E00-{0:00}", ix);
            // Integer Random.Range excludes its upper bound, so difficulty and moved fall in 0 to
            // 9 and category in 0 to 3.
            ret.difficulty = Random.Range(0, 10);
            ret.limit = 999;
            ret.advanceLimit = "2テストテスト";
            ret.moved = Random.Range(0, 10);
            ret.category = Random.Range(0, 4);
            ret.comment = "テストテストテスト";
            ret.winConditions = string.Empty;

            // resource must already have at least two slots, and the five empty specials are
            // appended to whatever special already holds.
            ret.resource[0] = 12345;
            ret.resource[1] = 12345;
            for (int i = 0; i < 5; i++) {
                MissionsData.SpecialData special = new MissionsData.SpecialData();
                special.image = string.Empty;
                special.id = string.Empty;
                special.value = 0;
                ret.special.Add(special);
            }
            return ret;
        }

        // ミッション一覧の作成
        public virtual MissionsList GetItemDataList() {
            MissionsList ret = new MissionsList();
            ItemsJunction ij = new ItemsJunction();
            for (int ix = 0; ix < 60; ix++) {
                MissionsData data = GetData(ix);
                for (int i = 0; i < data.special.Count; i++) {
                    ItemsData idata = ij.GetItemDataFind(data.special[i].id);
                    data.special[i].image = idata.image;
                }
                ret.Add(data);

            }
            // listidx is set after the list is complete, so it equals each record's position.
            for (int i = 0; i < ret.Count; i++) {
                ret[i].listidx = i;
            }
            return ret;
        }

        // ミッションのセットアップ
        public void SetMission(string id) {
            var md = LDMissionDataSet.Instance.Find(a => a.uid == id);
            Debug.Log("MissionDataSet(" + id + ") = " + md);
            
            var save = UserDataSet.Save;
            // The mission goes into the save before SetMapdata2Index runs, because that method
            // reads it back from the save.
            save.gameData.missionData = md;
            save.gameData.mission = md.uid;
            save.ReadEnemyPartyDataSet();
            // A value of -1 means no map is chosen, so the header load is skipped.
            if (md.mapdatasIndex != -1) {
                SetMapdata2Index();
            }

            FunctionSet.Instance.gameloop.OnMissionOrder();

            _user.mapData.mapstate = UIMapState.first;
        }
        public void SetMapdata(int id) {
            MissionDataSet gm = UserDataSet.Save.gameData.missionData;
            if (gm != null) {
                gm.mapdatasIndex = id;
                SetMapdata2Index();

                _user.mapData.mapstate = UIMapState.first;
            }
        }
        public void SetMapdata2Index() {
            MissionDataSet gm = UserDataSet.Save.gameData.missionData;
            if (gm != null) {
                // The index must lie within mapdatas. If loading yields null, headData keeps its
                // previous contents.
                string path1 = "dataset/maps/" + gm.mapdatas[gm.mapdatasIndex];
                MapHeadData mhd = CoreSystem.AssetLoad.ReadDataSet<MapHeadData>(path1);
                if (mhd != null) {
                    UserDataSet.Save.mapData.headData.Set(mhd);
                }
                Debug.Log("UserDataSet.Save.mapData.mapdata = " + UserDataSet.Save.gameData.missionData.mapdatas[gm.mapdatasIndex]);
                Debug.Log("UserDataSet.Save.mapData.headData = " + UserDataSet.Save.mapData.headData);
            }
        }
    }
}
