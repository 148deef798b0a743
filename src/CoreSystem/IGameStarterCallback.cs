namespace CoreSystem
{
  /// <summary>
  /// GameStarter の起動時に呼ばれるコールバック (エディタでの開始設定用)
  /// </summary>
  public interface IGameStarterCallback
  {
  }
}
