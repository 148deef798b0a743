/*
 * Save-slot header. The copy constructor starts from empty defaults; for a non-null source it
 * copies the fields and builds a new flag set from the source's values, so a null source gives an
 * empty header.
 */
using System;

/// <summary>
/// セーブスロットに表示する情報 (セーブ名、日時、プレイ時間、進行値)
/// </summary>
[Serializable]
public class UserSavedataAttach
{
	public string name;
	public string saveTime;
	public long playTime;
	public DataFlagSetBf values;

	public UserSavedataAttach()
	{
		name = string.Empty;
		saveTime = string.Empty;
		playTime = 0;
		values = new DataFlagSetBf();
	}

	public UserSavedataAttach(UserSavedataAttach d) : this()
	{
		if (d != null)
		{
			name = d.name;
			saveTime = d.saveTime;
			playTime = d.playTime;
			values = new DataFlagSetBf(d.values);
		}
	}

	public override string ToString()
	{
		return string.Format("{0} {1} {2}", name, saveTime, playTime);
	}
}
