using UnityEngine;

/// <summary>
/// ObjectRectActiveReciever から選ばれた RectTransform を受け取る
/// </summary>
public interface IObjectRectActiveReciever
{
  /// <summary>
  /// Receives the selected target RectTransform. What focusing means is left to each implementer.
  /// </summary>
  void SetScreenFoucas(RectTransform target);
}
