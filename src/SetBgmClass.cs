/*
 * Chooses background music for a scene node from game state. SetMapBgm asks SetMapBgms for a track
 * key based on the current mission's ident, then writes either a stop request or a full resource
 * path onto the node. SetMenuBgms maps the lastMainScenario flag through a static lookup table,
 * built on first use, to a track key. Both helpers return an empty string when nothing matches,
 * and SetMapBgm leaves the node's BGM fields untouched in that case.
 */
using CoreSystem.AdvSystem;
using CoreSystem.RootManager;
using DataSet;
using System.Collections.Generic;
using UnityEngine;

// ゲームシーンとADVシーンでのBGM再生を制御さsれるクラス
//=====================================================================
// 使い方
//
//　RootManagerのOnNodePreEventで使用する（Start系シーンの前に呼んで置きたいので）
//　SceneMenuの対象のEventにBGMとSE切り替えを登録することで利用できます

//　シーンタイプについて※数字はSceneMenuのEvent番号
//　メイン：2
//　メイン名：1
//　メインリセット：9
//　メインモード：7
//　スペシャル：6
//　ミッション：10
// SLGMap:11
// Battle:12
// RPGMap:13
//=====================================================================

[RootManagerEventAttribute]
public class SetBgmClass : RootManagerEvent
{
    //イベント識別用の
    private static Dictionary<string, int> bpb;


    /// <summary>
    /// デフォルトのコンストラクタ
    /// </summary>
	public SetBgmClass()
	{
		
	}

	public int SetMenuBgm()
	{
		return 0;
	}



    /// <summary>
    /// BGMをマップ攻略曲に変更する
    /// </summary>
    /// <returns></returns>
	public int SetMapBgm()
	{
		// The "stop" key sets stopBgm instead of a track. Any other non-empty key is prefixed into
		// a resource path, so "bgm15" becomes "musicaudio/td15_bgm15".
		string bgmS = SetMapBgms();
		if(!string.IsNullOrEmpty(bgmS))
		{
			if(bgmS == "stop" )
			{
				_node.stopBgm = true;
                Debug.Log("stopBgm");
			}
			else
			{ 
				//ここで再生
				_node.MainBgm = "musicaudio/td15_" + bgmS;
                Debug.Log("_node.MainBgm = \"td15_" + bgmS + "\"");
			}
		}

		return 0;
	}

    public string SetMenuBgms()
    {
        string bgmS = string.Empty;
        // This key has the same text as DataConstants.FlgKey.LAST_MAIN_SCENARIO. The cast throws
        // InvalidCastException if the stored value is not a string.
        string sID = (string)_Flg["lastMainScenario"];

        if (sID != null)
        {
            //イニシャライズ
            if (bpb == null)
            {
                // The table is static, so it is built once on the first call with a non-null flag
                // and shared by every instance. Keys are matched exactly by the default string
                // comparer, so case and whitespace must agree with the flag value.
                bpb = new Dictionary<string, int>(87)
                 {
                   {"s004",0},
                  {"s005a",1},
                   {"s103",2},
                  {"s104a",3},
                   {"s105",4},
                  {"s106a",5},
                   {"s109",6},
                  {"s201a",7},
                   {"s204",8},
                   {"s205",9},
                  {"s206a",10},
                   {"s208",11},
                  {"s209b",12},
                   {"s211",13},
                   {"s212",14},
                  {"s213a",15},
                   {"s215",16},
                   {"s302",17},
                   {"s305",18},
                   {"s306",19},
                   {"s402",20},
                   {"s405",21},
                  {"s406a",22},
                  {"s407b",23},
                   {"s410",24},
                   {"s411",25},
                   {"s502",26},
                  {"s503a",27},
                  {"s504a",28},
                  {"s505a",29},
                  {"s506a",30},
                   {"s508",31},
                  {"s509 ",32},
                   {"s551",33},
                 {"s554th",34},
                   {"s556",35},
                   {"s603",36},
                  {"s604a",37},
                   {"s605",38},
                   {"s607",39},
                   {"s609",40},
                   {"s610",41},
                  {"s612a",42},
                   {"s699",43},
                   {"s614",44},
                   {"s655",45},
                   {"s659",46},
                   {"s660",47},
                  {"s661a",48},
                   {"s666",49},
                   {"s668",50},
                   {"s670",51},
                   {"s703",52},
                   {"s701",53},
                  {"s704 ",54},
                 {"s706a ",55},
               {"s707hh ",56},
               {"s708ih ",57},
                 {"s710 ",58},
                 {"s713 ",59},
                 {"s714 ",60},
              {"s715wh ",61},
                 {"s717 ",62},
                  {"s672",63},
                  {"s753",64},
                {"s754fh",65},
                {"s754gh",66},
                 {"s756a",67},
                  {"s757",68},
                 {"s759x",69},
                {"s763lh",70},
                  {"s764",71},
                  {"s767",72},
                  {"s769",73},
                  {"s771",74},
                  {"s772",75},
                 {"s801a",76},
                {"s802kh",77},
                 {"s804a",78},
                  {"s850",79},
                  {"s852",80},
                 {"s853a",81},
                  {"s855",82},
                  {"s901",83},
                  {"s904",84},
                 {"s905a",85},
                  {"s907",86}
            };
            }

            int result;
            if (bpb.TryGetValue(sID, out result))
            {
                // Only table values 0 and 1 yield a track. For example, "s004" maps to 0 and gives
                // "bgm01", "s005a" maps to 1 and gives "bgm16", and "s103" maps to 2 and gives an
                // empty string.
                switch (result)
                {
                    case 0:
                        bgmS = "bgm01";
                        break;


                    case 1:
                        bgmS = "bgm16";
                        break;

                    default:
                        bgmS = string.Empty;
                        break;
                }

            }
            else
            {
                bgmS = string.Empty;
            }

        }
        else
        {
            bgmS = string.Empty;
        }

        return bgmS;
    }


    public string SetMapBgms()
    {
        string bgmS = string.Empty;
        // This is cleared on every call before the lookup, so it is false even when no track is
        // found.
        _node.restorBgm = false;    //通常はrestorBgmがおきる

        // missionData is read without a null check here, so a null mission throws
        // NullReferenceException.
        var nowMap = _userData.gameData.missionData.ident;

        switch(nowMap)
        {
            // Only the mission ident "Ms101" has a track. Every other ident returns an empty
            // string, which leaves the node's music unchanged.
            case "Ms101":
                bgmS = "bgm15";
                break;
            default:
                break;
        }

        return bgmS;
    }
}
