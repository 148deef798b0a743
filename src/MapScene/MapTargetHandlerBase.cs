/*
 * Base for map nodes, holding the node's MapData, its unit markers and town, and scene references
 * that the public setters inject. Derived classes override the empty virtual hooks, while the
 * event methods forward to the scene control with this node's map id attached. The setters must be
 * called before any method that uses the reference they store.
 */
namespace MapScene
{
    using CoreSystem;
    using DataSet;
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class MapTargetHandlerBase : CoreMonoBehaviour
    {
        public bool IsSelected;
        public MapData mapData;
        protected MapMoveHandler _mapMoveHandler;
        protected MapTargetHandlerBaseInterface _mapSceneControl;
        [SerializeField]
        protected FlagImageObject _flags;
        [SerializeField]
        protected GameObject _flag;
        [SerializeField]
        protected Material _material;
        [SerializeField]
        protected Shader _shader;
        protected TargetDrawer _targetDrawer;
        public Camera maincamera;
        [SerializeField]
        public TargetHandler targetHandler;
        public TargetMotionHandlerBase[] targets;
        public TargetTownHandlerBase towns;

        private void Awake()
        {
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        private void OnBecameInvisible()
        {
            base.enabled = false;
        }

        private void OnBecameVisible()
        {
            base.enabled = true;
        }

        /// <summary>
        /// Returns 0 by default, so GetTarget yields targets[0] for any n unless a subclass
        /// overrides it.
        /// </summary>
        public virtual int GetNum(int n)
        {
            return 0;
        }

        public virtual TargetMotionHandlerBase GetTarget(int n)
        {
            return this.targets[this.GetNum(n)];
        }

        public virtual void InfoUpdate()
        {
        }

        /// <summary>
        /// Forwards straight to the scene control; SetMapSceneControl must have been called first.
        /// </summary>
        public virtual void OnHideTown(PointerEventData ev)
        {
            this._mapSceneControl.OnHideTown(ev);
        }

        public virtual void OnHideUnit()
        {
            this._mapSceneControl.OnHideUnit();
        }

        public virtual void OnPosUpdate()
        {
        }

        /// <summary>
        /// Adds this node's map id so the scene control knows which node sent the event.
        /// </summary>
        public virtual void OnSelectTown()
        {
            this._mapSceneControl.OnSelectTown(this.mapData.id);
        }

        public virtual void OnSelectUnit(int n)
        {
            this._mapSceneControl.OnSelectUnit(this.mapData.id, n);
        }

        public virtual void OnShowTown()
        {
            this._mapSceneControl.OnShowTown(this.mapData.id);
        }

        public virtual void OnShowUnit(int n)
        {
            this._mapSceneControl.OnShowUnit(this.mapData.id, n);
        }

        public virtual void SetInputEbabled(bool b)
        {
        }

        public void SetMapMoveHandler(MapMoveHandler tar)
        {
            this._mapMoveHandler = tar;
        }

        public void SetMapSceneControl(MapTargetHandlerBaseInterface tar)
        {
            this._mapSceneControl = tar;
        }

        public virtual void SetMap(MapData m)
        {
        }

        public void SetTargetDrawer(TargetDrawer tar)
        {
            this._targetDrawer = tar;
        }

        public virtual void UnitUpdateStandby()
        {
        }

        public virtual void UpdateSelect(UIMapData da)
        {
        }

        /// <summary>
        /// Reads mapData.id, so mapData must have been assigned, as a subclass's SetMap does.
        /// </summary>
        public int mapId => this.mapData.id;
    }
}
