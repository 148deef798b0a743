/*
 * Computes the experience and level curve and the derived combat figures of divisions: status,
 * HP/MP, resistances and attributes. Unit skills and party skills fill coefficient, buff and
 * debuff work fields, and the Refresh methods rebuild them. The CalcStatus methods then sum the
 * units of a division, scale by 1000-based rates and clamp through the Limit helpers. Player
 * divisions use item and proficiency bonuses, while enemy divisions are scaled by save-game
 * difficulty values. Refresh steps must run before the calculations that read their work fields.
 */
namespace FunctionDataSets
{
	public class CalcStatusFunction : FunctionDataSetBase
	{
		/// <summary>
		/// Packs a division's current figures into a flat list in the fixed order pow, def, tec,
		/// mnd, max HP, max MP, current HP, current MP (eight entries), so callers index by
		/// position.
		/// </summary>
		public System.Collections.Generic.List<int> GetStatus(DataSet.DivisionData dd)
		{
			System.Collections.Generic.List<int> status = new System.Collections.Generic.List<int>();
			status.Add(dd.status.pow);
			status.Add(dd.status.def);
			status.Add(dd.status.tec);
			status.Add(dd.status.mnd);
			status.Add(dd.hp.max);
			status.Add(dd.mp.max);
			status.Add(dd.hp.now);
			status.Add(dd.mp.now);
			return status;
		}

		/// <summary>
		/// Six entries from one unit's status slot sidx, in the order pow, def, tec, mnd, hp, mp;
		/// sidx 0 is the base slot built by RefreshStatusBaseUnit and 1 is the battle slot written
		/// by CalcStatusBattle/CalcStatusBattleEnemy.
		/// </summary>
		public System.Collections.Generic.List<int> GetStatus(DataSet.UnitData ud, int sidx)
		{
			System.Collections.Generic.List<int> status = new System.Collections.Generic.List<int>();
			status.Add(ud.statusList[sidx].pow);
			status.Add(ud.statusList[sidx].def);
			status.Add(ud.statusList[sidx].tec);
			status.Add(ud.statusList[sidx].mnd);
			status.Add(ud.statusList[sidx].hp);
			status.Add(ud.statusList[sidx].mp);
			return status;
		}

		/// <summary>
		/// Looks up the rank bracket of dat and stores the experience of that bracket's growth
		/// level into dat.growth.
		/// </summary>
		public int SetGrowth(DataSet.LevelData dat)
		{
			return SetGrowth(dat, GetRankIndex(dat));
		}

		public int SetGrowth(DataSet.LevelData dat, int rankIndex)
		{
			// A rank index outside the growth-level table, including -1 from an empty rank table,
			// yields growth 0; otherwise the table entry is a level, converted to its base
			// experience by GetExp.
			int growth = (rankIndex <= -1 || rankIndex >= DataSetDef.LIST_UNITDATASET_GROWTHLEVEL.Count) ? 0 : GetExp(DataSetDef.LIST_UNITDATASET_GROWTHLEVEL[rankIndex]);
			dat.growth = growth;
			return growth;
		}

		/// <summary>
		/// Scans rank thresholds from the highest index down and returns the first index whose
		/// threshold dat.rank reaches; index 0 is never tested, so it is the fallback when no
		/// higher threshold matches, and an empty table gives -1.
		/// </summary>
		public int GetRankIndex(DataSet.LevelData dat)
		{
			int index = DataSetDef.LIST_UNITDATASET_RANK.Count - 1;
			for (; index > 0; index--)
			{
				if (dat.rank >= DataSetDef.LIST_UNITDATASET_RANK[index])
				{
					break;
				}
			}
			return index;
		}

		/// <summary>
		/// Inverse of GetExp: level = floor(sqrt(ex / coeff)) + 1, clamped to the level range. The
		/// division is integer, so ex = 4*coeff gives sqrt 4 = 2 and level 3, while 8*coeff gives
		/// sqrt 8 ≈ 2.83 and still level 3.
		/// </summary>
		public int GetLevel(int ex)
		{
			DOUBLE value = (DOUBLE)(float)(ex / ExtraConstants.LEVELUP_COEFFICIENT);
			int level = (int)value.Sqrt + 1;
			level = System.Math.Min(DataSetDef.MAX_LEVELDATA_LEVEL, System.Math.Max(DataSetDef.MIN_LEVELDATA_LEVEL, level));
			return level;
		}

		/// <summary>
		/// Difficulty 0 or below returns the level unchanged; otherwise the extra levels come from
		/// ADDLEVEL indexed by difficulty2, not by difficulty.
		/// </summary>
		public int GetLevelEnemy(int lv)
		{
			return UserDataSet.Save.gameData.difficulty <= 0 ? lv : lv + ExtraConstants.ADDLEVEL[UserDataSet.Save.gameData.difficulty2];
		}

		/// <summary>
		/// ((lv-2)*lv+1) equals (lv-1)², so the base experience of a level is (lv-1)² * coeff:
		/// level 1 gives 0, level 2 gives coeff, level 4 gives 9*coeff. Levels at or below 0 or
		/// above the maximum return 0.
		/// </summary>
		public int GetExp(int lv)
		{
			int exp = (lv <= 0 || lv > DataSetDef.MAX_LEVELDATA_LEVEL) ? 0 : ((lv - 2) * lv + 1) * ExtraConstants.LEVELUP_COEFFICIENT;
			return exp;
		}

		public int SetExp(DataSet.LevelData dat, int lv)
		{
			return dat.SetExp(lv);
		}

		/// <summary>
		/// Sets both growth and exp to the base experience of lv, so the unit sits exactly at the
		/// start of that level.
		/// </summary>
		public int SetGrowthExp(DataSet.LevelData dat, int lv)
		{
			dat.growth = GetExp(lv);
			dat.exp = dat.growth;
			return dat.exp;
		}

		/// <summary>
		/// n² - (n-1)² = 2n-1, which is GetExp(n+1) - GetExp(n): at level 3 this is 5*coeff (9c -
		/// 4c). At the maximum level it returns 0, which NowExpPer treats as no progress.
		/// </summary>
		public int Exp2NextLevel(int nowLevel)
		{
			return nowLevel >= DataSetDef.MAX_LEVELDATA_LEVEL ? 0 : (nowLevel * nowLevel - (nowLevel - 1) * (nowLevel - 1)) * ExtraConstants.LEVELUP_COEFFICIENT;
		}

		public int NowExpPer(DataSet.LevelData dat)
		{
			return NowExpPer(dat.exp, dat.level);
		}

		/// <summary>
		/// Progress through the current level, scaled by RATE1000: (exp - base exp of level) *
		/// RATE1000 / span to the next level; the 0 guard covers the maximum level.
		/// </summary>
		private int NowExpPer(int checkExp, int nowLevel)
		{
			int levelExp = GetExp(nowLevel);
			int nextExp = Exp2NextLevel(nowLevel);
			int gained = checkExp - levelExp;
			return nextExp <= 0 ? 0 : gained * DataSetDef.RATE1000 / nextExp;
		}

