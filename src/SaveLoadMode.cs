/*
 * Performs the actual saving and loading for the menu and other callers. It captures a 320x180
 * screenshot for thumbnails, writes user slots or quick-save slot 0 through GameDatas, and starts
 * loads after the FrontView close animation. Each save writes the slot with the current
 * screenshot, records the slot, then writes the system data. The static OnShow and OnHide forward
 * to SaveLoadControl.
 */
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using CoreSystem;
using CoreSystem.Expander;
using CoreSystem.RootManager;
using CoreSystem.SoundManager;
using CoreSystem.StructManager;

using static StringExtensions;

[AddComponentMenu("Core/SaveLoadMode")]
public class SaveLoadMode : CoreMonoBehaviour
{
	[SerializeField]
	AudioClip _execAudio;

	/// <summary>
	/// Thumbnail passed to each save; set by SnapScreen or directly through shot, and kept until
	/// replaced.
	/// </summary>
	Texture2D _shot = null;
	bool _isOpen = false;

	public Texture2D shot
	{
		get { return _shot; }
		set { _shot = value; }
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public IEnumerator SnapScreen()
	{
		// Waits for end of frame so ReadPixels reads the fully rendered screen; the full-size
		// capture is then scaled down to 320x180.
		yield return new WaitForEndOfFrame();

		Debug.Log(string.Format("Screen= {0}x{1}", Screen.width, Screen.height));
		_shot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		_shot.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0, false);

		CoreSystem.TextureScale.Bilinear(_shot, 320, 180);
		Debug.Log(Params("m_shot= {0}x{1}", _shot.width, _shot.height));
	}

	/// <summary>
	/// クイックセーブ
	/// </summary>
	/// <param name="b"></param>
	public void QuickSaveCall(bool b)
	{
		StartCoroutine(QuickSaveShow(b));
	}

	IEnumerator QuickSaveShow(bool sp)
	{
		// sp decides whether a new screenshot is taken; otherwise the last one is reused.
		if (sp)
		{
			yield return SnapScreen();
		}

		// With the confirmation option on, the save happens only after Yes and the follow-up
		// notice; with it off, the notice alone triggers the save.
		if (OptionSaveSet.Save.defaultOption.quickSaveDialog)
		{
			DialogControl.QueueDialog(string.Empty, TextResource.Get("system_saveload", "dialog_quicksave"),
			delegate (bool b)
			{
				if (b)
				{
					SoundManager5.Instance.PlaySystem(_execAudio);
					DialogControl.QueueDialog(string.Empty, TextResource.Get("system_saveload", "dialog_quicksaved"), QuickSaveShowCallback);
				}
			},
			DialogControl.Mode.YesNo);
		}
		else
		{
			DialogControl.QueueDialog(string.Empty, TextResource.Get("system_saveload", "dialog_quicksaved"), QuickSaveShowCallback);
		}
	}

	/// <summary>
	/// Writes whatever the dialog result, in the same order as UserSaveCallback: slot data, slot
	/// record, then system data.
	/// </summary>
	private void QuickSaveShowCallback(bool b)
	{
		//----------------------------------------------
		GameDatas.Instance.SaveUserDatas(0, _shot);
		GameDatas.Instance.saveloadUserCheckAdd(0);
		GameDatas.Instance.SaveSystemDatas();
	}

	//--------------------------------------------
	/// <summary>
	/// クイックセーブロード
	/// </summary>
	public bool IsQuickLoadCall
	{
		get { return (GameDatas.Instance.savedataList[0] != null); }
	}

	//--------------------------------------------
	/// <summary>
	/// クイックセーブロード
	/// </summary>
	public bool QuickLoadCall()
	{
		// Returns true when slot 0 holds data and a load was started or offered, even if the
		// dialog is later declined; returns false when slot 0 is empty.
		if (GameDatas.Instance.savedataList[0] != null)
		{
			if (OptionSaveSet.Save.defaultOption.quickLoadDialog)
			{
				DialogControl.QueueDialog(string.Empty, TextResource.Get("system_saveload", "dialog_quickload"),
					delegate (bool b)
					{
						if (b)
						{
							StartCoroutine(QuickLoadCallback());
						}
					},
					DialogControl.Mode.YesNo, true);
			}
			else
			{
				StartCoroutine(QuickLoadCallback());
			}
			return true;
		}
		return false;
	}

	IEnumerator QuickLoadCallback()
	{
		// When the FrontView object exists, its close animation finishes before the load begins.
		GameObject go = GameObject.Find("CoreSystem/FrontView");
		if (go != null)
		{
			FrontView fv = go.GetComponent<FrontView>();
			yield return fv.CloseMotion(0.40f, 0f);
		}
		//--------------------
		GameDatas.Instance.LoadProcess(0);
	}

	/// <summary>
	/// ユーザーセーブ
	/// </summary>
	/// <param name="n"></param>
	public void UserSaveCallback(int n)
	{
		// n is a list button index as received from SaveLoadControl; it is converted to the slot
		// number here.
		int no = OptionSaveSet.Save.GetSaveNumber(n);

		GameDatas.Instance.SaveUserDatas(no, shot);
		GameDatas.Instance.saveloadUserCheckAdd(no);
		GameDatas.Instance.SaveSystemDatas();
	}

	/// <summary>
	/// ユーザーロード
	/// </summary>
	/// <param name="n"></param>
	public IEnumerator UserLoadCallback(int n)
	{
		GameObject go = GameObject.Find("CoreSystem/FrontView");
		if (go != null)
		{
			FrontView fv = go.GetComponent<FrontView>();
			yield return fv.CloseMotion(10.40f, 0f);
		}
		//--------------------
		int no = OptionSaveSet.Save.GetSaveNumber(n);
		GameDatas.Instance.LoadProcess(no);
	}

	//--------------------------------------------
	/// <summary>
	/// 復元データ作成
	/// </summary>
	public void UserStorCall()
	{
		// Writes restore data and then the system data; UserRestorLoadCallback later runs
		// RecallProcess after the FrontView animation.
		GameDatas.Instance.saveUserDatasStor();
		GameDatas.Instance.SaveSystemDatas();
	}

	//--------------------------------------------
	/// <summary>
	/// 復元データロード
	/// </summary>
	public bool UserRestorLoadCall()
	{
		StartCoroutine(UserRestorLoadCallback());
		// Always returns true; the work happens in the started coroutine.
		return true;
	}

	//--------------------------------------------
	/// <summary>
	/// 復元データロード
	/// </summary>
	public IEnumerator UserRestorLoadCallback()
	{
		GameObject go = GameObject.Find("CoreSystem/FrontView");
		if (go != null)
		{
			FrontView fv = go.GetComponent<FrontView>();
			yield return fv.CloseMotion(10.40f, 0f);
		}
		GameDatas.Instance.RecallProcess();

	}

	public static void OnShow(SaveLoadControl.ModeType m)
	{
		// Opens with the title flag false, so SaveLoadControl keeps the Home button enabled.
		OnShow(m, false);
	}

	/// <summary>
	/// 外部からの始動 (Excute)
	/// </summary>
	/// <param name="m">モード</param>
	/// <param name="b">タイトルメニュの受け渡し</param>
	public static void OnShow(SaveLoadControl.ModeType m, bool b)
	{
		
		SaveLoadControl.OnShow(m, b);
	}

	//--------------------
	public static void OnHide(GameObject o)
	{
		SaveLoadControl.OnHide(o);
	}
}
