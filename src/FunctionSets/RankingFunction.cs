/*
 * Supplies the ranking screen with the player's mission log, three game-wide counters, the first
 * battle data entry, and top-ten lists of player units ordered by their attack and strike ranking
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreSystem;
using DataSet;
using FunctionSets;

namespace FunctionSets {
    /// <summary>
    /// ランキングとのやりとり
    /// </summary>
    public class RankingFunction : FunctionSetBase {
        public RankingFunction() : base() {
        }
        public List<object> GetMissionLog() {
            // The log is copied into a new list and returned as objects, so changes to the
            // returned list leave forceData.missions untouched.
            var missionListData = new List<MissionInfo>(_user.forceData.missions);

            var ret = new List<object>();
            for (int i = 0; i < missionListData.Count; i++) {
                ret.Add(missionListData[i]);
            }

            return ret;
        }
        public Int32 GetValue0() {
            return UserDataSet.Save.gameData.chaos;
        }
        public Int32 GetValue1() {
            return UserDataSet.Save.gameData.law;
        }
        public Int32 GetValue2() {
            return UserDataSet.Save.gameData.moved;
        }

        public Int32 GetExValue0() {
            return UserDataSet.Save.gameData.missionBattleDatas[0];
        }
        public List<UnitData> GetAttackRanking() {
            var ret = new List<UnitData>();
            var v = new List<UnitData>();

            for (int i = 0; i < _user.unitData.player.Count; i++) {
                var u = _user.unitData.player[i];
                // A unit is listed only when release is 0 or more and its attack value is
                // positive.
                if ((u.release >= 0) && (u.ranking.attack > 0)) {
                    v.Add(u);
                }
            }

            // Subtracting a from b sorts in descending order. List.Sort is not stable, so units
            // with equal values may come out in either order.
            v.Sort(delegate (UnitData a, UnitData b) {
                return b.ranking.attack - a.ranking.attack;
            });

            // At most ten units are taken: with 14 candidates the first 10 are returned, and with
            // 4 all 4 are.
            for (int i = 0; i < ((v.Count <= 10) ? v.Count : 10); i++) {
                ret.Add(v[i]);
            }

            return ret;
        }
        public List<UnitData> GetStrikeRanking() {
            List<UnitData> ret = new List<UnitData>();
            List<UnitData> v = new List<UnitData>();

            for (Int32 i = 0; i < _user.unitData.player.Count; i++) {
                var u = _user.unitData.player[i];
                // The strike ranking uses the same filter, descending sort and ten-entry cap as
                // the attack ranking.
                if ((u.release >= 0) && (u.ranking.strike > 0)) {
                    v.Add(u);
                }
            }
            v.Sort(delegate (UnitData a, UnitData b) {
                return b.ranking.strike - a.ranking.strike;
            });
            for (Int32 i = 0; i < ((v.Count <= 10) ? v.Count : 10); i++) {
                ret.Add(v[i]);
            }
            return ret;
        }
    }

}
