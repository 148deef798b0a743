/*
 * Plays a text banner cut-in with an optional image, which is mounted and loaded only if its path
 * is given. The panel grows to 150 high while the image fades in, waits a time that can be
 * skipped, then shrinks and hides again. OnOpenMotion takes text, seconds, image path and sound
 * from a comma-separated string.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using UnityEngine.UI;

public class InfoCut3View : ViewBase, IInformationCutin
{
	[SerializeField, SetComponent("this")]
	GameObject _Panel;
	[SerializeField, SetComponent("Text")]
	ValueControl _Text;
	[SerializeField, SetComponent("Image")]
	Image _Image;
	void Awake()
	{
		_Panel.SetActive(false);

		_Image.color = new Color(1, 1, 1, 0f);

		_Panel.GetComponent<RectTransform>().sizeDelta = new Vector2(1280f, 0);
	}
	void Start()
	{

	}

	public IEnumerator OnOpenMotion(string txt)
	{
		string[] tag = CoreMonoBehaviour.GetParse(txt, ',');
		yield return ShowMotion(tag[0], float.Parse(tag[1]), tag[2], tag[3]);
	}

	IEnumerator ShowMotion(string txt, float tm, string img, string snd)
	{
		var rt = _Panel.GetComponent<RectTransform>();
		_Text.text = txt;
		// With an empty image path, the sprite from the previous run, or the one set in the scene,
		// stays in place.
		if (string.IsNullOrEmpty(img) == false)
		{
			yield return AssetLoad.AssetBundleMount( img );
			// The sprite is read from the bundle mounted just before under the same path.
			Sprite sp =AssetLoad.LoadToUnMount<Sprite>(img);
			_Image.sprite = sp;
		}
		/// --------------------------------------------------------------------
		//                  SE
		/// --------------------------------------------------------------------
		if (string.IsNullOrEmpty(snd) == false)
		{
			// The sound is mounted and loaded the same way, then played with PlaySystem.
			yield return AssetLoad.AssetBundleMount(snd);
			AudioClip ac = AssetLoad.LoadToUnMount<AudioClip>(snd);
			CoreSystem.SoundManager.SoundManager5.Instance.PlaySystem( ac );
		}
		_Panel.SetActive(true);
		_Image.DOFade(1f, 0.3f);
		yield return rt.DOSizeDelta(new Vector2(1280f, 150f), 0.3f).WaitForCompletion();
		// Waits the parsed time before the fade out and the shrink.
		yield return new WaitForSecondsSkip(tm);
		_Image.DOFade(0f, 0.2f);
		yield return rt.DOSizeDelta(new Vector2(1280f, 0f), 0.2f).WaitForCompletion();
		_Panel.SetActive(false);
	}
	public override void SetInitialize(object obj) { }
	public override void DrawUpdate() { }
}
