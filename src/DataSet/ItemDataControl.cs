/*
 * Keeps the player's item list, one ItemData per master entry, in master order. Set builds the
 * list from LDItemDataSet; UpdateActiveDic must run afterwards because GetItem and GetItemUDS read
 * dictionaries that only it creates. UpdateActiveDic ends by recomputing three bonus totals:
 * resist and attribute lists and a gauge value. Each total is summed from ExtraConstants tables of
 * alternating item id and value strings, counting only items whose number is nonzero. The totals
 * are cached in fields and returned by the getters until they are recomputed.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using System.Runtime.Serialization;
using UnityEngine;

namespace DataSet
{
    /// <summary>
    /// Derives from List&lt;ItemData&gt;; the lookup dictionaries and cached totals are excluded
    /// from serialization.
    /// </summary>
    [DataContract]
    public class ItemDataControl : List<ItemData>
    {
        #region [フィールド]

        [IgnoreDataMember]
        Dictionary<string, ItemData> _itemDic;
        [IgnoreDataMember]
        Dictionary<string, ItemData> _itemUDSDic;

        [IgnoreDataMember]
        List<int> resist = null;
        [IgnoreDataMember]
        List<int> attribute = null;
        [IgnoreDataMember]
        int gauge = 0;

        #endregion

        #region [コンストラクタ　デストラクタ]

        public ItemDataControl()
        {

        }

        public ItemDataControl(LDItemDataSet da)
        {
            Set(da);
        }

        /// <summary>
        /// マスタDateをセット
        /// </summary>
        public void Set(LDItemDataSet da)
        {
            // Clearing first means repeated calls rebuild the list instead of appending to it.
            // Each entry's baseIndex is its position i, so list position and master position
            // match.
            Clear();

            for (int i = 0; i < da.Count; i++)
            {
                ItemData dat = new ItemData(i);
                dat.open = da[i].open;
                Add(dat);
            }

        }

        public void UpdateActiveDic()
        {
            _itemDic = new Dictionary<string, ItemData>();
            _itemUDSDic = new Dictionary<string, ItemData>();

            ItemData data;
            for (int i = 0; i < Count; i++)
            {
                data = this[i];
                // Skips null entries, entries with no master definition, and master entries with
                // an empty id; a later entry with a duplicate id or type overwrites the earlier
                // one.
                if(data == null || data.datas == null || data.datas.id.IsEmpty())
                {
                    continue;
                }
                _itemDic[data.datas.id] = data;

                if (!data.datas.type.IsEmpty())
                {
                    _itemUDSDic[data.datas.type] = data;
                }
            }

            // Passing no arguments recomputes all three totals.
            SetIteValue();
        }

        public ItemData GetItem(string itemId)
        {
            // Returns null for an unknown id.
            if (!_itemDic.ContainsKey(itemId))
                return null;

            return _itemDic[itemId];
        }

        public ItemData GetItemUDS(string unitId)
        {
            if (!_itemUDSDic.ContainsKey(unitId))
                return null;

            return _itemUDSDic[unitId];
        }

        /// <summary>
        /// アイテムの値を加算したい場合に使用
        /// 
        /// 引数が空の場合　登録されているアイテム値もセットする
        /// </summary>
        public void SetIteValue(params string[] itemId)
        {

            // When ids are given, a total is recomputed only if its table contains at least one of
            // them. For example, passing only an id from the gauge table recomputes gauge and
            // leaves resist and attribute as they were.
            if (itemId.Length > 0)
            {
                if (ExtraConstants.ADDVALUEITEM_RESIST.SelectMany(s => s).ToArray().Any(a => itemId.Contains(a)))
                {
                    SetItemValueResist();
                }

                if (ExtraConstants.ADDVALUEITEM_ATTRIBUTE.SelectMany(s => s).ToArray().Any(a => itemId.Contains(a)))
                {
                    SetItemValueAttribute();
                }

                if (ExtraConstants.ADDVALUEITEM_GAUGE.Any(a => itemId.Contains(a)))
                {
                    SetItemValueGauge();
                }
            }
            else
            {

                SetItemValueResist();

                SetItemValueAttribute();

                SetItemValueGauge();
            }


        }

        /// <summary>
        /// アイテム値を加算　識耐性
        /// </summary>
        public void SetItemValueResist()
        {
            // The list is rebuilt from zero on each call, so totals never accumulate across calls.
            // Each table row i holds alternating id and value strings. For example, a row
            // {"a","5","b","3"} where only "a" is held adds 5 to resist[i].
            resist = DataSetDef.SetInitialize<int>(DataSetDef.UNITDATASET_RESIST, 0);
            string[][] items = ExtraConstants.ADDVALUEITEM_RESIST;

            for (int i = 0; i < DataSetDef.STR_RESIST.Count; i++)
            {
                for (int j = 0; j < items[i].Length; j += 2)
                {
                    ItemData item = GetItem(items[i][j]);

                    if (item == null || item.number == 0)
                        continue;

                    resist[i] += int.Parse(items[i][j + 1]);
                }
            }
        }

        /// <summary>
        /// アイテム値を加算　属性相性
        /// </summary>
        public void SetItemValueAttribute()
        {
            // Same pairing and skipping rules as the resist total, using the attribute table and
            // STR_ATTRIBUTE for the row count.
            attribute = DataSetDef.SetInitialize<int>(DataSetDef.UNITDATASET_ATTRIBUTE, 0);
            string[][] items = ExtraConstants.ADDVALUEITEM_ATTRIBUTE;
            for (int i = 0; i < DataSetDef.STR_ATTRIBUTE.Count; i++)
            {
                for (int j = 0; j < items[i].Length; j += 2)
                {
                    ItemData item = GetItem(items[i][j]);

                    if (item == null || item.number == 0)
                        continue;

                    attribute[i] += int.Parse(items[i][j + 1]);
                }
            }
        }

        /// <summary>
        /// アイテム値を加算　ゲージ量UP
        /// </summary>
        public void SetItemValueGauge()
        {
            // The gauge table is a flat array of alternating id and value strings, so i steps by 2
            // and the value is read from i + 1.
            gauge = 0;

            string[] items = ExtraConstants.ADDVALUEITEM_GAUGE;

            for (int i = 0; i < items.Length; i += 2)
            {
                ItemData item = GetItem(items[i]);

                if (item == null || item.number == 0)
                    continue;

                gauge += int.Parse(items[i + 1]);
            }
        }

        /// <summary>
        /// アイテム値を所得　識耐性
        /// </summary>
        public List<int> GetItemValueResist()
        {
            // Returns the cached list itself, which is null until a resist total has been
            // computed.
            return resist;
        }
        /// <summary>
        /// アイテム値を所得　属性相性
        /// </summary>
        public List<int> GetItemValueAttribute()
        {
            return attribute;
        }

        /// <summary>
        /// アイテム値を所得　ゲージ量UP
        /// </summary>
        public int GetItemValueGauge()
        {
            return gauge;
        }

        #endregion
    }

}
