/*
 * Gathers the definition data shared across the game: label lists, enums whose integer values
 * index those lists, and minimum, maximum, initial and slot-count constants for data fields. It
 * also holds stateless static helpers for building, padding, copying and clamping lists,
 * element-wise arithmetic, weighted random picks, permission-string checks and skill display
 * values. Static field initializers run in textual order, so a constant derived from another must
 * be declared after it to see its assigned value. Label lists and enums are kept parallel: casting
 * a member to int gives the index of its label. Many MIN_/MAX_ bounds are derived from list counts
 * or enum members, so all three must change together.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using DataSet;
using SkillConfig;

/// <summary>
/// 各所で統一して使用する定義情報
/// </summary>
public partial class DataSetDef
{
    /// <summary>
    /// This is the only mutable static scalar here. It starts at 0, and because it is static, every
    /// reader in the process sees the one shared value, unlike the readonly constants around it.
    /// </summary>
    public static int Trial;

    // 乱数調整用定数
    public static readonly int RATE100 = 100;                               // 1%
    /// <summary>
    /// This is the exclusive upper bound for Rand1000, which draws 0..999. A test such as
    /// Rand1000() &lt; n therefore passes with probability n/1000; for n = 25 that is 2.5%. RATE100
    /// plays the same role for Rand100 in whole-percent steps.
    /// </summary>
    public static readonly int RATE1000 = 1000;                             // 0.1%

    /// <summary> int系無しデータインデックス定数 </summary>
    public static readonly int NONINDEX = -1;
    /// <summary> インデックスの最小 </summary>
    public static readonly int MININDEX = 0;
    /// <summary> インデックスの最大 </summary>
    public static readonly int MAXINDEX = 99999;
    /// <summary> 無限定数 </summary>
    public static readonly int ENDLESS = -1;
    /// <summary> 空文字定数 </summary>
    public static readonly string NULL = string.Empty;

    /// <summary> 文字列属性リスト 0:火 1:水 2:風 3:土 4:光 5:闇 </summary>
    public static readonly List<string> STR_WEEK = new List<string>(){
        "火", "水", "風", "土", "光", "闇"
    };
    /// <summary>
    /// Member values match STR_WEEK positions, so STR_WEEK[(int)ENUM_WEEK.X] yields the label.
    /// MIN_WEEK and MAX_WEEK (0 and STR_WEEK.Count - 1 = 5) bound the same range.
    /// </summary>
    public enum ENUM_WEEK
    {
        /// <summary>
        /// Only the first member is numbered; each later member is one higher, giving 0 through 5.
        /// When an element is added, the list and the enum must keep the same order for indexes to
        /// stay aligned.
        /// </summary>
        火 = 0, 水, 風, 土, 光, 闇
    }
    /// <summary> 文字列時間帯リスト 0:昼 1:夜 </summary>
    public static readonly List<string> STR_TIME = new List<string>(){
        "昼", "夜"
    };
    /// <summary>
    /// This enum is paired with STR_TIME in the same way, and MAX_TIME evaluates to STR_TIME.Count
    /// - 1 = 1.
    /// </summary>
    public enum ENUM_TIME
    {
        /// <summary>
        /// The two members take 0 and 1, the indexes of STR_TIME's two labels.
        /// </summary>
        昼 = 0, 夜
    }
    /// <summary> 属性の最小 </summary>
    public static readonly int MIN_WEEK = 0;
    /// <summary> 属性の最大 </summary>
    public static readonly int MAX_WEEK = STR_WEEK.Count - 1;
    /// <summary> 時間帯の最小 </summary>
    public static readonly int MIN_TIME = 0;
    /// <summary> 時間帯の最大 </summary>
    public static readonly int MAX_TIME = STR_TIME.Count - 1;
    /// <summary> 属性有利 </summary>
    public static readonly int ENH_WEEK = 25;
    /// <summary> 属性不利 </summary>
    public static readonly int DEG_WEEK = -25;

    //=====================================================================
    /// <summary> 文字列タイプリスト 0:キャラクター 1:装備 2:創神 3:モンスター </summary>
    public static readonly List<string> STR_UNITDATASET_TYPE = new List<string>(){
        "キャラクター", "装備", "創神", "モンスター"
    };
    /// <summary>
    /// The explicit values 0..3 line up with STR_UNITDATASET_TYPE, so (int)ENUM_TYPE.創神 = 2 selects
    /// the third label.
    /// </summary>
    public enum ENUM_TYPE
    {
        /// <summary>
        /// Every member carries an explicit number, so reordering the declaration does not change
        /// stored values. The label list still has to match these numbers.
        /// </summary>
        キャラクター = 0, 装備 = 1, 創神 = 2, モンスター = 3
    }
    /// <summary> 文字列カテゴリーリスト 0:亜人 1:魔獣 2:精霊 3:妖怪 4:悪魔 5:不死 6:造魔 7:竜族 8:蟲族 9:混沌 10:人間 11:神族 12:英雄 13:装備 14:創神 </summary>
    public static readonly List<string> STR_UNITDATASET_CATEGORY = new List<string>(){
        "亜人", "魔獣", "精霊", "妖怪", "悪魔", "不死", "造魔", "竜族", "蟲族", "混沌", "人間", "神族", "英雄", "装備", "創神"
    };
    /// <summary>
    /// Fifteen members index STR_UNITDATASET_CATEGORY, and the last one, 創神, is 14.
    /// </summary>
    public enum ENUM_UNITDATASET_CATEGORY
    {
        /// <summary>
        /// Numbering is implicit from 亜人 = 0. Inserting a member in the middle shifts every later
        /// value, and with it any category number already stored as an int.
        /// </summary>
        亜人 = 0, 魔獣, 精霊, 妖怪, 悪魔, 不死, 造魔, 竜族, 蟲族, 混沌, 人間, 神族, 英雄, 装備, 創神
    }
    /// <summary> 文字列ランクリスト 0:G 1:F 2:E 3:D 4:C 5:B 6:A 7:S 8:Z </summary>
    public static readonly List<string> STR_UNITDATASET_RANK = new List<string>()
    {
        "G", "F", "E", "D", "C", "B", "A", "S", "Z"
    };
    /// <summary>
    /// One value indexes both STR_UNITDATASET_RANK and LIST_UNITDATASET_RANK. For example,
    /// ENUM_UNITDATASET_RANK.C is 4: its label is "C" and its number in LIST_UNITDATASET_RANK is
    /// 16.
    /// </summary>
    public enum ENUM_UNITDATASET_RANK
    {
        /// <summary>
        /// Values run 0..8 for nine ranks, matching the nine entries of each rank list and of the
        /// growth-level lists; index 8 gives 160 in LIST_UNITDATASET_GROWTHLEVEL and "Z" in
        /// STR_UNITDATASET_GROWTHLEVEL.
        /// </summary>
        G = 0, F, E, D, C, B, A, S, Z
    }
    /// <summary> 数値ランクリスト 0:G+ 2:F+ 6:E+ 10:D+ 16:C+ 24:B+ 32:A+ 40:S+ 48:Z+ </summary>
    public static readonly List<int> LIST_UNITDATASET_RANK = new List<int>()
    {
        0, 2, 6, 10, 16, 24, 32, 40, 48
    };
    /// <summary> 文字列成長ランクリスト 0:G 1:F 2:E 3:D 4:C 5:B 6:A 7:S 8:Z </summary>
    public static readonly List<string> STR_UNITDATASET_GROWTHLEVEL = new List<string>()
    {
        "G", "F", "E", "D", "C", "B", "A", "S", "Z"
    };
    /// <summary> 数値成長ランクリスト 0:G-80 1:F-90 2:E-100 3:D-110 4:C-120 5:B-130 6:A-140 7:S-150 8:Z-160 </summary>
    public static readonly List<int> LIST_UNITDATASET_GROWTHLEVEL = new List<int>()
    {
        80, 90, 100, 110, 120, 130, 140, 150, 160
    };
    /// <summary> 文字列ジョブリスト 0:B 1:L 2:S 3:C 4:G 5:D 6:H </summary>
    public static readonly List<string> STR_UNITDATASET_JOB = new List<string>()
    {
        "B", "L", "S", "C", "G", "D", "H"
    };
    /// <summary>
    /// The order matches the one-letter codes in STR_UNITDATASET_JOB and the names in
    /// STR_UNITDATASET_JOBNAME, so one index selects both. MAX_JOB and MAX_UNITDATA_JOB each
    /// evaluate to 6, the last member.
    /// </summary>
    public enum ENUM_JOB
    {
        /// <summary>
        /// For example, キャスター is 3, which gives the code "C" and the name at index 3 of
        /// STR_UNITDATASET_JOBNAME.
        /// </summary>
        ブレイダー = 0, ランサー, シューター, キャスター, ガーダー, デストロイヤー, ヒーラー
    }
    /// <summary> 文字列ジョブネームリスト 0:ブレイダー 1:ランサー 2:シューター 3:キャスター 4:ガーダー 5:デストロイヤー 6:ヒーラー </summary>
    public static readonly List<string> STR_UNITDATASET_JOBNAME = new List<string>()
    {
        "ブレイダー", "ランサー", "シューター", "キャスター", "ガーダー", "デストロイヤー", "ヒーラー"
    };
    /// <summary> 文字列料金タイプリスト 0:食料 1:魔力 2:資材 3:資金 </summary>
    public static readonly List<string> STR_PAY = new List<string>(){
        "食料", "魔力", " 資源", "資金"
    };
    /// <summary>
    /// Unlike the zero-based enums, this one reserves -1 for the absence of a payment type. MIN_PAY
    /// is read from that member, so -1 passes range checks but must not be used as an index into
    /// STR_PAY.
    /// </summary>
    public enum ENUM_PAY
    {
        /// <summary>
        /// This is the only negative member. An implicit value is the previous value plus one, so
        /// numbering resumes at 0 on the next line.
        /// </summary>
        無し = -1,
        /// <summary>
        /// Value 0, selecting the first STR_PAY entry.
        /// </summary>
        食料,
        魔力,
        /// <summary>
        /// Value 2, selecting the third STR_PAY entry.
        /// </summary>
        資材,
        /// <summary>
        /// Value 3, which equals MAX_PAY (STR_PAY.Count - 1).
        /// </summary>
        資金
    }
    /// <summary> 文字列属性； 0:火 1:水 2:風 3:土 4:光 5:闇 </summary>
    public static readonly List<string> STR_DIVINE = STR_WEEK;
    /// <summary>
    /// STR_DIVINE is assigned the STR_WEEK reference, so both names point to one list object and
    /// share the same six labels. NON_DIVINE and MIN_DIVINE both come from 無し (-1); MAX_DIVINE is
    /// STR_DIVINE.Count - 1 = 5.
    /// </summary>
    public enum ENUM_DIVINE
    {
        /// <summary>
        /// 無し = -1 is followed by an explicit 火 = 0, and the remaining members continue at 1..5.
        /// That makes 闇 = 5, the last index of STR_DIVINE and the same number as 闇 in ENUM_WEEK.
        /// </summary>
        無し = -1, 火 = 0, 水, 風, 土, 光, 闇
    }
    /// <summary> 文字列異常耐性リスト 0:燃焼 1:麻痺 2:毒気 3:封印 4:混乱 5:暗闇 6:呪怨 7:即死 8:弱化 9:変質 10:特殊 </summary>
    public static readonly List<string> STR_RESIST = new List<string>()
    {
        "燃焼", "麻痺", "毒気", "封印", "混乱", "暗闇", "呪怨", "即死", "弱化", "変質", "特殊"
    };
    /// <summary>
    /// Eleven members index STR_RESIST, and UNITDATASET_RESIST_USE is that count (11).
    /// UNITDATASET_RESIST reserves 20 slots, so slots 11..19 have no label in this file.
    /// </summary>
    public enum ENUM_RESIST
    {
        /// <summary>
        /// 特殊 is 10, the last labelled resist index.
        /// </summary>
        燃焼 = 0, 麻痺, 毒気, 封印, 混乱, 暗闇, 呪怨, 即死, 弱化, 変質, 特殊
    }
    /// <summary> 文字列異常耐性使用リスト 0:火 1:水 2:風 3:土 4:光 5:闇 6:無 </summary>
    public static readonly List<string> STR_ATTRIBUTE = new List<string>(){
        "火", "水", "風", "土", "光", "闇", "無"
    };
    /// <summary>
    /// Seven members, including 無 as a seventh element beyond the six of ENUM_WEEK.
    /// UNITDATASET_ATTRIBUTE is STR_ATTRIBUTE.Count, i.e. 7.
    /// </summary>
    public enum ENUM_ATTRIBUTE
    {
        /// <summary>
        /// The first six values coincide with ENUM_WEEK and the non-negative part of ENUM_DIVINE,
        /// so an element value 0..5 means the same element in all three. 無 = 6 has no counterpart
        /// in those two enums.
        /// </summary>
        火=0, 水, 風, 土, 光, 闇, 無
    }
    /// <summary> 文字列種族リスト 0:自然 1:水棲 2:不死 3:変異 4:器物 5:竜族 6:装備 7:創神 </summary>
    public static readonly List<string> STR_TRIBE = new List<string>(){
        "自然", "水棲", "不死", "変異", "器物", "竜族", "装備", "創神"
    };
    /// <summary>
    /// Eight members, 0..7, index STR_TRIBE.
    /// </summary>
    public enum ENUM_TRIBE
    {
        /// <summary>
        /// 装備 (6) and 創神 (7) reuse names from ENUM_TYPE, where they are 1 and 2, so values of the
        /// two enums are not interchangeable.
        /// </summary>
        自然=0, 水棲, 不死, 変異, 器物, 竜族, 装備, 創神
    }
    /// <summary> 文字列種族全部リスト 0:"男女人魔神獣樹海器竜死蟲炎雷氷毒飛騎夜超" </summary>
    public static readonly List<string> STR_TRIBE_ALL = new List<string>(){
        "男女人魔神獣樹海器竜死蟲炎雷氷毒飛騎夜超"
    };
    /// <summary> 文字列種族条件リスト 0:男 1:女 2:人 3:魔 4:神 5:獣 6:樹 7:海 8:器 9:竜 10:死 11:蟲 12:炎 13:雷 14:氷 15:毒 16:飛 17:騎 18:夜 19:超 20:全 </summary>
    public static readonly List<string> STR_SPECIAL = new List<string>(){
        "男", "女", "人", "魔", "神", "獣", "樹", "海", "器", "竜", "死", "蟲", "炎", "雷", "氷", "毒", "飛", "騎", "夜", "超", "全"
    };
    /// <summary>
    /// Twenty-one members index STR_SPECIAL. The first twenty correspond in order to the twenty
    /// characters of the single STR_TRIBE_ALL string and to STR_GEOGRAPHDATASET_EFFECT; 全 = 20
    /// exists only here.
    /// </summary>
    public enum ENUM_SPECIAL
    {
        /// <summary>
        /// For example, 竜 is 9: character 9 of the STR_TRIBE_ALL string is 竜, and entry 9 of
        /// STR_GEOGRAPHDATASET_EFFECT is 竜 as well.
        /// </summary>
        男=0, 女, 人, 魔, 神, 獣, 樹, 海, 器, 竜, 死, 蟲, 炎, 雷, 氷, 毒, 飛, 騎, 夜, 超, 全
    }
    /// <summary> 文字列方針リスト 0:進撃 1:防備 2:計略 3:乱戦 </summary>
    public static readonly List<string> STR_UNITDATASET_POLICY = new List<string>(){
        "進撃", "防備", "計略", "乱戦"
    };
    /// <summary>
    /// -1 means no policy. MIN_UNITDATASET_POLICY comes from that member, and
    /// MAX_UNITDATASET_POLICY is STR_UNITDATASET_POLICY.Count - 1 = 3.
    /// </summary>
    public enum ENUM_UNITDATASET_POLICY
    {
        /// <summary>
        /// 進撃 is pinned to 0 after the negative member, so 防備, 計略 and 乱戦 become 1, 2 and 3 and
        /// index the four policy labels.
        /// </summary>
        無し = -1, 進撃 = 0, 防備, 計略, 乱戦
    }
    /// <summary> 方針ボーナス進撃 </summary>
    public static readonly List<int> LIST_UNITDATASET_POLICY_ATTACK = new List<int>()
    {
        1250, 1000, 1000, 1000, 1000, 1250, 1000, 1000, 1000, 1000, 1250, 1000, 1125, 1125, 1125, 1125
    };
    /// <summary> 方針ボーナス防備 </summary>
    public static readonly List<int> LIST_UNITDATASET_POLICY_DEFENCE = new List<int>()
    {
        1000, 1000, 1250, 1000, 1250, 1000, 1000, 1000, 1000, 1250, 1000, 1000, 1000, 1000, 1000, 1000
    };
    /// <summary> 文字列方針リスト 0:秩序 1:混沌 2:破滅 3:自由 </summary>
    public static readonly List<string> STR_UNITDATASET_ALIGNMENT = new List<string>(){
        "秩序", "混沌", "破滅", "自由"
    };
    /// <summary>
    /// This has the same layout as the policy enum: -1 for none, then 0..3 indexing
    /// STR_UNITDATASET_ALIGNMENT.
    /// </summary>
    public enum ENUM_UNITDATASET_ALIGNMENT
    {
        /// <summary>
        /// 自由 is 3. The alignment label list and this enum both have four non-negative entries.
        /// </summary>
        無し = -1, 秩序 = 0, 混沌, 破滅, 自由
    }
    /// <summary> 方針相性補正定義の配列 </summary>
    public static readonly List<int> LIST_UNITDATASET_ALIGNMENT_DEFENCE = new List<int>()
    {
        1000, 1250, 1000, 1000, 1250, 1000, 1000, 1000, 1000, 1000, 1000, 1250, 1000, 1000, 1250, 1000
    };
    /// <summary> ユニット方針補正定義リスト 0:ATK 1:DEF  2:SPD  3:WIS </summary>
    public static readonly List<int> LIST_UNITDATASET_POLICY_BONUS = new List<int>(){3, 5, 4, 1};
    /// <summary> AI乱数設定数列 </summary>
    public static readonly List<int> LIST_UNITDATASET_AI_RANDOM = new List<int>() { 0, 2, 4, 5 };
    /// <summary>
    /// The single member is -1. Several other constants reuse its value as their "none" marker:
    /// NON_UNITDATA_DIVISION and NON_FORCEDATA_INGOT read it directly, and MIN_UNITDATASET_MOTHER
    /// also holds -1.
    /// </summary>
    public enum ENUM_UNITDATASET_MOTHER
    {
        /// <summary>
        /// Changing this number changes NON_UNITDATA_DIVISION and NON_FORCEDATA_INGOT too, because
        /// they cast this member during type initialization.
        /// </summary>
        一般雇用 = -1
    }
    /// <summary>
    /// MIN_ and MAX_UNITDATASET_EFFECTTYPE are cast from the first and last members here. A member
    /// added after ユニットエリア中央単体表示 would leave the maximum at 2 unless the MAX initializer is moved
    /// to the new last member.
    /// </summary>
    public enum ENUM_UNITDATASET_EFFECTTYPE
    {
        /// <summary>
        /// The values are 0, 1 and 2 in declaration order.
        /// </summary>
        通常表示 = 0, ターゲット単体表示, ユニットエリア中央単体表示
    }
    /// <summary>
    /// MIN_ and MAX_UNITDATASET_SIZE are cast from these two members, giving 0 and 1.
    /// </summary>
    public enum ENUM_UNITDATASET_SIZE
    {
        通常サイズ = 0, 大サイズ
    }
    /// <summary> 産卵可能最少</summary>
    public static readonly int MIN_UNITDATASET_MOTHER = -1;
    /// <summary> 産卵可能最大 </summary>
    public static readonly int MAX_UNITDATASET_MOTHER = 99;
    /// <summary> ユニットランクの最小 </summary>
    public static readonly int MIN_UNITDATASET_RANK = 0;
    /// <summary> ユニットランクの最大 </summary>
    public static readonly int MAX_UNITDATASET_RANK = 999;
    /// <summary> ユニットコストの最小 </summary>
    public static readonly int MIN_UNITDATASET_COST = 0;
    /// <summary> ユニットコストの最大 </summary>
    public static readonly int MAX_UNITDATASET_COST = 999;
    /// <summary> ジョブの最小 </summary>
    public static readonly int MIN_JOB = 0;
    /// <summary> ジョブの最大 </summary>
    public static readonly int MAX_JOB = STR_UNITDATASET_JOBNAME.Count - 1;
    /// <summary> 料金タイプの最小 </summary>
    public static readonly int MIN_PAY = (int)(ENUM_PAY.無し);
    /// <summary> 料金タイプの最大 </summary>
    public static readonly int MAX_PAY = STR_PAY.Count - 1;
    /// <summary> 属性の無し </summary>
    public static readonly int NON_DIVINE = (int)(ENUM_DIVINE.無し);
    /// <summary> 属性の最小 </summary>
    public static readonly int MIN_DIVINE = NON_DIVINE;
    /// <summary> 属性の最大 </summary>
    public static readonly int MAX_DIVINE = STR_DIVINE.Count - 1;
    /// <summary> 装備枠数の最小 </summary>
    public static readonly int MIN_UNITDATASET_EQUIPSLOT = 0;
    /// <summary> 装備枠数の最大 </summary>
    public static readonly int MAX_UNITDATASET_EQUIPSLOT = 2;
    /// <summary> 装備IDの最小 </summary>
    public static readonly int MIN_UNITDATASET_EQUIPID = 0;
    /// <summary> 装備IDの最大 </summary>
    public static readonly int MAX_UNITDATASET_EQUIPID = 13;
    /// <summary> 方針の無し </summary>
    public static readonly int MIN_UNITDATASET_POLICY = (int)(ENUM_UNITDATASET_POLICY.無し);
    /// <summary> 方針の最大 </summary>
    public static readonly int MAX_UNITDATASET_POLICY = STR_UNITDATASET_POLICY.Count - 1;
    /// <summary> 方針の無し </summary>
    public static readonly int MIN_UNITDATASET_ALIGNMENT = (int)(ENUM_UNITDATASET_ALIGNMENT.無し);
    /// <summary> 方針の最大 </summary>
    public static readonly int MAX_UNITDATASET_ALIGNMENT = STR_UNITDATASET_POLICY.Count - 1;
    /// <summary> エフェクトタイプの最小 </summary>
    public static readonly int MIN_UNITDATASET_EFFECTTYPE = (int)(ENUM_UNITDATASET_EFFECTTYPE.通常表示);
    /// <summary> エフェクトタイプの最大 </summary>
    public static readonly int MAX_UNITDATASET_EFFECTTYPE = (int)(ENUM_UNITDATASET_EFFECTTYPE.ユニットエリア中央単体表示);
    /// <summary> サイズタイプの最小 </summary>
    public static readonly int MIN_UNITDATASET_SIZE = (int)(ENUM_UNITDATASET_SIZE.通常サイズ);
    /// <summary> サイズタイプの最大 </summary>
    public static readonly int MAX_UNITDATASET_SIZE = (int)(ENUM_UNITDATASET_SIZE.大サイズ);
    /// <summary> ポリシーボーナスの最小(1%= *100+1000 => 2位略) </summary>
    public static readonly int MIN_UNITDATASET_POLICYBONUS = 1;
    /// <summary> ポリシーボーナスの最大(500(1%= *100+1000 => 4位略)or範囲配列で使うため255) </summary>
    public static readonly int MAX_UNITDATASET_POLICYBONUS = 255;
    /// <summary> 相性補正レート1.0～1.5倍数*(RATE*100+1000)： ７～10倍で計算(明確に計算式を持ち出しすぎ感あり) </summary>
    public static readonly int RATE_UNITDATASET_ALIGNMENTBONUS = 10;
    /// <summary> 戦術レベルの最小(レベル0固定のため最小値未調整) </summary>
    public static readonly int MIN_UNITDATASET_TACTICS_LEVEL = 0;
    /// <summary> 戦術レベルの最大 </summary>
    public static readonly int MAX_UNITDATASET_TACTICS_LEVEL = 1000;
    /// <summary> AI初期設定 </summary>
    public static readonly int INIT_UNITDATASET_AI = 0;
    /// <summary> アクティブスキルEx枠位置 </summary>
    public static readonly int POS_UNITDATASET_ACTIVE_EX = 7;
    /// <summary> 産卵用キャラユニットデータマネージャーキー </summary>
    public static readonly int VAL_UNITDATASET_MOTHER_KEY01 = 1;

    /// <summary>取得する属性の項目数</summary>
    public static readonly int UNITDATASET_DIVINE = 2;
    /// <summary>取得する異常の項目数</summary>
    public static readonly int UNITDATASET_ATTRIBUTE = STR_ATTRIBUTE.Count;
    /// <summary>基礎装備アクティブスキル個数</summary>
    public static readonly int UNITDATASET_SKILLBASE = 8;
    
    /// <summary>取得する指揮統率の項目数</summary>
    public static readonly int UNITDATASET_LEADER = 2;
    /// <summary>取得する行政の項目数</summary>
    public static readonly int UNITDATASET_ADMINISTRATION = 1;
    /// <summary>取得する移動の項目数</summary>
    public static readonly int UNITDATASET_MOVEMENT = 1;
    /// <summary>取得する支援の項目数</summary>
    public static readonly int UNITDATASET_ASSIST = 1;
    /// <summary>取得する戦術の項目数</summary>
    public static readonly int UNITDATASET_TACTICS = 5;
    /// <summary>取得する能力の項目数</summary>
    public static readonly int UNITDATASET_ABILITY = 8;
    /// <summary>取得する能力の項目数</summary>
    public static readonly int UNITDATASET_ACTIVE = 8;
    /// <summary>取得する耐性の項目数</summary>
    public static readonly int UNITDATASET_RESIST = 20;
    /// <summary>取得する耐性の使用項目数</summary>
    public static readonly int UNITDATASET_RESIST_USE = STR_RESIST.Count;
    /// <summary>取得する装備IDの項目数</summary>
    public static readonly int UNITDATASET_EQUIPID = 2;
    /// <summary>取得する通常攻撃の項目数</summary>
    public static readonly int UNITDATASET_ATTACK = 3;
    /// <summary>取得するスクリプトの項目数</summary>
    public static readonly int UNITDATASET_SCRIPT = 5;
    /// <summary>取得する勝利台詞の項目数</summary>
    public static readonly int UNITDATASET_WINCOMM = 3;
    /// <summary>取得するエフェクトの項目数</summary>
    public static readonly int UNITDATASET_EFFECTS = 2;
    /// <summary>取得する画像名の項目数</summary>
    public static readonly int UNITDATASET_IMAGE1 = 8;
    /// <summary>取得するオフセットの項目数</summary>
    public static readonly int UNITDATASET_OFFSET = 2;
    /// <summary>取得するレシピの項目数(材料４種))</summary>
    public static readonly int RECIPEDATASET_RESOURCE = 4;
    /// <summary>取得するレシピの項目数(材料４種))</summary>
    public static readonly int RECIPEDATASET_MATERIAL = 4;

    /// <summary> 能力初期値：力 </summary>
    public static readonly int INIT_ABILITYDATA_POW = 0;
    /// <summary> 能力最小値：力 </summary>
    public static readonly int MIN_ABILITYDATA_POW = -9999;
    /// <summary> 能力最大値：力 </summary>
    public static readonly int MAX_ABILITYDATA_POW = 9999;
    /// <summary> 能力初期値：攻 </summary>
    public static readonly int INIT_ABILITYDATA_ATK = 0;
    /// <summary> 能力最小値：攻 </summary>
    public static readonly int MIN_ABILITYDATA_ATK = -9999;
    /// <summary> 能力最大値：攻 </summary>
    public static readonly int MAX_ABILITYDATA_ATK = 9999;
    /// <summary> 能力初期値：防 </summary>
    public static readonly int INIT_ABILITYDATA_DEF = 0;
    /// <summary> 能力最小値：防 </summary>
    public static readonly int MIN_ABILITYDATA_DEF = -9999;
    /// <summary> 能力最大値：防 </summary>
    public static readonly int MAX_ABILITYDATA_DEF = 9999;
    /// <summary> 能力初期値：速 </summary>
    public static readonly int INIT_ABILITYDATA_SPD = 0;
    /// <summary> 能力最小値：速 </summary>
    public static readonly int MIN_ABILITYDATA_SPD = -9999;
    /// <summary> 能力最大値：速 </summary>
    public static readonly int MAX_ABILITYDATA_SPD = 9999;
    /// <summary> 能力初期値：智 </summary>
    public static readonly int INIT_ABILITYDATA_WIS = 0;
    /// <summary> 能力最小値：智 </summary>
    public static readonly int MIN_ABILITYDATA_WIS = -9999;
    /// <summary> 能力最大値：智 </summary>
    public static readonly int MAX_ABILITYDATA_WIS = 9999;
    /// <summary> 能力初期値：器 </summary>
    public static readonly int INIT_ABILITYDATA_AGI = 0;
    /// <summary> 能力最小値：器 </summary>
    public static readonly int MIN_ABILITYDATA_AGI = -9999;
    /// <summary> 能力最大値：器 </summary>
    public static readonly int MAX_ABILITYDATA_AGI = 9999;
    /// <summary> 能力初期値：技 </summary>
    public static readonly int INIT_ABILITYDATA_TEC = 0;
    /// <summary> 能力最小値：技 </summary>
    public static readonly int MIN_ABILITYDATA_TEC = -9999;
    /// <summary> 能力最大値：技 </summary>
    public static readonly int MAX_ABILITYDATA_TEC = 9999;
    /// <summary> 能力初期値：魅 </summary>
    public static readonly int INIT_ABILITYDATA_MND = 0;
    /// <summary> 能力最小値：魅 </summary>
    public static readonly int MIN_ABILITYDATA_MND = -9999;
    /// <summary> 能力最大値：魅 </summary>
    public static readonly int MAX_ABILITYDATA_MND = 9999;
    /// <summary> 能力初期値：耐 </summary>
    public static readonly int INIT_ABILITYDATA_SHE = 0;
    /// <summary> 能力最小値：耐 </summary>
    public static readonly int MIN_ABILITYDATA_SHE = -9999;
    /// <summary> 能力最大値：耐 </summary>
    public static readonly int MAX_ABILITYDATA_SHE = 9999;

    /// <summary> 能力初期値：HP </summary>
    public static readonly int INIT_ABILITYBASE_HP = 0;
    /// <summary> 能力最小値：HP </summary>
    public static readonly int MIN_ABILITYBASE_HP = -9999;
    /// <summary> 能力最大値：HP </summary>
    public static readonly int MAX_ABILITYBASE_HP = 9999;
    /// <summary> 能力初期値：SP </summary>
    public static readonly int INIT_ABILITYBASE_SP = 0;
    /// <summary> 能力最小値：SP </summary>
    public static readonly int MIN_ABILITYBASE_SP = -9999;
    /// <summary> 能力最大値：SP </summary>
    public static readonly int MAX_ABILITYBASE_SP = 9999;
    /// <summary> 能力初期値：MP </summary>
    public static readonly int INIT_ABILITYBASE_MP = 0;
    /// <summary> 能力最小値：MP </summary>
    public static readonly int MIN_ABILITYBASE_MP = -9999;
    /// <summary> 能力最大値：MP </summary>
    public static readonly int MAX_ABILITYBASE_MP = 9999;

    /// <summary>
    /// Values come in three blocks, 0..3, 10..14 and 100..102. Integers in the gaps are not
    /// members, so casting an arbitrary int can yield an unnamed value. scopeValue and ScopeStr
    /// list the same twelve values and names in matching order; unlike most members, they are
    /// instance fields, so each DataSetDef object gets its own copies.
    /// </summary>
    public enum ENUM_SKILLDATA_SCOPE
    {
        /// <summary>
        /// The first block, 0..3, is numbered explicitly.
        /// </summary>
        敵単体 = 0, 敵目標中心３体 = 1, 敵全体 = 2, 敵陣営 = 3,
        /// <summary>
        /// The second block covers 10..14, ending with 自軍単体 = 14.
        /// </summary>
        自軍本人 = 10, 自目標中心３体 = 11, 自全体 = 12, 自陣営 = 13, 自軍単体 = 14,
        /// <summary>
        /// The third block covers 100..102. A value's position in scopeValue is its index into
        /// ScopeStr: 11 sits at index 5, whose name is 自目標中心３体.
        /// </summary>
        敵味方全体 = 100, 両陣営 = 101, 本人以外全て = 102
    }
    /// <summary> スキル範囲値リスト </summary>
    public List<int> scopeValue = new List<int>()
    {
        0, 1, 2, 3, 10, 11, 12, 13, 14, 100, 101, 102
    };
    /// <summary> スキル範囲名リスト </summary>
    public List<string> ScopeStr = new List<string>()
    {
        "敵単体", "敵目標中心３体", "敵全体", "敵陣営", "自軍本人", "自目標中心３体", "自全体", "自陣営", "自軍単体", "敵味方全体", "両陣営", "本人以外全て"
    };

    /// <summary> スキル威力値の初期値 </summary>
    public static readonly int INIT_SKILLDATA_POWER = 0;
    /// <summary> スキル威力値の最小値 </summary>
    public static readonly int MIN_SKILLDATA_POWER = -999;
    /// <summary> スキル威力値の最大値 </summary>
    public static readonly int MAX_SKILLDATA_POWER = 1000;
    /// <summary> スキル命中値の初期値 </summary>
    public static readonly int INIT_SKILLDATA_ACCURACY = 0;
    /// <summary> スキル成長値の初期値 </summary>
    public static readonly int INIT_SKILLDATA_GROWTH = 0;
    /// <summary> スキル効果値の初期値 </summary>
    public static readonly int INIT_SKILLDATA_VALUE = 0;
    /// <summary> スキル効果値の最小値 </summary>
    public static readonly int MIN_SKILLDATA_VALUE = -999;
    /// <summary> スキル効果値の最大値 </summary>
    public static readonly int MAX_SKILLDATA_VALUE = 1000;
    /// <summary> スキル成長値の影響を受けるレベル倍数 </summary>
    public static readonly int SKILLDATA_GROWTH = 2;
    /// <summary> 産卵可能最大 </summary>
    public static readonly int MAX_UNITDATA_PARENT = 999;
    /// <summary> 師団行番号無し </summary>
    public static readonly int NON_UNITDATA_DIVISION = (int)ENUM_UNITDATASET_MOTHER.一般雇用;
    /// <summary> 師団行番号最小値 </summary>
    public static readonly int MIN_UNITDATA_DIVISION = 0;
    /// <summary> 師団行番号最大値 </summary>
    public static readonly int MAX_UNITDATA_DIVISION = 4;
    /// <summary> 師団列無し </summary>
    public static readonly int NON_UNITDATA_LEGION = -1;
    /// <summary> 師団列最小値 </summary>
    public static readonly int MIN_UNITDATA_LEGION = 0;
    /// <summary> 師団列最大値 </summary>
    public static readonly int MAX_UNITDATA_LEGION = 19;
    /// <summary> カテゴリの最小(キャラクター、モンスター) </summary>
    public static readonly int MIN_UNITDATA_CATEGORY = 0;
    /// <summary> カテゴリの最大(キャラクター、モンスター) </summary>
    public static readonly int MAX_UNITDATA_CATEGORY = 2;
    /// <summary> ユニットコストの最小 </summary>
    public static readonly int MIN_UNITDATA_COST = 1;
    /// <summary> ユニットコストの最大 </summary>
    public static readonly int MAX_UNITDATA_COST = 99;
    /// <summary> ジョブの最小 </summary>
    public static readonly int MIN_UNITDATA_JOB = 0;
    /// <summary> ジョブの最大 </summary>
    public static readonly int MAX_UNITDATA_JOB = STR_UNITDATASET_JOB.Count - 1;
    /// <summary> 忠誠心初期値 </summary>
    public static readonly int INIT_UNITDATA_LOYALTY = 25;
    /// <summary> 忠誠心の最小 </summary>
    public static readonly int MIN_UNITDATA_LOYALTY = 0;
    /// <summary> 忠誠心の最大 </summary>
    public static readonly int MAX_UNITDATA_LOYALTY = 100;
    /// <summary> 勇猛度初期値 </summary>
    public static readonly int INIT_UNITDATA_VALOR = 25;
    /// <summary> 勇猛度の最小 </summary>
    public static readonly int MIN_UNITDATA_VALOR = 0;
    /// <summary> 勇猛度の最大 </summary>
    public static readonly int MAX_UNITDATA_VALOR = 100;
    /// <summary> 習熟度の最小 </summary>
    public static readonly int MIN_UNITDATA_PROFICIENCY = 0;
    /// <summary> 習熟度の最大 </summary>
    public static readonly int MAX_UNITDATA_PROFICIENCY = 2000;
    /// <summary> 成長評価の最小 </summary>
    public static readonly int MIN_UNITDATA_ASSESS = 0;
    /// <summary> 成長評価の最大 </summary>
    public static readonly int MAX_UNITDATA_ASSESS = 4;
    /// <summary> 成長時乱数初期値 </summary>
    public static readonly int INIT_UNITDATA_MAGNITUDE = 100;
    /// <summary> 成長時乱数の最小 </summary>
    public static readonly int MIN_UNITDATA_MAGNITUDE = 0;
    /// <summary> 成長時乱数の最大 </summary>
    public static readonly int MAX_UNITDATA_MAGNITUDE = 1000;
    /// <summary> 装備枠数の最小 </summary>
    public static readonly int MIN_UNITDATA_EQUIPNUM = 0;
    /// <summary> 装備枠数の最大 </summary>
    public static readonly int MAX_UNITDATA_EQUIPNUM = 2;
    /// <summary>
    /// -1 precedes the hired states 0..3. MIN_STANDBY is read from 雇用前, while MAX_STANDBY is the
    /// literal 3, which equals 行動済.
    /// </summary>
    public enum ENUM_STANDBY
    {
        /// <summary>
        /// 雇用中 is pinned to 0, so 編成中, 配置中 and 行動済 become 1, 2 and 3.
        /// </summary>
        雇用前 = -1, 雇用中 = 0, 編成中, 配置中, 行動済
    }
    /// <summary>
    /// -1 means not yet released, followed by 0..2. MIN_RELEASE is cast from 未解放, and MAX_RELEASE
    /// is the literal 2, matching 離脱中.
    /// </summary>
    public enum ENUM_RELEASE
    {
        /// <summary>
        /// The values are -1, 0, 1 and 2, in that order.
        /// </summary>
        未解放 = -1, 解放済 = 0, 雇用中, 離脱中
    }
    /// <summary> 待遇の最小 </summary>
    public static readonly int MIN_STANDBY = (int)(ENUM_STANDBY.雇用前);
    /// <summary> 待遇の最大 </summary>
    public static readonly int MAX_STANDBY = 3;
    /// <summary> 解放の最小 </summary>
    public static readonly int MIN_RELEASE = (int)(ENUM_RELEASE.未解放);
    /// <summary> 解放の最大 </summary>
    public static readonly int MAX_RELEASE = 2;
    /// <summary> 雇用の初期 </summary>
    public static readonly int INIT_EMPLOY = 0;

    /// <summary>取得する属性の項目数</summary>
    public static readonly int UNITDATA_DIVINE = UNITDATASET_DIVINE;
    /// <summary>取得する基礎ユニット定義の項目数：キャラ/創神/装備</summary>
    public static readonly int UNITDATA_SCRIPT = 5;
    /// <summary>取得する基礎通常攻撃の項目数</summary>
    public static readonly int UNITDATA_ATTACK = 3;
    /// <summary>取得する基礎勝利台詞の項目数</summary>
    public static readonly int UNITDATA_WINCOMM = 3;
    /// <summary>取得する基礎アクティブスキルの項目数</summary>
    public static readonly int UNITDATA_SKILLITEM = 4;
    /// <summary>取得する装備枠数の項目数</summary>
    public static readonly int UNITDATA_EQUIPS = 2;
    /// <summary>取得する固有スキルIDの項目数</summary>
    public static readonly int UNITDATA_SKILLTITLE = 2;
    /// <summary>取得する装備スキルIDの項目数</summary>
    public static readonly int UNITDATA_TITLES = 2;
    /// <summary>取得する支援スキルアップ回数の項目数</summary>
    public static readonly int UNITDATA_ASSIST = 1;
    /// <summary>取得する戦術スキルアップ回数の項目数</summary>
    public static readonly int UNITDATA_TACTICS = 5;
    /// <summary>取得する耐性リスト項目数</summary>
    public static readonly int UNITDATA_STATUSLIST = 2;

    /// <summary>HP0(最小値)</summary>
    public static readonly int MIN_HP = 0;
    /// <summary>HP9999(最大値)</summary>
    public static readonly int MAX_HP = 9999;
    /// <summary>SP0(最小値)</summary>
    public static readonly int MIN_SP = 0;
    /// <summary>SP9999(最大値)</summary>
    public static readonly int MAX_SP = 9999;
    /// <summary>MP0(最小値)</summary>
    public static readonly int MIN_MP = 0;
    /// <summary>MP9999(最大値)</summary>
    public static readonly int MAX_MP = 9999;
    /// <summary>Quantityバー(最小値)</summary>
    public static readonly int MIN_BAR = 0;
    /// <summary>Quantityバー(最大値)※HPと同様</summary>
    public static readonly int MAX_BAR = 9999;

    /// <summary>功績最小</summary>
    public static readonly int MIN_RANKINGDATA_ATTACK = 0;
    /// <summary>功績最大</summary>
    public static readonly int MAX_RANKINGDATA_ATTACK = int.MaxValue;
    /// <summary>援護最小</summary>
    public static readonly int MIN_RANKINGDATA_REPAIR = 0;
    /// <summary>援護最大</summary>
    public static readonly int MAX_RANKINGDATA_REPAIR = int.MaxValue;
    /// <summary>撃破最小</summary>
    public static readonly int MIN_RANKINGDATA_KILL = 0;
    /// <summary>撃破最大</summary>
    public static readonly int MAX_RANKINGDATA_KILL = int.MaxValue;
    /// <summary>攻囲最小</summary>
    public static readonly int MIN_RANKINGDATA_DEAD = 0;
    /// <summary>攻囲最大</summary>
    public static readonly int MAX_RANKINGDATA_DEAD = int.MaxValue;
    /// <summary>蘇生最小</summary>
    public static readonly int MIN_RANKINGDATA_RESUSCITATION = 0;
    /// <summary>蘇生最大</summary>
    public static readonly int MAX_RANKINGDATA_RESUSCITATION = int.MaxValue;
    /// <summary>被弾最小</summary>
    public static readonly int MIN_RANKINGDATA_STRIKE = 0;
    /// <summary>被弾最大</summary>
    public static readonly int MAX_RANKINGDATA_STRIKE = 99999999;
    /// <summary>被撃破最小</summary>
    public static readonly int MIN_RANKINGDATA_DEATH = 0;
    /// <summary>被撃破最大</summary>
    public static readonly int MAX_RANKINGDATA_DEATH = 999999;
    /// <summary>出撃最小</summary>
    public static readonly int MIN_RANKINGDATA_BATTLES = 0;
    /// <summary>出撃最大</summary>
    public static readonly int MAX_RANKINGDATA_BATTLES = 999999;
    /// <summary>勝利最小</summary>
    public static readonly int MIN_RANKINGDATA_WINNER = 0;
    /// <summary>勝利最大</summary>
    public static readonly int MAX_RANKINGDATA_WINNER = 999999;

    /// <summary> 文字列タイミングリスト 0:チャージ後 1:開幕 2:ターンエンド </summary>
    public static readonly List<string> STR_TACTICSDATASET_TIMING = new List<string>(){
        "チャージ後", "開幕", "ターンエンド"
    };
    /// <summary>
    /// These members index STR_TACTICSDATASET_TIMING. MIN_ and MAX_TACTICSDATASET_TIMING are cast
    /// from the first and last members, giving 0 and 2.
    /// </summary>
    public enum ENUM_TACTICSDATASET_TIMING
    {
        /// <summary>
        /// This is the first of three values; 開幕 and ターンエンド follow as 1 and 2.
        /// </summary>
        チャージ後 = 0,
        開幕,
        ターンエンド
    }
    /// <summary> 文字列型スキル表示リスト 0:防御対象 1:攻撃対象 </summary>
    public static readonly List<string> STR_TACTICSDATASET_DISPLAY = new List<string>(){
        "防御対象", "攻撃対象"
    };
    /// <summary>
    /// Two members index STR_TACTICSDATASET_DISPLAY. MIN_ and MAX_TACTICSDATASET_DISPLAYSOUND are
    /// cast from them, giving 0..1.
    /// </summary>
    public enum ENUM_TACTICSDATASET_DISPLAY
    {
        防御対象 = 0,
        攻撃対象
    }
    /// <summary> 戦術スキルレベルの最小 </summary>
    public static readonly int MIN_TACTICSDATASET_LEVEL = MIN_LEVELDATA_LEVEL;
    /// <summary> 戦術スキルレベルの最大 </summary>
    public static readonly int MAX_TACTICSDATASET_LEVEL = 999;
    /// <summary> 戦術スキル維持コスト最小 </summary>
    public static readonly int MIN_TACTICSDATASET_COST = 0;
    /// <summary> 戦術スキル維持コスト最大 </summary>
    public static readonly int MAX_TACTICSDATASET_COST = 500;
    /// <summary> 戦術スキル命中最小 </summary>
    public static readonly int MIN_TACTICSDATASET_POWER = 0;
    /// <summary> 戦術スキル命中最大 </summary>
    public static readonly int MAX_TACTICSDATASET_POWER = 500;
    /// <summary> 戦術スキル発動タイミング最小 </summary>
    public static readonly int MIN_TACTICSDATASET_TIMING = (int)(ENUM_TACTICSDATASET_TIMING.チャージ後);
    /// <summary> 戦術スキル発動タイミング最大 </summary>
    public static readonly int MAX_TACTICSDATASET_TIMING = (int)(ENUM_TACTICSDATASET_TIMING.ターンエンド);
    /// <summary> 戦術スキル表示ターゲット最小 </summary>
    public static readonly int MIN_TACTICSDATASET_DISPLAYSOUND = (int)(ENUM_TACTICSDATASET_DISPLAY.防御対象);
    /// <summary> 戦術スキル表示ターゲット最大 </summary>
    public static readonly int MAX_TACTICSDATASET_DISPLAYSOUND = (int)(ENUM_TACTICSDATASET_DISPLAY.攻撃対象);

    /// <summary>取得するユニットの項目数</summary>
    public static readonly int TACTICSDATASET_EFFECT = 4;
    /// <summary>取得する表示ターゲットの項目数</summary>
    public static readonly int TACTICSDATASET_DISPLAYSOUND = 2;

    /// <summary> 文字列タイミングリスト 0:チャージ後即発動 1:ラウンド開始時のみ 2:ラウンド終了時のみ </summary>
    public static readonly List<string> STR_TACTICALDATA_TIMING = new List<string>(){
        "チャージ後即発動", "ラウンド開始時のみ", "ラウンド終了時のみ"
    };
    /// <summary>
    /// These are the same numbers, 0..2, as ENUM_TACTICSDATASET_TIMING, but every value is explicit
    /// and the labels come from STR_TACTICALDATA_TIMING. MIN_ and MAX_TACTICALDATA_TIMING read the
    /// first and last members.
    /// </summary>
    public enum ENUM_TACTICALDATA_TIMING
    {
        チャージ後即発動 = 0,
        ラウンド開始時のみ = 1,
        /// <summary>
        /// 2 is the value MAX_TACTICALDATA_TIMING takes.
        /// </summary>
        ラウンド終了時のみ = 2
    }
    /// <summary> 戦術ユーザー無しの時 -1 </summary>
    public static readonly int NON_TACTICALDATA_USER = -1;
    /// <summary> 戦術ユーザー最小 -1 </summary>
    public static readonly int MIN_TACTICALDATA_USER = MIN_DIVISIONDATASET_POSITION;
    /// <summary> 戦術ユーザー最大 -1 </summary>
    public static readonly int MAX_TACTICALDATA_USER = NON_DIVISIONDATASET_POSITION;
    /// <summary> 戦術スキル発動タイミング最小 </summary>
    public static readonly int MIN_TACTICALDATA_TIMING = (int)(ENUM_TACTICALDATA_TIMING.チャージ後即発動);
    /// <summary> 戦術スキル発動タイミング最大 </summary>
    public static readonly int MAX_TACTICALDATA_TIMING = (int)(ENUM_TACTICALDATA_TIMING.ラウンド終了時のみ);

    /// <summary> 戦術アイテム無し -1 </summary>
    public static readonly int NON_EQUIPDATA_EQUIPID = -1;
    /// <summary> 戦術アイテム最小 </summary>
    public static readonly int MIN_EQUIPDATA_EQUIPID = 0;
    /// <summary> 戦術アイテム最大 </summary>
    public static readonly int MAX_EQUIPDATA_EQUIPID = 13;

    /// <summary> ユニットレベル値の最小 </summary>
    public static readonly int MIN_LEVELDATA_LEVEL = 0;
    /// <summary> ユニットレベル値の最大 </summary>
    public static readonly int MAX_LEVELDATA_LEVEL = 999;
    /// <summary> 成長補正値の最小 </summary>
    public static readonly int MIN_LEVELDATA_RANK = 0;
    /// <summary> 成長補正値の最大 </summary>
    public static readonly int MAX_LEVELDATA_RANK = 999;
    /// <summary> 成長補正値 体験版上限 </summary>
    public static readonly int TRIAL_MAX_LEVELDATA_GROWTH_LEVEL = 20;

    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_ATTACK = 3;
    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_SPECIALITY = 2;
    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_HIT = 3;
    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_CURE = 2;
    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_HALFLINE = 2;
    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_DEAD = 2;
    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_INBATTLE = 4;
    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_WINNER = 4;
    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_SUMMON = 2;
    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_INDUNGEON = 2;
    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_EVENTS = 2;
    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_TREASURE = 2;
    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_CAMP = 2;
    /// <summary>取得するスクリプトの項目数(attack,speciality,hit,cure,halfline,dead,inbattle,winner,summon)</summary>
    public static readonly int UNITSCRIPTDATASET_GOAL = 2;

    /// <summary>プレイヤー側</summary>
    public static readonly int PLYER_DOMINION = 0;
    /// <summary> 文字列師団リスト 0:攻撃 1:防衛 2:支援 </summary>
    public static readonly List<string> STR_DIVISIONDATASET_ROLE = new List<string>()
    {
        "攻撃", "防衛", "支援"
    };
    /// <summary>
    /// Values 0..2 index STR_DIVISIONDATASET_ROLE. MIN_ and MAX_DIVISIONDATASET_ROLE are the
    /// literals 0 and 2, which match only while the enum keeps three members.
    /// </summary>
    public enum ENUM_DIVISIONDATASET_ROLE
    {
        攻撃 = 0, 防衛, 支援
    }
    /// <summary>
    /// 使用しない = 0 and リーダー = 1 give MIN_DIVISIONDATASET_USEASSIST = 0 and both INIT_ and MAX_ = 1,
    /// so the initial setting is also the highest allowed value.
    /// </summary>
    public enum ENUM_DIVISIONDATASET_USEASSIST
    {
        使用しない = 0, リーダー
    }
    /// <summary>
    /// This is a signed scale. The sign picks which preference applies, the magnitude sets its
    /// strength, and 0 is an even draw. MIN_ and MAX_DIVISIONDATASET_USESKILL (-100 and 100) equal
    /// the outer members, and INIT_ is 0.
    /// </summary>
    public enum ENUM_DIVISIONDATASET_USESKILL
    {
        /// <summary>
        /// Only the ends, the ±1 steps and 0 are named. Values such as 50 or -30 lie inside
        /// MIN_/MAX_DIVISIONDATASET_USESKILL without a member name, so a switch over members alone
        /// does not cover them.
        /// </summary>
        高コスト優先最大値 = -100, 高コスト優先最低値 = -1, 均等抽選 = 0, リーダー優先最低値 = 1, リーダー優先最大値 = 100
    }
    /// <summary> 師団位置無し </summary>
    public static readonly int NON_DIVISIONDATASET_POSITION = -1;
    /// <summary> 師団位置の最小値 </summary>
    public static readonly int MIN_DIVISIONDATASET_POSITION = 0;
    /// <summary> 師団位置の最大値 </summary>
    public static readonly int MAX_DIVISIONDATASET_POSITION = 5;
    /// <summary> 師団勢力無し（未所属中立のため） </summary>
    public static readonly int MIN_DOMINION = -1;
    /// <summary> 師団勢力最大（敵軍最大のため） </summary>
    public static readonly int MAX_DOMINION = 1;
    /// <summary> リーダー無しの時 -1 </summary>
    public static readonly int NON_DIVISIONDATASET_LEADER = NON_DIVISIONDATASET_POSITION;
    /// <summary> リーダー最小 0 </summary>
    public static readonly int MIN_DIVISIONDATASET_LEADER = MIN_DIVISIONDATASET_POSITION;
    /// <summary> リーダー最大 5 </summary>
    public static readonly int MAX_DIVISIONDATASET_LEADER = MAX_DIVISIONDATASET_POSITION;
    /// <summary> 師団役割最小 0 </summary>
    public static readonly int MIN_DIVISIONDATASET_ROLE = 0;
    /// <summary> 師団役割最大 2 </summary>
    public static readonly int MAX_DIVISIONDATASET_ROLE = 2;
    /// <summary> 師団スキル使用率初期値 0 </summary>
    public static readonly int INIT_DIVISIONDATASET_USESKILL = 0;
    /// <summary> 師団スキル使用率最小優先指定値１～100(他に固定値AI0) </summary>
    public static readonly int MIN_DIVISIONDATASET_USESKILL = -100;
    /// <summary> 師団スキル使用率最大優優指定値 100  </summary>
    public static readonly int MAX_DIVISIONDATASET_USESKILL = 100;

    /// <summary> AI初期設定 </summary>
    public static readonly int INIT_DIVISIONDATASET_AI = 0;
    /// <summary> AI値の最小 </summary>
    public static readonly int MIN_DIVISIONDATASET_AI = -6;
    /// <summary> AI値の最大 </summary>
    public static readonly int MAX_DIVISIONDATASET_AI = 5;
    /// <summary> ユニット増加数の最小 -1 </summary>
    public static readonly int MIN_DIVISIONDATASET_REINFORCEMENTS = -1;
    /// <summary> ユニット増加数の最大 </summary>
    public static readonly int MAX_DIVISIONDATASET_REINFORCEMENTS = 99;
    /// <summary> 進捗率最小 0 </summary>
    public static readonly int MIN_DIVISIONDATASET_PROGRESS = 0;
    /// <summary> 進捗率最大 100 </summary>
    public static readonly int MAX_DIVISIONDATASET_PROGRESS = 100;
    /// <summary> スクリプト番号無し </summary>
    public static readonly int MIN_DIVISIONDATASET_SCRIPT = -1;
    /// <summary> スクリプト番号最大 </summary>
    public static readonly int MAX_DIVISIONDATASET_SCRIPT = 999999;
    /// <summary> 支援スキル使用率無し </summary>
    public static readonly int MIN_DIVISIONDATASET_USEASSIST = (int)(ENUM_DIVISIONDATASET_USEASSIST.使用しない);
    /// <summary> 支援スキル使用率初期値 </summary>
    public static readonly int INIT_DIVISIONDATASET_USEASSIST = (int)(ENUM_DIVISIONDATASET_USEASSIST.リーダー);
    /// <summary> 支援スキル使用率最大値 </summary>
    public static readonly int MAX_DIVISIONDATASET_USEASSIST = (int)(ENUM_DIVISIONDATASET_USEASSIST.リーダー);

    /// <summary> 編成時配置可能最小前列配置可能位置</summary>
    public static readonly int MIN_DIVISIONDATASET_FRONT = 0;
    /// <summary> 編成時配置可能最大前列配置可能位置</summary>
    public static readonly int MAX_DIVISIONDATASET_FRONT = 2;
    /// <summary> 編成時配置可能最小後列配置可能位置</summary>
    public static readonly int MIN_DIVISIONDATASET_BACK = 3;
    /// <summary> 編成時配置可能最大後列配置可能位置</summary>
    public static readonly int MAX_DIVISIONDATASET_BACK = 5;

    /// <summary>取得するユニットの項目数</summary>
    public static readonly int DIVISIONDATASET_UNITS = 6;
    /// <summary>取得する装備の項目数</summary>
    public static readonly int DIVISIONDATASET_EQUIPS = 3;
    /// <summary>取得する画像の項目数</summary>
    public static readonly int DIVISIONDATASET_IMAGE1 = 5;

    /// <summary> 装備なしの時 -1 </summary>
    public static readonly int NON_DIVISIONDATA_EQUIPNUM = -1;
    /// <summary> 装備枠数最小 0 </summary>
    public static readonly int MIN_DIVISIONDATA_EQUIPNUM = 0;
    /// <summary> 装備枠数最大 2 </summary>
    public static readonly int MAX_DIVISIONDATA_EQUIPNUM = DIVISIONDATASET_EQUIPS - 1;
    /// <summary> 師団移動耐性最小 0 </summary>
    public static readonly int MIN_DIVISIONDATA_RESIST = 0;
    /// <summary> 師団移動耐性最大 99999 </summary>
    public static readonly int MAX_DIVISIONDATA_RESIST = 99999;
    /// <summary> 師団属性最小値 -999 </summary>
    public static readonly int MIN_DIVISIONDATA_ATTRIBUTE = -999;
    /// <summary> 師団属性最大値 999 </summary>
    public static readonly int MAX_DIVISIONDATA_ATTRIBUTE = 999;
    /// <summary> 師団編成の最小 </summary>
    public static readonly int MIN_DIVISIONDATA_DIVSSET = 0;

    /// <summary>取得するユニットの項目数</summary>
    public static readonly int DIVISIONDATA_UNIT = 6;
    /// <summary>取得する装備の項目数</summary>
    public static readonly int DIVISIONDATA_EQUIPS = 3;
    /// <summary>取得する編成の項目数</summary>
    public static readonly int DIVISIONDATA_DIVSSET = 10;

    /// <summary>編成素材レベルの最小</summary>
    public static readonly int MIN_DIVIDATA_LEVEL = 1;
    /// <summary>編成素材レベルの最大</summary>
    public static readonly int MAX_DIVIDATA_LEVEL = 99999;
    /// <summary>編成素材ゲージ数の最小</summary>
    public static readonly int MIN_DIVIDATA_ITEMS = -1;
    /// <summary>編成素材ゲージ数の最大</summary>
    public static readonly int MAX_DIVIDATA_ITEMS = 999;
    /// <summary>取得する編成素材ゲージ数の項目数</summary>
    public static readonly int DIVIDATA_ITEMS = 2;

    /// <summary> 文字列師団侵攻行動 0:ＤＥＦＨＰ低順 1:リーダー優先 2:コスト高順 </summary>
    public static readonly List<string> STR_DIVISIONDATA_TARGET = new List<string>(){
        "ＤＥＦＨＰ低順", "リーダー優先", "コスト高順"
    };

    /// <summary> 文字列師団侵攻詳細 0:トドメ狙い 1:リーダー狙い 2:高コスト狙い </summary>
    public static readonly List<string> STR_DIVISIONDATA_TARGET_STR = new List<string>(){
        "トドメ狙い", "リーダー狙い", "高コスト狙い"
    };

    /// <summary> 文字列師団対象 0:攻撃重視 1:防御重視 2:速度重視 </summary>
    public static readonly List<string> STR_DIVISIONDATA_STRATEGY = new List<string>(){
        "攻撃重視", "防御重視", "速度重視"
    };
    /// <summary> 文字列師団状態 0:攻撃 1:防衛 2:要撃 3:待機 </summary>
    public static readonly List<string> STR_DIVISIONDATA_STATE = new List<string>(){
        "攻撃[防衛戦未参加]", "防衛[攻撃戦未参加]", "要撃[両戦闘参加]", "待機[戦闘不参加]"
    };
    /// <summary> 文字列師団強さ 0:配置 1:行動 2:編成 </summary>
    public static readonly List<string> STR_DIVISIONDATA_STATE_STR = new List<string>(){
        "配置", "行動", "編成"
    };
    public enum ENUM_DIVISIONDATA_TARGET
    {
        ＤＥＦＨＰ低順 = 0, リーダー優先, コスト高順
    }
    public enum ENUM_DIVISIONDATA_STRATEGY
    {
        攻撃重視 = 0, 防御重視, 速度重視
    }
    public enum ENUM_DIVISIONDATA_STATE
    {
        攻撃 = 0, 防衛, 要撃, 待機
    }
    public enum ENUM_DIVISIONDATA_STATUS
    {
        POW = 0, DEF, TEC, MND, HP, MAXHP, MP, MAXMP
    }
    /// <summary> 師団侵攻行動の最小 </summary>
    public static readonly int MIN_DIVISIONDATA_TARGET = 0;
    /// <summary> 師団侵攻行動の最大 </summary>
    public static readonly int MAX_DIVISIONDATA_TARGET = STR_DIVISIONDATA_TARGET.Count - 1;
    /// <summary> 師団リーダー無し </summary>
    public static readonly int NON_DIVISIONDATA_LEADER = NON_DIVISIONDATASET_POSITION;
    /// <summary> 師団リーダーの最小 </summary>
    public static readonly int MIN_DIVISIONDATA_LEADER = MIN_DIVISIONDATASET_POSITION;
    /// <summary> 師団リーダーの最大 </summary>
    public static readonly int MAX_DIVISIONDATA_LEADER = MAX_DIVISIONDATASET_POSITION;
    /// <summary> 師団位置無し </summary>
    public static readonly int NON_DIVISIONDATA_POSITION = NON_DIVISIONDATASET_POSITION;
    /// <summary> 師団位置の最小値 </summary>
    public static readonly int MIN_DIVISIONDATA_POSITION = MIN_DIVISIONDATASET_POSITION;
    /// <summary> 師団位置の最大値 </summary>
    public static readonly int MAX_DIVISIONDATA_POSITION = MAX_DIVISIONDATASET_POSITION;

    /// <summary> 師団ユニット数の最小 </summary>
    public static readonly int MIN_DIVISIONDATA_REINFORCEMENTS = -1;
    /// <summary> 師団ユニット数の最大 </summary>
    public static readonly int MAX_DIVISIONDATA_REINFORCEMENTS = 99;
    /// <summary> 師団フォースの最小 </summary>
    public static readonly int MIN_DIVISIONDATA_FORCE = 0;
    /// <summary> 師団フォースの最大 </summary>
    public static readonly int MAX_DIVISIONDATA_FORCE = 600;
    /// <summary> 師団障壁の最小 </summary>
    public static readonly int MIN_DIVISIONDATA_BARRIER = 0;
    /// <summary> 師団障壁の最大 </summary>
    public static readonly int MAX_DIVISIONDATA_BARRIER = 9999;
    /// <summary> 師団城壁の最小 </summary>
    public static readonly int MIN_DIVISIONDATA_WALL = 0;
    /// <summary> 師団城壁の最大 </summary>
    public static readonly int MAX_DIVISIONDATA_WALL = 9999;
    /// <summary> 師団進捗率最小 </summary>
    public static readonly int MIN_DIVISIONDATA_PROGRESS = 0;
    /// <summary> 師団進捗率最大 100(%) </summary>
    public static readonly int MAX_DIVISIONDATA_PROGRESS = 100;
    /// <summary> 師団戦略最小値 </summary>
    public static readonly int MIN_DIVISIONDATA_STRATEGY = 0;
    /// <summary> 師団戦略最大値 </summary>
    public static readonly int MAX_DIVISIONDATA_STRATEGY = 2;
    /// <summary> 師団状態 最小 0 </summary>
    public static readonly int MIN_DIVISIONDATA_STATE = 0;
    /// <summary> 師団状態 最大 3</summary>
    public static readonly int MAX_DIVISIONDATA_STATE = 3;
    /// <summary> リーダー交代時フォース消費(%) </summary>
    public static readonly int FORCE_EXCHANGE_LEADER = 10;
    /// <summary> ターン毎のフォース消費 </summary>
    public static readonly int FORCE_TURN_COST = 100;
    /// <summary> 再出撃後初期フォース </summary>
    public static readonly int RESTART_FORCE = 50;
    /// <summary> ターン毎のフォース回復(効果としてILLNESS状態なら0固定) </summary>
    public static readonly int FORCE_TURN_RECOVERY = 100;
    /// <summary>支援ユニットの項目数</summary>
    public static readonly int DIVISIONDATA_ASSISTUNIT = 1;
    /// <summary>師団ステータス情報の項目数</summary>
    public static readonly int DIVISIONDATA_STATUS = 6;

    /// <summary>リスト項目数</summary>
    public static readonly int DIVISIONDATASET_DIVS = 6;
    /// <summary>ユニット情報設定の最小:自軍</summary>
    public static readonly int MIN_DIVISIONDATACONTROL_DIVISION = 0;
    /// <summary>編成画面装備情報設定の最小:装備</summary>
    public static readonly int MIN_DIVISIONDATACONTROL_EQUIP = 5;
    /// <summary>編成画面装備情報設定の最大:装備</summary>
    public static readonly int MAX_DIVISIONDATACONTROL_EQUIP = 5;
    /// <summary>編成画面装備情報設定の最小:創神</summary>
    public static readonly int MIN_DIVISIONDATACONTROL_SOUSHIN = 1;
    /// <summary>編成画面装備情報設定の最大:創神</summary>
    public static readonly int MAX_DIVISIONDATACONTROL_SOUSHIN = 4;
    /// <summary>ページ数</summary>
    public static readonly int DIVISIONDATACONTROL_PAGE = 10;
    /// <summary>装備情報設定の項目数</summary>
    public static readonly int DIVISIONDATACONTROL_EQUIP = 1;
    /// <summary>創神装備情報設定の項目数</summary>
    public static readonly int DIVISIONDATACONTROL_SOUSHIN = 4;
    /// <summary>
    /// 自軍 = 0 and 敵軍 = 1, the same 0/1 split as the non-negative members of ENUM_BATTLE_SIDE, and
    /// PLYER_DOMINION is 0.
    /// </summary>
    public enum ENUM_DIVISIONDATACONTROL_SIDE
    {
        自軍 = 0, 敵軍
    }

    /// <summary> 侵攻率加算なし -6 </summary>
    public enum ENUM_DIVISIONDATASET_AI
    {
        /// <summary>
        /// -6 is a separate setting below the -5..5 scale. That is why MIN_DIVISIONDATASET_AI is -6
        /// while the directional range ends at -5; INIT_DIVISIONDATASET_AI is 0, the middle of the
        /// scale.
        /// </summary>
        侵攻率加算なし = -6, 防御指向最大値 = -5, 行動変化無し = 0, 攻撃指向最大値 = 5
    }

    //---------------------------------------------------
    /// <summary> 文字列スキルタイプリスト 0:攻撃 1:回復 2:蘇生 3:各特攻付与 4:フォース吸収 5:フォース増加 6:フォース減少 7:異常 8:治療付与 9:城壁 10:バリア 11:ステータス強化 12:ステータス弱体 </summary>
    public static readonly List<string> STR_EFFECT_TYPE = new List<string>(){
        "攻撃", "回復", "蘇生", "各特攻付与", "フォース吸収", "フォース増加", "フォース減少", "異常", "治療付与", "城壁", "バリア", "ステータス強化", "ステータス弱体"
    };
    /// <summary> 文字列スキル射程リスト 0～3:敵軍 4～7:自軍 </summary>
    public static readonly List<string> STR_EFFECT_TARGET = new List<string>(){
        "敵軍単体", "敵軍一列", "敵軍全体", "敵軍陣営", "自軍単体", "自軍一列", "自軍全体", "自軍陣営"
    };
    /// <summary> 文字列スキル種類リスト 0:火 1:水 2:風 3:土 4:光 5:闇 6:無 </summary>
    public static readonly List<string> STR_EFFECT_ATTRIBUTE = new List<string>(){
        "火", "水", "風", "土", "光", "闇", "無"
    };
    /// <summary>
    /// This has the same seven names and values as ENUM_ATTRIBUTE and indexes STR_EFFECT_ATTRIBUTE,
    /// whose entries match STR_ATTRIBUTE.
    /// </summary>
    public enum ENUM_EFFECT_ATTRIBUTE
    {
        火=0, 水, 風, 土, 光, 闇, 無
    }
    /// <summary> スキル威力値の最小 </summary>
    public static readonly int MIN_EFFECT_POWER = -999;
    /// <summary> スキル威力値の最大 </summary>
    public static readonly int MAX_EFFECT_POWER = 999;
    /// <summary>
    /// Thirteen members index STR_EFFECT_TYPE in the same order, from 攻撃 = 0 to ステータス弱体 = 12.
    /// </summary>
    public enum ENUM_EFFECT_TYPE
    {
        /// <summary>
        /// For example, バリア is 10, selecting the eleventh label of STR_EFFECT_TYPE.
        /// </summary>
        攻撃 = 0, 回復, 蘇生, 各特攻付与, フォース吸収, フォース増加, フォース減少, 異常, 治療付与, 城壁, バリア, ステータス強化, ステータス弱体
    }
    /// <summary>
    /// Values 0..3 are enemy-side targets and 4..7 own-side ones, mirroring STR_EFFECT_TARGET. A
    /// value below 4 therefore names an enemy target, and the own-side target of the same width is
    /// that value plus 4 (敵軍一列 1 → 自軍一列 5).
    /// </summary>
    public enum ENUM_EFFECT_TARGET
    {
        敵軍単体 = 0, 敵軍一列, 敵軍全体, 敵軍陣営, 自軍単体, 自軍一列, 自軍全体, 自軍陣営
    }
    //---------------------------------------------------
    /// <summary> 文字列グレード </summary>
    public static readonly List<string> STR_ITEMDATASET_GRADE = new List<string>()
    {
        "E","E+","E++","D","D+","D++","C","C+","C++","B","B+","B++","A","A+","A++","S","S+","S++"
    };
    /// <summary> 文字列フラグ </summary>
    public static readonly List<string> STR_ITEMDATASET_FLAGS = new List<string>(){
        "装備", "創神", "消耗品", "素材", "設備", "キーアイテム"
    };
    /// <summary>
    /// Here 物理 takes 0 and the elements start at 1, so each element is one higher than in
    /// ENUM_ATTRIBUTE (火 is 1 here, 0 there). Converting between the two needs a shift of one.
    /// INIT_ITEMDATASET_ATTRIBUTE is 0, i.e. 物理.
    /// </summary>
    public enum ENUM_ITEMDATASET_ATTRIBUTE
    {
        物理 = 0, 火, 水, 風, 土, 光, 闇
    }
    /// <summary>
    /// Six item categories take values 0..5. INIT_ITEMDATASET_CATEGORY is 0, which is 武器.
    /// </summary>
    public enum ENUM_ITEMDATASET_CATEGORY
    {
        武器 = 0, 防具, 装飾, 創神, 環境, 装備以外
    }
    /// <summary>
    /// The order matches STR_ITEMDATASET_FLAGS, and MAX_ITEMDATASET_FLAGS is that list's Count - 1
    /// = 5, i.e. キーアイテム.
    /// </summary>
    public enum ENUM_ITEMDATASET_FLAGS
    {
        装備 = 0, 創神, 消耗品, 素材, 設備, キーアイテム
    }
    /// <summary> アイテム入手確率の最小 </summary>
    public static readonly int MIN_ITEMDATASET_RARE = 0;
    /// <summary> アイテム入手確率の最大 </summary>
    public static readonly int MAX_ITEMDATASET_RARE = 16;
    /// <summary> 武器防具グレードの最小</summary>
    public static readonly int MIN_ITEMDATASET_GRADE = 0;
    /// <summary> 武器防具グレードの最大</summary>
    public static readonly int MAX_ITEMDATASET_GRADE = STR_ITEMDATASET_GRADE.Count - 1;
    /// <summary> カテゴリ初期値 </summary>
    public static readonly int INIT_ITEMDATASET_CATEGORY = 0;
    /// <summary> 装備許可初期値 </summary>
    public static readonly int INIT_ITEMDATASET_PERMISSION = -1;
    /// <summary> 属性初期値 </summary>
    public static readonly int INIT_ITEMDATASET_ATTRIBUTE = 0;
    /// <summary> フラグ配列最小値 </summary>
    public static readonly int MIN_ITEMDATASET_FLAGS = 0;
    /// <summary> フラグ配列最大値 </summary>
    public static readonly int MAX_ITEMDATASET_FLAGS = STR_ITEMDATASET_FLAGS.Count - 1;

    /// <summary> 装備数の最小 </summary>
    public static readonly int MIN_ITEMDATASET_MAX = 0;
    /// <summary> 装備数の最大 </summary>
    public static readonly int MAX_ITEMDATASET_MAX = 999;
    /// <summary> 装備数の最小 </summary>
    public static readonly int MIN_ITEMDATASET_EQUIPS = MIN_ITEMDATASET_MAX;
    /// <summary> 装備数の最大 </summary>
    public static readonly int MAX_ITEMDATASET_EQUIPS = MAX_ITEMDATASET_MAX;
    /// <summary> 価格の最小 </summary>
    public static readonly int MIN_ITEMDATASET_PRICE = 0;
    /// <summary> 価格の最大 </summary>
    public static readonly int MAX_ITEMDATASET_PRICE = 999999;
    /// <summary> 制限の最小 </summary>
    public static readonly int MIN_ITEMDATASET_LIMIT = 0;
    /// <summary> 制限の最大 </summary>
    public static readonly List<int> MAX_ITEMDATASET_LIMIT = new List<int>()
    {
        MAX_ITEMDATASET_MAX,MAX_ITEMDATASET_MAX,MAX_ITEMDATASET_MAX,MAX_ITEMDATASET_MAX,
        MAX_ITEMDATASET_MAX,MAX_ITEMDATASET_MAX,MAX_ITEMDATASET_MAX,MAX_ITEMDATASET_MAX,
        3,1,1,1,
        1,1,1,
    };
    /// <summary> コストの最小 </summary>
    public static readonly int MIN_ITEMDATASET_COST = 0;
    /// <summary> コストの最大 </summary>
    public static readonly int MAX_ITEMDATASET_COST = 999;
    /// <summary> 装備時セットするステータス配列のステータス項目数 </summary>
    public static readonly int ITEMDATASET_STATUS = 4;
    /// <summary>装備時取得するアタッチの項目数</summary>
    public static readonly int ITEMDATASET_ATTACH = 2;
    /// <summary>報酬の項目数</summary>
    public static readonly int DROPDATASET_RESOURCE = 2;
    /// <summary>取得する報酬の項目数</summary>
    public static readonly int DROPDATASET_DROPS = 5;

    //---------------------------------------------------
    /// <summary> 文字列装備タイプIDリスト </summary>
    public static readonly List<string> STR_EQUIPTYPE_NAME = new List<string>(){
        "片手", "両手", "斧槍", "射撃", "杖", "鞭", "爪", "盾", "鎧", "獣装", "法衣", "装飾", "道具", "素材", "消耗", "メダル"
    };
    /// <summary>
    /// Sixteen members, 0..15, match STR_EQUIPTYPE_NAME position for position. MAX_EQUIPTYPE_ID is
    /// Count - 1 = 15.
    /// </summary>
    public enum ENUM_EQUIPTYPE_ID
    {
        /// <summary>
        /// For example, 盾 is 7, the eighth name in STR_EQUIPTYPE_NAME.
        /// </summary>
        片手 = 0, 両手, 斧槍, 射撃, 杖, 鞭, 爪, 盾, 鎧, 獣装, 法衣, 装飾, 道具, 素材, 消耗, メダル
    }
    /// <summary> 装備タイプIDの最小 </summary>
    public static readonly int MIN_EQUIPTYPE_ID = 0;
    /// <summary> 装備タイプIDの最大 </summary>
    public static readonly int MAX_EQUIPTYPE_ID = STR_EQUIPTYPE_NAME.Count - 1;

    //---------------------------------------------------
    /// <summary> 文字列リスト </summary>
    public static readonly List<string> STR_FORCEDATA_BUDGET = new List<string>(){
        "食料", "魔力", "資材", "資金", "医学", "軍事"
    };
    /// <summary>
    /// Six members index STR_FORCEDATA_BUDGET. FORCEDATA_BUDGET, FORCEDATA_PAYMENT and
    /// FORCEDATA_RESOURCE all equal that list's count, 6.
    /// </summary>
    public enum ENUM_FORCEDATA_BUDGET
    {
        /// <summary>
        /// The first four share names and order with STR_BASEINFO_TYPE and the non-negative
        /// ENUM_BASEINFO_TYPE values (0..3). 医学 and 軍事 (4 and 5) exist only in this enum and its
        /// list.
        /// </summary>
        食料 = 0, 魔力, 資材, 資金, 医学, 軍事
    }
    /// <summary> 文字列リスト </summary>
    public static readonly List<string> STR_FORCEDATA_RESULTNOW = new List<string>(){
        "勝利数", "敗北数", "撃破数", "死亡数", "スコア"
    };
    /// <summary>
    /// Five members index STR_FORCEDATA_RESULTNOW, and FORCEDATA_RESULTNOW is that list's count, 5.
    /// </summary>
    public enum ENUM_FORCEDATA_RESULTNOW
    {
        /// <summary>
        /// スコア is 4, the last index of the result list.
        /// </summary>
        勝利数 = 0, 敗北数, 撃破数, 死亡数, スコア
    }

    /// <summary> 文字列数の無し</summary>
    public static readonly int NON_FORCEDATA_INGOT = (int)(ENUM_UNITDATASET_MOTHER.一般雇用);
    /// <summary> 文字列数の最小</summary>
    public static readonly int MIN_FORCEDATA_INGOT = 0;
    /// <summary> 文字列数の最大</summary>
    public static readonly int MAX_FORCEDATA_INGOT = 999;
    /// <summary> 部隊EXPの最小 </summary>
    public static readonly int MIN_FORCEDATA_EXP = 0;
    /// <summary> 部隊EXPの最大 </summary>
    public static readonly int MAX_FORCEDATA_EXP = 100000000;
    /// <summary> 庫内リソースの最小 </summary>
    public static readonly int MIN_FORCEDATA_BUDGET = 0;
    /// <summary> 庫内リソースの最大 </summary>
    public static readonly int MAX_FORCEDATA_BUDGET = 999999;
    /// <summary> 担当者の支払いの最小 </summary>
    public static readonly int MIN_FORCEDATA_PAYMENT = MIN_FORCEDATA_BUDGET;
    /// <summary> 担当者の支払いの最大 </summary>
    public static readonly int MAX_FORCEDATA_PAYMENT = MAX_FORCEDATA_BUDGET; 
    /// <summary> 部隊EXPの最小 </summary>
    public static readonly int MIN_FORCEDATA_LABEXP = MIN_FORCEDATA_EXP;
    /// <summary> 部隊EXPの最大 </summary>
    public static readonly int MAX_FORCEDATA_LABEXP = MAX_FORCEDATA_EXP;
    /// <summary> 陣営項目数 </summary>
    public static readonly int FORCEDATA_ENSIGN = 1;
    /// <summary> 記章項目数</summary>
    public static readonly int FORCEDATA_MEDALS = 41;
    /// <summary> 文字列数配列項目数 </summary>
    public static readonly int FORCEDATA_INGOT = 12;
    /// <summary> 庫内リソース配列項目数 </summary>
    public static readonly int FORCEDATA_BUDGET = STR_FORCEDATA_BUDGET.Count;
    /// <summary> 担当者の支払い配列項目数 </summary>
    public static readonly int FORCEDATA_PAYMENT = FORCEDATA_BUDGET;
    /// <summary> 戦闘成績配列項目数 </summary>
    public static readonly int FORCEDATA_RESULTINFO = 10;

    /// <summary> 所持リソース配列数項目数 </summary>
    public static readonly int FORCEDATA_RESOURCE = STR_FORCEDATA_BUDGET.Count;
    /// <summary> ペルソナ：現在の文字列数 /// </summary>
    public static readonly int FORCEDATA_RESULTNOW = STR_FORCEDATA_RESULTNOW.Count;
    /// <summary> ペルソナ：製造ランク配列項目数 </summary>
    public static readonly int FORCEDATA_LABLEVELS = 250;
    /// <summary> ペルソナ：研究解放配列項目数 </summary>
    public static readonly int FORCEDATA_LABOPENS = 250;

    /// <summary> 戦闘成績最小値 </summary>
    public static readonly int MIN_RESULTINFO_WIN = 0;
    /// <summary> 戦闘成績最大値 </summary>
    public static readonly int MAX_RESULTINFO_WIN = 999999;
    /// <summary> 戦闘成績最小値 </summary>
    public static readonly int MIN_RESULTINFO_LOSE = 0;
    /// <summary> 戦闘成績最大値 </summary>
    public static readonly int MAX_RESULTINFO_LOSE = 999999;
    /// <summary> 戦闘成績最小値 </summary>
    public static readonly int MIN_RESULTINFO_KILLED = 0;
    /// <summary> 戦闘成績最大値 </summary>
    public static readonly int MAX_RESULTINFO_KILLED = 999999;
    /// <summary> 戦闘成績最小値 </summary>
    public static readonly int MIN_RESULTINFO_DEAD = 0;
    /// <summary> 戦闘成績最大値 </summary>
    public static readonly int MAX_RESULTINFO_DEAD = 999999;
    /// <summary> 戦闘成績最小値 </summary>
    public static readonly int MIN_RESULTINFO_SCORE = 0;
    /// <summary> 戦闘成績最大値 </summary>
    public static readonly int MAX_RESULTINFO_SCORE = 999999;

    /// <summary> 文字列ミッション結果リスト </summary>
    public static readonly List<string> STR_MISSIONINFO_SCORE = new List<string>()
    {
        "G", "F", "E", "D", "C", "B", "A", "S", "+"
    };
    /// <summary>
    /// Eight members, G..S = 0..7, index LIST_MISSIONINFO_SCORE's eight floats; for example, C = 4
    /// gives 0.2f. STR_MISSIONINFO_SCORE has a ninth entry, "+", at index 8 with no enum member.
    /// </summary>
    public enum ENUM_MISSIONINFO_SCORE
    {
        /// <summary>
        /// This runs from G = 0 upward, the reverse of ENUM_MISSION_RANK, where Ｓ評価 = 0. For the
        /// same letter the two values always add to 7: S is 7 here and 0 there, C is 4 here and 3
        /// there.
        /// </summary>
        G=0,F,E,D,C,B,A,S
    }
    /// <summary>ランク値とLVの定数リスト</summary>
    public static readonly List<float> LIST_MISSIONINFO_SCORE = new List<float> { 0.0f,0.02f,0.05f,0.1f,0.2f,0.4f,0.6f,1.0f };
    /// <summary> 撃破の最小 </summary>
    public static readonly int MIN_MISSIONINFO_CLASH = 0;
    /// <summary> 撃破の最大 </summary>
    public static readonly int MAX_MISSIONINFO_CLASH = 9999;
    /// <summary> 勝利の最小 </summary>
    public static readonly int MIN_MISSIONINFO_WINS = 0;
    /// <summary> 勝利の最大 </summary>
    public static readonly int MAX_MISSIONINFO_WINS = 9999;
    /// <summary> 敗北の最小 </summary>
    public static readonly int MIN_MISSIONINFO_LOSE = 0;
    /// <summary> 敗北の最大 </summary>
    public static readonly int MAX_MISSIONINFO_LOSE = 9999;
    /// <summary> 勝率の最小 </summary>
    public static readonly float MIN_MISSIONINFO_RATE = 0;
    /// <summary> 勝率の最大 </summary>
    public static readonly float MAX_MISSIONINFO_RATE = 9999.999f;
    /// <summary> 撃破戦力の最小 </summary>
    public static readonly int MIN_MISSIONINFO_KILLED = 0;
    /// <summary> 撃破戦力の最大 </summary>
    public static readonly int MAX_MISSIONINFO_KILLED = 99999999;
    /// <summary> 文字列カテゴリリスト </summary>
    public static readonly List<string> STR_BASEINFO_CATEGORY = new List<string>(){
        "農業", "魔術", "工業", "商業", "医療", "軍事"
    };
    /// <summary> 文字列リソースリスト </summary>
    public static readonly List<string> STR_BASEINFO_TYPE = new List<string>(){
        "食料", "魔力", "資材", "資金"
    };
    /// <summary>
    /// Six categories index STR_BASEINFO_CATEGORY. DOMESTICDATA_CITY, DOMESTICDATA_MAPCOUNT and
    /// DOMESTICDATA_MAPOVERRIDECOUNT are all that list's count, 6.
    /// </summary>
    public enum ENUM_BASEINFO_CATEGORY
    {
        農業=0, 魔術, 工業, 商業, 医療, 軍事
    }
    /// <summary>
    /// -1 means none, followed by four resource types indexing STR_BASEINFO_TYPE. MIN_BASEINFO_TYPE
    /// is -1 and MAX_BASEINFO_TYPE is Count - 1 = 3.
    /// </summary>
    public enum ENUM_BASEINFO_TYPE
    {
        /// <summary>
        /// 食料 is pinned to 0 after the negative member, so 資金 ends at 3.
        /// </summary>
        無し = -1, 食料 = 0, 魔力, 資材, 資金
    }
    /// <summary> カテゴリの最小 </summary>
    public static readonly int MIN_BASEINFO_CATEGORY = 0;
    /// <summary> カテゴリの最大 </summary>
    public static readonly int MAX_BASEINFO_CATEGORY = STR_BASEINFO_CATEGORY.Count;
    /// <summary> ランクの最小 </summary>
    public static readonly int MIN_BASEINFO_RANK = 1;
    /// <summary> ランクの最大 </summary>
    public static readonly int MAX_BASEINFO_RANK = 99;
    /// <summary> 配置数の最小 </summary>
    public static readonly int MIN_BASEINFO_ADDS = 0;
    /// <summary> 配置数の最大 </summary> 
    public static readonly int MAX_BASEINFO_ADDS = 999999;
    /// <summary> 係数の最小 </summary>
    public static readonly int MIN_BASEINFO_COEFFICIENT = 0;
    /// <summary> 係数の最大 </summary>
    public static readonly int MAX_BASEINFO_COEFFICIENT = 50;
    /// <summary> 種類の最小 </summary>
    public static readonly int MIN_BASEINFO_TYPE = (int)(ENUM_BASEINFO_TYPE.無し);
    /// <summary> 種類の最大 </summary>
    public static readonly int MAX_BASEINFO_TYPE = STR_BASEINFO_TYPE.Count - 1;
    /// <summary> 管理施設情報の係数項目数 </summary>
    public static readonly int BASEINFO_COEFFICIENT = 2;
    /// <summary> 管理施設情報の管理数項目数 </summary>
    public static readonly int BASEINFO_TYPE = 2;

    /// <summary> 文字列マップ情報リスト</summary>
    public static readonly List<string> STR_DOMESTICDATA_MAPCOUNT = new List<string>()
    {
        "自軍", "敵軍", "無所属", "総計"
    };
    /// <summary>
    /// -1 is neutral, 0 is own and 1 is enemy. MIN_DOMINION (-1) and MAX_DOMINION (1) bound these
    /// three, while 敵軍勢力最大 = 99 lies outside that pair.
    /// </summary>
    public enum ENUM_DOMINION
    {
        未所属中立 = -1, 自軍勢力 = 0, 敵軍勢力 = 1, 敵軍勢力最大 = 99
    }
    /// <summary>
    /// Values 0..3 index STR_DOMESTICDATA_MAPCOUNT's four labels in the same order.
    /// </summary>
    public enum ENUM_DOMESTICDATA_MAPCOUNT
    {
        自軍 = 0, 敵軍 = 1, 無所属 = 2, 総計 = 3
    }
    /// <summary>
    /// This has the same four names and values as ENUM_DOMESTICDATA_MAPCOUNT, and
    /// DOMESTICFUNCTION_DOMINION_COUNT (4) equals its member count.
    /// </summary>
    public enum ENUM_DOMESTICFUNCTION_DOMINION_COUNT
    {
        自軍 = 0, 敵軍 = 1, 無所属 = 2, 総計 = 3
    }
    /// <summary> 管理施設情報の施設名アイテム項目数(農業、魔術、工業、商業、医療、軍事) </summary>
    public static readonly int DOMESTICDATA_TOTAL = STR_BASEINFO_TYPE.Count;
    /// <summary> 管理施設情報の施設名アイテム項目数(農業、魔術、工業、商業、医療、軍事) </summary>
    public static readonly int DOMESTICDATA_CITY = STR_BASEINFO_CATEGORY.Count;
    /// <summary> 占有率価格リソースリスト項目数 </summary>
    public static readonly int DOMESTICDATA_MAPCOUNT = STR_BASEINFO_CATEGORY.Count;
    /// <summary> リソースマスの数のリスト項目数 </summary>
    public static readonly int DOMESTICDATA_MAPOVERRIDECOUNT = STR_BASEINFO_CATEGORY.Count;

    /// <summary>リソースのNowの最小</summary>
    public static readonly int MIN_RESOURCEDATA_NOW = 0;
    /// <summary>リソースのNowの最大</summary>
    public static readonly int MAX_RESOURCEDATA_NOW = 9999999;
    /// <summary>リソースのNowの最大</summary>
    public static readonly int MAX_RESOURCEDATA_NOW999 = 999;
    /// <summary>リソースのAddの最小</summary>
    public static readonly int MIN_RESOURCEDATA_ADD = 0;
    /// <summary>リソースのAddの最大</summary>
    public static readonly int MAX_RESOURCEDATA_ADD = 9999999;
    /// <summary>リソースのRewardの最小</summary>
    public static readonly int MIN_RESOURCEDATA_REWARD = 0;
    /// <summary>リソースのRewardの最大</summary>
    public static readonly int MAX_RESOURCEDATA_REWARD = 9999999;

    /// <summary> 文字列敵までの距離補正 </summary>
    public static readonly List<string> STR_GEOGRAPHDATASET_EFFECT = new List<string>(){
        "男", "女", "人", "魔", "神", "獣", "樹", "海", "器", "竜", "死", "蟲", "炎", "雷", "氷", "毒", "飛", "騎", "夜", "超"
    };
    /// <summary>
    /// Twenty members repeat the first twenty of ENUM_SPECIAL in the same order and index
    /// STR_GEOGRAPHDATASET_EFFECT. GEOGRAPHDATASET_EFFECT is that list's count, 20.
    /// </summary>
    public enum ENUM_GEOGRAPHDATASET_EFFECT
    {
        /// <summary>
        /// Effect values for these entries have the bounds MIN_/MAX_GEOGRAPHDATASET_EFFECT
        /// (-99..99) and the initial value 0.
        /// </summary>
        男 = 0, 女, 人, 魔, 神, 獣, 樹, 海, 器, 竜, 死, 蟲, 炎, 雷, 氷, 毒, 飛, 騎, 夜, 超
    }
    /// <summary> 地形補正値の初期値 </summary>
    public static readonly int INIT_GEOGRAPHDATASET_EFFECT = 0;
    /// <summary> 地形補正値の最小</summary>
    public static readonly int MIN_GEOGRAPHDATASET_EFFECT = -99;
    /// <summary> 地形補正値の最大</summary>
    public static readonly int MAX_GEOGRAPHDATASET_EFFECT = 99;
    /// <summary> 種間レーション値最小 </summary>
    public static readonly int MIN_GEOGRAPHDATASET_TYPE = 0;
    /// <summary> 種間レーション値最大 </summary>
    public static readonly int MAX_GEOGRAPHDATASET_TYPE = 999999;

    /// <summary>取得する画像の項目数</summary>
    public static readonly int GEOGRAPHDATASET_IMAGE = 2;
    /// <summary>取得する地形の項目数</summary>
    public static readonly int GEOGRAPHDATASET_EFFECT = STR_GEOGRAPHDATASET_EFFECT.Count;

    //---------------------------------------------------
    /// <summary> 文字列難易度 </summary>
    public static readonly List<string> STR_DIFFICULTY = new List<string>(){
        "Easy", "Normal", "Hard", "VeryHard", "Nightmare"
    };
    /// <summary> 文字列難易度 </summary>
    public static readonly List<string> STR_DIFFICULTY2 = new List<string>(){
        "バーサク０", "バーサク１", "バーサク２", "バーサク３", "バーサク４", "バーサク５", "バーサク６"
    };
    /// <summary> 文字列ゲームモード </summary>
    public static readonly List<string> STR_GAMEMODE = new List<string>(){
        "通常モード", "専用モード"
    };
    /// <summary> 文字列引継リスト </summary>
    public static readonly List<string> STR_TRANSFERS = new List<string>(){
        "引継無し(新生軍)", "通常引継(遺産相続)"
    };
    /// <summary> リザルト結果 </summary>
    public static readonly List<string> STR_RESULT = new List<string>(){
        "skip勝利", "勝利", "引分", "敗北", "撤退", "全滅"
    };
    /// <summary> 報酬リスト </summary>
    public static readonly List<string> STR_FINALREWARDLIST = new List<string>(){
        "食料", "魔力", "資材", "資金", "戦果ダメージ累計", "被害ダメージ累計"
    };

    /// <summary>
    /// VeryEasy = -1 sits below MIN_DIFFICULTY (0) and has no entry in STR_DIFFICULTY, so only
    /// values 0..4 can index the label list. INIT_DIFFICULTY is 1, i.e. Normal.
    /// </summary>
    public enum ENUM_DIFFICULTY
    {
        VeryEasy = -1,Easy = 0, Normal, Hard, VeryHard, Nightmare
    }
    /// <summary>
    /// Seven members, 0..6, match the seven labels of STR_DIFFICULTY2. MAX_DIFFICULTY2 is 6 and
    /// INIT_DIFFICULTY2 is 0.
    /// </summary>
    public enum ENUM_DIFFICULTY2
    {
        /// <summary>
        /// The member names are written differently from the STR_DIFFICULTY2 labels, so
        /// Enum.ToString() does not reproduce the list text. The label has to be looked up by the
        /// integer value.
        /// </summary>
        バーサク零 = 0, バーサク壱, バーサク弐, バーサク参, バーサク肆, バーサク伍, バーサク陸
    }
    /// <summary>
    /// Values 0..1 are bounded by MIN_GAMEMODE and MAX_GAMEMODE, the latter being
    /// STR_GAMEMODE.Count - 1.
    /// </summary>
    public enum ENUM_GAMEMODE
    {
        通常モード = 0, 専用モード
    }
    /// <summary>
    /// The two values follow STR_TRANSFERS order. The member names are shorter than the list texts,
    /// so display text comes from the list by index.
    /// </summary>
    public enum ENUM_TRANSFERS {
        引継無し = 0, 通常引継
    }
    /// <summary>
    /// Values run -2..3, the range of MIN_RESULT and MAX_RESULT, and the two negative values are
    /// the win results. STR_RESULT lists the same six results in order from index 0, so a result's
    /// label index is value + 2: 敗北 = 1 → STR_RESULT[3].
    /// </summary>
    public enum ENUM_RESULT
    {
        skip勝利 = -2, 勝利 = -1, 引分 = 0, 敗北 = 1, 撤退 = 2, 全滅 = 3
    }
    /// <summary>
    /// Six members, 0..5, match STR_FINALREWARDLIST and GAMEDATA_FINALREWARDLIST = 6. The first
    /// four repeat the resource order of ENUM_BASEINFO_TYPE.
    /// </summary>
    public enum ENUM_FINALREWARDLIST
    {
        食料 = 0, 魔力, 資材, 資金, 戦果ダメージ累計, 被害ダメージ累計
    }
    /// <summary>
    /// Ten screens take values 0..9. MIN_SCREENMODE and MAX_SCREENMODE are cast from ホーム and 設定, so
    /// a member added after 設定 also needs the MAX initializer moved.
    /// </summary>
    public enum ENUM_SCREENMODE
    {
        ホーム = 0, ミッション選択, 編成, 装備, 雇用, 内政, 報償, ＳＬＧ, 戦闘, 設定
    }
    /// <summary>
    /// Values run 0..6, and MIN_ROUTE and MAX_ROUTE are read from 共通 and ニュートラル.
    /// </summary>
    public enum ENUM_ROUTE
    {
        共通 = 0, ロウ, カオス, トゥルー, ゲームオーバー, 中途エンド, ニュートラル
    }
    /// <summary>
    /// Three values, 0..2; this file has no label list or range constants for them.
    /// </summary>
    public enum ENUM_HEROINE_STATUS
    {
        善 = 0, 悪, 覚醒
    }
    /// <summary>
    /// Five values, 0..4; likewise without a label list in this file.
    /// </summary>
    public enum ENUM_HEROINE_TYPE
    {
        初期加入 = 0, 共通加入, ロウのみ, カオスのみ, ボーナス加入
    }
    /// <summary>
    /// Four values, 0..3. The names 編成 and 装備 also appear in ENUM_SCREENMODE with different numbers
    /// (2 and 3 there, 1 and 2 here), so the two enums cannot be cast into each other.
    /// </summary>
    public enum ENUM_MENU_INDEX
    {
        作戦 = 0, 編成, 装備, 産卵
    }
    /// <summary> 難易度の最小</summary>
    public static readonly int MIN_DIFFICULTY = 0;
    /// <summary> 難易度初期値</summary>
    public static readonly int INIT_DIFFICULTY = 1;
    /// <summary> 難易度の最大</summary>
    public static readonly int MAX_DIFFICULTY = STR_DIFFICULTY.Count - 1;
    /// <summary> 難易度の最小</summary>
    public static readonly int MIN_DIFFICULTY2 = 0;
    /// <summary> 難易度初期値</summary>
    public static readonly int INIT_DIFFICULTY2 = 0;
    /// <summary> 難易度の最大</summary>
    public static readonly int MAX_DIFFICULTY2 = STR_DIFFICULTY2.Count - 1;
    /// <summary> ゲームモードの最小</summary>
    public static readonly int MIN_GAMEMODE = 0;
    /// <summary> ゲームモードの最大</summary>
    public static readonly int MAX_GAMEMODE = STR_GAMEMODE.Count - 1;
    /// <summary> 引継データの最小 </summary>
    public static readonly int MIN_TRANSFERS = 0;
    /// <summary> 引継データの最大 </summary>
    public static readonly int MAX_TRANSFERS = STR_GAMEMODE.Count - 1;
    /// <summary> ターンの最小</summary>
    public static readonly int MIN_TURN = 0;
    /// <summary> ターンの最大</summary>
    public static readonly int MAX_TURN = 999;
    /// <summary> ミッションの最小</summary>
    public static readonly int MIN_MISSIONS = 0;
    /// <summary> ミッションの最大</summary>
    public static readonly int MAX_MISSIONS = 999;
    /// <summary> チャプターの最小</summary>
    public static readonly int MIN_CHAPTER = 0;
    /// <summary> チャプターの最大</summary>
    public static readonly int MAX_CHAPTER = FORCEDATA_RESULTINFO - 1;
    /// <summary> ステージの最小</summary>
    public static readonly int MIN_STAGE = NONINDEX;
    /// <summary> ステージの最大</summary>
    public static readonly int MAX_STAGE = 99999;
    /// <summary> 進軍数の最小</summary>
    public static readonly int MIN_ADVANCE = 0;
    /// <summary> 進軍数の最大</summary>
    public static readonly int MAX_ADVANCE = 999999999;
    /// <summary> 表示モードの初期値</summary>
    public static readonly int MIN_SCREENMODE = (int)(ENUM_SCREENMODE.ホーム);
    /// <summary> 表示モードの最大</summary>
    public static readonly int MAX_SCREENMODE = (int)(ENUM_SCREENMODE.設定);
    /// <summary> ミッションクリア数の最小</summary>
    public static readonly int MIN_MISSIONCLEAR = 0;
    /// <summary> ミッションクリア数の最大</summary>
    public static readonly int MAX_MISSIONCLEAR = 99;
    /// <summary> ミッションクリア数の最小</summary>
    public static readonly int MIN_QUESTCLEAR = 0;
    /// <summary> ミッションクリア数の最大</summary>
    public static readonly int MAX_QUESTCLEAR = 99;
    /// <summary> 文字列属性爬蟲最小　機能無しのため未調整を明記 </summary>
    public static readonly int MIN_GAUGE = 0;
    /// <summary> 文字列属性爬蟲最大 </summary>
    public static readonly int MAX_GAUGE = 1000;
    /// <summary> ストック数最小 </summary>
    public static readonly int MIN_STOCK = 0;
    /// <summary> ストック数最大 </summary>
    public static readonly int MAX_STOCK = 2;
    /// <summary> 作戦分岐最小　機能無しのため未調整を明記 </summary>
    public static readonly int MIN_GUILD = 0;
    /// <summary> 作戦分岐最大　機能無しのため未調整を明記 </summary>
    public static readonly int MAX_GUILD = 99;
    /// <summary> 秩序行動最小　機能無しのため未調整を明記 </summary>
    public static readonly int MIN_LAW = 0;
    /// <summary> 秩序行動最大 </summary>
    public static readonly int MAX_LAW = 999;
    /// <summary> 混沌行動最小　機能無しのため未調整を明記 </summary>
    public static readonly int MIN_CHAOS = 0;
    /// <summary> 混沌行動最大 </summary>
    public static readonly int MAX_CHAOS = 999;
    /// <summary> 破壊行動最小　機能無しのため未調整を明記 </summary>
    public static readonly int MIN_RUIN = 0;
    /// <summary> 破壊行動最大 </summary>
    public static readonly int MAX_RUIN = 999;
    /// <summary> 移動歩数最小　機能無しのため未調整を明記 </summary>
    public static readonly int MIN_MOVED = 0;
    /// <summary> 移動歩数最大 </summary>
    public static readonly int MAX_MOVED = 99;
    /// <summary> ルート進行値最小　機能無しのため未調整を明記 </summary>
    public static readonly int MIN_ROUTE = (int)(ENUM_ROUTE.共通);
    /// <summary> ルート進行値最大 </summary>
    public static readonly int MAX_ROUTE = (int)(ENUM_ROUTE.ニュートラル);
    /// <summary> クリア数最小　機能無しのため未調整を明記 </summary>
    public static readonly int MIN_CLEAR = 0;
    /// <summary> クリア数最大 </summary>
    public static readonly int MAX_CLEAR = 999;
    /// <summary> ゲームオーバー数最小　機能無しのため未調整を明記 </summary>
    public static readonly int MIN_GAMEOVER = 0;
    /// <summary> ゲームオーバー数最大 </summary>
    public static readonly int MAX_GAMEOVER = 999;
    /// <summary> バトルリザルト値最小(skip勝利 = -2) </summary>
    public static readonly int MIN_RESULT = (int)(ENUM_RESULT.skip勝利);
    /// <summary> バトルリザルト値最大 </summary>
    public static readonly int MAX_RESULT = (int)(ENUM_RESULT.全滅);
    /// <summary> 攻防ラウンド最小 数値実態なし </summary> 
    public static readonly int MIN_BATTLEROUND = 0;
    /// <summary> 攻防ラウンド最大 数値実態なし</summary>
    public static readonly int MAX_BATTLEROUND = 10;
    /// <summary> 報酬最小 </summary>
    public static readonly int MIN_FINALREWARDLIST = 0;
    /// <summary> 報酬最大 </summary>
    public static readonly int MAX_FINALREWARDLIST = 9999999;
    /// <summary> バトル戦術再計算数最小 数値実態なし</summary>
    public static readonly int MIN_COUNTBATTLE = 1;
    /// <summary> バトル戦術再計算数最大 数値実態なし</summary>
    public static readonly int MAX_COUNTBATTLE = 9999;
    /// <summary>リソースのNowの最小</summary>
    public static readonly int MIN_GAMEDATA_RESOURCE = 0;
    /// <summary>リソースのNowの最大</summary>
    public static readonly int MAX_GAMEDATA_RESOURCE = 9999999;

    /// <summary>取得するボーナスの項目数</summary>
    public static readonly int GAMEDATA_BONUS = 4;
    /// <summary>取得するリソースの項目数</summary>
    public static readonly int GAMEDATA_RESOURCE = 4;
    /// <summary>取得する開始時間の項目数</summary>
    public static readonly int GAMEDATA_STARTTIME = 2;
    /// <summary>取得するシーン経過の項目数</summary>
    public static readonly int GAMEDATA_INVASION = 2;
    /// <summary>取得する作戦データの項目数</summary>
    public static readonly int GAMEDATA_GUILD = 4;
    /// <summary>取得するBGMの項目数</summary>
    public static readonly int GAMEDATA_BGM = 4;
    /// <summary>取得するメッセージの項目数</summary>
    public static readonly int GAMEDATA_MESSAGE = 20;
    /// <summary> 取得する項目数(load.txtの各員数×入力挿入メソッド配列に合わせる) 総戦力兵士HP(player/enemy)＋赤青労働力(player/enemy)＋時間帯＋オーダー＋スキル配列(4種類)</summary>
    public static readonly int GAMEDATA_SCRIPTS = 200;
    /// <summary> 取得するファイナルビューの項目数 </summary>
    public static readonly int GAMEDATA_FINALVIEWLIST = 10;
    /// <summary> 取得する戦果の項目数 </summary>
    public static readonly int GAMEDATA_FINALREWARDLIST = 6;
    /// <summary> 取得するバトルデータ配列項目数（battleData.txt）</summary>
    public static readonly int GAMEDATA_BATTLEDATAS = 4;
    /// <summary> 取得するバトルデータ配列項目数（missionBattleData.txt）</summary>
    public static readonly int GAMEDATA_MISSIONBATTLEDATAS = 4;

    /// <summary> 魔皇の項目数</summary>
    public static readonly int MAGNA = 41;
    /// <summary> 母後の項目数</summary>
    public static readonly int MOTHER = 13;

    /// <summary> 魔皇の最小</summary>
    public static readonly int MIN_MAGNA = 0;
    /// <summary> 母後の最小</summary>
    public static readonly int MIN_MOTHER = 0;

    /// <summary>進行ポイントの基礎値最小</summary>
    public static readonly int MIN_PHASEDATA_BASIC = 0;
    /// <summary>進行ポイントの基礎値最大 </summary>
    public static readonly int MAX_PHASEDATA_BASIC = 99;
    /// <summary>進行ポイントの追加値最小</summary>
    public static readonly int MIN_PHASEDATA_ADD = 0;
    /// <summary>進行ポイントの追加値最大</summary>
    public static readonly int MAX_PHASEDATA_ADD = 99;
    /// <summary>進行ポイントの現在値最小</summary>
    public static readonly int MIN_PHASEDATA_NOW = 0;
    /// <summary>進行ポイントの現在値最大</summary>
    public static readonly int MAX_PHASEDATA_NOW = 99;

    /// <summary> 文字列属性リスト 0:ダンジョン 1:バトルイベント 2:Ｈイベント 3:会話イベント  </summary>
    public static readonly List<string> STR_MISSIONDATASET_CATEGORY = new List<string>()
    {
        "ダンジョン", "バトルイベント", "Ｈイベント", "会話イベント"
    };
    /// <summary>
    /// Four members, 0..3, index STR_MISSIONDATASET_CATEGORY. MIN_ and MAX_MISSIONDATASET_CATEGORY
    /// are 0 and that list's Count - 1 = 3.
    /// </summary>
    public enum ENUM_MISSIONDATASET_CATEGORY
    {
        /// <summary>
        /// Ｈイベント uses a full-width letter, matching the label text in STR_MISSIONDATASET_CATEGORY
        /// character for character.
        /// </summary>
        ダンジョン = 0, バトルイベント, Ｈイベント, 会話イベント
    }
    /// <summary>
    /// -1 marks a special condition and 0 means no limit. MIN_MISSIONDATASET_LIMIT is -1, and
    /// MAX_MISSIONDATASET_LIMIT reuses MAX_MISSIONDATASET_CHAPTER (8), so positive limits share the
    /// chapter range's upper end.
    /// </summary>
    public enum ENUM_MISSIONDATASET_LIMIT
    {
        特殊条件 = -1, 期限無し = 0
    }

    /// <summary> ミッションチャプターの最小 </summary>
    public static readonly int MIN_MISSIONDATASET_CHAPTER = -2;
    /// <summary> ミッションチャプターの最大 </summary>
    public static readonly int MAX_MISSIONDATASET_CHAPTER = 8;
    /// <summary> ミッション種類の最小 </summary>
    public static readonly int MIN_MISSIONDATASET_TYPE = -1;
    /// <summary> ミッション種類の最大 </summary>
    public static readonly int MAX_MISSIONDATASET_TYPE = 99;
    /// <summary> ミッションカテゴリの最小 </summary>
    public static readonly int MIN_MISSIONDATASET_CATEGORY = (int)(ENUM_MISSIONDATASET_CATEGORY.ダンジョン);
    /// <summary> ミッションカテゴリの最大 </summary>
    public static readonly int MAX_MISSIONDATASET_CATEGORY = STR_MISSIONDATASET_CATEGORY.Count - 1;
    /// <summary>ミッション回数の最小</summary>
    public static readonly int MIN_MISSIONDATASET_DIFF = 1;
    /// <summary>ミッション回数の最大</summary>
    public static readonly int MAX_MISSIONDATASET_DIFF = 9;
    /// <summary>ミッション制限の最小</summary>
    public static readonly int MIN_MISSIONDATASET_LIMIT = (int)ENUM_MISSIONDATASET_LIMIT.特殊条件;
    /// <summary>ミッション制限の最大</summary>
    public static readonly int MAX_MISSIONDATASET_LIMIT = MAX_MISSIONDATASET_CHAPTER;
    /// <summary>ミッション位置情報の最小</summary>
    public static readonly int MIN_MISSIONDATASET_MOVED = 0;
    /// <summary>ミッション位置情報の最大</summary>
    public static readonly int MAX_MISSIONDATASET_MOVED = 9;
    /// <summary>ミッションCOST_TURNの最小</summary>
    public static readonly int MIN_MISSIONDATASET_COSTTURN = 0;
    /// <summary>ミッションCOST_TURNの最大</summary>
    public static readonly int MAX_MISSIONDATASET_COSTTURN = 99;
    /// <summary>ミッション防衛戦力の最小</summary>
    public static readonly int MIN_MISSIONDATASET_PROVISION = 0;
    /// <summary>ミッション防衛戦力の最大</summary>
    public static readonly int MAX_MISSIONDATASET_PROVISION = 999;
    /// <summary>ミッション目標の最小</summary>
    public static readonly int MIN_MISSIONDATASET_GOAL = 0;
    /// <summary>ミッション目標の最大</summary>
    public static readonly int MAX_MISSIONDATASET_GOAL = 999;
    /// <summary>ミッション攻囲戦力の最小</summary>
    public static readonly int MIN_MISSIONDATASET_ATTACKS = 0;
    /// <summary>ミッション攻囲戦力の最大</summary>
    public static readonly int MAX_MISSIONDATASET_ATTACKS = 999;

    /// <summary>取得するキャラクターの項目数</summary>
    public static readonly int MISSIONDATASET_CHARACTER = 2;

    /// <summary>戦闘結果報酬資源の最小</summary>
    public static readonly int MIN_REWARDDATA_RESOURCE = 0;
    /// <summary>戦闘結果報酬資源の最大</summary>
    public static readonly int MAX_REWARDDATA_RESOURCE = 99999;
    
    /// <summary>取得する報酬スキルの項目数</summary>
    public static readonly int REWARDDATA_RESOURCE = 6;
    /// <summary>取得する報酬アイテムの項目数</summary>
    public static readonly int REWARDDATA_SPECIAL = 6;

    /// <summary>戦闘結果の最小</summary>
    public static readonly int MIN_BATTLEDATACONTROL_RESULT = MIN_RESULT;
    /// <summary>戦闘結果の最大</summary>
    public static readonly int MAX_BATTLEDATACONTROL_RESULT = MAX_RESULT;
    /// <summary>戦闘攻撃側の最小</summary>
    public static readonly int MIN_BATTLEDATACONTROL_ATTACKER = 0;
    /// <summary>戦闘攻撃側の最大</summary>
    public static readonly int MAX_BATTLEDATACONTROL_ATTACKER = 1;

    /// <summary>戦闘達成目標の項目数(プレイヤー=３/敵=３)</summary>
    public static readonly int BATTLEDATACONTROL_PLAYER = 3;
    /// <summary>戦闘達成目標の項目数(プレイヤー=３/敵=３)</summary>
    public static readonly int BATTLEDATACONTROL_ENEMY = BATTLEDATACONTROL_PLAYER;
    /// <summary>戦術戦闘達成目標の項目数</summary>
    public static readonly int BATTLEDATACONTROL_ASSISTPLAYER = BATTLEDATACONTROL_PLAYER;
    /// <summary>戦術戦闘達成目標の項目数</summary>
    public static readonly int BATTLEDATACONTROL_ASSISTENEMY = BATTLEDATACONTROL_ASSISTPLAYER;

    /// <summary>支援スキルアップ回数の項目数</summary>
    public static readonly int ASSISTDATACONTROL_PLAYER = 3;
    /// <summary>支援スキルアップ回数の項目数</summary>
    public static readonly int ASSISTDATACONTROL_ENEMY = ASSISTDATACONTROL_PLAYER;

    /// <summary> 文字列テキスト項目 </summary>
    public static readonly List<string> STR_TITLEDATASET_POS = new List<string>(){
        "両方可", "接頭のみ", "接尾のみ"
    };
    /// <summary>
    /// Values 0..2 index STR_TITLEDATASET_POS, and MAX_TITLEDATASET_POS is Count - 1 = 2.
    /// </summary>
    public enum ENUM_TITLEDATASET_POS
    {
        両方可 = 0, 接頭のみ, 接尾のみ
    }

    /// <summary>称号コードの最小</summary>
    public static readonly int MIN_TITLEDATASET_RANK = 0;
    /// <summary>称号コードの最大</summary>
    public static readonly int MAX_TITLEDATASET_RANK = 99;
    /// <summary>テキスト項目の最小</summary>
    public static readonly int MIN_TITLEDATASET_POS = 0;
    /// <summary>テキスト項目の最大</summary>
    public static readonly int MAX_TITLEDATASET_POS = STR_TITLEDATASET_POS.Count - 1;
    /// <summary>取得する記章の項目数</summary>
    public static readonly int TITLEDATASET_MEDAL = 3;
    /// <summary>称号ステータスの項目数</summary>
    public static readonly int TITLEDATASET_STATUS = 4;

    /// <summary>
    /// Three types take values 0..2. MIN_ and MAX_SCRIPTEVENTDATASET_TYPE are the literals 0 and 2,
    /// which match only while the enum keeps three members.
    /// </summary>
    public enum ENUM_SCRIPTEVENTDATASET_TYPE
    {
        戦闘開始時 = 0, 勝利時, 敗北時
    }
    /// <summary>
    /// Three sides take values 0..2, with 指定無し = 2 as the highest value rather than -1 as in the
    /// other "none" members of this class. MAX_SCRIPTEVENTDATASET_SIDE is 2.
    /// </summary>
    public enum ENUM_SCRIPTEVENTDATASET_SIDE
    {
        自軍側 = 0, 敵軍側, 指定無し
    }
    /// <summary>種類の最小</summary>
    public static readonly int MIN_SCRIPTEVENTDATASET_TYPE = 0;
    /// <summary>種類の最大</summary>
    public static readonly int MAX_SCRIPTEVENTDATASET_TYPE = 2;
    /// <summary>種類の最小</summary>
    public static readonly int MIN_SCRIPTEVENTDATASET_SIDE = 0;
    /// <summary>種類の最大</summary>
    public static readonly int MAX_SCRIPTEVENTDATASET_SIDE = 2;

    /// <summary>記章分類（メダル未所属）</summary>
    public static readonly int NON_MEDALDATA_CATEGORY = 0;
    /// <summary>記章分類の最小（ATK1の１）</summary>
    public static readonly int MIN_MEDALDATA_CATEGORY = 1;
    /// <summary>記章分類の最大</summary>
    public static readonly int MAX_MEDALDATA_CATEGORY = 999;

    /// <summary> 文字列属性リスト 0:物理 1:魔法  </summary>
    public enum ENUM_ACTIVESKILLDATASET_CATEGORY
    {
        /// <summary>
        /// 物理 = 0 and 魔法 = 1; this file defines no parallel label list or range constants for them.
        /// </summary>
        物理 = 0, 魔法
    }
    /// <summary> 文字列属性リスト 0:均一 1:無作為  </summary>
    public enum ENUM_ACTIVESKILLDATASET_TARGET
    {
        /// <summary>
        /// 均一 = 0 and 無作為 = 1.
        /// </summary>
        均一 = 0, 無作為
    }
    /// <summary> 文字列属性リスト 0:近距離 1:遠距離  </summary>
    public enum ENUM_ACTIVESKILLDATASET_RANGE
    {
        /// <summary>
        /// 近距離 = 0 and 遠距離 = 1.
        /// </summary>
        近距離 = 0, 遠距離
    }
    /// <summary> 文字列属性リスト -1:他 0:攻撃 1:回復 2:支援 3:異常  </summary>
    public enum ENUM_ACTIVESKILLDATASET_TYPE
    {
        /// <summary>
        /// 他 = -1 sits before 攻撃 = 0, so anything indexing by this value has to treat -1
        /// separately. The other types run 0..3.
        /// </summary>
        他 = -1, 攻撃 = 0, 回復, 支援, 異常
    }
    /// <summary> 文字列属性リスト 0:通常スキル 1:奥義スキル 2:基本行動 3:消耗品 </summary>
    public enum ENUM_ACTIVESKILLDATASET_CLASSIFICATION
    {
        /// <summary>
        /// Values run 0..3, with 消耗品 = 3 last.
        /// </summary>
        通常スキル = 0, 奥義スキル, 基本行動, 消耗品
    }
    /// <summary>
    /// Two members, 0 and 1, match the ACTIVESKILLDATA_RECASTADDRATE = 2 slots. The haste slot is
    /// bounded 0..500 and the slow slot 0..2000 by the constants that follow.
    /// </summary>
    public enum ENUM_ACTIVESKILLDATA_RECASTADDRATE
    {
        ヘイスト = 0, スロー
    }
    /// <summary>取得するエフェクトの項目数</summary>
    public static readonly int ACTIVESKILLDATASET_EFFECT = 5;
    /// <summary>取得する前提の項目数</summary>
    public static readonly int ACTIVESKILLDATASET_PREMISE = 3;
    /// <summary>取得するボイスの項目数</summary>
    public static readonly int ACTIVESKILLDATASET_VOICE = 3;
    /// <summary>取得するエフェクトの項目数</summary>
    public static readonly int ACTIVESKILLDATASET_FX = 2;
    /// <summary>取得するサウンドの項目数</summary>
    public static readonly int ACTIVESKILLDATASET_SOUND = 2;
    /// <summary>HASTEの最小</summary>
    public static readonly int MIN_ACTIVESKILLDATA_RECASTADDRATE_HASTE = 0;
    /// <summary>HASTEの最大</summary>
    public static readonly int MAX_ACTIVESKILLDATA_RECASTADDRATE_HASTE = 500;
    /// <summary>SLOWの最小</summary>
    public static readonly int MIN_ACTIVESKILLDATA_RECASTADDRATE_SLOW = 0;
    /// <summary>SLOWの最大</summary>
    public static readonly int MAX_ACTIVESKILLDATA_RECASTADDRATE_SLOW = 2000;
    /// <summary>取得するユニットの項目数</summary>
    public static readonly int ACTIVESKILLDATA_RECASTADDRATE = 2;
    
    /// <summary> 文字列タイプリスト 0:単体 1:師団 2:強化 3:弱体 4:開幕 5:継続 6:支援 10:一般 </summary>
    public enum ENUM_PASSIVEDATASET_TYPE
    {
        /// <summary>
        /// Values 0..6 are consecutive, then 一般 jumps to 10. That leaves 7..9 inside
        /// MIN_/MAX_PASSIVEDATASET_TYPE (0..10) without a member name.
        /// </summary>
        単体 = 0, 師団 , 強化, 弱体, 開幕, 継続, 支援, 一般 = 10
    }
    /// <summary>種類の最小</summary>
    public static readonly int MIN_PASSIVEDATASET_TYPE = 0;
    /// <summary>種類の最大</summary>
    public static readonly int MAX_PASSIVEDATASET_TYPE = 10;
    /// <summary>リミットの最小</summary>
    public static readonly int MIN_PASSIVEDATASET_LIMIT = -999;
    /// <summary>リミットの初期</summary>
    public static readonly int INIT_PASSIVEDATASET_LIMIT = 0;
    /// <summary>リミットの最大</summary>
    public static readonly int MAX_PASSIVEDATASET_LIMIT = 999;
    /// <summary>強制雇用者魔素長所回収リザルト時（戦闘発生で難易度上昇ミッションの報酬として表示できる様に）</summary>
    public static readonly int INIT_ENCMAG = 1;
    /// <summary> 文字列スキル専用AB016,17SC034,35リスト </summary>
    public static readonly List<string> STR_SKILLLEGION = new List<string>()
    {
        "AB016","AB017","SC034","SC035"
    };
    /// <summary> ドロップ数の最大</summary>
    public static readonly int ITEM_DROP_COUNT = 12;
    /// <summary> ドロップレア数の最大</summary>
    public static readonly int ITEM_RARE_COUNT = 14;

    /// <summary> アイテムドロップ率配列：計14(1だけ2個/計13)以上の要素は小数＋15を記載し残終わりアイテム成わけドロップする仕組み </summary>
    public static readonly List<int> DROPRATE = new List<int>()
    {
        0,20,40,80,160,240,320,480,640,800,960,1280,1600,1800,2400,3200,4000,4800,5600,6600,7600,8600,9900,11200,
        12500,14000,15500,17000,18700,20400,22100,24000,25900,27800,29700,32000,35000,39000,44000,49500,56500,66000
    };
    /// <summary> アイテムレアドロップ率乱数配列：撥ねられた数値を以下の確率で分布する </summary>
    public static readonly List<int> DROP13 = new List<int>(){
        0,1,1,2,2,3,3,3,4,4,4,5,5,5,6,6,6,7,7,7,8,8,8,9,9,9,10,10,10,11,11,11,12,12,12,13,13,13,14,14,14,14,14
    };

    /// <summary> 文字列ミッション結果リスト </summary>
    public static readonly List<string> STR_MISSION_RANK = new List<string>()
    {
        "S","A","B","C","D","E","F","G"
    };
    /// <summary> 文字列ミッション結果リスト </summary>
    public static readonly List<string> STR_MISSION_RANKPLUS = new List<string>()
    {
        null,"+"
    };
    /// <summary>
    /// Ｓ評価 = 0 comes first, so the rank tables below are read S-first. For example, Ｃ評価 (3) gives
    /// STR_MISSION_RANK "C", REM_BORDER -3, REM_POINT 8, REM_STONE 4 and REM_SCORERATE 200.
    /// </summary>
    public enum ENUM_MISSION_RANK
    {
        /// <summary>
        /// The first member is explicit at 0 and the rest follow 1..7, matching the eight entries
        /// of STR_MISSION_RANK, REM_BORDER, REM_POINT, REM_STONE, REM_SCORERATE and REM_ETC.
        /// </summary>
        Ｓ評価 = 0,
        Ａ評価,
        Ｂ評価,
        Ｃ評価,
        Ｄ評価,
        Ｅ評価,
        Ｆ評価,
        /// <summary>
        /// Ｇ評価 = 7 is the last index: REM_STONE gives 0, REM_POINT 1 and REM_BORDER -10 there.
        /// </summary>
        Ｇ評価
    }
    /// <summary>ランクボーダーの定数リスト</summary>
    public static readonly List<int> REM_BORDER = new List<int>() { 0, -1, -2, -3, -4, -6, -8, -10 };
    /// <summary>ランク補正値の定数リスト</summary>
    public static readonly List<int> REM_POINT = new List<int>() { 48,32,16,8,4,3,2,1 };
    /// <summary>ランク宝珠値の定数リスト</summary>
    public static readonly List<int> REM_STONE = new List<int> { 10,8,6,4,3,2,1,0 };
    /// <summary>獲物配ドロップの定数リスト</summary>
    public static readonly List<int> REM_GET_MATERIAL = new List<int> { 0,2,4,6,10 };
    /// <summary>倍数配獲得effectの定数リスト</summary>
    public static readonly List<int> REM_SCORERATE = new List<int> { 1000,600,400,200,100,50,20,0 };
    /// <summary>force財宝選択の定数リスト</summary>
    public static readonly List<int> REM_CRUSHMONEY_RATE = new List<int> { 90,80,70,60,50,40,30,20,10,0, 0,0,0,0 };
    /// <summary>等級表示の定数リスト</summary>
    public static readonly List<string> REM_ETC = new List<string>() { "地獄のエリクサー", "地獄のエリクサー", "地獄のエリクサー", "地獄のエリクサー", "地獄のエリクサー", "地獄のエリクサー", "地獄のエリクサー", "腰蓑" };
    /// <summary>紋章報酬料の最小 </summary>
    public static readonly int MIN_MEDALLION_REWARD = 1;
    /// <summary>紋章報酬料の最大 </summary>
    public static readonly int MAX_MEDALLION_REWARD = 3;
    /// <summary>報酬レートの最小</summary>
    public static readonly float MIN_MEDALLION_RATE = 0f;
    /// <summary>報酬レートの最大</summary>
    public static readonly float MAX_MEDALLION_RATE = 6f;
    /// <summary>紋章報酬高低配列の定数リスト</summary>
    public static readonly List<int> REM_MEDALLION_LISTRATE = new List<int>() { 100, 100, 80, 60, 30, 20, 10, 0, -1, -1, -1, -1, -1, -1 };

    /// <summary> ドミニオン比較選択肢</summary>
    public static readonly int DOMESTICFUNCTION_DOMINION_COUNT = 4;

    /// <summary>編成配列順下限の検査用初期値</summary>
    public static readonly int MIN_PARTYDATA_DIVSSET = 0;
    /// <summary>隊員配置情報の最小値</summary>
    public static readonly int MIN_PARTYDATA_POSITION = 0;
    /// <summary>取得する師団の項目数</summary>
    public static readonly int PARTYDATA_DIVISION = 20;
    /// <summary>取得する戦闘メンバーの項目数</summary>
    public static readonly int PARTYDATA_BATTLEMEMBER = 5;
    /// <summary>取得する編成の項目数</summary>
    public static readonly int PARTYDATA_DIVSSET = 10;
    /// <summary>取得する敵軍編成の項目数</summary>
    public static readonly int ENEMYPARTYDATASET_MEMBER = 5;
    /// <summary>敵軍出現座標のタイプ</summary>
    public enum ENUM_ENEMYPARTYDATASET_ATTRIBUTE
    {
        /// <summary>
        /// Two values, 0 and 1, selecting a normal or a boss party layout.
        /// </summary>
        通常PT = 0,
        ボスPT = 1,
    }
    /// <summary>持ち出しの背景番号の定数リスト</summary>
    public enum ENUM_ENEMYPARTYDATASET_BG
    {
        /// <summary>
        /// -1 requests a random pick among the normal backgrounds, which is why it precedes the
        /// fixed positions 0..2.
        /// </summary>
        通常背景乱数選択 = -1,
        背景位置指定０ = 0,
        背景位置指定１ = 1,
        背景位置指定２ = 2,
        /// <summary>
        /// 3 is a fourth background choice that follows the three fixed positions.
        /// </summary>
        ボス戦用背景 = 3
    }
    /// <summary> 文字列バトル計算リスト </summary>
    public static readonly string STR_BATTLECALC = "BattleCalc";
    /// <summary>戦力引数の定数：自軍敵軍５陣定義</summary>
    public static readonly int MIN_BATTLECALC_BATTLEDIVISION_PLAYER = 0;
    /// <summary>戦力引数の定数：自軍敵軍５陣定義</summary>
    public static readonly int MAX_BATTLECALC_BATTLEDIVISION_PLAYER = 4;
    /// <summary>戦力引数の定数：自軍敵軍５陣定義</summary>
    public static readonly int MIN_BATTLECALC_BATTLEDIVISION_ENEMY = 5;
    /// <summary>戦力引数の定数：自軍敵軍５陣定義</summary>
    public static readonly int MAX_BATTLECALC_BATTLEDIVISION_ENEMY = 9;
    /// <summary>戦力引数の定数：行位置下限</summary>
    public static readonly int MIN_BATTLECALC_BATTLEDIVISION_POSITION = 0;
    /// <summary>戦力引数の定数：行位置上限</summary>
    public static readonly int MAX_BATTLECALC_BATTLEDIVISION_POSITION = 4;
    /// <summary>戦力引数の定数：陣営数</summary>
    public static readonly int BATTLECALC_BATTLESIDE = 2;
    /// <summary>戦力引数の定数：１陣営の陣影数</summary>
    public static readonly int BATTLECALC_BATTLEDIVISION_COUNT_ONESIDE = 5;
    /// <summary>戦力引数の定数：陣影数</summary>
    public static readonly int BATTLECALC_BATTLEDIVISION_COUNT = BATTLECALC_BATTLEDIVISION_COUNT_ONESIDE * 2;
    /// <summary>
    /// -1 means none, 0 is the player side and 1 the enemy side, which matches
    /// BATTLECALC_BATTLESIDE = 2 sides.
    /// </summary>
    public enum ENUM_BATTLE_SIDE
    {
        無し = -1,
        プレイヤー側 = 0, 敵側 =1
    }
    /// <summary>
    /// This uses the same -1/0/1 layout, ordered by attacking and defending role instead of by
    /// owner.
    /// </summary>
    public enum ENUM_BATTLE_SIDE_ATTDEF
    {
        無し = -1,
        攻撃側 = 0, 防御側 = 1
    }
    /// <summary>
    /// The values are identical to ENUM_BATTLE_SIDE under a separate type name, so the two can be
    /// converted through int with no remapping.
    /// </summary>
    public enum ENUM_TARGETH101
    {
        無し = -1,
        プレイヤー側 = 0, 敵側 = 1
    }
    /// <summary>
    /// 通常攻撃 = 0 and 反撃 = 1.
    /// </summary>
    public enum ENUM_ATTACKTYPE
    {
        通常攻撃 = 0, 反撃
    }
    /// <summary>
    /// Values 0..12 increase in the listed order, so comparing two members numerically tells which
    /// comes earlier in this sequence.
    /// </summary>
    public enum ENUM_TIMING_NOW
    {
        /// <summary>
        /// 初期設定 is 0, and every later member is implicit. Inserting a member anywhere shifts all
        /// values after it.
        /// </summary>
        初期設定 = 0,
        開幕スキル効果発動,
        戦闘前会話,
        コマンド入力,
        ラウンド開始スキル効果,
        戦術スキル効果,
        ユニット戦闘,
        ラウンド終了スキル効果,
        継続スキル効果,
        報酬スキル効果,
        勝敗報酬判定,
        戦闘後会話,
        /// <summary>
        /// 戦闘結果表示 = 12 is the last value.
        /// </summary>
        戦闘結果表示
    }
    /// <summary>
    /// [Flags] packs three fields into one int. The low byte is a target mode 0..2 (the same
    /// numbers as ENUM_DIVISIONDATA_TARGET). The second byte is 0x80 plus a selection index 0..5,
    /// and the third byte is 0x80 plus a division index 0..2. Because each of those bytes carries
    /// 0x80, index 0 still gives a non-zero byte.
    /// </summary>
    [Flags]
    public enum FLAGS_TARGET
    {
        /// <summary>
        /// As 0 it contains no bits, so no bit test can detect it; it simply means the low byte is
        /// 0. Enum.HasFlag with a zero-valued flag returns true for every input.
        /// </summary>
        DEFHP低順 = 0,
        リーダー = 1,
        /// <summary>
        /// コスト = 2 shares bits with nothing else in the low byte, but リーダー | コスト gives 3, which is
        /// none of the three modes. Only one mode should be set at a time.
        /// </summary>
        コスト = 2,
        /// <summary>
        /// Second byte 0x80 with selection index 0.
        /// </summary>
        選択零 = 0x8000,
        /// <summary>
        /// Second byte 0x81 means selection 1. Example: コスト | 選択二 | 師団一 = 0x2 | 0x8200 | 0x810000 =
        /// 0x818202.
        /// </summary>
        選択一 = 0x8100,
        選択二 = 0x8200,
        選択三 = 0x8300,
        選択四 = 0x8400,
        /// <summary>
        /// 0x8500 carries the highest selection index, 5.
        /// </summary>
        選択五 = 0x8500,
        /// <summary>
        /// ~0xFF00 has every bit set except the second byte, so ANDing with it clears the selection
        /// and keeps the rest: 0x818202 &amp; 選択無 = 0x810002.
        /// </summary>
        選択無 = ~0xFF00,
        /// <summary>
        /// Division fields use the third byte with the same 0x80 marker, here with index 0.
        /// </summary>
        師団零 = 0x800000,
        師団一 = 0x810000,
        師団二 = 0x820000,
        /// <summary>
        /// ~0xFF0000 clears the third byte when ANDed: 0x818202 &amp; 師団無 = 0x008202.
        /// </summary>
        師団無 = ~0xFF0000
    }
    /// <summary> 文字列無効化リスト </summary>
    public static readonly List<string> STR_BATTLECALCF_NEGATE = new List<string>(){
        "無し", "無敵", "予防", "予防無視"
    };
    /// <summary>
    /// Four values, 0..3, index STR_BATTLECALCF_NEGATE. BATTLECALCF_NEGATE is that list's count, 4,
    /// one past the last value.
    /// </summary>
    public enum ENUM_BATTLECALCF_NEGATE
    {
        無し = 0, 無敵, 予防, 予防無視
    }
    /// <summary>無効化の最大</summary>
    public static readonly int BATTLECALCF_NEGATE = STR_BATTLECALCF_NEGATE.Count;

    //---------------------------------------------------
    /// <summary>技吟味：対象後退の最大数</summary>
    public static readonly int MAX_CHECKTARGETSKILL = 10;
    /// <summary> 文字列標的リスト 0:標的後逸 1:前進防御 2:防御布陣 3:麻痺攻撃 4:魅了攻撃 </summary>
    public static readonly List<string> STR_CHECKTARGET_DEF = new List<string>()
    {
        "標的後逸", "前進防御", "防御布陣", "麻痺攻撃", "魅了攻撃"
    };
    /// <summary>
    /// -1 means none, and 0..4 index STR_CHECKTARGET_DEF's five labels.
    /// </summary>
    public enum ENUM_CHECKTARGET_DEF
    {
        無し = -1, 標的後逸 = 0, 前進防御, 防御布陣, 麻痺攻撃, 魅了攻撃
    }
    /// <summary> 文字列標的リスト </summary>
    public static readonly List<string> STR_CHECKTARGET_DEF2 = new List<string>()
    {
        "J016", "J015", "L032", "H104", "H106", "U032"
    };
    /// <summary>
    /// This enum adds 防御布陣２ = 5 to the members of ENUM_CHECKTARGET_DEF. Values 0..5 index
    /// STR_CHECKTARGET_DEF2's six IDs: 前進防御 → "J015", 防御布陣２ → "U032".
    /// </summary>
    public enum ENUM_CHECKTARGET_DEF2
    {
        無し = -1, 標的後逸 = 0, 前進防御, 防御布陣, 麻痺攻撃, 魅了攻撃, 防御布陣２
    }
    /// <summary> 文字列標的リスト 0:G001/1:G002/2:G003/3:G004/4:G005 </summary>
    public static readonly List<string> STR_G001_005 = new List<string>()
    {
        "G001", "G002", "G003", "G004", "G005"
    };
    /// <summary> 文字列標的リスト 0:J001/1:J002/2:J003/3:J004/4:J005/5:J006/6:J007 </summary>
    public static readonly List<string> STR_J001_007 = new List<string>()
    {
        "J001", "J002", "J003", "J004", "J005", "J006", "J007"
    };
    /// <summary> 文字列技リスト 0:側面攻撃I010/1:遠隔攻撃I011/2:遠隔反撃I012/3:次元斬撃I016/4:貫通攻撃I001/5:扇形攻撃I002/6:十字攻撃I003/7:全域攻撃I004/8:軍団攻撃I005 </summary>
    public static readonly List<string> STR_CHECKATTACKSKILL = new List<string>()
    {
        "側面攻撃", "遠隔攻撃", "遠隔反撃", "次元斬撃", "貫通攻撃", "扇形攻撃", "十字攻撃", "全域攻撃", "軍団攻撃"
    };
    /// <summary>
    /// Nine values, 0..8, index both STR_CHECKATTACKSKILL (names) and STR_CHECKATTACKSKILLID (IDs):
    /// 側面攻撃 = 0 → "I010", 貫通攻撃 = 4 → "I001".
    /// </summary>
    public enum ENUM_CHECKATTACKSKILL
    {
        側面攻撃 = 0, 遠隔攻撃, 遠隔反撃, 次元斬撃, 貫通攻撃, 扇形攻撃, 十字攻撃, 全域攻撃, 軍団攻撃
    }
    /// <summary>
    /// This has the same 0..8 plus 通常攻撃 = 10. Index 10 lies past the end of the nine-entry name and
    /// ID lists, so that member cannot index them.
    /// </summary>
    public enum ENUM_CHECKATTACKSKILL2
    {
        側面攻撃 = 0, 遠隔攻撃, 遠隔反撃, 次元斬撃, 貫通攻撃, 扇形攻撃, 十字攻撃, 全域攻撃, 軍団攻撃, 通常攻撃 = 10
    }
    /// <summary> 文字列技リスト </summary>
    public static readonly List<string> STR_CHECKATTACKSKILLID = new List<string>()
    {
        "I010", "I011", "I012", "I016", "I001", "I002", "I003", "I004", "I005"
    };
    /// <summary> 文字列無効技リスト 0:側面J001/1:遠隔J002/2:貫通J003/3:扇形J004/4:十字J005/5:全域J006/6:範囲J007 </summary>
    public static readonly List<string> STR_CHECKDEFENCESKILL = new List<string>()
    {
        "側面無効", "遠隔無効", "貫通無効", "扇形無効", "十字無効", "全域無効", "範囲無効"
    };
    /// <summary>
    /// Seven values, 0..6, index STR_CHECKDEFENCESKILL and STR_CHECKDEFENCESKILLID: 遠隔無効 = 1 →
    /// "J002". The ID list equals STR_J001_007 element for element.
    /// </summary>
    public enum ENUM_CHECKDEFENCESKILL
    {
        側面無効 = 0, 遠隔無効, 貫通無効, 扇形無効, 十字無効, 全域無効, 範囲無効
    }
    /// <summary> 文字列無効技リスト </summary>
    public static readonly List<string> STR_CHECKDEFENCESKILLID = new List<string>()
    {
        "J001", "J002", "J003", "J004", "J005", "J006", "J007"
    };
    //---------------------------------------------------
    /// <summary> 文字列リスト </summary>
    public static readonly List<string> STR_STATUS = new List<string>()
    {
        "攻撃", "防御", "速度", "知力"
    };
    /// <summary>
    /// Four values, 0..3, index STR_STATUS in the same order.
    /// </summary>
    public enum ENUM_STATUS
    {
        攻撃 = 0, 防御, 速度, 知力
    }

    /// <summary>変化するスキルタイプ情報</summary>
    public class ChangeSkillType{
        /// <summary>
        /// The three arguments are stored unchanged with no validation, so a null id is kept as is.
        /// </summary>
        public ChangeSkillType(string i,SkillBase.SkillTiming tm,SkillBase.SkillType tp)
        {
            // CHANGE_SKILLTYPE holds two entries with id "F009" that differ only in timing. A
            // lookup therefore has to match id and timing together, since a search on id alone
            // stops at the first entry.
            id = i;
            timing = tm;
            type = tp;
        }
        /// <summary>変化対象スキルID</summary>
        public string id;
        /// <summary>変化前スキルタイミング</summary>
        public SkillBase.SkillTiming timing;
        /// <summary>変化先スキルタイプ</summary>
        public SkillBase.SkillType type;
    }

    /// <summary> スキルタイプを変更するidリスト </summary>
    public static readonly List<ChangeSkillType> CHANGE_SKILLTYPE = new List<ChangeSkillType>()
    {
        new ChangeSkillType("F009",SkillBase.SkillTiming.ラウンド,SkillBase.SkillType.Passive0),
        new ChangeSkillType("F009",SkillBase.SkillTiming.継続,SkillBase.SkillType.Passive2)
    };

    /// <summary> ステータス係数の最小値</summary>
    public static readonly int MIN_BATTLESKILLWORK_STATUSCOEFF = -9999;
    /// <summary> ステータス係数の初期値</summary>
    public static readonly int INIT_BATTLESKILLWORK_STATUSCOEFF = 0;
    /// <summary> ステータス係数の最大値 </summary>
    public static readonly int MAX_BATTLESKILLWORK_STATUSCOEFF = 9999;
    /// <summary> 攻防SPD差に応じてスキル消費250系のリザルトに表示する廃案データ</summary>
    public static readonly int RATE_DELSKILL_250 = 250;

    /// <summary>戦術計算式の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_CALC = 0;
    /// <summary>戦術計算式の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_CALC = 999999;

    /// <summary> BattleSkillWork変数 戦術達成数の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_A = 0;
    /// <summary> BattleSkillWork変数 戦術達成数の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_A = 100;
    /// <summary> BattleSkillWork変数 戦術達成数の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_B = 0;
    /// <summary> BattleSkillWork変数 戦術達成数の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_B = 100;
    /// <summary> BattleSkillWork変数 戦術達成数の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_C = 0;
    /// <summary> BattleSkillWork変数 戦術達成数の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_C = 100;

    /// <summary> BattleSkillWork変数 戦術ターン蓄積の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_D = 0;
    /// <summary> BattleSkillWork変数 戦術ターン蓄積の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_D = 999;
    /// <summary> BattleSkillWork変数 戦術ターン蓄積の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_D003 = 0;
    /// <summary> BattleSkillWork変数 戦術ターン蓄積の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_D003 = 100;
    /// <summary> BattleSkillWork変数 戦術ターン蓄積の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_D004 = 0;
    /// <summary> BattleSkillWork変数 戦術ターン蓄積の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_D004 = 600;
    /// <summary> BattleSkillWork変数 戦術ターン蓄積の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_E = 0;
    /// <summary> BattleSkillWork変数 戦術ターン蓄積の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_E = 100;
    /// <summary> BattleSkillWork変数 蓄積ゲージの最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_F = 0;
    /// <summary> BattleSkillWork変数 蓄積ゲージの最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_F = 100;
    /// <summary> BattleSkillWork変数 トリック数検査の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_G = 0;
    /// <summary> BattleSkillWork変数 トリック数検査の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_G = 1;

    /// <summary> BattleSkillWork変数 蓄積計算の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_H = 0;
    /// <summary> BattleSkillWork変数 蓄積計算の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_H = 999;
    /// <summary> BattleSkillWork変数 蓄積計算の最小 蓄積詐術</summary>
    public static readonly int MIN_BATTLESKILLWORK_H001 = 0;
    /// <summary> BattleSkillWork変数 蓄積計算の最大8</summary>
    public static readonly int MAX_BATTLESKILLWORK_H001 = 8;
    /// <summary>
    /// From here to the H052 pair, fields come as MIN_/MAX_ pairs named by a code suffix. Every
    /// minimum is 0; the maxima vary, and H003 allows 0..50.
    /// </summary>
    public static readonly int MIN_BATTLESKILLWORK_H003 = 0;
    public static readonly int MAX_BATTLESKILLWORK_H003 = 50;
    /// <summary>
    /// H004 and H006 share the maximum 2.
    /// </summary>
    public static readonly int MIN_BATTLESKILLWORK_H004 = 0;
    public static readonly int MAX_BATTLESKILLWORK_H004 = 2;
    /// <summary>
    /// H005, H007 and H008 are 0/1 pairs.
    /// </summary>
    public static readonly int MIN_BATTLESKILLWORK_H005 = 0;
    public static readonly int MAX_BATTLESKILLWORK_H005 = 1;
    public static readonly int MIN_BATTLESKILLWORK_H006 = 0;
    public static readonly int MAX_BATTLESKILLWORK_H006 = 2;
    public static readonly int MIN_BATTLESKILLWORK_H007 = 0;
    public static readonly int MAX_BATTLESKILLWORK_H007 = 1;
    public static readonly int MIN_BATTLESKILLWORK_H008 = 0;
    public static readonly int MAX_BATTLESKILLWORK_H008 = 1;
    /// <summary>
    /// H013 ranges 0..100.
    /// </summary>
    public static readonly int MIN_BATTLESKILLWORK_H013 = 0;
    public static readonly int MAX_BATTLESKILLWORK_H013 = 100;
    /// <summary>
    /// This is a count rather than a bound: 2, the same as COUNT_BATTLESKILLWORK_H015.
    /// </summary>
    public static readonly int COUNT_BATTLESKILLWORK_H014 = 2;
    
    /// <summary>
    /// 450 is ten times RAND_BATTLESKILLWORK_H114 (45). The H115 constants keep the same ten-to-one
    /// relation, 850 and 85.
    /// </summary>
    public static readonly int RATE_BATTLESKILLWORK_H114 = 450;
    /// <summary>
    /// H015 has both a 0..100 range and a count of 2 on the next lines.
    /// </summary>
    public static readonly int MIN_BATTLESKILLWORK_H015 = 0;
    public static readonly int MAX_BATTLESKILLWORK_H015 = 100;
    public static readonly int COUNT_BATTLESKILLWORK_H015 = 2;
    /// <summary>
    /// 850 is ten times RAND_BATTLESKILLWORK_H115 (85).
    /// </summary>
    public static readonly int RATE_BATTLESKILLWORK_H115 = 850;
    /// <summary>
    /// H050 and H051 are 0/1 pairs, while H052 below spans 0..100.
    /// </summary>
    public static readonly int MIN_BATTLESKILLWORK_H050 = 0;
    public static readonly int MAX_BATTLESKILLWORK_H050 = 1;
    public static readonly int MIN_BATTLESKILLWORK_H051 = 0;
    public static readonly int MAX_BATTLESKILLWORK_H051 = 1;
    public static readonly int MIN_BATTLESKILLWORK_H052 = 0;
    public static readonly int MAX_BATTLESKILLWORK_H052 = 100;

    /// <summary> 条件＋条件－ 無効＋１有効</summary>
    public static readonly int MIN_BATTLESKILLWORK_I = 0;
    /// <summary> BattleSkillWork変数 システムコマンド結果条件</summary>
    public static readonly int MAX_BATTLESKILLWORK_I = 1;
    /// <summary> BattleSkillWork変数 システムコマンド結果数判定</summary>
    public static readonly int MIN_BATTLESKILLWORK_I005 = 0;
    /// <summary> BattleSkillWork変数 システムコマンド結果数判定</summary>
    public static readonly int MAX_BATTLESKILLWORK_I005 = 3;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I010 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I010 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I011 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I011 = 1;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I012 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I012 = 1;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I013 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I013 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I014 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I014 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I015 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I015 = 99;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I016 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I016 = 75;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I017 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I017 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I018 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I018 = 75;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I019 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I019 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I020 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I020 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I021 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I021 = 90;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I022 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I022 = 6;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I023 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I023 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I024 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I024 = 1;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I025 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I025 = 100;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I026 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I026 = 1;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I027 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I027 = 1;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I028 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I028 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_I029 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_I029 = 999;

    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J = 1;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J010 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J010 = 100;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J011 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J011 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J012 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J012 = 75;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J013 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J013 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J014 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J014 = 1;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J015 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J015 = 1;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J016 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J016 = 1;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J017 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J017 = 80;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J018 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J018 = ExtraConstants.MAX_BATTLESKILLWORK_J018;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J019 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J019 = 80;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J020 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J020 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J021 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J021 = 100;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J022 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J022 = 90;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J023 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J023 = 1;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J024 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J024 = 1;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J025 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J025 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J026 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J026 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J027 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J027 = 100;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J028 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J028 = 100;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J029 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J029 = 50;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J030 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J030 = 1;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J031 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J031 = 1;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J032 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J032 = 999;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_J034 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_J034 = ExtraConstants.MAX_BATTLESKILLWORK_J034;

    /// <summary> BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_K = 0;
    /// <summary> BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_K = 99;

    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_L = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_L = 999;

    /// <summary> BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_M = 0;
    /// <summary> BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_M = 999;
    /// <summary> BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_M046 = 0;
    /// <summary> BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_M046 = 100;
    /// <summary> 0均等抽選～1防御重視戦術判定の最大 </summary>
    public static readonly int MAX_BATTLESKILLWORK_M052 = 6;

    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_N = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_N = 999;

    /// <summary>BattleSkillWork変数 戦術計算式の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_O001 = 0;
    /// <summary>BattleSkillWork変数 戦術計算式の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_O001 = 500;
    /// <summary>BattleSkillWork変数 戦術計算式の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_O002 = 0;
    /// <summary>BattleSkillWork変数 戦術計算式の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_O002 = 500;
    /// <summary>BattleSkillWork変数 戦術計算式の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_O003 = 0;
    /// <summary>BattleSkillWork変数 戦術計算式の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_O003 = 100;
    /// <summary>BattleSkillWork変数 戦術計算式の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_O004 = 0;
    /// <summary>BattleSkillWork変数 戦術計算式の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_O004 = 100;

    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_P = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_P = 9;
    /// <summary>BattleSkillWork変数 戦術判定の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_P010 = 0;
    /// <summary>BattleSkillWork変数 戦術判定の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_P010 = 1;

    /// <summary>BattleSkillWork変数 戦術計算式の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_Q = 0;
    /// <summary>BattleSkillWork変数 戦術計算式の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_Q = 100;
    /// <summary>BattleSkillWork変数 戦術計算式の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_R001 = 0;
    /// <summary>BattleSkillWork変数 戦術計算式の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_R001 = 1;
    /// <summary>BattleSkillWork変数 戦術計算式の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_R002 = 0;
    /// <summary>BattleSkillWork変数 戦術計算式の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_R002 = 1;
    /// <summary>BattleSkillWork変数 戦術計算式の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_R003 = 0;
    /// <summary>BattleSkillWork変数 戦術計算式の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_R003 = 999;
    /// <summary>BattleSkillWork変数 戦術計算式の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_R004 = 0;
    /// <summary>BattleSkillWork変数 戦術計算式の項目数</summary>
    public static readonly int COUNT_BATTLESKILLWORK_R004 = 14;
    /// <summary>BattleSkillWork変数 戦術計算式の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_R005 = 0;
    /// <summary>BattleSkillWork変数 戦術計算式の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_R005 = 75;
    /// <summary>BattleSkillWork変数 戦術計算式の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_R006 = 0;
    /// <summary>BattleSkillWork変数 戦術計算式の最大 </summary>
    public static readonly int MAX_BATTLESKILLWORK_R006 = 1;

    //---------------------------------------------------     
    /// <summary>BattleSkillWork変数 Ｓスキル値の最小 </summary>
    public static readonly int MIN_BATTLESKILLWORK_S = -999;
    /// <summary>BattleSkillWork変数 Ｓスキル値の初期値 </summary>
    public static readonly int INIT_BATTLESKILLWORK_S = 0;
    /// <summary>BattleSkillWork変数 Ｓスキル値の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_S = 999;

    /// <summary>BattleSkillWork変数 Ｔスキル効果値の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_T = 0;
    /// <summary>BattleSkillWork変数 Ｔスキル効果値の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_T = 999;

    /// <summary>BattleSkillWork_XドロップＰ値の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_X = 0;
    /// <summary>BattleSkillWork_XドロップＰ値の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_X = MAX_RESOURCEDATA_ADD;

    /// <summary>BattleSkillWork変数 Ｕスキル効果値の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_Y = 0;
    /// <summary>BattleSkillWork変数 Ｕスキル効果値の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_Y = 999;

    /// <summary>BattleSkillWork変数 台詞情報判定値の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_Z = 0;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_Z = 999;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_Z038 = 0;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_Z038 = 1;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_Z039 = 0;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_Z039 = 1;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_Z044 = 0;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_Z044 = 1;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_Z045 = 0;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_Z045 = 1;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_Z046 = 0;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_Z046 = 1;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_Z047 = 0;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_Z047 = 1;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_Z048 = 0;
    /// <summary>BattleSkillWork変数 台詞情報判定値の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_Z048 = 1;

    /// <summary>
    /// Z_TOTAL spans 0..25. The TCS pairs below all start at 0 and end at 999, 500, 100, 99, 50, 2
    /// or 1.
    /// </summary>
    public static readonly int MIN_BATTLESKILLWORK_Z_TOTAL = 0;
    public static readonly int MAX_BATTLESKILLWORK_Z_TOTAL = 25;
    /// <summary>
    /// TCS000 and TCS010 share the range 0..999.
    /// </summary>
    public static readonly int MIN_BATTLESKILLWORK_TCS000 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS000 = 999;
    public static readonly int MIN_BATTLESKILLWORK_TCS010 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS010 = 999;
    /// <summary>
    /// TCS020 stops at 99, one below the 0..100 pairs at the end of the block.
    /// </summary>
    public static readonly int MIN_BATTLESKILLWORK_TCS020 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS020 = 99;
    /// <summary>
    /// TCS050 is 0..500, the same maximum as MAX_TACTICSDATASET_COST.
    /// </summary>
    public static readonly int MIN_BATTLESKILLWORK_TCS050 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS050 = 500;
    /// <summary>
    /// TCS060 is 0..50. TCS061 and TCS063 allow up to 2, and TCS062 and TCS064 to TCS066 are 0/1
    /// pairs.
    /// </summary>
    public static readonly int MIN_BATTLESKILLWORK_TCS060 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS060 = 50;
    public static readonly int MIN_BATTLESKILLWORK_TCS061 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS061 = 2;
    public static readonly int MIN_BATTLESKILLWORK_TCS062 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS062 = 1;
    public static readonly int MIN_BATTLESKILLWORK_TCS063 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS063 = 2;
    public static readonly int MIN_BATTLESKILLWORK_TCS064 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS064 = 1;
    public static readonly int MIN_BATTLESKILLWORK_TCS065 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS065 = 1;
    public static readonly int MIN_BATTLESKILLWORK_TCS066 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS066 = 1;
    /// <summary>
    /// TCS070 and TCS080 are 0..999, and TCS090 and TCS100 are 0..100.
    /// </summary>
    public static readonly int MIN_BATTLESKILLWORK_TCS070 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS070 = 999;
    public static readonly int MIN_BATTLESKILLWORK_TCS080 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS080 = 999;
    public static readonly int MIN_BATTLESKILLWORK_TCS090 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS090 = 100;
    public static readonly int MIN_BATTLESKILLWORK_TCS100 = 0;
    public static readonly int MAX_BATTLESKILLWORK_TCS100 = 100;
   
    /// <summary>
    /// 45 and 85 (on 2450) equal RATE_BATTLESKILLWORK_H114 and RATE_BATTLESKILLWORK_H115 divided by
    /// 10.
    /// </summary>
    public static readonly int RAND_BATTLESKILLWORK_H114 = 45;
    /// <summary>
    /// This is a separate constant for H114 whose number, 10, matches SUB_H105 and DAMAGE_LOYALTY
    /// but does not read from them.
    /// </summary>
    public static readonly int DAMAGE_BATTLESKILLWORK_H114 = 10;
    public static readonly int RAND_BATTLESKILLWORK_H115 = 85;
    /// <summary> BattleSkillWork変数 蓄積計算の最小</summary>
    public static readonly int MIN_BATTLESKILLWORK_H016 = -30;
    /// <summary> BattleSkillWork変数 蓄積計算の最大</summary>
    public static readonly int MAX_BATTLESKILLWORK_H016 = 30;
    /// <summary> BattleSkillWork_code38～ターン短縮</summary>
    public static readonly int SUB_H105 = 10;
    /// <summary> CHECK_BATTLESKILLWORK_CALCL03STATUS_MEMBER</summary>
    public static readonly int CHECK_BATTLESKILLWORK_CALCL03STATUS_MEMBER = 4;
    
    /// <summary>
    /// 未使用 = 0 and 使用中 = 1 are read by MIN_ and MAX_BATTLESKILLWORK_ENABLETACTICSSKILL, so the
    /// field has exactly two legal states.
    /// </summary>
    public enum ENUM_ENABLETACTICSSKILL
    {
        未使用 = 0, 使用中
    }
    /// <summary> 条件＋条件－ 無効＋１有効</summary>
    public static readonly int MIN_BATTLESKILLWORK_ENABLETACTICSSKILL = (int)(ENUM_ENABLETACTICSSKILL.未使用);
    /// <summary> 条件＋条件－ 無効＋１有効</summary>
    public static readonly int MAX_BATTLESKILLWORK_ENABLETACTICSSKILL = (int)(ENUM_ENABLETACTICSSKILL.使用中);
    /// <summary> コエフ用数値指定配列の最小コエフ</summary>
    public static readonly int INIT_COEFF_START = 1050;
    /// <summary> コエフ用数値指定配列の最小コエフ</summary>
    public static readonly int MIN_COEFF_START = 50;
    /// <summary> コエフ用数値指定配列の最大コエフ</summary>
    public static readonly int MAX_COEFF_START = 150;
    /// <summary> コエフ用数値指定配列の最小コエフ</summary>
    public static readonly int MIN_COEFF_RECOVERY = 100;
    /// <summary> コエフ用数値指定配列の最大コエフ</summary>
    public static readonly int MAX_COEFF_RECOVERY = 150;
    /// <summary> 忠誠心の最小値 </summary>
    public static readonly int DAMAGE_LOYALTY = 10;

    /// <summary> ジョブ補正なし型 </summary>
    public static readonly DOUBLE NON_JOB_CORRECT = (DOUBLE)1.0d;
    /// <summary> ジョブ補正最大 型 </summary>
    public static readonly DOUBLE MAX_JOB_CORRECT = (DOUBLE)1.50d;

    /// <summary>
    /// Five values, 0..4. BATTLESKILLWORK_DIVTACTICSSTATUS is 5, one past HP.
    /// </summary>
    public enum ENUM_BATTLESKILLWORK_DIVTACTICSSTATUS
    {
        POW = 0, DEF, SPD, WIS, HP
    }
    /// <summary>6番刻印情報のメンバーIdx(FORCE≠HP)+１代替POW</summary>
    public static readonly int BATTLESKILLWORK_DIVTACTICSSTATUS = 5;

    /// <summary>Q001幻想で増やせるキャラの最大(Idx=9)</summary>
    public static readonly List<int> BONUS_BATTLESKILLWORK_Q001 = new List<int>(){ 0, 9 };
    //---------------------------------------------------  
    /// <summary>TagailmentのID</summary>
    public static readonly List<string> STR_TAGAILMENT = new List<string>()
    {
        "H101", "H103", "H104", "H105", "H106", "H107", "H108", "H109", "H110", "H111", "H112", "H114", "H115"
    };
    /// <summary>TagailmentのID</summary>
    public static readonly List<string> STR_TAGAILMENTNAME = new List<string>()
    {
        "愚者の嘘", "毒化攻撃", "麻痺攻撃", "呪の一撃", "魅了攻撃", "封印攻撃", "解除攻撃", "攻撃削減", "防御削減", "速度削減", "知力削減", "凍結攻撃", "停止攻撃"
    };

    /// <summary>
    /// Thirteen values, 0..12, index both STR_TAGAILMENTNAME and STR_TAGAILMENT. TAGAILMENTNAME is
    /// built from those two lists by these values, mapping each name to its ID, e.g. 凍結攻撃 (11) →
    /// "H114". Because a collection initializer calls Add, two equal names would throw during type
    /// initialization.
    /// </summary>
    public enum ENUM_TAGAILMENTNAME
    {
        /// <summary>
        /// 愚者の嘘 = 0 maps to "H101", which STR_TAGAILMENT2 and ENUM_TAGAILMENT2NAME leave out.
        /// </summary>
        愚者の嘘 = 0,
        毒化攻撃,
        麻痺攻撃,
        呪の一撃,
        魅了攻撃,
        封印攻撃,
        解除攻撃,
        攻撃削減,
        防御削減,
        速度削減,
        知力削減,
        /// <summary>
        /// 凍結攻撃 is 11 here and 10 in ENUM_TAGAILMENT2NAME; both positions give "H114" in their own
        /// ID list.
        /// </summary>
        凍結攻撃,
        停止攻撃
    }
    /// <summary> TagailmentのID対応辞書 </summary>
    public static Dictionary<string, string> TAGAILMENTNAME = new Dictionary<string, string>() 
    {
        { STR_TAGAILMENTNAME[(int)ENUM_TAGAILMENTNAME.愚者の嘘], STR_TAGAILMENT[(int)ENUM_TAGAILMENTNAME.愚者の嘘] },
        { STR_TAGAILMENTNAME[(int)ENUM_TAGAILMENTNAME.毒化攻撃], STR_TAGAILMENT[(int)ENUM_TAGAILMENTNAME.毒化攻撃] },
        { STR_TAGAILMENTNAME[(int)ENUM_TAGAILMENTNAME.麻痺攻撃], STR_TAGAILMENT[(int)ENUM_TAGAILMENTNAME.麻痺攻撃] },
        { STR_TAGAILMENTNAME[(int)ENUM_TAGAILMENTNAME.呪の一撃], STR_TAGAILMENT[(int)ENUM_TAGAILMENTNAME.呪の一撃] },
        { STR_TAGAILMENTNAME[(int)ENUM_TAGAILMENTNAME.魅了攻撃], STR_TAGAILMENT[(int)ENUM_TAGAILMENTNAME.魅了攻撃] },
        { STR_TAGAILMENTNAME[(int)ENUM_TAGAILMENTNAME.封印攻撃], STR_TAGAILMENT[(int)ENUM_TAGAILMENTNAME.封印攻撃] },
        { STR_TAGAILMENTNAME[(int)ENUM_TAGAILMENTNAME.解除攻撃], STR_TAGAILMENT[(int)ENUM_TAGAILMENTNAME.解除攻撃] },
        { STR_TAGAILMENTNAME[(int)ENUM_TAGAILMENTNAME.攻撃削減], STR_TAGAILMENT[(int)ENUM_TAGAILMENTNAME.攻撃削減] },
        { STR_TAGAILMENTNAME[(int)ENUM_TAGAILMENTNAME.防御削減], STR_TAGAILMENT[(int)ENUM_TAGAILMENTNAME.防御削減] },
        { STR_TAGAILMENTNAME[(int)ENUM_TAGAILMENTNAME.速度削減], STR_TAGAILMENT[(int)ENUM_TAGAILMENTNAME.速度削減] },
        { STR_TAGAILMENTNAME[(int)ENUM_TAGAILMENTNAME.知力削減], STR_TAGAILMENT[(int)ENUM_TAGAILMENTNAME.知力削減] },
        { STR_TAGAILMENTNAME[(int)ENUM_TAGAILMENTNAME.凍結攻撃], STR_TAGAILMENT[(int)ENUM_TAGAILMENTNAME.凍結攻撃] },
        { STR_TAGAILMENTNAME[(int)ENUM_TAGAILMENTNAME.停止攻撃], STR_TAGAILMENT[(int)ENUM_TAGAILMENTNAME.停止攻撃] }
    };
    /// <summary>TagailmentのID</summary>
    public static readonly List<string> STR_TAGAILMENT2 = new List<string>()
    {
        "H103", "H104", "H105", "H106", "H107", "H108", "H109", "H110", "H111", "H112", "H114", "H115"
    };
    /// <summary>
    /// This is ENUM_TAGAILMENTNAME without 愚者の嘘, so every value is one lower. It indexes
    /// STR_TAGAILMENT2, which is STR_TAGAILMENT without "H101": 停止攻撃 is 11 here and gives "H115".
    /// </summary>
    public enum ENUM_TAGAILMENT2NAME
    {
        /// <summary>
        /// 毒化攻撃 is pinned to 0, and the remaining eleven members follow as 1..11.
        /// </summary>
        毒化攻撃=0,
        麻痺攻撃,
        呪の一撃,
        魅了攻撃,
        封印攻撃,
        解除攻撃,
        攻撃削減,
        防御削減,
        速度削減,
        知力削減,
        凍結攻撃,
        停止攻撃
    }
    //---------------------------------------------------
    //バックグラウンドミュージック変数
    public static readonly string STR_BGM1 = "td15_bgm13";
    /// <summary>
    /// STR_BGM1 and STR_BGM2 hold two track names, and STR_BGM1E and STR_BGM2E on the next lines
    /// hold the identical texts.
    /// </summary>
    public static readonly string STR_BGM2 = "td15_bgm39";

    /// <summary>
    /// These are separate fields, so giving them other texts in the source does not change STR_BGM1
    /// or STR_BGM2.
    /// </summary>
    public static readonly string STR_BGM1E = "td15_bgm13";
    public static readonly string STR_BGM2E = "td15_bgm39";

    /// <summary>
    /// Fourteen names whose positions match ENUM_DOMINIONS_NAME values 0..13.
    /// </summary>
    public static readonly List<string> STR_DOMINIONS_NAME = new List<string>()
    {
        "ティア軍","アルトン軍","クシナダ軍","ニヴェルネ軍","神聖メスキア軍","デルピュネ軍","ディアボロス軍","バシュトラ軍","ガンダルファ軍","ネフティス軍","骸獣群","機神軍","アンノウン","ラグナ・イデア"
    };
    /// <summary>ドミニオン名称</summary>
    public enum ENUM_DOMINIONS_NAME
    {
        /// <summary>
        /// The last member is spelled without the list's middle dot, so Enum.ToString() does not
        /// reproduce that label. The integer value has to index STR_DOMINIONS_NAME instead.
        /// </summary>
        ティア軍 = 0, アルトン軍, クシナダ軍, ニヴェルネ軍, 神聖メスキア軍, デルピュネ軍, ディアボロス軍, バシュトラ軍, ガンダルファ軍, ネフティス軍, 骸獣群, 機神軍, アンノウン, ラグナイデア
    }

    /// <summary>
    /// Fifteen sound names read by index. Entries 11 and 12 are the same name, so those two indexes
    /// play the same sound.
    /// </summary>
    public static readonly List<string> STR_BATTLE_SOUNDS = new List<string>()
    {
        "ads02_human_sliding_01","ads18_magic_ready_01","bts02_decide01-low","ads20_magic_holy_02",
        "ads19_magic_explosion_01","ads02_human_dash_01","ads14_shield_guard_01","ads11_battlefield_shouts_03-low",
        "ads16_beatdown_01","ads16_bomb_shot_01","ads06_book_page_01","ads08_stamp_02",
        "ads08_stamp_02","ads08_stamp_03","ads02_human_dashes_01"
    };

    //---------------------------------------------------
    /// <summary> 数値リスト演算方法 </summary>
    public enum ENUM_SETPOWVAL
    {
        /// <summary>
        /// Six operations, 0..5. SetList2List and the params overload of SetList2Val have explicit
        /// cases up to 乗算; every other value reaches their default branch, which divides.
        /// </summary>
        代入 = 0, 加算, 減算, 乗算, 除算, 積算
    }

    /// <summary> 体験版の成長上限値 </summary>
    public static int TRIAL_MAX_LEVELDATA_GROWTH
    {
        // The value is computed on each read rather than cached, from
        // TRIAL_MAX_LEVELDATA_GROWTH_LEVEL and ExtraConstants.LEVELUP_COEFFICIENT.
        get
        {
            // Levels of 1 or below return 0, which also keeps lv from reaching 0 or going
            // negative.
            if (TRIAL_MAX_LEVELDATA_GROWTH_LEVEL <= 1)
            {
                return 0;
            }
            // Example: a level of 20 gives lv = 19, and 19 * 19 = 361 times the coefficient.
            int lv = TRIAL_MAX_LEVELDATA_GROWTH_LEVEL - 1;
            // The result grows with the square of one less than the level: a level of 21 would
            // give 400 times the coefficient.
            return lv * lv * ExtraConstants.LEVELUP_COEFFICIENT;
        }
    }

    /// <summary> 同じ値をcnt個持つリストを生成 </summary>
    public static List<T> SetInitialize<T>(int cnt, T n)
    {
        // Every slot receives the same n, so for a class T all cnt slots reference one object and
        // a change through one slot is seen in all. A cnt of 0 or less returns an empty list.
        List<T> list = new List<T>();
        for (int i = 0; i < cnt; i++)
        {
            list.Add(n);
        }
        return list;
    }

    /// <summary> 新規インスタンスをcnt個持つリストを生成 </summary>
    public static List<T> SetInitialize<T>(int cnt) where T : new()
    {
        // new T() is called once per slot, so each element is a distinct object, unlike in the
        // value overload above.
        List<T> list = new List<T>();
        for (int i = 0; i < cnt; i++)
        {
            list.Add(new T());
        }
        return list;
    }

    /// <summary> 既定値をcnt個持つリストを生成 </summary>
    public static List<T> SetInitializeNull<T>(int cnt) where T : new()
    {
        // The list is filled with default(T), which is null for classes and zero for numeric
        // types. The new() constraint is still required by the signature even though no instance
        // is created.
        List<T> list = new List<T>();
        for (int i = 0; i < cnt; i++)
        {
            list.Add(default(T));
        }
        return list;
    }

    /// <summary> 同じ値をcnt個持つ配列を生成 </summary>
    public static T[] SetInitializeArray<T>(int cnt, T n)
    {
        // This is the array counterpart of SetInitialize(cnt, n). A negative cnt makes new T[cnt]
        // throw OverflowException, whereas the list version just returns an empty list.
        T[] array = new T[cnt];
        for (int i = 0; i < cnt; i++)
        {
            array[i] = n;
        }
        return array;
    }

    /// <summary> 新規インスタンスをcnt個持つ配列を生成 </summary>
    public static T[] SetInitializeArray<T>(int cnt) where T : new()
    {
        // Each element is a fresh new T(), so no two slots share an object.
        T[] array = new T[cnt];
        for (int i = 0; i < cnt; i++)
        {
            array[i] = new T();
        }
        return array;
    }

    /// <summary> 配列の複製 </summary>
    public static T[] ArrayCopy<T>(T[] n)
    {
        // This is a shallow copy: value-type elements are duplicated, while class elements are
        // shared between both arrays. A null n throws NullReferenceException when Length is read.
        T[] array = new T[n.Length];
        for (int i = 0; i < n.Length; i++)
        {
            array[i] = n[i];
        }
        return array;
    }

    /// <summary> リストの複製 </summary>
    public static List<T> ListCopy<T>(List<T> dat)
    {
        // This is a shallow copy into a new list, so adding to or removing from the result leaves
        // dat untouched, but class elements remain shared. A null dat throws when enumerated.
        List<T> list = new List<T>();
        foreach (T item in dat)
        {
            list.Add(item);
        }
        return list;
    }

    /// <summary> 配列の複製 </summary>
    public static T[] ListCopy<T>(T[] n)
    {
        // This gives the same result as ArrayCopy; the overload lets the name ListCopy accept
        // arrays too.
        T[] array = new T[n.Length];
        for (int i = 0; i < n.Length; i++)
        {
            array[i] = n[i];
        }
        return array;
    }

    /// <summary> 要素をコピーコンストラクタで複製したリストを生成 </summary>
    public static List<T> ListClassCopy<T>(List<T> dat) where T : class
    {
        // Each element is passed to T's constructor through Activator.CreateInstance, so T needs a
        // public constructor taking one T argument; without one, a MissingMethodException is
        // thrown.
        List<T> list = new List<T>();
        foreach (T item in dat)
        {
            // The resulting elements are new objects, unlike with ListCopy, so later changes to
            // them do not reach the items in dat.
            list.Add((T)Activator.CreateInstance(typeof(T), new object[] { item }));
        }
        return list;
    }

    /// <summary> 区切り文字を全角に置換 </summary>
    public static string CheckStr(string str)
    {
        return str.Replace('=', '＝').Replace('/', '／').Replace(';', '；').Replace(" ", "\u3000");
    }

    /// <summary> リストをcnt個に揃える(不足分はnで補う) </summary>
    public static List<T> SetList<T>(List<T> s, int cnt, T n)
    {
        // When s already has cnt items, the same instance is returned rather than a copy, so the
        // caller and the result share one list.
        if (s != null && s.Count == cnt)
        {
            return s;
        }
        // Otherwise a new list is built, keeping existing items by position and filling or
        // dropping the rest: s = {1,2,3} with cnt = 5 and n = 0 gives {1,2,3,0,0}, while cnt = 2
        // gives {1,2}.
        List<T> list = new List<T>();
        for (int i = 0; i < cnt; i++)
        {
            // A null s yields cnt copies of n. For a class T those copies are all the same object.
            list.Add((s != null && i < s.Count) ? s[i] : n);
        }
        return list;
    }

    /// <summary> リストをcnt個に揃える(不足分は新規インスタンスで補う) </summary>
    public static List<T> SetList<T>(List<T> s, int cnt) where T : new()
    {
        // The same sharing rule as the other overload applies when the count already matches.
        if (s != null && s.Count == cnt)
        {
            return s;
        }
        List<T> list = new List<T>();
        for (int i = 0; i < cnt; i++)
        {
            // Each missing position gets its own new T(), while kept items stay the caller's
            // objects.
            list.Add((s != null && i < s.Count) ? s[i] : new T());
        }
        return list;
    }

    /// <summary> packCount個ごとに(最小,最大)の組で値を丸める </summary>
    public static List<int> CompListInt(List<int> s, int packCount, params int[] compVal)
    {
        // compVal must hold one (min, max) pair per position in a pack; otherwise s is returned
        // unchanged, and a null s is only touched inside this branch. The list is edited in place
        // and the same instance is returned.
        if (packCount > 0 && packCount * 2 == compVal.Length)
        {
            int pos = 0;
            // Packs repeat along s, so the item at position p is clamped by pair p % packCount.
            while (pos < s.Count)
            {
                int i = 0;
                // The inner loop stops at the end of s, so a trailing partial pack uses only the
                // first pairs. Since packCount > 0, i is at least 1 on each pass and pos always
                // advances.
                for (; i < packCount && pos + i < s.Count; i++)
                {
                    // Each item is clamped to [min, max]: with pairs {0,10, 0,100} and s =
                    // {5,-3,120,7} the result is {5,0,10,7}. If a min exceeds its max, every item
                    // at that position becomes the max.
                    s[pos + i] = Math.Min(compVal[i * 2 + 1], Math.Max(compVal[i * 2], s[pos + i]));
                }
                pos += i;
            }
        }
        return s;
    }

    /// <summary> 2つのリストを要素ごとに演算 </summary>
    public static List<int> SetList2List(List<int> s1, List<int> s2, ENUM_SETPOWVAL sw)
    {
        // The result is a new list whose length is the shorter of the two inputs. A null or empty
        // input gives an empty list, and neither input is modified.
        List<int> list = new List<int>();
        if (s1 != null && s1.Count > 0 && s2 != null && s2.Count > 0)
        {
            for (int i = 0; i < s1.Count && i < s2.Count; i++)
            {
                int v;
                switch (sw)
                {
                    // 代入 ignores s1 and copies s2's element.
                    case ENUM_SETPOWVAL.代入: v = s2[i]; break;
                    case ENUM_SETPOWVAL.加算: v = s1[i] + s2[i]; break;
                    case ENUM_SETPOWVAL.減算: v = s1[i] - s2[i]; break;
                    case ENUM_SETPOWVAL.乗算: v = s1[i] * s2[i]; break;
                    // Integer division truncates toward zero (7 / 2 = 3, -7 / 2 = -3), and a zero
                    // in s2 throws DivideByZeroException.
                    default: v = s1[i] / s2[i]; break;
                }
                list.Add(v);
            }
        }
        return list;
    }

    /// <summary> リストのoffset位置からcnt個を値配列で演算 </summary>
    public static void SetList2Val(List<int> lst, int cnt, int offset, ENUM_SETPOWVAL sw, params int[] val)
    {
        // The method does nothing when lst is null, offset is negative, or offset..offset+cnt-1
        // does not fit inside lst; no error is raised in that case.
        if (lst != null && offset > NONINDEX && lst.Count >= cnt + offset)
        {
            // It processes min(cnt, val.Length) items: lst = {10,20,30,40}, cnt = 2, offset = 1
            // and 加算 with {5,6} gives {10,25,36,40}.
            for (int i = 0; i < cnt && i < val.Length; i++)
            {
                int idx = offset + i;
                switch (sw)
                {
                    // 代入 overwrites the slot with val[i], ignoring its previous value.
                    case ENUM_SETPOWVAL.代入: lst[idx] = val[i]; break;
                    case ENUM_SETPOWVAL.加算: lst[idx] = lst[idx] + val[i]; break;
                    case ENUM_SETPOWVAL.減算: lst[idx] = lst[idx] - val[i]; break;
                    case ENUM_SETPOWVAL.乗算: lst[idx] = lst[idx] * val[i]; break;
                    // A zero in val throws DivideByZeroException partway through, leaving the
                    // earlier slots already changed.
                    default: lst[idx] = lst[idx] / val[i]; break;
                }
            }
        }
    }

    /// <summary> リストのoffset位置からcnt個を単一の値で演算 </summary>
    public static void SetList2Val(List<int> lst, int cnt, int offset, ENUM_SETPOWVAL sw, int val)
    {
        // This uses the same guard as the params overload; an out-of-range request changes
        // nothing.
        if (lst != null && offset > NONINDEX && lst.Count >= cnt + offset)
        {
            // The one value is applied to all cnt slots: lst = {10,20,30}, cnt = 3, offset = 0 and
            // 乗算 by 2 gives {20,40,60}.
            for (int i = 0; i < cnt; i++)
            {
                int idx = offset + i;
                switch (sw)
                {
                    case ENUM_SETPOWVAL.代入: lst[idx] = val; break;
                    case ENUM_SETPOWVAL.加算: lst[idx] = lst[idx] + val; break;
                    case ENUM_SETPOWVAL.減算: lst[idx] = lst[idx] - val; break;
                    case ENUM_SETPOWVAL.乗算: lst[idx] = lst[idx] * val; break;
                    // A val of 0 throws DivideByZeroException on the first slot, before anything
                    // is changed.
                    case ENUM_SETPOWVAL.除算: lst[idx] = lst[idx] / val; break;
                    case ENUM_SETPOWVAL.積算: lst[idx] = lst[idx] / val; break;
                }
            }
        }
    }

    /// <summary> 最大(または最小)値のインデックスを取得 </summary>
    public static int GetListIndex(List<int> lst, bool maxFlg)
    {
        // -1 is returned for an empty list; a null list throws when Count is read.
        int index = -1;
        if (maxFlg)
        {
            // The search starts from int.MinValue with a strict >, so ties keep the first index:
            // {3,7,7} gives 1. A list holding only int.MinValue values returns -1.
            int max = int.MinValue;
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i] > max)
                {
                    max = lst[i];
                    index = i;
                }
            }
        }
        else
        {
            // The minimum search mirrors it: {5,2,2} gives 1, and a list holding only int.MaxValue
            // values returns -1.
            int min = int.MaxValue;
            for (int i = 0; i < lst.Count; i++)
            {
                if (lst[i] < min)
                {
                    min = lst[i];
                    index = i;
                }
            }
        }
        return index;
    }

    /// <summary> 重み付きリストから乱数でインデックスを選択 </summary>
    public static int GetRandomRateList(List<int> rateList)
    {
        // -1 is returned for a null or empty list.
        int index = -1;
        if (rateList != null && rateList.Count > 0)
        {
            int total = 0;
            // Only positive weights are summed, so an entry with zero or negative weight can never
            // be chosen.
            for (int i = 0; i < rateList.Count; i++)
            {
                if (rateList[i] > 0)
                {
                    total += rateList[i];
                }
            }
            // The int overload of UnityEngine.Random.Range excludes its upper bound, so rnd lies
            // in 0..total-1.
            int rnd = UnityEngine.Random.Range(0, total);
            // The loop walks the weights, subtracting each until rnd falls inside one. For
            // {3,0,5}, total is 8: rnd 0..2 picks 0, and rnd 3..7 becomes 0..4 and picks 2, so
            // index 2 has 5/8 odds. With no positive weight nothing is picked and -1 is returned.
            for (int i = 0; i < rateList.Count; i++)
            {
                if (rateList[i] <= 0)
                {
                    continue;
                }
                if (rnd < rateList[i])
                {
                    index = i;
                    break;
                }
                rnd -= rateList[i];
            }
        }
        return index;
    }

    /// <summary> 許可文字列の該当位置が'1'か判定 </summary>
    public static bool CheckPermission(int unitIndex, string permission, string identStr)
    {
        // A null identStr counts as length 0, so the unit flags then start at position 0.
        int identLength = (identStr != null) ? identStr.Length : 0;
        char[] chars = permission.ToCharArray();
        // A unit's flag sits after the identifier prefix: permission "AB0110" with identStr "AB"
        // and unitIndex 2 reads position 4, which is '1'.
        int pos = identLength + unitIndex;
        // A position past the end returns false instead of throwing. A negative position
        // (unitIndex below -identLength) would throw, and a null permission throws at ToCharArray.
        return pos < chars.Length && chars[pos] == '1';
    }

    /// <summary> スキルの表示値を取得 </summary>
    public static int GetDispVal(string skillId, int power, int accuracy)
    {
        // An entry in ExtraConstants.exDisp whose id equals skillId gives the result directly and
        // takes precedence over the data set's display code.
        int ret = 0;
        ExtraConstants.IdValue extra = ExtraConstants.exDisp.Find(x => x.id == skillId);
        if (extra != null)
        {
            ret = extra.val;
        }
        else
        {
            SkillInformationDataSet info = LDDataSetBase<LDSkillInformationDataSet, SkillInformationDataSet>.Instance.Find(x => x.id == skillId);
            // A skill missing from the data set becomes display code -1, which matches no case and
            // leaves 0.
            int display = (info != null) ? info.display : -1;
            // Codes 0 and 1 show power, and 10 and 11 show accuracy; codes 1 and 11 divide by 10
            // with truncation, so power 255 with code 1 shows 25. Any other code shows 0.
            switch (display)
            {
                case 0: ret = power; break;
                case 1: ret = power / 10; break;
                case 10: ret = accuracy; break;
                case 11: ret = accuracy / 10; break;
            }
        }
        return ret;
    }

    /// <summary> 0～99の乱数 </summary>
    public static int Rand100()
    {
        // Range(0, 100) on ints excludes 100, giving 0..99 with equal odds.
        return UnityEngine.Random.Range(0, RATE100);
    }

    /// <summary> 0～999の乱数 </summary>
    public static int Rand1000()
    {
        // This gives 0..999, one step per 0.1%.
        return UnityEngine.Random.Range(0, RATE1000);
    }
}
