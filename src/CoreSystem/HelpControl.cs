/*
 * Shows a paged help viewer whose page list is static state shared by all callers. SetData or
 * SetDataResource fills the list, and OnShow loads the help scene once. OnOpen mounts the image
 * bundle and draws the first page, and the next and previous buttons move a page index. Closing,
 * or pressing F11, hides the viewer and unmounts the bundle. The static isLoad flag keeps the
 * scene from being loaded twice and is cleared in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using CoreSystem.Expander;
using System.Collections.Generic;

namespace CoreSystem
{

	public class HelpControl : ControlBase, IHelpControl
	{
        [SerializeField, SetComponent("Stage")]
        private UnityEngine.UI.RawImage _Panel;
        [SerializeField,SetComponent("Stage")]
        private GameObject _Target;

        [SerializeField, SetComponent("Stage/panel/HelpCancelButton/Text")]
        private ValueControl _Text;

        /// <summary>
        /// Zero-based index of the page shown. OnOpen resets it to 0, and the buttons keep it
        /// between 0 and the last index.
        /// </summary>
        private int _counts;

        void Awake()
        {
            // Kept hidden until OnOpen has mounted the bundle and drawn the first page.
            _Target.SetActive( false );
        }
        void Start()
        {
        }
        void OnDestroy()
        {
            isLoad = false;
        }
		public static void OnShow()
        {

            // The scene is loaded only when it is not already loaded and at least one page is set.
            // isLoad stays true until OnDestroy, so later calls do nothing until then.
            if ( isLoad == false && _files.Count > 0)
            {
                isLoad = true;
                Debug.Log("OnShow = " + isLoad);
                CoreModalControl.Instance.LoadScene("HelpScene");
            }
        }

		public static void OnHide(GameObject o)
        {

            if( isLoad == true )
            {
                Debug.Log("OnShow = " + isLoad);
                CoreModalControl.Instance.RestorModalUnloadScene(o, "HelpScene");
            }
        }

		//-----------------------------------------------------------------------------
		// OnClose
		//-----------------------------------------------------------------------------
		public void OnCloseDone(ButtonEventData b)
        {
            OnHide(gameObject);
        }

        public void OnNextDone(ButtonEventData b)
        {
            // With 3 pages the index can rise to 2 at most, and a press on the last page changes
            // nothing.
            if ( _counts < _files.Count - 1)
            {
                _counts++;
                UpdateDraw();
            }
        }

		public void OnRevDone(ButtonEventData b)
        {
            if (_counts > 0 )
            {
                _counts--;
                UpdateDraw();
            }
        }

        void UpdateDraw()
        {
            // The bound check also covers the list being replaced by a shorter one while the
            // viewer is open.
            if ( _files.Count > 0 && _counts < _files.Count)
            {
                // Example: a page named p1 is loaded from the key helpimage@p1. The counter text
                // gets the one-based page number and the page total, such as 1 and 3.
                var fp = string.Format("helpimage@{0}" , _files[ _counts ] );
				_Panel.texture = AssetLoad.Load<Texture2D>(fp);
				_Text.value1 = _counts + 1;
				_Text.max1 = _files.Count;
            }
		}



        void Update()
        {

        }
		//-----------------------------------------------------------------------------
		// OnOpen
		//-----------------------------------------------------------------------------
		public override IEnumerator OnOpen()
        {
            // The bundle must be mounted before UpdateDraw loads a texture from it, and OnClose
            // unmounts it.
            yield return AssetLoad.AssetBundleMount("helpimage");
            IsShow = true;
            _counts = 0;
            UpdateDraw();
            _Target.SetActive( true );
            OnUnlockInputFirst();
        }

		//-----------------------------------------------------------------------------
		// OnClose
		//-----------------------------------------------------------------------------
		public override IEnumerator OnClose()
        {
            OnlockInput();
            IsShow = false;
            _Target.SetActive(false);
            AssetLoad.AssetBundleUnMount("helpimage");
            yield break;
        }
        /// -----------------------------------------------------------------------------
        ///  OnKeyUpdate
        /// -----------------------------------------------------------------------------
        public override void OnKeyUpdate()
        {
            // F11 acts as a click on the cancel button, so it takes the same close path.
            if (Input.GetKeyDown(KeyCode.F11))
            {
                CoreModalControl.ExecuteEventClick("HelpCancelButton");
            }
        }

		//-----------------------------------------------------------------------------
		//  Static
		//-----------------------------------------------------------------------------
		static List<string> _files = new List<string>();
		public static bool isLoad = false;
		public static void SetData(string s)
		{
			// Trailing commas are trimmed before the split, so "a,b," gives the two pages a and b.
			// The old list is replaced, not changed.
			_files = new List<string>( s.TrimEnd(',').Split(','));

		}
		public static void SetDataResource(string s)
		{
			// Reads the page names from the system_help text resource under the given key.
			_files = TextResource.GetList("system_help", s , false);
		}
    }

	public class HelpSceneMode : MonoBehaviour
	{
		[SerializeField]
		string _name;
    	// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
		
		}

		public void OnShow()
		{
			HelpControl.OnShow();
		}

		public void OnHelpScene(ButtonEventData ev)
		{
			// The page list for this component's _name is set first, so OnShow sees a filled list.
			HelpControl.SetDataResource(_name);
			OnShow();
		}
	}
}
