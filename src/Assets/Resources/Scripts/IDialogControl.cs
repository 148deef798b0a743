//=============================================================
/// <summary>
/// ダイアログの操作 (DialogControl)
/// </summary>
public interface IDialogControl
{
    /// <summary>
    /// 表示中か、待ちがあるか
    /// </summary>
    bool CheckDialog();

    void Show();

    /// <summary>
    /// 閉じる (true: 決定で閉じる)
    /// </summary>
    void Hide(bool b);
}
