// Stand-in for the TypefaceAnimator plug-in (text reveal effect), not its code: only the members the project calls.
// Play() runs progress from 0 to 1 over duration seconds in Update (isPlaying meanwhile); Stop() ends it.
using UnityEngine;

public class TypefaceAnimator : MonoBehaviour
{
	public float duration = 1.0f;
	public float progress = 1.0f;
	public bool isPlaying { get; private set; }

	public void Play()
	{
		progress = 0;
		isPlaying = true;
	}

	public void Stop()
	{
		isPlaying = false;
	}

	void Update()
	{
		if (!isPlaying)
		{
			return;
		}
		// Only progress advances; no text is changed.
		progress = duration <= 0 ? 1.0f : Mathf.Min(1.0f, progress + Time.deltaTime / duration);
		if (progress >= 1.0f)
		{
			isPlaying = false;
		}
	}
}
