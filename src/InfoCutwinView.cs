/*
 * Shows a dialogue window cut-in with a name plate and a page mark. OnOpenMotion splits the queued
 * string with StringExtensions.Split3 on ',' and '"'. ShowMotion reads field 0 as a background
 * texture, field 1 as a face sprite and field 2 as a name, and hides each one that is empty or
 * "null", the value ReadData stores for missing columns. Every field from index 3 on is one page,
 * and the mark image is shown only while a page waits.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;
using CoreSystem.Expander;
using DG.Tweening;

/// <summary>
/// カットインを表示する
/// </summary>
public class InfoCutwinView : ViewBase, IInformationCutin
{
	/// <summary>
	/// パネル
	/// </summary>
	[SerializeField, SetComponent("this")]
	private GameObject _Panel = default;

	/// <summary>
	/// パネルのグループ制御
	/// </summary>
	[SerializeField, SetComponent("this")]
	private CanvasGroup _CanvasGroup = default;

	/// <summary>
	/// テキスト
	/// </summary>
	[SerializeField, SetComponent("Text")]
	private ValueControl _Text = null;

	/// <summary>
	/// ネーム
	/// </summary>
	[SerializeField, SetComponent("NameSize/NameImage/Name")]
	private ValueControl _Name = null;

	/// <summary>
	/// ネーム配置用
	/// </summary>
	[SerializeField, SetComponent("NameSize")]
	private GameObject _NameSize = null;

	/// <summary>
	/// 画像配置
	/// </summary>
	[SerializeField, SetComponent("RawImage")]
	private RawImage _Image = default;

	/// <summary>
	/// 顔画像
	/// </summary>
	[SerializeField, SetComponent("FaceImage")]
	private Image _faceImage = default;

	/// <summary>
	/// マーク用
	/// </summary>
	[SerializeField, SetComponent("MarkImage")]
	private GameObject _markImage = null;

	#region 初期化

	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake()
	{
		// Starts hidden, with the mark off, empty name and text, and alpha 0.
		_Panel.SetActive(false);
		_markImage.SetActive(false);
		_Name.text = string.Empty;
		_Text.text = string.Empty;
		_CanvasGroup.alpha = 0;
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
	/// <param name="txt">表示用文字列</param>
	public IEnumerator OnOpenMotion(string txt)
	{
		var tag = StringExtensions.Split3(txt, ',', '"');
		yield return ShowMotion(tag);
	}

	/// <summary>
	/// オープン
	/// </summary>
	/// <param name="txt">表示用文字列</param>
	private IEnumerator ShowMotion(string[] txt)
	{
		if (!string.IsNullOrEmpty(txt[0]) && txt[0] != "null")
		{
			_Image.texture = CoreSystem.AssetLoad.Load<Texture2D>(txt[0]);
			_Image.gameObject.SetActive(true);
		}
		else
		{
			_Image.gameObject.SetActive(false);
		}

		if (!string.IsNullOrEmpty(txt[1]) && txt[1] != "null")
		{
			_faceImage.sprite = CoreSystem.AssetLoad.Load<Sprite>(txt[1]);
			_faceImage.gameObject.SetActive(true);
		}
		else
		{
			_faceImage.gameObject.SetActive(false);
		}

		if (!string.IsNullOrEmpty(txt[2]) && txt[2] != "null")
		{
			_Name.text = txt[2];
			_NameSize.SetActive(true);
		}
		else
		{
			_NameSize.SetActive(false);
		}

		// Alpha is set to 0 before activation so each run fades in from invisible.
		_CanvasGroup.alpha = 0;
		_Panel.SetActive(true);

		_CanvasGroup.DOFade(1, 0.3f);
		yield return new WaitForSecondsRealtime(0.3f);

		for (var i = 3; i < txt.Length; i++)
		{
			// The mark is hidden while the new page is set and shown again only after a frame has
			// passed, so it appears once the page text is in place.
			_markImage.SetActive(false);
			var dat = CoreSystem.CoreMonoBehaviour.GetParse(txt[i], ':');
			// A page is split on ':'; a non-empty second part is passed to PlaySystem as a sound.
			if (!string.IsNullOrEmpty(dat[1]))
			{
				CoreSystem.SoundManager.SoundManager5.Instance.PlaySystem(dat[1]);
			}
			// A trailing ';' is dropped and inner ';' become line breaks, so "A;B;" shows two
			// lines.
			var txts = dat[0].TrimEnd(';').Replace(';', '\n');
			_Text.text = txts;
			yield return null;

			_markImage.SetActive(true);
			// The WaitForSecondsSkip counter is reset before each page's wait.
			WaitForSecondsSkip.ResetWaitForSecondsCounter();
			yield return new WaitForSecondsSkip();
		}

		// Hides the mark after the last page so it is not visible during the fade-out.
		_markImage.SetActive(false);
		_CanvasGroup.DOFade(0, 0.2f);
		yield return new WaitForSecondsRealtime(0.2f);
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
