using CoreSystem.Expander;

namespace CoreSystem
{
	/// <summary>
	/// ヘルプ画面の操作 (HelpControl)
	/// </summary>
	public interface IHelpControl
	{
		/// <summary>
		/// 次のページ
		/// </summary>
		void OnNextDone(ButtonEventData b);

		/// <summary>
		/// 前のページ
		/// </summary>
		void OnRevDone(ButtonEventData b);

		/// <summary>
		/// 閉じる
		/// </summary>
		void OnCloseDone(ButtonEventData b);
	}
}
