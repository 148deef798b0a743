namespace CoreSystem
{
	/// <summary>
	/// ヘルプ画面の操作 (HelpControl)
	/// </summary>
	public interface IHelpControl
	{
	}
}
