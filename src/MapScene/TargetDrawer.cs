/*
 * Spawns one map target per MapData entry under _list and then acts as the hub that passes state
 * changes to the targets it holds. DrawTargets builds the targets list and wires each instance to
 * the camera, move handler, scene control and back to this drawer. The other methods iterate or
 * search that list. Most lookups go by mapId, while GetTargetsMapData and OnTownFocus use list
 * positions. Each frame, Update mirrors the GraphicRaycaster's enabled flag onto every town
 * through SetTownActive, so town colliders follow whether the UI raycaster is on.
 */
using System.Collections.Generic;
using UnityEngine;
using DataSet;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MapScene
{
    public class TargetDrawer : MonoBehaviour
    {
        //---------------------------------------------------------------------------
        //	↓Serialize
        //---------------------------------------------------------------------------
        [SerializeField]
        GraphicRaycaster _GraphicRaycaster;

        [SerializeField]
        GameObject _prefab;

        [SerializeField]
        GameObject _info;

        [SerializeField]
        Transform _list;

        [SerializeField]
        Transform _targetCanvas;

        /// <summary>
        /// DrawTargets fills this in the same order as the MapData list it receives, so list
        /// positions used by GetTargetsMapData and OnTownFocus follow that order.
        /// </summary>
        public List<MapTargetHandlerBase> targets;

        public List<TargetInfoHandler> targetsinfo;
        
        [SerializeField]
        MapMoveHandler _crowd = null;

        /// <summary>
        /// Declared as MonoBehaviour for inspector assignment, but DrawTargets casts it to
        /// MapTargetHandlerBaseInterface, so the assigned component has to implement that interface
        /// or the cast throws.
        /// </summary>
        [SerializeField]
        MonoBehaviour _mapSceneControl = null;

        [SerializeField]
        Camera _maincamera = null;

        [SerializeField]
        bool _infopanel = false;
        //---------------------------------------------------------------------------
        //	↓ライフサイクル
        //---------------------------------------------------------------------------
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // Runs every frame, so town colliders track the raycaster state without callers
            // notifying this drawer.
            SetTargetActiveCheck();
        }

        public MapData GetTargetsMapData(int ix)
        {
            MapData md = null;
            // An index at or past the end of targets yields null instead of an exception.
            if (ix < targets.Count)
            {
                md = targets[ix].mapData;
            }
            return md;
        }

        public void InfoTargetUpdate()
        {
            for (int i = 0; i < targets.Count; i++)
            {
                MapTargetHandlerBase tg = targets[i];
                tg.InfoUpdate();
            }
        }

        public bool IsInfoTargets
        {
            // Both the parent canvas and the info prefab must be assigned before GetInfoTargets
            // can create anything.
            get { return (_targetCanvas != null && _info != null);  }
        }

        public TargetInfoHandler GetInfoTargets(int id, int ix)
        {
            TargetInfoHandler tif = null;
            // Without them the caller receives null.
            if (IsInfoTargets)
            {
                var go = GameObject.Instantiate(_info , _targetCanvas);
                // For example, id 5 and ix 2 give the name "info_5_2".
                go.name = "info_" + id.ToString() + "_" + ix.ToString();
                tif = go.GetComponent<TargetInfoHandler>();
            }
            return tif;
        }

        public Vector3 GetStartTargets()
        {
            // This overload takes no id and returns the origin.
            Vector3 v = Vector3.zero;
            return v;
        }

        /// <summary>
        /// Scans for the first target whose mapId equals id and lifts its position 30 units, so a
        /// target at (10, 0, -4) gives (10, 30, -4). When nothing matches, the result is
        /// Vector3.zero without the lift.
        /// </summary>
        public Vector3 GetStartTargets(int id)
        {
            Vector3 v = Vector3.zero;
            for(int i=0; i<targets.Count; i++)
            {
                if (targets[i].mapId == id)
                {
                    v.x = targets[i].transform.position.x;
                    v.y = 30 + targets[i].transform.position.y;
                    v.z = targets[i].transform.position.z;
                    break;
                }
            }
            return v;
        }

        public int GetStartTargetsIndex(int ix)
        {
            // The argument is compared with mapId, and the result is the list position, or -1 when
            // no target matches.
            return targets.FindIndex(a => a.mapId == ix);
        }

        public Vector3 GetStartTargetsPos(int ix)
        {
            // The default already carries the 30-unit height, so an unknown id gives (0, 30, 0),
            // unlike GetStartTargets(int), which returns zero.
            Vector3 v = new Vector3(0, 30, 0);
            var go = targets.Find(a => a.mapId == ix);
            if (go != null)
            {
                v.x = go.transform.position.x;
                v.y = 30 + go.transform.position.y;
                v.z = go.transform.position.z;
            }
            return v;
        }

        /// <summary>
        /// Same lookup as GetStartTargetsPos but without the vertical offset, and an unknown id
        /// gives the origin.
        /// </summary>
        public Vector3 GetIndexTargetsPos(int ix)
        {
            Vector3 v = new Vector3(0, 0, 0);
            var go = targets.Find(a => a.mapId == ix);
            if (go != null)
            {
                v.x = go.transform.position.x;
                v.y = go.transform.position.y;
                v.z = go.transform.position.z;
            }
            return v;
        }

        public void DrawTargets(List<DataSet.MapData> map)
        {
            // A new list is made on each call, so only targets from the latest call are reachable
            // through targets.
            targets = new List<MapTargetHandlerBase>();
            for(int i=0; i<map.Count; i++)
            {
                DataSet.MapData dat = map[i];

                GameObject go = GameObject.Instantiate(_prefab, _list);

                go.name = "target_" + dat.id;
                MapTargetHandlerBase mth = go.GetComponent<MapTargetHandlerBase>();

                // The camera, move handler, scene control and drawer are all assigned before
                // SetMap receives the data.
                mth.maincamera = _maincamera;

                mth.SetMapMoveHandler(_crowd);

                mth.SetMapSceneControl((MapTargetHandlerBaseInterface)_mapSceneControl);
                mth.SetTargetDrawer(this);
                mth.SetMap(dat);

                targets.Add(mth);
            }
        }

        /// <summary>
        /// n is a list position, not a mapId. The camera eases to the target's x and z over one
        /// second after a delay of dl and keeps its current height.
        /// </summary>
        public void OnTownFocus(int n, float dl)
        {
            // Stops any running camera tween without jumping to its end, so a new focus starts
            // from where the camera is now.
            Camera.main.transform.DOKill(false);
            var v = Camera.main.transform.position;
            v.x = targets[n].transform.position.x;
            v.z = targets[n].transform.position.z;
            Camera.main.transform.DOMove(v, 1f).SetEase(Ease.OutQuart).SetDelay(dl);
        }

        public void UnitUpdateStandby()
        {
            for (int i = 0; i < targets.Count; i++)
            {
                MapTargetHandlerBase tg = targets[i];
                tg.UnitUpdateStandby();
            }
        }

        /// <summary>
        /// Clears the selection on every target and turns input back on for every town.
        /// </summary>
        public void SelectReset()
        {
            for (int i = 0; i < targets.Count; i++)
            {
                MapTargetHandlerBase tg = targets[i];
                tg.UpdateSelect(null);
                tg.towns.SetTownEnable(true);
            }
        }

        public void SetTargetMoveReset()
        {
            for (int i = 0; i < targets.Count; i++)
            {
                MapTargetHandlerBase tg = targets[i];
                tg.towns.SetTownEnable(true);
            }
        }

        /// <summary>
        /// A town gets input only if its mapId appears as an id in mp. Every other town is
        /// disabled. Each target does a linear search of mp.
        /// </summary>
        public void SetTargetMove(List<MapData> mp)
        {
            for (int i = 0; i < targets.Count; i++)
            {
                MapTargetHandlerBase tg = targets[i];
                tg.towns.SetTownEnable(mp.FindIndex(a => a.id == tg.mapId) != -1);
            }
        }

        /// <summary>
        /// Same rule as SetTargetMove, but it takes bare ids.
        /// </summary>
        public void SetTargetMoveEnable(List<int> ids)
        {
            for (int i = 0; i < targets.Count; i++)
            {
                MapTargetHandlerBase tg = targets[i];
                tg.towns.SetTownEnable(ids.Contains(tg.mapId));
            }
        }

        /// <summary>
        /// Only logs each target's mapId and whether its town collider is enabled. Nothing is
        /// changed.
        /// </summary>
        public void SetTargetMoveEnableCheck()
        {
            for (int i = 0; i < targets.Count; i++)
            {
                MapTargetHandlerBase tg = targets[i];
                Debug.LogFormat("ck = {0}.{1}", tg.mapId, tg.towns.Collider.enabled);
            }
        }

        public void SetTargetActiveCheck()
        {
            // With no raycaster assigned, town colliders are left as they are.
            if(_GraphicRaycaster != null)
            {
                SetTargetActive(_GraphicRaycaster.enabled);
            }
        }

        /// <summary>
        /// SetTownActive enables a collider only for towns whose input is also on, so this cannot
        /// override the choices made by the SetTargetMove methods.
        /// </summary>
        public void SetTargetActive(bool b)
        {
            for (int i = 0; i < targets.Count; i++)
            {
                MapTargetHandlerBase tg = targets[i];
                tg.towns.SetTownActive(b);
            }
        }

        /// <summary>
        /// Targets whose mapId equals dat.selectTown.id receive the data and all others receive
        /// null, which clears the previous selection.
        /// </summary>
        public void SelectDraw(UIMapData dat)
        {
            for (int i = 0; i < targets.Count; i++)
            {
                MapTargetHandlerBase tg = targets[i];
                if (tg.mapId == dat.selectTown.id)
                {
                    tg.UpdateSelect(dat);
                }
                else
                {
                    tg.UpdateSelect(null);
                }
            }
        }

        public MapTargetHandlerBase GetTarget(int id)
        {
            // Returns null when no mapId matches.
            var n = targets.FindIndex(a => a.mapId == id);
            if(n != -1)
            {
                return targets[n];
            }
            return null;
        }

        /// <summary>
        /// Sets the targetHandler active state on the target with this map id. The id has to exist
        /// in targets, because the result of GetTarget is used directly.
        /// </summary>
        public void GetTargetActive(int id, bool b)
        {
            var tg = GetTarget(id);
            tg.targetHandler.Active(b);
        }

        /// <summary>
        /// Returns the target position raised by o. With the default of 10, a target at (2, 0, 3)
        /// gives (2, 10, 3). The id must exist in targets.
        /// </summary>
        public Vector3 GetTargetPosition(int id, float o = 10)
        {
            var tg = GetTarget(id);
            var v = tg.transform.position;
            v.y += o;
            return v;
        }

        /// <summary>
        /// Passes the flag straight to every target.
        /// </summary>
        public void SetInputEbabled(bool b)
        {
            for (int i = 0; i < targets.Count; i++)
            {
                MapTargetHandlerBase tg = targets[i];
                tg.SetInputEbabled(b);
            }
        }
    }
}
