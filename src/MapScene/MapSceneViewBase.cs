/*
 * Declares the scene-view hooks that map-scene code runs as coroutines, along with the drawers,
 * cameras and move, enemy and death sounds that subclasses use. Each virtual method here is an
 * empty coroutine that ends in yield break. A subclass therefore overrides only the steps it
 * animates, and any hook it leaves alone finishes at once.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DataSet;
using UnityEngine;
using UnityEngine.UI;

namespace MapScene
{
  /// <summary>
  /// Deriving from CoreSystem.CoreMonoBehaviour makes this a component, and MapScene2View is one
  /// subclass.
  /// </summary>
  public class MapSceneViewBase : CoreSystem.CoreMonoBehaviour
  {
    // マッピングターゲットのスペース
    [SerializeField]
    protected TargetDrawer _TargetDrawer;
    // マッピングのラインスペース
    [SerializeField]
    protected LineDrawer _LineDrawer;
    [SerializeField]
    protected Camera _maincamera;
    //MapMoveCamera
    [SerializeField]
    protected MapMove2CameraHandler _movecamera;
    /// <summary>
    /// MapScene2View opens most of its movement cues with _MoveAudio and opens
    /// PlayerAttack(MapData) with _Move2Audio.
    /// </summary>
    [SerializeField]
    protected AudioClip _MoveAudio;
    [SerializeField]
    protected AudioClip _Move2Audio;
    [SerializeField]
    protected AudioClip _EnemyReinAudio;
    [SerializeField]
    protected AudioClip _DeadAudio;
    [SerializeField]
    protected AudioClip _HeldAudio;
    // マッピングファンクション ABS
    #region MissonEvent
    //ミッション開始　シーン開始から
    virtual public IEnumerator MissionFirst (object obj)
    {
      yield break;
    }
    //ターン開始
    virtual public IEnumerator BattleTurnFunction ()
    {
      yield break;
    }
    //ターン終了
    virtual public IEnumerator BattleTurnLoseFunction ()
    {
      yield break;
    }
    //ミッション後の演出
    virtual public IEnumerator MissionStandby ()
    {
      yield break;
    }
    //バトルの演出
    virtual public IEnumerator BatttleMissionFirst ()
    {
      yield break;
    }

    virtual public IEnumerator BatttleMissionStandby ()
    {
      yield break;
    }
    #endregion
    // プレイヤー動作
    #region PlayerMove
    virtual public IEnumerator PlayerMove (MapData m)
    {
      yield break;
    }

    //戦闘演出
    virtual public IEnumerator PlayerAttack (MapData m)
    {
      yield break;
    }
    //戦闘演出
    virtual public IEnumerator PlayerHeld (MapData m)
    {
      yield break;
    }

    /// <summary>
    /// This is the only hook that takes a clip as an argument rather than using a field.
    /// </summary>
    virtual public IEnumerator FrontOpenStandby (AudioClip ac)
    {
      yield break;
    }
    #endregion
    // 敵動作
    #region EnemyMove
    virtual public IEnumerator EnemyTurnRein (UIMapData cu, List<UIMapData> re)
    {
      yield break;
    }

    virtual public IEnumerator EnemyAttack (UIMapData cu)
    {
      yield break;
    }

    virtual public IEnumerator EnemyHoed (UIMapData cu)
    {
      yield break;
    }

    virtual public IEnumerator EnemyDead (UIMapData cu)
    {
      yield break;
    }
    #endregion
  }
}
