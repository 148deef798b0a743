/*
 * Relays the map scene's event callbacks, logging each one and mostly forwarding it to the game
 * loop from FunctionSet.Instance.gameloop. Shared state is the save data in
 * UserDataSet.Save.mapData and the UI data in MapDataCache.Instance.UIDatas. OnMissionStart sets
 * the player's starting position, OnPlayerMove writes the resolved destination into
 * StayPlyerIndex, and OnTurnStart and OnReTurnStart read that index back to enable the reachable
 * targets. The OnPlayer* handlers react to what the destination holds (trap, item, enemy,
 * junction, lock) by queuing cut-in messages or changing save data.
 */
using DataSet;
using FunctionSets;
using System.Collections.Generic;
using UnityEngine;

namespace MapScene
{
    public class MapScene2Events
    {
        /// <summary>
        /// Ending reason passed to OnEndCheck, which forwards it unchanged to the game loop.
        /// </summary>
        public enum EndState
        {
            PlayerBattle	= 0,
            EnemyBattle		= 1,
            PlayerHeld		= 2,
            EnemyHeld		= 3,
            TrunEnd			= 4,
        };
//----- イベント部分 イベントが開始から終わる事に特定のMapSceneの命令を出す -----//
        private TargetDrawer    _TargetDrawer;
        private LineDrawer      _LineDrawer;

        /// <summary>
        /// Only _TargetDrawer is read, in OnTurnStart and OnReTurnStart, so it must be non-null
        /// before either is called.
        /// </summary>
        public MapScene2Events(TargetDrawer td, LineDrawer ld)
        {
            _TargetDrawer = td;
            _LineDrawer = ld;
        }

        /// <summary>
        /// The game loop is looked up on every access rather than cached, so handlers always reach
        /// whatever instance FunctionSet currently holds.
        /// </summary>
        private GameLoopEvents _gameloop { get { return FunctionSet.Instance.gameloop; } }

        //シーン読み込みが終了した
        public void OnSceneLoaded()
        {
            Debug.Log("Call OnSceneLoaded".Yellow());
        }
        //起動穴を開いた
        public void OnOpen(bool ev)
        {
            Debug.Log("Call OnOpen".Yellow());
        }
        //ミッション画面の穴を開けた
        public void OnMapSceneStart(bool ev)
        {
            Debug.Log("Call OnMapSceneStart".Yellow());
            _gameloop.OnMapSceneStart(ev);
        }
        //マップ演出が終了した
        public void OnMapSceneEnd(int win)
        {
            Debug.Log("Call OnMapSceneEnd = {0}".Params(win).Yellow());
            _gameloop.OnMapSceneEnd();
        }
        //ミッション開始
        public void OnMissionStart()
        {
            Debug.Log("Call OnMissionStart".Yellow());
            // The stay position is initialised before the game loop hears of the mission start, so
            // the loop sees a valid StayPlyerIndex.
            MapDataCache.Instance.SetStayPlayerInit();
            _gameloop.OnMissionStart();
        }
        //ターン開始時
        public void OnTurnStart()
        {
            Debug.Log("Call OnTurnStart".Yellow());
            int index = UserDataSet.Save.mapData.StayPlyerIndex;
            var md = MapDataCache.Instance.GetMapData(index);
            // Targets come from the current stay location's links as returned by
            // GetLinkListNoLock, so the player can only pick places linked to where they stand.
            _TargetDrawer.SetTargetMoveEnable(md.GetLinkListNoLock());
            _gameloop.OnTurnStart();
        }
        //ターンが終了処理に入る
        public void OnTurnEnd()
        {
            Debug.Log("Call OnTurnEnd".Yellow());
            _gameloop.OnTurnEnd();
        }
        //コンテニュー前の移動地点の再設定
        public void OnReTurnStart()
        {
            Debug.Log("Call OnReTurnStart".Yellow());
            int index = UserDataSet.Save.mapData.StayPlyerIndex;
            var md = MapDataCache.Instance.GetMapData(index);
            // Repeats the target setup of OnTurnStart without notifying the game loop, to
            // re-enable movement targets before a continue.
            _TargetDrawer.SetTargetMoveEnable(md.GetLinkListNoLock());
        }
        //再起動画面を開始した
        public void OnOpenRestartStart(bool ev)
        {
            Debug.Log("Call OnOpenRestartStart = {0}".Params(ev).Yellow());
        }
        //再起動画面を終了した
        public void OnOpenRestartEnd(bool ev)
        {
            Debug.Log("Call OnOpenRestartEnd = {0}".Params(ev).Yellow());
        }

