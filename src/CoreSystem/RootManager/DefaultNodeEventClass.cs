/*
 * Reacts to the root manager's node and tag callbacks for one game flow. It writes chapter and
 * route into the parameter dictionary and reads them back. After an ADV scene it inspects the
 * current node, and on tags it picks jump targets. EndAdv is the main hook: keyed by the finished
 * node's name, it grants items, joins or removes party units, opens or closes heroine scenarios,
 * sets overflags and queues info cut-ins, then refreshes item values and records the last
 * scenario. State is shared through the UserDataSet.Save, GameDataSaveSet and FunctionDataSet
 * singletons and the inherited _Flg, _savenode, _tag and _return members, and the autosave methods
 * fill _savenode's names before writing fixed slots.
 */
using CoreSystem;
using CoreSystem.ADV;
using CoreSystem.AdvSystem;
using CoreSystem.RootManager;
using DataEnum;
using DataSet;
using DG.Tweening;
using ExtraScene;
using GameSystem.SystemParts;
using GameSystem.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CoreSystem.RootManager
{
	/// <summary>
	/// The node hooks here return -1 in every path. The tag hooks return 0 or the inherited _return
	/// when they pick no target, and return 1 right after choosing one with SetGoNode or
	/// SetGoNodeGuid.
	/// </summary>
	public class DefaultNodeEventClass : RootManagerEvent
	{
		/// <summary>
		/// Compared as an int against RootManagerDataNode.nodeModeType, and only normal is tested.
		/// normal casts to 0 by position, so reordering members would change which nodes match.
		/// </summary>
		private enum ENUM_MODE_TYPE
		{
			normal,
			init,
			start,
			end,
			debug,
			subnormal,
			substart,
			subend,
			goSub,
			groups
		}

		/// <summary>
		/// Compared as an int against RootManagerDataNode.sceneType. none is 0 and AdvName is 1 by
		/// position, and OnNodePostEvent depends on that order.
		/// </summary>
		private enum ENUM_SCENE_TYPE
		{
			none,
			AdvName,
			Adv,
			Title,
			Movie,
			Splash,
			Special,
			AdvMode,
			brank,
			AdvNameReset,
			Mission,
			SLG,
			Battle
		}

		public DefaultNodeEventClass()
		{
		}

		/// <summary>
		/// Each access reads UserDataSet.Save afresh; this instance caches nothing.
		/// </summary>
		private UserDataSet _userData { get { return UserDataSet.Save; } }

		/// <summary>
		/// Adds the current chapter and route under the same keys that ParameterGetter reads back,
		/// then lets the base add its own entries. Dictionary.Add throws ArgumentException if
		/// either key is already present, so the dictionary passed in must not contain them yet.
		/// </summary>
		public override void ParameterSetter(Dictionary<string, object> pam)
		{
			pam.Add("nowChapter", _userData.gameData.chapter);
			pam.Add("route", _userData.gameData.route);
			base.ParameterSetter(pam);
		}

		/// <summary>
		/// Called once per name/value pair. The two keys written by ParameterSetter are unboxed
		/// with (int), which throws InvalidCastException unless the value is a boxed int; a boxed
		/// long, for example, fails. Every pair, matched or not, is still passed on to the base.
		/// </summary>
		public override void ParameterGetter(string name, object value)
		{
			if (name == "nowChapter")
			{
				_userData.gameData.chapter = (int)value;
			}
			if (name == "route")
			{
				_userData.gameData.route = (int)value;
			}
			base.ParameterGetter(name, value);
		}

		/// <summary>
		/// シーン開始時の初期化イベント
		/// </summary>
		public override int OnNodeInitEvent()
		{
			// Nothing is prepared at initialisation; -1 is what every node hook in this class
			// returns.
			return -1;
		}

		/// <summary>
		/// ADV開始直前イベント
		/// </summary>
		/// <returns>固有のGoto-nodeを指定できます</returns>
		public override int OnNodePreEvent()
		{
			// No work is done before the ADV starts.
			return -1;
		}

		/// <summary>
		/// ADV終了直前イベント
		/// </summary>
		/// <returns>固有のGoto-nodeを指定できます</returns>
		public override int OnNodePostEvent()
		{
			Debug.Log("StartNodePostEvent");
			// The current node decides the action. A normal-mode node of scene type AdvName
			// finishes a story scene through EndAdv, keyed by the node's Name. A normal-mode node
			// of scene type none whose Name is exactly MissionClear adds mission progress. Any
			// other node does nothing here.
			RootManagerDataNode currentNode = RootManager.Instance.GetCurrentNode();
			if (currentNode.nodeModeType == (int)ENUM_MODE_TYPE.normal && currentNode.sceneType == (int)ENUM_SCENE_TYPE.AdvName)
			{
				EndAdv(currentNode.Name);
			}
			else if (currentNode.nodeModeType == (int)ENUM_MODE_TYPE.normal && currentNode.sceneType == (int)ENUM_SCENE_TYPE.none && currentNode.Name == "MissionClear")
			{
				MissionClear();
			}
			return -1;
		}

		/// <summary>
		/// タグ実行前イベント
		/// </summary>
		public override int OnTagEventPre()
		{
			// Only when _tag matches skipRMode; and recollection mode is on does this return 1; in
			// every other case it returns 0.
			if (IsTags(_tag, "skipRMode;"))
			{
				return (!GameDataSaveSet.Instance.advDataControlUser.RecollectionMode) ? 0 : 1;
			}
			return 0;
		}

		/// <summary>
		/// タグ実行後イベント
		/// </summary>
		/// <returns>固有のGoto-nodeを指定できます</returns>
		public override int OnTagEventPost()
		{
			// missionReset; puts the map state back to UIMapState.first. This runs before, and
			// independently of, the jump checks below, so a tag can both reset the map and jump.
			if (IsTags(_tag, "missionReset;"))
			{
				UserDataSet.Save.mapData.mapstate = UIMapState.first;
			}
			// During recollection, the end tag that sends play back to the Special scene's
			// rootnode depends on ExtraControl.Extramode. ALL and H both watch for EoS;, and ETC
			// watches for EoE;. Any other mode, or a missing tag, falls through to the checks
			// below.
			if (GameDataSaveSet.Instance.advDataControlUser.RecollectionMode)
			{
				if (ExtraControl.Extramode == ExtraMode.ALL)
				{
					if (IsTags(_tag, "EoS;"))
					{
						SetGoNode("Special", "rootnode");
						return 1;
					}
				}
				else if (ExtraControl.Extramode == ExtraMode.H)
				{
					if (IsTags(_tag, "EoS;"))
					{
						SetGoNode("Special", "rootnode");
						return 1;
					}
				}
				else if (ExtraControl.Extramode == ExtraMode.ETC && IsTags(_tag, "EoE;"))
				{
					SetGoNode("Special", "rootnode");
					return 1;
				}
			}
			// startJump; jumps to the node whose name is held in missionData.display, turned into
			// a GUID by RootManager.GetNameToGuid. returnEnd; jumps to the node named SubEnd. The
			// first matching check wins, so a tag carrying both goes to the mission node.
			if (IsTags(_tag, "startJump;"))
			{
				SetGoNodeGuid(RootManager.GetNameToGuid(_userData.gameData.missionData.display));
				return 1;
			}
			if (IsTags(_tag, "returnEnd;"))
			{
				SetGoNodeGuid(RootManager.GetNameToGuid("SubEnd"));
				return 1;
			}
			// With no jump taken, the inherited _return value is passed on unchanged.
			return _return;
		}

		/// <summary>
		/// BGMオーバーライドイベント
		/// </summary>
		public int OnBgmOverride()
		{
			// Returns 0 in every case.
			return 0;
		}

		/// <summary>
		/// Sets _savenode.over to isRMode only in recollection mode; otherwise over keeps its
		/// previous value. Returns 0 either way.
		/// </summary>
		public int ChkRMode()
		{
			Debug.Log("ChkRMode");
			if (GameDataSaveSet.Instance.advDataControlUser.RecollectionMode)
			{
				_savenode.over = "isRMode";
			}
			return 0;
		}

		/// <summary>
		/// Outside recollection mode, picks the next node from route: 1 gives law, 2 chaos, 3 true
		/// and 4 gameover, each passed to SetSelectGoNode with next. Any other route value, such as
		/// 0, selects nothing and still returns 0.
		/// </summary>
		public int ChkRoute()
		{
			if (GameDataSaveSet.Instance.advDataControlUser.RecollectionMode)
			{
				return 0;
			}
			switch (_userData.gameData.route)
			{
			case 1:
				SetSelectGoNode("law", "next");
				break;
			case 2:
				SetSelectGoNode("chaos", "next");
				break;
			case 3:
				SetSelectGoNode("true", "next");
				break;
			case 4:
				SetSelectGoNode("gameover", "next");
				break;
			}
			return 0;
		}

		/// <summary>
		/// Route 4 is the value ChkRoute sends to the gameover node, and overflag slot 0 gets the
		/// same name.
		/// </summary>
		public void SetGameOver()
		{
			_userData.gameData.route = 4;
			_savenode.overflag[0] = "gameover";
		}

		/// <summary>
		/// Returns at once in recollection mode, so replaying a scene grants nothing. Otherwise the
		/// switch on nodeName applies that scene's story effects. Afterwards, for every name
		/// including unknown ones, item values are refreshed and the last scenario is recorded.
		/// </summary>
		public void EndAdv(string nodeName)
		{
			Debug.Log("Start EndAdv");
			if (GameDataSaveSet.Instance.advDataControlUser.RecollectionMode)
			{
				return;
			}
			// The main character's level is read once before the switch; only the s0611 case uses
			// it.
			int mainLevel = FunctionDataSet.Instance.unitDataF.GetLevelPlayer("c1000");
			// divisionIndex, slotIndex and itemKey are scratch values that several cases reuse for
			// one pattern. If itemKey is not yet opened, the case adds it and equips it on that
			// player division through SetUnit with 0 and 5.
			int divisionIndex = 0;
			int slotIndex = 0;
			string itemKey = string.Empty;
			if (nodeName != null)
			{
				switch (nodeName)
				{
				// Grants a fixed starting set through AddNumber and queues no cut-in.
				case "s0000":
					FunctionDataSet.Instance.itemDataF.AddNumber("p7000");
					FunctionDataSet.Instance.itemDataF.AddNumber("p7002");
					FunctionDataSet.Instance.itemDataF.AddNumber("p7009");
					FunctionDataSet.Instance.itemDataF.AddNumber("p7013");
					FunctionDataSet.Instance.itemDataF.AddNumber("p7007");
					FunctionDataSet.Instance.itemDataF.AddNumber("p7018");
					FunctionDataSet.Instance.itemDataF.AddNumber("p7014");
					FunctionDataSet.Instance.itemDataF.AddNumber("p7020");
					FunctionDataSet.Instance.itemDataF.AddNumber("p7022");
					FunctionDataSet.Instance.itemDataF.AddNumber("p7024");
					FunctionDataSet.Instance.itemDataF.AddNumber("s5056");
					FunctionDataSet.Instance.itemDataF.AddNumber("s5057");
					FunctionDataSet.Instance.itemDataF.AddNumber("s5061");
					FunctionDataSet.Instance.itemDataF.AddNumber("s5063");
					FunctionDataSet.Instance.itemDataF.AddNumber("s5060");
					FunctionDataSet.Instance.itemDataF.AddNumber("s5066");
					FunctionDataSet.Instance.itemDataF.AddNumber("s5064");
					FunctionDataSet.Instance.itemDataF.AddNumber("s5067");
					FunctionDataSet.Instance.itemDataF.AddNumber("s5068");
					FunctionDataSet.Instance.itemDataF.AddNumber("s5069");
					break;
				case "s0001":
					// Sets openIndeviScenario and opens the heroine scenarios with advId p through
					// v. SetScenarioSelectable ignores any id that has no matching heroine.
					_Flg["openIndeviScenario"] = true;
					SetScenarioSelectable("p", value: true);
					SetScenarioSelectable("q", value: true);
					SetScenarioSelectable("r", value: true);
					SetScenarioSelectable("s", value: true);
					SetScenarioSelectable("t", value: true);
					SetScenarioSelectable("u", value: true);
					SetScenarioSelectable("v", value: true);
					break;
				case "s0002":
					// Joins units x and a and records tn06_song01 in the BGM log.
					AddSlgUnit("x");
					AddSlgUnit("a");
					SystemDataSet.Save.advDataControl.SetBgmLog("tn06_song01");
					break;
				case "s0003":
					AddSlgUnit("c");
					// Joining follows a fixed order here and in later cases. AddSlgUnit releases
					// the unit, SetPartyData places its division at a party position (position 2
					// with division 3 here), a cut-in is queued, and the unit's equipment is
					// granted.
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 2, UserDataSet.Save.divisions.player[3]);
					// The QueueInfo payload is comma separated: the message, a display time of 3,
					// an icon resource path and a sound effect path. It is sent with the cut2
					// style.
					InformationCutinControl.QueueInfo(0, "セレスが仲間になりました。,3,commonresource@friend_add_1003,effectaudio/ads01_comedy-sound_07", "cut2");
					divisionIndex = 3;
					itemKey = "e4033";
					// The CheckOpen guard means a key that is already opened is neither added nor
					// equipped again when the node is reached a second time.
					if (!FunctionDataSet.Instance.itemDataF.CheckOpen(itemKey))
					{
						FunctionDataSet.Instance.itemDataF.AddNumberDE(itemKey);
						FunctionDataSet.Instance.divisionDataF.SetUnit(UserDataSet.Save.divisions.player[divisionIndex], 0, 5, UserDataSet.Save.unitData.GetEquipDic(itemKey));
					}
					break;
				case "s0004":
					// Crests go through AddNumberDE and are announced with an item_crest icon.
					FunctionDataSet.Instance.itemDataF.AddNumberDE("g2005");
					InformationCutinControl.QueueInfo(0, "ハガネムスヒのクレストを入手しました。,3,itemresource@item_crest:g2005,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "s0005":
					FunctionDataSet.Instance.itemDataF.AddNumberDE("g2009");
					InformationCutinControl.QueueInfo(0, "セシャトのクレストを入手しました。,3,itemresource@item_crest:g2009,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "s0101":
					// Lvset runs first, so the level catch-up is in place before the unit is
					// released and before its status is refreshed at the end of this case.
					Lvset("c1002");
					AddSlgUnit("b");
					AddSlgUnit("d");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 1, UserDataSet.Save.divisions.player[2]);
					_Flg["openIndeviScenario"] = true;
					InformationCutinControl.QueueInfo(0, "アリアが仲間になりました。,3,commonresource@friend_add_1002,effectaudio/ads01_comedy-sound_07", "cut2");
					divisionIndex = 2;
					itemKey = "e4018";
					if (!FunctionDataSet.Instance.itemDataF.CheckOpen(itemKey))
					{
						FunctionDataSet.Instance.itemDataF.AddNumberDE(itemKey);
						FunctionDataSet.Instance.divisionDataF.SetUnit(UserDataSet.Save.divisions.player[divisionIndex], 0, 5, UserDataSet.Save.unitData.GetEquipDic(itemKey));
					}
					// After the equipment change, player unit 2 recomputes its status from its
					// dominion, then InitHPMP runs for the party.
					UserDataSet.Save.unitData.player[2].GetStatusRefresh(UserDataSet.Save.unitData.player[2].dominion);
					FunctionDataSet.Instance.partyDataF.InitHPMP();
					break;
				case "s0102_k":
					// Only sets the save's sub-name, to the same text that rpgname uses for id
					// 102.
					_savenode.SaveSubName = "防塵布の素材収集";
					break;
				case "s0103":
					Lvset("c1005");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 4, UserDataSet.Save.divisions.player[5]);
					AddSlgUnit("d");
					InformationCutinControl.QueueInfo(0, "ソニアが仲間になりました。,3,commonresource@friend_add_1005,effectaudio/ads01_comedy-sound_07", "cut2");
					divisionIndex = 5;
					itemKey = "e4063";
					if (!FunctionDataSet.Instance.itemDataF.CheckOpen(itemKey))
					{
						FunctionDataSet.Instance.itemDataF.AddNumberDE(itemKey);
						FunctionDataSet.Instance.divisionDataF.SetUnit(UserDataSet.Save.divisions.player[divisionIndex], 0, 5, UserDataSet.Save.unitData.GetEquipDic(itemKey));
						// When the equipment is granted, g2002 is also added and set at slot index
						// 1 through GetSoushinDic. Both grants sit under the same CheckOpen test,
						// so g2002 is skipped whenever e4063 was already opened.
						itemKey = "g2002";
						slotIndex = 1;
						FunctionDataSet.Instance.itemDataF.AddNumberDE(itemKey);
						FunctionDataSet.Instance.divisionDataF.SetUnit(UserDataSet.Save.divisions.player[divisionIndex], 0, slotIndex, UserDataSet.Save.unitData.GetSoushinDic(itemKey));
					}
					break;
				case "s0104":
					Lvset("c1011");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 5, UserDataSet.Save.divisions.player[11]);
					AddSlgUnit("j");
					InformationCutinControl.QueueInfo(0, "アルバートが仲間になりました。,3,commonresource@friend_add_1011,effectaudio/ads01_comedy-sound_07", "cut2");
					divisionIndex = 11;
					itemKey = "e4117";
					if (!FunctionDataSet.Instance.itemDataF.CheckOpen(itemKey))
					{
						FunctionDataSet.Instance.itemDataF.AddNumberDE(itemKey);
						FunctionDataSet.Instance.divisionDataF.SetUnit(UserDataSet.Save.divisions.player[divisionIndex], 0, 5, UserDataSet.Save.unitData.GetEquipDic(itemKey));
					}
					break;
				case "s0110":
					FunctionDataSet.Instance.itemDataF.AddNumber("s5057");
					InformationCutinControl.QueueInfo(0, "マルドゥックの神核を入手しました。,3,itemresource@item_material:s5057,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "s0113":
					// RemoveUnit(11) takes division 11 out of the party and clears its items, and
					// RemoveSlgUnit("j") strips the unit's equipment. The first does nothing while
					// gameData.fix is set; the second does nothing while unitUnchanging is true.
					RemoveUnit(11);
					RemoveSlgUnit("j");
					break;
				case "s0201":
				// s0201 and s0202 share one body.
				case "s0202":
					_Flg["openIndeviScenario"] = true;
					SetScenarioSelectable("a", value: true);
					SetScenarioSelectable("b", value: true);
					SetScenarioSelectable("c", value: true);
					break;
				case "s0214":
					RemoveUnit(2);
					RemoveSlgUnit("b");
					// Besides the departure, scenario b is made unselectable.
					SetScenarioSelectable("b", value: false);
					break;
				case "s0301":
					Lvset("c1011");
					AddSlgUnit("j");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 5, UserDataSet.Save.divisions.player[11]);
					// Here openIndeviScenario is cleared rather than set. Unit j rejoins at party
					// position 5 with no equipment grant.
					_Flg["openIndeviScenario"] = false;
					InformationCutinControl.QueueInfo(0, "アルバートが仲間になりました。,3,commonresource@friend_add_1011,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "s0304":
					Lvset("c1002");
					AddSlgUnit("b");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 1, UserDataSet.Save.divisions.player[2]);
					InformationCutinControl.QueueInfo(0, "アリアが仲間になりました。,3,commonresource@friend_add_1002,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "s0306":
					// Chapter-boundary cases close and reopen scenarios a, b and c in turn; each
					// call only touches a heroine found by advId.
					SetScenarioSelectable("a", value: false);
					SetScenarioSelectable("b", value: false);
					SetScenarioSelectable("c", value: false);
					break;
				case "s0316":
					RemoveUnit(11);
					RemoveSlgUnit("j");
					// Writes za0901h into the scene log; s0715 and s1003 make the same call for
					// zb0901h and zc0901h.
					SystemDataSet.Save.advDataControl.SetSceneLog("za0901h");
					break;
				case "s0401":
					_Flg["openIndeviScenario"] = true;
					SetScenarioSelectable("a", value: true);
					SetScenarioSelectable("b", value: true);
					SetScenarioSelectable("c", value: true);
					break;
				case "s0405":
					SetScenarioSelectable("a", value: false);
					SetScenarioSelectable("b", value: false);
					SetScenarioSelectable("c", value: false);
					break;
				case "s0414":
					SetScenarioSelectable("a", value: true);
					SetScenarioSelectable("b", value: true);
					SetScenarioSelectable("c", value: true);
					// Materials use AddNumber with an item_material icon, while the crest uses
					// AddNumberDE with an item_crest icon.
					FunctionDataSet.Instance.itemDataF.AddNumber("s5061");
					InformationCutinControl.QueueInfo(0, "ナンムの紡ぎ糸を入手しました。,3,itemresource@item_material:s5061,effectaudio/ads01_comedy-sound_07", "cut2");
					FunctionDataSet.Instance.itemDataF.AddNumberDE("g2028");
					InformationCutinControl.QueueInfo(0, "ナンムのクレストを入手しました。,3,itemresource@item_crest:g2028,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "s0508":
					SetScenarioSelectable("a", value: false);
					SetScenarioSelectable("b", value: false);
					SetScenarioSelectable("c", value: false);
					break;
				case "s0510":
					RemoveUnit(5);
					RemoveSlgUnit("d");
					SetScenarioSelectable("d", value: false);
					break;
				case "s0601":
					SetScenarioSelectable("a", value: true);
					SetScenarioSelectable("b", value: true);
					SetScenarioSelectable("c", value: true);
					break;
				case "s0606":
					SetScenarioSelectable("g", value: true);
					break;
				case "s0607":
					SetScenarioSelectable("a", value: false);
					SetScenarioSelectable("b", value: false);
					SetScenarioSelectable("c", value: false);
					SetScenarioSelectable("g", value: false);
					break;
				case "s0611":
					SetScenarioSelectable("a", value: true);
					SetScenarioSelectable("b", value: true);
					SetScenarioSelectable("c", value: true);
					SetScenarioSelectable("g", value: true);
					AddSlgUnit("h");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 5, UserDataSet.Save.divisions.player[6]);
					InformationCutinControl.QueueInfo(0, "ナムタルが仲間になりました。,3,commonresource@friend_add_1006,effectaudio/ads01_comedy-sound_07", "cut2");
					// c1006 is set straight to the main level read at the top of EndAdv instead of
					// going through Lvset. For example, a main level of 30 gives c1006 level 30
					// even when c1001 is higher.
					FunctionDataSet.Instance.unitDataF.SetLevelPlayer("c1006", mainLevel);
					FunctionDataSet.Instance.itemDataF.AddNumberDE("g2010");
					InformationCutinControl.QueueInfo(0, "ウガルルムのクレストを入手しました。,3,itemresource@item_crest:g2010,effectaudio/ads01_comedy-sound_07", "cut2");
					FunctionDataSet.Instance.itemDataF.AddNumberDE("g2013");
					InformationCutinControl.QueueInfo(0, "アンズーのクレストを入手しました。,3,itemresource@item_crest:g2013,effectaudio/ads01_comedy-sound_07", "cut2");
					divisionIndex = 6;
					itemKey = "e4075";
					if (!FunctionDataSet.Instance.itemDataF.CheckOpen(itemKey))
					{
						FunctionDataSet.Instance.itemDataF.AddNumberDE(itemKey);
						FunctionDataSet.Instance.divisionDataF.SetUnit(UserDataSet.Save.divisions.player[divisionIndex], 0, 5, UserDataSet.Save.unitData.GetEquipDic(itemKey));
					}
					break;
				case "s0704":
					SetScenarioSelectable("h", value: true);
					break;
				case "s0715":
					SystemDataSet.Save.advDataControl.SetSceneLog("zb0901h");
					break;
				case "s0721":
					SetScenarioSelectable("a", value: false);
					SetScenarioSelectable("b", value: false);
					SetScenarioSelectable("c", value: false);
					SetScenarioSelectable("g", value: false);
					SetScenarioSelectable("h", value: false);
					Lvset("c1007");
					Lvset("c1008");
					AddSlgUnit("e");
					AddSlgUnit("f");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 5, UserDataSet.Save.divisions.player[7]);
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 6, UserDataSet.Save.divisions.player[8]);
					InformationCutinControl.QueueInfo(0, "マルチナが仲間になりました。,3,commonresource@friend_add_1007,effectaudio/ads01_comedy-sound_07", "cut2");
					InformationCutinControl.QueueInfo(0, "フレンが仲間になりました。,3,commonresource@friend_add_1008,effectaudio/ads01_comedy-sound_07", "cut2");
					// Two units join at once, each with its own CheckOpen-guarded grant.
					// divisionIndex and itemKey are reassigned between the blocks, so each block
					// must set both before use.
					divisionIndex = 7;
					itemKey = "e4085";
					if (!FunctionDataSet.Instance.itemDataF.CheckOpen(itemKey))
					{
						FunctionDataSet.Instance.itemDataF.AddNumberDE(itemKey);
						FunctionDataSet.Instance.divisionDataF.SetUnit(UserDataSet.Save.divisions.player[divisionIndex], 0, 5, UserDataSet.Save.unitData.GetEquipDic(itemKey));
						itemKey = "g2034";
						slotIndex = 1;
						FunctionDataSet.Instance.itemDataF.AddNumberDE(itemKey);
						FunctionDataSet.Instance.divisionDataF.SetUnit(UserDataSet.Save.divisions.player[divisionIndex], 0, slotIndex, UserDataSet.Save.unitData.GetSoushinDic(itemKey));
					}
					divisionIndex = 8;
					itemKey = "e4095";
					if (!FunctionDataSet.Instance.itemDataF.CheckOpen(itemKey))
					{
						FunctionDataSet.Instance.itemDataF.AddNumberDE(itemKey);
						FunctionDataSet.Instance.divisionDataF.SetUnit(UserDataSet.Save.divisions.player[divisionIndex], 0, 5, UserDataSet.Save.unitData.GetEquipDic(itemKey));
					}
					break;
				case "s0725":
					SetScenarioSelectable("a", value: true);
					SetScenarioSelectable("b", value: true);
					SetScenarioSelectable("c", value: true);
					SetScenarioSelectable("g", value: true);
					SetScenarioSelectable("h", value: true);
					FunctionDataSet.Instance.itemDataF.AddNumberDE("g2040");
					InformationCutinControl.QueueInfo(0, "クルールのクレストを入手しました。,3,itemresource@item_crest:g2041,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "s0801":
					Lvset("c1009");
					// Clears openIndeviScenario while unit g joins at party position 7 with its
					// guarded equipment grant.
					_Flg["openIndeviScenario"] = false;
					AddSlgUnit("g");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 7, UserDataSet.Save.divisions.player[9]);
					InformationCutinControl.QueueInfo(0, "サーシャが仲間になりました。,3,commonresource@friend_add_1009,effectaudio/ads01_comedy-sound_07", "cut2");
					divisionIndex = 9;
					itemKey = "e4105";
					if (!FunctionDataSet.Instance.itemDataF.CheckOpen(itemKey))
					{
						FunctionDataSet.Instance.itemDataF.AddNumberDE(itemKey);
						FunctionDataSet.Instance.divisionDataF.SetUnit(UserDataSet.Save.divisions.player[divisionIndex], 0, 5, UserDataSet.Save.unitData.GetEquipDic(itemKey));
					}
					break;
				case "s0806":
					// Division 9 leaves the party and unit g's equipment is stripped.
					RemoveUnit(9);
					RemoveSlgUnit("g");
					break;
				case "s0901":
					_Flg["openIndeviScenario"] = true;
					SetScenarioSelectable("e", value: true);
					SetScenarioSelectable("f", value: true);
					break;
				case "s0907":
					_Flg["openIndeviScenario"] = false;
					break;
				case "s1001":
					// c1005 and c1009 catch up in level, d and g rejoin at party positions 7 and
					// 8, and scenarios d and w are opened.
					Lvset("c1005");
					Lvset("c1009");
					AddSlgUnit("g");
					AddSlgUnit("d");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 7, UserDataSet.Save.divisions.player[5]);
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 8, UserDataSet.Save.divisions.player[9]);
					SetScenarioSelectable("d", value: true);
					SetScenarioSelectable("w", value: true);
					InformationCutinControl.QueueInfo(0, "ソニアが仲間になりました。,3,commonresource@friend_add_1005,effectaudio/ads01_comedy-sound_07", "cut2");
					InformationCutinControl.QueueInfo(0, "サーシャが仲間になりました。,3,commonresource@friend_add_1009,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "s1003":
					SystemDataSet.Save.advDataControl.SetSceneLog("zc0901h");
					break;
				case "s1101":
					// These cases only toggle openIndeviScenario. The switch matches exact names,
					// so their order in the source has no effect.
					_Flg["openIndeviScenario"] = true;
					break;
				case "s1102":
					_Flg["openIndeviScenario"] = false;
					break;
				case "s1115":
					_Flg["openIndeviScenario"] = true;
					break;
				case "s1201":
					_Flg["openIndeviScenario"] = false;
					break;
				case "s1206":
					_Flg["openIndeviScenario"] = true;
					break;
				case "s1301":
					_Flg["openIndeviScenario"] = false;
					break;
				case "s1151":
					_Flg["openIndeviScenario"] = false;
					break;
				case "s1152":
					// RemoveUnit(99) is the bulk removal of divisions 5, 7, 8, 9 and 12 to 16.
					// Then the lead changes: Lvset raises c1001 to c1000's level if that is
					// higher, division 0 leaves the party, division 1 takes position 0, and
					// ExchangeDivs(0, 1) swaps the two divisions.
					RemoveUnit(99);
					RemoveSlgUnit("e");
					RemoveSlgUnit("f");
					RemoveSlgUnit("d");
					RemoveSlgUnit("g");
					AddSlgUnit("v1");
					Lvset("c1001");
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[0]);
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 0, UserDataSet.Save.divisions.player[1]);
					FunctionDataSet.Instance.partyDataF.ExchangeDivs(0, 1);
					Lvset("c1010");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 6, UserDataSet.Save.divisions.player[10]);
					InformationCutinControl.QueueInfo(0, "灰かぶり姫が仲間になりました。,3,commonresource@friend_add_1010,effectaudio/ads01_comedy-sound_07", "cut2");
					FunctionDataSet.Instance.itemDataF.AddNumber("p7045");
					InformationCutinControl.QueueInfo(0, "灰の福音を入手しました。禍神や灰魔のクレストを入手できるようになります。,3,itemresource@item_important:p7045,effectaudio/ads01_comedy-sound_07", "cut2");
					divisionIndex = 10;
					itemKey = "e4111";
					if (!FunctionDataSet.Instance.itemDataF.CheckOpen(itemKey))
					{
						FunctionDataSet.Instance.itemDataF.AddNumberDE(itemKey);
						FunctionDataSet.Instance.divisionDataF.SetUnit(UserDataSet.Save.divisions.player[divisionIndex], 0, 5, UserDataSet.Save.unitData.GetEquipDic(itemKey));
					}
					break;
				case "s1256":
					// Sets overflag slot 0 to s1257e, a name that itself has a case below which
					// sets chaos.
					RootManager.SetOverflag(0, "s1257e");
					FunctionDataSet.Instance.itemDataF.AddNumber("p7028");
					InformationCutinControl.QueueInfo(0, "賢者の石・塵灰を入手しました。,3,itemresource@item_important:p7041,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "zb0501h":
					// Each of these three closes the other two of scenarios a, b and c, keeping
					// the one matching its own second letter, and points overflag slot 0 at an
					// ending node name.
					SetScenarioSelectable("a", value: false);
					SetScenarioSelectable("c", value: false);
					RootManager.SetOverflag(0, "s1307e");
					break;
				case "zc0501h":
					SetScenarioSelectable("a", value: false);
					SetScenarioSelectable("b", value: false);
					RootManager.SetOverflag(0, "s1308e");
					break;
				case "za0501h":
					SetScenarioSelectable("c", value: false);
					SetScenarioSelectable("b", value: false);
					RootManager.SetOverflag(0, "s1306e");
					break;
				case "yg2101":
					// Same join pattern as s0801, but at party position 5.
					Lvset("c1009");
					AddSlgUnit("g");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 5, UserDataSet.Save.divisions.player[9]);
					InformationCutinControl.QueueInfo(0, "サーシャが仲間になりました。,3,commonresource@friend_add_1009,effectaudio/ads01_comedy-sound_07", "cut2");
					divisionIndex = 9;
					itemKey = "e4105";
					if (!FunctionDataSet.Instance.itemDataF.CheckOpen(itemKey))
					{
						FunctionDataSet.Instance.itemDataF.AddNumberDE(itemKey);
						FunctionDataSet.Instance.divisionDataF.SetUnit(UserDataSet.Save.divisions.player[divisionIndex], 0, 5, UserDataSet.Save.unitData.GetEquipDic(itemKey));
					}
					break;
				case "yg2202":
					RemoveUnit(9);
					RemoveSlgUnit("g");
					break;
				case "yh1103":
					FunctionDataSet.Instance.itemDataF.AddNumberDE("g2062");
					InformationCutinControl.QueueInfo(0, "フワワのクレストを入手しました。,3,itemresource@item_crest:g2062,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "ya0104":
					FunctionDataSet.Instance.itemDataF.AddNumber("s5058");
					InformationCutinControl.QueueInfo(0, "希少仙寿草を入手しました。,3,itemresource@item_material:s5058,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "yc0401":
					FunctionDataSet.Instance.itemDataF.AddNumber("s5062");
					InformationCutinControl.QueueInfo(0, "浄化剤を入手しました。,3,itemresource@item_material:s5062,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "yc0503":
					FunctionDataSet.Instance.itemDataF.AddNumberDE("g2068");
					InformationCutinControl.QueueInfo(0, "イナンナのクレストを入手しました。,3,itemresource@item_crest:g2067,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "zi0101h":
					// Routes through overflag slot 0: chaos for zi0101h and zi0201h, law for
					// zf0101h.
					RootManager.SetOverflag(0, "chaos");
					break;
				case "zf0101h":
					RootManager.SetOverflag(0, "law");
					break;
				case "zi0201h":
					RootManager.SetOverflag(0, "chaos");
					break;
				case "s1309e":
					// Each ending node sets overflag slot 0 to law or chaos and logs tn06_song02.
					RootManager.SetOverflag(0, "law");
					SystemDataSet.Save.advDataControl.SetBgmLog("tn06_song02");
					break;
				case "s1307e":
					RootManager.SetOverflag(0, "law");
					SystemDataSet.Save.advDataControl.SetBgmLog("tn06_song02");
					break;
				case "s1308e":
					RootManager.SetOverflag(0, "law");
					SystemDataSet.Save.advDataControl.SetBgmLog("tn06_song02");
					break;
				case "s1257e":
					RootManager.SetOverflag(0, "chaos");
					SystemDataSet.Save.advDataControl.SetBgmLog("tn06_song02");
					break;
				case "send":
					// Reverses the lead change from s1152. c1000 catches up through Lvset, x is
					// released again and v1's equipment is stripped, division 1 leaves the party,
					// division 0 takes position 0, and ExchangeDivs(0, 1) swaps the divisions
					// back.
					Lvset("c1000");
					AddSlgUnit("x");
					RemoveSlgUnit("v1");
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[1]);
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 0, UserDataSet.Save.divisions.player[0]);
					FunctionDataSet.Instance.partyDataF.ExchangeDivs(0, 1);
					break;
				case "zp0101h":
					// These grant element items through Getitemnotadv, which does nothing when
					// gameMode is 1.
					Getitemnotadv("p7029");
					break;
				case "zs0101h":
					Getitemnotadv("p7030");
					break;
				case "zq0101h":
					Getitemnotadv("p7031");
					break;
				case "zr0101h":
					Getitemnotadv("p7032");
					break;
				case "zt0101h":
					Getitemnotadv("p7033");
					break;
				case "s1305":
					FunctionDataSet.Instance.itemDataF.AddNumber("p7041");
					InformationCutinControl.QueueInfo(0, "カリオストロ学院徽章を入手しました。,3,itemresource@item_important:p7041,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "yp0101":
					// Each of these joins one unit after Lvset, and all of them use party position
					// 6.
					Lvset("c1012");
					AddSlgUnit("p");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 6, UserDataSet.Save.divisions.player[12]);
					InformationCutinControl.QueueInfo(0, "マルドゥックが仲間になりました。,3,commonresource@friend_add_1012,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "yq0101":
					Lvset("c1013");
					AddSlgUnit("q");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 6, UserDataSet.Save.divisions.player[13]);
					InformationCutinControl.QueueInfo(0, "ティアマトが仲間になりました。,3,commonresource@friend_add_1013,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "yr0101":
					Lvset("c1014");
					AddSlgUnit("r");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 6, UserDataSet.Save.divisions.player[14]);
					InformationCutinControl.QueueInfo(0, "キュベが仲間になりました。,3,commonresource@friend_add_1014,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "ys0101":
					Lvset("c1015");
					AddSlgUnit("s");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 6, UserDataSet.Save.divisions.player[15]);
					InformationCutinControl.QueueInfo(0, "アプスーが仲間になりました。,3,commonresource@friend_add_1015,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "yt0101":
					Lvset("c1016");
					AddSlgUnit("t");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 6, UserDataSet.Save.divisions.player[16]);
					InformationCutinControl.QueueInfo(0, "シャマシュが仲間になりました。,3,commonresource@friend_add_1016,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "yu0101":
					Lvset("c1017");
					AddSlgUnit("u");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 6, UserDataSet.Save.divisions.player[17]);
					InformationCutinControl.QueueInfo(0, "アシュリーが仲間になりました。,3,commonresource@friend_add_1017,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "yv0101":
					Lvset("c1018");
					AddSlgUnit("v");
					FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 6, UserDataSet.Save.divisions.player[18]);
					InformationCutinControl.QueueInfo(0, "レヴィアが仲間になりました。,3,commonresource@friend_add_1018,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "s7777":
					// The grant is made only when chaos is above 0 and neither p7047 nor e4138 is
					// opened yet; if either is already opened, nothing is added.
					if (UserDataSet.Save.gameData.chaos > 0 && !FunctionDataSet.Instance.itemDataF.CheckOpen("p7047") && !FunctionDataSet.Instance.itemDataF.CheckOpen("e4138"))
					{
						FunctionDataSet.Instance.itemDataF.AddNumber("p7047");
						InformationCutinControl.QueueInfo(0, "ＤＬ特典、氷華の結晶を入手しました。,3,itemresource@item_important:p7047,effectaudio/ads01_comedy-sound_07", "cut2");
					}
					break;
				}
			}
			// Runs for every name, matched or not: item values are recalculated and then the name
			// is recorded.
			UserDataSet.Save.itemData.SetIteValue();
			SetLastScenario(nodeName);
			Debug.Log("complete EndAdv:" + nodeName);
		}

		/// <summary>
		/// Builds the same comma-separated cut-in payload as the literal strings above, but with no
		/// icon field. Display time grows by one second per 30 characters; a 65-character word
		/// gives 3 + 65/30 = 5 through integer division. Semicolons become line breaks only after
		/// the length is measured, so they count toward the time. sePattern must be 0 for no sound,
		/// or 1 or 2 for one of the two effects.
		/// </summary>
		public static void SetQueueInfo(int id, string word, int sePattern)
		{
			string[] seSuffixes = new string[3]
			{
				string.Empty,
				",effectaudio/ads01_comedy-sound_07",
				",effectaudio/ads02_human_motion_01"
			};
			int displaySeconds = 3 + word.Length / 30;
			word = word.Replace(";", "\n");
			InformationCutinControl.QueueInfo(0, word + "," + displaySeconds + seSuffixes[sePattern], "cut2");
		}

		/// <summary>
		/// Calls divisionDataF.RemoveUnit on the given player division with 0 and each of the
		/// indices 1 to 4.
		/// </summary>
		public void RemoveUnitItems(int id)
		{
			FunctionDataSet.Instance.divisionDataF.RemoveUnit(UserDataSet.Save.divisions.player[id], 0, 1);
			FunctionDataSet.Instance.divisionDataF.RemoveUnit(UserDataSet.Save.divisions.player[id], 0, 2);
			FunctionDataSet.Instance.divisionDataF.RemoveUnit(UserDataSet.Save.divisions.player[id], 0, 3);
			FunctionDataSet.Instance.divisionDataF.RemoveUnit(UserDataSet.Save.divisions.player[id], 0, 4);
		}

		/// <summary>
		/// Unless gameMode is 1 (the mode SetSaveName labels as ADV mode), adds one of the element
		/// items p7029 to p7034 through AddNumberDE and queues its matching cut-in. An unknown id
		/// does nothing.
		/// </summary>
		public void Getitemnotadv(string itemId)
		{
			if (UserDataSet.Save.gameData.gameMode != 1)
			{
				if (itemId == "p7029")
				{
					FunctionDataSet.Instance.itemDataF.AddNumberDE(itemId);
					InformationCutinControl.QueueInfo(0, "始原の火のエレメントを入手しました。,3,itemresource@item_important:p7029,effectaudio/ads01_comedy-sound_07", "cut2");
				}
				else if (itemId == "p7030")
				{
					FunctionDataSet.Instance.itemDataF.AddNumberDE(itemId);
					InformationCutinControl.QueueInfo(0, "始原の水のエレメントを入手しました。,3,itemresource@item_important:p7030,effectaudio/ads01_comedy-sound_07", "cut2");
				}
				else if (itemId == "p7031")
				{
					FunctionDataSet.Instance.itemDataF.AddNumberDE(itemId);
					InformationCutinControl.QueueInfo(0, "始原の風のエレメントを入手しました。,3,itemresource@item_important:p7031,effectaudio/ads01_comedy-sound_07", "cut2");
				}
				else if (itemId == "p7032")
				{
					FunctionDataSet.Instance.itemDataF.AddNumberDE(itemId);
					InformationCutinControl.QueueInfo(0, "始原の土のエレメントを入手しました。,3,itemresource@item_important:p7032,effectaudio/ads01_comedy-sound_07", "cut2");
				}
				else if (itemId == "p7033")
				{
					FunctionDataSet.Instance.itemDataF.AddNumberDE(itemId);
					InformationCutinControl.QueueInfo(0, "始原の光のエレメントを入手しました。,3,itemresource@item_important:p7033,effectaudio/ads01_comedy-sound_07", "cut2");
				}
				else if (itemId == "p7034")
				{
					FunctionDataSet.Instance.itemDataF.AddNumberDE(itemId);
					InformationCutinControl.QueueInfo(0, "始原の闇のエレメントを入手しました。,3,itemresource@item_important:p7034,effectaudio/ads01_comedy-sound_07", "cut2");
				}
			}
		}

		/// <summary>
		/// Raises upid to whichever of c1000 and c1001 is strictly higher, and only if that level
		/// is also above upid's own. With c1000 at 20, c1001 at 15 and upid at 10, upid becomes 20.
		/// If c1000 and c1001 are both 20, neither test passes and upid keeps 10. A level is never
		/// lowered here.
		/// </summary>
		public void Lvset(string upid)
		{
			int mainLevel = FunctionDataSet.Instance.unitDataF.GetLevelPlayer("c1000");
			int subLevel = FunctionDataSet.Instance.unitDataF.GetLevelPlayer("c1001");
			int targetLevel = FunctionDataSet.Instance.unitDataF.GetLevelPlayer(upid);
			if (mainLevel > subLevel && mainLevel > targetLevel)
			{
				FunctionDataSet.Instance.unitDataF.SetLevelPlayer(upid, FunctionDataSet.Instance.unitDataF.GetLevelPlayer("c1000"));
			}
			if (subLevel > mainLevel && subLevel > targetLevel)
			{
				FunctionDataSet.Instance.unitDataF.SetLevelPlayer(upid, FunctionDataSet.Instance.unitDataF.GetLevelPlayer("c1001"));
			}
		}

		/// <summary>
		/// Acts only when _Flg holds DispHowto as true. Only the cutwin and cutwins types queue
		/// anything, sending bg, icon, name and word joined by commas with the given id.
		/// </summary>
		private void SetHowtoQueueInfo(int id, string bg, string icon, string name, string word, string type)
		{
			if (!(!_Flg.ContainsKey("DispHowto") || !(bool)_Flg["DispHowto"]))
			{
				if (id != 0)
				{
					// For a non-zero id, every queued dialog entry with that index is first
					// collected into a separate queue and then removed. Collecting first keeps the
					// dialog queue unchanged while it is being scanned.
					InformationCutinQueueDataQueue informationCutinQueueDataQueue = new InformationCutinQueueDataQueue();
					InformationCutinQueueDataQueue dialogQueue = GameDataSaveSet.Instance.userControlDataSet.DialogQueue;
					for (int i = 0; i < dialogQueue.Count; i++)
					{
						if (dialogQueue[i].index == id)
						{
							informationCutinQueueDataQueue.Add(dialogQueue[i]);
						}
					}
					for (int j = 0; j < informationCutinQueueDataQueue.Count; j++)
					{
						dialogQueue.Remove(informationCutinQueueDataQueue[j]);
					}
				}
				if (type == "cutwin")
				{
					InformationCutinControl.QueueInfo(id, bg + "," + icon + "," + name + "," + word, type);
				}
				else if (type == "cutwins")
				{
					InformationCutinControl.QueueInfo(id, bg + "," + icon + "," + name + "," + word, type);
				}
			}
		}

		/// <summary>
		/// Finds the first heroine whose status data has the given advId; the predicate calls
		/// SetStatusData on each heroine it examines. With no match, nothing changes.
		/// </summary>
		public void SetScenarioSelectable(string id, bool value)
		{
			HeroineData heroineData = _userData.heroineData.Find((HeroineData a) => a.SetStatusData().advId == id);
			if (heroineData != null)
			{
				heroineData.scenarioSelectable = value;
			}
		}

		/// <summary>
		/// Sorts a node name by its first letter. s and t names are stored as lastMainScenario in
		/// _Flg. For y, z and v names, the second letter is used as a heroine advId: y and z names
		/// become that heroine's lastScenario, and v names its lastSpawnScenario. For example,
		/// yg2101 finds the heroine with advId g and sets her lastScenario to yg2101. Other
		/// prefixes, names shorter than two characters, or no matching heroine change nothing.
		/// </summary>
		public void SetLastScenario(string nodeName)
		{
			if (nodeName.Length >= 2)
			{
				string prefix = nodeName.Substring(0, 1);
				if (prefix == "s" || prefix == "t")
				{
					_Flg["lastMainScenario"] = nodeName;
				}
				else if (prefix == "y" || prefix == "z" || prefix == "v")
				{
					string scenarioType = nodeName.Substring(0, 1);
					string unitId = nodeName.Substring(1, 1);
					HeroineData heroineData = _userData.heroineData.Find((HeroineData a) => a.SetStatusData().advId == unitId);
					if (heroineData != null)
					{
						if (scenarioType == "y" || scenarioType == "z")
						{
							heroineData.lastScenario = nodeName;
						}
						else if (scenarioType == "v")
						{
							heroineData.lastSpawnScenario = nodeName;
						}
					}
				}
			}
		}

		/// <summary>
		/// Does nothing while gameData.fix is set. Ids 11, 2, 5 and 9 remove that player division
		/// from the party, clear its items and queue a departure cut-in. Id 99 removes divisions 5,
		/// 7, 8, 9 and 12 to 16 together under one cut-in. Any other id does nothing.
		/// </summary>
		public void RemoveUnit(int unitid)
		{
			if (!UserDataSet.Save.gameData.fix)
			{
				if (unitid == 11)
				{
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[unitid]);
					RemoveUnitItems(unitid);
					InformationCutinControl.QueueInfo(0, "アルバートが離脱しました。,3,commonresource@friend_add_1011,effectaudio/ads01_comedy-sound_07", "cut2");
				}
				if (unitid == 2)
				{
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[unitid]);
					RemoveUnitItems(unitid);
					InformationCutinControl.QueueInfo(0, "アリアが離脱しました。,3,commonresource@friend_add_1002,effectaudio/ads01_comedy-sound_07", "cut2");
				}
				if (unitid == 5)
				{
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[unitid]);
					RemoveUnitItems(unitid);
					InformationCutinControl.QueueInfo(0, "ソニアが離脱しました。,3,commonresource@friend_add_1005,effectaudio/ads01_comedy-sound_07", "cut2");
				}
				if (unitid == 9)
				{
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[unitid]);
					RemoveUnitItems(unitid);
					InformationCutinControl.QueueInfo(0, "サーシャが離脱しました。,3,commonresource@friend_add_1009,effectaudio/ads01_comedy-sound_07", "cut2");
				}
				if (unitid == 99)
				{
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[5]);
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[7]);
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[8]);
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[9]);
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[12]);
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[13]);
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[14]);
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[15]);
					FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.divisions.player[16]);
					RemoveUnitItems(5);
					RemoveUnitItems(7);
					RemoveUnitItems(8);
					RemoveUnitItems(9);
					RemoveUnitItems(12);
					RemoveUnitItems(13);
					RemoveUnitItems(14);
					RemoveUnitItems(15);
					RemoveUnitItems(16);
					InformationCutinControl.QueueInfo(0, "ソニア達４人が離脱しました。,3,commonresource@friend_add_1005,effectaudio/ads01_comedy-sound_07", "cut2");
				}
			}
		}

		/// <summary>
		/// Marks the heroine with this advId as joined and brings the matching unit into the
		/// strategy roster. Nothing happens if no master HeroineDataSet has the advId.
		/// </summary>
		public void AddSlgUnit(string unitAdvId)
		{
			List<HeroineDataSet> heroineDataSets = LDHeroineDataSet.Instance;
			HeroineDataSet addUnitHds = heroineDataSets.Find((HeroineDataSet a) => a.advId == unitAdvId);
			if (addUnitHds != null)
			{
				HeroineData heroineData = _userData.heroineData.Find((HeroineData a) => a.advId == unitAdvId);
				if (heroineData != null)
				{
					heroineData.joinedAdv = true;
				}
				// The roster change is skipped while _Flg holds unitUnchanging as true, except for
				// master entries of type 4, which always pass.
				if (!_Flg.ContainsKey("unitUnchanging") || !(bool)_Flg["unitUnchanging"] || addUnitHds.type == 4)
				{
					int expNikara = 0;
					int expKari = 0;
					UnitData unitData = _userData.unitData.player.Find((UnitData a) => a.unitDatas.id == addUnitHds.unitId);
					// Only a unit with standby -1 or release 2 is activated: it ends with standby
					// 0 and release 1, and its status is recomputed. An already active unit is
					// left alone, so a repeated join does not reset it.
					if (unitData != null && (unitData.standby == -1 || unitData.release == 2))
					{
						// A unit with release -1 first gets an experience catch-up. Among units
						// whose master entry shares the origin of advId x, the highest exp is
						// found, and the joining unit's exp is raised to it if lower. If those
						// units have exp 1200 and 900 and the joining unit has 300, it ends with
						// 1200.
						if (unitData.release == -1)
						{
							HeroineDataSet shinOriginHds = DataSet.LDDataSetBase<DataSet.LDHeroineDataSet, DataSet.HeroineDataSet>.Instance.Find((DataSet.HeroineDataSet a) => a.advId == "x");
							List<HeroineDataSet> list = heroineDataSets.FindAll((HeroineDataSet a) => a.origin == shinOriginHds.origin);
							if (0 < list.Count)
							{
								UnitData unitdata_kanri = new UnitData();
								using (List<HeroineDataSet>.Enumerator enumerator = list.GetEnumerator())
								{
									while (enumerator.MoveNext())
									{
										HeroineDataSet shinHds = enumerator.Current;
										unitdata_kanri = _userData.unitData.player.Find((UnitData x) => x.unitDatas.id == shinHds.unitId);
										if (unitdata_kanri != null)
										{
											expKari = unitdata_kanri.levelData.exp;
											if (expNikara < expKari)
											{
												expNikara = expKari;
											}
										}
									}
								}
							}
							if (unitData.levelData.exp < expNikara)
							{
								unitData.levelData.exp = expNikara;
							}
						}
						unitData.standby = 0;
						unitData.release = 1;
						unitData.GetStatusRefresh(unitData.dominion);
					}
				}
			}
		}

		/// <summary>
		/// Strips the unit's equipment through RemoveUnitData unless unitUnchanging is true. There
		/// is no type 4 exception here, and the unit's standby and release values are not changed.
		/// </summary>
		public void RemoveSlgUnit(string unitAdvId)
		{
			HeroineDataSet hds = DataSet.LDDataSetBase<DataSet.LDHeroineDataSet, DataSet.HeroineDataSet>.Instance.Find((HeroineDataSet a) => a.advId == unitAdvId);
			if (hds != null)
			{
				UnitData unitData = _userData.unitData.player.Find((UnitData x) => x.id == hds.unitId);
				if (unitData != null)
				{
					if (!_Flg.ContainsKey("unitUnchanging") || !(bool)_Flg["unitUnchanging"])
					{
						RemoveUnitData(unitData);
					}
				}
			}
		}

		/// <summary>
		/// Only units with release 0 or 1 lose all their equipment; a null unit or any other
		/// release value is ignored.
		/// </summary>
		public static void RemoveUnitData(UnitData ud)
		{
			if (ud != null && (ud.release == 0 || ud.release == 1))
			{
				ud.RemoveEquipAll();
			}
		}

		/// <summary>
		/// Skipped while GameDatas.isLoaded is true. gameMode 1 uses a fixed ADV-mode label.
		/// Otherwise the chapter picks the label: chapter 6 uses one title for route 1 and another
		/// for any other route, and 99 has its own mode label. An unlisted chapter returns early,
		/// leaving both names as they were. The sub-name gets a trailing space.
		/// </summary>
		public void SetSaveName()
		{
			if (!GameDatas.isLoaded)
			{
				if (_userData.gameData.gameMode == 1)
				{
					_savenode.SaveSubName = "ＡＤＶモード";
					_savenode.SaveName = "ＡＤＶモード";
				}
				else
				{
					string chapterName = string.Empty;
					switch (_userData.gameData.chapter)
					{
					case 99:
						chapterName = "デウスモード";
						break;
					case 1:
						chapterName = "１章 入学編";
						break;
					case 2:
						chapterName = "２章 黎明編";
						break;
					case 3:
						chapterName = "３章 邂逅編";
						break;
					case 4:
						chapterName = "４章 決闘編";
						break;
					case 5:
						chapterName = "５章 動乱編";
						break;
					case 6:
						chapterName = ((_userData.gameData.route != 1) ? "６章 混沌編" : "６章 開闢編");
						break;
					case 7:
						chapterName = "エピローグ";
						break;
					default:
						return;
					}
					_savenode.SaveSubName = chapterName + " ";
					_savenode.SaveName = chapterName;
				}
			}
		}

		public int ActAutoSave()
		{
			if (GameDatas.isLoaded)
			{
				return 0;
			}
			// The sub-name is cleared first, so an unlisted chapter, which SetSaveName leaves
			// untouched, saves with an empty sub-name.
			_savenode.SaveSubName = string.Empty;
			SetSaveName();
			// The slot is 100 plus the chapter: chapter 3 writes slot 103 with thumbnail
			// thumsave/autosaveimage_103.jpg. Chapters 1 to 7 give slots 101 to 107, below the
			// fixed slots 108, 109 and 110 used by the other autosaves.
			int slot = 100 + _userData.gameData.chapter;
			string index = slot.ToString();
			string thumpath = "thumsave/autosaveimage_" + index + ".jpg";
			GameDatas.Instance.SaveUserDatasCall(slot, thumpath);
			return 0;
		}

		/// <summary>
		/// Writes fixed slot 109 with a fixed thumbnail; the Quest Clear sub-name stays in
		/// _savenode afterwards.
		/// </summary>
		public int MissionAutoSave()
		{
			if (GameDatas.isLoaded)
			{
				return 0;
			}
			_savenode.SaveSubName = "Quest Clear";
			_savenode.SaveName = string.Empty;
			string thumpath = "thumsave/autosaveimage_missionClear.jpg";
			GameDatas.Instance.SaveUserDatasCall(109, thumpath);
			return 0;
		}

		public int EventAutoSave()
		{
			// The current sub-name is kept and restored after writing slot 110, so the Event
			// Battle Start label lasts only for this save. When isLoaded is true the method
			// returns before changing anything.
			string saveSubName = _savenode.SaveSubName;
			if (GameDatas.isLoaded)
			{
				return 0;
			}
			_savenode.SaveSubName = "Event Battle Start";
			_savenode.SaveName = string.Empty;
			string thumpath = "thumsave/autosaveimage_eventBattle.jpg";
			GameDatas.Instance.SaveUserDatasCall(110, thumpath);
			_savenode.SaveSubName = saveSubName;
			return 0;
		}

		/// <summary>
		/// Writes fixed slot 108 and leaves the Game Clear sub-name in _savenode afterwards.
		/// </summary>
		public int endAutoSave()
		{
			if (GameDatas.isLoaded)
			{
				return 0;
			}
			_savenode.SaveSubName = "Game Clear";
			_savenode.SaveName = string.Empty;
			string thumpath = "thumsave/autosaveimage_gameClear.jpg";
			GameDatas.Instance.SaveUserDatasCall(108, thumpath);
			return 0;
		}

		/// <summary>
		/// Maps a quest id to a sub-name and clears SaveName, unless isLoaded is true. The nested
		/// switches act as one lookup: ids 2000 to 2007 match the outer cases, and every other id
		/// falls through to the inner ones. An id found in none of them leaves both names
		/// unchanged; 405 and 2003, for example, each set their own label.
		/// </summary>
		public void rpgname(int id)
		{
			if (!GameDatas.isLoaded)
			{
				switch (id)
				{
				default:
					switch (id)
					{
					case 102:
						_savenode.SaveSubName = "防塵布の素材収集";
						_savenode.SaveName = string.Empty;
						break;
					case 105:
						_savenode.SaveSubName = "禍神との邂逅";
						_savenode.SaveName = string.Empty;
						break;
					case 405:
						_savenode.SaveSubName = "エリドゥ湖探索";
						_savenode.SaveName = string.Empty;
						break;
					case 408:
						_savenode.SaveSubName = "紡ぎの創神ナンム";
						_savenode.SaveName = string.Empty;
						break;
					case 1105:
						_savenode.SaveSubName = "太陽の試練";
						_savenode.SaveName = string.Empty;
						break;
					case 1107:
						_savenode.SaveSubName = "太陽神";
						_savenode.SaveName = string.Empty;
						break;
					case 1112:
						_savenode.SaveSubName = "砂上の楼閣";
						_savenode.SaveName = string.Empty;
						break;
					case 1114:
						_savenode.SaveSubName = "破戒者の怨念";
						_savenode.SaveName = string.Empty;
						break;
					case 1203:
						_savenode.SaveSubName = "開祖の工房";
						_savenode.SaveName = string.Empty;
						break;
					case 1204:
						_savenode.SaveSubName = "理界の真実";
						_savenode.SaveName = string.Empty;
						break;
					default:
						switch (id)
						{
						case 101:
							_savenode.SaveSubName = "いざないの笛竿";
							_savenode.SaveName = string.Empty;
							break;
						case 110:
							_savenode.SaveSubName = "ヴェスタの種火";
							_savenode.SaveName = string.Empty;
							break;
						case 204:
							_savenode.SaveSubName = "流体金属を強化せよ";
							_savenode.SaveName = string.Empty;
							break;
						case 314:
							_savenode.SaveSubName = "目覚める凶星";
							_savenode.SaveName = string.Empty;
							break;
						case 413:
							_savenode.SaveSubName = "聖域の番人ラハブ";
							_savenode.SaveName = string.Empty;
							break;
						case 509:
							_savenode.SaveSubName = "ナムタルを追って";
							_savenode.SaveName = string.Empty;
							break;
						case 610:
							_savenode.SaveSubName = "創神を救え";
							_savenode.SaveName = string.Empty;
							break;
						case 803:
							_savenode.SaveSubName = "灰の流砂";
							_savenode.SaveName = string.Empty;
							break;
						case 912:
							_savenode.SaveSubName = "濁水に蠢く";
							_savenode.SaveName = string.Empty;
							break;
						case 1002:
							_savenode.SaveSubName = "学院急襲";
							_savenode.SaveName = string.Empty;
							break;
						case 11142:
							_savenode.SaveSubName = "業火の憤怒";
							_savenode.SaveName = string.Empty;
							break;
						case 11242:
							_savenode.SaveSubName = "大地の粛清";
							_savenode.SaveName = string.Empty;
							break;
						case 11342:
							_savenode.SaveSubName = "風雷の試練";
							_savenode.SaveName = string.Empty;
							break;
						case 11442:
							_savenode.SaveSubName = "霊水の激流";
							_savenode.SaveName = string.Empty;
							break;
						case 12042:
							_savenode.SaveSubName = "日蝕";
							_savenode.SaveName = string.Empty;
							break;
						case 3000:
							_savenode.SaveSubName = "未確認エリア";
							_savenode.SaveName = string.Empty;
							break;
						}
						break;
					}
					break;
				case 2000:
					_savenode.SaveSubName = "フリークエスト学院近隣";
					_savenode.SaveName = string.Empty;
					break;
				case 2001:
					_savenode.SaveSubName = "フリークエスト洞穴";
					_savenode.SaveName = string.Empty;
					break;
				case 2002:
					_savenode.SaveSubName = "フリークエスト山岳";
					_savenode.SaveName = string.Empty;
					break;
				case 2003:
					_savenode.SaveSubName = "フリークエスト北部森林";
					_savenode.SaveName = string.Empty;
					break;
				case 2004:
					_savenode.SaveSubName = "フリークエスト渓流";
					_savenode.SaveName = string.Empty;
					break;
				case 2005:
					_savenode.SaveSubName = "フリークエスト風哭きの谷";
					_savenode.SaveName = string.Empty;
					break;
				case 2006:
					_savenode.SaveSubName = "フリークエスト砂漠";
					_savenode.SaveName = string.Empty;
					break;
				case 2007:
					_savenode.SaveSubName = "フリークエスト開祖の工房";
					_savenode.SaveName = string.Empty;
					break;
				}
			}
		}

		/// <summary>
		/// Writes the S_-prefixed entries that checkSceneLog tests for scenes s0003 through s0006,
		/// plus s0004_2, and sets lastMainScenario to s0006. It then applies the same join,
		/// equipment and crest grants that EndAdv gives for s0003, s0004 and s0005. Unlike EndAdv,
		/// it runs whether or not recollection mode is on.
		/// </summary>
		public int SetPrologueLog()
		{
			AdvDataControlUser advDataControlUser = GameDataSaveSet.Instance.advDataControlUser;
			advDataControlUser.SetSceneLog("S_s0003;saveTagControl;");
			advDataControlUser.SetSceneLog("S_s0004;saveTagControl;");
			advDataControlUser.SetSceneLog("S_s0004_2;saveTagControl;");
			advDataControlUser.SetSceneLog("S_s0005;saveTagControl;");
			advDataControlUser.SetSceneLog("S_s0006;saveTagControl;");
			_Flg["lastMainScenario"] = "s0006";
			AddSlgUnit("c");
			FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, 2, UserDataSet.Save.divisions.player[3]);
			InformationCutinControl.QueueInfo(0, "セレスが仲間になりました。,3,commonresource@friend_add_1003,effectaudio/ads01_comedy-sound_07", "cut2");
			if (!FunctionDataSet.Instance.itemDataF.CheckOpen("e4033"))
			{
				FunctionDataSet.Instance.itemDataF.AddNumberDE("e4033");
				FunctionDataSet.Instance.divisionDataF.SetUnit(UserDataSet.Save.divisions.player[3], 0, 5, UserDataSet.Save.unitData.GetEquipDic("e4033"));
			}
			FunctionDataSet.Instance.itemDataF.AddNumberDE("g2005");
			InformationCutinControl.QueueInfo(0, "ハガネムスヒのクレストを入手しました。,3,itemresource@item_crest:g2005,effectaudio/ads01_comedy-sound_07", "cut2");
			FunctionDataSet.Instance.itemDataF.AddNumberDE("g2009");
			InformationCutinControl.QueueInfo(0, "セシャトのクレストを入手しました。,3,itemresource@item_crest:g2009,effectaudio/ads01_comedy-sound_07", "cut2");
			return 0;
		}

		/// <summary>
		/// True when t was logged with either the S_ or the H_ prefix and the ;saveTagControl;
		/// suffix. The H_ form is checked only when the S_ form is absent; for t = s0004 it tests
		/// S_s0004;saveTagControl; and then H_s0004;saveTagControl;.
		/// </summary>
		public static bool checkSceneLog(string t)
		{
			AdvDataControlUser advDataControlUser = GameDataSaveSet.Instance.advDataControlUser;
			bool flag = advDataControlUser.CheckSceneLog("S_" + t + ";saveTagControl;");
			if (!flag)
			{
				flag = advDataControlUser.CheckSceneLog("H_" + t + ";saveTagControl;");
			}
			return flag;
		}

		/// <summary>
		/// Adds 4 to progress only when missionData exists and its comments array has at least one
		/// entry.
		/// </summary>
		public void MissionClear()
		{
			if (_userData.gameData.missionData != null && 0 < _userData.gameData.missionData.comments.Length)
			{
				_userData.gameData.progress += 4;
			}
		}

		/// <summary>
		/// Stores param times ten. PlusProgress and MissionClear add smaller amounts on top, so
		/// SetProgress(3) followed by MissionClear gives 34.
		/// </summary>
		public void SetProgress(int param)
		{
			_userData.gameData.progress = param * 10;
		}

		public void PlusProgress(int param)
		{
			_userData.gameData.progress += param;
		}

		/// <summary>
		/// Subtracts param from progress, the inverse of PlusProgress.
		/// </summary>
		public void Exit(int param)
		{
			_userData.gameData.progress -= param;
		}
	}
}
