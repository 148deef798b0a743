/*
 * Reacts to game-flow points such as mission order, mission end, turn start, camp and traps by
 * updating the shared save data. It also runs weighted random draws for treasure and enemy lists,
 * and unlocks map links. The lottery helpers share one path: the parse methods turn "value:weight"
 * text into parallel lists, and GetDataLottery makes the weighted pick. Many hooks have no body
 * and exist only to be called from the game loop.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MapScene;
using DataSet;
using CoreSystem;
using Definer;

namespace FunctionSets
{
	public class GameLoopEvents : FunctionSetBase
	{
		public GameLoopEvents ()
		{
		}

		public void OnSceneLoaded ()
		{
		}

        /// <summary>
        /// ミッション開始時の動作。
        /// </summary>
		public void OnMissionOrder ()
		{
			_user.mapData.mapstate = UIMapState.first;
			_user.divisions.ClearForceAll ();
		}

		public void OnMissionStart ()
		{
		}

        /// <summary>
        /// ミッション終了時の動作
        /// </summary>
		public void OnMissionEnd (int win)
		{
            _user.mapData.mapstate = UIMapState.end;
            _user.gameData.missionClear ++;
			// Only reward resources 0 and 1 are added here.
			_user.gameData.resource [0] += _user.gameData.missionData.reward.resource [0];
			_user.gameData.resource [1] += _user.gameData.missionData.reward.resource [1];

			// The special reward for the current difficulty is read as alternating id and count
			// fields; for example, "A;2;B;1;" adds 2 to item A and 1 to item B, and ids with no
			// matching item are skipped.
			string str = _user.gameData.missionData.reward.special [_user.gameData.difficulty];
            string[] im = str.Trim().TrimEnd(';').Split(';');
            for (int i = 0; i < im.Length; i += 2)
            {
                ItemData id = _user.itemData.Find(x => x.datas.id == im[i]);
                if (id != null)
                {
                    id.number += int.Parse(im[i + 1]);
                }
            }
			FunctionDataSet.Instance.partyDataF.InitHPMPGauge ();

			// Mission data is cleared last because the reward reads above depend on it.
			_user.gameData.ClearMissionData ();
        }

        /// <summary>
        /// MAP シーンの開始時に呼ばれる。
        /// </summary>
		public void OnMapSceneStart (bool ev)
		{
            _user.mapData.result = 0;
		}


		/// <summary>
		/// MAP シーンの終了時に呼ばれる。
		/// </summary>
		public void OnMapSceneEnd ()
		{
		}
	
        /// <summary>
        /// ターンの開始時処理
        /// </summary>
		public void OnTurnStart ()
		{
			_user.gameData.missions ++;
			// Item unlocks are rechecked every turn after the mission counter is raised.
			OnOpenCheck ();
		}

		public void OnTurnEnd ()
		{
		}

		public void OnBattle ()
		{
		}

		public void OnBattleEnd ()
		{
		}
		
		public void OnPlayerMove (int id)
		{
		}

		public void OnEnemyTurnStart ()
		{
		}

		public void OnEnemyTurnBattleEnd ()
		{
		}


		public void OnEnemyTurnEnd ()
		{
		}

		public void OnMapCheck ()
		{
		}

		public void OnMapSceneCamp ()
		{
			FunctionDataSet.Instance.partyDataF.InitHPMP ();
		}

		public void OnEndCheck (MapScene.MapScene2Events.EndState st)
		{
		}
		#region Gimmick

		public bool TargetTownCheck (bool b)
		{
			bool m = true;
			return m;
		}

		public void OnOpenCheck ()
		{
            Debug.Log(StringExtensions.Yellow("Call OnOpenCheck"));
			ItemsJunctionFunction itf = new ItemsJunctionFunction ();
			itf.ItemOpenCheck ();
		}

        public void SetMissionPhase (int n)
		{
			Debug.Log (StringExtensions.Yellow("Call SetMissionPhase"));
			_user.mapData.mapstate = UIMapState.first;
			_user.mapData.missionPhase = 0;
		}

		public void OnPlayerTrap(string op)
		{
			Debug.Log (StringExtensions.Yellow("Call OnPlayerTrap"));
			StatusJunctionFunction sjf = new StatusJunctionFunction ();
			// Bomb passes 0.25 as the first argument and poison passes 0.2 as the second; any
			// other value passes 0.1 as the first.
			switch (op) {
				case "bomb":
					sjf.SubPerHPMP (0.25, 0);
					break;
				case "poison":
					sjf.SubPerHPMP (0, 0.2);
					break;
				default:
					sjf.SubPerHPMP (0.1, 0);
					break;
			}
		}

        /// <summary>
        /// 戦闘開始時のお宝設置ギミック
        /// </summary>
		public string[] GetItemDataLottery (string dat)
		{
			// Result slots: 0 is the drawn label, 1 the item id, 2 the count, 3 the item name and
			// 4 the image; 3 and 4 stay null when no item data matches the id.
			string[] g = new string[5];
			string[] ss = new string[]{ "item1", "crest1" };
			// Difficulty 4 and 5 draw only from entries tagged item2/crest2 or item3/crest3; every
			// other difficulty uses item1/crest1.
			if (_user.gameData.difficulty == 4) {
				ss = new string[]{ "item2", "crest2" };
			}
			if (_user.gameData.difficulty == 5) {
				ss = new string[]{ "item3", "crest3" };
			}
			string m = GetParseDataLottery2 (dat, ss, '@');
			// The drawn entry has the form "label=itemId:count".
			string[] n = m.Split ('=');
			string[] imr = n [1].Split (':');
			g [0] = n [0];
			g [1] = imr [0];
			g [2] = imr [1];

			ItemsJunctionFunction itf = new ItemsJunctionFunction ();

			ItemDataSet ids = LDItemDataSet.Instance.Find(x => x.id == imr [0]);
			Debug.LogFormat ("GetItemDataLottery {0}:{1}:{2}={3}", g [0], g [1], g [2], ids);
			if (ids != null) {
				// Flags 0 and 1 add the item through AddItemDE; all other flags use AddItem.
				if (ids.flags == 0 || ids.flags == 1) {
					itf.AddItemDE (imr [0], int.Parse (imr [1]));
				} else {
					itf.AddItem (imr [0], int.Parse (imr [1]));
				}
				g [3] = ids.name;
				g [4] = ids.image;
			}
			return g;
		}

        public string GetParseDataLottery(string dat)
        {
            // Each ';'-separated entry is "value:weight", and the weight must parse as an integer.
            List<string> lImg = MapDataUtility.OptionParseSplit2(dat, ';');
            List<string> strList = new List<string>();
            List<int> ProbabilityList = new List<int>();
            for (int i = 0; i < lImg.Count; i++)
            {
                string[] strArr = lImg[i].Split(':');
                strList.Add(strArr[0]);
                ProbabilityList.Add(int.Parse(strArr[1]));
            }
            return GetDataLottery(strList, ProbabilityList);
        }

		public string GetParseDataLottery2 (string dat, string[] ta, char spl = ':')
		{
			List<string> lImg = MapDataUtility.OptionParseSplit2 (dat, ';');
			List<string> strList = new List<string> ();
			List<int> ProbabilityList = new List<int> ();
			for (int i=0;i<lImg.Count;i++) {
				for (int j = 0; j < ta.Length; j++) {
					// Keeps only entries containing one of the tags in ta; the break makes sure an
					// entry matching several tags is added once.
					if (lImg [i].Contains (ta [j])) {
						string[] strArr = lImg [i].Split (spl);
						strList.Add (strArr [0]);
						ProbabilityList.Add (int.Parse (strArr [1]));
						break;
					}
				}
			}
			return GetDataLottery (strList, ProbabilityList);
		}

		public string GetEnemyDataLottery (List<string> dat, List<float> p)
		{
			List<int> ProbabilityList = new List<int> ();
			foreach (var prob in p) {
				// Float weights are truncated, so 2.9 counts as 2.
				int _p = (int)prob;
				ProbabilityList.Add (_p);
			}
            return GetDataLottery(dat, ProbabilityList);
        }

        /// <summary>
        /// Repeats each non-empty value as many times as its weight and picks one at random, which
        /// makes the odds proportional to weight. For example, values a and b with weights 1 and 3
        /// give [a,b,b,b], so b comes up 3 times in 4. Random.Range with int arguments excludes the
        /// upper bound; if every weight is zero the list is empty and the final lookup throws.
        /// </summary>
        public string GetDataLottery(List<string> dat, List<int> p)
        {
            List<string> strList = new List<string>();
            for (int i = 0; i < dat.Count; i++) {
                if (!string.IsNullOrEmpty(dat[i])) {
                    for (int j = 0; j < p[i]; j++) {
                        strList.Add (dat[i]);
                    }
                }
            }
			int num = UnityEngine.Random.Range(0, strList.Count);
			// Joins all candidate values only for the log line.
			string m = string.Empty;
			for (int i=0;i<dat.Count;i++) {
				m = m + dat [i] + ":";
			}
			Debug.LogFormat(StringExtensions.Yellow("ret = {0} ck = {1} m = {2}"), strList[num], num, m);
            return strList[num];
        }

        /// <summary>
        /// 戦闘開始時のイベント系の敵セットギミック
        /// </summary>
		public void SetEnemyData (string n, bool ev = false)
		{
			Debug.Log (StringExtensions.Yellow(StringExtensions.Params ("SetEnemyData = {0}", n)));
			FunctionDataSet.Instance.partyDataF.CreatePartyDataEnemy (new int[] { int.Parse (n) });
			// The enemy party just created is read from index 0 of the enemy list.
			PartyData pt = _user.partys.enemy [0];
			_user.gameData.battleData.events = ev;
			// The party's stage goes into battleData.field and its field goes into
			// battleData.point.
			_user.gameData.battleData.field = pt.EnemyPartyData.stage;
			_user.gameData.battleData.point = pt.EnemyPartyData.field;
			_user.gameData.battleData.enemyData = int.Parse (n); 

			Debug.LogFormat(StringExtensions.Red("SetEnemyData({0}) = field = {1}, field = {2}, field = {3}"), n, _user.gameData.battleData.field, _user.gameData.battleData.point, _user.gameData.battleData.enemyData);
		}
		#endregion

        #region 解放関数
        /// <summary>
        /// Scans six link slots and unlocks each one that exists (link not -1) and is still locked
        /// (linkm 1). It returns true if any slot was unlocked.
        /// </summary>
        public bool SetLinkUnLockBaseItem (MapData mp)
        {
            bool flg = false;
            for (int i=0;i<6;i++) {
                if (mp.link [i] != -1 && mp.linkm[i] == 1) {
                    // マップ解放条件
                    if (mp.linkcnd [i] == 0) {
                        MapData mdl = _user.mapData.GetMapData (mp.linkvalues [i]);
                        if (mdl.dominion == DataSetDef.PLYER_DOMINION) {
                            mp.linkm [i] = 0;
                            flg = true;
                        }
                    } else if (mp.linkcnd [i] == 1) {
                        ItemData im = _user.itemData.Find (x => x.id == mp.linkvalues [i]);
                        if (im.number > 0) {
                            mp.linkm [i] = 0;
                            flg = true;
                        }
                    }
                }
            }
            return flg;
        }

        #endregion
    }
}
