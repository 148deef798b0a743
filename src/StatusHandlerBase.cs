using CoreSystem;

/// <summary>
/// 状態表示ハンドラの基底 (セーブ・ロードのスロットや情報パネル)
/// 表示するデータは SetData(番号, データ, ...) で受け取る
/// </summary>
public abstract class StatusHandlerBase : CoreMonoBehaviour
{
    /// <summary>
    /// Each subclass decides the argument layout and count; nothing is checked here.
    /// </summary>
    public abstract void SetData(params object[] obj);
}
