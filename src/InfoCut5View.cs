/*
 * Shows a horizontal banner cut-in. The panel and a backing image open from zero to 150 units tall
 * while an image fades in, stay for a given time, then close again. OnOpenMotion parses the queued
 * comma string and passes its fields to ShowMotion, which first plays an optional sound and then
 * runs the open, hold and close tweens.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using DG.Tweening;

/// <summary>
/// カットインを表示する
/// </summary>
public class InfoCut5View : ViewBase, IInformationCutin
{
	/// <summary>
	/// パネル
	/// </summary>
	[SerializeField, SetComponent("this")]
	private GameObject _Panel = default;

	/// <summary>
	/// テキスト
	/// </summary>
	[SerializeField, SetComponent("Text")]
	private CoreSystem.Expander.ValueControl _Text = null;

  [SerializeField, SetComponent("Image")]
  private Image _Image = default;

	[SerializeField, SetComponent("back")]
	private Image _back = default;

  #region 初期化

  /// <summary>
  /// 初期化
  /// </summary>
  private void Awake()
	{
		// Starts hidden, collapsed to height 0 at width 1280, with a transparent image; ShowMotion
		// opens from this state and returns to it.
		_Panel.SetActive(false);
		_Image.color = new Color(1, 1, 1, 0);
		_back.GetComponent<RectTransform>().sizeDelta = new Vector2(1280, 0);
		_Panel.GetComponent<RectTransform>().sizeDelta = new Vector2(1280, 0);
	}

	/// <summary>
	/// 初回更新前処理
	/// </summary>
	private void Start()
	{
	}

  #endregion 初期化

  #region オープンモーション

  /// <summary>
  /// オープン
  /// </summary>
  public IEnumerator OnOpenMotion(string txt)
	{
		var tag = CoreSystem.CoreMonoBehaviour.GetParse(txt, ',');
		// The fields are text, hold seconds, sprite address and sound address; float.Parse throws
		// if the second field is not a number.
		yield return ShowMotion(tag[0], float.Parse(tag[1]), tag[2], tag[3]);
	}

  /// <summary>
  /// オープン
  /// </summary>
  /// <param name="tm">表示時間</param>
  private IEnumerator ShowMotion(string txt, float tm, string img, string snd)
	{
		var rt = _Panel.GetComponent<RectTransform>();
		_Text.text = txt;
		_Image.sprite = CoreSystem.AssetLoad.Load<Sprite>(img);
    // Resizes the image to the new sprite's own size.
    _Image.SetNativeSize();

    if (!string.IsNullOrEmpty(snd))
		{
			// The bundle mount is awaited before the clip is loaded, so the banner opens only
			// after the sound starts.
			yield return AssetLoad.AssetBundleMount(snd);
			var ac = AssetLoad.LoadToUnMount<AudioClip>(snd);
			CoreSystem.SoundManager.SoundManager5.Instance.PlaySystem(ac);
		}

		_Panel.SetActive(true);
		_Image.DOFade(1, 0.3f);
		// The image fade and the backing resize are not awaited, but they share the 0.3 second
		// duration of the awaited panel tween, so all three finish together.
		_back.GetComponent<RectTransform>().DOSizeDelta(new Vector2(1280, 150), 0.3f);
		yield return rt.DOSizeDelta(new Vector2(1280, 150), 0.3f).WaitForCompletion();
		yield return new WaitForSecondsSkip(tm);
		_Image.DOFade(0, 0.2f);
		_back.GetComponent<RectTransform>().DOSizeDelta(new Vector2(1280, 0), 0.2f);
		yield return rt.DOSizeDelta(new Vector2(1280, 0), 0.2f).WaitForCompletion();
		_Panel.SetActive(false);
	}

	#endregion オープンモーション

	#region セットアップ

	/// <summary>
	/// セットアップ
	/// </summary>
	public override void SetInitialize(object obj)
	{
	}

  #endregion セットアップ

  #region オープン

  #endregion オープン

  #region クローズ

  #endregion クローズ

  #region 更新処理

  /// <summary>
  /// 描画更新
  /// </summary>
  public override void DrawUpdate()
	{
	}

  #endregion 更新処理
}
