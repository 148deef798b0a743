/*
 * Runs the map screen of a mission. On first open it loads the map's music and map scene, builds
 * the cache, and draws targets and links, then starts a new mission or resumes one based on the
 * saved mapstate. Player input enters through OnSelectTown, which locks input and dispatches on
 * the target town's admin code to one move routine. Most move routines finish in OnPlayerMoveEnd,
 * which ends the turn, sets mapstate to standby and starts a new turn that unlocks input; others
 * leave the map through CoreModalControl. OnClose restores MapScene2 as the active scene and
 * unloads the map scene and its bundles.
 */
namespace MapScene {
	using System;
	using UnityEngine;
	using System.Collections;
    using System.Collections.Generic;
    using UnityEngine.UI;
	using UnityEngine.Events;
	using DG.Tweening;
	using UnityEngine.SceneManagement;
	using CoreSystem;
	using CoreSystem.SoundManager;
	using static FunctionSets.StatusData;
	using UnityEngine.EventSystems;
	using DataSet;
	using UnitScene;

	public class MapScene2Control : ControlBase,IModalStartDelay,MapTargetHandlerBaseInterface
	{
		/// <summary>
		/// Static, so it keeps its value across scene reloads: it holds the name of the last BGM
		/// started, so StartMap can tell a new track from the one already playing; it is cleared
		/// when mapstate is 0.
		/// </summary>
		static string musictemp = string.Empty;

		[SerializeField]
		SceneMapBottomMenuHandler _sceneMapBottomMenuHandler;

		[SerializeField]
		CharaSideHandler _charaSide;

		MapScene2Events _mapMode;

		public bool IsEventBattle;

		public void GetMapCache()
		{

		}

		[SerializeField]
		[SetComponent("this")]
		MapScene2View _mapView;

		[SerializeField]
		[SetComponent("this")]
		TargetDrawer _TargetDrawer;

		[SerializeField]
		[SetComponent("this")]
		LineDrawer _LineDrawer;	

		[SerializeField]
		MapMove2CameraHandler _movecamera;

		[SerializeField]
		[SetComponent("MapCanvas/move")]
		MapMove2Handler _MapMoveHandler;

		[SerializeField]
		PhysicsRaycaster _PhysicsRaycaster;

		void Awake()
		{
			// Built here because OnOpen calls _mapMode first, and it needs the serialized drawers,
			// which are set by the time Awake runs.
			_mapMode = new MapScene2Events(_TargetDrawer,_LineDrawer);
			infotalk = new InfomationTalkData();
			MapDataCache.CheckInstance();
		}
			

		///////////////////////////////
		// Game Start
		///////////////////////////////   

		void Start()
		{
			// StartMap is not run from here but from OnOpen, on the first open only.
			CoreModalControl.Instance.ActiveModal(this.gameObject);
		}

		InfomationTalkData infotalk;

