// The part that Unity plays at start: the start scene's objects, as the scene would hold them.
using System;
using System.IO;
using System.Reflection;
using CoreSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class StartScene
{
	/// <summary>
	/// The project's Assets folder (src/Assets), found upward from the running program.
	/// </summary>
	public static string FindAssets()
	{
		for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
		{
			string assets = Path.Combine(dir.FullName, "src", "Assets");
			if (Directory.Exists(Path.Combine(assets, "Resources")))
			{
				return assets;
			}
		}
		throw new DirectoryNotFoundException("src/Assets not found above " + AppContext.BaseDirectory);
	}

	static void Set(object target, string field, object value)
	{
		FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		f.SetValue(target, value);
	}

	static EventSystem CreateEventSystem()
	{
		var events = new GameObject("EventSystem");
		events.SetActive(false);
		events.AddComponent<StandaloneInputModule>();
		return events.AddComponent<EventSystem>();
	}

	/// <summary>
	/// Creates the "CoreSystem" object that every other scene holds: a GameStarter with _start off (it mounts the
	/// pre-mount assets and starts the CoreModalControl) and the CoreModalControl with its EventSystem.
	/// </summary>
	public static CoreModalControl CreateSceneCoreSystem()
	{
		EventSystem eventSystem = CreateEventSystem();
		GameObject events = eventSystem.gameObject;

		var core = new GameObject("CoreSystem");
		core.SetActive(false);
		var starter = core.AddComponent<GameStarter>();
		var modal = core.AddComponent<CoreModalControl>();
		Set(modal, "_EventSystemTarget", eventSystem);
		Set(starter, "_modal", modal);

		core.SetActive(true);
		events.SetActive(true);
		return modal;
	}

	/// <summary>
	/// Creates the start scene (GameStarter with _start on and its logo, RootManager, CoreModalControl and its EventSystem):
	/// the objects are built inactive, their serialized fields set, then activated, so that Awake sees the fields.
	/// </summary>
	public static GameStarter Create()
	{
		Application.dataPath = FindAssets();
		// the user's local data folder, where BinaryLoad.GetSavePath puts the saves, exists as on a player's machine
		Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);

		EventSystem eventSystem = CreateEventSystem();
		GameObject events = eventSystem.gameObject;

		var root = new GameObject("RootManager");
		root.SetActive(false);
		var rootManager = root.AddComponent<CoreSystem.RootManager.RootManager>();

		var canvas = new GameObject("Canvas", typeof(Canvas));
		var logo = new GameObject("Logo");
		logo.transform.SetParent(canvas.transform, false);
		Image logoImage = logo.AddComponent<Image>();

		var core = new GameObject("CoreSystem");
		core.SetActive(false);
		var starter = core.AddComponent<GameStarter>();
		var modal = core.AddComponent<CoreModalControl>();
		Set(modal, "_EventSystemTarget", eventSystem);
		Set(starter, "_modal", modal);
		Set(starter, "_root", rootManager);
		Set(starter, "_start", true);
		Set(starter, "_logoImage", logoImage);
		Set(starter, "_logoTime", 1f);

		core.SetActive(true);
		root.SetActive(true);
		events.SetActive(true);
		return starter;
	}
}
