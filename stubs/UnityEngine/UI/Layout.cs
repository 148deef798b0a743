// Stand-in for the Unity engine (UnityEngine.UI layout): not Unity's code. The layout components hold their
// settings; no layout is computed.
using System;

namespace UnityEngine
{
	[Serializable]
	public partial class RectOffset
	{
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int left { get; set; }
		public int right { get; set; }
		public int top { get; set; }
		public int bottom { get; set; }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
	}
}

namespace UnityEngine.UI
{
	public abstract partial class LayoutGroup : EventSystems.UIBehaviour, ILayoutElement, ILayoutGroup
	{
		public RectOffset padding { get; set; } = new RectOffset();
		public TextAnchor childAlignment { get; set; }
		protected RectTransform rectTransform { get { return transform as RectTransform; } }
		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
		public virtual float minWidth { get { return 0f; } }
		public virtual float preferredWidth { get { return 0f; } }
		public virtual float flexibleWidth { get { return 0f; } }
		public virtual float minHeight { get { return 0f; } }
		public virtual float preferredHeight { get { return 0f; } }
		public virtual float flexibleHeight { get { return 0f; } }
		public virtual int layoutPriority { get { return 0; } }
		public virtual void SetLayoutHorizontal() { }
		public virtual void SetLayoutVertical() { }
	}
	public abstract partial class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
		public bool childForceExpandWidth { get; set; } = true;
		public bool childForceExpandHeight { get; set; } = true;
		public bool childControlWidth { get; set; } = true;
		public bool childControlHeight { get; set; } = true;
		public bool childScaleWidth { get; set; }
		public bool childScaleHeight { get; set; }
		public bool reverseArrangement { get; set; }
	}
	public partial class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public partial class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public partial class GridLayoutGroup : LayoutGroup
	{
		public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
		public enum Axis { Horizontal, Vertical }
		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
		public Corner startCorner { get; set; }
		public Axis startAxis { get; set; }
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
		public Vector2 spacing { get; set; }
		public Constraint constraint { get; set; }
		public int constraintCount { get; set; } = 2;
	}
	public partial class ContentSizeFitter : EventSystems.UIBehaviour, ILayoutSelfController
	{
		public enum FitMode { Unconstrained, MinSize, PreferredSize }
		public FitMode horizontalFit { get; set; }
		public FitMode verticalFit { get; set; }
		public virtual void SetLayoutHorizontal() { }
		public virtual void SetLayoutVertical() { }
	}
	public partial class AspectRatioFitter : EventSystems.UIBehaviour, ILayoutSelfController
	{
		public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }
		public AspectMode aspectMode { get; set; }
		public float aspectRatio { get; set; } = 1f;
		public virtual void SetLayoutHorizontal() { }
		public virtual void SetLayoutVertical() { }
	}
	public partial class LayoutElement : EventSystems.UIBehaviour, ILayoutElement
	{
		public bool ignoreLayout { get; set; }
		public virtual void CalculateLayoutInputHorizontal() { }
		public virtual void CalculateLayoutInputVertical() { }
		public float minWidth { get; set; } = -1f;
		public float preferredWidth { get; set; } = -1f;
		public float flexibleWidth { get; set; } = -1f;
		public float minHeight { get; set; } = -1f;
		public float preferredHeight { get; set; } = -1f;
		public float flexibleHeight { get; set; } = -1f;
		public int layoutPriority { get; set; } = 1;
	}
	public static partial class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
		public static void MarkLayoutForRebuild(RectTransform rect) { }
	}
	public static partial class LayoutUtility
	{
		static float Get(RectTransform rect, Func<ILayoutElement, float> f)
		{
			float v = 0f;
			foreach (ILayoutElement e in rect.GetComponents<ILayoutElement>()) { v = Mathf.Max(v, f(e)); }
			return v;
		}
		public static float GetPreferredWidth(RectTransform rect) { return Get(rect, e => e.preferredWidth); }
		public static float GetPreferredHeight(RectTransform rect) { return Get(rect, e => e.preferredHeight); }
		public static float GetMinWidth(RectTransform rect) { return Get(rect, e => e.minWidth); }
		public static float GetMinHeight(RectTransform rect) { return Get(rect, e => e.minHeight); }
		public static float GetPreferredSize(RectTransform rect, int axis) { return axis == 0 ? GetPreferredWidth(rect) : GetPreferredHeight(rect); }
	}
}
