/*
 * Base UI behaviour for expander buttons. It holds optional references to a label (uGUI or
 * TextMeshPro), an icon, a check mark and an enable marker, and it recolours them white or gray.
 * Each sound is taken from a SoundResources asset loaded from Resources when _isSoundResources is
 * set, and otherwise from the clip set on the instance. Static fields keep one shared selection
 * state for every instance, and derived handlers in IndependenceBase write to them. It can also
 * store the transform position as a snap point and move the object back to it later.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CoreSystem.SoundManager;
using TMPro;

namespace CoreSystem.Expander
{
	public class ExpanderEventBase : UIBehaviour
	{
		/// <summary>
		/// Static, so one value is shared by every expander. IndependenceBase.OnSelect writes it on
		/// each select, including the drag-locked path.
		/// </summary>
		public static GameObject selectTarget;
        public static GameObject selectTargetDrop;
        /// <summary>
        /// IndependenceBase.OnSelect updates this only when the object is active and Defocus is
        /// false, so it keeps the last such selection.
        /// </summary>
        public static GameObject backupSelectTarget;

		/// <summary>
		/// Copied into every ButtonEventData that IndependenceBase raises, so listeners can tell
		/// buttons apart.
		/// </summary>
		public int buttonIndex;

		public enum SelectionState
		{
			/// <summary>
			/// Normal state.
			/// </summary>
			Normal,

			/// <summary>
			/// Highlighted state.
			/// </summary>
			Highlighted,

			/// <summary>
			/// Pressed state.
			/// </summary>
			Pressed,

			/// <summary>
			/// Disabled state.
			/// </summary>
			Disabled,
		}

		/// <summary>
		/// テキスト
		/// </summary>
		[SerializeField]
		protected Text m_LabelTarget;

        [SerializeField]
		protected TextMeshProUGUI m_MLabelTarget;
        
		[SerializeField]
		protected Color m_LabelColor;
		/// <summary>
		/// アイコン
		/// </summary>
		[SerializeField]
		protected Image m_IconTarget;
		/// <summary>
		/// 選択
		/// </summary>
		[SerializeField]
		protected GameObject m_CheckTarget;
		/// <summary>
		/// 有効
		/// </summary>
		[SerializeField]
		protected GameObject m_EnableTarget;

		/// <summary>
		/// Written by SetSnapPos and read back by GetSnapPos. Only world x and y are kept.
		/// </summary>
		protected Vector2 m_SnapPos;

		[SerializeField]
		protected bool m_SingleMode = true;

        /// <summary>
        /// When true, the soundResources getter loads the shared asset, and each sound property
        /// then returns the asset's typed clip instead of the per-instance clip.
        /// </summary>
        [SerializeField]
        protected bool _isSoundResources;
        protected SoundResources _soundResources;

        [SerializeField]
        protected AudioClip _ClickSound;
        [SerializeField]
        protected SoundResources.SoundType _ClickSoundType;

        [SerializeField]
        protected AudioClip _EnterSound;
        [SerializeField]
        protected AudioClip _ExitSound;
        [SerializeField]
        protected AudioClip _SelectSound;

		[SerializeField]
		protected SoundResources.SoundType _EnterSoundType = SoundResources.SoundType.Enter;
		[SerializeField]
		protected SoundResources.SoundType _ExitSoundType = SoundResources.SoundType.Exit;
		[SerializeField]
		protected SoundResources.SoundType _SelectSoundType = SoundResources.SoundType.Select;

		public Text LabelTarget
		{
			get
			{
				return m_LabelTarget;
			}
			set
			{
				m_LabelTarget = value;
            }
		}

        public TextMeshProUGUI MLabelTarget
		{
			get
			{
                return m_MLabelTarget;
			}
			set
			{
                m_MLabelTarget = value;
            }
		}

        public Image IconTarget
		{
			get
			{
				return m_IconTarget;
			}
		}

        public GameObject CheckTarget
		{
			get
			{
				return m_CheckTarget;
			}
			set
			{
				m_CheckTarget = value;
			}
		}

        public GameObject _EnableTarget
		{
			get
			{
				return m_EnableTarget;
			}
			set
			{
				m_EnableTarget = value;
			}
		}

		/// <summary>
		/// Gets the snap position.
		/// </summary>
        public Vector2 snapPos
        {
            get
            {
                return m_SnapPos;
            }
        }

        protected SoundResources soundResources
        {
            get
            {
                // Loads lazily on first access. If Resources.Load finds nothing it returns null,
                // so the load is tried again on every later access.
                if (_soundResources == null && _isSoundResources)
                {
                    _soundResources = Resources.Load<SoundResources>("SoundResources");
                }
                return _soundResources;
            }
        }

        public AudioClip ClickSound
        {
            get
            {
                // Once the asset is present, _ClickSound is ignored even if it is set. The setter
                // only changes the fallback clip that is used when no asset is loaded.
                if (soundResources != null)
                {
                    return soundResources.GetTypeAudio(_ClickSoundType);
                }
                return _ClickSound;
            }
            set
            {
                _ClickSound = value; ;
            }
        }

        public AudioClip EnterSound
        {
            get
            {
                if (soundResources != null)
                {
                    return soundResources.GetTypeAudio(_EnterSoundType);
                }
                return _EnterSound;
            }
            set
            {
                _EnterSound = value; ;
            }
        }

        public AudioClip ExitSound
        {
            get
            {
                if (soundResources != null)
                {
                    return soundResources.GetTypeAudio(_ExitSoundType);
                }
                return _ExitSound;
            }
            set
            {
                _ExitSound = value; ;
            }
        }

        public AudioClip SelectSound
        {
            get
            {
                if (soundResources != null)
                {
                    return soundResources.GetTypeAudio(_SelectSoundType);
                }
                return _SelectSound;
            }
            set
            {
                _SelectSound = value; ;
            }
        }

        /// <summary>
        /// When true, IndependenceBase.OnSelect still sets selectTarget but leaves
        /// backupSelectTarget unchanged.
        /// </summary>
        public bool Defocus;

        public object DragData { get; set; }

		protected override void Awake()
		{
			base.Awake();
		}

		// Update is called once per frame
		void Update()
		{

		}

        /// <summary>
        /// Moves the object to the stored snap point. The Vector2 is widened to a Vector3, so world
        /// z becomes 0.
        /// </summary>
        public void GetSnapPos()
        {
            transform.position = new Vector2(m_SnapPos.x, m_SnapPos.y);
		}

		public void SetSnapPos()
		{
            m_SnapPos = new Vector2(transform.position.x, transform.position.y);
		}

        /// <summary>
        /// Returns the world-space rectangle with its bottom-left corner found by subtracting the
        /// pivot share of the size from the position. Example: position (100,50), size 200x40,
        /// pivot (0.5,0.5) gives Rect(0,30,200,40). The object must have a RectTransform, and every
        /// call writes a debug log line.
        /// </summary>
        public static Rect GetRectPos(GameObject obj)
        {
            RectTransform targetrt = obj.GetComponent<RectTransform>();
            Vector2 pos = targetrt.position;
            Vector2 pivot = targetrt.pivot;
            Rect targetrect = targetrt.rect;

            Debug.Log("targetsize(" + obj.name + ")= " + pos.x + "," + pos.y + " " + targetrect.width + "," + targetrect.height);
            return new Rect(pos.x - targetrect.width * pivot.x, pos.y - targetrect.height * pivot.y, targetrect.width, targetrect.height);
        }

        /// <summary>
        /// Searches go and its active descendants, and returns the first component whose object
        /// name equals nm, or null if none matches.
        /// </summary>
        public static T GetChildComponent<T>(GameObject go,string nm) where T : MonoBehaviour
		{
			T[] ts = go.GetComponentsInChildren<T>();
            return ts.FirstOrDefault(a => a.name == nm);
		}

		/// <summary>
		/// s is a path relative to this transform. The child must exist, because the result of Find
		/// is used without a null check.
		/// </summary>
		public T GetFindComponent<T>(string s)
		{
            return transform.Find(s).GetComponent<T>();
		}

        public bool IsCheck
        {
            get
            {
                // Uses activeSelf, so a check mark under an inactive parent still counts as
                // checked.
                return m_CheckTarget != null && m_CheckTarget.activeSelf;
            }
        }

		public void SetActiveCheck(bool b)
		{
			if (m_CheckTarget != null)
			{
				m_CheckTarget.SetActive(b);
			}
		}

        /// <summary>
        /// Combines SetActiveCheck and SetActiveText: shows or hides the check mark and tints both
        /// labels white when b is true and gray when it is false.
        /// </summary>
        public void SetActiveCheckText(bool b)
        {
            if (m_CheckTarget != null)
            {
                m_CheckTarget.SetActive(b);
            }
            if (m_LabelTarget != null)
            {
                m_LabelTarget.color = b ? Color.white : Color.gray;
            }
            if (m_MLabelTarget != null)
            {
                m_MLabelTarget.color = b ? Color.white : Color.gray;
            }
        }

        /// <summary>
        /// Tints the icon white when b is true and gray when it is false. Nothing happens if no
        /// icon is assigned.
        /// </summary>
        public void SetActiveIcon(bool b)
        {
            if (m_IconTarget != null)
            {
                m_IconTarget.color = b ? Color.white : Color.gray;
            }
        }

        public void SetActiveText(bool b)
        {
			if (m_LabelTarget != null)
			{
                m_LabelTarget.color = b ? Color.white : Color.gray;
			}
			if (m_MLabelTarget != null)
			{
                m_MLabelTarget.color = b ? Color.white : Color.gray;
			}
        }
    }
}
