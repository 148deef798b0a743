/*
 * Makes a UI element draggable through the Unity event system. Awake records the home state of
 * _DrugTarget: its anchored position, parent and sibling index. OnBeginDrag stores the offset
 * between the press point and the target. Each OnDrag may reparent the target under a canvas, move
 * it with the pointer along the unlocked axes and clamp it inside that canvas. OnEndDrag, or a
 * DropReciever receiving the drop, calls ResetPosision to restore the home state. The handlers act
 * only for the left button while enableDrag is set, and each phase invokes its event with this
 * expander's data.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Linq;


///<summary>
/// ドラッグ＆ドロップ使用時のツール群
///</summary>
///<ver>3.0.0</ver>
///<last>23/04/21</last>

namespace CoreSystem.Expander {
  [AddComponentMenu("Core/Expander/DrugDrop/DrugExpander")]
  [DisallowMultipleComponent]
  public class DrugExpander : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
  {
    
    /// <summary>
    /// vertical lets only y follow the pointer, and horizontal lets only x follow it.
    /// </summary>
    public enum LockType {
      none, //自由移動
      vertical, //移動制限（垂直）
      horizontal, //移動制限（水平）
    }

    #region serialize field
    /// <summary>
    /// Canvas that the target is moved under while dragging and kept inside. When null, the parent
    /// stays the same and no clamping is done.
    /// </summary>
    [SerializeField] private Canvas _DrugingTarget;
    /// <summary>
    /// The object that actually moves. It may differ from this component's own object, and Awake
    /// reads it, so it must be assigned.
    /// </summary>
    [SerializeField] private GameObject _DrugTarget;
    [SerializeField] private LockType m_dragLockType = LockType.none;
    private Vector2 m_startPos;
    /// <summary>
    /// Offset subtracted from the pointer position on every drag frame. It is set in OnBeginDrag.
    /// </summary>
    private Vector2 m_pointer;
    private Transform _parentBack ;
    private int _siblingIndex ;

    /// <summary>
    /// 1 uses _ExtendPos as the offset, 2 uses the press-relative offset plus _ExtendPos, and any
    /// other value uses the press-relative offset alone.
    /// </summary>
    [SerializeField] private int _posMode = 0 ;
    [SerializeField] private ExpanderData _expanderData;
    /// <summary>
    /// Compared with DropReciever.id to decide whether a drop fires that receiver's event.
    /// </summary>
    [SerializeField] public string id = string.Empty;

    /// <summary>
    /// ドラッグ開始時のイベント
    /// </summary>
    [SerializeField] private ExpanderButtonEvent m_OnBeginDrag = new ExpanderButtonEvent ();

    /// <summary>
    /// ドラッグ中のイベント
    /// </summary>
    [SerializeField] private ExpanderButtonEvent m_OnDrag = new ExpanderButtonEvent ();

    /// <summary>
    /// ドラッグ終了時のイベント
    /// </summary>
    [SerializeField] private ExpanderButtonEvent m_OnEndDrag = new ExpanderButtonEvent ();

    [SerializeField] private bool m_enableDrag = true ;

    [SerializeField] private Vector2 _ExtendPos = Vector2.zero ;

    #endregion ////////////////////////////////////////////////////////// 

    #region public property
    public LockType dragLockType {
      get { return m_dragLockType; }
      set { m_dragLockType = value; }
    }

    public void AddBeginDrag (UnityAction<ButtonEventData> ev){
      m_OnBeginDrag.AddListener(ev);
    }
    public void RemoveBeginDrag (UnityAction<ButtonEventData> ev){
      m_OnBeginDrag.RemoveListener(ev);
    }
    /// <summary>
    /// RemoveAllListeners clears only listeners added at runtime. Listeners set in the inspector
    /// keep firing alongside the new one.
    /// </summary>
    public void SetBeginDrag (UnityAction<ButtonEventData> ev) {
      m_OnBeginDrag.RemoveAllListeners();
      m_OnBeginDrag.AddListener(ev);
    }
    /// <summary>
    /// Replaces the whole event object, including any listeners set in the inspector.
    /// </summary>
    public void SetBeginDrag(ExpanderButtonEvent ev){
      m_OnBeginDrag = ev;
    }

    public void AddDrag (UnityAction<ButtonEventData> ev){
      m_OnDrag.AddListener(ev);
    }
    public void RemoveDrag (UnityAction<ButtonEventData> ev){
      m_OnDrag.RemoveListener(ev);
    }
    public void SetDrag (UnityAction<ButtonEventData> ev) {
      m_OnDrag.RemoveAllListeners();
      m_OnDrag.AddListener(ev);
    }
    public void SetDrag(ExpanderButtonEvent ev){
      m_OnDrag = ev;
    }

    public void AddEndDrag (UnityAction<ButtonEventData> ev){
      m_OnEndDrag.AddListener(ev);
    }
    public void RemoveEndDrag (UnityAction<ButtonEventData> ev){
      m_OnEndDrag.RemoveListener(ev);
    }
    public void SetEndDrag (UnityAction<ButtonEventData> ev) {
      m_OnEndDrag.RemoveAllListeners();
      m_OnEndDrag.AddListener(ev);
    }
    public void SetEndDrag(ExpanderButtonEvent ev){
      m_OnEndDrag = ev;
    }

    public bool enableDrag {
      get { return m_enableDrag ; }
      set { m_enableDrag = value; }
    }
    public ExpanderData expanderData {
      get { return _expanderData; }
    }
    #endregion ////////////////////////////////////////////////////////// 


    #region override method
    // Use this for initialization
    void Start () {
      
    }
    
    // Update is called once per frame
    void Update () {
      
    }
    #endregion ////////////////////////////////////////////////////////// 

    #region implement method

    /// <summary>
    /// Always returns true, so the check in OnDrag never stops a drag.
    /// </summary>
    public bool GetTargetEnabled(){
      return true ;
    }

    ///<summary>
    /// ドラッグ開始
    ///</summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
      // Example for the default mode: a press at (500,300) on a target at (480,280) stores
      // (20,20). A later pointer at (600,300) then places the target at (580,280), keeping the
      // grab point under the pointer.
      if(enableDrag && eventData.button == PointerEventData.InputButton.Left) {
        this.m_pointer = new Vector2();
        switch(_posMode) {
          case 1:
            this.m_pointer.x = this._ExtendPos.x;
            this.m_pointer.y = this._ExtendPos.y;
            break;
          case 2:
            this.m_pointer.x = this.m_pointer.x + (eventData.pressPosition.x - this._DrugTarget.transform.position.x + _ExtendPos.x);
            this.m_pointer.y = this.m_pointer.y + (eventData.pressPosition.y - this._DrugTarget.transform.position.y + _ExtendPos.y);
            break;
          default:
            this.m_pointer.x = eventData.pressPosition.x - this._DrugTarget.transform.position.x;
            this.m_pointer.y = eventData.pressPosition.y - this._DrugTarget.transform.position.y;
            break;
        }
        m_OnBeginDrag.Invoke(new ButtonEventData(this.gameObject,null ,eventData, -1, new ExpanderData[]{this.expanderData}));
      }
    }

    ///<summary>
    /// ドラッグ終了
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    { 
      // Sends the target home first, then reports the object that was under the pointer at
      // release.
      if(enableDrag && eventData.button == PointerEventData.InputButton.Left) {
        ResetPosision();
        m_OnEndDrag.Invoke(new ButtonEventData(this.gameObject,eventData.pointerEnter ,eventData, -1, new ExpanderData[]{this.expanderData}));
      }
    }

    /// <summary>
    /// 他のオブジェクトにドロップしていない場合に
    /// 使用する場合は OnEndDrag 内で実行
    /// </summary>
    public void ResetPosision(){
      // Restores the stored parent, sibling index and anchored position of _DrugTarget, but only
      // when this component's parent differs from the stored parent.
      if(this.transform.parent != this._parentBack) {
        _DrugTarget.transform.SetParent(_parentBack);
        _DrugTarget.transform.SetSiblingIndex(_siblingIndex);
        _DrugTarget.GetComponent<RectTransform>().anchoredPosition = m_startPos;
      }
    }
    

    ///<summary>
    /// ドラッグ中
    ///</summary>
    public void OnDrag(PointerEventData eventData)
    {
			if(!enableDrag) return ;
      if(eventData.button != PointerEventData.InputButton.Left) return ;
      
      if(!GetTargetEnabled()) return ;
			

      if(_DrugingTarget != null) {
        // SetParent makes the target the canvas's last child, which Unity UI draws above earlier
        // siblings.
        _DrugTarget.transform.SetParent(_DrugingTarget.transform);
      }
      // Starting from the current position lets the locked axis keep its value.
      Vector3 position = _DrugTarget.transform.position;

      switch(this.dragLockType){
        case LockType.none:
          position.x = eventData.position.x - m_pointer.x;
          position.y = eventData.position.y - m_pointer.y;
          break;
        case LockType.vertical:
          position.y = eventData.position.y - m_pointer.y;
          break;
        case LockType.horizontal:
          position.x = eventData.position.x - m_pointer.x;
          break;
      }
      _DrugTarget.transform.position = position;

      // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right, so index 0 is the
      // minimum and index 2 the maximum. Example: if the canvas's left edge is at x=0 and the
      // target's left edge is at -15, x shifts right by 15.
      Vector3 pos = _DrugTarget.transform.position;
      var corners = new Vector3[4];
      _DrugTarget.GetComponent<RectTransform>().GetWorldCorners(corners);

      if(_DrugingTarget != null) {
      var baseCorners = new Vector3[4];
      _DrugingTarget.GetComponent<RectTransform>().GetWorldCorners(baseCorners);

      pos.x = pos.x + (corners[0].x < baseCorners[0].x ? baseCorners[0].x - corners[0].x : 0);
      pos.x = pos.x - (corners[2].x > baseCorners[2].x ? corners[2].x - baseCorners[2].x : 0);
      pos.y = pos.y + (corners[0].y < baseCorners[0].y ? baseCorners[0].y - corners[0].y : 0);
      pos.y = pos.y - (corners[2].y > baseCorners[2].y ? corners[2].y - baseCorners[2].y : 0);
      _DrugTarget.transform.position = pos ;
      }

      // Fires after clamping, so listeners see the final position for this frame.
      m_OnDrag.Invoke(new ButtonEventData(this.gameObject,null ,eventData, -1, new ExpanderData[]{this.expanderData}));
    }
    
  #endregion ////////////////////////////////////////////////////////// 

    #region public static method

    /// <summary>
    /// Returns the first element equal to tar, or null when none is.
    /// </summary>
    [System.Obsolete]
    public static GameObject GetDropGameObject (List<GameObject> obj, GameObject tar){
      return obj.FirstOrDefault(a => a.Equals(tar));
    }
    [System.Obsolete]
    public static GameObject GetDropGameObject (GameObject[] obj, GameObject tar){
      return GetDropGameObject(new List<GameObject>(obj),tar);
    }

    [System.Obsolete]
    public static GameObject GetDropGameObject (GameObject obj, GameObject tar){
      var val = obj.Equals(tar);
      return val ? obj : null ;
    }
    #endregion ////////////////////////////////////////////////////////// 
    #region public method
    /// <summary>
    /// Changes only the parent that ResetPosision returns to. The sibling index and start position
    /// stay as Awake recorded them.
    /// </summary>
    public void SetPrentTarget(Transform p){
      this._parentBack = p;
    }
    #endregion ////////////////////////////////////////////////////////// 

    #region private method
    /// <summary>
    /// Awake runs before any drag callback, so the home state exists before the first
    /// ResetPosision. An unassigned _DrugTarget makes it throw.
    /// </summary>
    void Awake () {
        this.m_startPos = this._DrugTarget.GetComponent<RectTransform>().anchoredPosition;
        this._parentBack = this._DrugTarget.transform.parent;
        this._siblingIndex = this._DrugTarget.transform.GetSiblingIndex();
    }
    #endregion ////////////////////////////////////////////////////////// 
  }
}
