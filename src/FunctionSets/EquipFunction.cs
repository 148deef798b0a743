/*
 * Handles the equipment and item screens: fitting items to unit slots and taking them off, buying,
 * selling and using stock items, and the checks and error texts shown before those actions. Each
 * item keeps two counters, max for copies owned and equips for copies fitted, and every method
 * here keeps them in step. Bulk operations work over the player's divisions or units and funnel
 * into SetEquipItem and RemoveEquipItem. The buy, sell, use and check methods all read the
 * quantity chosen through parIndex, so the checks count the same amount the matching action then
 * applies.
 */
using System.Linq;
using System.Collections.Generic;
using DataSet;
using UnityEngine;
using CoreSystem;

namespace FunctionSets
{
	public class EquipFunction : FunctionSetBase
	{
		/// <summary>
		/// Index into parVal and parStr, shared by the buy, sell, use and cost-check methods; for
		/// example, 2 means a quantity of 10.
		/// </summary>
		public int parIndex = 0;
		public int[] parVal = new int[3]{ 1, 4, 10 };
		/// <summary>
		/// Display labels matching parVal position for position.
		/// </summary>
		public string[] parStr = new string[3] { "x1", "x4", "x10" };
		
		[System.Obsolete]
		public void OnOpenCheck()
		{
			// Maps each non-empty item id to its item so the second pass can look up
			// prerequisites; Dictionary.Add throws if two items share an id.
			Dictionary<string, ItemData> dic = new Dictionary<string, ItemData> ();
			for (int i=0;i<_user.itemData.Count;i++) {
				ItemData dat = _user.itemData [i];
				if (!dat.id.IsEmpty()) {
					dic.Add (dat.id, dat);
				}
			}
			// Opens an item once the item named by its openItem is open. It is a single pass in
			// list order, so if A waits on B and B waits on C, A only opens on a later call when B
			// comes after A in the list.
			for (int i=0;i<_user.itemData.Count;i++) {
				ItemData dat = _user.itemData [i];
				if (dat.open == false) {
					if (!dat.openItem.IsEmpty()) {
						ItemData op = dic[dat.openItem];
						if (op.open == true) {
							dat.open = true;
						}
					}
				}
			}
		}

		public void SetEquipItem (UnitData ud, int equipIndex, ItemData im, bool e = false)
		{
			// The item is fitted only when its equip type matches the type the unit allows in that
			// slot; otherwise nothing changes.
			if (ud.unitDatas.equipID [equipIndex] == im.equipType.id) {
				// The old item is taken off first so its equips count is released before the new
				// one is counted.
				RemoveEquipItem (ud, equipIndex);
				EquipData ed = new EquipData ();
				ed.Set (im.dataset); 
				ud.equips[equipIndex] = ed;
				ud.SetSkillEquip (equipIndex, ed);
				ud.GetStatusRefresh (ud.dominion);
				// Passing e as true fits the item without adding to its equips count.
				if (e == false) {
					im.equips += 1;
				}
				Debug.Log (StringExtensions.Params("SetEquipItem({0},{1})", equipIndex, ud.equips[equipIndex].index));
            }
		}

		public void RemoveEquipItem (UnitData ud, int equipIndex)
		{
            Debug.Log("RemoveEquipItem    " + ud.unique + "    " + equipIndex);
            DivisionData dv = ud.DIVISION;
            // Removal happens only for a unit with no division or one whose division is enabled.
            if (dv == null || dv.enable == true)
            {
                // Slot index -1 marks an empty slot, so there is nothing to release.
                if (ud.equips[equipIndex].index != -1)
                {
                    // Finds the inventory entry by the fitted copy's index and frees one of its
                    // fitted copies.
                    ItemData im = _user.itemData.Find(x => x.index == ud.equips[equipIndex].index);
                    im.equips -= 1;
                    ud.DelSkillEquip(equipIndex);
                    // The fresh slot keeps the slot's allowed equip type so later SetEquipItem
                    // calls can still compare against it.
                    ud.equips[equipIndex] = new EquipData();
                    ud.equips[equipIndex].equipID = ud.unitDatas.equipID[equipIndex];
                    ud.GetStatusRefresh(ud.dominion);
                    Debug.Log(StringExtensions.Params("OnEjectEquip({0},{1})", equipIndex, ud.equips[equipIndex].index));
                }
            }
		}

