/*
 * Runs at execution order -50, so its Awake comes before that of scripts with default order. Awake
 * adds the asset loader and sound manager, sets logging and the load screen, and picks the text
 * language. Start locks rotation to portrait and launches the Startup coroutine. When _start is
 * set, Startup fades a black cover off the logo, creates GameDatas if none exists, and waits for
 * Caching. It then sets the storage mode, runs the user data's MoundAsset and calls ProcessInit.
 * Next it holds for the rest of the logo time and fades the cover back in. Finally it starts the
 * RootManager with reflected event classes, or, with no RootManager, runs the modal pre-mount and
 * starts the modal.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem
{
	/// <summary>
	/// ManagerGroupで実行させるのが主な目的の
	/// ゲームが起動するのに必要な情報を集める
	/// </summary>
	[AddComponentMenu("Core/GameStarter")]
	[DefaultExecutionOrder(-50)]
	public class GameStarter : CoreMonoBehaviour
	{
		[SerializeField,SetComponent("this")]
		CoreModalControl _modal;

		[SerializeField]
		CoreSystem.RootManager.RootManager _root;

		/// <summary>
		/// スタート
		/// </summary>
		[SerializeField]
		private bool _start;

		/// <summary>
		/// Passed with _Url to AssetLoad.SetStorageMode once Caching is ready.
		/// </summary>
		[SerializeField]
		private bool _NetworkMode;
		[SerializeField]
		private string _Url = string.Empty;

		/// <summary>
		/// Minimum seconds between the end of the first fade and the closing fade. The timer is
		/// started with one second more.
		/// </summary>
		[SerializeField]
		private float _logoTime;

		[SerializeField]
		private Image _logoImage;

		[SerializeField]
		private bool _LoadScreen = true;

		[SerializeField]
		private CenterBar _timer;

		/// <summary>
		/// Saved to PlayerPrefs only when _start is set. Otherwise the stored value, or "jp", is
		/// used.
		/// </summary>
		[SerializeField]
		private string _lang;

		/// <summary>
		/// スタート時間
		/// </summary>
		private float starttime;


		/// <summary>
		/// 終了時に呼ばれる
		/// </summary>
		private void OnDisable()
		{
		}
		private void OnDestroy()
		{
		}

		// Awakeはインスタンスが生成された時に呼ばれる
		private void Awake()
		{
			Debug.Log("GameStarter.Awake".Magenta());
			FullScreenSet.Check();

			// Starts fully opaque black, so the first DOFade(0) reveals what lies behind the
			// image.
			if (_logoImage != null) { _logoImage.color = new Color(0, 0, 0, 1); }

			AssetLoad.AddAssetLoad();
			SoundManager.SoundManager5.AddSoundManager();


			if (_start)
			{
				// The load screen and logging are on only in debug builds with _LoadScreen set.
				// Every other _start run turns Unity logging off.
				if (_LoadScreen && Debug.isDebugBuild )
				{
					LoadScreen.AddLoadScreen();
					Debug.logger.logEnabled = true ;
				}
				else
				{
					Debug.logger.logEnabled = false ;
				}

				PlayerPrefs.SetString("CoreSystem_LanguageMode", _lang);
			}

			// Falls back to "jp" when no language has ever been stored.
			string mode = "jp";
			if (PlayerPrefs.HasKey("CoreSystem_LanguageMode"))
			{
				mode = PlayerPrefs.GetString("CoreSystem_LanguageMode");
			}
			TextResource.Initialize(mode);
		}

		// 更新が開始される直前に実行されます
		// ゲームデータの作成・取り込み
		void Start()
		{
			// スクリーン回転を有効にする
			Screen.autorotateToPortrait = true ;

			// With AutoRotation, only upright portrait stays allowed.
			Screen.autorotateToLandscapeLeft = false ;
			Screen.autorotateToLandscapeRight = false ;
			Screen.autorotateToPortraitUpsideDown = false ;
			Screen.orientation = ScreenOrientation.AutoRotation ;

			if ( _timer != null)
			{
				_timer.Start( _logoTime +1 ) ;
			}

			AssetLoad.UnloadAssetDBProcesas();

			// UnityのコルーチンはGameObjectの起動などを待つことができる
			StartCoroutine(Startup());
		}


		/// <summary>
		/// 起動待ち
		/// </summary>
		/// <returns></returns>
		private IEnumerator Startup()
		{
			Debug.Log("GameStarter.Start".Magenta());
			if (_start)
			{
				if ( _logoImage != null)
				{
					yield return _logoImage.DOFade(0, 1.0f).SetEase(Ease.Linear).WaitForCompletion();
					// The logo hold is measured from here. Without an image, starttime stays 0 and
					// the hold below is skipped.
					starttime = Time.time ;
				}

				if (GameDatas.Instance == null)
				{
					Debug.Log("GameStarter.GameDatas.Instance".Cyan());
					// GameDatas is created once. Later runs reuse the existing instance.
					GameDatas.GetInstance(new GameDataSystem(new SystemDataSet()), new GameDataValue(GameDataSaveSet.GetInstance()));
				}

				Debug.Log("GameDatas.userDataSet.Awake".Cyan());
				// The order matters: user Awake, GameDatasInit, the Caching wait, storage mode,
				// MoundAsset, then ProcessInit. Asset mounting needs the storage mode set first.
				GameDataSaveSet.GetInstance().datas.userDataSet.Awake();

				GameDatas.Instance.GameDatasInit();

				// Polled every frame until the cache system reports ready.
				yield return new WaitWhile(() => { return Caching.ready == false; });
				Debug.Log("GameStarter.Caching.ready= " + Caching.ready);
				AssetLoad.SetStorageMode(_NetworkMode, _Url);

				Debug.Log("GameDatas.userDataSet.MoundAsset".Cyan());
				yield return GameDataSaveSet.GetInstance().datas.userDataSet.MoundAsset();

				Debug.Log("GameDatas.userDataSet.Start".Cyan());
				GameDatas.Instance.ProcessInit();
				Debug.Log("GameDatas.Ready".Magenta());
			}

			if (_logoImage != null)
			{
				// Example: with _logoTime 3 and the first fade ending at 1.2s, this waits until
				// Time.time reaches 4.2. If _start is off, starttime is 0 and the hold counts from
				// game start.
				yield return new WaitWhile(() => { return (Time.time - starttime) < _logoTime; });
				yield return _logoImage.DOFade(1, 0.5f).SetEase(Ease.Linear).WaitForCompletion();
			}

			if (_root != null)
			{
				Debug.Log("RootManager.Load");
				string name = "nodedatas";

				RootManager.RootManagerDatas rmdatas = RootManager.RootManager.Instance.ReadData( name );
				Debug.Log("RootManager.Start".Magenta());

				// Uses the project's DefaultNodeEventClass when it can be found, and the base
				// RootManagerEvent otherwise.
				System.Type type = System.Type.GetType("CoreSystem.RootManager.DefaultNodeEventClass");
				RootManager.RootManagerEvent eventData = null;
				if (type != null)
				{
					eventData = (System.Activator.CreateInstance(type)) as RootManager.RootManagerEvent;
				}
				else
				{
					eventData = new RootManager.RootManagerEvent();
				}
				_root.StartRootManager(rmdatas, eventData, new RootManager.DefaultRootClass() , SetClassData() );
			}
			else
			{
				// Without a RootManager, the modal control pre-mounts its assets before it starts.
				yield return CoreModalControl.Instance.PreMountLoad();
				CoreModalControl.Instance.StartModal();
			}
		}

		void Update()
		{
		}


		/// <summary>
		/// Scans every type in every loaded assembly and creates, with its parameterless
		/// constructor, each one carrying RootManagerEventAttribute (inherited too). The cast
		/// throws if such a type is not an EventClassBase. The HashSet drops instances that compare
		/// equal.
		/// </summary>
		public HashSet<EventClassBase> SetClassData()
		{
			HashSet < EventClassBase > hash = new HashSet<EventClassBase>() ;
			Assembly[] Assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly assembly1 in Assemblies)
			{
				foreach (System.Type type in assembly1.GetTypes())
				{
					if (type.GetCustomAttributes(typeof(RootManager.RootManagerEventAttribute), true).Length == 0)
					{
						continue;
					}
					hash.Add( (EventClassBase)System.Activator.CreateInstance(type) ) ;
				}
			}
			Debug.Log("SetClassData= " + hash.Count );
			return hash;
		}

		#region 型キャストメソッド

		/// <summary>
		/// FindObjectsOfType returns only active objects, so inactive components that implement T
		/// are not included.
		/// </summary>
		public T[] FindObjectOfInterfaces<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (var find in FindObjectsOfType<MonoBehaviour>())
			{
				var i = find as T;
				if (i != null)
				{
					list.Add(i);
				}
			}
			return list.ToArray(); ;
		}
		#endregion 型キャストメソッド
	}
}
