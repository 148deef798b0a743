using System;
using System.IO;
using UnityEngine;

namespace GameTests
{
	/// <summary>
	/// A clean engine stand-in and this run's own folders for PlayerPrefs and saves.
	/// </summary>
	public static class TestEnvironment
	{
		public static readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

		public static void Fresh()
		{
			PlayerLoop.Reset();
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Folder, "data"));
			Application.persistentDataPath = Path.Combine(Folder, "prefs");
		}
	}
}
