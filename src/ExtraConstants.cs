/*
 * Holds the game-balance tables and clamp limits as static readonly values, and one method that
 * fills skill-description placeholders. Most fields are bare numbers or lookup arrays indexed by
 * difficulty, by difficulty and category, or by position, and this class does no clamping or
 * lookup with them itself. ConvertSkillInformation is the only logic: it takes an active skill's
 * comment text and replaces each effect's placeholders with that effect's power and accuracy at
 * the skill's current level, wrapped in colour tags.
 */
using System.Collections.Generic;

/// <summary>
/// ゲームバランス用の調整値 (難易度別の表、計算式の係数と上下限)
/// 係数は 1000 = 100% の千分率、配列は [難易度] または [難易度][カテゴリ]
/// </summary>
public static class ExtraConstants
{
	/// <summary> IDと値の組 </summary>
	public class IdValue
	{
		/// <summary>
		/// IdValue pairs a string id with an integer; exDisp and dropKeyItem below are lists of
		/// these pairs.
		/// </summary>
		public string id;
		public int val;

		/// <summary>
		/// Both values are stored exactly as passed, with no validation, so an empty or null id is
		/// kept as given.
		/// </summary>
		public IdValue(string i, int v)
		{
			id = i;
			val = v;
		}
	}

	//=====================================================================
	// ユニット
	//=====================================================================
	/// <summary> レベルアップ経験値の係数 (経験値 = (Lv-1)^2 x 係数) </summary>
	public static readonly int LEVELUP_COEFFICIENT = 10;
	/// <summary> ユニットの最大レベル </summary>
	public static readonly int UNITDATA_MAXLEVEL = 99;
	/// <summary> 表示能力の補正倍率 </summary>
	public static readonly float STATUS_CORRECTION = 1.0f;
	/// <summary> 勇猛度の初期値 </summary>
	public static readonly int INIT_VALOR = DataSetDef.INIT_UNITDATA_VALOR;
	/// <summary> 母体評価別の産卵ボーナス </summary>
	public static readonly int[] EMPLOY_ADD_COMP = { 0, 5, 10, 20, 30, 50 };
	/// <summary> 敵のレベル加算 [難易度2] </summary>
	public static readonly int[] ADDLEVEL = { 0, 2, 4, 6, 8, 10, 15 };
	/// <summary> 習熟度から属性値への割合 </summary>
	public static readonly int RATE_ATTRIBUTE_PROFICIENCY = 100;
	/// <summary> 習熟度から耐性値への割合 </summary>
	public static readonly int RATE_RESIST_PROFICIENCY = 100;

	//=====================================================================
	// 能力の上下限
	//=====================================================================
	public static readonly int MIN_ABILITY = 0;
	/// <summary>
	/// Each MIN_/MAX_ pair from here on is a lower and upper limit for one kind of value; the pairs
	/// do nothing themselves and only bound values wherever they are applied.
	/// </summary>
	public static readonly int MAX_ABILITY = 9999;
	public static readonly int MIN_ABILITY_COEFF = -9999;
	public static readonly int MAX_ABILITY_COEFF = 9999;
	/// <summary>
	/// On the 1000 = 100% scale from the class summary, -900 to 2000 allows a status coefficient
	/// from -90% to +200%; the buff, debuff and party pairs below read the same way, so 900 caps a
	/// debuff at 90%.
	/// </summary>
	public static readonly int MIN_ABILITY_STATUS_COEFF = -900;
	public static readonly int MAX_ABILITY_STATUS_COEFF = 2000;
	public static readonly int MIN_ABILITY_BUFF_COEFF = 0;
	public static readonly int MAX_ABILITY_BUFF_COEFF = 1000;
	public static readonly int MIN_ABILITY_DEBUFF_COEFF = 0;
	public static readonly int MAX_ABILITY_DEBUFF_COEFF = 900;
	public static readonly int MIN_ABILITY_PARTY_COEFF = -500;
	public static readonly int MAX_ABILITY_PARTY_COEFF = 1000;
	public static readonly int MIN_ABILITY_RATE = 100;
	public static readonly int MAX_ABILITY_RATE = 3000;
	public static readonly int MIN_ABILITY_BALANCE_COEFF = -1000;
	public static readonly int MAX_ABILITY_BALANCE_COEFF = 1000;

