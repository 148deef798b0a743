/*
 * Drives the main camera's state. It applies and clears a set of image effects, shows and
 * configures the sliding overlay on its EffectSlide child, and points the FollowCamera at a
 * target. It also keeps pars current every frame: the world size of one pixel of a 1280x720 layout
 * at depth zz. SetClear restores the transform, movement and every effect to their neutral state.
 */
using UnityEngine;

using CoreSystem;
using UnityStandardAssets.ImageEffects;

namespace CoreSystem.AdvSystem
{
	/// <summary>
	/// カメラ情報
	/// </summary>
	public class  MainCameraHandler : CoreMonoBehaviour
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
		private NegaImage _fxNega;
		[SerializeField]
        [SetComponent("this")]
		private Bloom _fxBloom;
		[SerializeField]
        [SetComponent("this")]
		private SunShafts _fxSunShafts;
		[SerializeField]
        [SetComponent("this")]
		private VignetteAndChromaticAberration _fxVignetteAndChromaticAberration;
		[SerializeField]
        [SetComponent("this")]
        public FollowCamera followCamera;
		[SerializeField]
        [SetComponent("this")]
        public MoveHandler moveControl;
		[SerializeField]
        [SetComponent("SlideEffect")]
        public EffectSlide effectSlide;



        public float zz = 0.0f;
        public Vector3 pars;
        /// <summary>
        /// Looked up on every access, not cached.
        /// </summary>
        public Camera targetCamera
        {
            get
            {
                return GetComponent<Camera>();
            }
        }
        public Vector3 camCenter
        {
            get
            {
                return new Vector3(640, 360, -1000);
            }
        }

        /// <summary>
        /// スタート処理
        /// </summary>
        private void Start () 
        {
            // pars is computed once here and then refreshed each frame in Update, so changes to zz
            // or to the screen take effect on the next frame.
            pars = GetScaleScreen(new Vector3(1280, 720, zz));
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        private void Update () 
        {
            pars = GetScaleScreen(new Vector3(1280, 720, zz));
        }

        /// <summary>
        /// Measures the world span between the bottom-left and top-right viewport corners at depth
        /// v.z, using Camera.main rather than this camera, and divides it by v.x and v.y. If 1280
        /// pixels span 12.8 units, the x result is 0.01. The z result is fixed at 1.
        /// </summary>
        public Vector3 GetScaleScreen(Vector3 v)
        {
            var s = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, v.z));
            var c = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, v.z));
            return new Vector3() {
                x = (c.x - s.x) / v.x,
                y = (c.y - s.y) / v.y,
                z = 1
            };
        }

        /// <summary>
        /// クリア
        /// </summary>
        public void SetClear()
        {
			// Also resets the vignette effect, which SetCameraEfx never touches, and hides the
			// slide overlay.
			moveControl.moveInit();
			transform.localPosition=Vector3.zero;
			transform.localScale=Vector3.one;
			transform.localEulerAngles=Vector3.zero;
			_fxBlur.enabled = false;
			_fxGrayscale.enabled = false;
			_fxSepiaTone.enabled = false;
			_fxNega.enabled = false;
			_fxBloom.enabled = false;
			_fxSunShafts.enabled = false;
            _fxVignetteAndChromaticAberration.enabled=false;
            effectSlide.gameObject.SetActive(false);
        }

        /// <summary>
        /// エフェクトの設定
        /// </summary>
        public void SetEfx(ViewEffectsData d)
        {
            // The overlay is visible only while data is given. Its speed, placement and tint come
            // from the fixdis fields, while its sprites and base time stay as set on EffectSlide.
            effectSlide.gameObject.SetActive(d != null);
            if (d != null)
            {
                effectSlide.speed = d.fixdis_speed;
                effectSlide.pos = d.fixdis_trans.position.ToVector3();
                effectSlide.rot = d.fixdis_trans.rotation.ToVector3();
                effectSlide.scale=d.fixdis_trans.scale.ToVector3();
                effectSlide.imageColor = d.fixdis_color.ToColor();
            }
        }

        /// <summary>
        /// カメラエフェクトの設定
        /// </summary>
        public void SetCameraEfx(ViewEffectsData d)
        {
            if (d != null)
            {
                // Unlike FaceCameraHandler, a missing entry turns its effect off, so each call
                // fully replaces the previous effect state. cam_efx itself must be non-null
                // whenever d is.
                if (d.cam_efx.blur != null)
                {
					_fxBlur.enabled = d.cam_efx.blur.enable;
					_fxBlur.blurSpread = d.cam_efx.blur.value0;
                }
                else
                {
					_fxBlur.enabled = false;
                }
                if (d.cam_efx.gray != null)
                {
					_fxGrayscale.enabled = d.cam_efx.gray.enable;
					_fxGrayscale.rampOffset = d.cam_efx.gray.value0 - 1;
                }
                else
                {
					_fxGrayscale.enabled = false;
                }
                if (d.cam_efx.sepia != null)
                {
					_fxSepiaTone.enabled = d.cam_efx.sepia.enable;
                }
                else
                {
					_fxSepiaTone.enabled = false;
                }
                if (d.cam_efx.nega != null)
                {
					_fxNega.enabled = d.cam_efx.nega.enable;
                }
                else
                {
					_fxNega.enabled = false;
                }
                if (d.cam_efx.glow != null)
                {
					_fxBloom.enabled = d.cam_efx.glow.enable;
					// The intensity is value0 less 0.8, so a stored 1.0 gives a bloom intensity of
					// 0.2.
					_fxBloom.bloomIntensity = d.cam_efx.glow.value0 - 0.8f;
                }
                else
                {
					_fxBloom.enabled = false;
                }
                if (d.cam_efx.sunshafts != null)
                {
					_fxSunShafts.enabled = d.cam_efx.sunshafts.enable;
					_fxSunShafts.sunShaftIntensity = d.cam_efx.sunshafts.value0;
                }
                else
                {
					_fxSunShafts.enabled = false;
                }
            }
            else
            {
				_fxBlur.enabled = false;
				_fxGrayscale.enabled = false;
				_fxSepiaTone.enabled = false;
				_fxNega.enabled = false;
				_fxBloom.enabled = false;
				_fxSunShafts.enabled = false;
            }
        }

        /// <summary>
        /// The index selects from FollowCamera's fixed list of object names, and 0 stops following.
        /// </summary>
        public void SetFollowCamera(int targ)
        {
            followCamera.setTarget(targ);
        }

        public ViewImageData GetCamera()
        {
            ViewImageData ret = new ViewImageData();
            // Captures this camera's current transform so it can be stored as image data.
            ret.transform = new TransformSerializer(this.transform);
			return ret;
        }
    }
}
