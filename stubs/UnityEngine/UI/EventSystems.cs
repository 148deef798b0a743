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
	public partial interface IPointerExitHandler : IEventSystemHandler { }
	public partial interface IPointerDownHandler : IEventSystemHandler { }
	public partial interface IPointerUpHandler : IEventSystemHandler { }
	public partial interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public partial interface IInitializePotentialDragHandler : IEventSystemHandler { }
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
	}

	public partial class BaseEventData : AbstractEventData
	{
		readonly EventSystem m_EventSystem;
		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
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
	}

	public partial class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public GameObject pointerEnter { get; set; }
		public GameObject pointerDrag { get; set; }
		public RaycastResult pointerCurrentRaycast { get; set; }
		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
		public int clickCount { get; set; }
		public Vector2 scrollDelta { get; set; }
		public bool dragging { get; set; }
		public InputButton button { get; set; }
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
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick(ValidateEventData<PointerEventData>(d));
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
	}

	public partial class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
		protected virtual void OnValidate() { }
		protected virtual void Reset() { }
	}

	public partial class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_systems = new List<EventSystem>();
		GameObject m_CurrentSelected;
		bool m_Selecting;

		public static EventSystem current
		{
			get { return s_systems.Count > 0 ? s_systems[0] : null; }
			// A system that is not in the list is inserted at the front here; Unity leaves the
			// list unchanged and logs an error for an unknown EventSystem.
			set { if (value != null) { s_systems.Remove(value); s_systems.Insert(0, value); } }
		}

		public GameObject firstSelectedGameObject { get; set; }
		public bool sendNavigationEvents { get; set; } = true;
		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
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
		/// <summary>
		/// Always false in this stub; Unity reports whether the current pointer is over an object
		/// its input module found under it.
		/// </summary>
		public bool IsPointerOverGameObject() { return false; }

		protected virtual void Update()
		{
			// Unity's Update also ticks every input module and chooses the active one among the
			// supported ones; here the first module found on this object is processed whenever it
			// is enabled.
			if (current != this) { return; }
			BaseInputModule module = currentInputModule;
			if (module != null && module.isActiveAndEnabled) { module.Process(); }
		}
	}

	public abstract partial class BaseInputModule : UIBehaviour
	{
		protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }
		public abstract void Process();
		protected static MoveDirection DetermineMoveDirection(float x, float y)
		{
			if (new Vector2(x, y).sqrMagnitude < 0.36f) { return MoveDirection.None; }
			if (Mathf.Abs(x) > Mathf.Abs(y)) { return x > 0f ? MoveDirection.Right : MoveDirection.Left; }
			return y > 0f ? MoveDirection.Up : MoveDirection.Down;
		}
	}

	public abstract partial class PointerInputModule : BaseInputModule
	{
	}

	public partial class StandaloneInputModule : PointerInputModule
	{
		public string horizontalAxis { get; set; } = "Horizontal";
		public string verticalAxis { get; set; } = "Vertical";
		public string submitButton { get; set; } = "Submit";
		public string cancelButton { get; set; } = "Cancel";

		public override void Process()
		{
			EventSystem es = eventSystem;
			// When navigation events are off, Unity's module still sends the update-selected event
			// and skips only move, submit and cancel; here the update event is skipped too.
			if (es == null || !es.sendNavigationEvents) { return; }
			GameObject sel = es.currentSelectedGameObject;
			if (sel == null) { return; }
			var data = new BaseEventData(es);
			ExecuteEvents.Execute(sel, data, ExecuteEvents.updateSelectedHandler);
			// Submit and cancel always run here, before any move; Unity sends move first and then
			// submit or cancel, and skips each later event once an earlier handler has marked the
			// event used.
			if (Input.GetButtonDown(submitButton)) { ExecuteEvents.Execute(es.currentSelectedGameObject, data, ExecuteEvents.submitHandler); }
			if (Input.GetButtonDown(cancelButton)) { ExecuteEvents.Execute(es.currentSelectedGameObject, data, ExecuteEvents.cancelHandler); }
			float x = Input.GetAxisRaw(horizontalAxis), y = Input.GetAxisRaw(verticalAxis);
			// A move here needs an arrow key pressed this frame and does not repeat while the key
			// is held; Unity starts a move when an axis button goes down and repeats it after a
			// delay.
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
	}

	public partial class PhysicsRaycaster : BaseRaycaster
	{
		/// <summary>
		/// When this object has no Camera this gives null; Unity's PhysicsRaycaster falls back to
		/// the main camera.
		/// </summary>
		public override Camera eventCamera { get { return GetComponent<Camera>(); } }
		/// <summary>
		/// An empty body, so nothing is ever appended; Unity casts a physics ray from the event
		/// camera and appends the colliders it hits.
		/// </summary>
		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
	}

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

		void Run(EventTriggerType id, BaseEventData data)
		{
			foreach (Entry e in m_Delegates.ToArray()) { if (e.eventID == id) { e.callback?.Invoke(data); } }
		}
		public virtual void OnPointerEnter(PointerEventData eventData) { Run(EventTriggerType.PointerEnter, eventData); }
		public virtual void OnDrag(PointerEventData eventData) { Run(EventTriggerType.Drag, eventData); }
		public virtual void OnDrop(PointerEventData eventData) { Run(EventTriggerType.Drop, eventData); }
		public virtual void OnPointerClick(PointerEventData eventData) { Run(EventTriggerType.PointerClick, eventData); }
		public virtual void OnSelect(BaseEventData eventData) { Run(EventTriggerType.Select, eventData); }
		public virtual void OnDeselect(BaseEventData eventData) { Run(EventTriggerType.Deselect, eventData); }
		public virtual void OnScroll(PointerEventData eventData) { Run(EventTriggerType.Scroll, eventData); }
		public virtual void OnMove(AxisEventData eventData) { Run(EventTriggerType.Move, eventData); }
		public virtual void OnUpdateSelected(BaseEventData eventData) { Run(EventTriggerType.UpdateSelected, eventData); }
		public virtual void OnBeginDrag(PointerEventData eventData) { Run(EventTriggerType.BeginDrag, eventData); }
		public virtual void OnEndDrag(PointerEventData eventData) { Run(EventTriggerType.EndDrag, eventData); }
		public virtual void OnSubmit(BaseEventData eventData) { Run(EventTriggerType.Submit, eventData); }
		public virtual void OnCancel(BaseEventData eventData) { Run(EventTriggerType.Cancel, eventData); }
	}
}
