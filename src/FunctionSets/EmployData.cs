/*
 * Holds what the spawn (employ) screen has selected: the unit, the mother, two medal slots and two
 * title slots, a unique name and a rank. It also holds a cost breakdown and a projected status for
 * the resulting unit. The nested types are plain containers. Only EmployCost has logic: it caps
 * each medal's spend at the owned count and folds the wage and material cost into a four-resource
 * total.
 */
using System.Collections.Generic;
using DataSet;

namespace FunctionSets
{
    /// <summary>
    /// 産卵(雇用)画面の選択状態
    /// </summary>
    public class EmployData
    {
        /// <summary>
        /// 使うメダルの数
        /// </summary>
        public class MedalCost
        {
            public string id;   // アイテムID
            public int pay;     // 消費数

            public MedalCost(string i, int p)
            {
                id = i;
                pay = p;
            }
        }

        /// <summary>
        /// 産卵コスト
        /// </summary>
        public class EmployCost
        {
            public List<MedalCost> medals = new List<MedalCost>();
            public int submedal;    // 未開放のメダル数
            public int addmedal;    // 不足分を補うラグナ数
            public int addcost;     // 不足分の素材コスト
            public int addpay;      // 給料
            public int addpaytype;  // 給料の資源(食料、魔力、資材、資金)
            public int addlp;       // LP

            /// <summary>
            /// メダルの消費を加える (所持数まで)
            /// </summary>
            public void AddMedalCost(string id, int need, int have)
            {
                // The spend is the smaller of need and have. For example, needing 3 with 2 owned
                // records 2, and the shortfall is not recorded by this method.
                medals.Add(new MedalCost(id, need < have ? need : have));
            }

            /// <summary>
            /// 資源毎の消費 [食料, 魔力, 資材, 資金]
            /// </summary>
            public int[] GetTotal()
            {
                // The wage goes into the slot chosen by addpaytype, and a type outside 0..3 leaves
                // the wage out entirely. Material cost always goes into index 2. Example:
                // addpaytype 2, addpay 100 and addcost 50 give [0, 0, 150, 0].
                int[] total = new int[4];
                if (addpaytype >= 0 && addpaytype < total.Length)
                {
                    total[addpaytype] += addpay;
                }
                total[2] += addcost;
                return total;
            }
        }

        /// <summary>
        /// 産卵後のユニットの見込み
        /// </summary>
        public class EmployStatus
        {
            public int state = DataSetDef.NONINDEX; // 母体評価
            public int[] divine = new int[0];
            public int rank;
            public int pow;
            public int def;
            public int spd;
            public int wis;
            public string special = DataSetDef.NULL;
            public int cost;
        }

        public UnitData selectUnit;             // 選択中のユニット
        public HeroineData heroineData;         // 母体
        /// <summary>
        /// Both arrays have two slots, one per medal or title position, and entries start as null
        /// until the screen fills them.
        /// </summary>
        public ItemData[] medal = new ItemData[2];          // 使用メダル
        public MedalDataSet[] titles = new MedalDataSet[2]; // 付ける称号
        public string unique = DataSetDef.NULL; // 固有名
        public int rank;                        // 等級値
        public EmployCost cost = new EmployCost();
        public EmployStatus status = new EmployStatus();
    }
}
