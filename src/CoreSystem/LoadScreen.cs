/*
 * Creates one persistent LoadScreen object on the first call and logs each scene load while it is
 * enabled; the handler is added in OnEnable and removed in OnDisable, so a disabled or destroyed
 * object stops logging.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CoreSystem
{
	/// <summary>
	/// シーン読み込みのログ表示 (デバッグビルドで GameStarter が追加する)
	/// </summary>
	public class LoadScreen : MonoBehaviour
	{
		static LoadScreen _instance = null;

		public static void AddLoadScreen()
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("LoadScreen");
				_instance = go.AddComponent<LoadScreen>();
				DontDestroyOnLoad(go);
			}
		}

		void OnEnable()
		{
			SceneManager.sceneLoaded += OnSceneLoaded;
		}

		void OnDisable()
		{
			SceneManager.sceneLoaded -= OnSceneLoaded;
		}

		void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			Debug.Log(StringExtensions.Params("LoadScreen.Loaded = {0} ({1})", scene.name, mode).Green());
		}
	}
}