	//=====================================================================
	// 敵の強さ (難易度)
	//=====================================================================
	public static readonly int VAL_ABILITY_DIFFICULTY_ADD = 10;
	/// <summary>
	/// The BALANCE adders and multipliers are all 0, so only the DIFFICULTY values (10 and 50 for
	/// abilities, 5 and 50 for attributes and resistance) contribute anything.
	/// </summary>
	public static readonly int VAL_ABILITY_BALANCE_ADD = 0;
	public static readonly int VAL_ABILITY_DIFFICULTY_MULT = 50;
	public static readonly int VAL_ABILITY_BALANCE_MULT = 0;
	public static readonly int VAL_ATTRIBUTE_DIFFICULTY_ADD = 5;
	public static readonly int VAL_ATTRIBUTE_BALANCE_ADD = 0;
	public static readonly int VAL_ATTRIBUTE_DIFFICULTY_MULT = 50;
	public static readonly int VAL_ATTRIBUTE_BALANCE_MULT = 0;
	public static readonly int VAL_RESIST_DIFFICULTY_ADD = 5;
	public static readonly int VAL_RESIST_BALANCE_ADD = 0;
	public static readonly int VAL_RESIST_DIFFICULTY_MULT = 50;
	public static readonly int VAL_RESIST_BALANCE_MULT = 0;
	/// <summary> 敵の自動回復 [難易度] </summary>
	public static readonly int[] AUTOHEAL_BASE_ENEMY = { 0, 10, 20, 30, 50 };
	/// <summary> 敵の自動回復のターン係数 [難易度] </summary>
	public static readonly float[] AUTOHEAL_COEF_ENEMY = { 0.0f, 1.0f, 2.0f, 3.0f, 5.0f };
	/// <summary> ターン毎の敵レベル上昇 [難易度][0:ターン数] </summary>
	public static readonly int[][] TURNLEVEL = { new[] { 20 }, new[] { 15 }, new[] { 10 }, new[] { 8 }, new[] { 5 } };

