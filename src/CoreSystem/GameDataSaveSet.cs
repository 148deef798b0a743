/*
 * Defines the serialized shape of one save slot: version strings plus the user, control, adventure
 * and route-manager data sets, given fresh objects by field initializers when constructed. One
 * current instance is kept in Instance, either created lazily by GetInstance or replaced by
 * whichever object deserialization produces, and the shortcut properties read through to that
 * instance's datas.
 */
using System.Runtime.Serialization;
using CoreSystem.AdvSystem;
using CoreSystem.RootManager;

namespace CoreSystem
{
	/// <summary>
	/// ユーザーセーブデータ (1スロット分)
	/// </summary>
	[DataContract]
	public class GameDataSaveSet
	{
		/// <summary>
		/// セーブするデータ本体
		/// </summary>
		[DataContract]
		public class SaveSet
		{
			[DataMember]
			public string gameVersion = string.Empty;
			[DataMember]
			public string systemVersion = string.Empty;
			[DataMember]
			public UserDataSet userDataSet = new UserDataSet();
			[DataMember]
			public UserControlDataSet userControlDataSet = new UserControlDataSet();
			[DataMember]
			public AdvDataControlUser advDataControlUser = new AdvDataControlUser();
			[DataMember]
			public RootManagerSaveSet rootManagerSaveSet = new RootManagerSaveSet();
		}

		public static GameDataSaveSet Instance { get; private set; }

		public static GameDataSaveSet GetInstance()
		{
			if (Instance == null)
			{
				Instance = new GameDataSaveSet();
			}
			return Instance;
		}

		[DataMember]
		public SaveSet datas = new SaveSet();

		/// <summary>
		/// 復元用 (Stor/Restor) の JSON
		/// </summary>
		[DataMember]
		public string backup;

		/// <summary>
		/// 読み込んだセーブデータを現在のデータにする
		/// </summary>
		[OnDeserialized]
		void OnDeserialized(StreamingContext context)
		{
			// Deserializing a slot makes it the current data at once, so code still holding the
			// previous Instance keeps reading the old object.
			Instance = this;
		}

		public UserDataSet userDataSet { get { return datas.userDataSet; } }
		public UserControlDataSet userControlDataSet { get { return datas.userControlDataSet; } }
		public AdvDataControlUser advDataControlUser { get { return datas.advDataControlUser; } }
		public RootManagerSaveSet rootManagerSaveSet { get { return datas.rootManagerSaveSet; } }
		public DataSet.GameData userGameData { get { return datas.userDataSet.gameData; } }

		/// <summary>
		/// ユーザーフラグのクリアー
		/// </summary>
		public void ClearFlag()
		{
			// Replaces the flag set with a new empty one instead of clearing it, so references to
			// the old set see no change.
			datas.userControlDataSet.Flg = new DataFlagSet();
		}
	}

	/// <summary>
	/// ユーザー域の制御データ (フラグ、ダイアログキュー、ログ)
	/// </summary>
	[DataContract]
	public class UserControlDataSet
	{
		[DataMember]
		public DataFlagSet Flg = new DataFlagSet();
		[DataMember]
		public InformationCutinQueueDataQueue DialogQueue = new InformationCutinQueueDataQueue();
		[DataMember]
		public ActiveLogControl activeLogControl = new ActiveLogControl();
	}
}