		/// <summary>
		/// weekTime.time indexes both headData.bgm and headData.scene, so each needs an entry for
		/// every time value; with time 2, bgm[2] and scene[2] are used.
		/// </summary>
		IEnumerator StartMap()
		{

			MissionDataSet ms = UserDataSet.Save.gameData.missionData;
			MapHeadData hd = UserDataSet.Save.mapData.headData;
			int mx = UserDataSet.Save.gameData.weekTime.time;

			if(UserDataSet.Save.mapData.mapstate == 0)
			{
				musictemp = string.Empty;
			}

			// In the enemybattle state the music step is skipped and the BGM playing now is left
			// as it is.
			if(UserDataSet.Save.mapData.mapstate != UIMapState.enemybattle)
			{
				string rec = "musicaudio/" + hd.bgm[mx];

				yield return AssetLoad.AssetBundleMount(rec);

				AudioClip ac = AssetLoad.LoadToUnMount<AudioClip>(rec);
			
				if( ac != null )
				{
					// A new track is started with mode 0; the same track as before, as on a return
					// from another screen, is passed with mode 2.
					if(musictemp!=hd.bgm[mx])
					{
						musictemp = hd.bgm[mx];
						SoundManager5.Instance.PlayBgm(ac,musictemp,0,0f);
					}
					else
					{
						SoundManager5.Instance.PlayBgm(ac,musictemp,2,0f);
					}
				}
			}

			Debug.Log("hd.scene[" + mx + "] = " + hd.scene[mx]);

			yield return AssetLoad.AssetBundleMount("maps/" + hd.scene[mx]);

			SceneManager.LoadScene(hd.scene[mx],LoadSceneMode.Additive);

			Scene scene = SceneManager.GetSceneByName( hd.scene[mx] );

			// An additive LoadScene finishes on a later frame, so this waits for isLoaded before
			// SetActiveScene, which needs a loaded scene.
			while (!scene.isLoaded)
			{
				yield return null;
			}

			SceneManager.SetActiveScene(scene);

			yield return AssetLoad.AssetBundleMount("mapdialog");


			Debug.Log("hd.talk = "+hd.talk);

			// The talk file is optional; with an empty name nothing is read into infotalk.
			if( !string.IsNullOrEmpty(hd.talk))
			{
				infotalk.ReadData( "dataset/maps/{0}".Params(hd.talk) );
			}
			_MapMoveHandler.SetLimit( hd.centerpos , hd.limitpos );

			// The cache must be filled here, before the limit base, targets and lines below read
			// from it.
			MapDataCache.Instance.SetMapDataCache(UserDataSet.Save.mapData.GetGroupEnable());

			_MapMoveHandler.SetLimitBase(MapDataCache.Instance.GetMapDataPosition());

			IsEventBattle = hd.mode==1;

			_TargetDrawer.DrawTargets(MapDataCache.Instance.GetMapData());

            List<MapData> mp = MapDataCache.Instance.GetMapData();

            // Player-owned targets are hidden, except admin 18 targets that are link-locked, which
            // stay active; an admin 18 target without a lock and a target with any other admin are
            // hidden.
            for (int i = 0; i < mp.Count; i++)
            {
                if (mp[i].dominion == DataSetDef.PLYER_DOMINION) 
                {
					if( mp[i].admin==18 )
					{
						if(!mp[i].IsLinkLock())
						{
							_TargetDrawer.GetTargetActive(mp[i].id, false);
						}
					}
					else
					{
                        _TargetDrawer.GetTargetActive(mp[i].id, false);
					}
                }
            }

            // Clicks on the map stay off until a turn start calls PhysicsLockProcess(true).
            _PhysicsRaycaster.enabled = false;

			_LineDrawer.DrawLines(MapDataCache.Instance.GetMapData());

            _mapMode.OnMapSceneStart(IsEventBattle);

			yield return new WaitForEndOfFrame();
		}

	
		///////////////////////////////
		// Game Update
		///////////////////////////////  

		void Update()
		{
		}

		///////////////////////////////
		// Scene Start
		///////////////////////////////  

