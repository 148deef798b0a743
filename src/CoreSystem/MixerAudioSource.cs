namespace CoreSystem
{
	/// <summary>
	/// ミキサー付き AudioSource の再生位置モード (AudioManagerDatas.Play の tmm)
	/// </summary>
	public static class MixerAudioSource
	{
		/// <summary>
		/// Passed as ints; only 0 and 2 are defined here.
		/// </summary>
		public static class PlayMode
		{
			/// <summary>先頭から</summary>
			public const int NONE = 0;
			/// <summary>止めた位置から</summary>
			public const int ONCE = 2;
		}
	}
}
