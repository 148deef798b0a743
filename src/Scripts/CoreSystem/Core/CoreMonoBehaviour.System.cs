using UnityEngine;
using CoreSystem.SoundManager;

namespace CoreSystem
{
	/// <summary>
	/// CoreMonoBehaviour のサウンド再生と CanvasGroup の取得
	/// </summary>
	public partial class CoreMonoBehaviour
	{
		private CanvasGroup _canvasGroup;

		/// <summary>
		/// CanvasGroup (自身の GameObject)
		/// </summary>
		public CanvasGroup canvasGroup
		{
			get
			{
				if (_canvasGroup == null)
				{
					_canvasGroup = GetComponent<CanvasGroup>();
				}
				return _canvasGroup;
			}
		}

		/// <summary>
		/// SoundManager
		/// </summary>
		public SoundManager5 soundManager
		{
			get { return SoundManager5.Instance; }
		}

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
