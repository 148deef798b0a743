/*
 * Builds explicit keyboard and gamepad navigation links between Unity UI Selectables, mostly for
 * items laid out as a grid with a fixed column count and filled row by row. Conversion helpers
 * turn GameObjects or components into Selectable lists. The grid setters then send each row
 * through HorizontalSetter and each column through VerticalSetter. The side setters then point a
 * grid's outer edge, or every item still missing a link, at an outside target. Every write copies
 * the Navigation struct, edits the copy and assigns it back, because Navigation is a value type
 * and editing the property's copy alone would change nothing.
 */
using CoreSystem;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace CoreSystem
{
    public partial class NavigationSetters
    {
        #region [SetterList Zone]
        //Convert
        public static Selectable ToSelectable(GameObject obj) { return obj != null ? obj.GetComponent<Selectable>() : null; }
        /// <summary>
        /// Copies the array into a list and hands it to ToList, so an empty array yields null
        /// rather than an empty list. Entries without a Selectable stay in place as nulls, so
        /// indices still match the input.
        /// </summary>
        public static List<Selectable> ToSelectable(GameObject[] sel)
        {
            List<GameObject> outs = new List<GameObject>();
            foreach (var w in sel)
                outs.Add(w);
            return ToList<Selectable>(outs);
        }
        /// <summary>
        /// Keeps one entry per GameObject, null where the object is null or has no Selectable, so
        /// positions in the result match the input grid. A null or empty input gives null, not an
        /// empty list.
        /// </summary>
        public static List<Selectable> ToSelectable(List<GameObject> sel)
        {
            List<Selectable> output = null;
            if (sel != null && sel.Count > 0)
            {
                output = new List<Selectable>();
                foreach (var w in sel)
                    output.Add(w != null ? w.GetComponent<Selectable>() : null);
            }
            return output;
        }

        /// <summary>
        /// Uses the same index-preserving rule as ToSelectable for any component type T, with null
        /// for missing objects or components and null for an empty input.
        /// </summary>
        public static List<T> ToList<T>(List<GameObject> sel) where T : MonoBehaviour
        {
            List<T> output = null;
            if (sel != null && sel.Count > 0)
            {
                output = new List<T>();
                for (int i = 0; i < sel.Count; i++)
                    output.Add(sel[i] != null ? sel[i].GetComponent<T>() : null);
            }
            return output;
        }
        public static void ResetNavigation(GameObject obj)
        {
            ResetNavigation(obj.GetComponent<Selectable>());
        }
        /// <summary>
        /// Clears all four directional targets but leaves the navigation mode as it was.
        /// </summary>
        public static void ResetNavigation(Selectable obj)
        {
            if (obj != null)
            {
                var nav = obj.navigation;
                nav.selectOnUp = null;
                nav.selectOnDown = null;
                nav.selectOnLeft = null;
                nav.selectOnRight = null;
                obj.navigation = nav;
            }
        }
        /// <summary>
        /// Wraps the column: the first item's Up goes to the last item and the last item's Down
        /// goes to the first. With A, B and C, A goes up to C and down to B, B goes up to A and
        /// down to C, and C goes up to B and down to A.
        /// </summary>
        public static void VerticalSetter(List<Selectable> sel)
        {
            if (sel != null && sel.Count > 0)
                VerticalSetter(sel, sel[sel.Count - 1], sel[0]);
        }
        /// <summary>
        /// up is the Up target of the first item and down is the Down target of the last item.
        /// Items that are null or inactive keep their old links, but their neighbours still name
        /// them as Up or Down.
        /// </summary>
        public static void VerticalSetter(List<Selectable> sel, Selectable up, Selectable down)
        {
            if (sel != null && sel.Count > 0)
            {
                if (sel.Count > 1)
                {
                    for (int i = 0; i < sel.Count; i++)
                    {
                        if (sel[i] != null && sel[i].gameObject.activeSelf)
                        {
                            var nav = sel[i].navigation;
                            // Unity follows selectOnUp, selectOnDown, selectOnLeft and
                            // selectOnRight only when the mode is Explicit, so the mode is set
                            // before the links.
                            nav.mode = Navigation.Mode.Explicit;
                            if (i == 0)
                            {
                                nav.selectOnUp = up;
                                nav.selectOnDown = sel[i + 1];
                            }
                            else if (i == sel.Count - 1)
                            {
                                nav.selectOnUp = sel[i - 1];
                                nav.selectOnDown = down;
                            }
                            else
                            {
                                nav.selectOnUp = sel[i - 1];
                                nav.selectOnDown = sel[i + 1];
                            }
                            sel[i].navigation = nav;
                        }
                    }
                }
                else
                {
                    // A lone item takes both outer targets directly. Its null and active state are
                    // not checked here, and its mode is left unchanged.
                    var nav = sel[0].navigation;
                    nav.selectOnUp = up;
                    nav.selectOnDown = down;
                    sel[0].navigation = nav;
                }
            }
        }
        /// <summary>
        /// Does the same as VerticalSetter(List) but on Left and Right: the first item's Left wraps
        /// to the last item and the last item's Right wraps to the first.
        /// </summary>
        public static void HorizontalSetter(List<Selectable> sel)
        {
            if (sel != null && sel.Count > 0)
                HorizontalSetter(sel, sel[sel.Count - 1], sel[0]);
        }
        /// <summary>
        /// The parameter named up becomes the Left target of the first item, and down becomes the
        /// Right target of the last item, mirroring VerticalSetter.
        /// </summary>
        public static void HorizontalSetter(List<Selectable> sel, Selectable up, Selectable down)
        {
            if (sel != null && sel.Count > 0)
            {
                if (sel.Count > 1)
                {
                    for (int i = 0; i < sel.Count; i++)
                    {
                        if (sel[i] != null && sel[i].gameObject.activeSelf)
                        {
                            var nav = sel[i].navigation;
                            nav.mode = Navigation.Mode.Explicit;
                            if (i == 0)
                            {
                                nav.selectOnLeft = up;
                                nav.selectOnRight = sel[i + 1];
                            }
                            else if (i == sel.Count - 1)
                            {
                                nav.selectOnLeft = sel[i - 1];
                                nav.selectOnRight = down;
                            }
                            else
                            {
                                nav.selectOnLeft = sel[i - 1];
                                nav.selectOnRight = sel[i + 1];
                            }
                            sel[i].navigation = nav;
                        }
                    }
                }
                else
                {
                    var nav = sel[0].navigation;
                    nav.selectOnLeft = up;
                    nav.selectOnRight = down;
                    sel[0].navigation = nav;
                }
            }
        }
        /// <summary>
        /// Inactive objects are left out of the grid links because ac defaults to false here.
        /// </summary>
        public static void Setter(List<GameObject> sel, int xx) { Setter(sel, xx, false); }
        /// <summary>
        /// Treats sel as a grid of xx columns filled row by row. It links each row horizontally and
        /// then each column vertically, with null ends, so the grid does not wrap. Null objects,
        /// and inactive ones unless ac is true, are left out, so their neighbours link straight
        /// across the gap. xx must be positive, because it is used as a divisor.
        /// </summary>
        public static void Setter(List<GameObject> sel, int xx, bool ac)
        {
            List<Selectable> build = new List<Selectable>();
            // Rounds the row count up. For 7 objects with xx 3, yy is 3, the rows are [0,1,2],
            // [3,4,5] and [6], and the columns are [0,3,6], [1,4] and [2,5].
            int yy = sel.Count / xx + (sel.Count % xx == 0 ? 0 : 1);
            for (int i = 0; i < yy; i++)
            {
                // One build list is reused for every row and every column. It is cleared first so
                // each pass holds only that line's items.
                build.Clear();
                for (int p = 0; p < xx; p++)
                {
                    int boxi = i * xx + p;
                    if (boxi < sel.Count && sel[boxi] != null)
                    {
                        if (sel[boxi].activeSelf || ac)
                            build.Add(sel[boxi].GetComponent<Selectable>());
                    }
                }
                // With null ends, the first item of a row gets no Left link and the last gets no
                // Right link. A one-item row has both set to null.
                HorizontalSetter(build, null, null);
            }
            for (int i = 0; i < xx; i++)
            {
                build.Clear();
                for (int o = 0; o < yy; o++)
                {
                    int boxi = o * xx + i;
                    if (boxi < sel.Count && sel[boxi] != null)
                    {
                        if (sel[boxi].activeSelf || ac)
                            build.Add(sel[boxi].GetComponent<Selectable>());
                    }
                }
                // The column pass runs after the row pass and writes only Up and Down, so the Left
                // and Right links set above survive.
                VerticalSetter(build, null, null);
            }
        }
        public static void SetterSelectable(List<GameObject> sel, int xx) { SetterSelectable(ToSelectable(sel), xx); }
        /// <summary>
        /// Does the same grid wiring as Setter, taking Selectables directly with no active filter
        /// at this level. Here yy is Count / xx + 1, so for 6 items with xx 3 it is 3. Every index
        /// in that third row is past the end, so the row yields an empty list, which
        /// HorizontalSetter ignores.
        /// </summary>
        public static void SetterSelectable(List<Selectable> sel, int xx)
        {
            List<Selectable> build = new List<Selectable>();
            int yy = sel.Count / xx + 1;
            for (int i = 0; i < yy; i++)
            {
                build.Clear();
                for (int p = 0; p < xx; p++)
                {
                    int boxi = i * xx + p;
                    if (boxi < sel.Count && sel[boxi] != null)
                        build.Add(sel[boxi]);
                }
                HorizontalSetter(build, null, null);
            }
            for (int i = 0; i < xx; i++)
            {
                build.Clear();
                for (int o = 0; o < yy; o++)
                {
                    int boxi = o * xx + i;
                    if (boxi < sel.Count && sel[boxi] != null)
                        build.Add(sel[boxi]);
                }
                VerticalSetter(build, null, null);
            }
        }

        public static void SideSetter(List<GameObject> obj, GameObject target, NavigationSetters.PositionSide sp, int xx)
        {
            SideSetter(ToSelectable(obj), target.GetComponent<Selectable>(), sp, xx);
        }
        /// <summary>
        /// Points the items on one outer edge of the grid at target, replacing whatever link they
        /// had in direction sp. nx is the row count rounded up. Up uses row 0, Down uses the last
        /// row, Left uses column 0 and Right uses column xx - 1.
        /// </summary>
        public static void SideSetter(List<Selectable> sel, Selectable target, NavigationSetters.PositionSide sp, int xx)
        {
            int nx = sel.Count / xx;
            nx += sel.Count % xx == 0 ? 0 : 1;
            switch (sp)
            {
                case PositionSide.Up:
                    for (int i = 0; i < xx; i++)
                    {
                        int r = 0 * xx + i;
                        if (r < sel.Count)
                            SideSelectableSetter(sel[r], target, sp);
                    }
                    break;
                case PositionSide.Down:
                    for (int i = 0; i < xx; i++)
                    {
                        // Indices past the end are skipped, so a partial last row is handled. For
                        // 7 items with xx 3, Down reaches only item 6, while Right reaches items 2
                        // and 5.
                        int r = (nx - 1) * xx + i;
                        if (r < sel.Count)
                            SideSelectableSetter(sel[r], target, sp);
                    }
                    break;
                case PositionSide.Left:
                    for (int i = 0; i < nx; i++)
                    {
                        int r = i * xx + 0;
                        if (r < sel.Count)
                            SideSelectableSetter(sel[r], target, sp);
                    }
                    break;
                case PositionSide.Right:
                    for (int i = 0; i < nx; i++)
                    {
                        int r = i * xx + (xx - 1);
                        if (r < sel.Count)
                            SideSelectableSetter(sel[r], target, sp);
                    }
                    break;
            }
        }

        /// <summary>
        /// Reads the cell at column x and row y of a grid with xx columns stored row by row.
        /// </summary>
        private static Selectable GetMatrixPosition(Selectable[] obj, int xx, int x, int y)
        {
            return obj[xx * y + x];
        }
        /// <summary>
        /// Returns row n as a new array of xx cells. n must be a full row, or the read runs past
        /// the end.
        /// </summary>
        private static Selectable[] GetMatrixPositionW(Selectable[] obj, int xx, int n)
        {
            Selectable[] ch = new Selectable[xx];
            for (int i = 0; i < xx; i++)
            {
                ch[i] = obj[xx * n + i];
            }
            return ch;
        }
        /// <summary>
        /// Returns column n. The row count obj.Length / xx rounds down, so cells in a partial last
        /// row are not included.
        /// </summary>
        private static Selectable[] GetMatrixPositionH(Selectable[] obj, int xx, int n)
        {
            int nx = obj.Length / xx;
            Selectable[] ch = new Selectable[nx];
            for (int i = 0; i < nx; i++)
            {
                ch[i] = obj[xx * i + n];
            }
            return ch;
        }
        /// <summary>
        /// Fills each still-empty slot of obj from the same slot of dest and returns obj itself, so
        /// values from earlier calls are kept over later ones. dest must be at least as long as
        /// obj.
        /// </summary>
        private static Selectable[] ScanSideSetterSetter(Selectable[] obj, Selectable[] dest)
        {
            for (int i = 0; i < obj.Length; i++)
            {
                if (obj[i] == null && dest[i] != null)
                    obj[i] = dest[i];
            }
            return obj;
        }
        /// <summary>
        /// For each column (Up, Down) or row (Left, Right), finds the first non-null item met when
        /// scanning inward from side sp. For Up it walks rows from the top, so c[i] ends up as the
        /// topmost non-null item of column i. yy rounds down, so a trailing partial row is ignored.
        /// Any other side returns null.
        /// </summary>
        private static Selectable[] ScanSideSetter(Selectable[] obj, NavigationSetters.PositionSide sp, int xx)
        {
            int yy = obj.Length / xx;
            switch (sp)
            {
                case PositionSide.Up:
                    {
                        var c = new Selectable[xx];
                        for (int i = 0; i < yy; i++)
                        {
                            c = ScanSideSetterSetter(c, GetMatrixPositionW(obj, xx, i));
                        }
                        return c;
                    }
                case PositionSide.Down:
                    {
                        var c = new Selectable[xx];
                        for (int i = yy - 1; i >= 0; i--)
                        {
                            c = ScanSideSetterSetter(c, GetMatrixPositionW(obj, xx, i));
                        }
                        return c;
                    }
                case PositionSide.Left:
                    {
                        var c = new Selectable[yy];
                        for (int i = 0; i < xx; i++)
                        {
                            c = ScanSideSetterSetter(c, GetMatrixPositionH(obj, xx, i));
                        }
                        return c;
                    }
                case PositionSide.Right:
                    {
                        var c = new Selectable[yy];
                        for (int i = xx - 1; i >= 0; i--)
                        {
                            c = ScanSideSetterSetter(c, GetMatrixPositionH(obj, xx, i));
                        }
                        return c;
                    }
                default:
                    return null;
            }
        }
        public static void SideSetterSelectable(List<GameObject> obj, Selectable target, NavigationSetters.PositionSide sp, int xx)
        {
            SideSetterSelectable(ToSelectable(obj), target, sp, xx, false);
        }

        /// <summary>
        /// Sets the link in direction sp to target on each non-null item whose link in that
        /// direction is still empty, or on every item when b is true. It tests each item's current
        /// link instead of its grid position. After Setter on 7 items with xx 3, Down reaches items
        /// 4, 5 and 6, since the column ends have no Down link.
        /// </summary>
        public static void SideSetterSelectable(List<Selectable> obj, Selectable target, NavigationSetters.PositionSide sp, int xx, bool b)
        {
            switch (sp)
            {
                case PositionSide.Up:
                    foreach (var bt in obj)
                    {
                        if (bt != null)
                        {
                            var nav = bt.navigation;
                            if (nav.selectOnUp == null || b)
                                SideSelectableSetter(bt, target, sp);
                        }
                    }
                    break;
                case PositionSide.Down:
                    foreach (var bt in obj)
                    {
                        if (bt != null)
                        {
                            var nav = bt.navigation;
                            if (nav.selectOnDown == null || b)
                                SideSelectableSetter(bt, target, sp);
                        }
                    }
                    break;
                case PositionSide.Left:
                    foreach (var bt in obj)
                    {
                        if (bt != null)
                        {
                            var nav = bt.navigation;
                            if (nav.selectOnLeft == null || b)
                                SideSelectableSetter(bt, target, sp);
                        }
                    }
                    break;
                case PositionSide.Right:
                    foreach (var bt in obj)
                    {
                        if (bt != null)
                        {
                            var nav = bt.navigation;
                            if (nav.selectOnRight == null || b)
                                SideSelectableSetter(bt, target, sp);
                        }
                    }
                    break;
            }
        }
        public static void SideSetterSelectable(List<Selectable> obj, Navigation target)
        {
            SideSetterSelectable(obj, target, false);
        }
        /// <summary>
        /// Copies each of the four direction targets of target onto the items; target's mode is not
        /// used. With b false only empty links are filled. With b true every link is overwritten,
        /// so a null direction in target clears that link on all items.
        /// </summary>
        public static void SideSetterSelectable(List<Selectable> obj, Navigation target, bool b)
        {
            foreach (var bt in obj)
            {
                if (bt != null)
                {
                    var nav = bt.navigation;
                    if (nav.selectOnUp == null || b)
                        SideSelectableSetter(bt, target.selectOnUp, PositionSide.Up);
                }
            }
            foreach (var bt in obj)
            {
                if (bt != null)
                {
                    var nav = bt.navigation;
                    if (nav.selectOnDown == null || b)
                        SideSelectableSetter(bt, target.selectOnDown, PositionSide.Down);
                }

            }
            foreach (var bt in obj)
            {
                if (bt != null)
                {
                    var nav = bt.navigation;
                    if (nav.selectOnLeft == null || b)
                        SideSelectableSetter(bt, target.selectOnLeft, PositionSide.Left);
                }
            }
            foreach (var bt in obj)
            {
                if (bt != null)
                {
                    var nav = bt.navigation;
                    if (nav.selectOnRight == null || b)
                        SideSelectableSetter(bt, target.selectOnRight, PositionSide.Right);
                }
            }

        }
        public static void SideSelectableSetter(GameObject obj, GameObject target, NavigationSetters.PositionSide sp)
        {
            SideSelectableSetter(obj.GetComponent<Selectable>(), target.GetComponent<Selectable>(), sp);
        }
        /// <summary>
        /// Writes a single direction and leaves the other directions and the mode unchanged. A null
        /// obj is ignored, and a null target clears that direction.
        /// </summary>
        private static void SideSelectableSetter(Selectable obj, Selectable target, NavigationSetters.PositionSide sp)
        {
            if (obj != null)
            {
                var nav = obj.navigation;
                switch (sp)
                {
                    case PositionSide.Up:
                        nav.selectOnUp = target;
                        break;
                    case PositionSide.Down:
                        nav.selectOnDown = target;
                        break;
                    case PositionSide.Left:
                        nav.selectOnLeft = target;
                        break;
                    case PositionSide.Right:
                        nav.selectOnRight = target;
                        break;
                }
                obj.navigation = nav;
            }
        }
        #endregion
        public static List<GameObject> GetConvertList<T>(List<T> obj) where T : MonoBehaviour => GetConvertList<T>(obj.ToArray());
        /// <summary>
        /// Collects each component's GameObject in order, so every entry must be non-null.
        /// </summary>
        public static List<GameObject> GetConvertList<T>(T[] obj) where T : MonoBehaviour
        {
            List<GameObject> temp = new List<GameObject>();
            foreach (T bj in obj)
            {
                temp.Add(bj.gameObject);
            }
            return temp;
        }
        #region [Just for MY UI]
        /// <summary>
        /// Unlike ToSelectable, drops objects without a Selectable. The result can be shorter than
        /// the input, so its indices no longer line up with a grid.
        /// </summary>
        public static Selectable[] ConvertList(GameObject[] obj)
        {
            List<Selectable> temp = new List<Selectable>();
            foreach (GameObject bj in obj)
            {
                var obd = bj.GetComponent<Selectable>();
                if (obd != null) temp.Add(obd);
            }
            return temp.ToArray();
        }
        /// <summary>
        /// Applies the same filtering for any component type T1 looked up on each T2's GameObject.
        /// </summary>
        public static T1[] ConvertList<T1, T2>(List<T2> obj) where T2 : MonoBehaviour
        {
            List<T1> temp = new List<T1>();
            foreach (T2 bj in obj)
            {
                var obd = bj.GetComponent<T1>();
                if (obd != null) temp.Add(obd);
            }
            return temp.ToArray();
        }
        /// <summary>
        /// ac takes no argument and is called once per item that has the component. When it returns
        /// false, the slot holds default(T1), null for reference types, which keeps that item's
        /// position. Items without the component are still dropped.
        /// </summary>
        public static T1[] ConvertList<T1, T2>(List<T2> obj, Func<bool> ac) where T2 : MonoBehaviour
        {
            List<T1> temp = new List<T1>();
            foreach (T2 bj in obj)
            {
                var obd = bj.GetComponent<T1>();
                if (obd != null)
                {
                    if (ac())
                        temp.Add(obd);
                    else
                        temp.Add(default(T1));
                }
            }
            return temp.ToArray();
        }

        /// <summary>
        /// Behaves the same as ConvertList(GameObject[]): objects without a Selectable are left
        /// out.
        /// </summary>
        public static Selectable[] ConvertArray(GameObject[] obj)
        {
            List<Selectable> temp = new List<Selectable>();
            foreach (GameObject bj in obj)
            {
                var obd = bj.GetComponent<Selectable>();
                if (obd != null) temp.Add(obd);
            }
            return temp.ToArray();
        }

        public static Selectable[] ConvertArray<T2>(T2[] obj) where T2 : MonoBehaviour
        {
            return ConvertArray<Selectable, T2>(obj);
        }
        public static T1[] ConvertArray<T1, T2>(T2[] obj) where T2 : MonoBehaviour
        {
            List<T1> temp = new List<T1>();
            foreach (T2 bj in obj)
            {
                var obd = bj.GetComponent<T1>();
                if (obd != null) temp.Add(obd);
            }
            return temp.ToArray();
        }
        public static Selectable[] ConvertArray<T2>(T2[] obj, Func<bool> ac) where T2 : MonoBehaviour
        {
            return ConvertArray<Selectable, T2>(obj, ac);
        }
        /// <summary>
        /// Follows the same rule as the ConvertList overload that takes ac: a false result keeps a
        /// default slot, and a missing component drops the item.
        /// </summary>
        public static T1[] ConvertArray<T1, T2>(T2[] obj, Func<bool> ac) where T2 : MonoBehaviour
        {
            List<T1> temp = new List<T1>();
            foreach (T2 bj in obj)
            {
                var obd = bj.GetComponent<T1>();
                if (obd != null)
                {
                    if (ac())
                        temp.Add(obd);
                    else
                        temp.Add(default(T1));
                }
            }
            return temp.ToArray();
        }
        /// <summary>
        /// A List&lt;Selectable&gt; that can be built from GameObjects. It keeps a null entry for
        /// each null or component-less object, so indices match the input.
        /// </summary>
        public class SelectableList : List<Selectable>
        {
            public SelectableList() { }
            public SelectableList(List<Selectable> obj)
            {
                foreach (var g in obj) { this.Add(g); }
            }
            public SelectableList(List<GameObject> obj)
            {
                foreach (var g in obj) { this.Add(g != null ? g.GetComponent<Selectable>() : null); }
            }
        }
        #endregion
    }
}
