/*
 * Drives scripted show and hide animations for map markers, and holds editor-side map data.
 * TargetHandler is a base class whose virtual Action coroutine, ResetPosition and Active do
 * nothing. The Box, Emb and Key subclasses each snapshot their GameObjects' transforms in Awake as
 * PositionBackup records. They animate those objects with DOTween inside Action and restore the
 * snapshots in ResetPosition, while Active switches the same objects on or off. In the DataSet
 * namespace, MapDataEdit adds a scene object reference and an edit flag to a map entry, and
 * MapHeadDataEdit holds a list of these entries with a copy routine.
 */
using Newtonsoft.Json;
using SecureDataSpace;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using DG.Tweening;
using CoreSystem;
using DataSet;

namespace MapScene {
    public class TargetHandler : MonoBehaviour {

        [SerializeField]
        public GameObject Bases;
        [SerializeField]
        public GameObject Waves;
        [SerializeField]
        public GameObject Emblems;

        /// <summary>
        /// Snapshot of one transform: world position, but local scale and local rotation, which are
        /// the same properties Reset writes back.
        /// </summary>
        protected class PositionBackup {
            public Transform trans;
            public Vector3 position;
            public Vector3 scale;
            public Quaternion rotation;

            public PositionBackup() {
                trans = null;
            }

            /// <summary>
            /// A null object leaves trans null, so Reset later does nothing for this record.
            /// </summary>
            public PositionBackup(GameObject o) {
                trans = null;
                if(o != null) {
                    trans = o.transform;
                    this.position = trans.position;
                    this.scale = trans.localScale;
                    this.rotation = trans.localRotation;
                }
            }

            public void Reset() {
                if(trans != null) {
                    trans.position = position;
                    trans.localScale = scale;
                    trans.localRotation = rotation;
                }
            }
        }

        private void Awake() {

        }

        /// <summary>
        /// Coroutine for the marker animation; subclasses choose a branch on b, and the base yields
        /// nothing.
        /// </summary>
        public virtual IEnumerator Action(bool b, bool op) {
            yield break;
        }
        public virtual void ResetPosition() {

        }
        public virtual void Active(bool b) {

        }
    }

    public class TargetHandlerBox : TargetHandler {

        [SerializeField]
        public GameObject Boxs;

        private PositionBackup _emblems;
        private PositionBackup _boxs;

        /// <summary>
        /// The snapshots hold the transforms as they are at load, and ResetPosition later restores
        /// them.
        /// </summary>
        private void Awake() {
            _emblems = new PositionBackup(Emblems);
            _boxs = new PositionBackup(Boxs);
        }

        public override IEnumerator Action(bool b, bool op) {
            if(b == true) {

            }
            else {
                // The box rotates to -200 degrees on x over 0.5 s. Both scale tweens wait 1.0 s
                // and then shrink to zero by 1.5 s, while the coroutine resumes after 1.3 s and
                // activates both objects.
                Boxs.transform.DOLocalRotate(new Vector3(-200.0f , 0.0f , 0.0f) , 0.5f).SetEase(Ease.InQuart);
                Emblems.transform.DOScale(0.0f , 0.5f).SetEase(Ease.OutQuart).SetDelay(1.0f);
                Boxs.transform.DOScale(0.0f , 0.5f).SetEase(Ease.OutQuart).SetDelay(1.0f);
                yield return new WaitForSeconds(1.3f);
                Active(true);
            }
            yield break;
        }
        public override void ResetPosition() {
            _emblems.Reset();
            _boxs.Reset();
        }
        public override void Active(bool b) {
            Emblems.SetActive(b);
            Boxs.SetActive(b);
        }
    }

    public class TargetHandlerEmb : TargetHandler {

        Vector3 _scale;
        private PositionBackup _emblems;

        private void Awake() {
            _emblems = new PositionBackup(Emblems);
            // _scale keeps the authored scale; it is the grow target and also the starting size
            // for the shrink.
            _scale = Emblems.transform.localScale;
        }

