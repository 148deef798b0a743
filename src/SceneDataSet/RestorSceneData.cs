namespace SceneDataSet
{
  /// <summary>
  /// シーンに戻る時に使うデータ
  /// </summary>
  public static class RestorSceneData
  {
    /// <summary>
    /// BGM の置き場 (FrontControl が "musicaudio/" の後に付けて読む名前の頭)
    /// </summary>
    public static string bgmfolder = string.Empty;
  }
}