	//=====================================================================
	// 拠点・内政 [難易度][カテゴリ:農業,魔術,工業,商業,医療,軍事]
	//=====================================================================
	/// <summary> 内政ランクの上限 (BaseInfo.rankLimit: 難易度の上限に届いたランクは [4] の上限で抑える) </summary>
	public static readonly int[] BASEINFO_RANKLIMIT = { 10, 10, 10, 10, 10 };
	/// <summary>
	/// Like the other single values in this section, it is not indexed by difficulty or category.
	/// </summary>
	public static readonly int COEF_BASEINFO_NEXT = 100;
	/// <summary>
	/// There are 5 rows for difficulty and 6 columns for the categories in the section header. Row
	/// 2 is the neutral 1.0, lower rows give more and higher rows less; for example difficulty 0
	/// with category 0 (agriculture) gives 1.5, and difficulty 4 gives 0.6.
	/// </summary>
	public static readonly float[][] COEFF_CITY =
	{
		new[] { 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f },
		new[] { 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f },
		new[] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f },
		new[] { 0.8f, 0.8f, 0.8f, 0.8f, 0.8f, 0.8f },
		new[] { 0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.6f },
	};
	/// <summary>
	/// Uses the same [difficulty][category] layout and the same values as COEFF_CITY, so the same
	/// difficulty scales city and skill gains alike.
	/// </summary>
	public static readonly float[][] COEFF_SKILL =
	{
		new[] { 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f },
		new[] { 1.2f, 1.2f, 1.2f, 1.2f, 1.2f, 1.2f },
		new[] { 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f },
		new[] { 0.8f, 0.8f, 0.8f, 0.8f, 0.8f, 0.8f },
		new[] { 0.6f, 0.6f, 0.6f, 0.6f, 0.6f, 0.6f },
	};
	/// <summary>
	/// These are integers rather than multipliers, falling from 20 at difficulty 0 to 5 at
	/// difficulty 4 and equal in all six categories.
	/// </summary>
	public static readonly int[][] ADD_BASE =
	{
		new[] { 20, 20, 20, 20, 20, 20 },
		new[] { 15, 15, 15, 15, 15, 15 },
		new[] { 10, 10, 10, 10, 10, 10 },
		new[] { 8, 8, 8, 8, 8, 8 },
		new[] { 5, 5, 5, 5, 5, 5 },
	};
	/// <summary>
	/// The last row is all zero, so at difficulty 4 domestic rank gives no bonus in any category.
	/// </summary>
	public static readonly int[][] RANKBOUNUS_DOMESTIC =
	{
		new[] { 20, 20, 20, 20, 20, 20 },
		new[] { 15, 15, 15, 15, 15, 15 },
		new[] { 10, 10, 10, 10, 10, 10 },
		new[] { 5, 5, 5, 5, 5, 5 },
		new[] { 0, 0, 0, 0, 0, 0 },
	};
	/// <summary> 曜日と時間帯による収入倍率 [曜日][0:昼 1:夜] </summary>
	public static readonly int[][] WEEK_RATE =
	{
		new[] { 1, 1 }, new[] { 1, 1 }, new[] { 1, 1 }, new[] { 1, 1 }, new[] { 2, 1 }, new[] { 1, 2 },
	};

	//=====================================================================
	// バトル
	//=====================================================================
	public static readonly int MIN_DAMAGE = 0;
	/// <summary>
	/// Together with MIN_DAMAGE this keeps one damage value between 0 and 99999.
	/// </summary>
	public static readonly int MAX_DAMAGE = 99999;
	public static readonly int MIN_STATUS_CORRE = 10;
	public static readonly int MAX_STATUS_CORRE = 3000;
	public static readonly int MIN_ATTRIBUTE_COMP = 10;
	public static readonly int MAX_ATTRIBUTE_COMP = 3000;
	public static readonly int MIN_ATTRIBUTE_REDUCTION = 0;
	public static readonly int MAX_ATTRIBUTE_REDUCTION = 100;
	public static readonly int MIN_ATTRIBUTE_TOTAL = -100;
	public static readonly int MAX_ATTRIBUTE_TOTAL = 300;
	public static readonly int MIN_ATTRIBUTE_ADD_COEFF = -100;
	public static readonly int MAX_ATTRIBUTE_ADD_COEFF = 100;
	public static readonly int MIN_RESIST_TOTAL = 0;
	public static readonly int MAX_RESIST_TOTAL = 1000;
	public static readonly int MIN_RESIST_DIFF = 0;
	public static readonly int MAX_RESIST_DIFF = 1000;
	public static readonly int MIN_RESIST_ADD_COEFF = -100;
	public static readonly int MAX_RESIST_ADD_COEFF = 100;
	public static readonly int MIN_RECOVERY_TOTAL = 0;
	public static readonly int MAX_RECOVERY_TOTAL = 3000;
	public static readonly int MIN_BLOCK_TOTAL = 0;
	public static readonly int MAX_BLOCK_TOTAL = 900;
	public static readonly int MIN_CRITICAL_TOTAL = 0;
	public static readonly int MAX_CRITICAL_TOTAL = 900;
	/// <summary>
	/// On the per-mille scale the hit value cannot fall below 50 (5%) or rise above 1000 (100%).
	/// </summary>
	public static readonly int MIN_HIT_VALUE = 50;
	public static readonly int MAX_HIT_VALUE = 1000;
	public static readonly int MIN_INITIATIVE_VALUE = 1;
	public static readonly int MAX_INITIATIVE_VALUE = 9999;
	/// <summary>
	/// The critical damage rate runs from 1000 (x1.0) to 3000 (x3.0) and starts at the base of
	/// 1500, which means x1.5.
	/// </summary>
	public static readonly int MIN_DAMAGE_CRITICAL_RATE = 1000;
	public static readonly int MAX_DAMAGE_CRITICAL_RATE = 3000;
	public static readonly int VAL_DAMAGE_CRITICAL_RATE_BASE = 1500;
	/// <summary> ブロック時のダメージ倍率 </summary>
	public static readonly float DOUBLE_DAMAGE_BLOCK = 0.5f;
	/// <summary> 耐性時のダメージ倍率 </summary>
	public static readonly float DOUBLE_DAMAGE_RESIST = 0.5f;
	/// <summary>
	/// Base block, critical and resist values all share the same base of 50.
	/// </summary>
	public static readonly int VAL_BLOCK_BASE = 50;
	public static readonly int VAL_CRITICAL_BASE = 50;
	public static readonly int VAL_RESIST_BASE = 50;
	public static readonly int VAL_RELEASE_RATE_SC = 300;
	public static readonly int RATE_ASSAULTCHAIN_ADD = 100;
	/// <summary> 逃走成功率 [0:通常 1:ボス 2:イベント] </summary>
	public static readonly int[] ESCAPE_VALUE = { 500, 100, 0 };
	/// <summary> 狙う部隊の割合 [部隊位置] (近距離、遠距離) </summary>
	public static readonly List<int> TARGET_NEAR = new List<int>() { 30, 25, 20, 15, 10 };
	/// <summary>
	/// TARGET_FAR is TARGET_NEAR in reverse order, and each list sums to 100 (30+25+20+15+10). Near
	/// attacks favour the first position and far attacks the last, and each list has five entries,
	/// one per position.
	/// </summary>
	public static readonly List<int> TARGET_FAR = new List<int>() { 10, 15, 20, 25, 30 };

	// 補正合計の上下限 (千分率)
	public static readonly int MIN_CORRECTION_ABILITY_TOTAL = -900;
	/// <summary>
	/// These total limits repeat the per-kind limits above (-900/2000, 0/1000, 0/900, -500/1000);
	/// the INITIATIVE set differs only in its debuff cap.
	/// </summary>
	public static readonly int MAX_CORRECTION_ABILITY_TOTAL = 2000;
	public static readonly int MIN_CORRECTION_BUFF_TOTAL = 0;
	public static readonly int MAX_CORRECTION_BUFF_TOTAL = 1000;
	public static readonly int MIN_CORRECTION_DEBUFF_TOTAL = 0;
	public static readonly int MAX_CORRECTION_DEBUFF_TOTAL = 900;
	public static readonly int MIN_CORRECTION_PARTY_TOTAL = -500;
	public static readonly int MAX_CORRECTION_PARTY_TOTAL = 1000;
	public static readonly int MIN_CORRECTION_CONDITION = -500;
	public static readonly int MAX_CORRECTION_CONDITION = 500;
	public static readonly int MIN_CORRECTION_ABILITY_TOTAL_INITIATIVE = -900;
	public static readonly int MAX_CORRECTION_ABILITY_TOTAL_INITIATIVE = 2000;
	public static readonly int MIN_CORRECTION_BUFF_TOTAL_INITIATIVE = 0;
	public static readonly int MAX_CORRECTION_BUFF_TOTAL_INITIATIVE = 1000;
	public static readonly int MIN_CORRECTION_DEBUFF_TOTAL_INITIATIVE = 0;
	public static readonly int MAX_CORRECTION_DEBUFF_TOTAL_INITIATIVE = 990;	// スロウ (SE019) の上限 99％鈍足化
	public static readonly int MIN_CORRECTION_PARTY_TOTAL_INITIATIVE = -500;
	public static readonly int MAX_CORRECTION_PARTY_TOTAL_INITIATIVE = 1000;

	// 各計算の係数 (攻撃側、防御側、特殊、パーティ) 0 = 補正なし
	public static readonly int VAL_DAMAGE_RATE_COEFF_ATK = 0;
	/// <summary>
	/// All of these coefficients are 0, so changing any one of them turns on that term without
	/// affecting the others.
	/// </summary>
	public static readonly int VAL_DAMAGE_RATE_COEFF_DEF = 0;
	public static readonly int VAL_DAMAGE_RATE_COEFF_SPECIAL = 0;
	public static readonly int VAL_DAMAGE_RATE_COEFF_SPECIAL_PARTY = 0;
	public static readonly int VAL_HIT_RATE_COEFF_ATK = 0;
	public static readonly int VAL_HIT_RATE_COEFF_DEF = 0;
	public static readonly int VAL_HIT_RATE_COEFF_SPECIAL = 0;
	public static readonly int VAL_CRITICAL_RATE_COEFF_ATK = 0;
	public static readonly int VAL_CRITICAL_RATE_COEFF_DEF = 0;
	public static readonly int VAL_CRITICAL_RATE_COEFF_SPECIAL = 0;
	public static readonly int VAL_BLOCK_RATE_COEFF_ATK = 0;
	public static readonly int VAL_BLOCK_RATE_COEFF_DEF = 0;
	public static readonly int VAL_BLOCK_RATE_COEFF_SPECIAL = 0;
	public static readonly int VAL_BLOCK_RATE_COEFF_SPECIAL_PARTY = 0;
	public static readonly int VAL_RESIST_RATE_COEFF_ATK = 0;
	public static readonly int VAL_RESIST_RATE_COEFF_DEF = 0;
	public static readonly int VAL_RESIST_RATE_COEFF_SPECIAL = 0;
	public static readonly int VAL_RESIST_RATE_COEFF_SPECIAL_PARTY = 0;
	public static readonly int VAL_RECOVERY_RATE_COEFF_ATK = 0;
	public static readonly int VAL_RECOVERY_RATE_COEFF_DEF = 0;
	public static readonly int VAL_RECOVERY_RATE_COEFF_SPECIAL = 0;
	public static readonly int VAL_RECOVERY_RATE_COEFF_SPECIAL_PARTY = 0;
	public static readonly int VAL_ANTIREGISTRY_RATE_COEFF_ATK = 0;
	public static readonly int VAL_ANTIREGISTRY_RATE_COEFF_DEF = 0;
	public static readonly int VAL_ANTIREGISTRY_RATE_COEFF_SPECIAL = 0;
	public static readonly int VAL_ANTIREGISTRY_RATE_COEFF_SPECIAL_PARTY = 0;
	public static readonly int VAL_INITIATIVE_RATE_COEFF = 0;
	public static readonly int VAL_INITIATIVE_RATE_COEFF_PARTY = 0;

	// バトルスキルワークの上限
	public static readonly int MAX_BATTLESKILLWORK_J018 = 999;
	/// <summary>
	/// J018 and J034 share the same work cap of 999.
	/// </summary>
	public static readonly int MAX_BATTLESKILLWORK_J034 = 999;

	//=====================================================================
	// スキルID
	//=====================================================================
	/// <summary> 追討打 (ダメージ後) のアクティブスキル </summary>
	public static readonly string SKILL_POST_DAMAGE = "AS901";
	/// <summary> プレスターン (ダメージ前) のアクティブスキル </summary>
	public static readonly string SKILL_PRE_DAMAGE = "AS902";
	/// <summary> 自爆ダメージのアクティブスキル </summary>
	public static readonly string SKILL_SUICIDE_DAMAGE = "AS903";
	/// <summary> 解除されないスキル </summary>
	public static readonly string[] UNDEL_SKILL_SC = { "SC062" };
	/// <summary>
	/// These are arrays kept apart by prefix, SC and SE, so a check has to look in the array that
	/// matches the skill's kind.
	/// </summary>
	public static readonly string[] UNDEL_SKILL_SE = { "SE008" };
	/// <summary> アイテム使用で効くスキル </summary>
	public static readonly List<string> ITEM_USESKILL_HP = new List<string>() { "SB001" };
	/// <summary>
	/// ITEM_USESKILL is the union of the HP id, the MP id and SB002, which is the id
	/// ITEM_CHECKSKILL lists as working on any target, alive or not.
	/// </summary>
	public static readonly List<string> ITEM_USESKILL_MP = new List<string>() { "SB003" };
	public static readonly List<string> ITEM_USESKILL = new List<string>() { "SB001", "SB002", "SB003" };
	/// <summary> 対象の生死を問わないスキル (蘇生) </summary>
	public static readonly List<string> ITEM_CHECKSKILL = new List<string>() { "SB002" };
	/// <summary> 持っていると能力値が上がるアイテム {アイテムID, 加算値, ...} [耐性(STR_RESIST)] / [属性(STR_ATTRIBUTE)] </summary>
	public static readonly string[][] ADDVALUEITEM_RESIST =
	{
		new[] { "E20-01", "10" }, new[] { "E20-02", "10" }, new[] { "E20-03", "10" }, new[] { "E20-04", "10" },
		new[] { "E20-05", "10" }, new[] { "E20-06", "10" }, new[] { "E20-07", "10" }, new[] { "E20-08", "10" },
		new[] { "E20-09", "10" }, new[] { "E20-10", "10" }, new[] { "E20-11", "10" },
	};
	/// <summary>
	/// This uses the same pair layout as ADDVALUEITEM_RESIST: an item id followed by its bonus
	/// written as a string, so a reader must parse the second entry as a number.
	/// </summary>
	public static readonly string[][] ADDVALUEITEM_ATTRIBUTE =
	{
		new[] { "E21-01", "10" }, new[] { "E21-02", "10" }, new[] { "E21-03", "10" }, new[] { "E21-04", "10" },
		new[] { "E21-05", "10" }, new[] { "E21-06", "10" }, new[] { "E21-07", "10" },
	};
	/// <summary> 持っているとゲージ量が上がるアイテム {アイテムID, 加算値, ...} </summary>
	public static readonly string[] ADDVALUEITEM_GAUGE = { "E22-01", "100" };
	/// <summary> 表示値を固定するスキル (id, 表示値) </summary>
	public static readonly List<IdValue> exDisp = new List<IdValue>() { new IdValue("SC062", 0) };
	/// <summary> 母体毎のキーアイテム (アイテムid, 母体) </summary>
	public static readonly List<IdValue> dropKeyItem = new List<IdValue>() { new IdValue("K01-01", 0) };

	/// <summary>
	/// スキル説明の {n:P} {n:A} (%10 %100 %1000 付き) を威力・命中の値に置き換える
	/// </summary>
	public static string ConvertSkillInformation(DataSet.ActiveSkillData data)
	{
		// Replacements build up on this one string, so the text returned has had every effect's
		// placeholders filled in turn.
		string dat = data.datas.comment;
		// The loop index is the placeholder number, so {0:P} refers to effect[0] and {1:A} to
		// effect[1].
		for (int i = 0; i < data.datas.effect.Count; i++)
		{
			// A null effect is skipped, so its {i:…} placeholders stay in the text as written.
			if (data.datas.effect[i] == null) continue;
			// The list is read positionally: index 0 is power and index 1 is accuracy, matching
			// the ACCURACY enum (POW = 0, ACC = 1).
			List<int> p = data.datas.effect[i].GetPower(data.level);
			// The empty suffix handles the plain {i:P}/{i:A} forms, and the others divide the
			// value by 10, 100 or 1000.
			foreach (string d in new[] { "", "%10", "%100", "%1000" })
			{
				// For "%100", Substring(1) gives "100" and div becomes 100f. Because the division
				// is done in float, a power of 250 with {0:P%100} is shown as 2.5 rather than
				// being truncated.
				float div = d.Length == 0 ? 1f : float.Parse(d.Substring(1));
				// The value is wrapped in a colour tag with a space on each side. For example,
				// with power 150 at i = 1, "{1:P%10}" becomes "<color=#FF63A1> 15 </color>".
				dat = dat.Replace("{" + i + ":P" + d + "}", "<color=#FF63A1> " + (p[0] / div) + " </color>");
				dat = dat.Replace("{" + i + ":A" + d + "}", "<color=#A9F1FF> " + (p[1] / div) + " </color>");
			}
		}
		// If the comment has no placeholders, or the skill has no effects, the original comment
		// text comes back unchanged.
		return dat;
	}
}
