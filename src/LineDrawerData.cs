/*
 * Builds the road lines between map bases and decides which picture each one shows. SetLines
 * creates one LineData per linked pair and then styles them. UpdateLines only restyles the
 * existing entries, reading the lock value on either end's link, whether an end is the player's
 * current base, and whether both ends are player-held. Because UpdateLines never adds or removes
 * entries, line indexes stay stable until the next SetLines.
 */
using System.Collections.Generic;
using DataSet;
using UnityEngine;

/// <summary>
/// 拠点と拠点を結ぶ線 (道) のデータ
/// </summary>
public class LineDrawerData
{
    public class LineData
    {
        public int fromId;      // 拠点ID
        public int destId;
        public Vector3 from;    // 拠点の位置
        public Vector3 dest;
        public int number;      // 線の絵 -1:非表示 0:道 1:通った道 2:ロック 3:移動できる道 (点滅)
        public int type;        // ロックの種類 (linkm)
        public bool flip;
    }

    public List<LineData> lines = new List<LineData>();

    /// <summary>
    /// 拠点の隣接 (link) から線を作る。同じ道は1本。
    /// </summary>
    public void SetLines(List<MapData> maps, int stay)
    {
        lines.Clear();
        for (int i = 0; i < maps.Count; i++)
        {
            MapData m = maps[i];
            List<int> ln = m.GetLinkList();
            for (int j = 0; j < ln.Count; j++)
            {
                // Links to ids missing from maps are dropped. The duplicate test looks for the
                // reverse direction: A→B is added while scanning A, and B→A is then skipped while
                // scanning B.
                MapData d = maps.Find(a => a.id == ln[j]);
                if (d == null || lines.Exists(a => a.fromId == d.id && a.destId == m.id))
                {
                    continue;
                }
                var l = new LineData();
                l.fromId = m.id;
                l.destId = d.id;
                l.from = new Vector3(m.posX, m.posY, m.posZ);
                l.dest = new Vector3(d.posX, d.posY, d.posZ);
                // flip is true when the destination lies left of the origin on the x axis.
                l.flip = d.posX < m.posX;
                lines.Add(l);
            }
        }
        UpdateLines(maps, stay);
    }

    /// <summary>
    /// 拠点の状態 (ロック・支配・プレイヤーの位置) から線の絵を決める
    /// </summary>
    public void UpdateLines(List<MapData> maps, int stay)
    {
        for (int i = 0; i < lines.Count; i++)
        {
            LineData l = lines[i];
            MapData f = maps.Find(a => a.id == l.fromId);
            MapData d = maps.Find(a => a.id == l.destId);
            if (f == null || d == null)
            {
                // A line whose base has left the list is hidden with -1 rather than removed,
                // keeping indexes aligned with the drawn objects.
                l.number = -1;
                continue;
            }
            // Each end's link entry for the other is read and the larger value kept, so a lock set
            // on either side locks the road.
            l.type = Mathf.Max(GetLinkM(f, d.id), GetLinkM(d, f.id));
            if (l.type != 0)
            {
                l.number = 2;
            }
            else if (f.id == stay || d.id == stay)
            {
                l.number = 3;
            }
            else if (f.dominion == DataSetDef.PLYER_DOMINION && d.dominion == DataSetDef.PLYER_DOMINION)
            {
                l.number = 1;
            }
            else
            {
                l.number = 0;
            }
        }
    }

    static int GetLinkM(MapData m, int id)
    {
        // link and linkm are parallel lists, so the position of id in link selects its lock value.
        // An id that is not linked gives 0.
        int n = m.link.IndexOf(id);
        return (n == -1) ? 0 : m.linkm[n];
    }
}
