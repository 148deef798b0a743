// Stand-in for the Unity engine (UnityEngine.EventSystems): not Unity's code. ExecuteEvents calls the handlers of
// a GameObject's active components; EventSystem keeps the selection; the input module sends the keys' move,
// submit and cancel events to the selected object. There is no pointer raycast: a test sends pointer events itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
	public partial interface IEventSystemHandler { }
	public partial interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public partial interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public partial interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public partial interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public partial interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public partial interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
	public partial interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public partial interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public partial interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public partial interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
	public partial interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
	public partial interface IUpdateSelectedHandler : IEventSystemHandler { void OnUpdateSelected(BaseEventData eventData); }
	public partial interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public partial interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public partial interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }
	public partial interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public partial interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }

	public enum MoveDirection { Left, Up, Right, Down, None }
	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel }

	public abstract partial class AbstractEventData
	{
		protected bool m_Used;
		public virtual void Reset() { m_Used = false; }
		public virtual void Use() { m_Used = true; }
		public virtual bool used { get { return m_Used; } }
	}

	public partial class BaseEventData : AbstractEventData
	{
		readonly EventSystem m_EventSystem;
		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
		public BaseInputModule currentInputModule { get { return m_EventSystem != null ? m_EventSystem.currentInputModule : null; } }
		public GameObject selectedObject
		{
			get { return m_EventSystem != null ? m_EventSystem.currentSelectedGameObject : null; }
			set { m_EventSystem?.SetSelectedGameObject(value, this); }
		}
	}

	public partial class AxisEventData : BaseEventData
	{
		public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 moveVector { get; set; }
		public MoveDirection moveDir { get; set; }
	}

	public partial struct RaycastResult
	{
		public GameObject gameObject { get; set; }
		public BaseRaycaster module;
		public float distance;
		public float index;
		public int depth;
		public int sortingLayer;
		public int sortingOrder;
		public Vector3 worldPosition;
		public Vector3 worldNormal;
		public Vector2 screenPosition;
		public bool isValid { get { return gameObject != null; } }
		public void Clear() { this = default(RaycastResult); }
	}

	public partial class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }
		public enum FramePressState { Pressed, Released, PressedAndReleased, NotChanged }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public List<GameObject> hovered = new List<GameObject>();
		public GameObject pointerEnter { get; set; }
		public GameObject lastPress { get; private set; }
		GameObject m_PointerPress;
		public GameObject pointerPress { get { return m_PointerPress; } set { if (m_PointerPress != value) { lastPress = m_PointerPress; m_PointerPress = value; } } }
		public GameObject rawPointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public GameObject pointerClick { get; set; }
		public RaycastResult pointerCurrentRaycast { get; set; }
		public RaycastResult pointerPressRaycast { get; set; }
		public bool eligibleForClick { get; set; }
		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public float clickTime { get; set; }
		public int clickCount { get; set; }
		public Vector2 scrollDelta { get; set; }
		public bool useDragThreshold { get; set; }
		public bool dragging { get; set; }
		public InputButton button { get; set; }
		public Camera enterEventCamera { get { return null; } }
		public Camera pressEventCamera { get { return null; } }
		public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }
		public bool IsScrolling() { return scrollDelta.sqrMagnitude > 0f; }
	}

	public static partial class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static T ValidateEventData<T>(BaseEventData data) where T : class
		{
			if (!(data is T t)) { throw new ArgumentException("Invalid type: " + data?.GetType() + " passed to event expecting " + typeof(T)); }
			return t;
		}

		public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, d) => h.OnPointerEnter(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, d) => h.OnPointerExit(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag { get; } = (h, d) => h.OnInitializePotentialDrag(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IDropHandler> dropHandler { get; } = (h, d) => h.OnDrop(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IScrollHandler> scrollHandler { get; } = (h, d) => h.OnScroll(ValidateEventData<PointerEventData>(d));
		public static EventFunction<IUpdateSelectedHandler> updateSelectedHandler { get; } = (h, d) => h.OnUpdateSelected(d);
		public static EventFunction<ISelectHandler> selectHandler { get; } = (h, d) => h.OnSelect(d);
		public static EventFunction<IDeselectHandler> deselectHandler { get; } = (h, d) => h.OnDeselect(d);
		public static EventFunction<IMoveHandler> moveHandler { get; } = (h, d) => h.OnMove(ValidateEventData<AxisEventData>(d));
		public static EventFunction<ISubmitHandler> submitHandler { get; } = (h, d) => h.OnSubmit(d);
		public static EventFunction<ICancelHandler> cancelHandler { get; } = (h, d) => h.OnCancel(d);

		static IEnumerable<T> Handlers<T>(GameObject target) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy) { return Enumerable.Empty<T>(); }
			return target.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>().ToList();
		}

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			var handlers = Handlers<T>(target).ToList();
			foreach (T h in handlers)
			{
				try { functor(h, eventData); }
				catch (Exception e) { Debug.LogException(e); }
			}
			return handlers.Count > 0;
		}

		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			GameObject h = GetEventHandler<T>(root);
			if (h != null) { Execute(h, eventData, callbackFunction); }
			return h;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler { return Handlers<T>(go).Any(); }

		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			for (Transform t = root != null ? root.transform : null; t != null; t = t.parent)
			{
				if (CanHandleEvent<T>(t.gameObject)) { return t.gameObject; }
			}
			return null;
		}
	}

	public partial class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
		protected virtual void OnRectTransformDimensionsChange() { }
		protected virtual void OnBeforeTransformParentChanged() { }
		protected virtual void OnTransformParentChanged() { }
		protected virtual void OnDidApplyAnimationProperties() { }
		protected virtual void OnCanvasGroupChanged() { }
		protected virtual void OnCanvasHierarchyChanged() { }
		protected virtual void OnValidate() { }
		protected virtual void Reset() { }
		public bool IsDestroyed() { return !this; }
	}

	public partial class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_systems = new List<EventSystem>();
		GameObject m_CurrentSelected;
		bool m_Selecting;

		public static EventSystem current
		{
			get { return s_systems.Count > 0 ? s_systems[0] : null; }
			set { if (value != null) { s_systems.Remove(value); s_systems.Insert(0, value); } }
		}

		public GameObject firstSelectedGameObject { get; set; }
		public bool sendNavigationEvents { get; set; } = true;
		public int pixelDragThreshold { get; set; } = 10;
		public bool alreadySelecting { get { return m_Selecting; } }
		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
		[Obsolete] public GameObject lastSelectedGameObject { get { return null; } }
		public bool isFocused { get { return true; } }
		public BaseInputModule currentInputModule { get { return GetComponent<BaseInputModule>(); } }

		protected override void OnEnable() { base.OnEnable(); s_systems.Add(this); }
		protected override void OnDisable() { s_systems.Remove(this); base.OnDisable(); }
		protected override void Start()
		{
			base.Start();
			if (firstSelectedGameObject != null && m_CurrentSelected == null) { SetSelectedGameObject(firstSelectedGameObject); }
		}

		public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_Selecting) { Debug.LogError("Attempting to select " + selected + "while already selecting an object."); return; }
			m_Selecting = true;
			if (selected != m_CurrentSelected)
			{
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
				m_CurrentSelected = selected;
				ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			}
			m_Selecting = false;
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) { raycastResults.Clear(); }
		public bool IsPointerOverGameObject() { return false; }
		public bool IsPointerOverGameObject(int pointerId) { return false; }
		public void UpdateModules() { }

		protected virtual void Update()
		{
			if (current != this) { return; }
			BaseInputModule module = currentInputModule;
			if (module != null && module.isActiveAndEnabled) { module.Process(); }
		}
	}

	public abstract partial class BaseInputModule : UIBehaviour
	{
		protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }
		public BaseInput input { get; } = new BaseInput();
		public abstract void Process();
		public virtual bool IsPointerOverGameObject(int pointerId) { return false; }
		public virtual bool ShouldActivateModule() { return enabled && gameObject.activeInHierarchy; }
		public virtual void ActivateModule() { }
		public virtual void DeactivateModule() { }
		public virtual void UpdateModule() { }
		public virtual bool IsModuleSupported() { return true; }
		protected static MoveDirection DetermineMoveDirection(float x, float y)
		{
			if (new Vector2(x, y).sqrMagnitude < 0.36f) { return MoveDirection.None; }
			if (Mathf.Abs(x) > Mathf.Abs(y)) { return x > 0f ? MoveDirection.Right : MoveDirection.Left; }
			return y > 0f ? MoveDirection.Up : MoveDirection.Down;
		}
	}

	public partial class BaseInput : UIBehaviour
	{
		public virtual Vector2 mousePosition { get { return Input.mousePosition; } }
		public virtual bool GetMouseButtonDown(int button) { return Input.GetMouseButtonDown(button); }
		public virtual bool GetMouseButtonUp(int button) { return Input.GetMouseButtonUp(button); }
		public virtual bool GetMouseButton(int button) { return Input.GetMouseButton(button); }
		public virtual float GetAxisRaw(string axisName) { return Input.GetAxisRaw(axisName); }
		public virtual bool GetButtonDown(string buttonName) { return Input.GetButtonDown(buttonName); }
	}

	public abstract partial class PointerInputModule : BaseInputModule
	{
		public const int kMouseLeftId = -1;
	}

	public partial class StandaloneInputModule : PointerInputModule
	{
		public string horizontalAxis { get; set; } = "Horizontal";
		public string verticalAxis { get; set; } = "Vertical";
		public string submitButton { get; set; } = "Submit";
		public string cancelButton { get; set; } = "Cancel";
		public float inputActionsPerSecond { get; set; } = 10f;
		public float repeatDelay { get; set; } = 0.5f;
		public bool forceModuleActive { get; set; }

		public override void Process()
		{
			EventSystem es = eventSystem;
			if (es == null || !es.sendNavigationEvents) { return; }
			GameObject sel = es.currentSelectedGameObject;
			if (sel == null) { return; }
			var data = new BaseEventData(es);
			ExecuteEvents.Execute(sel, data, ExecuteEvents.updateSelectedHandler);
			if (Input.GetButtonDown(submitButton)) { ExecuteEvents.Execute(es.currentSelectedGameObject, data, ExecuteEvents.submitHandler); }
			if (Input.GetButtonDown(cancelButton)) { ExecuteEvents.Execute(es.currentSelectedGameObject, data, ExecuteEvents.cancelHandler); }
			float x = Input.GetAxisRaw(horizontalAxis), y = Input.GetAxisRaw(verticalAxis);
			bool pressed = Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow);
			MoveDirection dir = DetermineMoveDirection(x, y);
			if (pressed && dir != MoveDirection.None)
			{
				var axis = new AxisEventData(es) { moveVector = new Vector2(x, y), moveDir = dir };
				ExecuteEvents.Execute(es.currentSelectedGameObject, axis, ExecuteEvents.moveHandler);
			}
		}
	}

	public abstract partial class BaseRaycaster : UIBehaviour
	{
		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
		public abstract Camera eventCamera { get; }
		public virtual int sortOrderPriority { get { return int.MinValue; } }
		public virtual int renderOrderPriority { get { return int.MinValue; } }
	}

	public partial class PhysicsRaycaster : BaseRaycaster
	{
		public override Camera eventCamera { get { return GetComponent<Camera>(); } }
		public LayerMask eventMask { get; set; } = -1;
		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
	}
	public partial class Physics2DRaycaster : PhysicsRaycaster { }

	public partial class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDragHandler, IDropHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler, ISelectHandler, IDeselectHandler, IScrollHandler, IMoveHandler, IUpdateSelectedHandler, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, ISubmitHandler, ICancelHandler
	{
		[Serializable] public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		[SerializeField] List<Entry> m_Delegates = new List<Entry>();
		public List<Entry> triggers { get { return m_Delegates; } set { m_Delegates = value; } }
		[Obsolete] public List<Entry> delegates { get { return triggers; } set { triggers = value; } }

		void Run(EventTriggerType id, BaseEventData data)
		{
			foreach (Entry e in m_Delegates.ToArray()) { if (e.eventID == id) { e.callback?.Invoke(data); } }
		}
		public virtual void OnPointerEnter(PointerEventData eventData) { Run(EventTriggerType.PointerEnter, eventData); }
		public virtual void OnPointerExit(PointerEventData eventData) { Run(EventTriggerType.PointerExit, eventData); }
		public virtual void OnDrag(PointerEventData eventData) { Run(EventTriggerType.Drag, eventData); }
		public virtual void OnDrop(PointerEventData eventData) { Run(EventTriggerType.Drop, eventData); }
		public virtual void OnPointerDown(PointerEventData eventData) { Run(EventTriggerType.PointerDown, eventData); }
		public virtual void OnPointerUp(PointerEventData eventData) { Run(EventTriggerType.PointerUp, eventData); }
		public virtual void OnPointerClick(PointerEventData eventData) { Run(EventTriggerType.PointerClick, eventData); }
		public virtual void OnSelect(BaseEventData eventData) { Run(EventTriggerType.Select, eventData); }
		public virtual void OnDeselect(BaseEventData eventData) { Run(EventTriggerType.Deselect, eventData); }
		public virtual void OnScroll(PointerEventData eventData) { Run(EventTriggerType.Scroll, eventData); }
		public virtual void OnMove(AxisEventData eventData) { Run(EventTriggerType.Move, eventData); }
		public virtual void OnUpdateSelected(BaseEventData eventData) { Run(EventTriggerType.UpdateSelected, eventData); }
		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { Run(EventTriggerType.InitializePotentialDrag, eventData); }
		public virtual void OnBeginDrag(PointerEventData eventData) { Run(EventTriggerType.BeginDrag, eventData); }
		public virtual void OnEndDrag(PointerEventData eventData) { Run(EventTriggerType.EndDrag, eventData); }
		public virtual void OnSubmit(BaseEventData eventData) { Run(EventTriggerType.Submit, eventData); }
		public virtual void OnCancel(BaseEventData eventData) { Run(EventTriggerType.Cancel, eventData); }
	}
}