		/// <summary>
		/// Projects progress after gaining addExp as whole levels times RATE1000 plus the fraction
		/// of the last level reached. Example with coeff c: level 2, exp c, addExp 5c gives total
		/// 6c; 6c ≥ GetExp(3)=4c adds one RATE1000, 6c &lt; GetExp(4)=9c stops with step 2, then
		/// NowExpPer(6c, 3) adds (6c-4c)*RATE1000/5c, so the result is 1.4 × RATE1000.
		/// </summary>
		public int CalcExpPer(DataSet.LevelData dat, int addExp)
		{
			int per = 0;
			int step = 1;
			for (; dat.level + step <= DataSetDef.MAX_LEVELDATA_LEVEL; step++)
			{
				if (dat.exp + addExp < GetExp(dat.level + step))
				{
					break;
				}
				per += DataSetDef.RATE1000;
			}
			// If the loop ran out at the maximum level, level + step - 1 is the maximum level,
			// whose span is 0, so no fraction is added.
			per += NowExpPer(dat.exp + addExp, dat.level + step - 1);
			return per;
		}

		/// <summary>
		/// Party-level skill results are rebuilt for each party before its divisions are
		/// calculated, because CalcStatusBase reads party-derived work values. This overload
		/// defaults to allFlg false, the single-party overload to true.
		/// </summary>
		public void CalcPartyStatus(System.Collections.Generic.List<DataSet.PartyData> pd, bool allFlg = false, bool setNowFlg = true, bool refreshFlg = false, bool battleFlg = false)
		{
			for (int i = 0; i < pd.Count; i++)
			{
				RefreshStatusParty(pd[i]);
				CalcPartyStatus(pd[i], allFlg, setNowFlg, refreshFlg, battleFlg);
			}
		}

		public void CalcPartyStatus(DataSet.PartyData pd, bool flgAll = true, bool setNowFlg = true, bool refreshFlg = false, bool battleFlg = false)
		{
			DataSet.PartyDataControl partys = _user.partys;
			// A party with no EnemyPartyData is treated as the player side (0); its division
			// indexes come from the user's party control for that side.
			int side = pd.EnemyPartyData == null ? 0 : 1;
			System.Collections.Generic.List<int> divIndexes = partys.GetDivsIndexAll(side, flgAll);
			if (pd.EnemyPartyData == null)
			{
				for (int i = 0; i < divIndexes.Count; i++)
				{
					DataSet.DivisionData div = pd.division[divIndexes[i]];
					// Only divisions whose leader slot holds a unit with a real index are
					// calculated; empty divisions keep their previous figures.
					if (div.units[0] != null && div.units[0].index > DataSetDef.NONINDEX)
					{
						CalcStatusBase(div, setNowFlg, refreshFlg, battleFlg);
						if (battleFlg)
						{
							CalcStatusBattle(div, setNowFlg, refreshFlg);
						}
					}
				}
			}
			else
			{
				for (int i = 0; i < divIndexes.Count; i++)
				{
					DataSet.DivisionData div = pd.division[divIndexes[i]];
					if (div.units[0] != null && div.units[0].index > DataSetDef.NONINDEX)
					{
						CalcStatusBattleEnemy(div, setNowFlg);
					}
				}
			}
		}

		/// <summary>
		/// Status of a division is built from the sum over its units: base status plus flat
		/// coefficients and party values, multiplied by (1000 + AC + AC2 coefficients)/1000, then
		/// by (1000 + total proficiency/10)/1000, then clamped. Example: base pow 200 plus flat 20,
		/// AC 100 and AC2 50 give rate 1150, 220*1150/1000 = 253; proficiency 300 gives 1030,
		/// 253*1030/1000 = 260 after integer truncation.
		/// </summary>
		public void CalcStatusBase(DataSet.DivisionData dd, bool setNowFlg = true, bool refreshFlg = false, bool battleFlg = false)
		{
			dd.status.InitAD();
			int proficiency = 0;
			DataSet.AbilityBase statusTotal = new DataSet.AbilityBase();
			DataSet.AbilityBase coeffTotal = new DataSet.AbilityBase();
			DataSet.AbilityBase coeffACTotal = new DataSet.AbilityBase();
			DataSet.AbilityBase coeffAC2Total = new DataSet.AbilityBase();
			// With refreshFlg each unit's base slot and skill coefficients are rebuilt first,
			// including level growth, so the sums below read fresh values.
			if (refreshFlg)
			{
				for (int i = 0; i < DataSetDef.DIVISIONDATA_UNIT; i++)
				{
					if (dd.units[i] != null)
					{
						RefreshStatusBaseUnit(dd.units[i], true, battleFlg);
					}
				}
			}
			for (int i = 0; i < DataSetDef.DIVISIONDATA_UNIT; i++)
			{
				if (dd.units[i] != null)
				{
					statusTotal.Add(dd.units[i].statusList[0]);
					coeffTotal.Add(dd.units[i].work.statusCoeff);
					coeffACTotal.Add(dd.units[i].work.statusCoeffAC);
					coeffAC2Total.Add(dd.units[i].work.statusCoeffAC2);
					coeffTotal.Add(dd.units[i].work.statusParty);
					proficiency += dd.units[i].proficiency;
				}
			}
			// Only the multiplicative AC totals are clamped here, after summing all units, so the
			// limits apply to the division total rather than to each unit.
			LimitStatusCoeffAC(coeffACTotal);
			LimitStatusCoeffAC(coeffAC2Total);
			DataSet.AbilityBase rate = new DataSet.AbilityBase(coeffACTotal);
			rate.Add(coeffAC2Total);
			rate.Add(1000, 1000, 1000, 1000, 1000, 1000);
			statusTotal.Add(coeffTotal);
			statusTotal.Mul(rate);
			statusTotal.Div(1000, 1000, 1000, 1000, 1000, 1000);
			proficiency /= 10;
			proficiency += 1000;
			statusTotal.Mul(proficiency, proficiency, proficiency, proficiency, proficiency, proficiency);
			statusTotal.Div(1000, 1000, 1000, 1000, 1000, 1000);
			// Clamps the final totals; a non-zero dominion lifts the upper cap on HP and MP.
			LimitStatusBase(dd.dominion, statusTotal);
			dd.status.Set((DataSet.AbilityData)statusTotal);
			// setNowFlg refills current HP/MP to the new maximum; otherwise only the maximums
			// change and current values are kept.
			if (setNowFlg)
			{
				dd.hp.Set(statusTotal.hp, statusTotal.hp);
				dd.mp.Set(statusTotal.mp, statusTotal.mp);
			}
			else
			{
				dd.hp.SetMax(statusTotal.hp);
				dd.mp.SetMax(statusTotal.mp);
			}
			// Player divisions get item and proficiency based resistances and attributes; others
			// get the difficulty-scaled enemy versions.
			if (dd.PLAYER)
			{
				FunctionDataSet.Instance.calcStatusF.CalcResist(dd);
				FunctionDataSet.Instance.calcStatusF.CalcAttribute(dd);
			}
			else
			{
				FunctionDataSet.Instance.calcStatusF.CalcAttributeEnemy(dd);
				FunctionDataSet.Instance.calcStatusF.CalcResistEnemy(dd);
			}
		}

