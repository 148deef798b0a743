/*
 * A map scene mode that has the same handler names but keeps its own GameLoopEvents, created in
 * the two-argument constructor. Most handlers are empty, and the rest update MapDataCache and
 * UserDataSet.Save.mapData directly. The parameterless constructor leaves every field null, so
 * OnTurnStart needs an instance built with the drawers.
 */
using UnityEngine;
using DataSet;

namespace MapScene
{
    public class MapScene2Mode
    {
        //	ここからはマップシーンの機能について
        private TargetDrawer    _TargetDrawer;
        private LineDrawer      _LineDrawer;
        private FunctionSets.GameLoopEvents _gameloop;

        public MapScene2Mode()
        { }

        public MapScene2Mode(TargetDrawer td, LineDrawer ld)
        {
            _TargetDrawer = td;
            _LineDrawer = ld;
            _gameloop = new FunctionSets.GameLoopEvents();
        }
        //	起動穴を開いた
        public void OnOpen(bool ev)
        {
        }
        //	マップ表示を開始した
        public void OnOpenStart(bool ev)
        {
            // Sets the player's stay position when the map display starts, before any turn reads
            // StayPlyerIndex.
            MapDataCache.Instance.SetStayPlayerInit();
        }

        //	ターン開始条件
        public void OnTurnStart()
        {
            int index = UserDataSet.Save.mapData.StayPlyerIndex;
            var md = MapDataCache.Instance.GetMapData(index);
            Debug.Log(_TargetDrawer);
            // Uses GetLinkList, so the enabled targets are the stay node's links as that method
            // returns them.
            _TargetDrawer.SetTargetMoveEnable(md.GetLinkList());
        }
        //	ターン終了条件
        public void OnTurnEnd()
        {
        }

        //	再起動がスタートした
        public void OnOpenRestartStart(bool ev)
        {
        }
        //	再起動での開始画面が閉じかかった
        public void OnOpenRestartEnd(bool ev)
        {
        }

        //	初期起動がスタートした
        public void OnOpenDefaultStart(bool ev)
        {
        }
        //	初期起動での開始画面が閉じかかった
        public void OnOpenDefault(bool ev)
        {
        }

        public void OnStateWinEnd(int n)
        {
            UserDataSet.Save.mapData.result = n;
        }

        public void OnMapSceneEnd(int win)
        {
            // Clears the enemy queue in the save data when the map scene ends.
            UserDataSet.Save.mapData.ClearEnemyCue();
        }

        //	プレイヤー移動地点指定が始まる
        public void GetPlayerMovePosition()
        { }

        //　プレイヤー移動地点が指定して、カーソル移動開始
        public void OnPlayerMove(int id)
        {
            var cu = MapDataCache.Instance.UIDatas;
            cu.selectTown = MapDataCache.Instance.GetStayMapData();         // 移動前の地点
            cu.targetTown = MapDataCache.Instance.GetMapData(id);           // 移動後の地点
            // Only one warp hop is taken: the entrance is set to dominion 0 and, if it has links,
            // the target becomes its first link. Example: entrance A linking to B moves the player
            // to B, and no relay list is kept.
            if (cu.targetTown.admin == (int)MapScene2Identifier.AdminIdent.ワープ入口)          // ワープ入口です
            {
                cu.targetTown.dominion = 0;
                var arr = cu.targetTown.GetLinkList();
                if(arr.Count > 0)
                {
                    id = arr[0];
                    cu.targetTown = MapDataCache.Instance.GetMapData(id);
                }
            }
            
            // Records the resolved id, so after a warp the stay index points past the entrance.
            UserDataSet.Save.mapData.StayPlyerIndex = id;    //次の移動後の地点をプレイヤーの場所を書き換える
            cu.targetTown.dominion = 0;              //色をつける
        }
        //プレイヤー移動時のエネミー接敵
        public void OnPlayerAttack(MapData m)
        {
        }
        //プレイヤー移動時のエネミー中継地攻撃
        public void OnPlayerHeld(int id)
        {
        }
        //	敵が攻撃する対象を決める
        public void OnEnemyAttack(DataSet.UIMapData cu)
        {
        }
        //	敵がプレイヤーを包囲し始める
        public void OnEnemyHoed(DataSet.UIMapData cu)
        {
        }
        //	敵がプレイヤーを撃退させる
        public void OnEnemyDead(DataSet.UIMapData cu)
        {
        }

//----- end class -----//
    }
}
