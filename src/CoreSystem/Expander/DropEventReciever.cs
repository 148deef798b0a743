/*
 * Adds click handling to a drop receiver. The event system reports each click's count: a count of
 * exactly two fires the double-click event, and any other count fires the single-click event. Both
 * events get a ButtonEventData with this object, no dragged object, the pointer data, index 0 and
 * no expander data. The sound properties read clips from the inherited SoundResources asset, which
 * is loaded on first use.
 */
using UnityEngine;
using UnityEngine.Events;
using CoreSystem.Expander;
using UnityEngine.EventSystems;

using CoreSystem.SoundManager;

namespace CoreSystem.Expander {
  [AddComponentMenu("Core/Expander/DrugDrop/DropEventReciever")]
  [DisallowMultipleComponent]
  public class DropEventReciever : DropReciever , IPointerClickHandler {

    [SerializeField] protected SoundResources.SoundType _ClickSoundType;
    [SerializeField] protected SoundResources.SoundType _DoubleClickSoundType = SoundResources.SoundType.Tick;
    [SerializeField] private ExpanderButtonEvent _OnClick ;
    [SerializeField] private ExpanderButtonEvent _OnDoubleClick ;

    #region public property
    ///<summary>
    /// クリック時のサウンド
    ///</summary>
    public AudioClip ClickSound {
      get {
        // Yields null instead of throwing when the SoundResources asset could not be loaded.
        return soundResources != null ? soundResources.GetTypeAudio(_ClickSoundType) : null;
      }
    }

    public AudioClip DoubleClickSound {
      get {
        return soundResources != null ? soundResources.GetTypeAudio(_DoubleClickSoundType) : null;
      }
    }

    #endregion ////////////////////////////////////////////////////////// 

    #region override method

    void Start () {
      
    }
    
    void Update () {
      
    }
    #endregion ////////////////////////////////////////////////////////// 

    #region implement method

    public void OnPointerClick(PointerEventData eventData){
      // A third rapid click reports a count of 3, so it falls through to the single-click event.
      if(eventData.clickCount == 2) {
        Debug.Log("_OnDoubleClick");
        _OnDoubleClick.Invoke(new ButtonEventData(this.gameObject, null,eventData, 0, null));
      } else {
        Debug.Log("_OnClick");
        _OnClick.Invoke(new ButtonEventData(this.gameObject,null ,eventData, 0, null));
      }
    }
    #endregion ////////////////////////////////////////////////////////// 

  }
}