		/// <summary>
		/// Battle status: rebuild the leader's battle rate, run the base pass with battleFlg, then
		/// scale the division status and max HP/MP by the leader's statusRate/1000 and by
		/// StatusRate()/1000. The result goes into the leader's status slot 1 and becomes the
		/// division's status and maximums; current HP/MP are not refilled here.
		/// </summary>
		public void CalcStatusBattle(DataSet.DivisionData dd, bool setNowFlg = true, bool refreshFlg = false)
		{
			dd.status.InitAD();
			// Must precede the multiplication below, which reads the leader's work.statusRate.
			RefreshBattleStatusUnit(dd);
			for (int i = 0; i < DataSetDef.DIVISIONDATA_UNIT; i++)
			{
				if (dd.units[i] != null)
				{
					CalcStatusBase(dd, setNowFlg, refreshFlg, true);
				}
			}
			dd.units[0].statusList[1].Init();
			DataSet.AbilityBase status = new DataSet.AbilityBase();
			((DataSet.AbilityData)status).Add(dd.status);
			// HP and MP are taken from the division's maximums rather than from the status copy so
			// the battle rate scales the maximums.
			status.hp = dd.hp.max;
			status.mp = dd.mp.max;
			status.Mul(dd.units[0].work.statusRate);
			status.Div(1000, 1000, 1000, 1000, 1000, 1000);
			int rate = StatusRate();
			status.Mul(rate, rate, rate, rate, rate, rate);
			status.Div(1000, 1000, 1000, 1000, 1000, 1000);
			dd.units[0].statusList[1].Init();
			dd.units[0].statusList[1].Add(status);
			LimitStatusBattle(dd.dominion, dd.units[0].statusList[1]);
			dd.status.Set((DataSet.AbilityData)status);
			dd.hp.SetMax(status.hp);
			dd.mp.SetMax(status.mp);
		}

		/// <summary>
		/// difficulty + difficulty2 - 1, floored at 0: difficulty 1 and difficulty2 2 give 2, both
		/// 0 give 0.
		/// </summary>
		private int CalcEnemyDifficultyAdd()
		{
			int value = UserDataSet.Save.gameData.difficulty + 1 + UserDataSet.Save.gameData.difficulty2 - 2;
			return value <= 0 ? 0 : value;
		}

		/// <summary>
		/// difficulty2² - 2, floored at 0: difficulty2 1 or 0 gives 0, difficulty2 2 gives 2, 3
		/// gives 7.
		/// </summary>
		private int CalcEnemyDifficultyMul()
		{
			int value = UserDataSet.Save.gameData.difficulty2 * UserDataSet.Save.gameData.difficulty2 - 2;
			return value <= 0 ? 0 : value;
		}

		/// <summary>
		/// Flat enemy bonus: difficulty steps times a per-step amount plus a balance offset,
		/// clamped to the balance range.
		/// </summary>
		private int CalcEnemyCoeffAdd(int addVal)
		{
			int value = addVal * ExtraConstants.VAL_ABILITY_DIFFICULTY_ADD + ExtraConstants.VAL_ABILITY_BALANCE_ADD;
			return System.Math.Min(ExtraConstants.MAX_ABILITY_BALANCE_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_BALANCE_COEFF, value));
		}

		/// <summary>
		/// 1000-based enemy multiplier that is never allowed below 1000, so difficulty can only
		/// raise enemy status.
		/// </summary>
		private int CalcEnemyCoeffMul(int mulVal)
		{
			int value = 1000 + mulVal * ExtraConstants.VAL_ABILITY_DIFFICULTY_MULT + ExtraConstants.VAL_ABILITY_BALANCE_MULT;
			return value <= 1000 ? 1000 : value;
		}

		private int CalcEnemyResistCoeffAdd(int addVal)
		{
			int value = addVal * ExtraConstants.VAL_RESIST_DIFFICULTY_ADD + ExtraConstants.VAL_RESIST_BALANCE_ADD;
			return LimitResistAdd(value);
		}

		/// <summary>
		/// Unlike the status multiplier, the resist and attribute multipliers may fall below 1000
		/// and are only floored at 1.
		/// </summary>
		private int CalcEnemyResistCoeffMul(int mulVal)
		{
			int value = 1000 + mulVal * ExtraConstants.VAL_RESIST_DIFFICULTY_MULT + ExtraConstants.VAL_RESIST_BALANCE_MULT;
			return value <= 1 ? 1 : value;
		}

		private int CalcEnemyAttributeCoeffAdd(int addVal)
		{
			int value = addVal * ExtraConstants.VAL_ATTRIBUTE_DIFFICULTY_ADD + ExtraConstants.VAL_ATTRIBUTE_BALANCE_ADD;
			return LimitAttributeAdd(value);
		}

		private int CalcEnemyAttributeCoeffMul(int mulVal)
		{
			int value = 1000 + mulVal * ExtraConstants.VAL_ATTRIBUTE_DIFFICULTY_MULT + ExtraConstants.VAL_ATTRIBUTE_BALANCE_MULT;
			return value <= 1 ? 1 : value;
		}

		/// <summary>
		/// Enemy divisions use only the leader: (leader base status + coeffAdd) scaled by
		/// coeffMul/1000, clamped, then scaled by the leader's statusRate/1000. Example: pow 300,
		/// coeffAdd 20, coeffMul 1200 give 320*1200/1000 = 384 before the rate.
		/// </summary>
		public void CalcStatusBattleEnemy(DataSet.DivisionData dd, bool setNowFlg = true)
		{
			int addVal = CalcEnemyDifficultyAdd();
			int mulVal = CalcEnemyDifficultyMul();
			int coeffAdd = CalcEnemyCoeffAdd(addVal);
			int coeffMul = CalcEnemyCoeffMul(mulVal);
			dd.status.InitAD();
			// The leader's base slot and skills are rebuilt with level growth in battle mode
			// before its battle rate is refreshed from those skills.
			RefreshStatusBaseUnit(dd.units[0], true, true);
			RefreshBattleStatusUnit(dd);
			DataSet.AbilityBase status = new DataSet.AbilityBase();
			status.Add(dd.units[0].statusList[0]);
			status.Add(coeffAdd, coeffAdd, coeffAdd, coeffAdd, coeffAdd, coeffAdd);
			status.MulDiv(coeffMul, coeffMul, coeffMul, coeffMul, coeffMul, coeffMul, 1000, 1000, 1000, 1000, 1000, 1000);
			// The clamp happens before statusRate is applied, so buffs and debuffs can take the
			// final value outside the base limits.
			LimitStatusBase(dd.dominion, status);
			status.Mul(dd.units[0].work.statusRate);
			status.Div(1000, 1000, 1000, 1000, 1000, 1000);
			dd.units[0].statusList[1] = status;
			dd.status.Set((DataSet.AbilityData)status);
			if (setNowFlg)
			{
				dd.hp.Set(status.hp, status.hp);
				dd.mp.Set(status.mp, status.mp);
			}
			else
			{
				dd.hp.SetMax(status.hp);
				dd.mp.SetMax(status.mp);
			}
			FunctionDataSet.Instance.calcStatusF.CalcResistEnemy(dd);
			FunctionDataSet.Instance.calcStatusF.CalcAttributeEnemy(dd);
		}

		/// <summary>
		/// Starts from the neutral 1000 and only passes through LimitRate, so the result is 1000
		/// unless the rate limits exclude it.
		/// </summary>
		private int StatusRate()
		{
			int rate = 1000;
			return LimitRate(rate);
		}

