/*
 * Builds and plays map-scene animation sequences. Each coroutine here first calls Clear on the one
 * motion cue _cue. It then queues camera, movement, audio and effect motions in order with Add,
 * and yields on CueStartWait, so the caller resumes only after the queued cue has run. Most of the
 * movement coroutines read the selected and target towns from MapDataCache.Instance.UIDatas. They
 * end with the same tail of PosUpdate and Standby for both towns. Because they all share _cue, a
 * sequence built by one call replaces whatever the previous call had queued.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DataSet;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace MapScene
{
  /// <summary>
  /// The Inspector-set clips below are the sound effects that these coroutines queue; the move
  /// sounds come from MapSceneViewBase.
  /// </summary>
  public class MapScene2View : MapSceneViewBase
  {
    /// <summary>
    /// Awake overwrites this with GetComponent, so the cue control must sit on this same
    /// GameObject; any value set in the Inspector is replaced.
    /// </summary>
    [SerializeField]
    private MotionCueControlBase<MAPRPGMOTIONS> _cue;
    [SerializeField]
    private AudioClip _BattleAudio;
    [SerializeField]
    private AudioClip _DropInAudio;
    [SerializeField]
    private AudioClip _WarpAudio;
    [SerializeField]
    private AudioClip _KeyAudio;
    [SerializeField]
    private AudioClip _KeyGetAudio;
    /// <summary>
    /// PlayerMoveBox indexes this with n and PlayerMoveResearch indexes it with 2, so the research
    /// move needs at least three clips.
    /// </summary>
    [SerializeField]
    private AudioClip[] _BoxAudio;
    [SerializeField]
    private AudioClip _OpenAudio;
    [SerializeField]
    private AudioClip _TrapAudio;
    [SerializeField]
    private AudioClip _BombAudio;
    [SerializeField]
    private AudioClip _PoisonAudio;
    [SerializeField]
    private AudioClip _CampAudio;
    private void Awake()
    {
      _cue = GetComponent<MotionCueControlBase<MAPRPGMOTIONS>>();
    }
    // マッピングファンクション
    #region MissonEvent
    public override IEnumerator MissionFirst (object obj)
    {
      // obj must be a string or null, because any other type throws InvalidCastException at this
      // cast; the string is queued as the voice asset at the end of the cue.
      var vo = (string)obj;
      // The index from GetMapDataAdminIndex(1) is used three times: for the first camera
      // placement, for InsidePlayer, and for CameraTownTime.
      var sid = UserDataSet.Save.mapData.GetMapDataAdminIndex (1);
      var v = _TargetDrawer.GetIndexTargetsPos (sid);
      // Raising y by 50 starts the camera above the target point; for example, a target at (10, 0,
      // 5) puts the camera at (10, 50, 5) before CameraTownTime runs on that index for 1 with
      // Ease.OutQuint.
      v.y += 50f;
      _movecamera.transform.position = v;
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.LineUpdate);
      _cue.Add (MAPRPGMOTIONS.InsidePlayer, sid);
      _cue.Add (MAPRPGMOTIONS.FrontOpen, 1f, 0f);
      _cue.Add (MAPRPGMOTIONS.Audio, _OpenAudio);
      _cue.Add (MAPRPGMOTIONS.CameraTownTime, sid, 1f, Ease.OutQuint);
      _cue.Add (MAPRPGMOTIONS.AssetAudio, vo);
      yield return _cue.CueStartWait ();
    }

    public override IEnumerator MissionStandby ()
    {
      Vector3 po = UserDataSet.Save.mapData.position;
      // The camera is restored to the saved map position rather than moved to a target.
      _movecamera.transform.position = UserDataSet.Save.mapData.position;
      _cue.Clear ();
      // One PosUpdate is queued per target index, then one PosUpdateStandbyAll with -1, -1 and a
      // short FrontOpen; for example, three targets give PosUpdate 0, 1, 2.
      for (int id = 0; id < _TargetDrawer.targets.Count; id++) {
        _cue.Add (MAPRPGMOTIONS.PosUpdate, id);
      }
      _cue.Add (MAPRPGMOTIONS.PosUpdateStandbyAll, -1, -1);
      _cue.Add (MAPRPGMOTIONS.FrontOpen, 0.3f, 0.3f);
      yield return _cue.CueStartWait ();
    }

    public override IEnumerator BatttleMissionFirst ()
    {
      // This is the target position of the saved start index. The camera is first put at (0, 200,
      // 0), and the Camera motion with this point is queued after FrontOpen.
      Vector3 po = _TargetDrawer.GetIndexTargetsPos (UserDataSet.Save.mapData.headData.start);
      _movecamera.transform.position = new Vector3 (0f, 200f, 0f);
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.FrontOpen, 1f, 0f);
      _cue.Add (MAPRPGMOTIONS.Camera, po);
      _cue.Add (MAPRPGMOTIONS.StandbyAll, -1, -1);
      yield return _cue.CueStartWait ();
    }
    #endregion
    // プレイヤー動作
    #region PlayerMove
    public override IEnumerator PlayerMove (MapData m)
    {
      // m.admin chooses the shape of the sequence, but the towns that move come from UIDatas, not
      // from m.
      var ui = MapDataCache.Instance.UIDatas;
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _MoveAudio);
      Debug.Log ("Call PlayerMove = {0} -> {1}".Params (m.id, m.admin).Yellow ());
      // For example, admin 17 takes the default branch, which queues PlayerMoveStep, the key
      // sound, PlayerMoveStayAction and a closing PlayerMove with false.
      switch (m.admin) {
        // 通常ポジション

      case 1:
      // Admin 1 and 2 move straight to the target with no step and no stay action.
      case 2:
        {
          _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
          _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.targetTown.id);
          break;
        }
        // 特殊ポジション
      case 15:
      // Admin 15 and 16 travel in two legs through relayTown[0], so relayTown needs at least one
      // entry. The warp sound plays between the legs. PlayerMoveWarp builds the same path, but it
      // queues PlayerMoveOut before the second camera turn rather than after it.
      case 16:
        {
          _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.relayTown [0].id, false);
          _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.relayTown [0].id);
          _cue.Add (MAPRPGMOTIONS.Audio, _WarpAudio);
          _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
          _cue.Add (MAPRPGMOTIONS.PlayerMoveOut, ui.selectTown.id);
          _cue.Add (MAPRPGMOTIONS.PlayerMoveInMove, ui.selectTown.id, ui.targetTown.id);
          break;
        }
      default:
        {
          _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
          _cue.Add (MAPRPGMOTIONS.PlayerMoveStep, ui.selectTown.id, ui.targetTown.id);
          // Only the sound differs between these cases: admin 17 gets the key clip, 12 or 13 get
          // the box clips, and any other admin gets the drop-in clip.
          if (m.admin == 17) {
            _cue.Add (MAPRPGMOTIONS.Audio, _KeyAudio);
          } else if (m.admin == 12 || m.admin == 13) {
            _cue.Add (MAPRPGMOTIONS.Audio, _BoxAudio);
          } else {
            _cue.Add (MAPRPGMOTIONS.Audio, _DropInAudio);
          }
          _cue.Add (MAPRPGMOTIONS.PlayerMoveStayAction, ui.targetTown.id);
          _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.targetTown.id, false);
          break;
        }
      }
      // This is the shared tail: PosUpdate and then Standby, each for the target town first and
      // the selected town second.
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.selectTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.selectTown.id);
      yield return _cue.CueStartWait ();
    }

    /// <summary>
    /// This is a plain move with an optional voice after arrival; a null or empty vo skips
    /// AssetAudio.
    /// </summary>
    public IEnumerator PlayerMove (string vo = "")
    {
      var ui = MapDataCache.Instance.UIDatas;
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _MoveAudio);
      _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
      _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.targetTown.id);
      if (!string.IsNullOrEmpty (vo)) {
        _cue.Add (MAPRPGMOTIONS.AssetAudio, vo);
      }
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.selectTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.selectTown.id);
      yield return _cue.CueStartWait ();
    }

    /// <summary>
    /// b chooses between the stepped arrival with a stay action and a plain move. In either case
    /// the voice, if given, comes before the camp sound and before effect 3, which is played for 1
    /// on the target.
    /// </summary>
    public IEnumerator PlayerMoveCamp (bool b, string vo = "")
    {
      var ui = MapDataCache.Instance.UIDatas;
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _MoveAudio);
      _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
      if (b) {
        _cue.Add (MAPRPGMOTIONS.PlayerMoveStep, ui.selectTown.id, ui.targetTown.id);
        if (!string.IsNullOrEmpty (vo)) {
          _cue.Add (MAPRPGMOTIONS.AssetAudio, vo);
        }
        _cue.Add (MAPRPGMOTIONS.PlayerMoveStayAction, ui.targetTown.id);
        _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.targetTown.id, false);
      } else {
        _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.targetTown.id);
        if (!string.IsNullOrEmpty (vo)) {
          _cue.Add (MAPRPGMOTIONS.AssetAudio, vo);
        }
      }
      _cue.Add (MAPRPGMOTIONS.Audio, _CampAudio);
      _cue.Add (MAPRPGMOTIONS.PlayEffects, 3, 1f, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.selectTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.selectTown.id);
      yield return _cue.CueStartWait ();
    }

    /// <summary>
    /// Because the parameter of the string overload is optional, a call with no arguments binds to
    /// this overload, which plays the drop-in sound. The string overload plays the voice in that
    /// slot instead and plays no drop-in sound.
    /// </summary>
    public IEnumerator PlayerMoveEmblem ()
    {
      var ui = MapDataCache.Instance.UIDatas;
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _MoveAudio);
      _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
      _cue.Add (MAPRPGMOTIONS.PlayerMoveStep, ui.selectTown.id, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Audio, _DropInAudio);
      _cue.Add (MAPRPGMOTIONS.PlayerMoveStayAction, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.targetTown.id, false);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.selectTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.selectTown.id);
      yield return _cue.CueStartWait ();
    }

    public IEnumerator PlayerMoveEmblem (string vo = "")
    {
      var ui = MapDataCache.Instance.UIDatas;
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _MoveAudio);
      _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
      _cue.Add (MAPRPGMOTIONS.PlayerMoveStep, ui.selectTown.id, ui.targetTown.id);
      if (!string.IsNullOrEmpty (vo)) {
        _cue.Add (MAPRPGMOTIONS.AssetAudio, vo);
      }
      _cue.Add (MAPRPGMOTIONS.PlayerMoveStayAction, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.targetTown.id, false);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.selectTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.selectTown.id);
      yield return _cue.CueStartWait ();
    }

    /// <summary>
    /// In the trap arrival, the target's option picks both the sound and the effect after
    /// PlayerMoveEmblem and a camera shake of 1; each effect is played for 2.
    /// </summary>
    public IEnumerator PlayerMoveTrap ()
    {
      var ui = MapDataCache.Instance.UIDatas;
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _MoveAudio);
      _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
      _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PlayerMoveEmblem, ui.targetTown.id, false);
      _cue.Add (MAPRPGMOTIONS.CameraShake, 1f);
      // Trailing semicolons are trimmed before matching, so "bomb;" selects effect 1 and "poison;"
      // selects effect 2. Any other text, including an empty string, selects effect 0 with the
      // trap sound. A null option throws here.
      switch (ui.targetTown.option.TrimEnd (';')) {
        case "bomb":
          {
            _cue.Add (MAPRPGMOTIONS.Audio, _BombAudio);
            _cue.Add (MAPRPGMOTIONS.PlayEffects, 1, 2f, ui.targetTown.id);
            break;
          }
        case "poison":
          {
            _cue.Add (MAPRPGMOTIONS.Audio, _PoisonAudio);
            _cue.Add (MAPRPGMOTIONS.PlayEffects, 2, 2f, ui.targetTown.id);
            break;
          }
        default:
          {
            _cue.Add (MAPRPGMOTIONS.Audio, _TrapAudio);
            _cue.Add (MAPRPGMOTIONS.PlayEffects, 0, 2f, ui.targetTown.id);
            break;
          }
      }
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.selectTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.selectTown.id);
      yield return _cue.CueStartWait ();
    }

    /// <summary>
    /// n picks the box clip and must be a valid index into _BoxAudio. The optional voice vc plays
    /// after the closing PlayerMove, which is later than in the other stepped moves.
    /// </summary>
    public IEnumerator PlayerMoveBox (string vc = null, int n = 0)
    {
      var ui = MapDataCache.Instance.UIDatas;
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _MoveAudio);
      Debug.Log ("Call PlayerMove = {0} -> {1}".Params (ui.targetTown.id, ui.targetTown.admin).Yellow ());
      _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
      _cue.Add (MAPRPGMOTIONS.PlayerMoveStep, ui.selectTown.id, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Audio, _BoxAudio [n]);
      _cue.Add (MAPRPGMOTIONS.PlayerMoveStayAction, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.targetTown.id, false);
      if (!string.IsNullOrEmpty (vc)) {
        _cue.Add (MAPRPGMOTIONS.AssetAudio, vc);
      }
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.selectTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.selectTown.id);
      yield return _cue.CueStartWait ();
    }

    public IEnumerator PlayerMoveResearch (string vc)
    {
      var ui = MapDataCache.Instance.UIDatas;
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _MoveAudio);
      Debug.Log ("Call PlayerMove = {0} -> {1}".Params (ui.targetTown.id, ui.targetTown.admin).Yellow ());
      _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
      _cue.Add (MAPRPGMOTIONS.PlayerMoveStep, ui.selectTown.id, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Audio, _BoxAudio [2]);
      _cue.Add (MAPRPGMOTIONS.PlayerMoveStayAction, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.targetTown.id, false);
      // vc is queued with no null or empty check, unlike in PlayerMoveBox.
      _cue.Add (MAPRPGMOTIONS.AssetAudio, vc);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.selectTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.selectTown.id);
      yield return _cue.CueStartWait ();
    }

    /// <summary>
    /// This key move plays the voice vc in the slot where the other stepped moves play a sound
    /// effect.
    /// </summary>
    public IEnumerator PlayerMoveKey (string vc)
    {
      var ui = MapDataCache.Instance.UIDatas;
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _MoveAudio);
      Debug.Log ("Call PlayerMove = {0} -> {1}".Params (ui.targetTown.id, ui.targetTown.admin).Yellow ());
      _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
      _cue.Add (MAPRPGMOTIONS.PlayerMoveStep, ui.selectTown.id, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.AssetAudio, vc);
      _cue.Add (MAPRPGMOTIONS.PlayerMoveStayAction, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.targetTown.id, false);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.selectTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.selectTown.id);
      yield return _cue.CueStartWait ();
    }

    public IEnumerator PlayerMoveUnLock ()
    {
      var ui = MapDataCache.Instance.UIDatas;
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _MoveAudio);
      Debug.Log ("Call PlayerMove = {0} -> {1}".Params (ui.targetTown.id, ui.targetTown.admin).Yellow ());
      _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
      // An unlocked link gets the stepped arrival with the key sound; a locked link gets a plain
      // move whose only sound is the move sound.
      if (!ui.targetTown.IsLinkLock ()) {
        _cue.Add (MAPRPGMOTIONS.PlayerMoveStep, ui.selectTown.id, ui.targetTown.id);
        _cue.Add (MAPRPGMOTIONS.Audio, _KeyAudio);
        _cue.Add (MAPRPGMOTIONS.PlayerMoveStayAction, ui.targetTown.id);
        _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.targetTown.id, false);

      } else {
        _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.targetTown.id);
      }
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.selectTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.selectTown.id);
      yield return _cue.CueStartWait ();
    }

    /// <summary>
    /// This warp path does not depend on admin, and relayTown[0] must exist because it is the end
    /// of the first leg.
    /// </summary>
    public IEnumerator PlayerMoveWarp ()
    {
      var ui = MapDataCache.Instance.UIDatas;
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _MoveAudio);
      Debug.Log ("Call PlayerMove = {0} -> {1}".Params (ui.targetTown.id, ui.targetTown.admin).Yellow ());
      _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.relayTown [0].id, false);
      _cue.Add (MAPRPGMOTIONS.PlayerMove, ui.selectTown.id, ui.relayTown [0].id);
      _cue.Add (MAPRPGMOTIONS.Audio, _WarpAudio);
      _cue.Add (MAPRPGMOTIONS.PlayerMoveOut, ui.selectTown.id);
      _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
      _cue.Add (MAPRPGMOTIONS.PlayerMoveInMove, ui.selectTown.id, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.PosUpdate, ui.selectTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.targetTown.id);
      _cue.Add (MAPRPGMOTIONS.Standby, ui.selectTown.id);
      yield return _cue.CueStartWait ();
    }

    public override IEnumerator PlayerAttack (MapData m)
    {
      var ui = MapDataCache.Instance.UIDatas;
      // m is not read. The flag b comes from the selected town's GetCorpsMove, called on the from
      // value of a MapDivisions built from the current UI data, and is then passed to UnitMove.
      var dvTmp = new MapDivisions (ui);
      var b = ui.selectTown.GetCorpsMove (dvTmp.from);
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _Move2Audio);
      _cue.Add (MAPRPGMOTIONS.UnitMove, ui.selectTown.id, ui.targetTown.id, b);
      yield return _cue.CueStartWait ();
    }

    /// <summary>
    /// This queues only the camera turn and the step, with no PosUpdate or Standby tail.
    /// </summary>
    public IEnumerator PlayerAttackMove ()
    {
      var ui = MapDataCache.Instance.UIDatas;
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _MoveAudio);
      Debug.Log ("Call PlayerMove = {0} -> {1}".Params (ui.targetTown.id, ui.targetTown.admin).Yellow ());
      _cue.Add (MAPRPGMOTIONS.CameraTownID, ui.targetTown.id, false);
      _cue.Add (MAPRPGMOTIONS.PlayerMoveStep, ui.selectTown.id, ui.targetTown.id);
      yield return _cue.CueStartWait ();
    }
    // 戦闘演出
    public IEnumerator PlayerAttack ()
    {
      // This parameterless overload is separate from PlayerAttack(MapData); it queues the battle
      // sound, the zoom and a FrontClose of 0.8.
      _cue.Clear ();
      _cue.Add (MAPRPGMOTIONS.Audio, _BattleAudio);
      _cue.Add (MAPRPGMOTIONS.CameraTownZoomID, 1f, 1f, false);
      _cue.Add (MAPRPGMOTIONS.FrontClose, 0.8f, 0f);
      // StopBgm is called directly rather than queued, so it runs as soon as the coroutine first
      // executes, before CueStartWait starts the cue.
      CoreSystem.SoundManager.SoundManager5.Instance.StopBgm (0.5f);
      yield return _cue.CueStartWait ();
    }

    #endregion
  }


}
