/*
 * Callbacks a map-scene controller implements to react to selecting, showing and hiding a base by
 * id or a unit by id and number.
 */
namespace MapScene
{
    using UnityEngine.EventSystems;

    /// <summary>
    /// マップターゲット (拠点・部隊) からシーン制御への通知
    /// </summary>
    public interface MapTargetHandlerBaseInterface
    {
        void OnSelectTown(int id);
        void OnShowTown(int id);
        void OnHideTown(PointerEventData ev);
        void OnSelectUnit(int id, int n);
        void OnShowUnit(int id, int n);
        void OnHideUnit();
    }
}
