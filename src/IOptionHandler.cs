/// <summary>
/// オプションの各ページ (OptionControl から呼ばれる)
/// </summary>
public interface IOptionHandler
{
    /// <summary>
    /// 初期値に戻す
    /// </summary>
    void ResetOptionValue();

    /// <summary>
    /// ページの開閉
    /// </summary>
    void OnOpenClose(bool b);
}