        //戦闘開始時
        public void OnBattle()
        {
            Debug.Log("Call OnBattle".Yellow());
            _gameloop.OnBattle();
        }
        //戦闘終了時
        public void OnBattleEnd()
        {
            Debug.Log("Call OnBattleEnd".Yellow());
            _gameloop.OnBattleEnd();
        }

        //敵ターン開始時
        public void OnEnemyTurnStart()
        {
            Debug.Log("Call OnEnemyTurnStart".Yellow());
        }
        //敵ターン戦闘終了時
        public void OnEnemyTurnBattleEnd()
        {
            Debug.Log("Call OnEnemyTurnBattleEnd".Yellow());
        }
        //敵ターン終了時
        public void OnEnemyTurnEnd()
        {
            Debug.Log("Call OnEnemyTurnEnd".Yellow());
        }

        //マップチェック
        public void OnMapCheck()
        {
            Debug.Log("Call OnMapCheck".Yellow());
            _gameloop.OnMapCheck();
        }

        //エンドチェック
        public void OnEndCheck(EndState st)
        {
            Debug.Log("Call OnEndCheck = {0}".Params(st).Yellow());
            _gameloop.OnEndCheck(st);
        }
        //領地開放
        public void OnOpenCheck()
        {
            Debug.Log("Call OnOpenCheck".Yellow());
            _gameloop.OnOpenCheck();
        }
        //勝敗が決定
        public void OnStateWinEnd(int n)
        {
            Debug.Log("Call OnStateWinEnd = {0}".Params(n).Yellow());
            // The outcome is stored in the save data; nothing else happens here.
            UserDataSet.Save.mapData.result = n;
        }
        //プレイヤー移動地点指定が始まる
        public void GetPlayerMovePosition()
        {
            Debug.Log("Call GetPlayerMovePosition".Yellow());
        }
        //プレイヤー移動地点が指定して、カーソル移動開始
        public void OnPlayerMove(int id)
        {
            Debug.Log("Call OnPlayerMove = {0}".Params(id).Yellow());
            var cu = MapDataCache.Instance.UIDatas;
            cu.selectTown = MapDataCache.Instance.GetStayMapData();     //移動前の地点
            cu.targetTown = MapDataCache.Instance.GetMapData(id);       //移動後の地点
            // Follows a warp chain, up to 10 steps: each step marks the current node as player
            // dominion and, if it has links, records it in relayTown and moves to its first link.
            // The loop stops at a ワープ出口 node. Example: entrance A links to B, and B is an exit, so
            // A is marked and relayed, the target becomes B, and id ends as B's id. A node without
            // links leaves the target unchanged, so the loop runs out its 10 passes.
            if (cu.targetTown.admin == (int)MapScene2Identifier.AdminIdent.ワープ入口)
            {
                for (var i = 0; i < 10; i++)
                {
                    cu.targetTown.dominion = DataSetDef.PLYER_DOMINION;
                    var arr = cu.targetTown.GetLinkList();
                    if(arr.Count > 0)
                    {
                        cu.relayTown.Add(cu.targetTown);
                        id = arr[0];
                        cu.targetTown = MapDataCache.Instance.GetMapData(id);
                    }
                    if (cu.targetTown.admin == (int)MapScene2Identifier.AdminIdent.ワープ出口)
                        break;
                }
            }
            // id now holds the final warp destination, so the save data and the game loop both get
            // the resolved node, not the entrance.
            UserDataSet.Save.mapData.StayPlyerIndex = id;    //次の移動後の地点をプレイヤーの場所を書き換える
            // The backup is built before the dominion is overwritten on the next line, so it keeps
            // the destination's earlier state.
            cu.backupTown = new MapData(cu.targetTown);      //元に戻せるように
            cu.targetTown.dominion = DataSetDef.PLYER_DOMINION;              //色をつける

            Debug.Log("id = {0} -> {1}".Params(cu.selectTown.id, cu.targetTown.id));

            _gameloop.OnPlayerMove(id);
        }
        //プレイヤー移動時のトラップ
        public void OnPlayerTrap(MapData m)
        {
            Debug.Log("Call OnPlayerTrap = {0}".Params(m.id).Yellow());
            // Trailing semicolons are stripped so the option string can serve as a text key;
            // "_dam" is appended to look up the trap message.
            string txt_id = m.option.TrimEnd(';');

            var text = CoreSystem.TextResource.Get("scene_map2", txt_id + "_dam", false);
            var button = text + ",3";
            InformationCutinControl.QueueInfo(2, button, "cut1");

            _gameloop.OnPlayerTrap(txt_id);
        }
        //プレイヤー移動時のアイテム入手
        public void OnPlayerGetItem(MapData m)
        {
            Debug.Log("Call OnPlayerGetItem = {0}".Params(m.id).Yellow());
            // Only a code that is non-empty after normalising triggers the lottery; otherwise
            // nothing is queued. The lottery gets the raw code, not the normalised one.
            string box = MapDataUtility.OptionParseNormalize(m.code );
            if (!string.IsNullOrEmpty(box))
            {
                var a = _gameloop.GetItemDataLottery(m.code);
                // The result array must have at least five entries: [0] picks the crest or box
                // message, [3] and [2] fill the text, and [4] is appended after "itemresource@".
                string f = a[0].Contains("crest") ? "getcrest1" : "getbox1";
                var text = CoreSystem.TextResource.Get("scene_map2", f, false);
                text = string.Format(text, a[3], a[2]);
                var button = string.Format("{0},3,{1}@{2}", text, "itemresource", a[4]);
                InformationCutinControl.QueueInfo(2, button, "cut2");
            }
        }
        /// <summary>
        /// Picks a random front-row character whose current HP is not zero and sets its voice
        /// select to 0 or 1, since Unity's integer Random.Range excludes the maximum. If no
        /// character qualifies, a new empty VoicesData is returned. The log line reads treasure[0]
        /// and [1], so each voices entry needs two treasures.
        /// </summary>
        public StatusData.VoicesData GetPlayerVoices()
        {
            var dul = new StatusJunctionFunction();
            var spl = dul.GetCharaStatusListFront();         //キャラステータス配列の取得
            var list = new List<StatusData>();
            for (int i = 0; i < spl.Count; i++)
            {
                if (spl[i] != null && spl[i].hp.now != 0)
                    list.Add(spl[i]);
            }
            if(list.Count > 0)
            {
                var n = Random.Range(0, list.Count);
                list[n].voices.select = Random.Range(0, 2);        //1in2で申請する
                Debug.Log("Call GetPlayerVoices = {0}:{1} {2}:{3}".Params(n, list[n].voices.select, list[n].voices.treasure[0], list[n].voices.treasure[1]).Yellow());
                return list[n].voices;
            }
            return new StatusData.VoicesData();
        }
        //プレイヤーキャンプ実行時
        public void OnPlayerCamp(MapData m)
        {
            Debug.Log("Call OnPlayerCamp = {0}".Params(m.id).Yellow());

            _gameloop.OnMapSceneCamp();
        }