		/// <summary>
		/// Each present unit adds its own resistances, its per-element CalcAD value, the CalcAD012
		/// value added to every element, and the item resistances. Item values are added once per
		/// present unit, and the leader's proficiency bonus is added to every entry at the end.
		/// </summary>
		public void CalcResist(DataSet.DivisionData dd)
		{
			dd.ClearResist();
			// Without item data a zero list of UNITDATASET_RESIST entries stands in, so the
			// indexing below still works.
			System.Collections.Generic.List<int> itemResist = _user.itemData == null ? DataSetDef.SetInitialize<int>(DataSetDef.UNITDATASET_RESIST, 0) : _user.itemData.GetItemValueResist();
			for (int i = 0; i < DataSetDef.DIVISIONDATASET_UNITS; i++)
			{
				DataSet.UnitData unit = dd.units[i];
				if (unit != null)
				{
					// Elements 0-10 are written by fixed index, so dd.resist and the unit lists
					// need at least 11 entries.
					dd.resist[0] += unit.unitDatas.resist[0] + unit.work.CalcAD001[0] + unit.work.CalcAD012[0] + itemResist[0];
					dd.resist[1] += unit.unitDatas.resist[1] + unit.work.CalcAD002[0] + unit.work.CalcAD012[0] + itemResist[1];
					dd.resist[2] += unit.unitDatas.resist[2] + unit.work.CalcAD003[0] + unit.work.CalcAD012[0] + itemResist[2];
					dd.resist[3] += unit.unitDatas.resist[3] + unit.work.CalcAD004[0] + unit.work.CalcAD012[0] + itemResist[3];
					dd.resist[4] += unit.unitDatas.resist[4] + unit.work.CalcAD005[0] + unit.work.CalcAD012[0] + itemResist[4];
					dd.resist[5] += unit.unitDatas.resist[5] + unit.work.CalcAD006[0] + unit.work.CalcAD012[0] + itemResist[5];
					dd.resist[6] += unit.unitDatas.resist[6] + unit.work.CalcAD007[0] + unit.work.CalcAD012[0] + itemResist[6];
					dd.resist[7] += unit.unitDatas.resist[7] + unit.work.CalcAD008[0] + unit.work.CalcAD012[0] + itemResist[7];
					dd.resist[8] += unit.unitDatas.resist[8] + unit.work.CalcAD009[0] + unit.work.CalcAD012[0] + itemResist[8];
					dd.resist[9] += unit.unitDatas.resist[9] + unit.work.CalcAD010[0] + unit.work.CalcAD012[0] + itemResist[9];
					dd.resist[10] += unit.unitDatas.resist[10] + unit.work.CalcAD011[0] + unit.work.CalcAD012[0] + itemResist[10];
				}
			}
			for (int i = 0; i < dd.resist.Count; i++)
			{
				// Reads units[0] unconditionally; callers only reach this for divisions with a
				// leader.
				dd.resist[i] += dd.units[0].proficiency / ExtraConstants.RATE_RESIST_PROFICIENCY;
			}
		}

		/// <summary>
		/// Each present unit contributes (resist + coeffAdd) * coeffMul for the first
		/// UNITDATASET_RESIST_USE entries; the 1000 passed to SetList2Val matches the 1000-based
		/// scale of coeffMul.
		/// </summary>
		public void CalcResistEnemy(DataSet.DivisionData dd)
		{
			int addVal = CalcEnemyDifficultyAdd();
			int mulVal = CalcEnemyDifficultyMul();
			int coeffAdd = CalcEnemyResistCoeffAdd(addVal);
			int coeffMul = CalcEnemyResistCoeffMul(mulVal);
			dd.ClearResist();
			for (int i = 0; i < DataSetDef.DIVISIONDATASET_UNITS; i++)
			{
				if (dd.units[i] != null)
				{
					for (int j = 0; j < DataSetDef.UNITDATASET_RESIST_USE; j++)
					{
						dd.resist[j] += (dd.units[i].unitDatas.resist[j] + coeffAdd) * coeffMul;
					}
				}
			}
			DataSetDef.SetList2Val(dd.resist, dd.resist.Count, 0, DataSetDef.ENUM_SETPOWVAL.除算, 1000);
		}

		/// <summary>
		/// Per unit, attribute1 is built from the CalcAC041-047 work values with CalcAC048 added to
		/// all seven. Index 6 takes CalcAC041 while indexes 0-5 take CalcAC042-047. Unlike
		/// resistances, item attributes are stored once in the leader's attribute2 and added once,
		/// then a proficiency bonus is added and every entry clamped.
		/// </summary>
		public void CalcAttribute(DataSet.DivisionData dd)
		{
			dd.ClearAttribute();
			System.Collections.Generic.List<int> itemAttribute = _user.itemData == null ? DataSetDef.SetInitialize<int>(DataSetDef.UNITDATASET_ATTRIBUTE, 0) : _user.itemData.GetItemValueAttribute();
			for (int i = 0; i < DataSetDef.DIVISIONDATASET_UNITS; i++)
			{
				DataSet.UnitData unit = dd.units[i];
				if (unit != null)
				{
					unit.work.attribute1[0] = unit.work.CalcAC042[0] + unit.work.CalcAC048[0];
					unit.work.attribute1[1] = unit.work.CalcAC043[0] + unit.work.CalcAC048[0];
					unit.work.attribute1[2] = unit.work.CalcAC044[0] + unit.work.CalcAC048[0];
					unit.work.attribute1[3] = unit.work.CalcAC045[0] + unit.work.CalcAC048[0];
					unit.work.attribute1[4] = unit.work.CalcAC046[0] + unit.work.CalcAC048[0];
					unit.work.attribute1[5] = unit.work.CalcAC047[0] + unit.work.CalcAC048[0];
					unit.work.attribute1[6] = unit.work.CalcAC041[0] + unit.work.CalcAC048[0];
					// Only the first seven attribute entries receive unit and item values; later
					// entries only get the proficiency bonus and clamp.
					for (int j = 0; j < 7; j++)
					{
						dd.attribute[j] += unit.unitDatas.attribute[j] + unit.work.attribute1[j];
					}
				}
			}
			for (int j = 0; j < 7; j++)
			{
				dd.units[0].work.attribute2[j] = itemAttribute[j];
			}
			for (int j = 0; j < 7; j++)
			{
				dd.attribute[j] += dd.units[0].work.attribute2[j];
			}
			for (int i = 0; i < dd.attribute.Count; i++)
			{
				dd.attribute[i] += dd.units[0].proficiency / ExtraConstants.RATE_ATTRIBUTE_PROFICIENCY;
				dd.attribute[i] = LimitAttributeTotal(dd.attribute[i]);
			}
		}

		public void CalcAttributeEnemy(DataSet.DivisionData dd)
		{
			int addVal = CalcEnemyDifficultyAdd();
			int mulVal = CalcEnemyDifficultyMul();
			int coeffAdd = CalcEnemyAttributeCoeffAdd(addVal);
			int coeffMul = CalcEnemyAttributeCoeffMul(mulVal);
			dd.ClearAttribute();
			for (int i = 0; i < DataSetDef.DIVISIONDATASET_UNITS; i++)
			{
				if (dd.units[i] != null)
				{
					for (int j = 0; j < DataSetDef.UNITDATASET_ATTRIBUTE; j++)
					{
						dd.attribute[j] += (dd.units[i].unitDatas.attribute[j] + coeffAdd) * coeffMul;
					}
				}
			}
			DataSetDef.SetList2Val(dd.attribute, dd.attribute.Count, 0, DataSetDef.ENUM_SETPOWVAL.除算, 1000);
		}

		/// <summary>
		/// Rebuilds each unit's base slot without level growth and with a full skill clear.
		/// </summary>
		private void RefreshStatusBase(DataSet.DivisionData dd)
		{
			for (int i = 0; i < DataSetDef.DIVISIONDATA_UNIT; i++)
			{
				if (dd.units[i] != null)
				{
					RefreshStatusBaseUnit(dd.units[i], false, false);
				}
			}
		}