		public override IEnumerator OnOpen()
		{
			// IsShow separates a reopen of an already loaded map, which only unlocks input (and
			// turns on zoom outside event battles), from a first open, which loads through
			// StartMap and then branches on mapstate.
			_mapMode.OnOpen(IsEventBattle);

			_charaSide.UpdateSetData();

			if(IsShow)							// すでに表示されていたら
			{
				OnUnlockInput();

				if(!IsEventBattle)
				{
					_MapMoveHandler.zoomStart = true;
				}
			}
			else
			{
				IsShow = true;

				SceneBottomMenuHandler.buttonMode = 1;

				Debug.Log("StartMap");

				yield return StartMap();

				// Mapstate 0 means a new mission: intro animation, standby state, opening cutin,
				// then the first turn.
				if(UserDataSet.Save.mapData.mapstate == 0)
				{
					Debug.Log("MapScene Start".Magenta());

					// ミッションスタート
					_mapMode.OnMissionStart();

					Debug.Log("OnMissionFirst");

					VoicesData vc = _mapMode.GetPlayerVoices();

					yield return _mapView.MissionFirst(vc.InDungeon);			// ミッション面スタート

					UserDataSet.Save.mapData.mapstate = UIMapState.standby;

					infotalk.SetInformationCutin("0",0,2,"cutwin");

					yield return OnTurnStart();

				}
				else
				{
					Debug.Log("MapScene ReStart".Magenta());

					// Resume paths: each plays the standby animation, sets standby, and restarts
					// the turn with OnReTurnStart; battle and adv also run OnTurnEnd first.
					switch(UserDataSet.Save.mapData.mapstate)
					{
						case UIMapState.battle :
	
							_TargetDrawer.GetTargetActive(UserDataSet.Save.mapData.StayPlyerIndex, false);

							yield return OnMissionStandby();

							yield return OnTurnEnd();

							// A battle result of -1 counts as a win and shows cutin mode 1; any
							// other result shows mode 2.
							bool wn = UserDataSet.Save.gameData.battleData.result == -1;			//勝ち・負け表示

							int mode = wn ? 1 : 2 ;

							infotalk.SetInformationCutin(UserDataSet.Save.mapData.StayPlyerIndex.ToString(),mode,2,"cutwin");

							UnityEngine.Debug.Log("UserDataSet.Save.mapData.StayPlyerIndex=" + UserDataSet.Save.mapData.StayPlyerIndex);

							UserDataSet.Save.mapData.mapstate = UIMapState.standby;

							yield return OnReTurnStart();

							// Started as a separate coroutine so OnOpen can finish while the
							// result dialog is still waiting.
							StartCoroutine(OnOpenBattleReturn(wn));

							break;

						case UIMapState.adv :

							yield return OnMissionStandby();

							yield return OnTurnEnd();

							UserDataSet.Save.mapData.mapstate = UIMapState.standby;


							yield return OnReTurnStart();

							break;

						default:

							yield return OnMissionStandby();

							UserDataSet.Save.mapData.mapstate = UIMapState.standby;

							yield return OnReTurnStart();

							break;

					}	
				}


				if(_FrontView!=null)
				{
					_FrontView.Close();
				}

				// The camera position is saved on every first open and on close.
				OnCameraPositionBackup();
			}

		}

		// バトルから戻ってきたシーンからはじまったならダイアログを管理する
		public IEnumerator OnOpenBattleReturn(bool win)
		{
			yield return new InformationCutinControl.WaitForDialogEvent();

			if(!win)
			{
				OnMapSceneEnd(0);
			}
		}

		public void UnlockProcess()
		{
			OnUnlockInput();
		}

		/// <summary>
		/// Raycasting and input are switched together: true unlocks both, false locks both.
		/// </summary>
		public void PhysicsLockProcess(bool b)
		{
			_PhysicsRaycaster.enabled = b;

			if(b)
			{
				OnUnlockInput();
			}
			else
			{
				OnlockInput();
			}
		}

		public override IEnumerator OnClose()
		{
			IsShow = false ;

			OnlockInput();

			OnCameraPositionBackup();

			// After a battle the front view is left in place; in every other state it plays its
			// close motion first.
			switch(UserDataSet.Save.mapData.mapstate)
			{
				case UIMapState.battle :
					break;

				default:
						// 表示物を戻して
					if(_FrontView!=null)
					{
						yield return _FrontView.CloseMotion(0.5f,0.0f);
					} 
					break;
			}

		
			MapHeadData hd = UserDataSet.Save.mapData.headData;
			int mx = UserDataSet.Save.gameData.weekTime.time;

			// MapScene2 is made active again before the map scene is unloaded. The scene name is
			// taken from the same weekTime.time index, so the time must match the one used when
			// the map was opened.
			Scene scene = SceneManager.GetSceneByName("MapScene2");

			SceneManager.SetActiveScene(scene);

			yield return SceneManager.UnloadSceneAsync(hd.scene[mx]);
			AssetLoad.AssetBundleUnMount("maps/"+ hd.scene[mx],false);
			AssetLoad.AssetBundleUnMount("mapdialog",false);
		}

