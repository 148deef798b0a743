/*
 * Command names for the map cue queue, grouped as screen, camera, effect and sound, base and line
 * refresh, player movement and unit movement.
 */
namespace MapScene
{
    /// <summary>
    /// マップ演出キューの命令 (MapMotionRPGCueControl.QueExec が実行する)
    /// </summary>
    public enum MAPRPGMOTIONS
    {
        // 画面
        FrontOpen,
        FrontClose,
        // カメラ
        Camera,
        CameraShake,
        CameraTown,
        CameraTownZoom,
        CameraRaw,
        CameraTownID,
        CameraTownZoomID,
        CameraTownTime,
        CameraTownHF,
        CameraPos,
        // エフェクト・サウンド
        PlayEffects,
        Audio,
        AssetAudio,
        Action,
        // 拠点・線の更新
        PosUpdate,
        PosUpdateAll,
        PosUpdateStandbyAll,
        TownUpdate,
        LineUpdate,
        Standby,
        StandbyAll,
        // プレイヤー移動
        InsidePlayer,
        PlayerMove,
        PlayerPosition,
        PlayerMoveStep,
        PlayerMoveTime,
        PlayerMoveStayAction,
        PlayerMoveIn,
        PlayerMoveInMove,
        PlayerMoveOut,
        PlayerMoveEmblem,
        // 部隊移動
        UnitMove,
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so appending after this entry
        /// keeps every existing value unchanged.
        /// </summary>
        unitwarpout,
    }
}