		/// <summary>
		/// The Limit helpers clamp each of the six fields as Min(MAX, Max(MIN, v)), so if a MIN
		/// ever exceeded its MAX the MAX would win.
		/// </summary>
		private void LimitStatusCoeff(DataSet.AbilityBase ab)
		{
			ab.pow = System.Math.Min(DataSetDef.MAX_BATTLESKILLWORK_STATUSCOEFF, System.Math.Max(DataSetDef.MIN_BATTLESKILLWORK_STATUSCOEFF, ab.pow));
			ab.def = System.Math.Min(DataSetDef.MAX_BATTLESKILLWORK_STATUSCOEFF, System.Math.Max(DataSetDef.MIN_BATTLESKILLWORK_STATUSCOEFF, ab.def));
			ab.mnd = System.Math.Min(DataSetDef.MAX_BATTLESKILLWORK_STATUSCOEFF, System.Math.Max(DataSetDef.MIN_BATTLESKILLWORK_STATUSCOEFF, ab.mnd));
			ab.tec = System.Math.Min(DataSetDef.MAX_BATTLESKILLWORK_STATUSCOEFF, System.Math.Max(DataSetDef.MIN_BATTLESKILLWORK_STATUSCOEFF, ab.tec));
			ab.hp = System.Math.Min(DataSetDef.MAX_BATTLESKILLWORK_STATUSCOEFF, System.Math.Max(DataSetDef.MIN_BATTLESKILLWORK_STATUSCOEFF, ab.hp));
			ab.mp = System.Math.Min(DataSetDef.MAX_BATTLESKILLWORK_STATUSCOEFF, System.Math.Max(DataSetDef.MIN_BATTLESKILLWORK_STATUSCOEFF, ab.mp));
		}

