namespace CoreSystem.AdvSystem
{
	/// <summary>
	/// スポットライトの左右 (BackStageHandler.SetSpotlight)
	/// </summary>
	public enum SpotSide
	{
		/// <summary>
		/// Left is the zero value, so an unset SpotSide field reads as Left.
		/// </summary>
		Left,
		Right
	}
}
