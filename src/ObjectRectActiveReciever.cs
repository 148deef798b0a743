/*
 * Reports this object's RectTransform to a registered receiver whenever the object is selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 選択イベントを受け取り、自身のRectTransformを通知する
/// </summary>
public class ObjectRectActiveReciever : MonoBehaviour , ISelectHandler
{
  //  イベント送り先
  private IObjectRectActiveReciever _objectRectActiveReciever;

  private RectTransform _rectTransform;

  /// <summary>
  /// セット
  /// </summary>
  /// <param name="o"></param>
  public void Set(IObjectRectActiveReciever o)
  {
    _objectRectActiveReciever = o;
    // Set must run before any selection, or OnSelect uses an unset receiver and throws.
    _rectTransform = GetComponent<RectTransform>();
  }

  #region IEventHadnlers
  /// <summary>
  /// 選択イベント
  /// </summary>
  /// <param name="eventData"></param>
  public void OnSelect(BaseEventData eventData)
  {
    _objectRectActiveReciever.SetScreenFoucas(_rectTransform);
  }
  #endregion IEventHadnlers
}
