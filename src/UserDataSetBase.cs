/*
 * Generic base for game-specific user save data, where T is the derived type. Save returns the
 * current GameDataSaveSet's userDataSet typed as T. The virtual hooks are empty here. GameStarter
 * calls Awake and MoundAsset during startup, and GameDataValue calls Start and OnLoaded.
 * SetSaveInfomationData fills a save slot's attach with the time, play time, name and progress
 * values.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.Video;
using CoreSystem;

/// <summary>
/// セーブデータ用ユーザー域データ基底クラス
/// </summary>
[DataContract]
public class UserDataSetBase<T> where T : class
{

	public UserDataSetBase()
	{
	}


	//=============================================================================
	//
	//=============================================================================

	/// <summary>
	/// アクセサ
	/// </summary>
	public static T Save
	{
		// Null when there is no save set, or when its userDataSet is not a T.
		get { return GameDataSaveSet.Instance == null ? null : GameDataSaveSet.Instance.userDataSet as T; }
	}

	/// <summary>
	/// Awakeで処理を行う場合継承してください
	/// </summary>
	public virtual void Awake()
	{
	}

	/// <summary>
	/// Startで処理を行う場合継承してください
	/// </summary>
	public virtual void Start()
	{
	}

	/// <summary>
	/// アセット読み込み時に処理を行う場合継承してください
	/// </summary>
	public virtual IEnumerator MoundAsset()
	{
		yield break;
	}

	/// <summary>
	/// ロード時に処理を行う場合継承してください
	/// </summary>
	/// <param name="load"></param>
	public virtual void OnLoaded(bool load)
	{
	}

	/// <summary>
	/// ゲームオーバー時に処理を行う場合継承してください
	/// </summary>
	public virtual void OnRestor()
	{
	}

	/// <summary>
	/// ゲーム開始時に処理を行う場合継承してください
	/// </summary>
	public virtual void OnGameStart()
	{
	}

	/// <summary>
	/// ゲームデータの開始時に処理を行う場合継承してください
	/// </summary>
	public virtual void OnDataReset()
	{
	}

	/// <summary>
	/// シナリオログのクリア
	/// </summary>
	public void OnDataResetData(List<bool> b)
	{
		// Clears the user scenario log. The list argument does not affect it.
		GameDataSaveSet.Instance.advDataControlUser.scenarioLog.Clear();
	}

	/// <summary>
	/// セーブ時のセーブ情報の追加設定
	/// </summary>
	public virtual void SetSaveInfomationData(UserSavedataAttach at, bool pt)
	{
		var dy  = System.DateTime.Now;
		// Local time, formatted for display in the save slot.
		at.saveTime = dy.ToString("yyyy/MM/dd HH:mm:ss");
		
		if (pt)
		{
			at.playTime = 0;
		}
		else
		{
			// Elapsed ticks since startPlayTimes plus gamePlayTimes. Example: 10s elapsed
			// (100,000,000 ticks) plus 50,000,000 gives 150,000,000.
			at.playTime = dy.Ticks - GameDatas.startPlayTimes.Ticks + GameDatas.gamePlayTimes;
		}

		var percent = GameDataSaveSet.Instance.rootManagerSaveSet;

		at.name = string.Empty;
		if (!string.IsNullOrEmpty(percent.SaveName))
		{
			at.name = percent.SaveName + " ";
		}

		if (!string.IsNullOrEmpty(percent.SaveSubName))
		{
			// A sub name replaces the whole name. SaveName "A" with SaveSubName "B" gives "B".
			at.name = percent.SaveSubName;
		}

		var svalue = GameDataSaveSet.Instance.userGameData;

		at.values["progress"] = svalue.progress;
		at.values["clear"] = svalue.clear;
		// Difficulty is stored as its string form, and the other values as they are.
		at.values["difficulty"] = svalue.difficulty.ToString();
		at.values["difficulty2"] = svalue.difficulty2;
	}
}
