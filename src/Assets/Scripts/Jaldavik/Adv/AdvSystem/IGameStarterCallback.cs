namespace CoreSystem
{
  /// <summary>
  /// GameStarter の起動時に呼ばれるコールバック (エディタでの開始設定用)
  /// </summary>
  public interface IGameStarterCallback
  {
    /// <summary>
    /// Awake のあと
    /// </summary>
    void AwakeCallBack();

    /// <summary>
    /// Start のあと
    /// </summary>
    void StartCallBack();
  }
}