		public override void OnKeyUpdate()
		{
		}

		public override void OnRightClick()
		{

		}

		public void OnCameraPositionBackup()
		{
			UserDataSet.Save.mapData.position = _movecamera.transform.position;
		}

		public IEnumerator OnMissionStandby()
		{
			yield return _mapView.MissionStandby();
		}

		///////////////////////////
		// Mission Win.
		///////////////////////////  

		public void OnWin()
		{
			// ミッションに勝利した

			_PhysicsRaycaster.enabled = false;

			OnlockInput();

			UserDataSet.Save.mapData.mapstate = UIMapState.standby;

			StartCoroutine(StateWinEnd(1));
		}

		public void OnLoseFunction()
		{
			// ミッションに失敗した
			_PhysicsRaycaster.enabled = false;

			OnlockInput();

			UserDataSet.Save.mapData.mapstate = UIMapState.standby;

			StartCoroutine(StateWinEnd(2));
		}

		/// <summary>
		/// Only 1 goes to the "win" node; 0, 2 and any other value go to "lose".
		/// </summary>
		public void OnMapSceneEnd(int win)
		{
			_mapMode.OnMapSceneEnd(win);

			// 現在のシーンへ戻る
			if(win == 1)
			{
				CoreModalControl.Instance.RestorModalGoNode("win");
			} 
			else
			{
				CoreModalControl.Instance.RestorModalGoNode("lose");
			}
		}

		public void OnCheckCamp()
		{
			_sceneMapBottomMenuHandler.SetMenuMode(SceneBottomMenuHandler.MenuMode.camp);
		}

		// ミッションの強制終了
		public IEnumerator StateWinEnd(int n)
		{
			Debug.Log("ミッション強制終了".Red());

			_mapMode.OnStateWinEnd(n);

			OnMapSceneEnd(n);

            yield break;

		}

		/// <summary>
		/// Clears the selection, advances the turn in _mapMode, plays any dialogs still queued on
		/// channel 2, refreshes the side panel and camp menu, and last re-enables clicks and input.
		/// </summary>
		public IEnumerator OnTurnStart()
		{
			MapDataCache.Instance.UIDatas.Reset();
			_TargetDrawer.SelectReset();


			_mapMode.OnTurnStart();

			if( InformationCutinControl.Instance.IsDialogingCount(2)>0 )
			{
				// ダイアログスキップ
				InformationCutinControl.Instance.SetDialogId(2,null);
			}

			_charaSide.UpdateSetData();

			OnCheckCamp();

			PhysicsLockProcess(true);

        	yield break;
		}

		/// <summary>
		/// Same as OnTurnStart, but calls _mapMode.OnReTurnStart for a turn resumed after the scene
		/// reopens.
		/// </summary>
		public IEnumerator OnReTurnStart()
		{
			MapDataCache.Instance.UIDatas.Reset();
			_TargetDrawer.SelectReset();

			_mapMode.OnReTurnStart();

			if( InformationCutinControl.Instance.IsDialogingCount(2)>0 )
			{
				// ダイアログスキップ
				InformationCutinControl.Instance.SetDialogId(2,null);
			}

			_charaSide.UpdateSetData();

			OnCheckCamp();

			PhysicsLockProcess(true);

			yield break;
		}

		public IEnumerator OnTurnEnd()
		{
			_mapMode.OnTurnEnd();

			// Links are redrawn after _mapMode has finished its turn-end changes.
			_LineDrawer.DrawLinesUpdate();

			yield return null;
		}

		// MapTargetHandlerBaseからの返り値
		// player is Select

