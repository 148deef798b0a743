using CoreSystem.Expander;

namespace UnitScene
{
    /// <summary>
    /// 行 (CharaBlockHandler) で選ばれたボタンを受け取る親
    /// </summary>
    public interface OnSelectedInterface
    {
        /// <summary>
        /// Receives the event data of the button pressed in the row.
        /// </summary>
        void OnSelected(ButtonEventData e);
    }
}
