/*
 * Describes the panel effect that is triggered when an ally dies, holding a side, cutin and delete
 * flags, and a list of units, and converts it to and from a vsPanel tag. Each VsUnitInfo is
 * written as job;unique;hp;status with its hp and status values joined by '&', and units are
 * joined by '/'. Decode calls Load and appends each unit it parses. cutin and delete are only ever
 * set to true there, and side changes only when the tag carries it.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace BattleSystem_DORREZO
{
    /// <summary>
    /// 味方死亡時の対戦相手選択パネル効果
    /// </summary>
    public class VersusPanelCode : OptionDecoder
    {
        public int
            side;
        public bool
            cutin,
            delete;         //該当ユニット消去フラグ
        public List<VsUnitInfo>
            units;

        public VersusPanelCode()
        {
            units = new List<VsUnitInfo>();
            cutin = false;
            delete = false;
        }

        /// 味方死亡時パネル効果誘発タグ(vsPanel)＋1タグ
        public string Encode()
        {
            // side and units are written on every call, units as units= when the list is empty;
            // cutin and delete appear only when true.
            _options.Clear();
            _options.Add(string.Format("vsPanel"));

            _options.Add(string.Format("side={0}", side));
            if (cutin) _options.Add(string.Format("cutin"));
            if (delete) _options.Add(string.Format("delete"));

            //該当ユニット属性(戦闘アニメ用)
            _options.Add(string.Format("units={0}",
                string.Join("/",
                    units.ConvertAll<string>(a => a.Join()).ToArray()
                )
            ));

            return Save(_options.ToArray());
        }
        //タグ配列をデコードして自身を上書きする
        public void Decode(string[] _tag)
        {
            Load(_tag);

            foreach (var _op in _options)
            {
                if (_op == null) continue;

                var splitted = _op.Split('=');

                if (splitted[0].Contains("side"))
                {
                    side = int.Parse(splitted[1]);
                    continue;
                }
                if (splitted[0].Contains("cutin"))
                {
                    cutin = true;
                    continue;
                }
                if (splitted[0].Contains("delete"))
                {
                    delete = true;
                    continue;
                }
                //該当ユニット
                if (splitted[0].Contains("units"))
                {
                    // RemoveEmptyEntries makes an empty units= produce no units.
                    var units_s = splitted[1].Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);

                    foreach (var unit_s in units_s)
                    {
                        var unit = new VsUnitInfo();
                        unit.Split(unit_s);
                        units.Add(unit);
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// 戦闘双方の味方ユニットのみ
        /// </summary>
        public class VsUnitInfo
        {
            public string
                unique;
            public int
                job;
            public List<int>
                hp, status; //hpが残っているモノのみ

            public VsUnitInfo()
            {
                hp = new List<int>();
                status = new List<int>();
            }

            //上書き
            public void Set(VsUnitInfo dat)
            {
                job = dat.job;
                unique = dat.unique;
                hp = dat.hp;
                status = dat.status;
            }
            public void Set(int _job, string _uni, List<int> _hp, List<int> _sta)
            {
                job = _job;
                unique = _uni;
                hp = _hp;
                status = _sta;
            }

            //↓専用 --------------
            /// <summary>
            /// タグ文字列作成
            /// </summary>
            public string Join()
            {
                // For example, job 3, unique u1, hp [40, 12] and status [1, 0] give
                // 3;u1;40&12;1&0. A unique containing ';' or '/' would shift the pieces on decode.
                return
                    string.Format("{0};{1};{2};{3}",
                        job,
                        unique,
                        string.Join("&",
                            hp.ConvertAll<string>(a => a.ToString()).ToArray()
                        ),
                        string.Join("&",
                            status.ConvertAll<string>(a => a.ToString()).ToArray()
                        )
                    );
            }
            /// <summary>
            /// タグ文字列から復元
            /// </summary>
            public void Split(string s)
            {
                string[]
                    _s = s.Split(';');

                // Needs four ';'-separated parts; fewer throw IndexOutOfRangeException.
                job = int.Parse(_s[0]);
                unique = _s[1];

                // RemoveEmptyEntries turns an empty hp or status part, as in 3;u1;;1, into an
                // empty list instead of a failed parse.
                List<string>
                    _hp = _s[2].Split(new[] { '&' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();
                List<string>
                    _status = _s[3].Split(new[] { '&' }, System.StringSplitOptions.RemoveEmptyEntries).ToList();

                hp = _hp.ConvertAll<int>(a => int.Parse(a));
                status = _status.ConvertAll<int>(a => int.Parse(a));
            }
        }
    }
}
