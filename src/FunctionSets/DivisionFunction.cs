/*
 * Edits the player and enemy division rosters held in _user. Each division keeps six slots of unit
 * indexes in divs, where -1 marks an empty slot, plus a leader slot and a target mode. Moves
 * between slots first pull the unit out of any division that holds it, then place it, and end with
 * SetLeaderIntegrityAll so each leader points at an occupied slot, or is -1 when the division is
 * empty. A numbered store of six-slot snapshots lets a roster be saved with StorTempDivs and put
 * back with RestorTempDivs. Turn and map passes count down enemy reinforcements, remove wiped-out
 * divisions from enabled maps, and reset their strength.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DataSet;
using SkillConfig;
using FunctionSets;

namespace FunctionSets
{
	/// <summary>
	/// Pairs a division or a unit with a slot number num and a position pos, where -1 means not yet
	/// placed; IsDivision and IsUnit tell which reference is set.
	/// </summary>
	public class DivUnitData
	{
		public DivisionData division;
		public UnitData unit;
		public int num;
		public int pos;
		public string token;
		public bool leader;
		public int mother;
		/// <summary>
		/// Every constructor allocates two lock flags, so callers can index 0 and 1 without a null
		/// check.
		/// </summary>
		public bool[] numLock;

		public DivUnitData ()
		{
			division = null;
			unit = null;
			num = -1;
			pos = -1;
			token = string.Empty;
			leader = false;
			mother = -1;
			numLock = new bool[2];
		}

		/// <summary>
		/// Unlike the other two constructors, this one does not set mother, so it keeps the int
		/// default of 0 rather than -1.
		/// </summary>
		public DivUnitData (DivisionData dv, UnitData u, int d, int p, string t, bool l)
		{
			division = dv;
			unit = u;
			num = d;
			pos = p;
			token = t;
			leader = l;
			numLock = new bool[2];
		}

		public DivUnitData (UnitData u)
		{
			division = null;
			unit = u;
			num = -1;
			pos = -1;
			token = string.Empty;
			leader = false;
			numLock = new bool[2];
		}

		/// <summary>
		/// One-based form of num: an unplaced entry (-1) gives 0, and slot 0 gives 1.
		/// </summary>
		public int nump {
			get { return num + 1; }
		}

		public bool IsDivision {
			get { return division != null; }
		}

		public bool IsUnit {
			get { return unit != null; }
		}
	}

	public class DivisionFunction:FunctionSetBase
	{
		public string ClearDivisionDialog = "師団を解散しますか？";
		public string ClearAllDivisionDialog = "全師団を解散しますか？";

		public DivisionFunction ()
		{

		}



		/// <summary>
		/// Sets the target division.
		/// </summary>
		/// <param name="di">Di.</param>
		public void SetDivisionTarget(int di)
		{
			// Cycles the target mode through 0, 1 and 2. For example, 2 becomes 3, and the modulo
			// wraps it back to 0.
			int target =_user.divisions.player [di].target;
			++target;
			target %= 3;
			_user.divisions.player [di].target = target;
		}

		public void AllDivisionTarget(int ix)
		{
			for (int i = 0; i < _user.divisions.player.Count; i++) {
				DivisionData d = _user.divisions.player [i];
				// Divisions whose leader is -1 keep their current target.
				if (d.leader != -1) {
					d.target = ix;
				}
			}
		}

		public int[] GetDivisionCost(DivisionData dv)
		{
			// Four cost buckets indexed by each unit's pay type. Slots rejected by CheckUnit and
			// units whose pay is outside 0..3 add nothing. For example, two units of pay type 1
			// costing 5 and 7 give result[1] = 12.
			int[] result = new int[4];
			for (int j = 0; j < dv.unit.Count; j++) {
				if (!dv.CheckUnit (j)) {
					continue;
				}
				if (dv.unit [j].unitDatas.pay > -1 && dv.unit [j].unitDatas.pay <= 3) {
					result [dv.unit [j].unitDatas.pay] += dv.unit [j].Payment (0);
				}
			}
			return result;
		}

		/// <summary>
		/// Rejects the unit division.
		/// </summary>
		/// <param name="fn">Fn.guest unit index</param>
		public void RejectUnitDivision(int fn)
		{
			for (int i = 0; i < _user.divisions.player.Count; i++) {
				DivisionData fd = _user.divisions.player [i];
				// In each division, removes at most one slot: the first one where the unit index
				// equals fn and the udcList entry at that slot is the player unit list.
				for (int j = 0; j < 6; j++) {
					if (fd.divs [j] == fn && _user.unitData.udcList [j] == _user.unitData.player) {
						fd.RemovePlayerUnit (j);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Clears the division.
		/// </summary>
		/// <param name="dv">Dv.</param>
		public void ClearDivision(DivisionData dv)
		{
			for (int i = 0; i < dv.unit.Count; i++) {
				dv.RemovePlayerUnit(i);
			}
		}

		public void ClearAllDivision()
		{
			for (int i = 0; i < UserDataSet.Save.divisions.player.Count; i++) {
				DivisionData fd = UserDataSet.Save.divisions.player [i];
				// Only divisions that have a leader and for which IsPositionEnable is false are
				// disbanded.
				if(fd.IsLeader && !fd.IsPositionEnable){
					ClearDivision (fd);
				}
			}
		}

		/// <summary>
		/// Stors the temporary divs.
		/// </summary>
		/// <param name="n">TemporaryNumber.</param>
		/// <param name="d">Division Index.</param>
		public void StorTempDivs(int n, int d)
		{
			DivisionData dd = _user.divisions.player [d];
			// Copies the leader and the six slot values into snapshot n, so later edits to the
			// division leave the snapshot unchanged.
			_user.divisions.playerStor [n].leader = dd.leader;
			for (int j = 0; j < 6; j++) {
				_user.divisions.playerStor [n].divs[j] = dd.divs[j];	
			}
			Debug.Log (StringExtensions.Params ("StorTempDivs({0}) = {1}:{2}:{3}:{4}:{5}:{6}"
												,n
			                     ,_user.divisions.playerStor [n].divs [0]
			                     , _user.divisions.playerStor [n].divs [1]
			                     , _user.divisions.playerStor [n].divs [2]
			                     , _user.divisions.playerStor [n].divs [3]
			                     , _user.divisions.playerStor [n].divs [4]
			                     , _user.divisions.playerStor [n].divs [5]));
		}

		/// <summary>
		/// Restores the temporary divs.
		/// </summary>
		/// <param name="n">TemporaryNumber.</param>
		/// <param name="d">Division Index.</param>
		public void RestorTempDivs(int n, int d)
		{
			DivisionData dd = _user.divisions.player [d];
			// Restores only while IsPositionEnable is false; otherwise the division keeps its
			// current roster.
			if (!dd.IsPositionEnable) {
				// Uses two passes. The first collects stored units that still exist and are in
				// standby, pulling each out of whatever division holds it now. The second writes
				// only units that are also released (release == 1). A slot whose stored unit fails
				// a check keeps its current value; it is not cleared to -1.
				int[] newdd = new int[]{ -1, -1, -1, -1, -1, -1 };
				for (int j = 0; j < 6; j++) {
					int u = _user.divisions.playerStor [n].divs [j];
					UnitData ud = _user.unitData.player.Find(a=>a.index == u);
					if (ud != null) {
						if(ud.IsStandbyEnable){
							RejectUnitDivision (u);
							newdd[j] = u;
						}
					}
				}
				for (int j = 0; j < 6; j++) {
					if (newdd [j] != -1) {
						UnitData ud = _user.unitData.player.Find (a => a.index == newdd [j]);
						if (ud != null && ud.release == 1 && ud.IsStandbyEnable) {
							dd.divs [j] = newdd [j];
						}
					}
				}
			}
		}
			
		/// <summary>
		/// Empties snapshot n by setting its leader and all six slots to -1, the empty marker used
		/// throughout this file.
		/// </summary>
		public void ResetTempDivs(int n){
			Debug.Log (StringExtensions.Field ("ResetTempDivs", n));
			_user.divisions.playerStor [n].leader = -1;
			for(int j = 0 ; j < 6; j++){
				_user.divisions.playerStor [n].divs[j] = -1;	
			}
		}


		public void SetLeaderIntegrity(DivisionData dv)
		{
			if (dv != null) {
				// Six empty slots of -1 sum to -6, which marks a fully empty division.
				int nums = dv.divs [0] + dv.divs [1] + dv.divs [2] + dv.divs [3] + dv.divs [4] + dv.divs [5];
				if (nums == -6) {			//全滅の場合
					dv.leader = -1;
				} else if (dv.leader == -1) {	//段、手動で外したとき
					// When the leader was cleared by hand, the first occupied slot becomes leader
					// and assist positions are recomputed from it.
					dv.leader = LeaderFindSet (dv.divs.ToArray ());//ラスト配置した時に配置可能と判定するため指揮官を再登録
					dv.SetAssistUnitPosition (dv.leader);
				} else if (dv.divs [dv.leader] == -1) {
					// A leader that points at a now-empty slot moves to the first occupied slot;
					// assist positions are not recomputed on this path.
					dv.leader = LeaderFindSet (dv.divs.ToArray ());//ラスト配置した時に配置可能と判定するため指揮官を再登録
				}
			}
		}
		public void SetLeaderIntegrityAll()
		{
			for (int i = 0; i < _user.divisions.player.Count; i++) {
				DivisionData dv = _user.divisions.player [i];
				SetLeaderIntegrity (dv);
			}
		}

		/// <summary>
		/// Returns the lowest slot index that holds a unit, or -1 when all six are empty. For
		/// example, {-1, -1, 7, 3, -1, -1} gives 2.
		/// </summary>
		public int LeaderFindSet(int[] d){
			int lead = -1;
			for(int j = 0 ; j < 6 ; j++){
				if(d [j] != -1){
					lead = j;
					break;
				}
			}
			return lead;
		}

		/// <summary>
		/// Adds the player division.
		/// 「収容」の中から1
		/// </summary>
		/// <param name="dds">指揮官の種類.</param>
		public void AddPlayerDivision(DivisionDataSet dds)
		{
			for (int i = 0; i < _user.divisions.player.Count; i++) {
				// Reuses the first division whose CheckUnit() is 0 and writes its list position
				// into index. At most one division is filled per call, and nothing happens when
				// none qualifies.
				if (_user.divisions.player [i].CheckUnit () == 0) {
					string temp = _user.divisions.player [i].unique;
					_user.divisions.CreateDivisionDataTest (_user.divisions.player [i], dds);
					_user.divisions.player [i].index = i;
					break;
				}
			}
		}
		/// <summary>
		//* Sets the unit division.
		/// </summary>
		/// <param name="fn">Fn.</param>
		/// <param name="td">Td.</param>
		/// <param name="tn">Tn.</param>
		public void SetUnitDivision(int fn, int td, int tn)
		{
			//整合化処理
			RejectUnitDivision (fn);
			//セット
			DivisionData d = _user.divisions.player [td];
			// Removing fn from every division beforehand keeps the unit in a single slot. Leader
			// repair then runs over all divisions, because that removal may have emptied another
			// division's leader slot.
			d.SetUnit (tn, fn);
			SetLeaderIntegrityAll ();
		}

		/// <summary>
		/// Sets the division.
		/// </summary>
		/// <param name="fd">Fd.</param>
		/// <param name="fn">Fn.</param>
		/// <param name="td">Td.</param>
		/// <param name="tn">Tn.</param>
		public void SetDivision(int fd, int fn, int td, int tn)
		{
			 
            Debug.Log(StringExtensions.Params("fd={0} fn={1} td={2} tn={3}", fd, fn, td, tn));

            DivisionData fdv = _user.divisions.player [fd];
			DivisionData tdv = _user.divisions.player [td];
			// Both slot values are read before any removal, so the cross-division swap can still
			// write them back after RemovePlayerUnit clears the slots.
			int tmp_f = fdv.divs [fn];
			int tmp_t = tdv.divs [tn];
			if (fd == td) {
				//交換
				tdv.ExchangeUnit (fn, tn);
			} else {
				//解除
				fdv.RemovePlayerUnit (fn);
				tdv.RemovePlayerUnit (tn);
				//付与
				tdv.SetUnit (tn, tmp_f);
				fdv.SetUnit (fn, tmp_t);
			}
			SetLeaderIntegrityAll ();
		}


		public void ExchangeDivisions(int fd, int td)
		{
			DivisionData fot = _user.divisions.player [fd];
			DivisionData tov = _user.divisions.player [td];

            // The index fields are swapped along with the list entries, so each index value stays
            // with its list position rather than with the object.
            int tmpindex = tov.index;
            tov.index = fot.index;
            fot.index = tmpindex;

			_user.divisions.player [fd] = tov;
			_user.divisions.player [td] = fot;
		}

		/// <summary>
		/// 非表示のDivisionをUnlockする。
		/// </summary>
		/// <param name="d">If set to <c>true</c> d.</param>
		public void UnLockDivision(bool b)
		{
			Debug.Log ("UnLockDivision = " + b);
			for (int i = 0; i < _user.divisions.player.Count; i++) {
				// Sets enable on every player division; the overloads below do the same for enemy
				// divisions or for a single division.
				_user.divisions.player [i].enable = b;
			}
		}

		/// <summary>
		/// 非表示のDivisionをUnlockする。
		/// </summary>
		/// <param name="d">If set to <c>true</c> d.</param>
		public void UnLockDivisionEnemy(bool b)
		{
			for (int i = 0; i < _user.divisions.enemy.Count; i++) {
				_user.divisions.enemy [i].enable = b;
			}
		}

		/// <summary>
		/// 非表示のDivisionをUnlockする。
		/// </summary>
		/// <param name="d">If set to <c>true</c> d.</param>
		public void UnLockDivision(DivisionData d, bool b)
		{
			d.enable = b;
		}

		/// <summary>
		/// Removes the div.
		/// </summary>
		/// <param name="ud">Ud.</param>
		public void RemoveUnit(UnitData ud)
		{
			if (ud == null) {
				return;
			}
			//師団からの削除
			if (0 <= ud.division) {
				// ud.division is used as a list position into the player divisions, and
				// ud.location as the slot. A negative division skips the removal, but release
				// still becomes 2.
				DivisionData div = _user.divisions.player [ud.division];
				if (div != null) {
					div.RemovePlayerUnit (ud.location);
				}
			}
			//ステータスの変更
			ud.release = 2;//取り除くもコスト発生で変更
		}

		/// <summary>
		/// Ons the turn end proc.
		/// </summary>
		public void OnTurnEndProc()
		{
			//敵師団 引数付きで書き換え
			for (int i = 0; i < _user.divisions.enemy.Count; i++) {
				DivisionData d = _user.divisions.enemy [i];
				// Only enemy divisions not on a position count down, and the counter stops at 0.
				if (!d.IsPosition && d.reinforcements > 0) {
					d.reinforcements--;
				}
			}
		}



		/// <summary>
		/// 現在の師団の状態（残存）で戦況を大幅に変更された場合いち早く現在の戦局状態を更新する必要があります。
		/// </summary>
		public void OnMapCheckProc()
		{
			List<MapData> maptmp = _user.mapData.GetEnable ();
			for (int i = 0; i < _user.divisions.player.Count; i++) {
				DivisionData d = _user.divisions.player [i];
				// A division whose CheckAlive() is 0 is removed from every enabled map. Player
				// divisions then get HP1All; enemy divisions are fully restored and get their
				// reinforcement count back from enemyDivision.
				if (d.CheckAlive () == 0) {
					for (int j = 0; j < maptmp.Count; j++) {
						maptmp [j].CorpsRemove (d);
					}
					d.HP1All ();
				}
			}
			for (int i = 0; i < _user.divisions.enemy.Count; i++) {
				DivisionData d = _user.divisions.enemy [i];
				if (d.CheckAlive () == 0) {
					for (int j = 0; j < maptmp.Count; j++) {
						maptmp [j].CorpsRemove (d);
					}
					d.FullAll ();
					d.reinforcements = d.enemyDivision.reinforcements;
				}
			}
		}


		/// <summary>
		/// Turns the recovery force.
		/// スタートアップ、家具作戦
		/// </summary>
		public void TurnRecoveryForce()
		{
			for (int i = 0; i < _user.divisions.player.Count; i++) {
				// Only divisions with a position above DataSetDef.NONINDEX recover, for both the
				// player and the enemy side.
				if (_user.divisions.player [i].position > DataSetDef.NONINDEX) {
					_user.divisions.player [i].TurnRecoveryForce ();
				}
			}
			for (int i = 0; i < _user.divisions.enemy.Count; i++) {
				if (_user.divisions.enemy [i].position > DataSetDef.NONINDEX) {
					_user.divisions.enemy [i].TurnRecoveryForce ();
				}
			}
		}

        /// <summary>
        /// HPバトルマックスリセット
        /// </summary>
        public void ClearHPBattleMaxAll()
        {
            //指揮官
            for (int i = 0; i < UserDataSet.Save.unitData.player.Count; i++)
            {
                UnitData u = UserDataSet.Save.unitData.player[i];
                // Skips entries whose index is at or below NONINDEX or whose release is negative.
                if (u.index > DataSetDef.NONINDEX && u.release > -1)
                {
                    u.hp.ClearBattleMax();
                }
            }
        }
    }
}