        public override IEnumerator Action(bool b, bool op) {
            if(b == true) {
                Emblems.transform.localScale = Vector3.zero;
                Emblems.SetActive(true);
                // The coroutine waits only 0.3 s, so it returns while this 1.0 s grow is still
                // running.
                Emblems.transform.DOScale(_scale , 1.0f).SetEase(Ease.OutQuart);
                yield return new WaitForSeconds(0.3f);
            }
            else {
                // Setting _scale first makes the shrink start from full size even if an earlier
                // tween stopped partway.
                Emblems.transform.localScale = _scale;
                Emblems.transform.DOScale(0.0f , 0.8f).SetEase(Ease.OutQuart);
                yield return new WaitForSeconds(0.3f);
                Active(true);
            }
            yield break;
        }
        public override void ResetPosition() {
            _emblems.Reset();
        }
        public override void Active(bool b) {
            Emblems.SetActive(b);
        }
    }

    public class TargetHandlerKey : TargetHandler {

        [SerializeField]
        public GameObject Keys;
        [SerializeField]
        public GameObject Locks;

        private PositionBackup _emblems;
        private PositionBackup _keys;
        private PositionBackup _locks;

        private void Awake() {
            this._emblems = new PositionBackup(Emblems);
            this._keys = new PositionBackup(Keys);
            this._locks = new PositionBackup(Locks);
        }

        public override IEnumerator Action(bool b, bool op) {
            if(b == true) {
            }
            else {
                // Timeline: the lock slides to local x 1.5 over 1.0 s. At 0.5 s the lock, emblem
                // and key start shrinking and reach zero at 1.0 s, which matches the wait before
                // all three are deactivated.
                Locks.transform.DOLocalMoveX(1.5f , 1.0f).SetEase(Ease.OutQuart);
                Locks.transform.DOScale(0.0f , 0.5f).SetEase(Ease.OutQuart).SetDelay(0.5f);
                Emblems.transform.DOScale(0.0f , 0.5f).SetEase(Ease.OutQuart).SetDelay(0.5f);
                Keys.transform.DOScale(0.0f , 0.5f).SetEase(Ease.OutQuart).SetDelay(0.5f);
                yield return new WaitForSeconds(1.0f);
                Active(false);
            }
            yield break;
        }
        public override void ResetPosition() {
            _emblems.Reset();
            _keys.Reset();
            _locks.Reset();
        }
        public override void Active(bool b) {
            Emblems.SetActive(b);
            Keys.SetActive(b);
            Locks.SetActive(b);
        }
    }
}

namespace DataSet {
    /// <summary>
    /// Map entry for the editor. target and editEnable carry no DataMember attribute, so
    /// serializers that honour DataContract leave them out.
    /// </summary>
    [DataContract]
    public class MapDataEdit : MapBaseDataSet {
        public GameObject          target;
        public bool                editEnable = true;

        public MapDataEdit() {
            target = null;
        }

        public MapDataEdit(int ix , string nm = "") {
            id = ix;
            name = nm;
        }

        /// <summary>
        /// Copy constructor; the copying itself is done by the inherited Set.
        /// </summary>
        public MapDataEdit(MapDataEdit d) {
            Set(d);
        }
    }

    [DataContract]
    public class MapHeadDataEdit : MapBaseHeadDataSet {
        public List<MapDataEdit>  edits;
        public UnityEngine.SceneManagement.Scene loadedScene;

        public MapHeadDataEdit() {
            edits = new List<MapDataEdit>();
        }

        /// <summary>
        /// Copies the base header through base.Set, then appends a new MapDataEdit built from each
        /// of d's entries. edits is not cleared first, so existing entries remain, and calling this
        /// twice adds the copies twice; loadedScene is not copied.
        /// </summary>
        public void Set(MapHeadDataEdit d) {
            base.Set(d);
            for(int i = 0; i < d.edits.Count; ++i) {
                MapDataEdit obj = new MapDataEdit(d.edits[i]);
                edits.Add(obj);
            }
        }
    }
}
