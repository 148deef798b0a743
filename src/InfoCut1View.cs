/*
 * Plays a one-line text banner cut-in. The panel grows to 100 units high, stays for a set time
 * that can be skipped, then shrinks back. OnOpenMotion takes a comma-separated string of text,
 * seconds and an optional sound.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;

public class InfoCut1View : ViewBase ,IInformationCutin
{
	[SerializeField, SetComponent("this")]
	GameObject _Panel;
	[SerializeField, SetComponent("Text")]
	ValueControl _Text;
    void Awake()
    {
        _Panel.SetActive( false );
		// The panel starts hidden at zero height, the state each motion opens from.
		_Panel.GetComponent<RectTransform>().sizeDelta = new Vector2( 1280f , 0 );

	}
	void Start () {

	}

	public IEnumerator OnOpenMotion(string txt)
	{
		string[] tag = CoreMonoBehaviour.GetParse( txt , ',');
		// The parsed string needs at least three fields, and the second must parse as a float; a
		// second field of 3 waits 3 seconds.
		yield return ShowMotion( tag[0], float.Parse(tag[1]),tag[2]);
	}

	IEnumerator ShowMotion(string txt, float tm , string snd)
	{
		var rt = _Panel.GetComponent<RectTransform>();
		_Text.text = txt;
		if ( string.IsNullOrEmpty(snd) == false)
		{
			yield return AssetLoad.AssetBundleMount(snd);
			AudioClip ac = AssetLoad.LoadToUnMount<AudioClip>(snd);
			CoreSystem.SoundManager.SoundManager5.Instance.PlaySystem(ac);
		}
		_Panel.SetActive( true );

		yield return rt.DOSizeDelta(new Vector2(1280f,100f), 0.3f).WaitForCompletion();
		// The skip counter is reset just before the timed wait.
		WaitForSecondsSkip.ResetWaitForSecondsCounter();
		yield return new WaitForSecondsSkip(tm);
		// After the shrink the panel is left active at zero height.
		yield return rt.DOSizeDelta(new Vector2(1280f,0f), 0.2f).WaitForCompletion();
	}

	public override void SetInitialize(object obj) { }
    public override void DrawUpdate() { }
}
