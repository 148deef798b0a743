namespace CoreSystem.Expander
{
	/// <summary>
	/// 一覧の行から選ばれた行を受け取る親
	/// </summary>
	public interface IListBlock
	{
		/// <summary>
		/// Takes ButtonEventData, so it is not the EventSystem select handler.
		/// </summary>
		void OnSelect(ButtonEventData e);
	}
}
