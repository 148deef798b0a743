/*
 * Carries an update for one unit, with hp values, recovery, status, ailments, the selected target
 * and cursor, cutin and life, to and from a unitUpdate option tag. Encode writes num, locate,
 * division and status on every call and the other fields only when they hold something. Decode
 * calls Load and resets cutin, then fills fields by testing whether each key contains a known
 * name. It appends to the lists rather than replacing them, so it is meant for an instance whose
 * lists are still empty.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace BattleSystem_DORREZO
{
    /// <summary>
    /// ユニット更新
    /// </summary>
    public class UnitUpdateCode : OptionDecoder
    {
        public int
            num,
            locate,
            division;
        public List<int>
            hp,
            recovery,
            status; //回復量、ダメージ量、ステータス
        public int
            target,         //選択対象ロケーション
            cursor;         //スキル選択肢カーソル
        public List<string>
            ailment;        //0:異常解除 1:異常無効化 2:異常付与
        public bool cutin;  //カットイン発生
        public string life; //人間ユニットの寿命の減少

        public UnitUpdateCode()
        {
            hp = new List<int>();
            recovery = new List<int>();
            status = new List<int>();
            ailment = new List<string>();
            // -1 means nothing selected; Encode writes target and cursor only when they are 0 or
            // more.
            target = -1;
            cursor = -1;
        }

        public string Encode()
        {
            _options.Clear();
            _options.Add(string.Format("unitUpdate"));
            _options.Add(string.Format("num={0}", num));
            _options.Add(string.Format("locate={0}", locate));
            _options.Add(string.Format("division={0}", division));

            // hp and recovery are left out when empty, because Decode would pass the single empty
            // piece from hp= to int.Parse and throw FormatException.
            if (hp.Count > 0)
                _options.Add(string.Format("hp={0}",
                    string.Join("/", hp.ConvertAll<string>(a => a.ToString()).ToArray())));
            if (recovery.Count > 0)
                _options.Add(string.Format("recovery={0}",
                    string.Join("/", recovery.ConvertAll<string>(a => a.ToString()).ToArray())));
            // status is written even when empty, as status=, which Decode turns back into an empty
            // list through RemoveEmptyEntries.
            _options.Add(string.Format("status={0}",
                string.Join("/", status.ConvertAll<string>(a => a.ToString()).ToArray())));
            if (ailment.Count > 0) _options.Add(string.Format("ailment={0}", string.Join("/", ailment.ToArray())));
            if (cutin) _options.Add(string.Format("cutin"));

            if (target > -1) _options.Add(string.Format("target={0}", target));
            if (cursor > -1) _options.Add(string.Format("cursor={0}", cursor));

            if (!life.IsEmpty()) _options.Add(string.Format("life={0}", life));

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
                if (splitted[0].Contains("num"))
                {
                    num = int.Parse(splitted[1]);
                    continue;
                }
                if (splitted[0].Contains("locate"))
                {
                    locate = int.Parse(splitted[1]);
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

                    foreach (var _hp in hp_s)
                    {
                        hp.Add(int.Parse(_hp));
                    }
                    continue;
                }
                if (splitted[0].Contains("recovery"))
                {
                    var recovery_s = splitted[1].Split('/');

                    foreach (var _recovery in recovery_s)
                    {
                        recovery.Add(int.Parse(_recovery));
                    }
                    continue;
                }
                if (splitted[0].Contains("status"))
                {
                    var status_s = splitted[1].Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries);

                    foreach (var _status in status_s)
                    {
                        status.Add(int.Parse(_status));
                    }
                    continue;
                }
                if (splitted[0].Contains("ailment"))
                {
                    // Pieces are appended as text, empty ones included, so slot positions survive
                    // the round trip.
                    var ailment_s = splitted[1].Split('/');

                    foreach (var _ailment in ailment_s)
                    {
                        ailment.Add(_ailment);
                    }
                    continue;
                }
                if (splitted[0].Contains("cutin"))
                {
                    cutin = true;
                    continue;
                }
                if (splitted[0].Contains("target"))
                {
                    target = int.Parse(splitted[1]);
                    continue;
                }
                if (splitted[0].Contains("cursor"))
                {
                    cursor = int.Parse(splitted[1]);
                    continue;
                }
                if (splitted[0].Contains("life"))
                {
                    life = splitted[1];
                    continue;
                }
            }
        }
    }
}
