/// <summary>
/// OrderImageObject is an asset holding sprites indexed by mission category, used by the order list
/// and info views. OrderInfoHandler fills the order info panel from the MissionsData it holds and
/// skips each part whose reference is unset; ViewClear hides or blanks those same parts.
/// </summary>
[UnityEngine.CreateAssetMenu(menuName = "Example/Create OrderImageObject Instance")]
public class OrderImageObject : UnityEngine.ScriptableObject
{
	public UnityEngine.Sprite[] sprites;
}

namespace OrderScene
{
	using CoreSystem;
	using CoreSystem.Expander;
	using DataSet;
	using FunctionSets;
	using UnityEngine;
	using UnityEngine.UI;
	using State.Member;
	using FunctionSets.Choice;

	public class OrderInfoHandler : InfoHandlerBase
	{
		[SerializeField, SetComponent("panel")]
		private GameObject _panel;
		[SerializeField, SetComponent("panel/name")]
		private ValueControl _name;
		[SerializeField, SetComponent("panel/name/cate")]
		private Image _cate;
		[SerializeField, SetComponent("panel/thumbnail/Image")]
		private Image _image;
		[SerializeField, SetComponent("panel/comment")]
		private ValueControl _comment;
		[SerializeField, SetComponent("panel/info")]
		private OrderInfoPanelHandler _infom;
		/// <summary>
		/// Loaded as an asset by name rather than bound from the hierarchy.
		/// </summary>
		[SerializeField, SetAsset("OrderImageObjects")]
		private OrderImageObject _cates;

		#region MonoBehaviour
		private void Start()
		{
		}

		private void Update()
		{
		}
		#endregion
		#region Override
		public override void ViewData()
		{
			MissionsData md = GetData <MissionsData>();
			// With no data nothing is changed; clearing happens only through ViewClear.
			if(md != null){
				if(_name != null) {
					_name.text = md.name;
				}
				if(_cate != null) {
					_cate.gameObject.SetActive(true);
					// The category must be a valid index into the asset's sprites.
					_cate.sprite = _cates.sprites[md.category];
				}
				// With an empty image name, the thumbnail keeps its previous state.
				if(_image != null && !md.image.IsEmpty()) {
					_image.gameObject.SetActive(true);
					AssetLoad.UpdateImage(_image, md.image);
				}
				if(_comment != null) {
					_comment.text = md.comment;
				}
				if(_infom != null) {
					_infom.ViewData(md);
				}
			}
		}

		public override void ViewClear()
		{
			if(_name != null) {
				_name.text = string.Empty;
			}
			if(_cate != null) {
				_cate.gameObject.SetActive(false);
			}
			if(_image != null) {
				_image.gameObject.SetActive(false);
			}
			if(_comment != null) {
				_comment.text = string.Empty;
			}
			if(_infom != null) {
				_infom.ViewClear();
			}
		}
		#endregion
	}
}
