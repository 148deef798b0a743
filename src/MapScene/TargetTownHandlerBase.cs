/*
 * Shared base for town markers, holding selection and input flags, references and collider logic.
 * IsInput records whether the town may take input. SetTownActive combines that flag with an
 * outside on/off value so the collider is enabled only when both allow it.
 */
using UnityEngine;
using UnityEngine.Events;
using DataSet;
using UnityEngine.UI;
using CoreSystem;

using UnityEngine.EventSystems;
using DG.Tweening;

namespace MapScene
{
    public class TargetTownHandlerBase : CoreMonoBehaviour
    {
        [System.Serializable]
        public class TargetEvent : UnityEvent<PointerEventData> { }

        [SerializeField]
        protected MapTargetHandlerBase _MapTargetHandler;
        public bool IsSelected = false;
        public bool IsInput = false;

        [SerializeField]
        protected cakeslice.Outline _townOutline;

        [SerializeField]
        protected SpriteRenderer _townselect;

        protected GameObject _town;
        protected BoxCollider _collider;

        [SerializeField]
        protected Color[] _selectcolor;

        [SerializeField]
        protected bool _partiEnable;

        [SerializeField]
        protected GameObject[] _parti;

        protected int cmode = -1;

        public GameObject Town { get { return _town; } }
        public BoxCollider Collider
        {
            get
            {
                // Fetches the BoxCollider on this object on first access and caches it.
                _collider = _collider ?? GetComponent<BoxCollider>();
                return _collider;
            }
        }

        private void Awake()
        {
        }

        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }

        public virtual void SelectMark(bool b)
        { }

        public virtual void SetTown(int n, int d, bool h)
        {
        }

        /// <summary>
        /// Only records the flag. The collider changes on the next SetTownActive call, which
        /// TargetDrawer makes every frame.
        /// </summary>
        public virtual void SetTownEnable(bool b)
        {
            IsInput = b;
        }

        public virtual void SetTownActive(bool b)
        {
            // Work happens only when b differs from the collider's current state. For example, b
            // true with IsInput false leaves the collider disabled, while b false with an enabled
            // collider disables it.
            if(b != Collider.enabled)
            {
                bool a = false;
                if(b && IsInput)
                {
                    a = true;
                }
                Collider.enabled = a;
            }
        }
    }
}
