/*
 * Holds one combat action of a unit and converts it to and from an option tag. Encode clears
 * _options, adds the word action, then adds key=value or bare-flag entries in a fixed order and
 * returns what Save makes of them. Decode calls Load, then walks _options and picks each entry's
 * field by testing whether its key contains a known name. List values are joined with '/', and the
 * nested SkillPanels joins its three categories with '<>'. Set, which the copy constructor also
 * uses, rebuilds the lists through ListCopy and builds a new SkillPanels from the source.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace BattleSystem_DORREZO
{
    /// <summary>
    /// 交戦ユニットが行うアクションのステータスコード
    /// </summary>
    public class ActionCode : OptionDecoder
    {
        public int
            type,           //アクションタイプ
            num,            //ユニットNo.
            locate,         //画面配置
            division,
            mode2;
        public string
            value;          // 割合軽減やバフを付ける場合の割合
        public bool
            range,      //スキルの範囲化
            protect;        //プロテクト
        public string
            image,          //画像アドレス
            mode,           //スキル/アイテム/適正距離/乱戦
            attack;
        public List<int>
            target;         //射程配列
        public string
            particle,       // スキルパーティクル
            sound;          // スキル外部音声名
        public bool
            typeExplosion;  // 爆発スキル
        public SkillPanels
            panels;
        /// <summary>
        /// Names are joined with '/' in the tag, so a name that itself contains '/' comes back as
        /// two names after Decode.
        /// </summary>
        public List<string>
            script;
        public string
            life;
        public List<int>
            hp;
        public bool friendlyFire;

        public bool
            dawn,       //自然黎明
            cutin,
            selfExp;    // 自爆スキル

        //ailment
        public List<string>
            ailment;    //0:無効 1:レジスト 2:異常付与 3:付与済み解除

        //各アクション(targetなど)が実行されるまでの時間(行動固有)
        public int
            delay;

        /// <summary>
        /// Starts every list empty and the flags false; type, num, locate, division and the string
        /// fields other than mode keep their type defaults.
        /// </summary>
        public ActionCode()
        {
            range = false;
            protect = false;

            //射程配列
            target = new List<int>();

            //使用スキルパネル
            panels = new SkillPanels();

            //スキル
            mode = string.Empty;

            //アクション誘発スクリプト名
            script = new List<string>();

            cutin = false;

            // One empty string for each entry of DataSetDef.STR_TAGAILMENT; this size is the
            // number of slots that Decode can fill by index.
            ailment = DataSetDef.SetInitialize<string>(DataSetDef.STR_TAGAILMENT.Count, string.Empty);

            hp = new List<int>();

            friendlyFire = false;
            dawn = false;

            delay = 0;
        }

        //コピーコンストラクタ
        public ActionCode(ActionCode dat)
        {
            // Set assigns every list and panels itself, so this constructor needs nothing from the
            // parameterless one.
            Set(dat);
        }

        //上書き
        public void Set(ActionCode dat)
        {
            // Scalars and strings are assigned directly, and the lists and panels further down are
            // replaced rather than merged.
            type = dat.type;
            num = dat.num;
            locate = dat.locate;
            division = dat.division;
            value = dat.value;
            protect = dat.protect;
            attack = dat.attack;
            image = dat.image;
            particle = dat.particle;
            sound = dat.sound;
            life = dat.life;
            friendlyFire = dat.friendlyFire;
            dawn = dat.dawn;
            selfExp = dat.selfExp;
            typeExplosion = dat.typeExplosion;
            delay = dat.delay;

            range = dat.range;
            target = DataSetDef.ListCopy<int>(dat.target);

            // A new SkillPanels object is built from the source, so the two ActionCode instances
            // never share one panels object.
            panels = new SkillPanels(dat.panels);
            mode = dat.mode;
            script = DataSetDef.ListCopy<string>(dat.script);
            cutin = dat.cutin;
            ailment = DataSetDef.ListCopy<string>(dat.ailment);
            hp = DataSetDef.ListCopy<int>(dat.hp);
        }

        //アクションタグエンコード
        public string Encode()
        {
            // _options is reused between calls, so it is cleared before the tag name action and
            // the entries are added in this fixed order.
            _options.Clear();
            _options.Add(string.Format("action"));
            _options.Add(string.Format("type={0}", type));
            _options.Add(string.Format("num={0}", num));
            _options.Add(string.Format("locate={0}", locate));
            _options.Add(string.Format("division={0}", division));
            // The image name is wrapped in a resource path that uses it twice, so image k1 is
            // written as image=unitresource@bfsk1:bfk1. Decode keeps all the text after '=', so a
            // decoded instance holds that whole path and not k1.
            _options.Add(string.Format("image=unitresource@bfs{0}:bf{0}", image));
            // mode, attack and value are written only when IsEmpty is false for them, so a decoded
            // instance keeps whatever it had for any of them that is missing.
            if (!mode.IsEmpty()) _options.Add(string.Format("mode={0}", mode));
            if (range) _options.Add("range");
            if (protect) _options.Add("protect");
            if (!attack.IsEmpty()) _options.Add(string.Format("attack={0}", attack));
            if (!value.IsEmpty()) _options.Add(string.Format("value={0}", value));
            // Written only when the list holds values; for example, hp [30, 20] gives hp=30/20.
            if (hp.Count > 0)
                _options.Add(string.Format("hp={0}",
                    string.Join("/", hp.ConvertAll<string>(a => a.ToString()).ToArray())));
            //射程(ターゲット指定)
            if (target.Count > 0)
                _options.Add(string.Format("target={0}",
                    string.Join("/", target.ConvertAll<string>(a => a.ToString()).ToArray())));

            //スキルパーティクル
            if (!particle.IsEmpty()) _options.Add(string.Format("particle={0}", particle));
            //スキル外部音声
            if (!sound.IsEmpty()) _options.Add(string.Format("sound={0}", sound));
            //使用パネル
            if (!panels.IsNull()) _options.Add(string.Format("panels={0}", panels.Join()));
            //スクリプトタグ
            if (script != null && script.Count > 0)
                _options.Add(string.Format("script={0}", string.Join("/", script.ToArray())));
            //人間ユニットの寿命の減少
            if (!life.IsEmpty()) _options.Add(string.Format("life={0}", life));
            //異常
            if (ailment.FindIndex(a => a != string.Empty) != -1)
            {
                // All slots are written, empty ones included, so that positions line up on decode;
                // for example, slots ["", "x", ""] give ailment=/x/.
                _options.Add(string.Format("ailment={0}", string.Join("/", ailment.ToArray())));
            }
            if (cutin) _options.Add("cutin");
            if (friendlyFire) _options.Add("friendlyFire");

            if (selfExp) _options.Add("selfExplosion");     //自爆スキル
            if (dawn) _options.Add("dawn");                 //自然黎明判定
            // typeExplosion goes out under the key central, and Decode maps central back onto it.
            if (typeExplosion) _options.Add("central");       // 爆発スキル

            // delay is written on every call, even at 0, unlike the optional entries above.
            _options.Add("delay=" + delay);

            return Save(_options.ToArray());
        }

        //タグ配列をデコードして自身を上書きする
        public void Decode(string[] _tag)
        {
            // The loop below reads the entries that Load leaves in _options.
            Load(_tag);

            // Only cutin is reset here. range, protect, friendlyFire, dawn, typeExplosion and
            // selfExp are only ever set to true below, so an instance keeps those flags when the
            // tag lacks them.
            cutin = false;

            foreach (var _op in _options)
            {
                if (_op == null) continue;

                // Only parts 0 and 1 are read. Text after a second '=' is dropped, and a valued
                // key with no '=' throws IndexOutOfRangeException.
                var splitted = _op.Split('=');

                // Keys are matched with Contains in this order, so the first branch whose name is
                // a substring of the key wins. A new key that contains type, num or another
                // earlier name would be taken by that earlier branch.
                if (splitted[0].Contains("type"))
                {
                    // int.Parse throws FormatException on text that is not a number, and the same
                    // applies to every numeric field below.
                    type = int.Parse(splitted[1]);
                    continue;
                }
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
                if (splitted[0].Contains("image"))
                {
                    image = splitted[1];
                    continue;
                }
                if (splitted[0].Contains("range"))
                {
                    range = true;
                    continue;
                }
                if (splitted[0].Contains("protect"))
                {
                    protect = true;
                    continue;
                }
                if (splitted[0].Contains("attack"))
                {
                    attack = splitted[1];
                    continue;
                }
                if (splitted[0].Contains("mode"))
                {
                    mode = splitted[1];
                    continue;
                }
                if (splitted[0].Contains("value"))
                {
                    value = splitted[1];
                    continue;
                }
                if (splitted[0].Contains("hp"))
                {
                    // Values are appended to hp, so decoding into an instance that already holds
                    // entries adds to them. target and script below behave the same way.
                    var hp_s = splitted[1].Split('/');

                    foreach (var _hp in hp_s)
                    {
                        hp.Add(int.Parse(_hp));
                    }
                    continue;
                }
                if (splitted[0].Contains("target"))
                {
                    var target_s = splitted[1].Split('/');

                    foreach (var _target in target_s)
                    {
                        target.Add(int.Parse(_target));
                    }
                    continue;
                }
                if (splitted[0].Contains("particle"))
                {
                    particle = splitted[1];
                    continue;
                }
                if (splitted[0].Contains("sound"))
                {
                    sound = splitted[1];
                    continue;
                }
                if (splitted[0].Contains("panels"))
                {
                    // SkillPanels.Split needs the text to hold at least two '<>' separators.
                    panels.Split(splitted[1]);
                    continue;
                }
                if (splitted[0].Contains("script"))
                {
                    var script_s = splitted[1].Split('/');

                    foreach (var script in script_s)
                    {
                        // this is needed because the loop variable script hides the field of the
                        // same name.
                        this.script.Add(script);
                    }
                    continue;
                }
                if (splitted[0].Contains("life"))
                {
                    life = splitted[1];
                    continue;
                }
                if (splitted[0].Contains("cutin"))
                {
                    cutin = true;
                    continue;
                }
                if (splitted[0].Contains("friendlyFire"))
                {
                    friendlyFire = true;
                    continue;
                }
                if (splitted[0].Contains("dawn"))
                {
                    dawn = true;
                    continue;
                }
                if (splitted[0].Contains("central"))
                {
                    typeExplosion = true;
                    continue;
                }
                if (splitted[0].Contains("selfExplosion"))
                {
                    selfExp = true;
                    continue;
                }
                if (splitted[0].Contains("delay"))
                {
                    delay = int.Parse(splitted[1]);
                    continue;
                }
                if (splitted[0].Contains("ailment"))
                {
                    var ailments = splitted[1].Split('/');
                    // Slots are written by index. A tag with more entries than the constructor's
                    // list throws ArgumentOutOfRangeException, and a tag with fewer leaves the
                    // later slots unchanged.
                    for (int i = 0; i < ailments.Length; ++i)
                    {
                        ailment[i] = ailments[i];
                    }
                    continue;
                }
            }
        }

        /// <summary>
        /// 使用スキルパネル
        /// </summary>
        public class SkillPanels
        {
            /// <summary>
            /// Panel ids in three categories. Add keeps each list free of duplicates, while Set and
            /// Split take the lists as they are given.
            /// </summary>
            public List<string>
                att,
                def,
                env;

            public SkillPanels()
            {
                att = new List<string>();
                def = new List<string>();
                env = new List<string>();
            }
            public SkillPanels(SkillPanels dat)
            {
                Set(dat);
            }

            /// <summary>
            /// Returns true only when all three lists are empty; Encode then leaves the panels
            /// entry out.
            /// </summary>
            public bool IsNull()
            {
                if (att.Count > 0) return false;
                if (def.Count > 0) return false;
                if (env.Count > 0) return false;
                return true;
            }
            public void Clear()
            {
                att.Clear();
                def.Clear();
                env.Clear();
            }

            //上書き
            public void Set(SkillPanels dat)
            {
                att = DataSetDef.ListCopy<string>(dat.att);
                def = DataSetDef.ListCopy<string>(dat.def);
                env = DataSetDef.ListCopy<string>(dat.env);
            }
            public void Set(List<string> a, List<string> d, List<string> e)
            {
                // Stores the caller's list objects themselves, so a later change made through
                // either reference shows up in both.
                att = a;
                def = d;
                env = e;
            }

            //追加
            public enum Category
            {
                att, def, env
            }
            /// <summary>
            /// Adds id to the list of the chosen category only when no equal id is already in it.
            /// </summary>
            public void Add(Category category, string id)
            {
                switch (category)
                {
                    case Category.att:
                        if (att.FindIndex(a => a == id) == -1)
                            att.Add(id);
                        break;
                    case Category.def:
                        if (def.FindIndex(a => a == id) == -1)
                            def.Add(id);
                        break;
                    case Category.env:
                        if (env.FindIndex(a => a == id) == -1)
                            env.Add(id);
                        break;
                }
            }

            //↓専用 --------------
            /// <summary>
            /// タグ文字列作成 <>で使用パネルを幾つかに分割
            /// </summary>
            public string Join()
            {
                // For example, att [a1, a2], def [] and env [e1] give a1/a2<><>e1.
                return
                    string.Join("/", att.ToArray()) + "<>" +
                    string.Join("/", def.ToArray()) + "<>" +
                    string.Join("/", env.ToArray());
            }
            /// <summary>
            /// タグ文字列から復元
            /// </summary>
            public void Split(string s)
            {
                // StringSplitOptions.None keeps empty parts, so a1/a2<><>e1 still gives three
                // parts. def then becomes a list holding one empty string, so IsNull turns false.
                // Fewer than three parts throw IndexOutOfRangeException below.
                string[]
                    _s = s.Split(new string[] { "<>" }, System.StringSplitOptions.None);

                att = _s[0].Split('/').ToList();
                def = _s[1].Split('/').ToList();
                env = _s[2].Split('/').ToList();

                // Logs each category's count and ids to the Unity console.
                Debug.Log(string.Format("攻撃パネル：att[{0}]=", att.Count) + string.Join("/", att.ToArray()));
                Debug.Log(string.Format("防御パネル：def[{0}]=", def.Count) + string.Join("/", def.ToArray()));
                Debug.Log(string.Format("環境パネル：env[{0}]=", env.Count) + string.Join("/", env.ToArray()));
            }
        }
    }
}
