/*
 * Shows one character's face, HP and MP, each current over max, or hides all three when there is
 * no data. A face sprite, once loaded, is kept on the StatusData so later views of the same object
 * reuse it.
 */
using UnityEngine;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;
using TMPro;

namespace UnitScene
{
	/// <summary>
	/// キャラシングルハンドラー
	/// </summary>
	public class CharaSingleHandler : CoreMonoBehaviour {
		[SerializeField, SetComponent("face")]
		private UnityEngine.UI.Image _image;
		[SerializeField, SetComponent("hp")]
		private ValueControl _hp;
		[SerializeField, SetComponent("mp")]
		private ValueControl _mp;


		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		// ビュー情報の更新
		public void ViewData(StatusData sd) {
			if(sd != null) {
				// 顔
				if(_image != null && !string.IsNullOrEmpty(sd.subimage)) {
					_image.gameObject.SetActive(true);
					// The loaded sprite is stored back on sd, so the asset is loaded only the
					// first time this object is viewed.
					if(sd.sprite == null) {
						AssetBundleNames abn = new AssetBundleNames(sd.subimage);
						sd.sprite = AssetLoad.Load<Sprite>(abn);
					}
					_image.sprite = sd.sprite;
				}
				// 体力
				if(_hp != null) {
					// Each part is made active before its values are set, undoing a previous
					// ViewClear.
					_hp.gameObject.SetActive(true);
					_hp.value1 = sd.hp.now;
					_hp.max1 = sd.hp.max;
				}
				// 集中力
				if(_mp != null) {
					_mp.gameObject.SetActive(true);
					_mp.value1 = sd.mp.now;
					_mp.max1 = sd.mp.max;
				}
			}
			else {
				ViewClear();
			}
		}

		// ビュー情報の更新
		public void ViewClear() {
			// 顔
			if(_image != null) {
				_image.gameObject.SetActive(false);
			}
			// 体力
			if(_hp != null) {
				_hp.gameObject.SetActive(false);
			}
			// 集中力
			if(_mp != null) {
				_mp.gameObject.SetActive(false);
			}
		}
	}
}
