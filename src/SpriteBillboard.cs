using UnityEngine;

/// <summary>
/// スプライトビルボード
/// </summary>
public class SpriteBillboard : MonoBehaviour {

  #region PublicFields
  /// <summary>
  /// Start overwrites any inspector value with Camera.main, which is null when no camera is tagged
  /// MainCamera.
  /// </summary>
  public Camera targetCamera;//  ビルボードするカメラ
  #endregion PublicField

  /// <summary>
  /// Start
  /// </summary>
  void Start () {

    //  メインカメラを設定
    targetCamera = Camera.main;
	}
	
	/// <summary>
	/// Update
	/// </summary>
	void Update () {
    //  有効かつ、カメラ設定されていたら
    if( targetCamera != null && this.enabled )
    {
      //  カメラに向きを合わせます
      Vector3 camera_pos = targetCamera.transform.position;
      this.transform.LookAt( camera_pos );
    }
	}
}
