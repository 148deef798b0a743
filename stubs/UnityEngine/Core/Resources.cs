// Stand-in for the Unity engine (Resources and the asset types): not Unity's code. Resources.Load reads the files
// under every "Resources" folder of Application.dataPath: text files become TextAssets; an image or a sound file
// gives a blank asset of that name (nothing is drawn or played); a .mixer file lists an audio mixer's group paths, one
// per line; a .asset file holds a ScriptableObject's fields as JSON; what has no file gives null, as in the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public partial class TextAsset : Object
	{
		readonly byte[] _bytes;
		public TextAsset() : this(string.Empty) { }
		public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text ?? string.Empty); }
		internal TextAsset(byte[] bytes) { _bytes = bytes; }
		public string text
		{
			get
			{
				int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
			}
		}
		public byte[] bytes { get { return _bytes; } }
		public override string ToString() { return text; }
	}

	public partial class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			MonoBehaviour.FindMethod(type, "Awake")?.Invoke(so, null);
			MonoBehaviour.FindMethod(type, "OnEnable")?.Invoke(so, null);
			return so;
		}
	}

	public static partial class Resources
	{
		static readonly string[] s_textExt = { ".txt", ".json", ".csv", ".bytes", ".xml", ".html", ".htm", ".yaml", ".fnt", ".tsv" };
		static readonly string[] s_imageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp" };
		static readonly string[] s_soundExt = { ".wav", ".ogg", ".mp3", ".aif" };

		static IEnumerable<string> Roots()
		{
			if (!Directory.Exists(Application.dataPath)) { return Enumerable.Empty<string>(); }
			return Directory.EnumerateDirectories(Application.dataPath, "Resources", SearchOption.AllDirectories);
		}

		static IEnumerable<string> Files(string path)
		{
			foreach (string root in Roots())
			{
				string full = Path.Combine(root, path.Replace('\\', '/'));
				string dir = Path.GetDirectoryName(full);
				if (!Directory.Exists(dir)) { continue; }
				string name = Path.GetFileName(full);
				foreach (string f in Directory.EnumerateFiles(dir, name + ".*").OrderBy(f => f, StringComparer.Ordinal))
				{
					if (Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")) { yield return f; }
				}
			}
		}

		static Object FromFile(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			string name = Path.GetFileNameWithoutExtension(file);
			Object o = null;
			if (s_textExt.Contains(ext) && type.IsAssignableFrom(typeof(TextAsset))) { o = new TextAsset(File.ReadAllBytes(file)); }
			else if (s_imageExt.Contains(ext))
			{
				// Image pixels are not read: a Sprite comes back blank and a Texture2D is always 2
				// by 2. Unity loads the image itself.
				if (type.IsAssignableFrom(typeof(Sprite))) { o = Sprite.Blank(name); }
				else if (type.IsAssignableFrom(typeof(Texture2D))) { o = new Texture2D(2, 2); }
			}
			else if (s_soundExt.Contains(ext) && type.IsAssignableFrom(typeof(AudioClip))) { o = AudioClip.Create(name, 44100, 2, 44100, false); }
			else if (ext == ".mixer" && type.IsAssignableFrom(typeof(Audio.AudioMixer))) { o = new Audio.AudioMixer(File.ReadAllLines(file)); }
			else if (ext == ".asset" && typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract) { o = ReadAsset(file, type); }
			if (o != null) { o.name = name; }
			return o;
		}

		/// <summary>
		/// A ScriptableObject asset: a JSON object of its serialized fields; a field holding an engine object takes the
		/// resource path of that object (or a list of paths).
		/// </summary>
		static Object ReadAsset(string file, Type type)
		{
			// The fields are read from JSON here, which is not the serialization format Unity uses
			// for .asset files.
			ScriptableObject so = ScriptableObject.CreateInstance(type);
			using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(File.ReadAllText(file)))
			{
				foreach (System.Text.Json.JsonProperty p in doc.RootElement.EnumerateObject())
				{
					System.Reflection.FieldInfo f = null;
					for (Type t = type; t != null && f == null; t = t.BaseType)
					{
						f = t.GetField(p.Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
					}
					if (f == null) { continue; }
					Type ft = f.FieldType;
					Type et = ft.IsArray ? ft.GetElementType() : null;
					if (typeof(Object).IsAssignableFrom(ft)) { f.SetValue(so, p.Value.ValueKind == System.Text.Json.JsonValueKind.String ? Load(p.Value.GetString(), ft) : null); }
					else if (et != null && typeof(Object).IsAssignableFrom(et))
					{
						var items = p.Value.EnumerateArray().Select(e => Load(e.GetString(), et)).ToArray();
						Array arr = Array.CreateInstance(et, items.Length);
						for (int i = 0; i < items.Length; i++) { arr.SetValue(items[i], i); }
						f.SetValue(so, arr);
					}
					else { f.SetValue(so, System.Text.Json.JsonSerializer.Deserialize(p.Value.GetRawText(), ft, new System.Text.Json.JsonSerializerOptions { IncludeFields = true })); }
				}
			}
			return so;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			foreach (string f in Files(path))
			{
				Object o = FromFile(f, systemTypeInstance);
				if (o != null) { return o; }
			}
			return null;
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var list = new List<Object>();
			foreach (string root in Roots())
			{
				string dir = Path.Combine(root, path);
				if (!Directory.Exists(dir)) { continue; }
				foreach (string f in Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal))
				{
					Object o = FromFile(f, systemTypeInstance);
					if (o != null) { list.Add(o); }
				}
			}
			return list.ToArray();
		}
	}
}
