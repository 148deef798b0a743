using UnityEngine;

/// <summary>
/// UI画面のスライダースクロール
/// </summary>
public class SimpleMoveSlider : MonoBehaviour {

  [SerializeField]
  private float slide = 31f;//  スクロール量
  [SerializeField]
  private float time = 2f;//  スクロール周期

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
    //  スクロール
    float delta = Time.realtimeSinceStartup % time;
    // du runs from 0 up to 1, so x ramps from 0 to slide and then jumps back. With slide 31, time
    // 2 and t 5.0, x is 15.5. Real time keeps it moving while timeScale is 0.
    float du = delta / time;
    var rt = GetComponent<RectTransform>();
    var anchor = rt.anchoredPosition;
    anchor.x = slide * du;
    rt.anchoredPosition = anchor;
  }

}
