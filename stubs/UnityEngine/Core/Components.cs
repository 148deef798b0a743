// Stand-in for the Unity engine (renderers, camera, light, animator, particles, physics, audio): not Unity's code.
// Rendering, physics and audio output are plain: the components hold their values and do nothing else.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Renderer : Component
	{
		Material _material;
		public bool enabled { get; set; } = true;
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Material material { get { return _material ?? (_material = new Material(Shader.Find("Standard"))); } set { _material = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { if (value != null && value.Length > 0) { material = value[0]; } } }
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.one); } }
		public Rendering.ShadowCastingMode shadowCastingMode { get; set; }
		public bool receiveShadows { get; set; }
		public void SetPropertyBlock(MaterialPropertyBlock properties) { }
		public void GetPropertyBlock(MaterialPropertyBlock dest) { }
	}

	public enum SpriteDrawMode { Simple, Sliced, Tiled }
	public sealed partial class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		public Vector2 size { get; set; } = Vector2.one;
		public SpriteDrawMode drawMode { get; set; }
	}
	public partial class MeshRenderer : Renderer { }
	public partial class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }
	public sealed partial class MeshFilter : Component
	{
		Mesh _mesh;
		public Mesh mesh { get { return _mesh ?? (_mesh = new Mesh()); } set { _mesh = value; } }
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}
	public enum LineAlignment { View, TransformZ }
	public sealed partial class LineRenderer : Renderer
	{
		Vector3[] _positions = new Vector3[0];
		public int positionCount { get { return _positions.Length; } set { Array.Resize(ref _positions, value); } }
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float widthMultiplier { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public bool useWorldSpace { get; set; } = true;
		public bool loop { get; set; }
		public LineAlignment alignment { get; set; }
		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
		public Vector3 GetPosition(int index) { return _positions[index]; }
		public void SetPositions(Vector3[] positions) { _positions = (Vector3[])positions.Clone(); }
		public int GetPositions(Vector3[] positions) { Array.Copy(_positions, positions, Math.Min(positions.Length, _positions.Length)); return _positions.Length; }
		public void SetVertexCount(int count) { positionCount = count; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
	}
	public sealed partial class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
		public bool emitting { get; set; } = true;
		public void Clear() { }
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public partial class Camera : Behaviour
	{
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
		public static Camera current { get { return main; } }
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>(); } }
		public float fieldOfView { get; set; } = 60f;
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public float aspect { get { return (float)Screen.width / Screen.height; } set { } }
		public Color backgroundColor { get; set; } = Color.black;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public int cullingMask { get; set; } = -1;
		public RenderTexture targetTexture { get; set; }
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public Rect pixelRect { get { return new Rect(0f, 0f, pixelWidth, pixelHeight); } set { } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public bool allowHDR { get; set; }
		public bool allowMSAA { get; set; }
		public DepthTextureMode depthTextureMode { get; set; }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformPoint(p);
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * Mathf.Max(v.z, 0.0001f);
			return new Vector3((v.x / (h * aspect) + 1f) * 0.5f * pixelWidth, (v.y / h + 1f) * 0.5f * pixelHeight, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float z = s.z;
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			return transform.TransformPoint(new Vector3((s.x / pixelWidth * 2f - 1f) * h * aspect, (s.y / pixelHeight * 2f - 1f) * h, z));
		}
		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z)); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			Vector3 far = ScreenToWorldPoint(new Vector3(s.x, s.y, farClipPlane));
			return new Ray(near, far - near);
		}
		public Ray ViewportPointToRay(Vector3 v) { return ScreenPointToRay(ViewportToScreenPoint(v)); }
		public void Render() { }
	}
	[Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

	public enum LightType { Spot, Directional, Point, Area }
	public sealed partial class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Directional;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
		public LightShadows shadows { get; set; }
	}
	public enum LightShadows { None, Hard, Soft }

	public static partial class RenderSettings
	{
		public static Color ambientLight { get; set; } = Color.gray;
		public static Color ambientSkyColor { get; set; } = Color.gray;
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.gray;
		public static Material skybox { get; set; }
	}

	public static partial class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
	}

	public static partial class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;
		public static int antiAliasing { get; set; }
		public static int GetQualityLevel() { return 0; }
		public static void SetQualityLevel(int index) { }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { }
		public static string[] names { get { return new[] { "Default" }; } }
	}

	public static partial class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}
	public enum CursorLockMode { None, Locked, Confined }
	public enum CursorMode { Auto, ForceSoftware }

	public static partial class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = string.Empty;
	}

	public partial struct LayerMask
	{
		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
		static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(s_names, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < s_names.Length ? s_names[layer] : string.Empty; }
		public static int GetMask(params string[] layerNames) { int m = 0; foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) { m |= 1 << l; } } return m; }
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
