namespace ExtraScene
{
	/// <summary>
	/// エクストラのページ (ボタン番号順)
	/// </summary>
	public enum ExtraMode
	{
		/// <summary>
		/// Values follow button order. BGM is 3, the number passed to GetData.
		/// </summary>
		CG,
		ALL,
		H,
		BGM,
		ETC,
	}
}