		public IEnumerator OnPlayerMove()
		{
			_sceneMapBottomMenuHandler.SetMenuMode(SceneBottomMenuHandler.MenuMode.map);

			// If the town being left is player-owned, only admins 15, 18 and 3 get special
			// handling; otherwise a cutin for the target plays and the full table applies. Admin 3
			// leads to OnPlayerCamp(false) in the first case and OnPlayerCamp(true) in the second;
			// admin values not listed use the default move.
			UIMapData ui = MapDataCache.Instance.UIDatas;

			if(ui.backupTown.dominion == DataSetDef.PLYER_DOMINION)
			{
				int admin = ui.targetTown.admin;

				switch(admin)
				{
					case 15:
						yield return OnPlayerMoveWarp();
						break;

					case 18:
						yield return OnPlayerMoveLock();
						break;

					case 3:
						yield return OnPlayerCamp(false);
						break;

					default:
						yield return OnPlayerMoveDefault();
						break;
				}
			}
			else
			{
				infotalk.SetInformationCutin(ui.targetTown.id.ToString(),0,2,"cutwin");

				switch(ui.targetTown.admin)
				{
					case 0:			//自軍キャラ
					case 1:			//自軍ボス
						yield return OnPlayerMoveDefault();
						break;

					case 2:			//ゴール
						yield return OnPlayerGoal();
						break;

					case 3:
						yield return OnPlayerCamp(true);
						break;

					case 6:
					case 20:
						yield return OnPlayerContinue();
						break;

					case 4:
						yield return OnPlayerJunction();
						break;

					case 14:
						yield return OnPlayerEventAdv();
						break;

					case 17:
						yield return OnPlayerMoveKey();
						break;

					case 8:
					case 9:
						yield return OnPlayerGetCrest();
						break;

					case 10:
						yield return OnPlayerTrap();
						break;

					case 5:
					case 7:
						yield return OnPlayerAttack();
						break;

					case 12:
						yield return OnPlayerGetItem(1);
						break;

					case 13:
						yield return OnPlayerResearch();
						break;

					case 15:
					case 16:
						yield return OnPlayerMoveWarp();
						break;

					case 18:
						yield return OnPlayerMoveLock();
						break;

					case 19:
						yield return OnPlayerMoveDefaultEmb();
						break;

					case 21:
						yield return OnPlayerGetItem(0);
						break;

					default:
						yield return OnPlayerMoveDefault();
						break;
				}
			}
		}

		public IEnumerator OnPlayerMoveDefault()
		{
			Debug.Log("移動 OnPlayerMoveDefault".Red());

			yield return _mapView.PlayerMove(string.Empty);

			yield return OnPlayerMoveEnd();

		}

		public IEnumerator OnPlayerMoveDefaultEmb()
		{
			Debug.Log("移動 OnPlayerMoveDefault".Red());

			yield return _mapView.PlayerMoveEmblem();

			yield return OnPlayerMoveEnd();

		}

		public IEnumerator OnPlayerMoveWarp()
		{
			Debug.Log("ワープ OnPlayerMoveWarp".Red());

			yield return _mapView.PlayerMoveWarp();

			yield return OnPlayerMoveEnd();

		}

		/// <summary>
		/// The lock event runs in _mapMode before the unlock animation plays.
		/// </summary>
		public IEnumerator OnPlayerMoveLock()
		{
			Debug.Log("ロックエリア OnPlayerMovelock".Red());

			UIMapData ui = MapDataCache.Instance.UIDatas;

			_mapMode.OnPlayerMoveLock(ui.targetTown);

			yield return _mapView.PlayerMoveUnLock();

			yield return OnPlayerMoveEnd();

		}

		public IEnumerator OnPlayerMoveKey()
		{
			Debug.Log("ロック解除 OnPlayerMoveKey".Red());

			UIMapData ui = MapDataCache.Instance.UIDatas;

			_mapMode.OnPlayerMoveKey(ui.targetTown);

			VoicesData vc = _mapMode.GetPlayerVoices();

			yield return _mapView.PlayerMoveKey(vc.Events);

			yield return OnPlayerMoveEnd();

		}

		/// <summary>
		/// Shared end of most moves: it checks for an end state, ends the turn, clears UI data,
		/// sets standby and starts a new turn, which unlocks input.
		/// </summary>
		public IEnumerator OnPlayerMoveEnd()
		{
			Debug.Log("移動終了 OnPlayerMoveEnd".Red());

			_mapMode.OnEndCheck(MapScene2Events.EndState.PlayerHeld);

			// WINのチェック
			yield return OnTurnEnd();

			MapDataCache.Instance.UIDatas.Reset();

			UserDataSet.Save.mapData.mapstate = UIMapState.standby;

			yield return OnTurnStart();
		}

