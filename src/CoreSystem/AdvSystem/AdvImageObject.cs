using UnityEngine;

namespace CoreSystem.AdvSystem
{
  /// <summary>
  /// ADVのウィンドウ画像と名前プレート画像の一覧 (番号はスクリプトの Window file / 名前プレート番号)
  /// </summary>
  public class AdvImageObject : ScriptableObject
  {
    //  ウィンドウ画像
    public Sprite[] windowImage = new Sprite[0];
    //  名前プレート画像
    public Sprite[] namePlate = new Sprite[0];
    //  開始時に読み込んでおく選択音 (アセット名)
    public string[] selectSound = new string[0];
  }
}
