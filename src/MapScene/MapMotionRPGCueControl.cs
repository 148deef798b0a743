/*
 * Runs one queued map motion cue by switching on its MAPRPGMOTIONS mode and reading the cue's
 * untyped option array by position. Camera modes go to the serialized map move handler,
 * front-panel modes to FrontView and effect modes to the effects handler. Unit and town modes go
 * to targets fetched from the TargetDrawer on the same GameObject, and LineUpdate redraws through
 * LineDrawer. Most cases yield the coroutine they start, so a caller running QueExec as a Unity
 * coroutine waits for that motion to finish. Awake must have run before QueExec, because it
 * fetches both drawers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using MapScene;
using System;
using CoreSystem;

namespace MapScene
{
    /// <summary>
    /// マップ演出キューコントロール
    /// </summary>
    public class MapMotionRPGCueControl:MotionCueControlBase<MAPRPGMOTIONS>
    {
        /// <summary>
        /// ターゲットの描画クラス
        /// </summary>
        TargetDrawer _TargetDrawer;

        /// <summary>
        /// 線の描画クラス
        /// </summary>
        LineDrawer _LineDrawer;

        /// <summary>
        /// マップ移動制御
        /// </summary>
        [SerializeField] MapMove2Handler _MapMoveHandler;

        /// <summary>
        /// マップエフェクト
        /// </summary>
        [SerializeField] MapSceneEffectsHandler _MapSceneEffectsHandler;

        /// <summary>
        /// フロントビュー
        /// </summary>
        [SerializeField] FrontView _FrontView;

        private Vector3 _stackpos;

        private void Awake()
        {
            // TargetDrawer and LineDrawer must be on this same GameObject. Otherwise these fields
            // stay null and the target and line cases throw NullReferenceException.
            _TargetDrawer = GetComponent<TargetDrawer>();
            _LineDrawer = GetComponent<LineDrawer>();
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        public override IEnumerator QueExec(MotionCueControlBase<MAPRPGMOTIONS>.CUE obj)
        {
            // Options are unboxed with direct casts, so each slot must hold exactly the type read:
            // a boxed int or double in a float slot throws InvalidCastException. Too few options
            // throw IndexOutOfRangeException, and a mode with no case finishes without doing
            // anything.
            switch (obj.mode)
            {
                case MAPRPGMOTIONS.FrontOpen:
                    {
                        // option[0] and option[1] are passed on as the t and w arguments.
                        float t = (float)obj.option[0];
                        float w = (float)obj.option[1];
                        yield return _FrontView.OpenMotionWait(t, w);
                    }
                    break;
                case MAPRPGMOTIONS.FrontClose:
                    {
                        float t = (float)obj.option[0];
                        float w = (float)obj.option[1];
                        yield return _FrontView.CloseMotion(t, w);
                    }
                    break;
                case MAPRPGMOTIONS.Camera:
                    {
                        Vector3 v = (Vector3)obj.option[0];
                        // A one-second move with the handler's offset applied, since the third
                        // argument is false.
                        yield return _MapMoveHandler.MoveCamera(v, 1f, false, Ease.OutQuart);
                    }
                    break;
                case MAPRPGMOTIONS.CameraShake:
                    {
                        float t = (float)obj.option[0];
                        // The duration comes from option[0]; false and InOutQuart fill the
                        // remaining arguments.
                        yield return _MapMoveHandler.MoveCameraFix(t, false, Ease.InOutQuart);
                    }
                    break;
                case MAPRPGMOTIONS.PlayEffects:
                    {
                        // Options are ordered effect number, time, target index. The effect is
                        // placed 2 units above the target before it plays.
                        int n = (int)obj.option[0];
                        float t = (float)obj.option[1];
                        int dataPos = (int)obj.option[2];
                        Vector3 v = GetTarget(dataPos).transform.position;
                        v.y += 2f;
                        _MapSceneEffectsHandler.SetPosition(v);
                        yield return _MapSceneEffectsHandler.PlayActive(n, t);
                    }
                    break;
                case MAPRPGMOTIONS.CameraTownZoom:
                    {
                        Vector3 v = (Vector3)obj.option[0];
                        float yy = (float)obj.option[1];
                        // option[1] is added to the target height before the half-second move, so
                        // a positive value raises the camera target.
                        v.y += yy;
                        yield return _MapMoveHandler.MoveCamera(v, 0.5f, false, Ease.OutQuart);
                    }
                    break;
                case MAPRPGMOTIONS.CameraTown:
                    {
                        Vector3 v = (Vector3)obj.option[0];
                        yield return _MapMoveHandler.MoveCamera(v, 0.5f, false, Ease.InOutQuart);
                    }
                    break;
                case MAPRPGMOTIONS.CameraRaw:
                    {
                        Vector3 v = (Vector3)obj.option[0];
                        // Passes true, so the point is used as given with no offset.
                        yield return _MapMoveHandler.MoveCamera(v, 0.5f, true, Ease.OutQuart);
                    }
                    break;
                case MAPRPGMOTIONS.CameraTownID:
                    {
                        int id = (int)obj.option[0];
                        // option[1] is passed as the third argument of MoveCameraWait.
                        bool rotate = (bool)obj.option[1];
                        Vector3 v = GetTarget(id).transform.position;
                        yield return _MapMoveHandler.MoveCameraWait(v, 0.5f, rotate, Ease.Linear);
                    }
                    break;
                case MAPRPGMOTIONS.CameraTownZoomID:
                    {
                        // Options are field of view, duration and a wait flag, in that order.
                        float z = (float)obj.option[0];
                        float time = (float)obj.option[1];
                        bool wait = (bool)obj.option[2];
                        yield return _MapMoveHandler.FovCameraWait(z, time, wait, Ease.OutQuart);
                    }
                    break;
                case MAPRPGMOTIONS.CameraTownTime:
                    {
                        int id = (int)obj.option[0];
                        float timer = (float)obj.option[1];
                        Ease e = Ease.InOutSine;
                        // The ease is optional: a third option overrides InOutSine.
                        if (obj.option.Length > 2)
                        {
                            e = (Ease)obj.option[2];
                        }
                        Vector3 v = GetTarget(id).transform.position;
                        yield return _MapMoveHandler.MoveCameraWait(v, timer, true, e);
                    }
                    break;
                case MAPRPGMOTIONS.CameraTownHF:
                    {
                        Vector3 v0 = (Vector3)obj.option[0];
                        Vector3 v1 = (Vector3)obj.option[1];
                        // Camera height is three times the difference between the two points'
                        // distances from the origin, with a floor of 30. Magnitudes 60 and 40 give
                        // 60, while 45 and 40 give 30. Both points take this height and the camera
                        // moves to their midpoint.
                        float len4 = Mathf.Abs(v0.magnitude - v1.magnitude) * 3f;
                        len4 = ((len4 < 30f) ? 30f : len4);
                        v0.y = (v1.y = len4);
                        Vector3 pos = Vector3.Lerp(v0, v1, 0.5f);
                        yield return _MapMoveHandler.MoveCamera(pos, 0.5f, false, Ease.InOutQuad);
                    }
                    break;
                case MAPRPGMOTIONS.CameraPos:
                    {
                        Vector3 vv = (Vector3)obj.option[0];
                        // The raw flag is optional and defaults to false. The camera jumps at once
                        // and the cue waits one frame.
                        bool raw = obj.option.Length > 1 && (bool)obj.option[1];
                        _MapMoveHandler.SetCamera(vv, raw);
                        yield return null;
                    }
                    break;
                case MAPRPGMOTIONS.PosUpdate:
                    {
                        int dataPos3 = (int)obj.option[0];
                        MapTarget2Handler mapTarget3 = (MapTarget2Handler)_TargetDrawer.GetTarget(dataPos3);
                        // A missing target is skipped here.
                        if (mapTarget3 != null)
                        {
                            mapTarget3.OnPosUpdate();
                        }
                    }
                    break;
                case MAPRPGMOTIONS.TownUpdate:
                    {
                        int dataPos2 = (int)obj.option[0];
                        MapTarget2Handler mapTarget2 = (MapTarget2Handler)_TargetDrawer.GetTarget(dataPos2);
                        yield return mapTarget2.OnTownUpdate();
                    }
                    break;
                case MAPRPGMOTIONS.LineUpdate:
                    // Redraws lines synchronously and yields nothing.
                    _LineDrawer.DrawLinesUpdate();
                    break;
                case MAPRPGMOTIONS.unitwarpout:
                    {
                        int dataPos = (int)obj.option[0];
                        bool[] array = (bool[])obj.option[2];
                        MapTarget2Handler warper = (MapTarget2Handler)_TargetDrawer.GetTarget(dataPos);
                    }
                    break;
                case MAPRPGMOTIONS.Action:
                    {
                        // Runs the cue's delegate synchronously, then waits one frame.
                        Action onAction = obj.action;
                        onAction();
                        yield return null;
                    }
                    break;
                case MAPRPGMOTIONS.Audio:
                    {
                        AudioClip clip = (AudioClip)obj.option[0];
                        // Plays the clip without waiting for it to end.
                        soundManager.PlaySystem(clip);
                    }
                    break;
                case MAPRPGMOTIONS.AssetAudio:
                    {
                        string cutsceneAssetsName = (string)obj.option[0];
                        // Voice clips are looked up in the bundle named "voiceaudio/" plus
                        // option[0]. The mount is yielded, so the clip is loaded only after
                        // mounting completes.
                        string assetBundleName = "voiceaudio/" + cutsceneAssetsName;
                        yield return AssetLoad.AssetBundleMount(assetBundleName);
                        AudioClip seAudio = AssetLoad.LoadToUnMount<AudioClip>(assetBundleName);
                        soundManager.PlayVoice(seAudio, assetBundleName, false, 0);
                    }
                    break;
                case MAPRPGMOTIONS.StandbyAll:
                    {
                        int dataPos6 = (int)obj.option[0];
                        int nEXTID4 = (int)obj.option[1];
                        List<MapTargetHandlerBase> dataList3 = new List<MapTargetHandlerBase>();
                        // The two indices exclude up to two targets. A -1 adds null, which matches
                        // no target and so excludes nothing. Every other target is put in standby,
                        // and each must be a MapTarget2Handler or the cast throws
                        // InvalidCastException.
                        dataList3.Add((dataPos6 != -1) ? _TargetDrawer.GetTarget(dataPos6) : null);
                        dataList3.Add((nEXTID4 != -1) ? _TargetDrawer.GetTarget(nEXTID4) : null);
                        for (int i3 = 0; i3 < _TargetDrawer.targets.Count; i3++)
                        {
                            if (!dataList3.Contains(_TargetDrawer.targets[i3]))
                            {
                                MapTarget2Handler mapTarget4 = (MapTarget2Handler)_TargetDrawer.targets[i3];
                                mapTarget4.UnitUpdateStandby();
                            }
                        }
                    }
                    // yield break ends the cue here. Nothing follows the switch, so it behaves
                    // like break.
                    yield break;
                case MAPRPGMOTIONS.Standby:
                    {
                        int dataPos7 = (int)obj.option[0];
                        MapTarget2Handler mapTarget5 = (MapTarget2Handler)_TargetDrawer.GetTarget(dataPos7);
                        mapTarget5.UnitUpdateStandby();
                    }
                    break;
                case MAPRPGMOTIONS.PosUpdateAll:
                    {
                        int dataPos4 = (int)obj.option[0];
                        int nEXTID3 = (int)obj.option[1];
                        List<MapTargetHandlerBase> dataList2 = new List<MapTargetHandlerBase>();
                        // Same exclusion rule as StandbyAll, but each remaining target updates its
                        // position instead.
                        dataList2.Add((dataPos4 != -1) ? _TargetDrawer.GetTarget(dataPos4) : null);
                        dataList2.Add((nEXTID3 != -1) ? _TargetDrawer.GetTarget(nEXTID3) : null);
                        for (int i2 = 0; i2 < _TargetDrawer.targets.Count; i2++)
                        {
                            if (!dataList2.Contains(_TargetDrawer.targets[i2]))
                            {
                                MapTarget2Handler mapTarget3 = (MapTarget2Handler)_TargetDrawer.targets[i2];
                                mapTarget3.OnPosUpdate();
                            }
                        }
                    }
                    yield break;
                case MAPRPGMOTIONS.PosUpdateStandbyAll:
                    {
                        int dataPos2 = (int)obj.option[0];
                        int nEXTID2 = (int)obj.option[1];
                        List<MapTargetHandlerBase> dataList = new List<MapTargetHandlerBase>();
                        // Same exclusion rule; each remaining target updates its position first
                        // and then goes to standby.
                        dataList.Add((dataPos2 != -1) ? _TargetDrawer.GetTarget(dataPos2) : null);
                        dataList.Add((nEXTID2 != -1) ? _TargetDrawer.GetTarget(nEXTID2) : null);
                        for (int i = 0; i < _TargetDrawer.targets.Count; i++)
                        {
                            if (!dataList.Contains(_TargetDrawer.targets[i]))
                            {
                                MapTarget2Handler mapTarget = (MapTarget2Handler)_TargetDrawer.targets[i];
                                mapTarget.OnPosUpdate();
                                mapTarget.UnitUpdateStandby();
                            }
                        }
                    }
                    break;
                case MAPRPGMOTIONS.InsidePlayer:
                    {
                        int n3 = (int)obj.option[0];
                        MapTarget2Handler nm3 = (MapTarget2Handler)_TargetDrawer.GetTarget(n3);
                        // Logs the index and the target found before waiting for its draw motion.
                        Debug.Log(StringExtensions.Params("MAPMOTIONS.dropId {0},{1}", n3, nm3));
                        yield return nm3.OnPlayerDraw();
                    }
                    break;
                case MAPRPGMOTIONS.PlayerMove:
                    {
                        int n = (int)obj.option[0];
                        int p = (int)obj.option[1];
                        // A third option, which must be a bool, selects a 0.3-second move with
                        // false as the last argument. Without it, the move takes 1 second with
                        // true.
                        if (obj.option.Length >= 3)
                        {
                            bool bb = (bool)obj.option[2];
                            yield return GetTarget(n).OnMovePlayerTime(GetTarget(p).transform.position, 0.3f, false);
                        }
                        else
                        {
                            yield return GetTarget(n).OnMovePlayerTime(GetTarget(p).transform.position, 1f, true);
                        }
                    }
                    break;
                case MAPRPGMOTIONS.PlayerPosition:
                    {
                        int n2 = (int)obj.option[0];
                        int p2 = (int)obj.option[1];
                        // In the player cases the moving target's index comes first, then the
                        // index of the target whose position is the destination.
                        yield return GetTarget(n2).OnPosisionPlayer(GetTarget(p2).transform.position);
                    }
                    break;
                case MAPRPGMOTIONS.PlayerMoveStep:
                    {
                        int n4 = (int)obj.option[0];
                        int p3 = (int)obj.option[1];
                        yield return GetTarget(n4).OnMovePlayerStep(GetTarget(p3).transform.position);
                    }
                    break;
                case MAPRPGMOTIONS.PlayerMoveTime:
                    {
                        int n3 = (int)obj.option[0];
                        int p4 = (int)obj.option[1];
                        // option[2] sets the move time.
                        float time2 = (float)obj.option[2];
                        yield return GetTarget(n3).OnMovePlayerTime(GetTarget(p4).transform.position, time2, true);
                    }
                    break;
                case MAPRPGMOTIONS.PlayerMoveStayAction:
                    {
                        int n5 = (int)obj.option[0];
                        // Runs the target handler's action with both flags false.
                        yield return GetTarget(n5).targetHandler.Action(false, false);
                    }
                    break;
                case MAPRPGMOTIONS.PlayerMoveIn:
                    {
                        int n6 = (int)obj.option[0];
                        yield return GetTarget(n6).OnMovePlayerIn();
                    }
                    break;
                case MAPRPGMOTIONS.PlayerMoveInMove:
                    {
                        int n7 = (int)obj.option[0];
                        int p5 = (int)obj.option[1];
                        yield return GetTarget(n7).OnMovePlayerInMove(GetTarget(p5).transform.position);
                    }
                    break;
                case MAPRPGMOTIONS.PlayerMoveOut:
                    {
                        int n8 = (int)obj.option[0];
                        yield return GetTarget(n8).OnMovePlayerOut();
                    }
                    break;
                case MAPRPGMOTIONS.PlayerMoveEmblem:
                    {
                        int n9 = (int)obj.option[0];
                        bool visible = (bool)obj.option[1];
                        // Shows or hides the target's handler, then waits one frame.
                        GetTarget(n9).targetHandler.Active(visible);
                        yield return null;
                    }
                    break;
            }
        }

        /// <summary>
        /// ターゲット取得
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        MapTarget2Handler GetTarget(int n)
        {
            // Explicit cast: a target that is not a MapTarget2Handler throws InvalidCastException,
            // while a null result passes through as null.
            return (MapTarget2Handler)_TargetDrawer.GetTarget(n);
        }
    }
}