        //プレイヤー移動時のエネミー接敵
        public void OnPlayerAttack(MapData m)
        {
            Debug.LogFormat("Call OnPlayerAttack = {0}".Yellow(), m.id);
            var tl = new StatusJunctionFunction();
            // The party adjustment runs before the enemy lottery, so it happens before the game
            // loop gets the enemy data.
            tl.ZeroPartyToMoveChara2();
            var em = _gameloop.GetEnemyDataLottery(m.corps, m.corpp);
            // The log reads corps[0] to corps[2], so corps needs at least three entries.
            Debug.LogFormat("em = {0} m = {1}:{2}:{3}".Yellow(), em, m.corps[0], m.corps[1], m.corps[2]);
            _gameloop.SetEnemyData(em, false);
        }
        //プレイヤー移動時の仲間加入
        public void OnPlayerJunction(MapData m)
        {
            Debug.LogFormat("Call OnPlayerJunction = {0}".Yellow(), m.id);
            // Each parsed option entry is a pair, applied to the save's headData through
            // SetGroupOption.
            var arr = MapDataUtility.OptionParse(m.option);
            for (int i = 0; i < arr.Count; i++)
            {
                MapDataUtility.SetGroupOption(UserDataSet.Save.mapData.headData, arr[i][0], arr[i][1]);
            }
        }
        //プレイヤー移動時のロック解放
        public void OnPlayerMoveLock(MapData m)
        {
            Debug.LogFormat("Call OnPlayerMoveLock = {0}".Yellow(), m.id);
            // The node is handed as is to the game loop, which does the unlocking.
            _gameloop.SetLinkUnLockBaseItem(m);
        }
        //プレイヤー移動時のゲート操作
        public void OnPlayerMoveKey(MapData m)
        {
            Debug.LogFormat("Call OnPlayerMoveKey = {0}".Yellow(), m.id);
        }
    };
}
