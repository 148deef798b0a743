using UnityEngine;
using CoreSystem.SoundManager;

namespace CoreSystem
{
	/// <summary>
	/// CoreMonoBehaviour のシステム音
	/// </summary>
	public partial class CoreMonoBehaviour
	{
		private SoundResources _soundResources;

		/// <summary>
		/// システム音の一覧 (Resources/SoundResources)
		/// </summary>
		protected SoundResources soundResources
		{
			get
			{
				if (_soundResources == null)
				{
					_soundResources = Resources.Load<SoundResources>("SoundResources");
				}
				return _soundResources;
			}
		}
	}
}
