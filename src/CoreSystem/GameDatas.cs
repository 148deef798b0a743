/*
 * Coordinates the shared system file and per-slot user saves through two injected interfaces:
 * IGameDataSystem handles the system file, while the IGameDataValue object, which must also
 * implement IGameDataSystem or slot saving and loading throws InvalidCastException, prepares,
 * writes and restores user data. savedataList caches each slot's header and thumbnail. Loading a
 * slot or recalling the stored backup flags isLoaded and restarts the route manager at process 1.
 * GetInstance must first be called with the real implementations, since later calls ignore their
 * arguments.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;

namespace CoreSystem
{
	/// <summary>
	/// 汎用セーブデータの読み書き
	/// </summary>
	public interface IGameDataSystem
	{
		void LoadData(string name);
		void SaveData(string name);
		void SaveData(string name, bool d);
		void SaveDataPf(string name, bool d);
	}

	/// <summary>
	/// ユーザーセーブデータの読み書き
	/// </summary>
	public interface IGameDataValue
	{
		void Start();
		void Loaded(bool load);
		void ClearFlags();
		void SetAttach(string name, object att, byte[] sp);
		object GetAttach();
		void SetSaveInfomationData(object at, bool pt);
		void Stor();
		void Restor();
		object GetSaveDataAttach(string filename);
	}

	/// <summary>
	/// セーブデータの器
	/// </summary>
	[DataContract]
	public class GameDatasData<T> where T : class
	{
		[DataMember]
		public T saves;

		public void LoadData(string name)
		{
			saves = BinaryLoad.ReadToJsonSave<T>(name);
		}

		public void SaveData(string name)
		{
			SaveData(name, false);
		}

		public void SaveData(string name, bool d)
		{
			BinaryLoad.WriteToJsonSave(saves, name);
		}

		public void SaveDataPf(string name, bool d)
		{
			BinaryLoad.SetPlayerPrefs(name, saves);
		}
	}

	/// <summary>
	/// ゲームデータ管理 (汎用データとユーザーデータ、セーブスロット)
	/// </summary>
	public class GameDatas
	{
		/// <summary>
		/// セーブスロット数 (クイック0 + 11ページ x 10)
		/// </summary>
		public const int SaveDataMax = 111;

		const string SystemFile = "systemdata.dat";

		public class SaveLoadAttach
		{
			public object datas;
			public byte[] image;

			public SaveLoadAttach(object d, byte[] img)
			{
				datas = d;
				image = img;
			}
		}

		public static GameDatas Instance { get; private set; }

		public static bool isLoaded = false;
		public static int debugLevel = 0;
		/// <summary>
		/// Valid indexes are 0 to 31; any other number passed to the switch setters throws
		/// IndexOutOfRangeException.
		/// </summary>
		public static bool[] debugSwitch = new bool[32];
		public static DateTime startPlayTimes = DateTime.Now;
		public static long gamePlayTimes = 0;

		public static void SetDebugSwitch(int n, bool b)
		{
			debugSwitch[n] = b;
		}

		public static void SetDebugSwitchReverse(int n)
		{
			debugSwitch[n] = !debugSwitch[n];
		}

		readonly IGameDataSystem _system;
		readonly IGameDataValue _value;

		public string gameVersion = Application.version;
		public string systemVersion = Application.unityVersion;
		public string AppendVersion = string.Empty;

		public SaveLoadAttach[] savedataList = new SaveLoadAttach[SaveDataMax];

		GameDatas(IGameDataSystem sys, IGameDataValue val)
		{
			_system = sys;
			_value = val;
		}

		public static GameDatas GetInstance(IGameDataSystem sys, IGameDataValue val)
		{
			if (Instance == null)
			{
				Instance = new GameDatas(sys, val);
			}
			return Instance;
		}

		/// <summary>
		/// 汎用データの読み込み
		/// </summary>
		public void GameDatasInit()
		{
			BinaryLoad.CreateSaveDirectory();
			string path = BinaryLoad.GetSavePath(SystemFile);
			if (BinaryLoad.CheckData(path))
			{
				// A failed load of the system file is logged as a warning instead of stopping
				// start-up.
				try
				{
					_system.LoadData(path);
				}
				catch (Exception e)
				{
					Debug.LogWarning("システムデータの破損(" + path + ")" + e);
				}
			}
			startPlayTimes = DateTime.Now;
			gamePlayTimes = 0;
		}

		/// <summary>
		/// ユーザーデータの開始
		/// </summary>
		public void ProcessInit()
		{
			_value.Start();
		}

		public void SaveSystemDatas()
		{
			BinaryLoad.CreateSaveDirectory();
			_system.SaveData(BinaryLoad.GetSavePath(SystemFile));
		}

		public void SaveUserDatas(int no, Texture2D shot)
		{
			SaveUserDatas(no, shot == null ? null : shot.EncodeToPNG());
		}

		void SaveUserDatas(int no, byte[] image)
		{
			BinaryLoad.CreateSaveDirectory();
			// The attachment is filled with save information, then attached with the product name
			// and the PNG thumbnail (or null) before the slot file is written.
			object at = _value.GetAttach();
			_value.SetSaveInfomationData(at, false);
			_value.SetAttach(Application.productName, at, image);
			((IGameDataSystem)_value).SaveData(BinaryLoad.GetSaveUserPath(no));
		}

		/// <summary>
		/// サムネイルをファイルから読んでセーブ (オートセーブ)
		/// </summary>
		public void SaveUserDatasCall(int no, string thumpath)
		{
			// Resources.Load expects a path without extension, e.g. "thumb/auto.png" becomes
			// "thumb/auto"; if no texture is found the slot is saved without a thumbnail.
			string fn = Path.ChangeExtension(thumpath, null);
			Texture2D tex = Resources.Load<Texture2D>(fn);
			SaveUserDatas(no, tex);
			saveloadUserCheckAdd(no);
			SaveSystemDatas();
		}

		public void saveloadUserCheckAdd(int no)
		{
			// Refreshes only this slot's header and records it as the newest user save; the
			// options themselves are not written here.
			savedataList[no] = (SaveLoadAttach)_value.GetSaveDataAttach(BinaryLoad.GetSaveUserPath(no));
			OptionSaveSet.Save.newUserNo = no;
		}

		/// <summary>
		/// 全スロットのセーブ情報を読む
		/// </summary>
		public void SaveloadUserCheckAll()
		{
			for (int i = 0; i < savedataList.Length; i++)
			{
				string path = BinaryLoad.GetSaveUserPath(i);
				// Slots without a file get null, which LoadProcess treats as empty.
				savedataList[i] = BinaryLoad.CheckData(path) ? (SaveLoadAttach)_value.GetSaveDataAttach(path) : null;
			}
		}

		/// <summary>
		/// スロットのデータを読み込んでそのノードから再開する
		/// </summary>
		public void LoadProcess(int no)
		{
			string path = BinaryLoad.GetSaveUserPath(no);
			// The header table must already be filled by SaveloadUserCheckAll or
			// saveloadUserCheckAdd; an empty entry or a missing file only logs a warning.
			if (savedataList[no] == null || !BinaryLoad.CheckData(path))
			{
				Debug.LogWarning("LoadProcess: no save data in slot " + no);
				return;
			}
			((IGameDataSystem)_value).LoadData(path);
			// Play time resumes from the slot header, whose data must be a UserSavedataAttach.
			gamePlayTimes = ((UserSavedataAttach)savedataList[no].datas).playTime;
			startPlayTimes = DateTime.Now;
			_value.Loaded(true);
			Restart();
		}

		/// <summary>
		/// 復元データを保存
		/// </summary>
		public void saveUserDatasStor()
		{
			_value.Stor();
		}

		/// <summary>
		/// 復元データから再開
		/// </summary>
		public void RecallProcess()
		{
			_value.Restor();
			_value.Loaded(true);
			// Same restart path as loading a slot, but the play-time counters are left untouched.
			Restart();
		}

		public void ProcessClearUserFlag()
		{
			_value.ClearFlags();
		}

		static void Restart()
		{
			isLoaded = true;
			// Without a RootManager only isLoaded is set and no process is started.
			if (RootManager.RootManager.Instance != null)
			{
				RootManager.RootManager.Instance.StartProcess(1);
			}
		}
	}
}
