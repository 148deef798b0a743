/*
 * Holds system-wide save data: an AdvDataControlSystem and a flag set. The last instance built
 * with the default constructor, or updated, is exposed through the static Save. The default
 * constructor lets optional event classes, found by name, seed the system flags. The copy
 * constructor only duplicates the two members.
 */
using System.Runtime.Serialization;
using CoreSystem.AdvSystem;
using CoreSystem.RootManager;
using UnityEngine;

namespace CoreSystem
{
	#region セーブデータ

	/// <summary>
	/// 汎用セーブデータ
	/// </summary>
	[DataContract]
	public class SystemDataSet
	{
		// セーブ時にユーザー領域への読み込みをする
		[IgnoreDataMember]
		public static SystemDataSet Save { get; set; }

		[DataMember]
		public AdvDataControlSystem advDataControl;

		[DataMember]
		public DataFlagSet Flg;

		public SystemDataSet()
		{
			// Registers this instance as Save before its members exist.
			Update();
			advDataControl = new AdvDataControlSystem();
			Flg = new DataFlagSet();

			System.Type type = null;
			type = System.Type.GetType("CoreSystem.AdvSystem.AdvEventUser");
			if (type != null)
			{
				AdvEventUserBase aeu = (System.Activator.CreateInstance(type)) as AdvEventUserBase;
				aeu.InitializationSystemFlags(Flg, this);
			}

			type = System.Type.GetType("CoreSystem.RootManager.DefaultNodeEventClass");
			if (type != null)
			{
				RootManagerEvent aeu = (System.Activator.CreateInstance(type)) as RootManagerEvent;
				aeu.InitializationSystemFlags(Flg, this);
			}
		}

		/// <summary>
		/// Does not call Update, so a copy never becomes Save.
		/// </summary>
		public SystemDataSet(SystemDataSet d)
		{
			advDataControl = new AdvDataControlSystem(d.advDataControl);
			Flg = new DataFlagSet(d.Flg);
		}

		public object OnTestOutPut()
		{
			return this;
		}

		public void Update()
		{
			Save = this;
		}
	}

	#endregion セーブデータ
}
