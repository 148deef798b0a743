using System;
using System.IO;
using CoreSystem;
using CoreSystem.RootManager;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameTests
{
	/// <summary>
	/// A clean engine stand-in, this run's own folders for PlayerPrefs and saves, and the game as the example starts it.
	/// </summary>
	public static class TestEnvironment
	{
		/// <summary>
		/// One folder per process id, so runs in parallel never share prefs or save files.
		/// </summary>
		public static readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

		public static void Fresh()
		{
			PlayerLoop.Reset();
			// CreateDirectory returns the folder even when it already exists, so Fresh can run
			// before every test.
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(Folder, "data")).FullName);
			Application.persistentDataPath = Path.Combine(Folder, "prefs");
		}

		/// <summary>
		/// Starts the game as the example does (GameStarter, RootManager, CoreModalControl) and runs frames until
		/// RootManager has entered its first node and loaded its scene. True when it got there.
		/// </summary>
		public static bool Start()
		{
			Fresh();
			StartScene.Create();
			// At most 600 frames. An active scene other than "Start" means RootManager's first
			// node has loaded its scene; false when the limit is reached first.
			return PlayerLoop.RunUntil(() => RootManager.isStart && SceneManager.GetActiveScene().name != "Start", 600);
		}

		/// <summary>
		/// The started game with a new game's data (UserDataSet rebuilt from the tables, user flags cleared).
		/// </summary>
		public static void NewGame()
		{
			// Start only when the game has not run yet; otherwise the running game is reused and
			// only its data is reset.
			if (GameDatas.Instance == null || RootManager.Instance == null)
			{
				Start();
			}
			UserDataSet.Save.OnDataReset();
			GameDataSaveSet.Instance.ClearFlag();
		}
	}
}
