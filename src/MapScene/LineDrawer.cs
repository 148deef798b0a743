/*
 * Turns LineDrawerData into scene objects. DrawLines destroys the previous objects and rebuilds
 * the data from the given bases and the player's stay base. It then instantiates one prefab copy
 * per line under _list, or under this transform, and finally calls DrawLinesUpdate to style every
 * object. Objects and data lines share indexes, so DrawLinesUpdate relies on DrawLines having
 * built both from the same list.
 */
using System.Collections.Generic;
using UnityEngine;
using DataSet;

namespace MapScene
{
    /// <summary>
    /// 拠点間の線 (道) の描画
    /// </summary>
    public class LineDrawer : MonoBehaviour
    {
        [SerializeField]
        GameObject _prefab;

        [SerializeField]
        Transform _list;

        public LineDrawerData lineDatas = new LineDrawerData();

        public List<GameObject> lines = new List<GameObject>();

        List<MapData> _maps = new List<MapData>();

        public void DrawLines(List<MapData> map)
        {
            // The list is kept so that later DrawLinesUpdate calls restyle against the same bases.
            _maps = map;
            for (int i = 0; i < lines.Count; i++)
            {
                Destroy(lines[i]);
            }
            lines.Clear();
            lineDatas.SetLines(map, UserDataSet.Save.mapData.StayPlyerIndex);
            if (_prefab != null)
            {
                for (int i = 0; i < lineDatas.lines.Count; i++)
                {
                    var l = lineDatas.lines[i];
                    // With no prefab, no objects are made, and DrawLinesUpdate then loops over
                    // nothing.
                    GameObject go = GameObject.Instantiate(_prefab, _list != null ? _list : transform);
                    go.name = "line_" + l.fromId + "_" + l.destId;
                    lines.Add(go);
                }
            }
            DrawLinesUpdate();
        }

        public void DrawLinesUpdate()
        {
            lineDatas.UpdateLines(_maps, UserDataSet.Save.mapData.StayPlyerIndex);
            for (int i = 0; i < lines.Count; i++)
            {
                var l = lineDatas.lines[i];
                // SpriteLineBase is tried first, and SpriteLine is used only when the object has
                // no SpriteLineBase.
                SpriteLineBase sb = lines[i].GetComponent<SpriteLineBase>();
                if (sb != null)
                {
                    sb.SetTransform(l);
                }
                else
                {
                    SpriteLine s = lines[i].GetComponent<SpriteLine>();
                    if (s != null)
                    {
                        s.SetTransform(l);
                    }
                }
            }
        }
    }
}
