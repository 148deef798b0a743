// Part of the plain Unity stand-in (not Unity's code): members the scenario (ADV) files call, and the asset bundles
// they read from StreamingAssets: UnityWebRequest reads a file:// URI of a file that exists (as Unity does). The
// stand-in cannot read Unity's bundle format: a bundle made from memory holds its bytes as one TextAsset (a scenario
// bundle holds one text asset), and an image or a sound asked of it is a blank one of the asked name (there is no art),
// as Resources gives for an image or sound file.
using System.IO;

namespace UnityEngine
{
	public sealed partial class Sprite
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
		{
			return Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero);
		}
	}

	public partial class AssetBundle
	{
		TextAsset _text;

		T FromBytes<T>(string name) where T : Object
		{
			Object o = null;
			if (_text == null) { return null; }
			if (typeof(T) == typeof(TextAsset)) { o = _text; }
			else if (typeof(T) == typeof(Sprite)) { o = Sprite.Blank(name); }
			else if (typeof(T) == typeof(Texture2D)) { o = new Texture2D(2, 2); }
			else if (typeof(T) == typeof(AudioClip)) { o = AudioClip.Create(name, 44100, 2, 44100, false); }
			if (o != null) { o.name = name; }
			return o as T;
		}
	}
}

namespace UnityEngine.Networking
{
	public partial class UnityWebRequest
	{
		bool ReadLocalFile()
		{
			const string scheme = "file://";
			if (url == null || !url.StartsWith(scheme) || !File.Exists(url.Substring(scheme.Length))) { return false; }
			downloadHandler.data = File.ReadAllBytes(url.Substring(scheme.Length));
			isDone = true;
			result = Result.Success;
			responseCode = 200;
			return true;
		}
	}
}
