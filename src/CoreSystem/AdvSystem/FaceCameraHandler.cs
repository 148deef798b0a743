/*
 * Switches four image effects on this camera (blur, grayscale, sepia and negative) from effect
 * data, and SetClear or null data turns them all off.
 */
using UnityEngine;

using CoreSystem;
using UnityStandardAssets.ImageEffects;

namespace CoreSystem.AdvSystem
{
	/// <summary>
	/// カメラ情報
	/// </summary>
	public class  FaceCameraHandler : CoreMonoBehaviour
	{
		[SerializeField]
        [SetComponent("this")]
		private Blur _fxBlur;
		[SerializeField]
        [SetComponent("this")]
		private Grayscale _fxGrayscale;
		[SerializeField]
        [SetComponent("this")]
		private SepiaTone _fxSepiaTone;
		[SerializeField]
        [SetComponent("this")]
		private NegaImage _fxNegaImage;
        public FaceCameraHandler(){
		}
		private void Start(){
		}
		private void Update(){
		}		

        /// <summary>
        /// クリア
        /// </summary>
        public void SetClear()
        {
			_fxBlur.enabled = false;
			_fxGrayscale.enabled = false;
			_fxSepiaTone.enabled = false;
			_fxNegaImage.enabled = false;
        }

        /// <summary>
        /// カメラエフェクトの設定
        /// </summary>
        public void SetCameraEfx(ViewCameraEffectsData d)
        {
            if (d != null)
            {
                // A missing sub-entry leaves that effect as it is, so settings from an earlier
                // call carry over; only null data as a whole clears them.
                if (d.blur != null)
                {
					_fxBlur.enabled = d.blur.enable;
					_fxBlur.blurSpread = d.blur.value0;
                }
                if (d.gray != null)
                {
					_fxGrayscale.enabled = d.gray.enable;
					// The stored value is shifted down by one before use as the ramp offset, so
					// value0 of 1.0 gives an offset of 0 and 0.5 gives -0.5.
					_fxGrayscale.rampOffset = d.gray.value0 - 1;
                }
                if (d.sepia != null)
                {
					_fxSepiaTone.enabled = d.sepia.enable;
                }
                if (d.nega != null)
                {
					_fxNegaImage.enabled = d.nega.enable;
                }
            }
            else
            {
				_fxBlur.enabled = false;
				_fxGrayscale.enabled = false;
				_fxSepiaTone.enabled = false;
				_fxNegaImage.enabled = false;
            }
        }
    }
}
