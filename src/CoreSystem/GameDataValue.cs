/*
 * Holds the game's save data, a GameDataSaveSet kept in the inherited saves field, along with a
 * serialized header carrying a product name, an attach object and optional image bytes. SaveData
 * writes the header and saves together through BinaryLoad as JSON. LoadData reads back only saves.
 * GetSaveDataAttach reads the header of a file on its own, so a save list can be built without
 * loading whole saves. Stor and Restor keep an in-memory JSON snapshot of saves.datas in
 * saves.backup. Flag setup and clearing go to event classes looked up by type name at run time,
 * and each step is skipped when its class is absent.
 */
using System;
using System.Runtime.Serialization;
using CoreSystem.AdvSystem;
using CoreSystem.RootManager;
using UnityEngine;


namespace CoreSystem
{
	#region セーブデータ読み込み・書込

	/// <summary>
	///  セーブデータ Export • Import.
	/// </summary>
	[DataContract]
	public class GameDataValue : GameDatasData<GameDataSaveSet>, IGameDataValue, IGameDataSystem
	{
		/// <summary>
		/// Filled by SetAttach or SetAttache before a save. LoadData never reloads it.
		/// </summary>
		[DataMember]
		GameDataSaveSetHeader header;

		public GameDataValue( GameDataSaveSet o )
		{
			saves = o;
			header = new GameDataSaveSetHeader() ;
		}

		/// <summary>
		/// for Always save data.
		/// </summary>
		public void LoadData( string name )
		{
			// Replaces saves as a whole. The header field keeps whatever was last set in memory.
			saves = BinaryLoad.ReadToJsonSaveData( name );
		}

		/// <summary>
		/// for Always save data.
		/// </summary>
		public void SaveData( string name )
		{
			// Stamps the running versions into the data first, so every file written this way
			// records the build that wrote it.
			saves.datas.gameVersion = GameDatas.Instance.gameVersion;
			saves.datas.systemVersion = GameDatas.Instance.systemVersion;
			SaveData( name, false );
		}

		public void SaveData( string name, bool d )
		{
			// The header and saves go out in one call, so GetSaveDataAttach can read the header
			// back from the same file.
			BinaryLoad.WriteToJsonSaveData( header, saves, name );
		}

		public void LoadDataPf( string name )
		{
			saves = BinaryLoad.GetPlayerPrefs<GameDataSaveSet>( name, saves );
		}

		/// <summary>
		/// 起動(Awake)
		/// </summary>
		public void Start()
		{
			// The user data runs its Start first, and only then are user flags initialized from
			// that same userDataSet.
			saves.datas.userDataSet.Start();
			InitializationUserFlags( saves.datas.userDataSet );
		}

		/// <summary>
		/// ロード
		/// </summary>
		public void Loaded( bool load )
		{
			saves.datas.userDataSet.OnLoaded( load );
		}

		/// <summary>
		/// フラグクリアー
		/// </summary>
		public void ClearFlags()
		{
			ClearUserFlags();
		}

		public void SetAttache( object c )
		{
			// The cast throws InvalidCastException if c is not a UserSavedataAttach. The header
			// gets a new instance built from it rather than the caller's object.
			header.attache = new UserSavedataAttach((UserSavedataAttach)c) ;
		}

		public void SetAttach( string name, object att, byte[] sp )
		{
			header.productName = name;

			header.attache = new UserSavedataAttach( (UserSavedataAttach)att );
			// A null image leaves the previously stored header image in place.
			if (sp != null)
			{
				header.image = sp;
			}
			Debug.Log("SetAttacheData =>" + header.attache);
		}

		/// <summary>
		/// セーブデータの設定
		/// </summary>
		/// <param name="at"></param>
		/// <param name="pt"></param>
		public void SetSaveInfomationData(object at, bool pt)
		{
			saves.datas.userDataSet.SetSaveInfomationData((UserSavedataAttach)at, pt );
		}

