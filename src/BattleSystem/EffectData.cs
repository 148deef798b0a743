/*
 * Shared helpers for battle effects. They pick a sorting order from a unit's slot number and apply
 * it to every renderer under an effect object, optionally moving the whole tree to the UI layer.
 * They also strip a prefix from skill IDs to get icon names and place a UI element over a world
 * position. All sorting overloads end in the bool overload, which returns the order it set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleSystem
{
    /// <summary>
    /// バトルのエフェクト表示の共通処理 (描画順、アイコン、座標変換)
    /// </summary>
    public static class EffectData
    {
        /// <summary> 威力0の時はアイコンを出さないスキル </summary>
        public static readonly List<string> hideIconID0 = new List<string>() { "SC062" };
        /// <summary> アイコンを出さないスキル </summary>
        public static readonly List<string> hideIconID1 = new List<string>() { "AC049" };

        /// <summary> ユニット番号に応じた描画順 </summary>
        static int LevelOrder(int u)
        {
            // Slots 0–5 map to fixed orders, and out-of-range slots are clamped. For example, u =
            // 7 uses slot 5 (-5) and u = -1 uses slot 0 (-55). Slots 0–2 and 3–5 interleave in
            // steps of 10 between -55 and -5.
            int[] order = { -55, -35, -15, -45, -25, -5 };
            return order[Mathf.Clamp(u, 0, order.Length - 1)];
        }

        /// <summary> ユニットの手前に描画する </summary>
        public static int SetSortingOrder(int orderNumber, GameObject effects)
        {
            // One above the slot's order draws the effect in front of the unit; for example, slot
            // 1 gives -35 + 1 = -34.
            return SetSortingOrder(LevelOrder(orderNumber) + 1, effects, false);
        }

        /// <summary> standbyが0以下の場合はユニット番号の描画順、それ以外はstandbyの値を設定 </summary>
        public static int SetSortingOrder(int orderNumber, GameObject effects, int standby)
        {
            // A positive standby replaces the slot order entirely (standby 100 gives 100); zero or
            // a negative value falls back to the slot order plus one.
            return SetSortingOrder(standby <= 0 ? LevelOrder(orderNumber) + 1 : standby, effects, false);
        }

        /// <summary> ユニットの後ろに描画する </summary>
        public static int SetSortingOrderMinus(int orderNumber, GameObject effects)
        {
            // One below the slot's order draws behind the unit; for example, slot 3 gives -45 - 1
            // = -46.
            return SetSortingOrder(LevelOrder(orderNumber) - 1, effects, false);
        }

        /// <summary> エフェクトと全ての子の描画順を設定 (UIレイヤーにもする) </summary>
        public static int SetSortingOrder(int orderNumber, GameObject effects, bool setLayerUI)
        {
            // Passing true also collects inactive children, so they already carry the order when
            // they are enabled later.
            foreach (Renderer r in effects.GetComponentsInChildren<Renderer>(true))
            {
                r.sortingOrder = orderNumber;
            }
            if (setLayerUI)
            {
                foreach (Transform t in effects.GetComponentsInChildren<Transform>(true))
                {
                    // Every transform in the tree, inactive ones included, is moved to the layer
                    // named UI.
                    t.gameObject.layer = LayerMask.NameToLayer("UI");
                }
            }
            return orderNumber;
        }

        /// <summary> スキルIDからアイコン名を得る (「passive_」を除く) </summary>
        public static string ConvertPassive2ActiveID(string id)
        {
            // Null or empty input gives an empty string; otherwise every occurrence of the prefix
            // is removed, so passive_SC010 becomes SC010.
            return string.IsNullOrEmpty(id) ? string.Empty : id.Replace("passive_", string.Empty);
        }

        /// <summary> ワールド座標の位置にUIを重ねる </summary>
        public static void CoordinateTransformation(GameObject target, GameObject canvas, Transform world, Vector2 offset, Camera cam)
        {
            Vector2 screen = RectTransformUtility.WorldToScreenPoint(cam, world.position);
            RectTransform rt = canvas.GetComponent<RectTransform>();
            Canvas cv = canvas.GetComponent<Canvas>();
            // When the canvas is Screen Space Overlay or has no Canvas component, the conversion
            // is given a null camera; otherwise it uses the canvas's world camera.
            Camera uiCam = (cv == null || cv.renderMode == RenderMode.ScreenSpaceOverlay) ? null : cv.worldCamera;
            Vector2 local;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, screen, uiCam, out local);
            // The offset is added in the canvas rect's local space, after the screen point has
            // been converted.
            target.GetComponent<RectTransform>().anchoredPosition = local + offset;
        }
    }
}
