//=============================================================
/// <summary>
/// ダイアログの操作 (DialogControl)
/// </summary>
public interface IDialogControl
{
}
