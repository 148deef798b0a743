/*
 * Switches the inherited bottom menu to item-use mode, then refreshes it through UpdateData.
 */
namespace UnitScene
{
	/// <summary>
	/// インベントリ画面の下メニュー (アイテム使用のモードでゲームデータを表示する)
	/// </summary>
	public class InventSceneBottomMenuHandler : SceneBottomMenuHandler
	{
		#region パブリックメソッド
		public void MenuStart()
		{
			_menuMode = MenuMode.itemuse;
			UpdateData();
		}
		#endregion
	}
}
