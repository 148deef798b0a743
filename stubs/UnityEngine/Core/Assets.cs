// Stand-in for the Unity engine (textures, sprites, materials, meshes, sounds, fonts): not Unity's code.
// Plain holders of their values: nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }
	public enum SpriteMeshType { FullRect, Tight }

	public partial class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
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
		public static Texture2D whiteTexture { get { var t = new Texture2D(4, 4); t.SetPixels(System.Linq.Enumerable.Repeat(Color.white, 16).ToArray()); return t; } }
		public static Texture2D blackTexture { get { return new Texture2D(4, 4); } }
		public Color GetPixel(int x, int y) { return _pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * width), (int)(v * height)); }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) { _pixels[y * width + x] = c; } }
		public Color[] GetPixels() { return (Color[])_pixels.Clone(); }
		public void SetPixels(Color[] colors) { _pixels = (Color[])colors.Clone(); }
		public Color32[] GetPixels32() { return Array.ConvertAll(_pixels, c => (Color32)c); }
		public void SetPixels32(Color32[] colors) { _pixels = Array.ConvertAll(colors, c => (Color)c); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public bool Resize(int w, int h) { width = w; height = h; _pixels = new Color[w * h]; return true; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public byte[] EncodeToPNG() { return new byte[0]; }
		public byte[] EncodeToJPG() { return new byte[0]; }
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
	}

	public partial class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
		public int depth { get; set; }
		public static RenderTexture active { get; set; }
		public bool Create() { return true; }
		public void Release() { }
		public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public sealed partial class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }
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
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static int PropertyToID(string name) { return name.GetHashCode(); }
	}

	public partial class Material : Object
	{
		readonly Dictionary<string, object> _props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; foreach (var p in source._props) { _props[p.Key] = p.Value; } }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public int renderQueue { get; set; }
		public bool HasProperty(string name) { return _props.ContainsKey(name); }
		public void SetFloat(string name, float value) { _props[name] = value; }
		public void SetFloat(int id, float value) { _props[id.ToString()] = value; }
		public float GetFloat(string name) { return _props.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetInt(string name, int value) { _props[name] = value; }
		public int GetInt(string name) { return _props.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetColor(string name, Color value) { _props[name] = value; }
		public void SetColor(int id, Color value) { _props[id.ToString()] = value; }
		public Color GetColor(string name) { return _props.TryGetValue(name, out object v) && v is Color c ? c : Color.clear; }
		public void SetVector(string name, Vector4 value) { _props[name] = value; }
		public Vector4 GetVector(string name) { return _props.TryGetValue(name, out object v) && v is Vector4 c ? c : Vector4.zero; }
		public void SetTexture(string name, Texture value) { _props[name] = value; }
		public Texture GetTexture(string name) { return _props.TryGetValue(name, out object v) ? v as Texture : null; }
		public void SetTextureOffset(string name, Vector2 value) { _props[name + "_ST_offset"] = value; }
		public Vector2 GetTextureOffset(string name) { return _props.TryGetValue(name + "_ST_offset", out object v) && v is Vector2 c ? c : Vector2.zero; }
		public void SetTextureScale(string name, Vector2 value) { _props[name + "_ST_scale"] = value; }
		public void EnableKeyword(string keyword) { _props["kw:" + keyword] = true; }
		public void DisableKeyword(string keyword) { _props.Remove("kw:" + keyword); }
		public bool IsKeywordEnabled(string keyword) { return _props.ContainsKey("kw:" + keyword); }
	}

	public sealed partial class MaterialPropertyBlock
	{
		readonly Dictionary<string, object> _props = new Dictionary<string, object>();
		public void SetFloat(string name, float value) { _props[name] = value; }
		public void SetColor(string name, Color value) { _props[name] = value; }
		public void SetVector(string name, Vector4 value) { _props[name] = value; }
		public void SetTexture(string name, Texture value) { _props[name] = value; }
		public float GetFloat(string name) { return _props.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public Color GetColor(string name) { return _props.TryGetValue(name, out object v) && v is Color c ? c : Color.clear; }
		public void Clear() { _props.Clear(); }
	}

	public sealed partial class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Bounds bounds { get; set; }
		public int vertexCount { get { return vertices.Length; } }
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; }
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
		public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
		public void SetTriangles(int[] t, int submesh) { triangles = t; }
		public void SetUVs(int channel, List<Vector2> uvs) { uv = uvs.ToArray(); }
		public void SetColors(List<Color> inColors) { colors = inColors.ToArray(); }
		public void MarkDynamic() { }
	}

	public sealed partial class AudioClip : Object
	{
		public float length { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
		public bool LoadAudioData() { return true; }
		public bool UnloadAudioData() { return true; }
		public bool SetData(float[] data, int offsetSamples) { return true; }
		public bool GetData(float[] data, int offsetSamples) { return true; }
	}
	public enum AudioDataLoadState { Unloaded, Loading, Loaded, Failed }

	public sealed partial class Font : Object
	{
		public Font() { }
		public Font(string name) { this.name = name; }
		public Material material { get; set; }
		public int fontSize { get { return 14; } }
		public bool dynamic { get { return true; } }
	}

	public partial class AssetBundle : Object
	{
		readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
		public static AssetBundle LoadFromMemory(byte[] binary) { return binary == null ? null : new AssetBundle { _text = new TextAsset(binary) }; }
		public static AssetBundle LoadFromFile(string path) { return System.IO.File.Exists(path) ? new AssetBundle { name = System.IO.Path.GetFileName(path) } : null; }
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest { assetBundle = LoadFromMemory(binary) }; }
		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) }; }
		public T LoadAsset<T>(string name) where T : Object { return _assets.TryGetValue(name, out Object o) ? o as T : FromBytes<T>(name); }
		public Object LoadAsset(string name) { return _assets.TryGetValue(name, out Object o) ? o : null; }
		public Object LoadAsset(string name, Type type) { return _assets.TryGetValue(name, out Object o) && type.IsInstanceOfType(o) ? o : null; }
		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return new AssetBundleRequest { asset = LoadAsset<T>(name) }; }
		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest { asset = LoadAsset(name, type) }; }
		public T[] LoadAssetWithSubAssets<T>(string name) where T : Object { T a = LoadAsset<T>(name); return a == null ? new T[0] : new[] { a }; }
		public T[] LoadAllAssets<T>() where T : Object { return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<T>(_assets.Values)); }
		public Object[] LoadAllAssets() { return System.Linq.Enumerable.ToArray(_assets.Values); }
		public string[] GetAllAssetNames() { return System.Linq.Enumerable.ToArray(_assets.Keys); }
		public bool Contains(string name) { return _assets.ContainsKey(name); }
		public void Unload(bool unloadAllLoadedObjects) { }
		public static void UnloadAllAssetBundles(bool unloadAllObjects) { }
	}
	public partial class AssetBundleCreateRequest : AsyncOperation { public AssetBundle assetBundle { get; internal set; } }
	public partial class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
		public Object[] allAssets { get { return asset == null ? new Object[0] : new[] { asset }; } }
	}
}
