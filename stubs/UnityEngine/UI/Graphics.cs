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
		public void SetAlpha(float alpha) { _alpha = alpha; }
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public sealed partial class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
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
		/// <summary>
		/// Ignores the camera and always returns true, whereas Unity casts the screen point through
		/// the camera onto the rect's plane and returns false when it misses.
		/// </summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
			return true;
		}
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return cam != null ? (Vector2)cam.WorldToScreenPoint(worldPoint) : (Vector2)worldPoint; }
	}
}

namespace UnityEngine.UI
{
	public partial interface ICanvasElement
	{
	}
	public partial interface IMaskable { }
	public partial interface IClippable { }
	public partial interface IMaterialModifier { }
	public partial interface ILayoutElement
	{
	}

	public partial struct UIVertex
	{
	}

	public partial class VertexHelper : IDisposable
	{
		readonly List<UIVertex> _verts = new List<UIVertex>();
		readonly List<int> _indices = new List<int>();
		public VertexHelper() { }
		public void Clear() { _verts.Clear(); _indices.Clear(); }
		public void Dispose() { Clear(); }
	}

	[RequireComponent(typeof(RectTransform)), RequireComponent(typeof(CanvasRenderer))]
	public abstract partial class Graphic : UIBehaviour, ICanvasElement
	{
		[SerializeField] protected Color m_Color = Color.white;
		[SerializeField] protected Material m_Material;
		protected static Material s_DefaultUI;

		public virtual Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }
		public static Material defaultGraphicMaterial { get { return s_DefaultUI ?? (s_DefaultUI = new Material(Shader.Find("UI/Default"))); } }
		public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }
		public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; SetMaterialDirty(); } }
		public virtual Texture mainTexture { get { return null; } }
		public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
		public virtual void SetLayoutDirty() { }
		public virtual void SetVerticesDirty() { }
		public virtual void SetMaterialDirty() { }
		public virtual void SetNativeSize() { }
	}

	public abstract partial class MaskableGraphic : Graphic, IMaskable, IClippable, IMaterialModifier
	{
	}

	public partial class Image : MaskableGraphic, ILayoutElement
	{

		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		Sprite m_OverrideSprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; SetAllDirty(); } }
		public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); SetVerticesDirty(); } }
		public override Texture mainTexture { get { return overrideSprite != null ? overrideSprite.texture : null; } }
		/// <summary>
		/// Divides by a fixed 100, where Unity divides by the reference pixels per unit of the
		/// image's canvas.
		/// </summary>
		public float pixelsPerUnit { get { return overrideSprite != null ? overrideSprite.pixelsPerUnit / 100f : 1f; } }
		public override void SetNativeSize()
		{
			if (overrideSprite != null) { rectTransform.sizeDelta = overrideSprite.rect.size / pixelsPerUnit; }
		}
	}

	public partial class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;
		public Texture texture { get { return m_Texture; } set { m_Texture = value; SetAllDirty(); } }
		public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public override Texture mainTexture { get { return m_Texture; } }
		public override void SetNativeSize() { if (m_Texture != null) { rectTransform.sizeDelta = new Vector2(m_Texture.width, m_Texture.height); } }
	}

	public partial class Text : MaskableGraphic, ILayoutElement
	{
		[SerializeField] protected string m_Text = string.Empty;
		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; SetVerticesDirty(); } }
		public int fontSize { get; set; } = 14;
		public TextAnchor alignment { get; set; }
		public float lineSpacing { get; set; } = 1f;
		/// <summary>
		/// Only a rough estimate of one font size per character on the longest line, so "ab\ncde"
		/// at size 14 gives 42, and the height below takes each line as fontSize times lineSpacing;
		/// Unity measures the font's glyphs.
		/// </summary>
		public virtual float preferredWidth { get { return m_Text.Split('\n').Max(l => l.Length) * fontSize; } }
		public virtual float preferredHeight { get { return (m_Text.Count(c => c == '\n') + 1) * fontSize * lineSpacing; } }
	}

	public partial class GraphicRaycaster : BaseRaycaster
	{
		public override Camera eventCamera { get { return null; } }
		/// <summary>
		/// Adds no hits, and eventCamera is null for every canvas, so nothing is found under the
		/// pointer, unlike Unity's raycaster, which hits the graphics on its canvas.
		/// </summary>
		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
	}

	public partial class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }
		public ScaleMode uiScaleMode { get; set; }
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
		public ScreenMatchMode screenMatchMode { get; set; }
	}
}

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public sealed partial class TextGenerator
	{
		readonly string _text;
		public TextGenerator() : this(string.Empty) { }
		public TextGenerator(string text) { _text = text ?? string.Empty; }
	}
}
