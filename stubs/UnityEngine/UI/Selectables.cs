// Stand-in for the Unity engine (UnityEngine.UI selectables: Selectable, Button, Toggle, ToggleGroup, Slider,
// Scrollbar, ScrollRect, Dropdown, InputField): not Unity's code. They keep their values and call their events on
// click, submit, move and value change as the engine's do.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	[Serializable]
	public partial struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color selectedColor { get; set; }
		public Color disabledColor { get; set; }
		public float colorMultiplier { get; set; }
		public float fadeDuration { get; set; }
		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f), selectedColor = new Color(0.96f, 0.96f, 0.96f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1f, fadeDuration = 0.1f };
			}
		}
	}
	[Serializable]
	public partial struct SpriteState
	{
		public Sprite highlightedSprite { get; set; }
		public Sprite pressedSprite { get; set; }
		public Sprite disabledSprite { get; set; }
	}
	[Serializable]
	public partial struct Navigation
	{
		[Flags] public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
		public Mode mode { get; set; }
		public Selectable selectOnUp { get; set; }
		public Selectable selectOnDown { get; set; }
		public Selectable selectOnLeft { get; set; }
		public Selectable selectOnRight { get; set; }
		public static Navigation defaultNavigation { get { return new Navigation { mode = Mode.Automatic }; } }
	}

	public partial class Selectable : UIBehaviour, IMoveHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		static readonly List<Selectable> s_all = new List<Selectable>();

		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;
		bool m_Pointer, m_Down, m_Selected;

		public Navigation navigation { get; set; } = Navigation.defaultNavigation;
		public Transition transition { get; set; } = Transition.ColorTint;
		public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
		public SpriteState spriteState { get; set; }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }
		public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject) { EventSystem.current.SetSelectedGameObject(null); } } }

		protected override void Awake() { if (m_TargetGraphic == null) { m_TargetGraphic = GetComponent<Graphic>(); } }
		protected override void OnEnable() { s_all.Add(this); }
		protected override void OnDisable() { s_all.Remove(this); InstantClearState(); }

		public virtual bool IsInteractable()
		{
			if (!m_Interactable) { return false; }
			foreach (CanvasGroup g in GetComponentsInParent<CanvasGroup>())
			{
				if (!g.interactable) { return false; }
				if (g.ignoreParentGroups) { break; }
			}
			return true;
		}
		protected virtual void InstantClearState() { m_Pointer = m_Down = m_Selected = false; }

		public virtual Selectable FindSelectableOnLeft() { return navigation.mode == Navigation.Mode.Explicit ? navigation.selectOnLeft : FindSelectable(Vector3.left); }
		public virtual Selectable FindSelectableOnRight() { return navigation.mode == Navigation.Mode.Explicit ? navigation.selectOnRight : FindSelectable(Vector3.right); }
		public virtual Selectable FindSelectableOnUp() { return navigation.mode == Navigation.Mode.Explicit ? navigation.selectOnUp : FindSelectable(Vector3.up); }
		public virtual Selectable FindSelectableOnDown() { return navigation.mode == Navigation.Mode.Explicit ? navigation.selectOnDown : FindSelectable(Vector3.down); }
		/// <summary>
		/// Unity's automatic navigation measures from the edges of each candidate's rect, searches
		/// left and right only when the mode includes Horizontal, and up and down only when it
		/// includes Vertical; this stub measures between transform positions and ignores those two
		/// flags.
		/// </summary>
		public Selectable FindSelectable(Vector3 dir)
		{
			if (navigation.mode == Navigation.Mode.None) { return null; }
			Vector3 pos = transform.position;
			Selectable best = null;
			float bestScore = float.NegativeInfinity;
			foreach (Selectable s in s_all)
			{
				if (s == this || !s.IsInteractable() || s.navigation.mode == Navigation.Mode.None) { continue; }
				Vector3 v = s.transform.position - pos;
				float dot = Vector3.Dot(dir, v);
				if (dot <= 0f) { continue; }
				float score = dot / v.sqrMagnitude;
				if (score > bestScore) { bestScore = score; best = s; }
			}
			return best;
		}

		public virtual void OnMove(AxisEventData eventData)
		{
			Selectable next = null;
			switch (eventData.moveDir)
			{
				case MoveDirection.Right: next = FindSelectableOnRight(); break;
				case MoveDirection.Up: next = FindSelectableOnUp(); break;
				case MoveDirection.Left: next = FindSelectableOnLeft(); break;
				case MoveDirection.Down: next = FindSelectableOnDown(); break;
			}
			if (next != null && next.IsActive()) { eventData.selectedObject = next.gameObject; }
		}
		/// <summary>
		/// Only records the pointer; Unity's selectable also applies its transition (colour tint,
		/// sprite swap or animation) to the target graphic, which this stub never does for any
		/// state.
		/// </summary>
		public virtual void OnPointerEnter(PointerEventData eventData) { m_Pointer = true; }
		public virtual void OnSelect(BaseEventData eventData) { m_Selected = true; }
		public virtual void OnDeselect(BaseEventData eventData) { m_Selected = false; }
	}

	public partial class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		void Press()
		{
			if (!IsActive() || !IsInteractable()) { return; }
			m_OnClick.Invoke();
		}
		public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) { Press(); } }
		public virtual void OnSubmit(BaseEventData eventData) { Press(); }
	}

	public partial class Toggle : Selectable, IPointerClickHandler, ISubmitHandler, ICanvasElement
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		[SerializeField] bool m_IsOn;
		[SerializeField] ToggleGroup m_Group;
		public Graphic graphic;
		public ToggleEvent onValueChanged = new ToggleEvent();

		public ToggleGroup group
		{
			get { return m_Group; }
			set { if (m_Group != null) { m_Group.UnregisterToggle(this); } m_Group = value; if (m_Group != null && IsActive()) { m_Group.RegisterToggle(this); if (m_IsOn) { m_Group.NotifyToggleOn(this); } } }
		}
		public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
		public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

		protected override void OnEnable()
		{
			base.OnEnable();
			if (m_Group != null) { m_Group.RegisterToggle(this); if (m_IsOn) { m_Group.EnsureValidState(); } }
		}
		protected override void OnDisable() { if (m_Group != null) { m_Group.UnregisterToggle(this); } base.OnDisable(); }

		void Set(bool value, bool sendCallback)
		{
			if (m_IsOn == value) { return; }
			m_IsOn = value;
			if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
			{
				if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
				{
					m_IsOn = true;
					m_Group.NotifyToggleOn(this, sendCallback);
				}
			}
			// Unity cross-fades the check graphic over a tenth of a second unless its toggle
			// transition is None; this stub sets the alpha at once.
			if (graphic != null) { graphic.canvasRenderer.SetAlpha(m_IsOn ? 1f : 0f); }
			if (sendCallback) { onValueChanged.Invoke(m_IsOn); }
		}
		void InternalToggle() { if (IsActive() && IsInteractable()) { isOn = !isOn; } }
		public virtual void OnPointerClick(PointerEventData eventData) { if (eventData.button == PointerEventData.InputButton.Left) { InternalToggle(); } }
		public virtual void OnSubmit(BaseEventData eventData) { InternalToggle(); }
	}

	public partial class ToggleGroup : UIBehaviour
	{
		[SerializeField] bool m_AllowSwitchOff;
		readonly List<Toggle> m_Toggles = new List<Toggle>();
		public bool allowSwitchOff { get { return m_AllowSwitchOff; } set { m_AllowSwitchOff = value; } }

		public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) { m_Toggles.Add(toggle); } }
		public void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }
		public void NotifyToggleOn(Toggle toggle) { NotifyToggleOn(toggle, true); }
		public void NotifyToggleOn(Toggle toggle, bool sendCallback)
		{
			foreach (Toggle t in m_Toggles.ToArray())
			{
				if (t == toggle) { continue; }
				if (sendCallback) { t.isOn = false; } else { t.SetIsOnWithoutNotify(false); }
			}
		}
		internal void EnsureValidState()
		{
			if (!allowSwitchOff && !AnyTogglesOn() && m_Toggles.Count > 0) { m_Toggles[0].isOn = true; NotifyToggleOn(m_Toggles[0]); }
			Toggle first = m_Toggles.FirstOrDefault(t => t.isOn);
			if (first != null) { foreach (Toggle t in m_Toggles.Where(t => t.isOn && t != first).ToList()) { t.isOn = false; } }
		}
		public bool AnyTogglesOn() { return m_Toggles.Any(t => t.isOn); }
		public void SetAllTogglesOff() { SetAllTogglesOff(true); }
		public void SetAllTogglesOff(bool sendCallback)
		{
			bool old = m_AllowSwitchOff;
			m_AllowSwitchOff = true;
			foreach (Toggle t in m_Toggles.ToArray()) { if (sendCallback) { t.isOn = false; } else { t.SetIsOnWithoutNotify(false); } }
			m_AllowSwitchOff = old;
		}
	}

	public partial class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler, ICanvasElement
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] protected float m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
		public Direction direction { get; set; }
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value, true); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value, true); } }
		public virtual float value { get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; } set { Set(value, true); } }
		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		float ClampValue(float input)
		{
			float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
			return m_WholeNumbers ? Mathf.Round(v) : v;
		}
		protected virtual void Set(float input, bool sendCallback)
		{
			float v = ClampValue(input);
			if (m_Value == v) { return; }
			m_Value = v;
			if (sendCallback) { m_OnValueChanged.Invoke(v); }
		}
		float StepSize { get { return m_WholeNumbers ? 1f : (maxValue - minValue) * 0.1f; } }
		public override void OnMove(AxisEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) { base.OnMove(eventData); return; }
			bool horizontal = direction == Direction.LeftToRight || direction == Direction.RightToLeft;
			bool reverse = direction == Direction.RightToLeft || direction == Direction.TopToBottom;
			switch (eventData.moveDir)
			{
				// Here a move along the slider's own axis always steps the value, whereas Unity
				// steps it only when no selectable is found on that side, and with explicit
				// navigation to a neighbour it selects that neighbour instead.
				case MoveDirection.Left: if (horizontal) { Set(value + (reverse ? StepSize : -StepSize), true); } else { base.OnMove(eventData); } break;
				case MoveDirection.Right: if (horizontal) { Set(value + (reverse ? -StepSize : StepSize), true); } else { base.OnMove(eventData); } break;
				case MoveDirection.Up: if (!horizontal) { Set(value + (reverse ? -StepSize : StepSize), true); } else { base.OnMove(eventData); } break;
				case MoveDirection.Down: if (!horizontal) { Set(value + (reverse ? StepSize : -StepSize), true); } else { base.OnMove(eventData); } break;
			}
		}
		/// <summary>
		/// Empty, so dragging never changes the value, unlike Unity, which sets it from the pointer
		/// position.
		/// </summary>
		public virtual void OnDrag(PointerEventData eventData) { }
	}

	public partial class Scrollbar : Selectable, IBeginDragHandler, IDragHandler, IInitializePotentialDragHandler, ICanvasElement
	{
		[Serializable] public class ScrollEvent : UnityEvent<float> { }
		[SerializeField] float m_Value;
		[SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();
		public int numberOfSteps { get; set; }
		public float value
		{
			get { float v = m_Value; if (numberOfSteps > 1) { v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1); } return v; }
			set { Set(value, true); }
		}
		public virtual void SetValueWithoutNotify(float input) { Set(input, false); }
		void Set(float input, bool sendCallback)
		{
			float old = m_Value;
			m_Value = Mathf.Clamp01(input);
			if (old != m_Value && sendCallback) { m_OnValueChanged.Invoke(value); }
		}
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData) { }
	}

	public partial class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler, ICanvasElement
	{
		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
		Vector2 m_Normalized = new Vector2(0f, 1f);
		public bool horizontal { get; set; } = true;
		public bool vertical { get; set; } = true;
		public float scrollSensitivity { get; set; } = 1f;
		public Scrollbar horizontalScrollbar { get; set; }
		public Scrollbar verticalScrollbar { get; set; }
		public float horizontalNormalizedPosition { get { return m_Normalized.x; } set { SetNormalized(new Vector2(value, m_Normalized.y)); } }
		public float verticalNormalizedPosition { get { return m_Normalized.y; } set { SetNormalized(new Vector2(m_Normalized.x, value)); } }

		/// <summary>
		/// Unity moves the content and raises onValueChanged from LateUpdate once the position has
		/// changed; this stub keeps only the normalised pair and raises the event at once.
		/// </summary>
		void SetNormalized(Vector2 v)
		{
			v = new Vector2(Mathf.Clamp01(v.x), Mathf.Clamp01(v.y));
			if (v == m_Normalized) { return; }
			m_Normalized = v;
			if (horizontalScrollbar != null) { horizontalScrollbar.SetValueWithoutNotify(v.x); }
			if (verticalScrollbar != null) { verticalScrollbar.SetValueWithoutNotify(v.y); }
			m_OnValueChanged.Invoke(v);
		}
		public virtual void OnScroll(PointerEventData data)
		{
			// Unity moves the content by delta times sensitivity in canvas units, so the step
			// depends on content size; here one unit of scroll is a fixed 0.1 of the range, e.g. a
			// delta of (0, 1) at sensitivity 1 lifts verticalNormalizedPosition from 0.5 to 0.6.
			Vector2 d = data.scrollDelta * 0.1f * scrollSensitivity;
			SetNormalized(new Vector2(horizontal ? m_Normalized.x - d.x : m_Normalized.x, vertical ? m_Normalized.y + d.y : m_Normalized.y));
		}
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData) { }
		protected virtual void LateUpdate() { }
	}

	public partial class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
	{
		[Serializable]
		public class OptionData
		{
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
			public string text { get; set; }
		}
		[Serializable] public class DropdownEvent : UnityEvent<int> { }

		[SerializeField] List<OptionData> m_Options = new List<OptionData>();
		[SerializeField] int m_Value;
		public Text captionText { get; set; }
		public List<OptionData> options { get { return m_Options; } set { m_Options = value; RefreshShownValue(); } }
		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
		public int value { get { return m_Value; } set { Set(value, true); } }
		void Set(int v, bool sendCallback)
		{
			v = Mathf.Clamp(v, 0, Mathf.Max(0, m_Options.Count - 1));
			if (v == m_Value) { return; }
			m_Value = v;
			RefreshShownValue();
			if (sendCallback) { onValueChanged.Invoke(m_Value); }
		}
		public void RefreshShownValue()
		{
			if (captionText != null) { captionText.text = m_Options.Count > 0 && m_Value < m_Options.Count ? m_Options[m_Value].text : string.Empty; }
		}
		public bool IsExpanded { get; private set; }
		public void Show() { IsExpanded = true; }
		public void Hide() { IsExpanded = false; }
		public virtual void OnPointerClick(PointerEventData eventData) { Show(); }
		public virtual void OnSubmit(BaseEventData eventData) { Show(); }
		public virtual void OnCancel(BaseEventData eventData) { Hide(); }
	}

	public partial class InputField : Selectable, IUpdateSelectedHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, ISubmitHandler, ICanvasElement
	{
		public bool isFocused { get; private set; }
		/// <summary>
		/// Focuses at once with no checks, whereas Unity's waits for the next update and does
		/// nothing without a text component and font, or when inactive or not interactable.
		/// </summary>
		public void ActivateInputField() { isFocused = true; }
		public virtual void OnUpdateSelected(BaseEventData eventData) { }
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
		public virtual void OnPointerClick(PointerEventData eventData) { ActivateInputField(); }
		public virtual void OnSubmit(BaseEventData eventData) { ActivateInputField(); }
	}
}
