using System.Runtime.Serialization;

using UnityEngine;

namespace CoreSystem
{
	#region General save data

	/// <summary>
	/// General data Export • Import.
	/// 汎用セーブデータの書き出し・読み込み
	/// </summary>
	[DataContract]
	public class GameDataSystem : GameDatasData<SystemDataSet>, IGameDataSystem
	{
		/// <summary>
		/// for General save data.
		/// for General save data.
		/// </summary>
		/// <param name="o"></param>
		public GameDataSystem( SystemDataSet o )
		{
			saves = o;
		}

		public void LoadDataPf( string name )
		{
			saves = BinaryLoad.GetPlayerPrefs<SystemDataSet>( name, saves );
			// The load replaces the instance, so this registers the loaded object as
			// SystemDataSet.Save again.
			saves.Update();
		}

		/// <summary>
		/// The explicit interface members forward to the inherited methods.
		/// </summary>
		void IGameDataSystem.LoadData( string name )
		{
			LoadData( name );
		}

		void IGameDataSystem.SaveData( string name )
		{
			SaveData( name );
		}

		void IGameDataSystem.SaveData( string name, bool d )
		{
			SaveData( name, d );
		}

		void IGameDataSystem.SaveDataPf( string name, bool d )
		{
			SaveDataPf( name, d );
		}
	}

	#endregion General save data
}