		private void LimitStatusCoeffAC(DataSet.AbilityBase ab)
		{
			ab.pow = System.Math.Min(ExtraConstants.MAX_ABILITY_STATUS_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_STATUS_COEFF, ab.pow));
			ab.def = System.Math.Min(ExtraConstants.MAX_ABILITY_STATUS_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_STATUS_COEFF, ab.def));
			ab.mnd = System.Math.Min(ExtraConstants.MAX_ABILITY_STATUS_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_STATUS_COEFF, ab.mnd));
			ab.tec = System.Math.Min(ExtraConstants.MAX_ABILITY_STATUS_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_STATUS_COEFF, ab.tec));
			ab.hp = System.Math.Min(ExtraConstants.MAX_ABILITY_STATUS_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_STATUS_COEFF, ab.hp));
			ab.mp = System.Math.Min(ExtraConstants.MAX_ABILITY_STATUS_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_STATUS_COEFF, ab.mp));
		}

		private void LimitStatusBuff(DataSet.AbilityBase ab)
		{
			ab.pow = System.Math.Min(ExtraConstants.MAX_ABILITY_BUFF_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_BUFF_COEFF, ab.pow));
			ab.def = System.Math.Min(ExtraConstants.MAX_ABILITY_BUFF_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_BUFF_COEFF, ab.def));
			ab.mnd = System.Math.Min(ExtraConstants.MAX_ABILITY_BUFF_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_BUFF_COEFF, ab.mnd));
			ab.tec = System.Math.Min(ExtraConstants.MAX_ABILITY_BUFF_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_BUFF_COEFF, ab.tec));
			ab.hp = System.Math.Min(ExtraConstants.MAX_ABILITY_BUFF_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_BUFF_COEFF, ab.hp));
			ab.mp = System.Math.Min(ExtraConstants.MAX_ABILITY_BUFF_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_BUFF_COEFF, ab.mp));
		}

		private void LimitStatusDebuff(DataSet.AbilityBase ab)
		{
			ab.pow = System.Math.Min(ExtraConstants.MAX_ABILITY_DEBUFF_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_DEBUFF_COEFF, ab.pow));
			ab.def = System.Math.Min(ExtraConstants.MAX_ABILITY_DEBUFF_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_DEBUFF_COEFF, ab.def));
			ab.mnd = System.Math.Min(ExtraConstants.MAX_ABILITY_DEBUFF_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_DEBUFF_COEFF, ab.mnd));
			ab.tec = System.Math.Min(ExtraConstants.MAX_ABILITY_DEBUFF_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_DEBUFF_COEFF, ab.tec));
			ab.hp = System.Math.Min(ExtraConstants.MAX_ABILITY_DEBUFF_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_DEBUFF_COEFF, ab.hp));
			ab.mp = System.Math.Min(ExtraConstants.MAX_ABILITY_DEBUFF_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_DEBUFF_COEFF, ab.mp));
		}

		private void LimitStatusParty(DataSet.AbilityBase ab)
		{
			ab.pow = System.Math.Min(ExtraConstants.MAX_ABILITY_PARTY_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_PARTY_COEFF, ab.pow));
			ab.def = System.Math.Min(ExtraConstants.MAX_ABILITY_PARTY_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_PARTY_COEFF, ab.def));
			ab.mnd = System.Math.Min(ExtraConstants.MAX_ABILITY_PARTY_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_PARTY_COEFF, ab.mnd));
			ab.tec = System.Math.Min(ExtraConstants.MAX_ABILITY_PARTY_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_PARTY_COEFF, ab.tec));
			ab.hp = System.Math.Min(ExtraConstants.MAX_ABILITY_PARTY_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_PARTY_COEFF, ab.hp));
			ab.mp = System.Math.Min(ExtraConstants.MAX_ABILITY_PARTY_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_PARTY_COEFF, ab.mp));
		}

		/// <summary>
		/// HP and MP are capped by MAX_ABILITY only when dominion is 0; any other dominion leaves
		/// them bounded below only.
		/// </summary>
		private void LimitStatusBase(int dom, DataSet.AbilityBase ab)
		{
			ab.pow = System.Math.Min(ExtraConstants.MAX_ABILITY, System.Math.Max(ExtraConstants.MIN_ABILITY, ab.pow));
			ab.def = System.Math.Min(ExtraConstants.MAX_ABILITY, System.Math.Max(ExtraConstants.MIN_ABILITY, ab.def));
			ab.mnd = System.Math.Min(ExtraConstants.MAX_ABILITY, System.Math.Max(ExtraConstants.MIN_ABILITY, ab.mnd));
			ab.tec = System.Math.Min(ExtraConstants.MAX_ABILITY, System.Math.Max(ExtraConstants.MIN_ABILITY, ab.tec));
			ab.hp = System.Math.Min(dom != 0 ? int.MaxValue : ExtraConstants.MAX_ABILITY, System.Math.Max(ExtraConstants.MIN_ABILITY, ab.hp));
			ab.mp = System.Math.Min(dom != 0 ? int.MaxValue : ExtraConstants.MAX_ABILITY, System.Math.Max(ExtraConstants.MIN_ABILITY, ab.mp));
		}

		private void LimitStatusBattleRate(DataSet.AbilityBase ab)
		{
			ab.pow = System.Math.Min(ExtraConstants.MAX_ABILITY_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_COEFF, ab.pow));
			ab.def = System.Math.Min(ExtraConstants.MAX_ABILITY_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_COEFF, ab.def));
			ab.mnd = System.Math.Min(ExtraConstants.MAX_ABILITY_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_COEFF, ab.mnd));
			ab.tec = System.Math.Min(ExtraConstants.MAX_ABILITY_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_COEFF, ab.tec));
			ab.hp = System.Math.Min(ExtraConstants.MAX_ABILITY_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_COEFF, ab.hp));
			ab.mp = System.Math.Min(ExtraConstants.MAX_ABILITY_COEFF, System.Math.Max(ExtraConstants.MIN_ABILITY_COEFF, ab.mp));
		}

		/// <summary>
		/// Same bounds as LimitStatusBase; applied to the leader's battle slot.
		/// </summary>
		private void LimitStatusBattle(int dom, DataSet.AbilityBase ab)
		{
			ab.pow = System.Math.Min(ExtraConstants.MAX_ABILITY, System.Math.Max(ExtraConstants.MIN_ABILITY, ab.pow));
			ab.def = System.Math.Min(ExtraConstants.MAX_ABILITY, System.Math.Max(ExtraConstants.MIN_ABILITY, ab.def));
			ab.mnd = System.Math.Min(ExtraConstants.MAX_ABILITY, System.Math.Max(ExtraConstants.MIN_ABILITY, ab.mnd));
			ab.tec = System.Math.Min(ExtraConstants.MAX_ABILITY, System.Math.Max(ExtraConstants.MIN_ABILITY, ab.tec));
			ab.hp = System.Math.Min(dom != 0 ? int.MaxValue : ExtraConstants.MAX_ABILITY, System.Math.Max(ExtraConstants.MIN_ABILITY, ab.hp));
			ab.mp = System.Math.Min(dom != 0 ? int.MaxValue : ExtraConstants.MAX_ABILITY, System.Math.Max(ExtraConstants.MIN_ABILITY, ab.mp));
		}

		private int LimitRate(int val)
		{
			return System.Math.Min(ExtraConstants.MAX_ABILITY_RATE, System.Math.Max(ExtraConstants.MIN_ABILITY_RATE, val));
		}

		private int LimitResistAdd(int val)
		{
			return System.Math.Min(ExtraConstants.MAX_RESIST_ADD_COEFF, System.Math.Max(ExtraConstants.MIN_RESIST_ADD_COEFF, val));
		}

		private int LimitAttributeTotal(int val)
		{
			return System.Math.Min(ExtraConstants.MAX_ATTRIBUTE_TOTAL, System.Math.Max(ExtraConstants.MIN_ATTRIBUTE_TOTAL, val));
		}

		private int LimitAttributeAdd(int val)
		{
			return System.Math.Min(ExtraConstants.MAX_ATTRIBUTE_ADD_COEFF, System.Math.Max(ExtraConstants.MIN_ATTRIBUTE_ADD_COEFF, val));
		}

		/// <summary>
		/// Clears the unit's coefficient work fields, then runs its skills' coefficient
		/// calculations against it.
		/// </summary>
		private void CalcStatusCoeff(DataSet.UnitData ud)
		{
			ud.work.ClearStatusCoeff();
			FunctionDataSet.Instance.skillsControlF.ExecCalcStatusCoeffSkillCalc(ud.skills.skills, ud);
		}

		private void CalcStatusBuff(DataSet.UnitData ud)
		{
			ud.work.ClearStatusBuff();
			FunctionDataSet.Instance.skillsControlF.ExecCalcStatusBuffSkillCalc(ud.skills.skills, ud);
		}

		private void CalcStatusDebuff(DataSet.UnitData ud)
		{
			ud.work.ClearStatusDebuff();
			FunctionDataSet.Instance.skillsControlF.ExecCalcStatusDebuffSkillCalc(ud.skills.skills, ud);
		}

		/// <summary>
		/// Player dominion uses the saved player party; any other uses the enemy party selected by
		/// the current battle's enemyData.
		/// </summary>
		private void CalcFieldCoeff(int dominion)
		{
			if (dominion == DataSetDef.PLYER_DOMINION)
			{
				CalcFieldCoeffProc(UserDataSet.Save.partys.player);
			}
			else
			{
				CalcFieldCoeffProc(UserDataSet.Save.partys.enemy[UserDataSet.Save.gameData.battleData.enemyData]);
			}
		}

		/// <summary>
		/// For each battle-member division, every real unit has its party status cleared and then
		/// receives the party skills' coefficient, buff and debuff calculations.
		/// </summary>
		private void CalcFieldCoeffProc(DataSet.PartyData pd)
		{
			for (int i = 0; i < DataSetDef.PARTYDATA_BATTLEMEMBER; i++)
			{
				for (int j = 0; j < pd.division[i].units.Count; j++)
				{
					DataSet.UnitData unit = pd.division[i].units[j];
					if (unit != null && unit.index > DataSetDef.NONINDEX)
					{
						unit.work.ClearStatusParty();
						FunctionDataSet.Instance.skillsControlF.ExecCalcStatusCoeffSkillCalc(pd.skills.skills, unit);
						FunctionDataSet.Instance.skillsControlF.ExecCalcStatusBuffSkillCalc(pd.skills.skills, unit);
						FunctionDataSet.Instance.skillsControlF.ExecCalcStatusDebuffSkillCalc(pd.skills.skills, unit);
					}
				}
			}
		}

		/// <summary>
		/// Convenience form: the unit is both the source and the only target, with its own
		/// division, in mode 1.
		/// </summary>
		public SkillConfig.SkillBase SetSkillData(DataSet.UnitData ud, DataSet.SkillData sd, int lvl, int dom, int md, int tm)
		{
			System.Collections.Generic.List<DataSet.UnitData> toUnits = new System.Collections.Generic.List<DataSet.UnitData>();
			toUnits.Add(ud);
			System.Collections.Generic.List<DataSet.DivisionData> toDivs = new System.Collections.Generic.List<DataSet.DivisionData>();
			toDivs.Add(ud.DIVISION);
			return SetSkillData(ud, ud.DIVISION, toUnits, toDivs, ud.skills, sd, lvl, dom, md, tm, 1);
		}

		/// <summary>
		/// Adds skill sd to sdc and binds it to source and targets. A NULL id returns null without
		/// change, as does any mode other than 0-3. Mode 0 adds plainly. Mode 1 compares and stores
		/// power[0] and power[1] in slots 0 and 4. Mode 2 totals power[0] and power[1] into slots 0
		/// and 1. Mode 3 compares on count with sd.power in slot 4. sd.GetPower must return at
		/// least two values.
		/// </summary>
		public SkillConfig.SkillBase SetSkillData(DataSet.UnitData fromUnit, DataSet.DivisionData fromDiv, System.Collections.Generic.List<DataSet.UnitData> toUnit, System.Collections.Generic.List<DataSet.DivisionData> toDiv, SkillConfig.SkillDataControl sdc, DataSet.SkillData sd, int lvl, int dom, int md, int tm, int mode = 1)
		{
			SkillConfig.SkillBase skill = null;
			if (sd.id != DataSetDef.NULL)
			{
				System.Collections.Generic.List<int> power = sd.GetPower(lvl);
				System.Collections.Generic.List<DataSet.UnitData> targetUnits;
				System.Collections.Generic.List<DataSet.DivisionData> targetDivs;
				// Targets may be narrowed by barrier skills; only targetUnits/targetDivs are bound
				// below, not the lists passed in.
				FunctionDataSet.Instance.skillsControlF.CheckBarrierSkill(toUnit, toDiv, out targetUnits, out targetDivs, sd.id, sd.power);
				switch (mode)
				{
				case 0:
					skill = sdc.AddSkillsId(sd.id, new int[0]);
					break;
				case 1:
				{
					bool compFlg = false;
					skill = sdc.AddSkillsIdComp(sd.id, ref compFlg, new int[] { power[0], -1, -1, -1, power[1] });
					// When the compare step reports compFlg and the skill lacks the 開幕 timing
					// flag, the source unit's selection for this id is cleared.
					if (compFlg && (skill.timing & SkillConfig.SkillBase.SkillTiming.開幕) == 0)
					{
						fromUnit.work.ClearSelect(sd.id);
					}
					break;
				}
				case 2:
					skill = sdc.AddSkillsIdTotal(sd.id, new int[] { power[0], power[1], -1, -1, -1 });
					break;
				case 3:
				{
					bool compFlg = false;
					skill = sdc.AddSkillCompCountLow(sd.id, ref compFlg, new int[] { -1, -1, -1, -1, sd.power });
					if (compFlg && (skill.timing & SkillConfig.SkillBase.SkillTiming.開幕) == 0)
					{
						fromUnit.work.ClearSelect(sd.id);
					}
					break;
				}
				}
				if (skill != null)
				{
					if (mode != 3)
					{
						skill.setBase(fromDiv, targetDivs, fromUnit, targetUnits, SkillConfig.SkillBase.MAXCOUNT, power[0], power[1], sd.scope);
					}
					else
					{
						skill.setBase(fromDiv, targetDivs, fromUnit, targetUnits, sd.power, sd.power, sd.scope);
						skill.value = power[1];
					}
					skill.SetDominion(dom);
					// -1 for md or tm keeps the mode or timing the skill already has.
					if (md > -1)
					{
						skill.SetMode((SkillConfig.SkillBase.SkillMode)md);
					}
					if (tm > -1)
					{
						skill.SetTiming((SkillConfig.SkillBase.SkillTiming)tm);
					}
				}
			}
			return skill;
		}

		/// <summary>
		/// Adds every non-"AB" ability, after collapsing legion skills, and makes sure SC062
		/// exists; "AB" skills are added only by the battle variant.
		/// </summary>
		private void SetBaseSkillBase(DataSet.UnitData ud, System.Collections.Generic.List<DataSet.SkillData> sdList)
		{
			System.Collections.Generic.List<DataSet.SkillData> skillList = CheckAB016017(sdList);
			foreach (DataSet.SkillData sd in skillList)
			{
				if (sd.id.Contains("AB"))
				{
					continue;
				}
				SetSkillData(ud, sd, ud.LEVEL, ud.dominion, -1, -1);
			}
			if (!ud.skills.skills.CheckSkillId(new string[] { "SC062" }))
			{
				SetSC062(ud);
			}
		}

		/// <summary>
		/// Builds SC062 on the fly, its accuracy being the summed value of the unit's active AC049
		/// skills (0 if none). AC049 is then deleted, so the value is folded into SC062 instead of
		/// counted twice. The target division list holds a single null.
		/// </summary>
		public SkillConfig.SkillBase SetSC062(DataSet.UnitData ud)
		{
			System.Collections.Generic.List<SkillConfig.SkillBase> activeSkills = ud.skills.skills.GetSkillIdActive(new string[] { "AC049" });
			DataSet.SkillData sd = new DataSet.SkillData();
			sd.id = "SC062";
			sd.name = "エーテル";
			sd.scope = 10;
			sd.accuracy = (activeSkills == null || activeSkills.Count <= 0) ? 0 : System.Linq.Enumerable.Sum(activeSkills, s => s.value);
			ud.skills.skills.Del("AC049");
			System.Collections.Generic.List<DataSet.UnitData> toUnits = new System.Collections.Generic.List<DataSet.UnitData>();
			toUnits.Add(ud);
			System.Collections.Generic.List<DataSet.DivisionData> toDivs = new System.Collections.Generic.List<DataSet.DivisionData>();
			toDivs.Add(null);
			return SetSkillData(ud, null, toUnits, toDivs, ud.skills, sd, ud.dominion, -1, -1, 2, 1);
		}

		/// <summary>
		/// Counterpart of SetBaseSkillBase for "AB" skills only. For AB013 with a division, the
		/// barrier is derived from the division's current max HP, so HP must already be calculated,
		/// and the skill is kept as the division's barrier skill.
		/// </summary>
		private void SetBaseSkillBaseBattle(DataSet.UnitData ud, System.Collections.Generic.List<DataSet.SkillData> sdList, DataSet.DivisionData dd = null)
		{
			System.Collections.Generic.List<DataSet.SkillData> skillList = CheckAB016017(sdList);
			foreach (DataSet.SkillData sd in skillList)
			{
				if (!sd.id.Contains("AB"))
				{
					continue;
				}
				SkillConfig.SkillBase skill = SetSkillData(ud, sd, ud.LEVEL, ud.dominion, -1, -1);
				if (sd.id == "AB013" && dd != null)
				{
					dd.hp.barrier = _funcDS.skillsControlF.CalcBarrierSkillPower(dd.hp.max, skill.power);
					skill.SetCount(skill.value, ud);
					dd.barrierSB = skill;
				}
			}
		}

		/// <summary>
		/// Removes every legion skill id from the list and re-adds a copy of the last one found,
		/// into the first null or NULL-id slot or at the end. Example: [A, L1, NULL, L2] becomes
		/// [A, NULL] and then [A, copy of L2]. The input list is not changed.
		/// </summary>
		private System.Collections.Generic.List<DataSet.SkillData> CheckAB016017(System.Collections.Generic.List<DataSet.SkillData> sdList)
		{
			DataSet.SkillData legionSkill = sdList.FindLast(s => DataSetDef.STR_SKILLLEGION.Contains(s.id));
			System.Collections.Generic.List<DataSet.SkillData> result = sdList.FindAll(s => !DataSetDef.STR_SKILLLEGION.Contains(s.id));
			if (legionSkill != null)
			{
				int index = 0;
				for (; index < result.Count; index++)
				{
					if (result[index] == null || result[index].id == DataSetDef.NULL)
					{
						break;
					}
				}
				if (index < result.Count)
				{
					result[index] = new DataSet.SkillData(legionSkill);
				}
				else
				{
					result.Add(new DataSet.SkillData(legionSkill));
				}
			}
			return result;
		}

		/// <summary>
		/// Runs the "AB" skill setup for every unit of each real division, passing the division so
		/// AB013 can set its barrier.
		/// </summary>
		public void SetBaseSkillBaseBattle(DataSet.PartyData pd)
		{
			for (int i = 0; i < pd.division.Count; i++)
			{
				if (pd.division[i] == null || pd.division[i].index <= DataSetDef.NONINDEX)
				{
					continue;
				}
				for (int j = 0; j < DataSetDef.DIVISIONDATA_UNIT; j++)
				{
					if (pd.division[i].units[j] != null)
					{
						SetBaseSkillBaseBattle(pd.division[i].units[j], pd.division[i].units[j].unitDatas.ability, pd.division[i]);
					}
				}
			}
		}

		/// <summary>
		/// For every "AB" skill on every unit, the count owner becomes the division leader's index
		/// and the count is reset from _count.
		/// </summary>
		public void SetBaseSkillBaseBattleABCount(DataSet.PartyData pd)
		{
			for (int i = 0; i < pd.division.Count; i++)
			{
				if (pd.division[i] == null || pd.division[i].index <= DataSetDef.NONINDEX)
				{
					continue;
				}
				for (int j = 0; j < DataSetDef.DIVISIONDATA_UNIT; j++)
				{
					if (pd.division[i].units[j] != null)
					{
						System.Collections.Generic.List<SkillConfig.SkillBase> abSkills = pd.division[i].units[j].skills.skills.skill.FindAll(s => s.id.Contains("AB"));
						if (abSkills != null && abSkills.Count > 0)
						{
							foreach (SkillConfig.SkillBase skill in abSkills)
							{
								skill.countIndex = pd.division[i].units[0].index;
								skill.count = skill._count;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Growth per level times (LEVEL - 1): level 1 adds nothing, growth pow 5 at level 10 adds
		/// 45.
		/// </summary>
		private DataSet.AbilityBase CalcLevelUpStatus(DataSet.UnitData ud)
		{
			DataSet.AbilityBase growth = new DataSet.AbilityBase(ud.unitDatas.statusGrowth);
			int levelUps = ud.LEVEL - 1;
			growth.Mul(levelUps, levelUps, levelUps, levelUps, levelUps, levelUps);
			return growth;
		}

		/// <summary>
		/// Only the first PARTYDATA_BATTLEMEMBER divisions of each party are refreshed; a division
		/// is skipped when null or when its index equals NONINDEX.
		/// </summary>
		public void RefreshStatusBattle(params DataSet.PartyData[] pd)
		{
			for (int i = 0; i < pd.Length; i++)
			{
				for (int j = 0; j < DataSetDef.PARTYDATA_BATTLEMEMBER; j++)
				{
					if (pd[i].division[j] == null || pd[i].division[j].index == DataSetDef.NONINDEX)
					{
						continue;
					}
					RefreshStatusBattle(pd[i].division[j]);
				}
			}
		}

		/// <summary>
		/// Only the leader is refreshed: active status cleared, then buff, debuff and battle-round
		/// skill calculations re-run.
		/// </summary>
		public void RefreshStatusBattle(DataSet.DivisionData dd)
		{
			if (dd.units[0] != null)
			{
				dd.units[0].work.ClearStatusActive();
				FunctionDataSet.Instance.skillsControlF.ExecCalcStatusBuffSkillCalc(dd.units[0].skills.skills, dd.units[0]);
				FunctionDataSet.Instance.skillsControlF.ExecCalcStatusDebuffSkillCalc(dd.units[0].skills.skills, dd.units[0]);
				FunctionDataSet.Instance.skillsControlF.ExecCalcBattleRoundSkillCalc(dd.units[0].skills.skills, dd.units[0]);
			}
		}

		/// <summary>
		/// Party skills run with a null unit, so they write party-level work fields; a null party
		/// is ignored.
		/// </summary>
		public void RefreshStatusBattle(DataSet.PartyData pd)
		{
			if (pd != null)
			{
				pd.work.ClearStatusActive();
				FunctionDataSet.Instance.skillsControlF.ExecCalcStatusBuffSkillCalc(pd.skills.skills, null);
				FunctionDataSet.Instance.skillsControlF.ExecCalcStatusDebuffSkillCalc(pd.skills.skills, null);
				FunctionDataSet.Instance.skillsControlF.ExecCalcBattleRoundSkillCalc(pd.skills.skills, null);
			}
		}

		/// <summary>
		/// Clears party status, recomputes party coefficient, buff and debuff skills, then folds
		/// them into work.statusParty.
		/// </summary>
		private void RefreshStatusParty(DataSet.PartyData pd)
		{
			pd.work.ClearStatusParty();
			pd.work.ClearStatusPartyActive();
			FunctionDataSet.Instance.skillsControlF.ExecCalcStatusCoeffSkillCalc(pd.skills.skills, null);
			FunctionDataSet.Instance.skillsControlF.ExecCalcStatusBuffSkillCalc(pd.skills.skills, null);
			FunctionDataSet.Instance.skillsControlF.ExecCalcStatusDebuffSkillCalc(pd.skills.skills, null);
			RefreshBattleStatusParty(pd);
		}

		/// <summary>
		/// Passes true, so divisions marked DEATH are skipped.
		/// </summary>
		public void RefreshStatusBaseUnit0Btl(DataSet.PartyData pd, bool flgAlive)
		{
			for (int i = 0; i < DataSetDef.PARTYDATA_BATTLEMEMBER; i++)
			{
				RefreshStatusBaseUnit0Div(pd.division[i], true);
			}
		}

		/// <summary>
		/// With flgAlive false every non-null division's leader is rebuilt; with true dead
		/// divisions are left as they are.
		/// </summary>
		public void RefreshStatusBaseUnit0Div(DataSet.DivisionData dd, bool flgAlive)
		{
			if (dd != null)
			{
				if (!flgAlive || !dd.DEATH)
				{
					RefreshStatusBaseUnit(dd.units[0], true, true);
				}
			}
		}

		/// <summary>
		/// Rebuilds the unit's base slot as basic status plus optional level growth, then rebuilds
		/// its skills and recomputes coefficient work fields. Outside battle all skills are
		/// cleared; in battle skills with the listed prefixes are restored via UndelSkill and
		/// AC051-AC062 removed. Skills must be rebuilt before the coefficient calculation, which
		/// reads them.
		/// </summary>
		public void RefreshStatusBaseUnit(DataSet.UnitData ud, bool levelCalc = false, bool battleCalc = false)
		{
			ud.statusList[0].Init();
			ud.statusList[0].Add(ud.unitDatas.basic);
			if (levelCalc)
			{
				ud.statusList[0].Add(CalcLevelUpStatus(ud));
			}
			if (battleCalc)
			{
				ud.skills.UndelSkill(2, new string[] { "AB", "AC", "SC", "SE" });
				ud.skills.skills.Del(new string[] { "AC051", "AC052", "AC053", "AC054", "AC055", "AC056", "AC057", "AC058", "AC059", "AC060", "AC061", "AC062" });
			}
			else
			{
				ud.skills.Clear();
			}
			SetBaseSkillBase(ud, ud.unitDatas.ability);
			ud.work.ClearStatusCoeff();
			ud.work.ClearStatusCoeffAC();
			FunctionDataSet.Instance.skillsControlF.ExecCalcStatusCoeffSkillCalc(ud.skills.skills, ud);
		}

		/// <summary>
		/// Party rate = coefficient + buff - debuff, clamped to party limits, then copied into
		/// work.statusParty.
		/// </summary>
		private void RefreshBattleStatusParty(DataSet.PartyData pd)
		{
			DataSet.AbilityBase partyStatus = new DataSet.AbilityBase(pd.work.statusCoeffParty);
			partyStatus.Add(pd.work.statusBuffParty);
			partyStatus.Sub(pd.work.statusDebuffParty);
			LimitStatusParty(partyStatus);
			pd.work.statusParty.Init();
			pd.work.statusParty.Add(partyStatus);
		}

		/// <summary>
		/// Leader rate = clamped buff - clamped debuff + party statusParty + 1000, then clamped to
		/// the battle-rate range. Example: buff 200, debuff 50, party 30 give 1180, which
		/// CalcStatusBattle applies as 1.18 times. The party is the player party for player
		/// divisions, otherwise the enemy party at dd.partyIndex.
		/// </summary>
		private void RefreshBattleStatusUnit(DataSet.DivisionData dd)
		{
			DataSet.PartyData party = !dd.PLAYER ? UserDataSet.Save.partys.enemy[dd.partyIndex] : UserDataSet.Save.partys.player;
			DataSet.UnitData leader = dd.units[0];
			leader.work.ClearStatusActive();
			FunctionDataSet.Instance.skillsControlF.ExecCalcStatusBuffSkillCalc(leader.skills.skills, leader);
			FunctionDataSet.Instance.skillsControlF.ExecCalcStatusDebuffSkillCalc(leader.skills.skills, leader);
			DataSet.AbilityBase buff = new DataSet.AbilityBase(leader.work.statusBuff);
			LimitStatusBuff(buff);
			DataSet.AbilityBase debuff = new DataSet.AbilityBase(leader.work.statusDebuff);
			LimitStatusDebuff(debuff);
			DataSet.AbilityBase rate = new DataSet.AbilityBase(buff);
			rate.Sub(debuff);
			rate.Add(party.work.statusParty);
			rate.Add(1000, 1000, 1000, 1000, 1000, 1000);
			LimitStatusBattleRate(rate);
			leader.work.statusRate.Init();
			leader.work.statusRate.Add(rate);
		}
	}
}
