/*
 * Applies the saved full-screen option to the screen; reading Save loads the options first if
 * needed.
 */
using UnityEngine;

namespace CoreSystem
{
	/// <summary>
	/// 起動時にオプションのフルスクリーン設定を反映する
	/// </summary>
	public static class FullScreenSet
	{
		public static void Check()
		{
			Screen.fullScreen = OptionSaveSet.Save.fullScreen;
		}
	}
}
