/*
 * Builds battle test data in the shared save data: a fixed or supplied player party, its equipment
 * and divisions, and enemy parties loaded from a dataset. All state is static. The party list must
 * be filled by a CreatePlayerTest overload before CreateEquip runs, because CreateEquip reads it.
 * CreateEquip is a coroutine that yields after each equip or deus entry it handles, so it must be
 * started with StartCoroutine.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CoreSystem;
using DataSet;
using FunctionDataSets;
using static BattleSystem.Selnevex.BattleSelecter;

namespace BattleSystem.Selnevex
{
    public class CreateTestData : MonoBehaviour
    {
        static List<PlayerPartyDatas> palyerPartyData;
        /// <summary>
        /// The static initializer captures whichever list the save data holds when this class is
        /// first used.
        /// </summary>
        static List<DivisionData> player = UserDataSet.Save.divisions.player;
        static List<DivisionData> partydata = new List<DivisionData>();
        /// <summary>
        /// Each entry is "memberID:location", and the part after the colon is parsed as an int. An
        /// empty entry adds a blank party entry.
        /// </summary>
        static List<string> playerID = new List<string>()
        {
            "c1000:0", "c1002:1", "c1003:2", "c1004:3"
        };
        /// <summary>
        /// Paired with playerID by index. An empty string means that member gets no equipment.
        /// </summary>
        static List<string> equipID = new List<string>()
        {
            "e4950", "e4951", "e4952", "e4953", string.Empty
        };
        /// <summary>
        /// Each entry is a '/'-separated list. Splitting an empty string yields one empty element,
        /// which CreateEquip skips.
        /// </summary>
        static List<string> deusID = new List<string>()
        {
            string.Empty,string.Empty, string.Empty, string.Empty,string.Empty
        };
        
        private static void CreatePalyerPartyData()
        {
            // Rebuilt on every call, so earlier party data is discarded.
            palyerPartyData = new List<PlayerPartyDatas>();
            for (int i = 0; i < playerID.Count; ++i)
            {
                PlayerPartyDatas _data = new PlayerPartyDatas();
                if (string.IsNullOrEmpty(playerID[i]))
                {
                    palyerPartyData.Add(_data);
                    continue;
                }

                var _mem = playerID[i].Split(':');
                _data.memberID = _mem[0];
                _data.location = int.Parse(_mem[1]);

                _data.equip = equipID[i];

                var _deus = deusID[i].Split('/');
                foreach (var deu in _deus)
                {
                    _data.deus.Add(deu);
                }

                palyerPartyData.Add(_data);
            }
        }

        private static DivisionData FindPartyDivision(string memberID)
        {
            // Matches a division by the id of its first unit. List.Find returns null when none
            // matches, which callers check with IsNull.
            return player.Find(a => a.units[0].id == memberID);
        }

        /// <summary>
        /// For each party entry, creates the equip unit from the LD dataset and adds one to its
        /// item count. It then places the unit in the member's division via SetUnit with arguments
        /// 0 and 5. After that it does the same for each deus id, then logs every player division.
        /// </summary>
        public static IEnumerator CreateEquip()
        {

            for (int i = 0; i < palyerPartyData.Count; ++i)
            {
               
                if (string.IsNullOrEmpty(palyerPartyData[i].equip) == false)
                {

                    Debug.Log("palyerPartyData[" + i + "].equip=" + palyerPartyData[i].equip);

                    var dat = FunctionDataSet.Instance.unitDataF.CreateUnitData(LDUnitDataSet.Instance.Find(a => a.id == palyerPartyData[i].equip));
                    if (dat.IsNull() == false)
                    {
                        Debug.Log("装備[" + i + "]：" + dat.id + "[" + dat.unitDatas.name + "]");

                        FunctionDataSet.Instance.itemDataF.AddNumberDE(palyerPartyData[i].equip, 1);

                        var division = FindPartyDivision(palyerPartyData[i].memberID);
                        if (division.IsNull() == false) FunctionDataSet.Instance.divisionDataF.SetUnit(division, 0, 5, dat);
                    }

                    // Yields once per non-empty equip id, even when unit creation fails.
                    yield return null;
                }

              
                // k is the next deus slot, starting at 1, and it advances only when a unit is
                // actually placed. For deus ["", "d1", "d2"], d1 goes to slot 1 and d2 to slot 2.
                for(int j=0,k=1; j < palyerPartyData[i].deus.Count; ++j)
                {
                    if(string.IsNullOrEmpty(palyerPartyData[i].deus[j]) == false)
                    { 

                        Debug.Log("palyerPartyData[" + i + "].deus[" + j + "]=" + palyerPartyData[i].deus[j]);

                        var dat = FunctionDataSet.Instance.unitDataF.CreateUnitData(LDUnitDataSet.Instance.Find(a => a.id == palyerPartyData[i].deus[j]));
                    if (dat.IsNull() == false)
                    {
                        Debug.Log("創神[" + j + "]：" + dat.id + "[" + dat.unitDatas.name + "]");
                        FunctionDataSet.Instance.itemDataF.AddNumberDE(palyerPartyData[i].deus[j], 1);

                        var division = FindPartyDivision(palyerPartyData[i].memberID);
                        if (division.IsNull() == false) FunctionDataSet.Instance.divisionDataF.SetUnit(division, 0, k++, dat);
                    }

                    yield return null;
                    }


                }

            }

            for (int i = 0; i < player.Count; ++i)
            {
                Debug.Log("["+i+"] "+player[i].unique+" / "+player[i].legion);
            }
        }


        /// <summary>
        /// Empties the saved player party first. It then assigns each listed member's division at
        /// that member's location and appends the division to partydata, which this class never
        /// clears.
        /// </summary>
        public static void CreatePlayer()
        {
            Debug.Log("プレイヤー:" + player.Count + "[" + String.Join("/", player.ConvertAll(a => a.unique).ToArray()) + "]");
            Debug.Log("前パーティ:" + UserDataSet.Save.partys.player.division.Count + "[" + String.Join("/", UserDataSet.Save.partys.player.division.ConvertAll(a => !a.IsNull() ? a.unique : "none").ToArray()) + "]");
            for (int i = 0; i < UserDataSet.Save.partys.player.division.Count; ++i)
            {
                FunctionDataSet.Instance.partyDataF.RemovePartyData(UserDataSet.Save.partys.player, UserDataSet.Save.partys.player.division[i]);
            }
            Debug.Log("後パーティ:" + UserDataSet.Save.partys.player.division.Count + "[" + String.Join("/", UserDataSet.Save.partys.player.division.ConvertAll(a => !a.IsNull() ? a.unique : "none").ToArray()) + "]");


            for (int i = 0; i < palyerPartyData.Count; ++i)
            {
                Debug.Log("プレイヤー情報[" + i + "]：" + palyerPartyData[i].memberID + " : " + palyerPartyData[i].location);
                // Entries whose member has no matching division are skipped.
                var dat = player.Find(a => a.units[0].id == palyerPartyData[i].memberID);
                if (dat.IsNull()) continue;
                FunctionDataSet.Instance.partyDataF.SetPartyData(UserDataSet.Save.partys.player, palyerPartyData[i].location, dat);
                Debug.Log("レギオン情報<" + dat.units[0].unitDatas.id + "/" + palyerPartyData[i].memberID + ">[" + i + "]：" + dat.legion + "/" + palyerPartyData[i].location);
                partydata.Add(dat);
            }

        }

        /// <summary>
        /// Uses the built-in playerID, equipID and deusID tables.
        /// </summary>
        public static void CreatePlayerTest()
        {
            CreatePalyerPartyData();
            CreatePlayer();
        }

        public static void CreatePlayerTest(List<PlayerPartyDatas> ppd)
        {
            // Stores the caller's list itself, so CreateEquip later reads that same list.
            palyerPartyData = ppd;
            CreatePlayer();
        }
        public static void CreateEnemyTest()
        {

            // Loads the enemy dataset chosen by the save's difficulty before creating enemy party
            // 0.
            LDEnemyPartyDataSet.ReadDataSet("dataset/LDEnemyPartyDataSet_" + UserDataSet.Save.gameData.difficulty);
            Debug.Log("LDEnemyPartyDataSet.Instance.Count="+ LDEnemyPartyDataSet.Instance.Count);
            FunctionDataSet.Instance.partyDataF.CreatePartyDataEnemy(0);

        }
        /// <summary>
        /// Does not load a dataset, so one must already be loaded, e.g. by the parameterless
        /// overload.
        /// </summary>
        public static void CreateEnemyTest(int n)
        {
            
            Debug.Log("LDEnemyPartyDataSet.Instance.Count=" + LDEnemyPartyDataSet.Instance.Count);
            FunctionDataSet.Instance.partyDataF.CreatePartyDataEnemy(n);

        }



        /// <summary>
        /// Logs each side's divisions: leader check, leader unique and member uniques. Divisions
        /// where CheckUnit() returns 0 are skipped.
        /// </summary>
        public static void ViewDivision(List<DivisionData> p, List<DivisionData> e)
        {
            foreach (var p_data in p)
            {
                if (p_data.CheckUnit() == 0) continue;
                Debug.Log("リーダーチェック：" + p_data.CheckUnit(p_data.leader));
                Debug.Log("自軍師団：" + p_data.unique + " [Leader" + p_data.leader + ":" + p_data.unit[p_data.leader].unique + "]");
                // Six slots start empty. Each slot index below unit.Count gets the unit's unique,
                // or "none" when CheckUnit(i) fails.
                List<string> unique = DataSetDef.SetInitialize<string>(6, string.Empty);
                for (int i = 0; i < p_data.unit.Count; ++i)
                {
                    if (p_data.CheckUnit(i))
                    {
                        unique[i] = p_data.unit[i].unique;
                    }
                    else
                    {
                        unique[i] = "none";
                    }
                }
                Debug.Log("　メンバー：" + string.Join("/", unique.ToArray()));

            }
            foreach (var e_data in e)
            {
                if (e_data.CheckUnit() == 0) continue;
                Debug.Log("リーダーチェック：" + e_data.CheckUnit(e_data.leader));
                Debug.Log("敵軍師団：" + e_data.unique + " [Leader" + e_data.leader + ":" + e_data.unit[e_data.leader].unique + "]");
                List<string> unique = DataSetDef.SetInitialize<string>(6, string.Empty);
                for (int i = 0; i < e_data.unit.Count; ++i)
                {
                    if (e_data.CheckUnit(i))
                    {
                        unique[i] = e_data.unit[i].unique;
                    }
                    else
                    {
                        unique[i] = "none";
                    }
                }
                Debug.Log("　メンバー：" + string.Join("/", unique.ToArray()));

            }

        }





    }
}
