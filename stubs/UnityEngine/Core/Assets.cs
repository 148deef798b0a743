// Stand-in for the Unity engine (textures, sprites, materials, meshes, sounds, fonts): not Unity's code.
// Plain holders of their values: nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum SpriteMeshType { FullRect, Tight }

	public partial class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public partial class Texture2D : Texture
	{
		Color[] _pixels;
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width; this.height = height; this.format = format;
			_pixels = new Color[Math.Max(0, width * height)];
		}
		public TextureFormat format { get; private set; }
		public Color[] GetPixels() { return (Color[])_pixels.Clone(); }
		public void SetPixels(Color[] colors) { _pixels = (Color[])colors.Clone(); }
		/// <summary>
		/// This does nothing, and ReadPixels below does nothing either, so no pixels are uploaded
		/// or read back.
		/// </summary>
		public void Apply() { }
		public bool Resize(int w, int h) { width = w; height = h; _pixels = new Color[w * h]; return true; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		/// <summary>
		/// An empty array is returned, unlike Unity, which encodes the pixels.
		/// </summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
		/// <summary>
		/// No image is decoded and the size is left as it was; Unity decodes the data and resizes
		/// the texture to match.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
	}

	public partial class RenderTexture : Texture
	{
	}

	public sealed partial class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		public Vector4 border { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
		}
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
		{
			Sprite s = Create(texture, rect, pivot, pixelsPerUnit);
			s.border = border;
			return s;
		}
		/// <summary>絵のない差し替え用の空スプライト</summary>
		internal static Sprite Blank(string name)
		{
			Sprite s = Create(new Texture2D(2, 2), new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f));
			s.name = name;
			return s;
		}
	}

	public partial class Shader : Object
	{
		/// <summary>
		/// A shader is returned for any name, unlike Unity, which gives null when no shader has
		/// that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public partial class Material : Object
	{
		readonly Dictionary<string, object> _props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		/// <summary>
		/// This is true only for names set through this material, unlike Unity, which reports the
		/// shader's properties.
		/// </summary>
		public bool HasProperty(string name) { return _props.ContainsKey(name); }
		public void SetFloat(string name, float value) { _props[name] = value; }
		public float GetFloat(string name) { return _props.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetColor(string name, Color value) { _props[name] = value; }
		public Color GetColor(string name) { return _props.TryGetValue(name, out object v) && v is Color c ? c : Color.clear; }
		public void SetTexture(string name, Texture value) { _props[name] = value; }
	}

	public sealed partial class MaterialPropertyBlock
	{
		readonly Dictionary<string, object> _props = new Dictionary<string, object>();
		public void SetFloat(string name, float value) { _props[name] = value; }
		public void SetVector(string name, Vector4 value) { _props[name] = value; }
		public void SetTexture(string name, Texture value) { _props[name] = value; }
	}

	public sealed partial class Mesh : Object
	{
	}

	public sealed partial class AudioClip : Object
	{
		public float length { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	public partial class AssetBundle : Object
	{
		readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
		public static AssetBundle LoadFromMemory(byte[] binary) { return binary == null ? null : new AssetBundle { _text = new TextAsset(binary) }; }
		public T LoadAsset<T>(string name) where T : Object { return _assets.TryGetValue(name, out Object o) ? o as T : FromBytes<T>(name); }
		public T[] LoadAssetWithSubAssets<T>(string name) where T : Object { T a = LoadAsset<T>(name); return a == null ? new T[0] : new[] { a }; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