		// エンブレムに到着（ホログラム切れる）
		public IEnumerator OnPlayerGoal()
		{
			Debug.Log("最終地点 OnPlayerReach".Red());

			VoicesData vc = _mapMode.GetPlayerVoices();

			yield return _mapView.PlayerMoveEmblem();

			// 関係ないターゲットをはずす

			MapDataCache.Instance.UIDatas.Reset();
			_TargetDrawer.SelectReset();

			string ms = string.Format("null,5,mapdialog@logbg_cleared,voiceaudio/{0}", vc.Goal);
			
			InformationCutinControl.QueueInfo(2, ms,"cutfix");

			InformationCutinControl.Instance.SetDialogId(2,null);

			yield return new InformationCutinControl.WaitForDialogEvent();

			OnMapSceneEnd(1);
		}

		// コンテニュー
		public IEnumerator OnPlayerContinue()
		{
			Debug.Log("コンテニュー OnPlayerReach".Red());

			yield return _mapView.PlayerMove(string.Empty);

			// 関係ないターゲットをはずす

			MapDataCache.Instance.UIDatas.Reset();
			_TargetDrawer.SelectReset();

			if( InformationCutinControl.Instance.IsDialogingCount(2)>0 )
			{
				// ダイアログスキップ
				InformationCutinControl.Instance.SetDialogId(2,null);

				yield return new InformationCutinControl.WaitForDialogEvent();
			}

			// With debugSwitch[21] set, MapScene2 is reloaded instead of ending the mission.
			if(GameDatas.debugSwitch[21])
			{
				CoreModalControl.Instance.RestorModalGoScene("MapScene2");
			}
			else
			{
				OnMapSceneEnd(1);
			}
		}	

		public IEnumerator OnPlayerEventAdv()
		{
			Debug.Log("ADVシーン OnPlayerEventAdv".Red());

			yield return _mapView.PlayerMoveEmblem();


			// Set before leaving, so on return OnOpen takes the adv branch.
			UserDataSet.Save.mapData.mapstate = UIMapState.adv;

			UIMapData ui = MapDataCache.Instance.UIDatas;

			if(GameDatas.debugSwitch[21])
			{
				CoreModalControl.Instance.RestorModalGoScene("MapScene2");
			}
			else
			{
				if(!string.IsNullOrEmpty(ui.targetTown.option))
				{
					// Trailing semicolons are trimmed from option before it is used as a node
					// name, so "adv01;" becomes "adv01".
					CoreModalControl.Instance.RestorModalGoNode(ui.targetTown.option.TrimEnd(';'));
				}
			}

			yield break;
		}

		public IEnumerator OnPlayerTrap()
		{
			Debug.Log("罠 OnPlayerTrap".Red());

			UIMapData ui = MapDataCache.Instance.UIDatas;


			_mapMode.OnPlayerTrap(ui.targetTown);

			yield return _mapView.PlayerMoveTrap();

			yield return OnPlayerMoveEnd();
		}

		public IEnumerator OnPlayerResearch()
		{
			Debug.Log("調べる OnPlayerResearch".Red());

			UIMapData ui = MapDataCache.Instance.UIDatas;

			// Research uses the same item event as a box pickup.
			_mapMode.OnPlayerGetItem(ui.targetTown);


			VoicesData dv = _mapMode.GetPlayerVoices();

			yield return _mapView.PlayerMoveResearch(dv.Events);

			yield return OnPlayerMoveEnd();

		}

		public IEnumerator OnPlayerGetItem(int n)
		{
			Debug.Log("アイテム取得 OnPlayerGetItem".Red());

			UIMapData ui = MapDataCache.Instance.UIDatas;

			_mapMode.OnPlayerGetItem(ui.targetTown);

			VoicesData dv = _mapMode.GetPlayerVoices();

			// Admin 12 opens the box in mode 1 and admin 21 in mode 0; crests use mode 2 with no
			// voice.
			yield return _mapView.PlayerMoveBox(dv.Treasure,n);

			yield return OnPlayerMoveEnd();

		}

