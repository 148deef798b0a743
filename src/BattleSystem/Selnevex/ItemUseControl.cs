/*
 * Builds and animates the battle item window. CreateUseItem fills the list from the save's items.
 * ShowWindow slides the window in and enables the item buttons when the slide ends. HideWindow
 * slides it out, destroys the entries and, if no item was chosen, gives the common command buttons
 * back. mode, isMove and currentItem are public state, and the slide time comes from the battle
 * view.
 */
using System.Collections.Generic;
using CoreSystem;
using DataSet;
using DG.Tweening;
using UnityEngine;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// 戦闘中のアイテム使用ウインドウ (UI/ItemUseCanvas)
    /// 戦闘で使えるアイテム (flags == 2) を残り数 (所持数 - 仮消費) 付きで並べる。
    /// 選んだアイテムは UseItemPrefabControl が BattleControl.InputCommands(10, ...) でコマンドにする。
    /// </summary>
    public class ItemUseControl : MonoBehaviour
    {
        [SerializeField] BattleControl ctrl = null;
        [SerializeField] InformationScroll info = null;
        [SerializeField] RectTransform window = null;
        [SerializeField] Transform content = null;
        [SerializeField] GameObject itemPrefab = null;
        [SerializeField] float hidePosY = 800f;

        /// <summary>並べたアイテム</summary>
        [HideInInspector] public List<GameObject> prefabList = new List<GameObject>();

        /// <summary>選択中のアイテム (-1:未選択)</summary>
        [HideInInspector] public int currentItem = -1;

        /// <summary>ウインドウ表示中</summary>
        [HideInInspector] public bool mode;

        /// <summary>ウインドウ移動中</summary>
        [HideInInspector] public bool isMove;

        /// <summary>
        /// Both slides take the battle view's xWait as their duration.
        /// </summary>
        float moveTime { get { return ctrl.view.xWait; } }

        /// <summary>
        /// 使えるアイテムを並べる
        /// </summary>
        public void CreateUseItem()
        {
            // Old entries are destroyed first, so repeated calls do not duplicate the list.
            DestroyUseItem();
            foreach (ItemData item in UserDataSet.Save.itemData)
            {
                // Only items with flags equal to 2 and a positive COUNTCS are listed.
                if (item.datas.flags != 2 || item.COUNTCS <= 0) continue;
                // Items whose active skill is null, or has an empty id, are skipped as well.
                if (item.datas.active.IsNull() || item.datas.active.id.IsEmpty()) continue;

                GameObject obj = Instantiate(itemPrefab, content);
                UseItemPrefabControl upc = obj.GetComponent<UseItemPrefabControl>();
                // The index passed in is the entry's position before it is added, so entries are
                // numbered 0, 1, 2 in listing order.
                upc.SetInitialize(info, ctrl, prefabList.Count);
                // The icon is loaded by the key itemresource@ followed by the item's image name.
                upc.SetData(AssetLoad.Load<Sprite>("itemresource@" + item.datas.image),
                    item.COUNTCS, item.datas.name, item.datas.comment, item);
                prefabList.Add(obj);
            }
            Debug.Log("使用可能アイテム数：" + prefabList.Count);
        }

        /// <summary>
        /// ウインドウを開く
        /// </summary>
        public void ShowWindow()
        {
            mode = true;
            isMove = true;
            // Opening clears any earlier choice, so a later HideWindow counts as a cancel unless
            // an item is chosen in between.
            currentItem = -1;
            ctrl.ui.SwitchEnableCommonButtons(false);
            ctrl.ui.SwitchStatusButton(false);
            window.gameObject.SetActive(true);
            // isMove stays true, and the item buttons and right click stay off, until the slide
            // completes.
            window.DOAnchorPosY(0f, moveTime).SetEase(Ease.OutQuint).OnComplete(() =>
            {
                isMove = false;
                SwitchUseItemButton(true);
                ctrl.ui.rightClickPermit = true;
            });
        }

        /// <summary>
        /// ウインドウを閉じる (アイテム未選択ならコマンド入力に戻す)
        /// </summary>
        public void HideWindow()
        {
            // Whether this is a cancel is decided before the slide starts, so changes to
            // currentItem during the slide do not affect it.
            bool canceled = currentItem < 0;
            mode = false;
            isMove = true;
            SwitchUseItemButton(false);
            window.DOAnchorPosY(hidePosY, moveTime).SetEase(Ease.OutQuint).OnComplete(() =>
            {
                isMove = false;
                DestroyUseItem();
                window.gameObject.SetActive(false);
                // When an item was chosen, the common and status buttons stay disabled here.
                if (canceled)
                {
                    ctrl.ui.SwitchEnableCommonButtons(true);
                    ctrl.ui.SwitchStatusButton(true);
                    ctrl.ui.rightClickPermit = true;
                }
            });
        }

        /// <summary>
        /// アイテムボタンの有効・無効 (有効に戻すときは選択を解除する)
        /// </summary>
        public void SwitchUseItemButton(bool sw)
        {
            // Enabling resets the choice to -1; disabling keeps the current choice.
            if (sw) currentItem = -1;
            foreach (GameObject obj in prefabList)
            {
                obj.GetComponent<UseItemPrefabControl>().SwitchButton(sw);
            }
        }

        void DestroyUseItem()
        {
            foreach (GameObject obj in prefabList)
            {
                Destroy(obj);
            }
            // The list is cleared at once, so later calls see no stale entries.
            prefabList.Clear();
        }
    }
}
