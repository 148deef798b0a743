/*
 * Builds display records (ItemsData) from the player's stored items and wraps item, recipe and
 * division operations for the item screens. The list getters pick items by the numeric flags value
 * each FindType maps to, skip unopened ones and pass each one through GetData. GetData copies item
 * and recipe fields and counts the materials held; for flags 0 items it also fills stat and skill
 * values from the linked unit. Other methods filter, sort or narrow lists already built, spend
 * resources and materials to create items, and unlock items from recipe conditions. The rest
 * forward count changes and division backup, restore and disband calls to FunctionDataSet.Instance
 * and _user.
 */
namespace FunctionSets
{
    using DataSet;
    using System.Collections.Generic;
    using System.Linq;
    
    /// <summary>
    /// \~english
    /// \~japanese アイテム系関数ハブクラス
    /// </summary>
    public class ItemsJunctionFunction : ItemsJunction
    {
        StatusJunctionFunction sjf;

        /// <summary>
        /// \~english
        /// \~japanese アイテムデータ取得
        /// </summary>
        /// <param name="fd">\~english \~japanese 抽出種別</param>
        /// <returns>\~english \~japanese アイテムデータリスト</returns>
        public override ItemsJunction.ItemsList GetItemDataList(FindType fd)
        {
            ItemsJunction.ItemsList its = new ItemsJunction.ItemsList();
            sjf = new StatusJunctionFunction();
            List<ItemData> datas;
            // Each FindType maps to one flags value, except special, which takes 4 or 5; a
            // FindType with no case here, such as used, gives an empty list.
            switch (fd)
            {
            case ItemsJunction.FindType.equip:
                datas = _user.itemData.FindAll(a => a.datas.flags == 0);
                break;
            case ItemsJunction.FindType.use:
                datas = _user.itemData.FindAll(a => a.datas.flags == 2);
                break;
            case ItemsJunction.FindType.material:
                datas = _user.itemData.FindAll(a => a.datas.flags == 3);
                break;
            case ItemsJunction.FindType.special:
                datas = _user.itemData.FindAll(a => a.datas.flags == 4 || a.datas.flags == 5);
                break;
            case ItemsJunction.FindType.crest:
                datas = _user.itemData.FindAll(a => a.datas.flags == 1);
                break;
            default:
                datas = new List<ItemData>();
                break;
            }

            // listidx gets the position in the filtered datas list, which still counts unopened
            // items, so with datas = [open, closed, open] the two records get listidx 0 and 2.
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].open == true)
                {
                    ItemsData d = GetData(datas[i], i, null);
                    // GetData has already put the id in front of the name under the same switch,
                    // so with debug switch 1 on the name ends up as id:flags:id:name.
                    if (CoreSystem.GameDatas.debugSwitch[1] == true)
                    {
                        d.name = string.Format("{0}:{1}:{2}", d.id, d.flags, d.name);
                    }
                    its.Add(d);
                }
            }

            return its;
        }

        /// <summary>
        /// \~english
        /// \~japanese アイテムデータ取得
        /// </summary>
        /// <returns>\~english \~japanese アイテムデータリスト</returns>
        public ItemsJunction.ItemsList GetItemDataListAll()
        {
            ItemsJunction.ItemsList its = new ItemsJunction.ItemsList();
            sjf = new StatusJunctionFunction();
            // Takes every flags value the single-type getter handles except 1, so crest items are
            // left out of this list.
            List<ItemData> datas = _user.itemData.FindAll(a => a.datas.flags == 0 || a.datas.flags == 2 || a.datas.flags == 3 || a.datas.flags == 4 || a.datas.flags == 5);

            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].open == true)
                {
                    ItemsData d = GetData(datas[i], i, null);
                    if (CoreSystem.GameDatas.debugSwitch[1] == true)
                    {
                        d.name = string.Format("{0}:{1}:{2}", d.id, d.flags, d.name);
                    }
                    its.Add(d);
                }
            }

            return its;
        }

        /// <summary>
        /// \~english
        /// \~japanese アイテムデータ取得
        /// </summary>
        /// <param name="fd">\~english \~japanese 抽出種別</param>
        /// <returns>\~english \~japanese アイテムデータリスト</returns>
        public ItemsJunction.ItemsList GetItemDataListFilter(ItemsJunction.ItemsList dat, ItemsJunction.FindType fd)
        {
            ItemsJunction.ItemsList its = new ItemsJunction.ItemsList();
            // Filters records that are already built and keeps the same ItemsData instances with
            // their original listidx; unopened records are dropped, and so is every record when fd
            // has no case.
            for (int i = 0; i < dat.Count; i++)
            {
                ItemsData f = dat[i];
                ItemsData d = null;
                if (f.open == true)
                {
                    switch (fd)
                    {
                    case ItemsJunction.FindType.equip:
                        if (f.flags == 0) { d = f; }
                        break;
                    case ItemsJunction.FindType.use:
                        if (f.flags == 2) { d = f; }
                        break;
                    case ItemsJunction.FindType.material:
                        if (f.flags == 3) { d = f; }
                        break;
                    case ItemsJunction.FindType.special:
                        if (f.flags == 4 || f.flags == 5) { d = f; }
                        break;
                    case ItemsJunction.FindType.crest:
                        if (f.flags == 1) { d = f; }
                        break;
                    // The used case tests bit 2 of useing instead of flags, so a record of any
                    // type can match: useing 3 or 6 passes, 1 or 4 does not.
                    case ItemsJunction.FindType.used:
                        if ((f.useing & 2) == 2) { d = f; }
                        break;
                    }
                }
                if (d != null)
                {
                    its.Add(d);
                }
            }
            return its;
        }

        /// <summary>
        /// \~english
        /// \~japanese アイテムデータ取得
        /// </summary>
        /// <param name="im">\~english \~japanese アイテム情報</param>
        /// <param name="ix">\~english \~japanese アイテム情報の配列index</param>
        /// <returns>\~english \~japanese アイテムデータ</returns>
        public ItemsData GetData(ItemData im, int ix, UnitData ch = null)
        {
            // A null im returns null; otherwise the result is a new record, and ch only affects it
            // when the item has flags 0.
            ItemsData d = null;
            if (im != null)
            {
                d = new ItemsData();
                d.listidx = ix;
                d.index = im.baseIndex;
                d.id = im.datas.id;
                d.name = im.name;
                if (CoreSystem.GameDatas.debugSwitch[1] == true)
                {
                    d.name = im.datas.id + ":" + im.name;
                }
                d.open = im.open;
                d.image = im.datas.image;
                d.flags = im.datas.flags;
                // Equipment (flags 0) reports the DE count and every other type the plain count,
                // the same split OnItemCreate uses when it adds items.
                if (d.flags == 0)
                {
                    d.count = im.COUNTDE;
                }
                else
                {
                    d.count = im.COUNT;
                }
                d.number = im.number;
                d.equips = im.costDE;
                d.rare = im.datas.rare;
                d.price = im.datas.price;
                d.saleprice = 0;
                d.sale = im.datas.sale;
                d.limit = im.datas.limit;
                string s = string.Empty;
                // cost always has four entries; only the first two are taken from the recipe, so
                // the rest stay 0, and all four stay 0 when no recipe matches datas.recipe.
                d.cost = new int[4];
                d.materials.Clear();
                RecipeDataSet rec = LDRecipeDataSet.Instance.Find(a => a.id == im.datas.recipe);
                if (rec != null)
                {
                    d.cost[0] = rec.resource[0];
                    d.cost[1] = rec.resource[1];
                    d.materials.Clear();
                    // Reads three recipe material slots and skips empty ids; name, held count,
                    // image and rank are filled only when the player's item list holds that
                    // material, otherwise they keep their defaults.
                    for (int i = 0; i < 3; i++)
                    {
                        if (!string.IsNullOrEmpty(rec.material[i].id))
                        {
                            ItemsData.ItemsDataMaterialData dm = new ItemsData.ItemsDataMaterialData();
                            dm.material = rec.material[i].id;
                            dm.cost = rec.material[i].cost;
                            ItemData im2 = _user.itemData.GetItem(rec.material[i].id);
                            if (im2 != null)
                            {
                                dm.name = im2.datas.name;
                                dm.now = im2.COUNT;
                                dm.image = im2.datas.image;
                                dm.rank = im2.datas.rare;
                            }
                            d.materials.Add(dm);
                        }
                    }
                }

                d.comment = im.datas.comment;
                if (CoreSystem.GameDatas.debugSwitch[1] == true)
                {
                    d.comment += s;
                }
                d.category = im.datas.category;
                d.subcategory = 0;
                d.equipTypeName = string.Empty;
                d.bookmark = true;
                d.tag = string.Empty;
                d.useing = im.datas.useing;
                if (im.datas.flags == 0)
                {
                    // The unit found by the item's type supplies the stats: CalcAddStatus at that
                    // unit's level gives the values used as now and, when a character is passed,
                    // as add.
                    UnitData equip = _user.unitData.GetEquipDic(im.datas.type);
                    if (equip != null)
                    {
                        StatusJunctionFunction sjc = new StatusJunctionFunction();
                        AbilityBase abEq = sjc.CalcAddStatus(equip.unitDatas.basic, equip.unitDatas.statusGrowth, equip.levelData.level);
                        d.hp.now = abEq.hp;
                        d.mp.now = abEq.mp;
                        d.pow.now = abEq.pow;
                        d.def.now = abEq.def;
                        d.tec.now = abEq.tec;
                        d.mnd.now = abEq.mnd;
                        d.activeSkills.AddRange(sjc.SetStatusSkillDataActiveItem(equip));
                        d.passiveSkills.AddRange(sjc.SetStatusSkillData(equip));
                        if (ch != null)
                        {
                            // With a character, now holds the division's stats before
                            // SetCharaToEquip puts this item on the character and next holds them
                            // after it, while add holds the item's own bonus.
                            DivisionData dv = ch.DIVISION;

                            // The item in the acce5 slot is read before the trial equip, because
                            // its id is needed afterwards to put it back.
                            string fequipId = string.Empty;
                            DataSet.ItemData im2 = FunctionDataSet.Instance.divisionDataF.GetEquip(dv, DivisionData.EquipNo.acce5);
                            if (im2 != null)
                            {
                                fequipId = im2.datas.id;
                            }
                            d.hp.now = dv.hp.max;
                            d.mp.now = dv.mp.max;
                            d.pow.now = dv.status.pow;
                            d.def.now = dv.status.def;
                            d.tec.now = dv.status.tec;
                            d.mnd.now = dv.status.mnd;
                            sjc.SetCharaToEquip(ch.id, im.datas.id);
                            d.hp.next = dv.hp.max;
                            d.mp.next = dv.mp.max;
                            d.pow.next = dv.status.pow;
                            d.def.next = dv.status.def;
                            d.tec.next = dv.status.tec;
                            d.mnd.next = dv.status.mnd;
                            d.hp.add = abEq.hp;
                            d.mp.add = abEq.mp;
                            d.pow.add = abEq.pow;
                            d.def.add = abEq.def;
                            d.tec.add = abEq.tec;
                            d.mnd.add = abEq.mnd;
                            // Undoes the trial equip: the earlier item is equipped again, or the
                            // character's equipment is removed when that slot was empty.
                            if (fequipId != string.Empty)
                            {
                                sjc.SetCharaToEquip(ch.id, fequipId);
                            }
                            else
                            {
                                sjc.RemoveCharaToEquip(ch.id);
                            }
                        }
                    }
                }
            }
            return d;
            
        }

        /// <summary>
        /// \~english
        /// \~japanese アイテムデータ取得
        /// </summary>
        /// <param name="id">\~english \~japanese アイテムID</param>
        /// <returns>\~english \~japanese アイテムデータ</returns>
        public override ItemsData GetItemDataFind(string id)
        {
            // Matches on the item's own id, not datas.id as AddItems does; no match passes null to
            // GetData and returns null.
            ItemData im = _user.itemData.Find(a => a.id == id);
            ItemsData d = GetData(im, 0, null);

            return d;
        }

        /// <summary>
        /// \~english
        /// \~japanese アイテムデータ取得
        /// </summary>
        /// <param name="index">\~english \~japanese アイテムデータ配列Index</param>
        /// <returns>\~english \~japanese アイテムデータ</returns>
        public override ItemsData GetItemDataFind(int index)
        {
            // Looks up by index in the base class instead of building the record through GetData.
            ItemsData d = base.GetData(index);

            return d;
        }

        /// <summary>
        /// \~english
        /// \~japanese アイテムデータ取得
        /// </summary>
        /// <param name="id">\~english \~japanese キャラクターID</param>
        /// <returns>\~english \~japanese アイテムデータ</returns>
        public override ItemsJunction.ItemsList GetItemDataChar(string id)
        {
            ItemsJunction.ItemsList its = new ItemsJunction.ItemsList();
            if (!string.IsNullOrEmpty(id))
            {
                UnitData uc = _user.unitData.player.Find(a => a.id == id);
                // Lists every equipment item whose permission includes the character's index,
                // opened or not, each built with the character so it carries before-and-after
                // stats.
                List<ItemData> items = _user.itemData.FindAll(a => a.datas.flags == 0);
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].datas.permission.IsBools(uc.index) == true)
                    {
                        its.Add(GetData(items[i], 0, uc));
                    }
                }

                // GetData was given index 0 for every record, so listidx is renumbered here to the
                // position in the result.
                for (int i = 0; i < its.Count; i++)
                {
                    its[i].listidx = i;
                }
            }
            return its;
        }

        /// <summary>
        /// \~english
        /// \~japanese アイテム制作処理
        /// </summary>
        public void OnItemCreate(ItemsData ims, int cn)
        {
            // Subtracts cost times cn from both resources and from each material, with no check of
            // what is held; for example cost[0] 100 and cn 3 removes 300. ims needs cost and
            // materials filled, as GetData does.
            _user.gameData.resource[0] -= ims.cost[0] * cn;
            _user.gameData.resource[1] -= ims.cost[1] * cn;
            for (int i = 0; i < ims.materials.Count; i++)
            {
                SubItem(ims.materials[i].material, ims.materials[i].cost * cn);
            }
            // Equipment is added through the DE counter and every other type through the plain
            // counter.
            if (ims.flags == 0)
            {
                AddItemDE(ims.id, cn);
            }
            else
            {
                AddItem(ims.id, cn);
            }
        }

        /// <summary>
        /// \~english
        /// \~japanese アイテム解放確認
        /// </summary>
        /// <param name="itemId">\~english \~japanese アイテムID</param>
        public bool CheckOpen(string itemId)
        {
            return FunctionDataSet.Instance.itemDataF.CheckOpen(itemId);
        }

        /// <summary>
        /// \~english
        /// \~japanese アイテム加算
        /// </summary>
        /// <param name="itemId">\~english \~japanese アイテムID</param>
        public void AddItems(string itemId, int num = 0)
        {
            ItemData im = _user.itemData.Find(a => a.datas.id == itemId);
            // Looks the item up by datas.id; flags 0 and 1 go to the DE counter and the rest to
            // the plain one, and num defaults to 0.
            if (im.datas.flags == 0 || im.datas.flags == 1)
            {
                AddItemDE(im.id, num);
            }
            else
            {
                AddItem(im.id, num);
            }
        }

        /// <summary>
        /// \~english
        /// \~japanese アイテム加算
        /// </summary>
        /// <param name="itemId">\~english \~japanese アイテムID</param>
        /// <param name="num">\~english \~japanese 加算数値</param>
        public ItemData AddItem(string itemId, int num = 0)
        {
            // The add and subtract methods below forward to FunctionDataSet.Instance.itemDataF and
            // return the ItemData it gives back.
            return FunctionDataSet.Instance.itemDataF.AddNumber(itemId, num);
        }

        /// <summary>
        /// \~english
        /// \~japanese DE用アイテム加算
        /// </summary>
        /// <param name="itemId">\~english \~japanese アイテムID</param>
        /// <param name="num">\~english \~japanese 加算数値</param>
        public ItemData AddItemDE(string itemId, int num = 0)
        {
            return FunctionDataSet.Instance.itemDataF.AddNumberDE(itemId, num);
        }

        /// <summary>
        /// \~english
        /// \~japanese アイテム減算
        /// </summary>
        /// <param name="itemId">\~english \~japanese アイテムID</param>
        /// <param name="num">\~english \~japanese 減算数値</param>
        public ItemData SubItem(string itemId, int num)
        {
            return FunctionDataSet.Instance.itemDataF.SubNumber(itemId, num);
        }

        /// <summary>
        /// \~english
        /// \~japanese DE用アイテム減算
        /// </summary>
        /// <param name="itemId">\~english \~japanese アイテムID</param>
        /// <param name="num">\~english \~japanese 減算数値</param>
        public ItemData SubItemDE(string itemId, int num)
        {
            return FunctionDataSet.Instance.itemDataF.SubNumberDE(itemId, num);
        }

        /// <summary>
        /// \~english
        /// \~japanese ユニット用アイテム取得
        /// </summary>
        public List<ItemData> GetItemUnitDataAll(bool checkOpen = true, bool checkCount = false, params int[] flags)
        {
            return FunctionDataSet.Instance.itemDataF.GetItemUnitDataAll(checkOpen, checkCount, flags);
        }

        /// <summary>
        /// \~english
        /// \~japanese アイテム解放チェック
        /// </summary>
        public void ItemOpenCheck()
        {
            // Reads UserDataSet.Save.itemData directly instead of going through _user.
            ItemDataControl idc = UserDataSet.Save.itemData;
            for (int i = 0; i < idc.Count; i++)
            {
                ItemData im = idc[i];
                RecipeDataSet rds = LDRecipeDataSet.Instance.Find(a => a.id == im.datas.recipe);
                // Only locked items that have a recipe are checked; a recipe marked open unlocks
                // the item at once.
                if (im != null && im.open == false && rds != null)
                {
                    if (rds.open == true)
                    {
                        im.open = true;
                    }
                    else
                    {
                        // op gains 1 when openItem is opened and held (number above 0) and 2 when
                        // openScenario is in the scene log; any total above 0 unlocks, so either
                        // condition alone is enough.
                        int op = 0;
                        if (!string.IsNullOrEmpty(rds.openItem))
                        {
                            ItemData aim = idc.GetItem(rds.openItem);
                            if (aim != null && aim.open == true && aim.number > 0)
                            {
                                op++;
                            }
                        }
                        if (!string.IsNullOrEmpty(rds.openScenario))
                        {
                            if (CoreSystem.GameDataSaveSet.Instance.advDataControlUser.CheckSceneLog(rds.openScenario) == true)
                            {
                                op+= 2;
                            }
                        }
                        if (op > 0)
                        {
                            im.open = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// \~english
        /// \~japanese 部隊バックアップ
        /// </summary>
        public void BackUpDivsAll()
        {
            _user.divisions.BackUpDivsSetAll();
        }

        /// <summary>
        /// \~english
        /// \~japanese 部隊状態復帰
        /// </summary>
        /// <param name="dd">\~english \~japanese 部隊情報</param>
        public void RestoreDivs(DataSet.DivisionData dd)
        {
            // RestoreDivs and ApplyDivs both act on the division by dd.index: ApplyDivs stores its
            // current state as the backup, RestoreDivs puts the backup back, and BackUpDivsAll
            // backs up every division.
            _user.divisions.RestorDivsSet(dd.index);
        }

        /// <summary>
        /// \~english
        /// \~japanese 部隊状態保存
        /// </summary>
        /// <param name="dd">\~english \~japanese 部隊情報</param>
        public void ApplyDivs(DataSet.DivisionData dd)
        {
            _user.divisions.BackUpDivsSet(dd.index);
        }

        /// <summary>
        /// \~english
        /// \~japanese バックアップした基礎情報を取得
        /// </summary>
        /// <param name="dd">\~english \~japanese 部隊情報</param>
        public List<int> GetStatusBase(DataSet.DivisionData dd)
        {
            // Returns eight backed-up values in a fixed order: pow, def, tec, mnd, hp now, hp max,
            // mp now, mp max. Callers read them by position.
            List<int> list = new List<int>();
            list.Add(dd.bkstatus.pow);
            list.Add(dd.bkstatus.def);
            list.Add(dd.bkstatus.tec);
            list.Add(dd.bkstatus.mnd);
            list.Add(dd.bkhp.now);
            list.Add(dd.bkhp.max);
            list.Add(dd.bkmp.now);
            list.Add(dd.bkmp.max);
            return list;
        }

        /// <summary>
        /// \~english
        /// \~japanese ステータスソート処理
        /// </summary>
        public ItemsJunction.ItemsList GetSort(ItemsJunction.ItemsList dat, int mod)
        {
            IOrderedEnumerable<ItemsData> list;
            // mod 1 to 5 sort ascending or descending by index, name or rare; any other value
            // sorts by index descending. The result is a new list, and dat is left unchanged.
            switch (mod)
            {
            default:
                list = dat.OrderByDescending(a => a.index);
                break;
            case 1:
                list = dat.OrderBy(a => a.index);
                break;
            case 2:
                list = dat.OrderByDescending(a => a.name);
                break;
            case 3:
                list = dat.OrderBy(a => a.name);
                break;
            case 4:
                list = dat.OrderByDescending(a => a.rare);
                break;
            case 5:
                list = dat.OrderBy(a => a.rare);
                break;
            }

            return new ItemsJunction.ItemsList(list.ToList());
        }

        /// <summary>
        /// \~english
        /// \~japanese 得意武器絞込み
        /// </summary>
        public ItemsJunction.ItemsList GetUnitStatusListJobFavorite(ItemsJunction.ItemsList dat, bool[] jo)
        {
            // wr maps rare to an index into jo in groups of three: rare 0 to 2 read jo[5], 3 to 5
            // read jo[4], down to 15 to 17, which read jo[0]. rare must lie in 0 to 17 and jo
            // needs six entries, or the indexing throws.
            int[] wr = new int[] { 5, 5, 5, 4, 4, 4, 3, 3, 3, 2, 2, 2, 1, 1, 1, 0, 0, 0 };
            ItemsJunction.ItemsList itl = new ItemsJunction.ItemsList();
            for (int i = 0; i < dat.Count; i++)
            {
                if (jo[wr[dat[i].rare]] == false)
                {
                    continue;
                }
                itl.Add(dat[i]);
            }
            return itl;
        }

        /// <summary>
        /// \~english
        /// \~japanese アクティブスキル消費MP，リキャストタイム
        /// </summary>
        /// <param name="activeSkill">\~english \~japanese スキル随伴データ</param>
        public List<int> GetActiveSkillMPRecast(ActiveSkillData activeSkill)
        {
            // Always two entries: MP cost first, recast base second.
            List<int> ls = new List<int>();
            // 消費MP
            ls.Add(activeSkill.mp);
            // リキャストタイム
            ls.Add(activeSkill.RECASTBASE);
            return ls;
        }

        /// <summary>
        /// \~english
        /// \~japanese 装備編成してる部隊を取得する
        /// </summary>
        /// <param name="itemUnitId">\~english \~japanese 装備ID</param>
        /// <returns>\~english \~japanese 部隊リスト</returns>
        public List<DivisionData> GetCharaSetItem(string itemUnitId)
        {
            return FunctionDataSet.Instance.partyDataF.GetCharaSetItem(itemUnitId);
        }

        /// <summary>
        /// \~english
        /// \~japanese 部隊解散
        /// </summary>
        public void RemoveAllDivAll()
        {
            List<DivisionData> party = _user.partys.player.division;
            foreach(DivisionData dv in party)
            {
                // Skips empty slots and divisions whose index is DataSetDef.NONINDEX, then
                // disbands each remaining division by passing its id to RemoveAllDiv.
                if (dv == null || dv.index == DataSetDef.NONINDEX) { continue; }
                RemoveAllDiv(dv.id);
            }
        }


        /// <summary>
        /// \~english
        /// \~japanese 部隊解散
        /// </summary>
        /// <param name="charaId">\~english \~japanese キャラID</param>
        public void RemoveAllDiv(string charaId)
        {
            FunctionDataSet.Instance.partyDataF.RemoveAllDiv(charaId);
        }

        /// <summary>
        /// \~english
        /// \~japanese 編成してる部隊を解散
        /// </summary>
        /// <param name="itemUnitId">\~english \~japanese 装備ID</param>
        public void RemoveAllChara(string itemUnitId)
        {
            FunctionDataSet.Instance.partyDataF.RemoveAllChara(itemUnitId);
        }
    }
}