		public IEnumerator OnPlayerGetCrest()
		{
			Debug.Log("クレスト取得 OnPlayerGetCrest".Red());

			UIMapData ui = MapDataCache.Instance.UIDatas;

			_mapMode.OnPlayerGetItem(ui.targetTown);

			yield return _mapView.PlayerMoveBox(null,2);

			yield return OnPlayerMoveEnd();
		}

		public IEnumerator OnPlayerCamp(bool b)
		{
			Debug.Log("キャンプ OnPlayerCamp".Red());


			UIMapData ui = MapDataCache.Instance.UIDatas;

			VoicesData dv = _mapMode.GetPlayerVoices();

			// Unlike the other events, the camp event runs in _mapMode only after the animation.
			yield return _mapView.PlayerMoveCamp(b,dv.Camp);

			_mapMode.OnPlayerCamp(ui.targetTown);

			yield return OnPlayerMoveEnd();

		}

		public IEnumerator OnPlayerAttack()
		{
			Debug.Log("味方戦闘 OnPlayerAttack".Red());

			UIMapData ui = MapDataCache.Instance.UIDatas;

			_mapMode.OnPlayerAttack(ui.targetTown);

			// Set before leaving, so on return OnOpen takes the battle branch and OnClose skips
			// the front-view motion.
			UserDataSet.Save.mapData.mapstate = UIMapState.battle;

			yield return _mapView.PlayerAttackMove();

			// ブーストダイアログ
			if( InformationCutinControl.Instance.IsDialogingCount(2)>0 )
			{
				// ダイアログスキップ
				InformationCutinControl.Instance.SetDialogId(2,null);

				yield return new InformationCutinControl.WaitForDialogEvent();
			}


			yield return _mapView.PlayerAttack();

			// With debugSwitch[20] set, a test battle scene loads; otherwise option picks the
			// node, and BattleScene is the fallback.
			if(GameDatas.debugSwitch[20])
			{
				CoreModalControl.Instance.RestorModalGoScene("battleDammyScene");
			}
			else
			{
				if(!string.IsNullOrEmpty(ui.targetTown.option))
				{
					CoreModalControl.Instance.RestorModalGoNode(ui.targetTown.option.TrimEnd(';'));
				}
				else
				{
					CoreModalControl.Instance.RestorModalGoScene("BattleScene");
				}
			}

		}

		public IEnumerator OnPlayerJunction()
		{
			Debug.Log("ジャンクション OnPlayerJunction".Red());
			
			VoicesData dv = _mapMode.GetPlayerVoices();

			yield return _mapView.PlayerMoveEmblem();

			// The reload state sends the reopened map to the default resume branch, which skips
			// OnTurnEnd.
			UserDataSet.Save.mapData.mapstate = UIMapState.reload;
			UIMapData ui = MapDataCache.Instance.UIDatas;

			_mapMode.OnPlayerJunction(ui.targetTown);

			CoreModalControl.Instance.RestorModalGoScene("MapScene2");

		}

		public void OnSelectTown(int id)
		{
			Debug.Log("OnSelectTown = "+id);

			UIMapData ui = MapDataCache.Instance.UIDatas;

			// _mapMode is told of the choice before the move starts, and clicks and input are
			// locked so no second pick can start another move before the turn ends.
			_mapMode.OnPlayerMove(id);

			_TargetDrawer.SelectReset();

			PhysicsLockProcess(false);

			StartCoroutine(OnPlayerMove());

		}

		public void OnHideTown(PointerEventData ev)
		{
		}

		public void OnShowTown(int id)
		{
		}

		public void OnSelectUnit(int id,int n)
		{
		}

		public void OnShowUnit(int id,int n)
		{
		}

		public void OnHideUnit()
		{
		}
	}
}
