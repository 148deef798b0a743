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

	public abstract partial class TMP_Text : MaskableGraphic
	{
		[SerializeField] protected string m_text = string.Empty;

		public virtual string text { get { return m_text; } set { m_text = value ?? string.Empty; havePropertiesChanged = true; } }
		public float fontSize { get; set; } = 36f;
		public int maxVisibleCharacters { get; set; } = 99999;
		public bool havePropertiesChanged { get; set; }
	}

	public partial class TextMeshProUGUI : TMP_Text { }

	public partial class TMP_InputField : Selectable, UnityEngine.EventSystems.ISubmitHandler, UnityEngine.EventSystems.IPointerClickHandler
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[SerializeField] protected string m_Text = string.Empty;
		public bool isFocused { get; private set; }
		public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
		public void ActivateInputField() { isFocused = true; }
		public virtual void OnSubmit(UnityEngine.EventSystems.BaseEventData eventData) { onSubmit.Invoke(m_Text); }
		public virtual void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData) { ActivateInputField(); }
	}
}
