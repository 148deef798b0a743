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
    /// 部品の変更を値に反映する (ButtonSelectorEvent の受け口)
    /// </summary>
    void OnSetParam(string s, float value);

    /// <summary>
    /// 値を部品に表示する
    /// </summary>
    void SetOptionViewValue();

    /// <summary>
    /// 値を反映する
    /// </summary>
    void SetOptionValueSet();

    /// <summary>
    /// ページの開閉
    /// </summary>
    void OnOpenClose(bool b);
}
