/*
 * Receives button events from the UI and forwards them to the adventure controller, so one
 * component can be wired to every system button. Each handler makes a single call. Window hiding
 * goes to the UI controller; the other handlers go to AdventureControl with the event data passed
 * through.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using Newtonsoft.Json;

namespace CoreSystem.AdvSystem
{
  /// <summary>
  /// システムボタンを操作するクラス
  /// </summary>
  public class SystemButtonHandler : CoreMonoBehaviour
  {
    #region SerializeField
    /// <summary>
    /// Both references must be assigned in the inspector; a handler whose target is unassigned
    /// throws a NullReferenceException when its button fires.
    /// </summary>
    [SerializeField]
    private AdventureControl _control;
    [SerializeField]
    private AdventureUiControl _ui;
    #endregion SerializeField
    #region Unity Functions
    void Start()
    {
    }

    void Update()
    {
    }
    #endregion Unity Functions
    /// <summary>
    /// イベント用メソッド
    /// </summary>
    /// <param name="e"></param>
    #region UiMessage
    public void OnWindowHide(CoreSystem.Expander.ButtonEventData e)
    {
      // The event data is dropped here, because the UI controller's OnWindowHide takes no
      // arguments.
      _ui.OnWindowHide();
    }
    public void OnClick(CoreSystem.Expander.ButtonEventData e)
    {
      // The same ButtonEventData instance is handed on, so the controller sees exactly what the
      // button sent.
      _control.OnClick(e);
    }
    public void OnSaveShow(CoreSystem.Expander.ButtonEventData e)
    {
      _control.OnSaveShow(e);
    }
    public void OnLoadShow(CoreSystem.Expander.ButtonEventData e)
    {
      _control.OnLoadShow(e);
    }
    public void OnQuickSave(CoreSystem.Expander.ButtonEventData e)
    {
      _control.OnQuickSave(e);
    }
    public void OnQuickLoad(CoreSystem.Expander.ButtonEventData e)
    {
      _control.OnQuickLoad(e);
    }
    public void OnOptionShow(CoreSystem.Expander.ButtonEventData e)
    {
      _control.OnOptionShow(e);
    }
    public void OnLogShow(CoreSystem.Expander.ButtonEventData e)
    {
      _control.OnLogShow(e);
    }
    public void OnLogShowSelect(CoreSystem.Expander.ButtonEventData e)
    {
      _control.OnLogShowSelect(e);
    }
    public void OnHelpManuScene(CoreSystem.Expander.ButtonEventData e)
    {
      _control.OnHelpManuScene(e);
    }
    #endregion UiMessage
  }
}
