/*
 * Prepares shared state before the root manager enters a scene node. Each handler tagged with
 * RootManagerSceneTypeAttribute pairs a scene type with a name and a Unity scene, reads the node's
 * option strings, and writes the result into static fields of scene controllers or into the shared
 * advDataControlUser from GameDataSaveSet.Instance. OnNodePreEvent releases the ADV locks ahead of
 * a node unless that node stays inside the ADV or movie flow. The ADV handlers differ in where the
 * script file name comes from and which save, skip and jump locks they leave set. The battle and
 * RPG handlers return 1 at once in ADV mode.
 */
using UnityEngine;
using CoreSystem.AdvSystem;

namespace CoreSystem.RootManager
{
    public class DefaultRootClass : RootManagerEventBase
    {
        public DefaultRootClass()
        {

        }

        /// <summary>
        /// 今使っていません。
        /// 3か4
        /// </summary>
        /// <returns></returns>
        public int Setinitialize()
        {
            Debug.Log("Setinitialize= " + _savenode.currentNode.guid);
            return 0;
        }

        /// <summary>
        /// このイベントは最初のノードが呼ばれる前に呼ばれます
        /// </summary>
        /// <returns></returns>
        public int OnNodePreEvent()
        {
            //モード確認
            if (UserDataSet.Save.gameData.gameMode == GameMode.Adv)
            {
                // ADVモードの場合
                if (
                        _savenode.loadSceneName.Contains("AdvViews") == false &&
                        _savenode.loadSceneName.Contains("MoviePlay") == false &&
                        _savenode.NodeName.Contains("SubStart") == false && 
                        _savenode.NodeName.Contains("SubEnd") == false &&
                        _node.sceneType != CoreSystem.RootManager.RootSceneMenu.Slg &&
                        _node.sceneType != CoreSystem.RootManager.RootSceneMenu.Battle &&
                        _node.sceneType != CoreSystem.RootManager.RootSceneMenu.Rpg
                    )
                {
                    // AdvViewsに移行する以外はロックを解除
                    GameDataSaveSet.Instance.advDataControlUser.SetLockRelease();
                }
            }
            else
            {
                // 通常（ゲーム）モードの場合
                if (
                        _savenode.loadSceneName.Contains("AdvViews") == false &&
                        _savenode.loadSceneName.Contains("MoviePlay") == false &&
                        _savenode.NodeName.Contains("SubStart") == false && 
                        _savenode.NodeName.Contains("SubEnd") == false
                    )
                {
                    // AdvViewsに移行する以外はロックを解除
                    GameDataSaveSet.Instance.advDataControlUser.SetLockRelease();
                }
            }

            
            // By this point the ADV lock has been released unless one of these holds: the load
            // scene contains AdvViews or MoviePlay, the node name contains SubStart or SubEnd, or,
            // in ADV mode only, the node is an Slg, Battle or Rpg scene. For example, a Battle
            // node with load scene BattleScene keeps the lock in ADV mode but has it released in
            // game mode.
            Debug.Log("OnNodePreEvent= " + _savenode.currentNode.guid);
            return 0;
        }

        [RootManagerSceneTypeAttribute(RootSceneMenu.Title, "Title", "TitleScene")]
        public int SetTitleStarter()
        {
            return 0;
        }


        /// <summary>
        /// Starts the ADV scene from the node options: _option[0] is the script file and _option[1]
        /// is an optional jump label.
        /// </summary>
        [RootManagerSceneTypeAttribute(RootSceneMenu.Avg, "Adv", "AdvViews")]
        public int SetAvgStarter()
        {
            AdvDataControlUser controlData = GameDataSaveSet.Instance.advDataControlUser;

            //ADVモード初期設定
            controlData.advMode = CoreSystem.AdvSystem.AdvMode.normal;
            // All three locks are cleared on every entry, whether or not options are present.
            controlData.LockSaveLoad = false;
            controlData.LockSkip = false;
            controlData.LockJump = false;
            Debug.Log("controlData.jumpfile= " + controlData.jumpfile);
            Debug.Log("controlData.jumplabel= " + controlData.jumplabel);
            // An empty or missing entry leaves the earlier filename or jumplabel in place. For
            // example, options {"A", ""} set filename to A and keep the previous jumplabel.
            if (_option != null && _option.Length > 0)
            {
                if (string.IsNullOrEmpty(_option[0])==false)
                {
                    //ファイル名
                    controlData.filename = _option[0];
                }
                if (_option.Length > 1 && string.IsNullOrEmpty(_option[1])==false)
                {
                    controlData.jumplabel = _option[1];
                }

                //※ロード時の特設
                //ゲームデータから復帰場合の前データ使用フラグ
                GameDataSaveSet.Instance.advDataControlUser.isLoaded = GameDatas.isLoaded;
                // isLoaded and indexNum are only updated when at least one option exists, and a
                // restored game keeps its stored indexNum rather than starting from 0.
                if (!GameDatas.isLoaded)
				{ //初めからはstarttextarrayの0行
                    controlData.indexNum = 0;

                }
            }

            return 0;
        }


