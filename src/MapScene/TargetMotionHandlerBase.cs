/*
 * Base for unit motion handlers. It holds the STATE enum, shared fields and no-op virtual hooks
 * that subclasses such as TargetMotion2Handler override. Inspector fields such as _objects, _index
 * and _MapTargetHandler are read by subclasses, with _objects holding the visible model. Collider
 * fetches the BoxCollider from _objects on first access and caches it.
 */
using UnityEngine;
using UnityEngine.Events;
using DataSet;
using DG.Tweening;
using CoreSystem.Expander;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CoreSystem;

namespace MapScene
{
    public class TargetMotionHandlerBase : CoreMonoBehaviour
    {
        /// <summary>
        /// Subclasses assign these in their state methods. For example, TargetMotion2Handler sets
        /// idol, start, standby, inside, outside, moving and player.
        /// </summary>
        public enum STATE
        {
            idol,
            start,
            standby,
            locks,
            inside,
            outside,
            unitbreak,
            droptown,
            undroptown,
            moving,
            player
        }
        
        /// <summary>
        /// A UnityEvent subclass marked Serializable, the form Unity needs in order to show an
        /// event with a PointerEventData argument in the inspector.
        /// </summary>
        [System.Serializable]
        public class TargetEvent : UnityEvent<PointerEventData> { }

        /// <summary>
        /// タッチするタイミング時間
        /// </summary>
        [SerializeField]
        protected float _timemin = 2.5f;
        [SerializeField]
        protected float _timemax = 3.5f;

        /// <summary>
        /// Passed back to _MapTargetHandler by subclass pointer handlers to identify this unit.
        /// </summary>
        [SerializeField]
        protected int _index = 0;

        public TargetInfoHandler targetinfo = null;

        [SerializeField]
        protected MapTargetHandlerBase _MapTargetHandler;

        public bool IsSelected = false;

        //---------------------------------------------------------------------------
        //	型
        //---------------------------------------------------------------------------
        [SerializeField]
        protected GameObject _objects;

        public STATE state = STATE.idol;

        public float life = 1f;

        //---------------------------------------------------------------------------
        //	↑Serialize
        //---------------------------------------------------------------------------

        //---------------------------------------------------------------------------
        //	↓Fieldd
        //---------------------------------------------------------------------------
        protected Vector3 _startPosition;

        public Rect textureRect;
        public Rect rect;

        public bool flip = false;
        public bool locks = false;
        public int standbymode = 0;

        //---------------------------------------------------------------------------
        //	stanby
        //---------------------------------------------------------------------------
        protected Vector3[] MPOS = {
                new Vector3(-3, 0, 0),
                new Vector3(0, 0, 2),
                new Vector3(3, 0, 0)
                };

        protected Camera _camera;
        protected BoxCollider _collider;

        /// <summary>
        /// Returns an empty string unless a subclass overrides it.
        /// </summary>
        public virtual string SpriteName { get { return string.Empty; } }
        public BoxCollider Collider
        {
            get
            {
                // The lookup runs only while the cached reference is null. ?? compares the plain
                // C# reference and does not use Unity's overloaded null check.
                _collider = _collider ?? _objects.GetComponent<BoxCollider>();
                return _collider;
            }
        }

        /// <summary>
        /// Reads the model's own active flag, not whether it is active in the hierarchy.
        /// </summary>
        public bool IsActive { get { return _objects.activeSelf; } }

        //---------------------------------------------------------------------------
        //	↓ライフサイクル
        //---------------------------------------------------------------------------

        private void Awake()
        {
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        public virtual void InfoMover()
        {

        }

        public virtual void SetMirror(bool b)
        {
        }

        /// <summary>
        /// Returns zero unless a subclass overrides it.
        /// </summary>
        public virtual Vector3 GetMPOS(int i)
        {
            return Vector3.zero;
        }

        public virtual void SetFlip(bool b)
        {

        }
        //---------------------------------------------------------------------------
        //	反映
        //---------------------------------------------------------------------------
        public virtual void PositionReset()
        {
        }

        /// <summary>
        /// ユニットのステート
        /// </summary>
        public virtual void OnIdol()
        {
        }

        /// <summary>
        /// ユニットのステート
        /// </summary>
        public virtual void OnStart()
        {
        }

        public virtual void OnStanby()
        {
        }

        public virtual void SelectMark(bool b)
        {

        }
    }
}
