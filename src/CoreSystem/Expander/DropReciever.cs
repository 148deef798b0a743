/*
 * Marks a UI object as a drop target. When the event system delivers a drop from a left-button
 * drag, it looks for a DrugExpander on the dragged object and sends that expander back to its
 * stored home. If this receiver's id is empty or equals the expander's id, it also fires the drop
 * event. Sound clips come from a SoundResources asset that the soundResources getter loads and
 * caches in _soundResources. SetEndDrag swaps in a whole new drop event.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

using System.Collections.Generic;


///<summary>
/// ドラッグ＆ドロップ使用時のツール群
///</summary>
///<ver>3.0.0</ver>
///<last>23/04/21</last>
using CoreSystem.SoundManager;

namespace CoreSystem.Expander {
  ///<summary>
  /// ドロップ先コンポーネント
  ///</summary>
  [AddComponentMenu("Core/Expander/DrugDrop/DropReciever")]
  [DisallowMultipleComponent]
  public class DropReciever : MonoBehaviour, IDropHandler {

    protected SoundResources _soundResources;

    #region serialize field /// public 推奨 private はプロパティを使用しての公開
    /// <summary>
    /// An empty id accepts drops from every expander. Otherwise only expanders whose id is the same
    /// string (ordinal, case-sensitive) trigger m_OnDrop.
    /// </summary>
    [SerializeField] public string id = string.Empty;
    [SerializeField] protected SoundResources.SoundType _DropSoundType = SoundResources.SoundType.Tick;
    [SerializeField] protected ExpanderData _expanderData;
    [SerializeField] protected ExpanderButtonEvent m_OnDrop;
    #endregion ////////////////////////////////////////////////////////// 

    #region public property

    /// <summary>
    /// サウンドリソース ない場合はロード
    /// </summary>
    protected SoundResources soundResources {
      get {
        // Loads the Resources asset named "SoundResources". If the asset is missing, the field
        // stays null and each later access tries the load again.
        if(_soundResources == null) _soundResources = Resources.Load<SoundResources>("SoundResources") as SoundResources;
        return _soundResources;
      }
    }

    ///<summary>
    /// ドロップ時のサウンド
    ///</summary>
    public AudioClip DropSound {
      get {
       return soundResources != null ? soundResources.GetTypeAudio(_DropSoundType) : null;
      }
    }

    ///<summary>
    /// エキスパンダーデータの取得
    ///</summary>
    public ExpanderData expanderData {
      get { return _expanderData; }
    }
    #endregion ////////////////////////////////////////////////////////// 

    #region override method
    void Start () {
      
    }
    
    void Update () {
      
    }
    #endregion ////////////////////////////////////////////////////////// 

    #region public method

    /// <summary>
    /// Replaces the event object itself, so listeners set on the previous event no longer fire from
    /// this receiver.
    /// </summary>
    public void SetEndDrag(ExpanderButtonEvent ev){
      m_OnDrop = ev;
    }

    #endregion ////////////////////////////////////////////////////////// 
    #region implement method

    public void OnDrop(PointerEventData ev) {
      Debug.Log(StringExtensions.Field("OnDrop.eventData",ev.pointerDrag.name));
      // Drops from right or middle button drags are ignored.
      if(ev.button != PointerEventData.InputButton.Left) return ;
      if(ev.pointerDrag == null) return ;
      
      DrugExpander dex = ev.pointerDrag.GetComponent<DrugExpander>();
      if(dex != null) {
        // The expander is sent home for every expander drop, even when the ids differ and no event
        // fires.
        dex.ResetPosision();
        bool fin = true;
        if(!string.IsNullOrEmpty(this.id)) fin = this.id == dex.id;

        if(fin) {
          // Index is -1, and the data array is ordered as this receiver's data first, then the
          // dragged expander's data.
          m_OnDrop.Invoke(new ButtonEventData(this.gameObject,ev.pointerDrag ,ev,-1, new ExpanderData[]{this.expanderData,dex.expanderData}));
        }
      }
    }

    ///<summary>
    /// ドロップ終了時のイベント
    /// </summary>
    private IEnumerator OnDropEvent (PointerEventData ev){
      // Fires the same drop event as OnDrop, but one frame later and without the id check or the
      // position reset.
      DrugExpander de = ev.pointerDrag.GetComponent<DrugExpander>();
      if(de != null){
        
        yield return null; /// wait one frame 

        m_OnDrop.Invoke(new ButtonEventData(this.gameObject,ev.pointerDrag,ev,-1, new ExpanderData[]{this.expanderData,de.expanderData}));
      }
      yield break;
    }
    #endregion ////////////////////////////////////////////////////////// 
  }
}
