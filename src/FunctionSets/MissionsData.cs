/*
 * Holds the display fields of one mission, together with its list of features as SpecialData
 * entries. The constructor sets every string to empty and gives each array and list a fresh
 * instance, so a new record can be read without null checks before it is filled.
 */
using System.Collections.Generic;

namespace FunctionSets
{
    public class MissionsData
    {
        public int listidx;                 // 配列Index
        public int index;                   // 実Index
        public string id;                   // IDコード
        public string ident;                   // IDコード
        public string name;                 // 依頼名
        public string image;                // 依頼画像
        public int category;                // 依頼分類
        public int difficulty;              // 難易度（EX専用）
        public string comment;              // 依頼説明
        public int limit;                   // 制限時間
        public string advanceLimit;         // 発動制限時間
        public int moved;                   // 移動制限
        public bool enableOrder;             // 部隊編成可能か
        public string winConditions;        // 勝利条件
        public string loseConditions;       // 敗北条件
        public string spConditions;         // 特殊条件
        public int[] resource;              // 報酬
        public List<SpecialData> special;   // 依頼特徴

        /// <summary>
        /// \~english
        /// \~japanese 依頼特徴
        /// </summary>
        public class SpecialData
        {
            public string id;               // IDコード
            public string image;            // アイコン画像
            public int value;               // 依頼ランク

            public SpecialData()
            {
                id = string.Empty;
                image = string.Empty;
                value = 0;
            }
        }

        public MissionsData()
        {
            listidx = 0;
            // index starts at -1, while listidx starts at 0.
            index = -1;
            id = string.Empty;
            name = string.Empty;
            image = string.Empty;
            limit = 0;
            category = 0;
            ident = string.Empty;
            difficulty = 0;
            comment = string.Empty;
            advanceLimit = string.Empty;
            moved = 0;
            // Ordering is allowed by default; this is the only field that starts true.
            enableOrder = true;
            winConditions = string.Empty;
            loseConditions = string.Empty;
            spConditions = string.Empty;
            // Two reward slots, both 0 until filled.
            resource = new int[2];
            special = new List<SpecialData>();
        }
    }
}
