namespace CoreSystem.Expander
{
	/// <summary>
	/// ボタンのイベントを外から呼ぶ
	/// </summary>
	public interface ICallButtonEvent
	{
		/// <summary>
		/// Lets navigation click a neighbour without knowing its concrete button type.
		/// </summary>
		void ExecuteClick();
	}
}
