/*
 * Plays a text banner cut-in with one or two images, each loaded from a bundle path plus an asset
 * name. OnOpenMotion reads seven comma-separated fields: text, seconds, first bundle and name,
 * second bundle and name, and sound. The panel grows to 150 high while the images fade in, waits a
 * time that can be skipped, then fades and shrinks before it is hidden.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using UnityEngine.UI;

public class InfoCut4View : ViewBase, IInformationCutin
{
	[SerializeField, SetComponent("this")]
	GameObject _Panel;
	[SerializeField, SetComponent("Text")]
	ValueControl _Text;
	[SerializeField, SetComponent("Image")]
	Image _Image;
	[SerializeField, SetComponent("Image2")]
	Image _Image2;

	void Awake()
	{
		_Panel.SetActive(false);

		_Image.color = new Color(1, 1, 1, 0f);

		// Both images start transparent. The second stays transparent whenever its fields are
		// empty, since its fades run only when it is used.
		_Image2.color = new Color(1, 1, 1, 0f);

		_Panel.GetComponent<RectTransform>().sizeDelta = new Vector2(1280f, 0);
	}
	void Start()
	{

	}

	public IEnumerator OnOpenMotion(string txt)
	{
		string[] tag = CoreMonoBehaviour.GetParse(txt, ',');
		yield return ShowMotion(tag[0], float.Parse(tag[1]), tag[2],tag[3], tag[4], tag[5] ,tag[6]);
	}

	IEnumerator ShowMotion(string txt, float tm,
		string imgfp ,
		string imgfn ,
		string imgfp2,
		string imgfn2 ,
		string snd)
	{
		_Text.text = txt;
		yield return AssetLoad.AssetBundleMount(imgfp);
		// The first image is always loaded, so its bundle and name fields must be set.
		_Image.sprite = AssetLoad.Load<Sprite>(imgfp, imgfp, imgfn);
		_Image.SetNativeSize();
		// The second image is used only when both its bundle and its name are non-empty. The same
		// flag also gates its fade in and fade out.
		bool img2Flg = ! string.IsNullOrEmpty(imgfp2) && ! string.IsNullOrEmpty(imgfn2) ;
		if (img2Flg)
		{
			yield return AssetLoad.AssetBundleMount(imgfp2);
			_Image2.sprite = AssetLoad.Load<Sprite>(imgfp2, imgfp2, imgfn2);
			_Image2.SetNativeSize();
		}
		/// --------------------------------------------------------------------
		//                  SE
		/// --------------------------------------------------------------------
		if (!string.IsNullOrEmpty(snd))
		{
			// The sound is played by name here, with no bundle mount.
			CoreSystem.SoundManager.SoundManager5.Instance.PlaySystem(snd);
		}
		_Panel.SetActive(true);
		_Image.DOFade(1f, 0.3f);
		if (img2Flg)
		{
			_Image2.DOFade(1f, 0.3f);
		}
		_Panel.GetComponent<RectTransform>().DOSizeDelta(new Vector2(1280f, 150f), 0.3f);
		// The tweens are not awaited. The realtime waits of 0.3 s and 0.2 s match their durations,
		// so each step ends when its tween does.
		yield return new WaitForSecondsRealtime(0.3f);
		yield return new WaitForSecondsSkip(tm);
		_Image.DOFade(0f, 0.2f);
		if (img2Flg)
		{
			_Image2.DOFade(0f, 0.2f);
		}
		_Panel.GetComponent<RectTransform>().DOSizeDelta(new Vector2(1280f, 0f), 0.2f);
		yield return new WaitForSecondsRealtime(0.2f);
		_Panel.SetActive(false);
	}
	public override void SetInitialize(object obj) { }
	public override void DrawUpdate() { }
}
