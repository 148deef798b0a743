// Stand-in for Unity's Standard Assets image effects (camera post effects, and the project's NegaImage effect of the
// same kind): the components hold their settings; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class PostEffectsBase : MonoBehaviour { }
	public class Blur : MonoBehaviour { public float blurSpread = 0.6f; }
	public class Grayscale : MonoBehaviour { public float rampOffset; }
	public class SepiaTone : MonoBehaviour { }
	public class NegaImage : MonoBehaviour { }
	public class Bloom : PostEffectsBase { public float bloomIntensity = 0.5f; }
	public class SunShafts : PostEffectsBase { public float sunShaftIntensity = 1.15f; }
	public class VignetteAndChromaticAberration : PostEffectsBase { }
}