		/// <summary>
		/// アタッチデータの取得
		/// </summary>
		/// <returns></returns>
		public object GetAttach()
		{
			// Creates an empty attach the first time, so this never returns null.
			header.attache = header.attache ?? new UserSavedataAttach();
			Debug.Log("get = " + header.attache);
			return header.attache;
		}

		/// <summary>
		/// 現在のプレイデータを保存
		/// </summary>
		public void Stor()
		{
			// The snapshot is a JSON string of datas only, so Restor can rebuild the play data
			// without touching the rest of saves.
			saves.backup = BinaryLoad.ObjectToJson(saves.datas, false);
			Debug.Log("Stor = " + saves.backup.Length);
		}

		/// <summary>
		/// 現在のプレイデータを戻す
		/// </summary>
		public void Restor()
		{
			Debug.Log("Restor = " + (saves.backup == null ? 0 : saves.backup.Length));
			// With no snapshot, or an empty one, Restor keeps the current data unchanged.
			if (saves.backup != null && saves.backup.Length > 0)
			{
				saves.datas = BinaryLoad.JsonToObject<GameDataSaveSet.SaveSet>( saves.backup );
			}
		}
		
		public object GetSaveDataAttach(string filename)
		{
			// This local shadows the header field, so reading another file never changes the
			// header the next save will write.
			GameDataSaveSetHeader header = null;
			GameDatas.SaveLoadAttach attach = null ;

			try
			{
				header = BinaryLoad.ReadToJsonSaveHead(filename);

				// A file yields an attach only when its product name equals this application's, or
				// in any debug build. Otherwise the result is null. A read or parse failure is
				// logged and also returns null.
				if (CheckSaveUnique( header.productName) || Debug.isDebugBuild )
				{
					attach = new GameDatas.SaveLoadAttach(new UserSavedataAttach(header.attache), header.image);
				}
			}
			catch (Exception e)
			{
				Debug.LogWarning("セーブデータの破損または差異(" + filename + ")" +e);
			}
			return attach;
		}

		public object GetSaveDataAttachNew()
		{
			// Built from the in-memory header field, not from a file.
			return new GameDatas.SaveLoadAttach(new UserSavedataAttach(header.attache), header.image);
		}


		public bool CheckSaveUnique(string name)
		{
			return (name == Application.productName);
		}

		#region アドベンジャ汎用フラグ[user]の操作

		public void InitializationUserFlags(UserDataSet us )
		{
			Debug.Log("InitializationUserFlags".Cyan());
			Type type = null;
			// Type.GetType with a namespace-qualified name searches only the calling assembly and
			// mscorlib. If the class is not found there, this step is skipped.
			type = Type.GetType("CoreSystem.AdvSystem.AdvEventUser");
			if (type != null)
			{
				AdvEventUserBase aeu = (System.Activator.CreateInstance(type)) as AdvEventUserBase;
				aeu.InitializationUserFlags(saves.datas.userControlDataSet.Flg, us);
			}

			type = Type.GetType("CoreSystem.RootManager.DefaultNodeEventClass");
			if (type != null)
			{
				RootManagerEvent aeu = (System.Activator.CreateInstance(type)) as RootManagerEvent;
				aeu.InitializationUserFlags(saves.datas.userControlDataSet.Flg, us);
			}
		}

		/// <summary>
		/// フラグクリアー
		/// </summary>
		public void ClearUserFlags()
		{
			Debug.Log("ClearUserFlags".Cyan());
			Type type = null;
			// Only the RootManager event class takes part in clearing. AdvEventUser is not called
			// here.
			type = Type.GetType("CoreSystem.RootManager.DefaultNodeEventClass");
			if (type != null)
			{
				RootManagerEvent aeu = (System.Activator.CreateInstance(type)) as RootManagerEvent;
				aeu.ClearUserFlags();
			}
		}
		#endregion

		void IGameDataSystem.SaveDataPf(string name, bool d)
		{
			SaveDataPf(name, d);
		}
	}
	#endregion セーブデータ読み込み・書込
}
