// Stand-in for the Unity engine (SceneManagement): not Unity's code. Scenes are not written, so a loaded scene
// is empty: LoadScene records the active scene at the next frame, ends the objects that were not kept with
// DontDestroyOnLoad, raises sceneLoaded and says in the log that the scene is empty.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public partial struct Scene : IEquatable<Scene>
	{
		readonly string _name;
		internal Scene(string name) { _name = name; }
		public string name { get { return _name; } }
		public bool isLoaded { get { return _name != null && SceneManager.s_loaded.Contains(_name); } }
		/// <summary>
		/// The handle here is the name's string hash (0 for a default Scene), not a number the
		/// engine assigns as in Unity, so two scenes with the same name share one handle and
		/// compare equal.
		/// </summary>
		public int handle { get { return _name == null ? 0 : _name.GetHashCode(); } }
		public bool IsValid() { return _name != null; }
		public GameObject[] GetRootGameObjects() { return GameObject.Roots(_name).ToArray(); }
		public static bool operator ==(Scene a, Scene b) { return a._name == b._name; }
		public static bool operator !=(Scene a, Scene b) { return a._name != b._name; }
		public bool Equals(Scene o) { return _name == o._name; }
		public override bool Equals(object o) { return o is Scene s && Equals(s); }
		public override int GetHashCode() { return handle; }
	}

	public static partial class SceneManager
	{
		internal const string StartScene = "Start";
		internal static readonly List<string> s_loaded = new List<string> { StartScene };
		static readonly List<string> s_loading = new List<string>();	// queued loads: listed (not loaded) until the next frame, as in the engine
		static readonly List<string> s_buildOrder = new List<string> { StartScene };
		static string s_active = StartScene;

		internal static string ActiveSceneName { get { return s_active; } }

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;
		public static event Action<Scene, Scene> activeSceneChanged;

		internal static int BuildIndex(string name)
		{
			if (name == null) { return -1; }
			if (!s_buildOrder.Contains(name)) { s_buildOrder.Add(name); }
			return s_buildOrder.IndexOf(name);
		}

		internal static void Reset()
		{
			s_loaded.Clear();
			s_loaded.Add(StartScene);
			s_loading.Clear();
			s_active = StartScene;
		}

		public static int sceneCount { get { return s_loaded.Count; } }
		public static Scene GetActiveScene() { return new Scene(s_active); }
		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded) { return false; }
			Scene old = GetActiveScene();
			s_active = scene.name;
			activeSceneChanged?.Invoke(old, scene);
			return true;
		}
		public static Scene GetSceneAt(int index) { return new Scene(s_loaded[index]); }
		public static Scene GetSceneByName(string name) { return s_loaded.Contains(name) || s_loading.Contains(name) ? new Scene(name) : default(Scene); }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(sceneName, mode, null); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation { _doneFrame = int.MaxValue };
			Queue(sceneName, mode, op);
			return op;
		}

		static void Queue(string sceneName, LoadSceneMode mode, AsyncOperation op)
		{
			Action before = PlayerLoop.s_pendingSceneLoad;
			s_loading.Add(sceneName);
			PlayerLoop.s_pendingSceneLoad = () => { before?.Invoke(); Load(sceneName, mode, op); };
		}

		static void Load(string sceneName, LoadSceneMode mode, AsyncOperation op)
		{
			Scene old = GetActiveScene();
			s_loading.Remove(sceneName);
			if (mode == LoadSceneMode.Single)
			{
				foreach (string s in s_loaded.ToList()) { sceneUnloaded?.Invoke(new Scene(s)); }
				GameObject.UnloadScene(null);
				s_loaded.Clear();
			}
			// An additive load of a scene that is already loaded adds no second entry here,
			// whereas Unity loads another instance of that scene.
			if (!s_loaded.Contains(sceneName)) { s_loaded.Add(sceneName); }
			BuildIndex(sceneName);
			if (mode == LoadSceneMode.Single)
			{
				s_active = sceneName;
				Time.s_levelLoad = Time.time;
			}
			Debug.Log("SceneManager.LoadScene(" + sceneName + ", " + mode + "): the scene is not written, so it holds no objects");
			if (op != null) { op._doneFrame = Time.frameCount; op._completed?.Invoke(op); }
			sceneLoaded?.Invoke(new Scene(sceneName), mode);
			if (mode == LoadSceneMode.Single) { activeSceneChanged?.Invoke(old, GetActiveScene()); }
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			// The scene is unloaded at once and the returned operation is already marked done,
			// whereas Unity does the unload over later frames.
			UnloadNow(sceneName);
			return new AsyncOperation { _doneFrame = Time.frameCount };
		}

		static void UnloadNow(string sceneName)
		{
			if (!s_loaded.Remove(sceneName)) { return; }
			foreach (GameObject g in GameObject.Roots(sceneName)) { Object.DestroyImmediate(g); }
			sceneUnloaded?.Invoke(new Scene(sceneName));
			if (s_active == sceneName && s_loaded.Count > 0) { s_active = s_loaded[0]; }
		}
	}
}
