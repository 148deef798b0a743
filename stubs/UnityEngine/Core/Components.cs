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
		/// <summary>
		/// The same object serves as material and sharedMaterial, unlike Unity, where reading
		/// material gives this renderer its own copy, so a change here reaches every user of the
		/// shared material.
		/// </summary>
		public Material material { get { return _material ?? (_material = new Material(Shader.Find("Standard"))); } set { _material = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public int sortingOrder { get; set; }
		/// <summary>
		/// Property blocks are ignored here and in GetPropertyBlock, so dest is left unchanged.
		/// </summary>
		public void SetPropertyBlock(MaterialPropertyBlock properties) { }
		public void GetPropertyBlock(MaterialPropertyBlock dest) { }
	}
	public sealed partial class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public Vector2 size { get; set; } = Vector2.one;
	}
	public partial class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }
	public sealed partial class LineRenderer : Renderer
	{
		Vector3[] _positions = new Vector3[0];
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public void SetPosition(int index, Vector3 position) { _positions[index] = position; }
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public partial class Camera : Behaviour
	{
		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); } }
		public static Camera current { get { return main; } }
		public float fieldOfView { get; set; } = 60f;
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		/// <summary>
		/// The aspect always follows the fixed screen size and setting it is ignored.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } set { } }
		public Color backgroundColor { get; set; } = Color.black;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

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
		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 near = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			Vector3 far = ScreenToWorldPoint(new Vector3(s.x, s.y, farClipPlane));
			return new Ray(near, far - near);
		}
	}
	public sealed partial class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
	}

	public static partial class RenderSettings
	{
		public static Material skybox { get; set; }
	}

	public static partial class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public static partial class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = string.Empty;
	}

	public partial struct LayerMask
	{
		int m_Mask;
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
		static readonly string[] s_names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(s_names, layerName); }
	}
}

namespace UnityEngine.Rendering
{
}
