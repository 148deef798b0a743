// Stand-in for the Unity engine (UnityEngine.UI graphics, canvas and layout): not Unity's code. The components hold
// their values (colour, sprite, fill, text, alpha...) as the game sets them; nothing is drawn or laid out.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine
{
	public sealed partial class CanvasRenderer : Component
	{
		float _alpha = 1f;
		public Color color { get; set; } = Color.white;
		public bool cull { get; set; }
		public int materialCount { get; set; }
		public void SetAlpha(float alpha) { _alpha = alpha; }
		public float GetAlpha() { return _alpha; }
		public void SetColor(Color c) { color = c; }
		public Color GetColor() { return color; }
		public void Clear() { }
		public void SetMaterial(Material material, Texture texture) { }
		public void SetTexture(Texture texture) { }
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	[Flags] public enum AdditionalCanvasShaderChannels { None = 0, TexCoord1 = 1, TexCoord2 = 2, TexCoord3 = 4, Normal = 8, Tangent = 16 }

	public sealed partial class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public float planeDistance { get; set; } = 100f;
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool overrideSorting { get; set; }
		public bool pixelPerfect { get; set; }
		public float scaleFactor { get; set; } = 1f;
		public float referencePixelsPerUnit { get; set; } = 100f;
		public int targetDisplay { get; set; }
		public AdditionalCanvasShaderChannels additionalShaderChannels { get; set; }
		public bool isRootCanvas { get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; } }
		public Canvas rootCanvas { get { Canvas c = this; foreach (Canvas p in GetComponentsInParent<Canvas>(true)) { c = p; } return c; } }
		public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } }
		public static void ForceUpdateCanvases() { }
		public static event Action willRenderCanvases { add { } remove { } }
	}

	public sealed partial class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}

	public static partial class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
			return true;
		}
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
			return true;
		}
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) { return RectangleContainsScreenPoint(rect, screenPoint, null); }
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 local);
			return rect.rect.Contains(local);
		}
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : (Vector2)worldPoint; }
		public static Bounds CalculateRelativeRectTransformBounds(Transform trans) { return CalculateRelativeRectTransformBounds(trans, trans); }
		public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
		{
			var b = new Bounds(Vector3.zero, Vector3.zero);
			if (child is RectTransform rt) { Rect r = rt.rect; b = new Bounds(r.center, r.size); }
			return b;
		}
		public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) { return point; }
	}
}

namespace UnityEngine.UI
{
	public partial interface ICanvasElement
	{
		void Rebuild(CanvasUpdate executing);
		Transform transform { get; }
		void LayoutComplete();
		void GraphicUpdateComplete();
		bool IsDestroyed();
	}
	public enum CanvasUpdate { Prelayout, Layout, PostLayout, PreRender, LatePreRender, MaxUpdateValue }
	public partial interface IMaskable { void RecalculateMasking(); }
	public partial interface IClippable { void RecalculateClipping(); }
	public partial interface IMaterialModifier { Material GetModifiedMaterial(Material baseMaterial); }
	public partial interface IMeshModifier { void ModifyMesh(VertexHelper verts); }
	public partial interface ILayoutElement
	{
		void CalculateLayoutInputHorizontal();
		void CalculateLayoutInputVertical();
		float minWidth { get; }
		float preferredWidth { get; }
		float flexibleWidth { get; }
		float minHeight { get; }
		float preferredHeight { get; }
		float flexibleHeight { get; }
		int layoutPriority { get; }
	}
	public partial interface ILayoutController { void SetLayoutHorizontal(); void SetLayoutVertical(); }
	public partial interface ILayoutGroup : ILayoutController { }
	public partial interface ILayoutSelfController : ILayoutController { }

	public partial struct UIVertex
	{
		public Vector3 position;
		public Vector3 normal;
		public Vector4 tangent;
		public Color32 color;
		public Vector4 uv0, uv1, uv2, uv3;
		public static UIVertex simpleVert { get { return new UIVertex { color = Color.white, normal = Vector3.back }; } }
	}

