using UnityEngine;
using CoreSystem.SoundManager;

namespace CoreSystem
{
	/// <summary>
	/// CoreMonoBehaviour のシステム音の再生と書式付き文字列
	/// </summary>
	public partial class CoreMonoBehaviour
	{
		/// <summary>
		/// システム音の再生 (SoundManager5.PlaySystem)
		/// </summary>
		public void PlaySound(AudioClip ac)
		{
			if (ac != null && SoundManager5.Instance != null)
			{
				SoundManager5.Instance.PlaySystem(ac);
			}
		}

		/// <summary>
		/// 書式付き文字列 (StringExtensions.Params)
		/// </summary>
		public static string Params(string format, params object[] args)
		{
			return StringExtensions.Params(format, args);
		}
	}
}
