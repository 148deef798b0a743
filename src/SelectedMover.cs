/*
 * When selected, this object invokes its event and then moves the selection to another object. The
 * move is deferred to the next Update instead of being made inside the select event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 選択時に別オブジェクトへ選択を移す
/// </summary>
public class SelectedMover : MonoBehaviour ,
  ISelectHandler , IDeselectHandler                     //  選択イベント
{

  #region SerializeField
  [SerializeField]
  private GameObject to;                  //  変更する選択肢
  [SerializeField]
  private UnityEvent call;                //  選択時に動作するイベント
  #endregion SerializeField

  #region PrivateField
  private GameObject togo;                //  選択時に変更した対象オブジェクト
  #endregion

  /// <summary>
  /// Start
  /// </summary>
  void Start()
  {
  
  }

  /// <summary>
  /// Update
  /// </summary>
  void Update()
  {
    //  対象オブジェクトが設定されていたら選択を移す
    if( togo != null )
    {
      // Clearing togo afterwards makes the move happen once per selection.
      EventSystem.current.SetSelectedGameObject(togo,null);
      togo = null;
    }
  }

  public void OnDeselect( BaseEventData eventData )
  {
  }

  public void OnSelect( BaseEventData eventData )
  {
    call.Invoke();
    // If to is unassigned, the event still fires but the selection stays here.
    togo = to;
  }
}