		public void OnDropEquip (int n, UnitData ud, ItemData im)
		{
			SetEquipItem (ud, n, im, false);
		}

		public void OnEjectEquip (int n, UnitData ud)
		{
			RemoveEquipItem (ud, n);
		}

		public void OnDivisionSetEquip (DivisionData dd)
		{
			Debug.Log ("OnDivisionSetEquip");
			if (dd.IsLeader == true && dd.enable == true) {
				OnSetDivisionEquip (dd);
			}
		}

		public void OnDivisionEjectEquip (DivisionData dd)
		{
			Debug.Log ("OnDivisionEjectEquip");
			if (dd.IsLeader == true && dd.enable == true) {
				OnRejectDivisionEquip (dd);
			}
		}

		public void OnDivisionAllSetEquip ()
		{
			Debug.Log ("OnDivisionAllSetEquip");
			OnSetDivisionEquipAll ();
		}

		public void OnDivisionAllEjectEquip ()
		{
			Debug.Log ("OnDivisionAllEjectEquip");
			OnRejectDivisionEquipAll ();
		}

		/// <summary>
		/// Takes equipment off released units that belong to no division.
		/// </summary>
		public void OnXDivisionAllEjectEquip ()
		{
			Debug.Log ("OnXDivisionAllEjectEquip");
			OnRejectUnitEquipAll (true, true);
		}

		public void OnUnitAllEjectEquip ()
		{
			OnRejectUnitEquipAll (true);
		}

		#region サブ画面

		public void OnEquipBay (ItemData im)
		{
			// The requested quantity is cut to the room left under limit. For example, with
			// parIndex 2 (10), limit 25 and max 20, only 5 are bought, costing price times 5.
			int n = parVal [parIndex];
			int max = im.limit - im.max;
			if (max > 0) {
				n = n <= max ? n : max;
				int cost = im.price * n;
				im.max += n;

                // Equip type 15 is paid from resource 2 and all others from resource 3; CostCheck
                // uses the same choice.
                int ir = (im.equipType.id == 15) ? 2 : 3;
				_user.forceData.resource[ir].now -= cost;
				if (!im.material.IsEmpty ()) {
					ItemData m = _user.itemData.Find (x => x.id == im.material);
					// Each copy also uses up im.cost units of the material item.
					m.max -= im.cost * n;
				}
			}
		}

		public void OnEquipSale (ItemData im)
		{
			int n = parVal [parIndex];
			// Only copies that are not fitted can be sold. For example, max 6 with 4 fitted leaves
			// 2, so choosing x10 sells 2 and earns 2 times saleprice.
			int max = im.max - im.equips;
			if (max > 0) {
				n = n <= max ? n : max;
				im.max -= n;
                int ir = (im.equipType.id == 15) ? 2 : 3;
				_user.forceData.resource[ir].now += n * im.saleprice;
			}
		}

		public void OnEquipUse (ItemData im)
		{
			int n = parVal [parIndex];
			// Uses the same limit as selling: fitted copies cannot be consumed.
			int max = im.max - im.equips;
			if (max > 0) {
				n = n <= max ? n : max;
				im.max -= n;
				EquipUseFunction (n, im);
			} 
		}

