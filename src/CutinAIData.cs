/*
 * Loads talk cut-in rows from a CSV file and turns them into comma-joined strings that are queued
 * for display. ReadData must run first to fill the row list. GetData then picks rows by key and
 * position, and each row formats itself in the language that TextResource.mode selects.
 * SetInformationCutin hands every resulting string to InformationCutinControl.QueueInfo along with
 * a view class name.
 */
using System.Collections.Generic;
using CoreSystem;
using UnityEngine;

/// <summary>
/// 情報カットインデータセット
/// </summary>
public class InfomationTalkDataSet
{
	/// <summary>
	/// カットインID
	/// </summary>
	public string key;

	/// <summary>
	/// インデックス
	/// </summary>
	public int pos;

	/// <summary>
	/// 画像アドレス
	/// </summary>
	public string image;

	/// <summary>
	/// ファイル
	/// </summary>
	public string file;

	/// <summary>
	/// 名前
	/// </summary>
	public string name_jp;

	/// <summary>
	/// English name, which name returns when TextResource.mode is "us".
	/// </summary>
	public string name_us;

	/// <summary>
	/// テキスト
	/// </summary>
	public List<string> text_jp;

	public List<string> text_us;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public InfomationTalkDataSet()
	{
		key = string.Empty;
		pos = 0;
		image = string.Empty;
		file = string.Empty;
		name_jp = string.Empty;
		name_us = string.Empty;
		text_jp = new List<string>();
		text_us = new List<string>();
	}

	/// <summary>
	/// Returns name_us only when TextResource.mode is "us"; "jp" and any other mode return name_jp.
	/// </summary>
	public string name
	{
		get
		{
			var dat = name_jp;

			switch (TextResource.mode)
			{
				case "jp":
					dat = name_jp;
					break;

				case "us":
					dat = name_us;
					break;
			}

			return dat;
		}
	}

	/// <summary>
	/// Picks between the two lists the same way as name and returns the stored list itself, so a
	/// caller that changes it changes this row.
	/// </summary>
	public List<string> text
	{
		get
		{
			var dat = text_jp;

			switch (TextResource.mode)
			{
				case "jp":
					dat = text_jp;
					break;

				case "us":
					dat = text_us;
					break;
			}

			return dat;
		}
	}

	/// <summary>
	/// データ取得用
	/// </summary>
	public string GetData()
	{
		var dat = string.Empty;
		// Joins image, file and name, then appends each text line after a comma; image "a", file
		// "b", name "N" and text ["x", "y"] give "a,b,N,x,y".
		dat = string.Format("{0},{1},{2}", image, file, name);

		for (var i = 0; i < text.Count; i++)
		{
			dat += ("," + text[i]);
		}

		return dat;
	}
}

/// <summary>
/// 情報カットインデータ
/// </summary>
public class InfomationTalkData
{
	/// <summary>
	/// 読み込みデータ
	/// </summary>
	private List<InfomationTalkDataSet> _datas;

	#region セットアップ

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public InfomationTalkData()
	{
		_datas = new List<InfomationTalkDataSet>();
	}

	/// <summary>
	/// ファイル読み込み
	/// </summary>
	public void ReadData(string fn)
	{
		// Kept outside the callback so that a row with an empty first column inherits the key of
		// the row above, letting several rows share one key.
		var index = string.Empty;
		var dat = default(InfomationTalkDataSet);

		BinaryLoad.LoadCsv3(fn, (dat2) =>
		{
			if (!string.IsNullOrEmpty(dat2[0]))
			{
				index = dat2[0];
			}

			dat = new InfomationTalkDataSet();
			dat.key = index;
			// An empty position column becomes 0; a non-numeric one makes int.Parse throw.
			dat.pos = !string.IsNullOrEmpty(dat2[1]) ? int.Parse(dat2[1]) : 0;
			// Empty columns are stored as the literal "null", which the views test for when hiding
			// an element.
			dat.image = !string.IsNullOrEmpty(dat2[2]) ? dat2[2] : "null";
			dat.file = !string.IsNullOrEmpty(dat2[3]) ? dat2[3] : "null";
			dat.name_jp = !string.IsNullOrEmpty(dat2[4]) ? dat2[4] : "null";
			if (!string.IsNullOrEmpty(dat2[5]))
			{
				// Each '|' starts a new text line, so "x|y" adds two entries.
				var text = dat2[5].Split('|');
				dat.text_jp.AddRange(text);
			}
			dat.name_us = !string.IsNullOrEmpty(dat2[6]) ? dat2[6] : "null";
			if (!string.IsNullOrEmpty(dat2[7]))
			{
				var text = dat2[7].Split('|');
				dat.text_us.AddRange(text);
			}
			_datas.Add(dat);
		});
		Debug.Log("_datas = " + _datas.Count);
	}

	#endregion セットアップ

	#region データ取得

	/// <summary>
	/// データセット取得
	/// </summary>
	public List<string> GetData(string k, int p = 0)
	{
		var dat = new List<string>();

		if (_datas != null)
		{
			foreach (var data in _datas)
			{
				// Returns every row that matches both key and position, in file order; with no
				// match the list is empty.
				if (data.key == k && data.pos == p)
				{
					dat.Add(data.GetData());
				}
			}
		}

		return dat;
	}

	/// <summary>
	/// 情報カットインセット
	/// </summary>
	public void SetInformationCutin(string k, int p, int id, string s = "cutwin")
	{
		var list = GetData(k, p);

		for (var i = 0; i < list.Count; i++)
		{
			InformationCutinControl.QueueInfo(id, list[i], s);
		}
	}

	/// <summary>
	/// 情報カットインセット
	/// </summary>
	public void SetInformationCutin(string k, int id, string s = "cutwin")
	{
		// Uses position 0.
		var list = GetData(k);

		for (var i = 0; i < list.Count; i++)
		{
			InformationCutinControl.QueueInfo(id, list[i], s);
		}
	}

	#endregion データ取得
}
