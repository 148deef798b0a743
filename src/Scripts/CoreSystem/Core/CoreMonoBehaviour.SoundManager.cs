using CoreSystem.SoundManager;

namespace CoreSystem
{
	/// <summary>
	/// CoreMonoBehaviour のサウンドマネージャー
	/// </summary>
	public partial class CoreMonoBehaviour
	{
		/// <summary>
		/// SoundManager
		/// </summary>
		public SoundManager5 soundManager
		{
			get
			{
				return SoundManager5.Instance;
			}
		}
	}
}