        /// <summary>
        /// Takes the script file name from the node's own Name instead of the options, and updates
        /// isLoaded and indexNum on every call.
        /// </summary>
        [RootManagerSceneTypeAttribute(RootSceneMenu.AvgName, "AdvName", "AdvViews")]
        public int SetAvgStarterName()
        {
            AdvDataControlUser controlData = GameDataSaveSet.Instance.advDataControlUser;

            //ADVモード初期設定
            controlData.advMode = CoreSystem.AdvSystem.AdvMode.normal;
            controlData.LockSaveLoad = false;
            controlData.LockSkip = false;
            controlData.LockJump = false;

            //ファイル名
            controlData.filename = _node.Name;

            //ゲームデータから復帰場合の前データ使用フラグ
            controlData.isLoaded = GameDatas.isLoaded;
            if (GameDatas.isLoaded == false)
            { //初めからはstarttextarrayの0行
                controlData.indexNum = 0;
            }

            return 0;
        }

        /// <summary>
        /// Same as SetAvgStarterName, except that SetLockRelease runs first and the jump lock ends
        /// up on.
        /// </summary>
        [RootManagerSceneTypeAttribute(RootSceneMenu.AvgNameReset, "AdvNameReset", "AdvViews")]
        public int SetAvgStarterNameReset()
        {
            AdvDataControlUser controlData = GameDataSaveSet.Instance.advDataControlUser;

            //ADVモード初期設定
            controlData.SetLockRelease();
            controlData.advMode = CoreSystem.AdvSystem.AdvMode.normal;
            controlData.LockSaveLoad = false;
            controlData.LockSkip = false;
            // This is assigned after SetLockRelease, so the release call cannot undo it.
            controlData.LockJump = true;

            //ファイル名
            controlData.filename = _node.Name;

            //ゲームデータから復帰場合の前データ使用フラグ
            controlData.isLoaded = GameDatas.isLoaded;
            if (GameDatas.isLoaded == false)
            { //初めからはstarttextarrayの0行
                controlData.indexNum = 0;

            }

            return 0;
        }


        /// <summary>
        /// Releases the locks and sets the file from the node name, but leaves LockSaveLoad,
        /// LockSkip and LockJump as SetLockRelease left them.
        /// </summary>
        [RootManagerSceneTypeAttribute(RootSceneMenu.AvgMode, "AdvMode", "AdvViews")]
        public int SetAvgStarterMode()
        {
            AdvDataControlUser controlData = GameDataSaveSet.Instance.advDataControlUser;

            //ADVモード初期設定
            controlData.SetLockRelease();
            controlData.advMode = CoreSystem.AdvSystem.AdvMode.normal;

            //ファイル名
            controlData.filename = _node.Name;
            Debug.Log("controlData.jumpfile= " + controlData.jumpfile);
            Debug.Log("controlData.jumplabel= " + controlData.jumplabel);

            //ゲームデータから復帰場合の前データ使用フラグ
            controlData.isLoaded = GameDatas.isLoaded;
            if (GameDatas.isLoaded == false)
            { //初めからはstarttextarrayの0行
                controlData.indexNum = 0;

            }

            return 0;
        }


        [RootManagerSceneTypeAttribute(RootSceneMenu.OnSpecial, "Special", "ExtraScene")]
        public int OnSpecialStarter()
        {
            return 0;
        }

        [RootManagerSceneTypeAttribute(RootSceneMenu.OnMainMenu, "Mission", "MissionScene")]
        public int OnMainMenuStarter()
        {
            return 0;
        }

        public int onDgnStarter()
        {
            return 0;
        }

        /// <summary>
        /// 戦略マップ、ADVモードなのでここは通らない
        /// </summary>
        /// <returns></returns>
        [RootManagerSceneTypeAttribute(RootSceneMenu.Slg, "SLG", "MapScene")]
        public int OnSlgStarter()
        {
            int point = 0;
            if (_option != null && _option.Length > 0)
            {
                // int.Parse throws FormatException if the option is not a whole number.
                point = int.Parse(_option[0]);
            }

            return 0;
        }

