/*
 * Carries a division update, with per-location HP, recovery, status counters, an extra attack, the
 * defenders picked and life changes, to and from a diviUpdate option tag. Encode writes locate,
 * division, hp, status and life on every call and the other fields only when they are set. Each HP
 * entry is written as loc:now:max, and the entries are joined by '/'. Decode calls Load and resets
 * cutin, then fills hp, status and life by index into the lists the constructor prepared and
 * appends to locate, recovery and def.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace BattleSystem_DORREZO
{
    /// <summary>
    /// 分断更新
    /// </summary>
    public class DiviUpdateCode : OptionDecoder
    {
        public List<int>
            locate;
        public int division;
        public List<HP> hp;       //残りHP/最大値
        public List<HP> recovery; //回復量
        public int att;           // 追加攻撃(1回行動抽出後に挿入される)
        public List<int> def;          // 抽出された防御側（攻撃側と同時に挿入)
        public List<int>
            status;       //残り攻撃回数、残りプロテクト、空、分断前プロテクト値
        public bool cutin;
        public List<string> life; // 人間ユニットの寿命の減少

        public DiviUpdateCode()
        {
            hp = DataSetDef.SetInitialize<HP>(6, new HP());
            locate = new List<int> { }; //ロケーション指定用リスト
            recovery = new List<HP> { };
            status = DataSetDef.SetInitialize<int>(4, 0);
            def = new List<int> { };
            // -1 means no extra attack; Encode leaves att out while it stays below 0.
            att = -1;
            life = DataSetDef.SetInitialize<string>(6, string.Empty);
        }

        public string Encode()
        {
            _options.Clear();
            _options.Add(string.Format("diviUpdate"));
            // An empty list is written as locate= and comes back empty, because Decode skips empty
            // pieces.
            _options.Add(string.Format("locate={0}",
                string.Join("/", locate.ConvertAll<string>(a => a.ToString()).ToArray())));
            _options.Add(string.Format("division={0}", division));
            _options.Add(string.Format("hp={0}",
                string.Join("/", hp.ConvertAll<string>(a => a.Join()).ToArray())));
            if (recovery.Count > 0)
                _options.Add(string.Format("recovery={0}",
                    string.Join("/", recovery.ConvertAll<string>(a => a.Join()).ToArray())));
            _options.Add(string.Format("status={0}",
                string.Join("/", status.ConvertAll<string>(a => a.ToString()).ToArray())));
            if (cutin) _options.Add(string.Format("cutin"));
            if (att > -1) _options.Add(string.Format("att={0}", att));
            if (def.Count > 0)
                _options.Add("def=" + string.Join("/", def.ConvertAll<string>(a => a.ToString()).ToArray()));

            // life is written even when every entry is empty, as a run of slashes only.
            _options.Add(string.Format("life={0}", string.Join("/", life.ToArray())));

            return Save(_options.ToArray());
        }

        //タグ配列をデコードして自身を上書きする
        public void Decode(string[] _tag)
        {
            Load(_tag);

            cutin = false;

            foreach (var _op in _options)
            {
                if (_op == null) continue;

                var splitted = _op.Split('=');

                // Keys are matched with Contains in this order, so the first branch whose name is
                // a substring of the key wins.
                if (splitted[0].Contains("locate"))
                {
                    var _s = splitted[1].Split('/');

                    foreach (var loc in _s)
                    {
                        if (loc.IsEmpty()) continue;

                        locate.Add(int.Parse(loc));
                    }
                    continue;
                }
                if (splitted[0].Contains("division"))
                {
                    division = int.Parse(splitted[1]);
                    continue;
                }
                if (splitted[0].Contains("hp"))
                {
                    var hp_s = splitted[1].Split('/');

                    // Each piece replaces hp[i]. More pieces than hp holds throws
                    // ArgumentOutOfRangeException, and fewer leave the later entries as they were.
                    // The status branch below works the same way.
                    for (int i = 0; i < hp_s.Length; ++i)
                    {
                        var _hp = new HP();

                        _hp.Split(hp_s[i]);
                        hp[i] = _hp;
                    }
                    continue;
                }
                if (splitted[0].Contains("recovery"))
                {
                    var recovery_s = splitted[1].Split('/');

                    foreach (var _recovery in recovery_s)
                    {
                        var rec = new HP();
                        rec.Split(_recovery);
                        // recovery is appended to, not replaced, so an instance that already holds
                        // entries gets more.
                        recovery.Add(rec);
                    }
                    continue;
                }
                if (splitted[0].Contains("status"))
                {
                    var status_s = splitted[1].Split('/');

                    for (int i = 0; i < status_s.Length; ++i)
                    {
                        status[i] = int.Parse(status_s[i]);
                    }
                    continue;
                }
                if (splitted[0].Contains("cutin"))
                {
                    cutin = true;
                    continue;
                }
                if (splitted[0].Contains("att"))
                {
                    att = int.Parse(splitted[1]);
                    continue;
                }
                if (splitted[0].Contains("def"))
                {
                    var def_s = splitted[1].Split('/');

                    foreach (var _def in def_s)
                    {
                        def.Add(int.Parse(_def));
                    }
                    continue;
                }
                if (splitted[0].Contains("life"))
                {
                    var life_s = splitted[1].Split('/');

                    // The loop is bounded by life.Count and not by the tag, so the tag needs at
                    // least that many '/'-separated pieces or life_s[i] throws
                    // IndexOutOfRangeException.
                    for (int i = 0; i < life.Count; ++i)
                    {
                        life[i] = life_s[i];
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// HPデータ記録
        /// </summary>
        public class HP
        {
            public int
                loc,
                now,
                max;

            /// <summary>
            /// loc -1 with now and max at 0 is the state of an entry that no tag has filled.
            /// </summary>
            public HP()
            {
                loc = -1;
                now = 0;
                max = 0;
            }

            public float GetHpPer
            {
                get
                {
                    // Float division: now 30 with max 50 gives 0.6. With max 0 the result is NaN
                    // when now is 0 and infinity otherwise.
                    return (float)now / max;
                }
            }

            //↓専用 --------------
            /// <summary>
            /// タグ文字列作成
            /// </summary>
            public string Join()
            {
                // For example, loc 2, now 30 and max 50 give 2:30:50.
                return
                    loc + ":" + now + ":" + max;
            }
            /// <summary>
            /// タグ文字列から復元
            /// </summary>
            public void Split(string s)
            {
                // Needs three ':'-separated numbers; fewer throw IndexOutOfRangeException, and
                // text that is not a number throws FormatException.
                string[]
                    _s = s.Split(':');

                loc = int.Parse(_s[0]);
                now = int.Parse(_s[1]);
                max = int.Parse(_s[2]);
            }
        }
    }
}
