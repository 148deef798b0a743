/*
 * Controls one map node: it places the node from its MapData, shows the town and drives one or
 * three unit markers held in the targets array. Most coroutines loop over the first _targetCount
 * markers, call one motion method on each, then wait the same time they passed so a caller that
 * yields on them resumes afterwards. SetMap must run before anything that reads mapData, and the
 * base-class setters must supply the drawer and move handler before the methods that use them.
 * Drag and scroll input is passed to the map move handler, and town selection goes to the scene
 * control.
 */
namespace MapScene
{
    using DataSet;
    using DG.Tweening;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class MapTarget2Handler : MapTargetHandlerBase
    {
        [SerializeField]
        private bool _single;
        private bool[] _mirror = new bool[3];
        private Dictionary<string, int> Movements = new Dictionary<string, int> {
            { "T001", 0 },
            { "T002", 1 },
            { "T003", 2 },
            { "T004", 3 }
        };
        [SerializeField]
        private bool _cameratarget;

        /// <summary>
        /// One marker when _single is set, otherwise three; targets must hold at least this many
        /// TargetMotion2Handler elements because the loops index it directly.
        /// </summary>
        private int _targetCount => (this._single ? 1 : 3);

        private void Awake()
        {
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        /// <summary>
        /// Unity calls this when no camera sees the object's renderer, so the component stays
        /// disabled until OnBecameVisible turns it back on.
        /// </summary>
        private void OnBecameInvisible()
        {
            base.enabled = false;
        }

        private void OnBecameVisible()
        {
            base.enabled = true;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            this._mapMoveHandler.OnBeginDrag(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            this._mapMoveHandler.OnDrag(eventData);
        }

        /// <summary>
        /// Tweens marker n through each point of xy in order, two seconds per point, after a delay
        /// of tm; for example three points with tm 0.5 finish after 6.5 seconds. n is used as
        /// given, without a check against _targetCount.
        /// </summary>
        public void OnMoveUnit(int n, float tm, Vector2[] xy)
        {
            this.MoveUnitStart();
            Sequence seq = DOTween.Sequence();
            seq.SetDelay<Sequence>(tm);
            for (int i = 0; i < xy.Length; i++)
            {
                // Each 2D point maps to world x and z, with world y fixed at 0.
                seq.Append(this.targets[n].transform.DOMove(new Vector3(xy[i].x, 0f, xy[i].y), 2f, false).SetEase<Tweener>(Ease.InOutQuart));
            }
            // The positions of active markers are reset again once the last leg ends.
            seq.AppendCallback(new TweenCallback(this.MoveUnitStart));
            seq.Play<Sequence>();
        }

        /// <summary>
        /// Sets every marker idle and draws it, first fetching its info from the drawer when the
        /// drawer has info targets; finishes in the same frame.
        /// </summary>
        public IEnumerator OnPlayerDraw()
        {
            for (int i = 0; i < this._targetCount; i++)
            {
                this.Target(i).OnIdol();
                if (this._targetDrawer.IsInfoTargets)
                {
                    this.Target(i).targetinfo = this._targetDrawer.GetInfoTargets(this.mapData.id, i);
                }
                this.Target(i).OnPlayerDraw();
            }
            yield break;
        }

        /// <summary>
        /// Moves each marker toward de but stops 1.5 units short of it: the value in movetime is
        /// subtracted as a distance, not used as a time.
        /// </summary>
        public IEnumerator OnMovePlayerStep(Vector3 de)
        {
            this.MoveUnitStart();
            for (int i = 0; i < this._targetCount; i++)
            {
                float distance = Vector3.Distance(this.targets[i].transform.position, de);
                float movetime = 1.5f;
                // With a distance of 6, t is (6 - 1.5) / 6 = 0.75, so the lerp point lies 1.5
                // units before de; Vector3.Lerp clamps a negative t to 0, so a marker already
                // within 1.5 units stays where it is.
                float t = (distance - movetime) / distance;
                Vector3 lerp = Vector3.Lerp(this.targets[i].transform.position, de, t);
                Debug.Log("po={0} de={1} f={2} ff={3} dd={4}".Params(new object[] { this.targets[i].transform.position, de, distance, t, lerp }));
                this.Target(i).OnPosisionMove(lerp, 1f);
            }
            // Matches the one-second move passed to OnPosisionMove above.
            yield return new WaitForSeconds(1f);
        }

        public IEnumerator OnMovePlayerIn()
        {
            float tm = 0.3f;
            for (int i = 0; i < this._targetCount; i++)
            {
                this.Target(i).OnPosisionMoveIn(tm);
            }
            yield return new WaitForSeconds(tm);
        }

        /// <summary>
        /// Snaps each marker to de first, so the 0.3-second move-in starts from that point.
        /// </summary>
        public IEnumerator OnMovePlayerInMove(Vector3 de)
        {
            float tm = 0.3f;
            for (int i = 0; i < this._targetCount; i++)
            {
                this.Target(i).OnPosisionPlayer(de);
                this.Target(i).OnPosisionMoveIn(tm);
            }
            yield return new WaitForSeconds(tm);
        }

        public IEnumerator OnMovePlayerOut()
        {
            float tm = 0.3f;
            for (int i = 0; i < this._targetCount; i++)
            {
                this.Target(i).OnPosisionMoveOut(tm);
            }
            yield return new WaitForSeconds(tm);
        }

        public IEnumerator OnMovePlayer(Vector3 de)
        {
            this.MoveUnitStart();
            for (int i = 0; i < this._targetCount; i++)
            {
                this.Target(i).OnPosisionMove(de, 1f);
            }
            yield return new WaitForSeconds(1f);
        }

        /// <summary>
        /// When rs is false, MoveUnitStart is skipped, so markers move from wherever they are
        /// without being reset first.
        /// </summary>
        public IEnumerator OnMovePlayerTime(Vector3 de, float tm = 1f, bool rs = true)
        {
            if (rs)
            {
                this.MoveUnitStart();
            }
            for (int i = 0; i < this._targetCount; i++)
            {
                this.Target(i).OnPosisionMove(de, tm);
            }
            yield return new WaitForSeconds(tm);
        }

        public IEnumerator SetPlayerOutside()
        {
            for (int i = 0; i < this._targetCount; i++)
            {
                this.Target(i).OnIdol();
                this.Target(i).OnOutside(0f);
            }
            yield break;
        }

        /// <summary>
        /// Unlike the other loops, this one skips null markers, and it asks the drawer for info
        /// only when a marker has none yet. OnPlayer gets true only when this node's map id equals
        /// the saved StayPlyerIndex.
        /// </summary>
        public override void OnPosUpdate()
        {
            for (int i = 0; i < this._targetCount; i++)
            {
                TargetMotion2Handler target = this.Target(i);
                if (target != null)
                {
                    target.PositionReset();
                    if (this._targetDrawer.IsInfoTargets && (target.targetinfo == null))
                    {
                        target.targetinfo = this._targetDrawer.GetInfoTargets(this.mapData.id, i);
                    }
                    target.OnPlayer(this.mapData.id == UserDataSet.Save.mapData.StayPlyerIndex);
                }
            }
        }

        public IEnumerator OnPosisionPlayer(Vector3 de)
        {
            for (int i = 0; i < this._targetCount; i++)
            {
                this.Target(i).OnPosisionPlayer(de);
            }
            yield return null;
        }

        public void OnScroll(PointerEventData eventData)
        {
            this._mapMoveHandler.OnScroll(eventData);
        }

        /// <summary>
        /// Kills any running camera tween first so two focus requests don't compete, then slides
        /// the camera over one second to this node's x and z while keeping its height.
        /// </summary>
        public void OnTownFocus(PointerEventData ev)
        {
            this.maincamera.transform.DOKill(false);
            Vector3 pos = this.maincamera.transform.position;
            Vector3 umpos = base.transform.position;
            pos.x = umpos.x;
            pos.z = base.transform.position.z;
            this.maincamera.transform.DOMove(pos, 1f, false).SetEase<Tweener>(Ease.OutQuart);
        }

        public IEnumerator OnTownUpdate()
        {
            this.towns.SetTown(this.mapData.structure, this.mapData.dominion, this.mapData.head);
            yield break;
        }

        /// <summary>
        /// A direct cast: an element of another TargetMotionHandlerBase subclass throws
        /// InvalidCastException here.
        /// </summary>
        private TargetMotion2Handler Target(int n)
        {
            return (TargetMotion2Handler) this.targets[n];
        }

        /// <summary>
        /// Only markers whose IsActive is true are started and reset.
        /// </summary>
        public void MoveUnitStart()
        {
            for (int i = 0; i < this._targetCount; i++)
            {
                if (this.targets[i].IsActive)
                {
                    this.Target(i).OnStart();
                    this.Target(i).PositionReset();
                }
            }
        }

        public override void OnSelectTown()
        {
            this._mapSceneControl.OnSelectTown(this.mapData.id);
        }

        /// <summary>
        /// Turns the town collider and each marker's collider on or off together.
        /// </summary>
        public override void SetInputEbabled(bool b)
        {
            this.towns.Collider.enabled = b;
            for (int i = 0; i < this._targetCount; i++)
            {
                this.Target(i).Collider.enabled = b;
            }
        }

        /// <summary>
        /// mapData has to be stored first because SetTown reads it, and targetHandler can only be
        /// taken from the Town object after SetTown has run.
        /// </summary>
        public override void SetMap(MapData m)
        {
            this.mapData = m;
            this.towns.SetTown(this.mapData.structure, this.mapData.dominion, this.mapData.head);
            this.targetHandler = this.towns.Town.GetComponent<TargetHandler>();
            this.SetPosission(this.mapData.posX, this.mapData.posY, this.mapData.posZ);
        }

        public void SetPosission(float x, float y, float z)
        {
            base.transform.position = new Vector3(x, y, z);
        }

        public override void UnitUpdateStandby()
        {
            for (int i = 0; i < this._targetCount; i++)
            {
                this.Target(i).PositionReset();
            }
        }

        /// <summary>
        /// Three cases: null clears every mark; IsSelect 1 marks only the town; any other value
        /// clears the town and marks marker k when selectUnit[k] is not null, so selectUnit needs
        /// at least _targetCount entries.
        /// </summary>
        public override void UpdateSelect(UIMapData da)
        {
            if (da != null)
            {
                if (da.IsSelect == 1)
                {
                    this.towns.SelectMark(true);
                    for (int j = 0; j < this._targetCount; j++)
                    {
                        this.Target(j).SelectMark(false);
                    }
                }
                else
                {
                    this.towns.SelectMark(false);
                    for (int k = 0; k < this._targetCount; k++)
                    {
                        this.Target(k).SelectMark(da.selectUnit[k] != null);
                    }
                }
            }
            else
            {
                this.towns.SelectMark(false);
                for (int i = 0; i < this._targetCount; i++)
                {
                    this.Target(i).SelectMark(false);
                }
            }
        }
    }
}