        /// <summary>
        /// 戦闘ADVモード以外の処理
        /// </summary>
        /// <returns></returns>
        [RootManagerSceneTypeAttribute(RootSceneMenu.Battle, "Battle", "BattleScene")]
        public int OnBattleStarter()
        {
            // Returning before the option is parsed means nothing in missionData changes in ADV
            // mode.
            if (UserDataSet.Save.gameData.gameMode == GameMode.Adv)
                return 1;       //ADVモードなので抜ける

            //モードノードのオプションがあれば取得
            int point = 0;
            if (_option != null && _option.Length > 0)
            {
                // _option[0] selects the battle entry, and 0 is used when no option is given.
                point = int.Parse(_option[0]);
            }


            if (UserDataSet.Save.gameData.missionData != null)
            {
                //味方初期位置設定
                FunctionSets.StatusJunctionFunction sjf = new FunctionSets.StatusJunctionFunction();
                // The party positions are reset before the enemies are placed from the selected
                // battle.
                sjf.ZeroPartyToMoveChara2();

                //情報を初期化
                var m = UserDataSet.Save.gameData.missionData;
                // The index is stored first so the saved evbattlesIndex and the entry read next
                // always agree. The point must be a valid index into evbattles.
                m.evbattlesIndex = point;
                var Ms = m.evbattles[m.evbattlesIndex];

                //敵配置
                FunctionSet.Instance.gameloop.SetEnemyData(Ms, true);

            }


            return 0;
        }

        /// <summary>
        /// RPG
        /// </summary>
        /// <returns></returns>
        [RootManagerSceneTypeAttribute(RootSceneMenu.Rpg, "RPG", "MapScene2")]
        public int OnRpgStarter()
        {
            if (UserDataSet.Save.gameData.gameMode == GameMode.Adv)
                return 1;       //ADVモードなので抜ける


            //モードノードのオプションがあれば取得
            int point = 0;
            if (_option != null && _option.Length > 0)
            {
                point = int.Parse(_option[0]);
            }



            if (UserDataSet.Save.gameData.missionData != null)
            {
                DataSet.MissionDataSet m = UserDataSet.Save.gameData.missionData;

                //mapdatasを初期化
                if (m.mapdatasIndex != point)
                {
                    //位置情報指定マップ用(通常マップ)
                    FunctionSets.MissionJunction mj = new FunctionSets.MissionJunction();
                    // Runs only when the requested map differs from mapdatasIndex, so returning to
                    // the same map keeps its current data. For example, with index 2, option "2"
                    // skips this call and option "3" calls SetMapdata(3).
                    mj.SetMapdata(point);
                }

                Debug.LogFormat("m.mapdatasIndex = {0}",m.mapdatasIndex);

            }
            
            return 0;
        }



        /// <summary>
        /// 通常（TOP画面）モード
        /// </summary>
        /// <returns></returns>
        [RootManagerSceneTypeAttribute(RootSceneMenu.TopUser, "Town", "FrontScene")]
        public int onTopStarter()
        {
            //モードノードのオプションがあれば取得
            if (_option != null && _option.Length > 0)
            {
                // _option[0] holds three comma-separated fields, BGM, background and character.
                // For example, "bgmA, 3, 1" gives selectBGM "bgmA", selectBG 3 and selectChar 1.
                string[] options = _option[0].Split(',');

                //背景と音楽の切り替え
                SceneBottomMenuHandler.selectBGM = options[0].Trim();
                // Fewer than three fields throws IndexOutOfRangeException, and a field that is not
                // an integer throws FormatException.
                SceneBottomMenuHandler.selectBG = int.Parse(options[1].Trim());
                SceneBottomMenuHandler.selectChar = int.Parse(options[2].Trim());
            }

            return 0;
        }

        [RootManagerSceneTypeAttribute(RootSceneMenu.MissionResult, "MissionResult", "MissionResultScene")]
        public int onMissionResultStarter()
        {
            return 0;
        }


        [RootManagerSceneTypeAttribute(RootSceneMenu.Movie, "Movie", "MoviePlay")]
        public int SetMovieStarter()
        {

            if (_option.Length > 0 && _option[0] != string.Empty)
            {
                // Trailing semicolons are stripped, so "op;;" becomes "op".
                MoviePlayControl.movieName = _option[0].TrimEnd(';');   //きれいに成形して渡してあげる
            }

            // Returns 1 whenever LockJumpButton is set and 0 otherwise.
            return GameDataSaveSet.Instance.advDataControlUser.LockJumpButton == true ? 1 : 0;    //Trueは常に移動して終わらせず、スキップ
        }


        [RootManagerSceneTypeAttribute(RootSceneMenu.Splash, "Splash", "SplashScene")]
        public int SetSplashSceneStarter()
        {
            // The image and duration are only set together, when both of the first two options are
            // non-empty. Otherwise the previous static values stay.
            if (_option.Length > 1 && _option[0] != string.Empty && _option[1] != string.Empty)
            {
                SplashSceneControl.imageFile = _option[0];
                SplashSceneControl.duration = float.Parse(_option[1]);
            }

            // The sound file is independent of the image, so a splash with no third option keeps
            // whatever soundFile was set before.
            if (_option.Length > 2 && _option[2] != string.Empty)
            {
                SplashSceneControl.soundFile = _option[2];
            }

            return 0;
        }

    }
}