		/// <summary>
		/// Applies a consumed item's effect n times, picked by item id, then queues a cut-in
		/// message naming the amount. Ids not in the switch change nothing here.
		/// </summary>
		public void EquipUseFunction (int n, ItemData im)
		{
			string id = im.id;
			switch (id) {
				case "E14-01":
					UserDataSet.Save.forceData.resource [0].now += 5000 * n;
					InformationCutinControl.QueueInfoNow (0, "食料 " + (5000 * n) + " を手に入れた！,2,itemresource@E14:E14-01,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-02":
					UserDataSet.Save.forceData.resource [1].now += 5000 * n;
					InformationCutinControl.QueueInfoNow (0, "魔力 " + (5000 * n) + " を手に入れた！,2,itemresource@E14:E14-02,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-03":
					UserDataSet.Save.forceData.resource [2].now += 5000 * n;
					InformationCutinControl.QueueInfoNow (0, "資材 " + (5000 * n) + " を手に入れた！,2,itemresource@E14:E14-03,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-04":
					UserDataSet.Save.forceData.resource [0].now += 25000 * n;
					InformationCutinControl.QueueInfoNow (0, "食料 " + (25000 * n) + " を手に入れた！,2,itemresource@E14:E14-04,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-05":
					UserDataSet.Save.forceData.resource [1].now += 25000 * n;
					InformationCutinControl.QueueInfoNow (0, "魔力 " + (25000 * n) + " を手に入れた！,2,itemresource@E14:E14-05,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-06":
					UserDataSet.Save.forceData.resource [2].now += 25000 * n;
					InformationCutinControl.QueueInfoNow (0, "資材 " + (25000 * n) + " を手に入れた！,2,itemresource@E14:E14-06,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-07":
					UserDataSet.Save.forceData.resource [0].now += 50000 * n;
					InformationCutinControl.QueueInfoNow (0, "食料 " + (50000 * n) + " を手に入れた！,2,itemresource@E14:E14-07,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-08":
					UserDataSet.Save.forceData.resource [1].now += 50000 * n;
					InformationCutinControl.QueueInfoNow (0, "魔力 " + (50000 * n) + " を手に入れた！,2,itemresource@E14:E14-08,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-09":
					UserDataSet.Save.forceData.resource [2].now += 50000 * n;
					InformationCutinControl.QueueInfoNow (0, "資材 " + (50000 * n) + " を手に入れた！,2,itemresource@E14:E14-09,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-10":
					AddHp (100 * n);
					InformationCutinControl.QueueInfoNow (0, "編成師団員のHPを " + (100 * n) + " 回復！,2,itemresource@E14:E14-10,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-11":
					AddExperience (500 * n);
					InformationCutinControl.QueueInfoNow (0, "全雇用ユニットの経験値を " + (500 * n) + " 獲得！,2,itemresource@E14:E14-11,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-12":
					AddHp (400 * n);
					InformationCutinControl.QueueInfoNow (0, "編成師団員のHPを " + (400 * n) + " 回復！,2,itemresource@E14:E14-12,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-13":
					AddHp (1200 * n);
					InformationCutinControl.QueueInfoNow (0, "編成師団員のHPを " + (1200 * n) + " 回復！,2,itemresource@E14:E14-13,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-14":
					AddLoyalty (-10 * n);
					InformationCutinControl.QueueInfoNow (0, "編成師団員の忠誠度が " + (10 * n) + " 下がった！,2,itemresource@E14:E14-14,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-15":
					AddLoyalty (10 * n);
					InformationCutinControl.QueueInfoNow (0, "編成師団員の忠誠度が " + (10 * n) + " 上がった！,2,itemresource@E14:E14-15,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-16":
					AddHp (4800 * n);
					InformationCutinControl.QueueInfoNow (0, "編成師団員のHPを " + (4800 * n) + " 回復！,2,itemresource@E14:E14-16,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-17":
					// Adds copies of item E15-01 to the owned count.
					UserDataSet.Save.itemData.Find (x => x.id == "E15-01").max += n;
					InformationCutinControl.QueueInfoNow (0, "無のラグナストーンを " + n + " 個手に入れた！,2,itemresource@E14:E14-17,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				case "E14-18":
					UserDataSet.Save.itemData.Find (x => x.id == "E15-01").max += 4 * n;
					InformationCutinControl.QueueInfoNow (0, "無のラグナストーンを " + (4 * n) + " 個手に入れた！,2,itemresource@E14:E14-18,effectaudio/ads01_comedy-sound_07", "cut2");
					break;
				default:
					break;
			}
		}

		public void AddHp (int val)
		{
			// Only divisions that report units through CheckUnit, and only the slots CheckUnit(j)
			// accepts, receive the change.
			for (int i=0;i<UserDataSet.Save.divisions.player.Count;i++) {
				if (UserDataSet.Save.divisions.player [i].CheckUnit () != 0) {
					for (int j=0;j<UserDataSet.Save.divisions.player[i].unit.Count;j++) {
						if (UserDataSet.Save.divisions.player[i].CheckUnit (j)) {
							UserDataSet.Save.divisions.player [i].unit [j].hp.now += val;
						}
					}
				}
			}
		}

		public void AddLoyalty (int val)
		{
			for (int i=0;i<UserDataSet.Save.divisions.player.Count;i++) {
				if (UserDataSet.Save.divisions.player [i].CheckUnit () != 0) {
					for (int j=0;j<UserDataSet.Save.divisions.player[i].unit.Count;j++) {
						if (UserDataSet.Save.divisions.player[i].CheckUnit (j)) {
							UserDataSet.Save.divisions.player [i].unit [j].loyalty += val;
							// ForcedReject runs on each unit right after its loyalty changes,
							// before the next unit is handled.
							UserDataSet.Save.divisions.player [i].unit [j].ForcedReject ();
						}
					}
				}
			}
		}

		public void AddExperience (int val)
		{
			// Unlike AddHp and AddLoyalty, this reaches every released unit, whether or not it is
			// in a division.
			for (int i=0;i<UserDataSet.Save.unitData.player.Count;i++) {
				if (UserDataSet.Save.unitData.player [i].release == 1) {
					UserDataSet.Save.unitData.player [i].levelData.exp += val;
				}
			}
		}

        /// <summary>
        /// Returns true when the chosen resource cannot pay, so true means a blocking error. The
        /// quantity is cut the same way as in OnEquipBay, so the check matches what the purchase
        /// would charge.
        /// </summary>
        public bool CostCheck (ItemData im)
        {
            int n = parVal[parIndex];
            int max = im.limit - im.max;
            n = n <= max ? n : max;
            int cost = im.price * n;

            int ir = (im.equipType.id == 15) ? 2 : 3;
            return (_user.forceData.resource[ir].now < cost);
        }

        /// <summary>
        /// Returns true when the material item has fewer copies than im.cost times the capped
        /// quantity; items with no material always pass.
        /// </summary>
        public bool MaterialCheck (ItemData im)
        {
            if (!im.material.IsEmpty ()) {
                int n = parVal [parIndex];
                int max = im.limit - im.max;
                n = n <= max ? n : max;
                ItemData m = _user.itemData.Find (x => x.id == im.material);
                return (m.max < im.cost * n);
            }
            return false;
        }

        /// <summary>
        /// True when the owned count has reached the limit, which also makes the capped buy
        /// quantity zero.
        /// </summary>
        public bool MaxCheck (ItemData im)
        {
            return im.limit == im.max;
        }

        /// <summary>
        /// True when every owned copy is fitted, leaving none to sell or use.
        /// </summary>
        public bool SaleCheck (ItemData im)
        {
            return (im.max - im.equips) == 0;
        }

        /// <summary>
        /// Checks run in order: limit, then cost, then material. The first failing check's message
        /// is returned, and an empty string means the purchase may go ahead.
        /// </summary>
        public string ErrorCheckBuy (ItemData im)
        {
            if (MaxCheck (im)) {
                return "所持上限です。";
            }
            if (CostCheck (im)) {
                return "コストが足りません。";
            }
            if (MaterialCheck (im)) {
                return "素材が足りません。";
            }
            return string.Empty;
        }

        public string ErrorCheckSale (ItemData im)
        {
            if (SaleCheck (im)) {
                return "個数が足りません。";
            }
            return string.Empty;
        }

        /// <summary>
        /// Uses the same rule as selling, since both need an unfitted copy.
        /// </summary>
        public string ErrorCheckUse (ItemData im)
        {
            if (SaleCheck (im)) {
                return "個数が足りません。";
            }
            return string.Empty;
        }

        #endregion

        #region 一括

        /// <summary>
        /// Picks, for slot n, the item of the slot's allowed type with the highest rare value that
        /// still has an unfitted copy, or null if there is none. OrderByDescending keeps list order
        /// among equal rare values.
        /// </summary>
        public ItemData GetEquipRare (UnitData ud, int n)
		{
			List<ItemData> im = _user.itemData.FindAll (x => x.equipType.id == ud.unitDatas.equipID [n] && x.max-x.equips > 0);
			im = im.OrderByDescending (x => x.rare).ToList ();
			if (im.Count > 0) {
				return im [0];
			} else {
				return null;
			}
		}

		[System.Obsolete]
		public void OnSetUnitEquipExec (UnitData ud)
		{
			ItemData it = GetEquipRare (ud, 0);
			if (it != null && string.IsNullOrEmpty(ud.equips[0].name)) {
				ud.SetEquipItem (0, it); 
			}
			it = GetEquipRare (ud, 1);
			if (it != null && string.IsNullOrEmpty(ud.equips[1].name)) {
				ud.SetEquipItem (1, it); 
			}
		}

		/// <summary>
		/// Fills only empty slots 0 and 1 of each unit the division accepts. SetEquipItem raises
		/// equips, so the next GetEquipRare call sees one fewer free copy and later units get the
		/// next best item.
		/// </summary>
		public void OnSetDivisionEquip (DivisionData dd)
		{
			if (dd.IsLeader == true && dd.enable == true) {
				List<UnitData> ud = dd.unit;
				for (int i=0;i<ud.Count;i++) {
					if (dd.CheckUnit (i) == true) {
						for (int j=0;j<2;j++) {
							ItemData it = GetEquipRare (dd.unit [i], j);
							if (it != null && ud [i].equips [j].index == -1) {
								SetEquipItem (ud [i], j, it); 
							}
						}
					}
				}
			}
		}

		public void OnSetDivisionEquipAll ()
		{
			for (int i=0;i<_user.divisions.player.Count;i++) {
				OnSetDivisionEquip (_user.divisions.player [i]);
			}
		}

		public void OnRejectUnitEquip (UnitData ud)
		{
			RemoveEquipItem (ud, 0);
			RemoveEquipItem (ud, 1);
		}

		public void OnRejectDivisionEquip (DivisionData dd)
		{
			if (dd.IsLeader == true && dd.enable == true) {
				List<UnitData> ud = dd.unit;
				for (int i=0;i<ud.Count;i++) {
					if (dd.CheckUnit (i) == true) {
						OnRejectUnitEquip (ud [i]);
					}
				}
			}
		}

		public void OnRejectDivisionEquipAll ()
		{
			for (int i=0;i<_user.divisions.player.Count;i++) {
				OnRejectDivisionEquip (_user.divisions.player [i]);
			}
		}

		/// <summary>
		/// With checkRelease false every player unit is stripped; otherwise only released units
		/// with no division or an enabled one are stripped. Adding checkNonDivision true further
		/// limits this to units with no division.
		/// </summary>
		public void OnRejectUnitEquipAll (bool checkRelease = true, bool checkNonDivision = false)
        {
			for (int j = 0; j < _user.unitData.player.Count; j++) {
				UnitData ud = _user.unitData.player [j];
				DivisionData dv = ud.DIVISION;
				if (checkRelease == false || (ud.release == 1 && (dv == null || dv.enable == true))) {
					if (checkNonDivision == false || (checkNonDivision == true && dv == null)) {
						OnRejectUnitEquip (ud);
					}
				}
			}
		}

		/// <summary>
		/// Hands the item data set to the unit's own SetEquip method.
		/// </summary>
		public void OnSetEquipUnitEquipExec (UnitData ud, int equipIndex, ItemDataSet ids)
		{
			ud.SetEquip (equipIndex, ids); 
		}

		#endregion
	}
}