	public partial class VertexHelper : IDisposable
	{
		readonly List<UIVertex> _verts = new List<UIVertex>();
		readonly List<int> _indices = new List<int>();
		public VertexHelper() { }
		public VertexHelper(Mesh m) { }
		public int currentVertCount { get { return _verts.Count; } }
		public int currentIndexCount { get { return _indices.Count; } }
		public void Clear() { _verts.Clear(); _indices.Clear(); }
		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = _verts[i]; }
		public void SetUIVertex(UIVertex vertex, int i) { _verts[i] = vertex; }
		public void AddVert(Vector3 position, Color32 color, Vector2 uv0) { _verts.Add(new UIVertex { position = position, color = color, uv0 = uv0 }); }
		public void AddVert(UIVertex v) { _verts.Add(v); }
		public void AddTriangle(int idx0, int idx1, int idx2) { _indices.Add(idx0); _indices.Add(idx1); _indices.Add(idx2); }
		public void AddUIVertexQuad(UIVertex[] verts) { int s = _verts.Count; _verts.AddRange(verts); AddTriangle(s, s + 1, s + 2); AddTriangle(s + 2, s + 3, s); }
		public void AddUIVertexTriangleStream(List<UIVertex> verts) { int s = _verts.Count; _verts.AddRange(verts); for (int i = 0; i < verts.Count; i++) { _indices.Add(s + i); } }
		public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); stream.AddRange(_indices.Select(i => _verts[i])); }
		public void FillMesh(Mesh mesh) { }
		public void Dispose() { Clear(); }
	}

	[RequireComponent(typeof(RectTransform)), RequireComponent(typeof(CanvasRenderer))]
	public abstract partial class Graphic : UIBehaviour, ICanvasElement
	{
		[SerializeField] protected Color m_Color = Color.white;
		[SerializeField] protected Material m_Material;
		[SerializeField] bool m_RaycastTarget = true;
		protected static Material s_DefaultUI;

		public virtual Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public Vector4 raycastPadding { get; set; }
		public static Material defaultGraphicMaterial { get { return s_DefaultUI ?? (s_DefaultUI = new Material(Shader.Find("UI/Default"))); } }
		public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }
		public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; SetMaterialDirty(); } }
		public virtual Material materialForRendering { get { return material; } }
		public virtual Texture mainTexture { get { return null; } }
		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
		public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public int depth { get { return transform.GetSiblingIndex(); } }
		public bool useLegacyMeshGeneration { get; set; }

		public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
		public virtual void SetLayoutDirty() { }
		public virtual void SetVerticesDirty() { }
		public virtual void SetMaterialDirty() { }
		public virtual void Rebuild(CanvasUpdate update) { }
		public virtual void LayoutComplete() { }
		public virtual void GraphicUpdateComplete() { }
		public virtual void SetNativeSize() { }
		public virtual bool Raycast(Vector2 sp, Camera eventCamera) { return isActiveAndEnabled && raycastTarget; }
		public Rect GetPixelAdjustedRect() { return rectTransform.rect; }
		public Vector2 PixelAdjustPoint(Vector2 point) { return point; }
		protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
		protected virtual void UpdateGeometry() { }
		protected virtual void UpdateMaterial() { }
		public virtual void OnCullingChanged() { }
		public void RegisterDirtyVerticesCallback(UnityAction action) { }
		public void UnregisterDirtyVerticesCallback(UnityAction action) { }
		public void RegisterDirtyMaterialCallback(UnityAction action) { }
		public void UnregisterDirtyMaterialCallback(UnityAction action) { }

		/// <summary>アルファを時間をかけて変える (フレームごとに進む)</summary>
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			CrossFade(canvasRenderer.GetAlpha(), alpha, duration, a => canvasRenderer.SetAlpha(a));
		}
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			Color from = canvasRenderer.GetColor();
			CrossFade(0f, 1f, duration, t => canvasRenderer.SetColor(Color.Lerp(from, useAlpha ? targetColor : new Color(targetColor.r, targetColor.g, targetColor.b, from.a), t)));
		}
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB) { CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha); }

		void CrossFade(float from, float to, float duration, Action<float> set)
		{
			if (duration <= 0f || !isActiveAndEnabled) { set(to); return; }
			StartCoroutine(Fade(from, to, duration, set));
		}
		static System.Collections.IEnumerator Fade(float from, float to, float duration, Action<float> set)
		{
			for (float t = 0f; t < duration; t += Time.unscaledDeltaTime)
			{
				set(Mathf.Lerp(from, to, t / duration));
				yield return null;
			}
			set(to);
		}
	}

	public abstract partial class MaskableGraphic : Graphic, IMaskable, IClippable, IMaterialModifier
	{
		[Serializable] public class CullStateChangedEvent : UnityEvent<bool> { }
		[SerializeField] bool m_Maskable = true;
		public bool maskable { get { return m_Maskable; } set { m_Maskable = value; } }
		public bool isMaskingGraphic { get; set; }
		public CullStateChangedEvent onCullStateChanged { get; set; } = new CullStateChangedEvent();
		public virtual void RecalculateMasking() { }
		public virtual void RecalculateClipping() { }
		public virtual Material GetModifiedMaterial(Material baseMaterial) { return baseMaterial; }
		public virtual void SetClipRect(Rect clipRect, bool validRect) { }
		public virtual void Cull(Rect clipRect, bool validRect) { }
	}

	public partial class Image : MaskableGraphic, ILayoutElement
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public enum OriginHorizontal { Left, Right }
		public enum OriginVertical { Bottom, Top }
		public enum Origin90 { BottomLeft, TopLeft, TopRight, BottomRight }
		public enum Origin180 { Bottom, Left, Top, Right }
		public enum Origin360 { Bottom, Right, Top, Left }

		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		Sprite m_OverrideSprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; SetAllDirty(); } }
		public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
		public Type type { get; set; }
		public bool preserveAspect { get; set; }
		public bool fillCenter { get; set; } = true;
		public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }
		public bool fillClockwise { get; set; } = true;
		public int fillOrigin { get; set; }
		public float alphaHitTestMinimumThreshold { get; set; }
		public bool useSpriteMesh { get; set; }
		public float pixelsPerUnitMultiplier { get; set; } = 1f;
		public bool hasBorder { get { return overrideSprite != null && overrideSprite.border.sqrMagnitude() > 0f; } }
		public override Texture mainTexture { get { return overrideSprite != null ? overrideSprite.texture : null; } }
		public float pixelsPerUnit { get { return overrideSprite != null ? overrideSprite.pixelsPerUnit / 100f : 1f; } }
		public override void SetNativeSize()
		{
			if (overrideSprite != null) { rectTransform.sizeDelta = overrideSprite.rect.size / pixelsPerUnit; }
		}
		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
		public virtual float minWidth { get { return 0f; } }
		public virtual float preferredWidth { get { return overrideSprite != null ? overrideSprite.rect.size.x / pixelsPerUnit : 0f; } }
		public virtual float flexibleWidth { get { return -1f; } }
		public virtual float minHeight { get { return 0f; } }
		public virtual float preferredHeight { get { return overrideSprite != null ? overrideSprite.rect.size.y / pixelsPerUnit : 0f; } }
		public virtual float flexibleHeight { get { return -1f; } }
		public virtual int layoutPriority { get { return 0; } }
	}

	internal static class V4
	{
		internal static float sqrMagnitude(this Vector4 v) { return v.x * v.x + v.y * v.y + v.z * v.z + v.w * v.w; }
	}

	public partial class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		public Texture texture { get { return m_Texture; } set { m_Texture = value; SetAllDirty(); } }
		public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public override Texture mainTexture { get { return m_Texture; } }
		public override void SetNativeSize() { if (m_Texture != null) { rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height); } }
	}

	public enum HorizontalWrapMode { Wrap, Overflow }
	public enum VerticalWrapMode { Truncate, Overflow }

	public partial class Text : MaskableGraphic, ILayoutElement
	{
		[SerializeField] protected string m_Text = string.Empty;
		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; SetVerticesDirty(); } }
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool alignByGeometry { get; set; }
		public bool supportRichText { get; set; } = true;
		public bool resizeTextForBestFit { get; set; }
		public int resizeTextMinSize { get; set; } = 10;
		public int resizeTextMaxSize { get; set; } = 40;
		public float lineSpacing { get; set; } = 1f;
		public HorizontalWrapMode horizontalOverflow { get; set; }
		public VerticalWrapMode verticalOverflow { get; set; }
		public TextGenerator cachedTextGenerator { get { return new TextGenerator(m_Text); } }
		public float pixelsPerUnit { get { return 1f; } }
		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
		public virtual float minWidth { get { return 0f; } }
		public virtual float preferredWidth { get { return m_Text.Split('\n').Max(l => l.Length) * fontSize; } }
		public virtual float flexibleWidth { get { return -1f; } }
		public virtual float minHeight { get { return 0f; } }
		public virtual float preferredHeight { get { return (m_Text.Count(c => c == '\n') + 1) * fontSize * lineSpacing; } }
		public virtual float flexibleHeight { get { return -1f; } }
		public virtual int layoutPriority { get { return 0; } }
	}

	public partial class Outline : Shadow { }
	public partial class Shadow : BaseMeshEffect
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
		public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
		public bool useGraphicAlpha { get; set; } = true;
		public override void ModifyMesh(VertexHelper vh) { }
	}
	public partial class PositionAsUV1 : BaseMeshEffect { public override void ModifyMesh(VertexHelper vh) { } }
	public abstract partial class BaseMeshEffect : UIBehaviour, IMeshModifier
	{
		protected Graphic graphic { get { return GetComponent<Graphic>(); } }
		public abstract void ModifyMesh(VertexHelper vh);
		public virtual void ModifyMesh(Mesh mesh) { }
	}

	public partial class Mask : UIBehaviour, IMaterialModifier
	{
		public bool showMaskGraphic { get; set; } = true;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public Graphic graphic { get { return GetComponent<Graphic>(); } }
		public virtual bool MaskEnabled() { return IsActive(); }
		public virtual Material GetModifiedMaterial(Material baseMaterial) { return baseMaterial; }
	}
	public partial class RectMask2D : UIBehaviour
	{
		public RectTransform rectTransform { get { return transform as RectTransform; } }
		public Rect canvasRect { get { return rectTransform.rect; } }
		public Vector4 padding { get; set; }
		public Vector2Int softness { get; set; }
	}

	public partial class GraphicRaycaster : BaseRaycaster
	{
		public enum BlockingObjects { None, TwoD, ThreeD, All }
		public bool ignoreReversedGraphics { get; set; } = true;
		public BlockingObjects blockingObjects { get; set; }
		public override Camera eventCamera { get { return null; } }
		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
	}

	public partial class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
		public enum Unit { Centimeters, Millimeters, Inches, Points, Picas }
		public ScaleMode uiScaleMode { get; set; }
		public float referencePixelsPerUnit { get; set; } = 100f;
		public float scaleFactor { get; set; } = 1f;
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
		public ScreenMatchMode screenMatchMode { get; set; }
		public float matchWidthOrHeight { get; set; }
		public float dynamicPixelsPerUnit { get; set; } = 1f;
	}
}

namespace UnityEngine
{
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public sealed partial class TextGenerator
	{
		readonly string _text;
		public TextGenerator() : this(string.Empty) { }
		public TextGenerator(string text) { _text = text ?? string.Empty; }
		public int characterCount { get { return _text.Length; } }
		public int characterCountVisible { get { return _text.Length; } }
		public int lineCount { get { return _text.Split('\n').Length; } }
	}
}
