/*
 * Keeps the option data in one static copy, loaded from PlayerPrefs under a fixed key on first
 * access to Save and written back only when Write is called.
 */
namespace CoreSystem
{
	/// <summary>
	/// オプションデータの共通
	/// </summary>
	public interface IOptionDataSetBase
	{
		void ResetValue();
	}

	/// <summary>
	/// オプションのセーブデータ (PlayerPrefs に保存)
	/// </summary>
	public static partial class OptionSaveSet
	{
		const string Key = "GameSystemOptionDataSet";

		static OptionDataSet _save;

		public static OptionDataSet Save
		{
			get
			{
				if (_save == null)
				{
					Load();
				}
				return _save;
			}
		}

		public static void Load()
		{
			_save = BinaryLoad.GetPlayerPrefs(Key, new OptionDataSet());
		}

		public static void Write()
		{
			BinaryLoad.SetPlayerPrefs(Key, Save);
		}
	}
}

namespace CoreSystem.DataBase
{
}
