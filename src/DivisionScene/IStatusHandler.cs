namespace DivisionScene
{
  /// <summary>
  /// ステータス表示 (データを受け取って表示し、消す)
  /// </summary>
  public interface IStatusHandler
  {
  }
}
