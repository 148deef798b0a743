/*
 * Switches between visual states by putting the sprite at the same index from each array onto up
 * to three Images; the serialized index is applied in Awake and again whenever Select is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

using CoreSystem;

namespace CoreSystem.Expander {
	/// <summary>
	/// Shift Sprite : ShiftSpriteExpander
	/// </summary>
	[AddComponentMenu( "Core/Expander/ShiftSpriteExpander")]
	public class ShiftSpriteExpander : MonoBehaviour {
		[SerializeField]
		private Image _image0 = null;
		[SerializeField]
		private Sprite[] _sprite0 = null;

		[SerializeField]
		private Image _image1 = null;
		[SerializeField]
		private Sprite[] _sprite1 = null;

		[SerializeField]
		private Image _image2 = null;
		[SerializeField]
		private Sprite[] _sprite2 = null;

		[SerializeField]
		private int _select;
		public int Select {
			get{ return _select; }
			set{ _select = value; SetButtonState( _select ); }
		}

		void Awake () {
			SetButtonState( _select );
		}

		// Use this for initialization
		void Start () {}
		
		// Update is called once per frame
		void Update () {}

		/// <summary>
		/// _image0 is required while _image1 and _image2 are optional; each array in use must have
		/// an entry at n.
		/// </summary>
		public void SetButtonState(int n) {
			_image0.sprite = _sprite0[ n ];
			if( _image1 != null )
				_image1.sprite = _sprite1[ n ];
			if( _image2 != null )
				_image2.sprite = _sprite2[ n ];
		}
	}
}
