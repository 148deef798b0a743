// Stand-in for TextMesh Pro (namespace TMPro), the engine's text package: not its code. The text components hold
// their text and settings; the text info counts the visible characters with the rich-text tags left out.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
	public enum TextAlignmentOptions
	{
		TopLeft = 257, Top = 258, TopRight = 260, TopJustified = 264, Left = 513, Center = 514, Right = 516, Justified = 520,
		BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, BaselineLeft = 2049, Baseline = 2050, BaselineRight = 2052,
		MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100, CaplineLeft = 8193, Capline = 8194, CaplineRight = 8196, Converted = 65535
	}
	[Flags] public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32, Strikethrough = 64, Superscript = 128, Subscript = 256, Highlight = 512 }
	public enum TextOverflowModes { Overflow, Ellipsis, Masking, Truncate, ScrollRect, Page, Linked }
	public enum TextureMappingOptions { Character, Line, Paragraph, MatchAspect }
	public enum VertexSortingOrder { Normal, Reverse }

	public partial class TMP_Asset : ScriptableObject { }
	public partial class TMP_FontAsset : TMP_Asset
	{
		public Material material { get; set; }
		public List<TMP_FontAsset> fallbackFontAssetTable { get; set; } = new List<TMP_FontAsset>();
		public bool HasCharacter(char c) { return true; }
	}
	public partial class TMP_SpriteAsset : TMP_Asset { }
	public partial class TMP_StyleSheet : ScriptableObject { }

	public partial struct VertexGradient
	{
		public Color topLeft, topRight, bottomLeft, bottomRight;
		public VertexGradient(Color color) { topLeft = topRight = bottomLeft = bottomRight = color; }
		public VertexGradient(Color color0, Color color1, Color color2, Color color3) { topLeft = color0; topRight = color1; bottomLeft = color2; bottomRight = color3; }
	}

	public partial struct TMP_CharacterInfo
	{
		public char character;
		public int index;
		public bool isVisible;
		public int lineNumber;
		public Vector3 bottomLeft, topLeft, topRight, bottomRight;
		public Color32 color;
		public int materialReferenceIndex;
		public int vertexIndex;
	}
	public partial struct TMP_LineInfo { public int characterCount; public int firstCharacterIndex; public int lastCharacterIndex; }
	public partial struct TMP_MeshInfo { public Vector3[] vertices; public Color32[] colors32; public Mesh mesh; }
	public partial struct TMP_LinkInfo { public string GetLinkID() { return string.Empty; } public string GetLinkText() { return string.Empty; } }

	public partial class TMP_TextInfo
	{
		public TMP_Text textComponent;
		public int characterCount;
		public int spriteCount;
		public int spaceCount;
		public int wordCount;
		public int linkCount;
		public int lineCount;
		public int pageCount = 1;
		public int materialCount = 1;
		public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
		public TMP_LineInfo[] lineInfo = new TMP_LineInfo[0];
		public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
		public TMP_MeshInfo[] meshInfo = new TMP_MeshInfo[1];
		public TMP_TextInfo() { }
		public TMP_TextInfo(TMP_Text textComponent) { this.textComponent = textComponent; }
		public void ClearMeshInfo(bool updateMesh) { }
	}

	public abstract partial class TMP_Text : MaskableGraphic
	{
		static readonly Regex s_tags = new Regex("<[^<>]*>");
		[SerializeField] protected string m_text = string.Empty;
		TMP_TextInfo _info;

		public virtual string text { get { return m_text; } set { m_text = value ?? string.Empty; havePropertiesChanged = true; } }
		public TMP_FontAsset font { get; set; }
		public virtual Material fontSharedMaterial { get; set; }
		public virtual Material fontMaterial { get; set; }
		public float fontSize { get; set; } = 36f;
		public float fontSizeMin { get; set; } = 18f;
		public float fontSizeMax { get; set; } = 72f;
		public bool enableAutoSizing { get; set; }
		public FontStyles fontStyle { get; set; }
		public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
		public bool richText { get; set; } = true;
		public bool enableWordWrapping { get; set; } = true;
		public TextOverflowModes overflowMode { get; set; }
		public float characterSpacing { get; set; }
		public float wordSpacing { get; set; }
		public float lineSpacing { get; set; }
		public float paragraphSpacing { get; set; }
		public Vector4 margin { get; set; }
		public int maxVisibleCharacters { get; set; } = 99999;
		public int maxVisibleWords { get; set; } = 99999;
		public int maxVisibleLines { get; set; } = 99999;
		public int firstVisibleCharacter { get; set; }
		public int pageToDisplay { get; set; } = 1;
		public bool isRightToLeftText { get; set; }
		public bool enableVertexGradient { get; set; }
		public VertexGradient colorGradient { get; set; }
		public Color32 faceColor { get; set; } = Color.white;
		public Color32 outlineColor { get; set; } = Color.black;
		public float outlineWidth { get; set; }
		public bool havePropertiesChanged { get; set; }
		public bool isUsingBold { get { return (fontStyle & FontStyles.Bold) != 0; } }
		public bool autoSizeTextContainer { get; set; }
		public bool enableKerning { get; set; } = true;
		public bool extraPadding { get; set; }
		public bool parseCtrlCharacters { get; set; } = true;
		public bool isOverlay { get; set; }
		public bool isTextOverflowing { get { return false; } }
		public string GetParsedText() { return richText ? s_tags.Replace(m_text, string.Empty) : m_text; }
		public TMP_TextInfo textInfo { get { if (_info == null) { _info = new TMP_TextInfo(this); } Fill(_info); return _info; } }
		public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(preferredWidth, preferredHeight, 0f)); } }
		public Bounds textBounds { get { return bounds; } }
		public Mesh mesh { get; } = new Mesh();
		public float preferredWidth { get { string p = GetParsedText(); int max = 0; foreach (string l in p.Split('\n')) { max = Math.Max(max, l.Length); } return max * fontSize * 0.5f; } }
		public float preferredHeight { get { return (GetParsedText().Split('\n').Length) * fontSize; } }
		public float renderedWidth { get { return preferredWidth; } }
		public float renderedHeight { get { return preferredHeight; } }
		public Vector2 GetPreferredValues() { return new Vector2(preferredWidth, preferredHeight); }
		public Vector2 GetPreferredValues(string t) { return new Vector2(t.Length * fontSize * 0.5f, fontSize); }
		public Vector2 GetPreferredValues(float width, float height) { return GetPreferredValues(); }

		void Fill(TMP_TextInfo info)
		{
			string p = GetParsedText();
			info.characterCount = p.Length;
			info.characterInfo = new TMP_CharacterInfo[p.Length];
			int line = 0;
			for (int i = 0; i < p.Length; i++)
			{
				info.characterInfo[i] = new TMP_CharacterInfo { character = p[i], index = i, isVisible = !char.IsWhiteSpace(p[i]), lineNumber = line, color = color };
				if (p[i] == '\n') { line++; }
			}
			info.lineCount = line + 1;
			info.spaceCount = 0;
			foreach (char c in p) { if (c == ' ') { info.spaceCount++; } }
			info.wordCount = p.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
		}

		public void SetText(string sourceText) { text = sourceText; }
		public void SetText(string sourceText, bool syncTextInputBox) { text = sourceText; }
		public void SetText(string format, float arg0) { text = Format(format, arg0); }
		public void SetText(string format, float arg0, float arg1) { text = Format(format, arg0, arg1); }
		public void SetText(string format, float arg0, float arg1, float arg2) { text = Format(format, arg0, arg1, arg2); }
		public void SetText(System.Text.StringBuilder sb) { text = sb.ToString(); }
		static string Format(string format, params float[] args)
		{
			return Regex.Replace(format, @"\{(\d+)(?::(\d+))?\}", m =>
			{
				float v = args[int.Parse(m.Groups[1].Value)];
				return m.Groups[2].Success ? v.ToString("F" + m.Groups[2].Value) : v.ToString();
			});
		}
		public void ForceMeshUpdate() { havePropertiesChanged = false; }
		public void ForceMeshUpdate(bool ignoreActiveState) { ForceMeshUpdate(); }
		public void ForceMeshUpdate(bool ignoreActiveState, bool forceTextReparsing) { ForceMeshUpdate(); }
		public void UpdateVertexData() { }
		public void UpdateVertexData(TMP_VertexDataUpdateFlags flags) { }
		public void UpdateMeshPadding() { }
		public TMP_TextInfo GetTextInfo(string t) { var i = new TMP_TextInfo(this); string keep = m_text; m_text = t; Fill(i); m_text = keep; return i; }
		public void ClearMesh() { }
		public virtual void SetVerticesDirty(bool b) { }
	}

	[Flags] public enum TMP_VertexDataUpdateFlags { None = 0, Vertices = 1, Uv0 = 2, Uv2 = 4, Uv4 = 8, Colors32 = 16, All = 255 }

	public partial class TextMeshProUGUI : TMP_Text { }
	public partial class TextMeshPro : TMP_Text
	{
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
	}

	public partial class TMP_InputField : Selectable, UnityEngine.EventSystems.ISubmitHandler, UnityEngine.EventSystems.IPointerClickHandler
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
		public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[SerializeField] protected string m_Text = string.Empty;
		public TMP_Text textComponent { get; set; }
		public Graphic placeholder { get; set; }
		public int characterLimit { get; set; }
		public ContentType contentType { get; set; }
		public LineType lineType { get; set; }
		public bool readOnly { get; set; }
		public bool isFocused { get; private set; }
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
		public string text
		{
			get { return m_Text; }
			set { SetText(value, true); }
		}
		public void SetTextWithoutNotify(string input) { SetText(input, false); }
		void SetText(string value, bool notify)
		{
			value = value ?? string.Empty;
			if (characterLimit > 0 && value.Length > characterLimit) { value = value.Substring(0, characterLimit); }
			if (m_Text == value) { return; }
			m_Text = value;
			if (textComponent != null) { textComponent.text = value; }
			if (notify) { onValueChanged.Invoke(value); }
		}
		public void ActivateInputField() { isFocused = true; }
		public void DeactivateInputField() { if (isFocused) { isFocused = false; onEndEdit.Invoke(m_Text); } }
		public virtual void OnSubmit(UnityEngine.EventSystems.BaseEventData eventData) { onSubmit.Invoke(m_Text); }
		public virtual void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { ActivateInputField(); }
	}

	public partial class TMP_Dropdown : Selectable, UnityEngine.EventSystems.IPointerClickHandler, UnityEngine.EventSystems.ISubmitHandler
	{
		[Serializable]
		public class OptionData
		{
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
			public string text { get; set; }
			public Sprite image { get; set; }
		}
		[Serializable] public class DropdownEvent : UnityEvent<int> { }
		[SerializeField] List<OptionData> m_Options = new List<OptionData>();
		[SerializeField] int m_Value;
		public TMP_Text captionText { get; set; }
		public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }
		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
		public int value { get { return m_Value; } set { Set(value, true); } }
		public void SetValueWithoutNotify(int input) { Set(input, false); }
		void Set(int v, bool notify)
		{
			v = Mathf.Clamp(v, 0, Mathf.Max(0, m_Options.Count - 1));
			if (v == m_Value) { return; }
			m_Value = v;
			RefreshShownValue();
			if (notify) { onValueChanged.Invoke(m_Value); }
		}
		public void RefreshShownValue() { if (captionText != null) { captionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text : string.Empty; } }
		public void AddOptions(List<string> options) { foreach (string s in options) { m_Options.Add(new OptionData(s)); } RefreshShownValue(); }
		public void AddOptions(List<OptionData> options) { m_Options.AddRange(options); RefreshShownValue(); }
		public void ClearOptions() { m_Options.Clear(); m_Value = 0; RefreshShownValue(); }
		public virtual void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { }
		public virtual void OnSubmit(UnityEngine.EventSystems.BaseEventData eventData) { }
	}

	public static partial class TMP_Settings
	{
		public static TMP_FontAsset defaultFontAsset { get; set; }
	}
}
