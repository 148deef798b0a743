/*
 * Holds one line of script dialogue, with side, speaker name, image, voice, text and an end flag,
 * and converts it to and from a script option tag. Decode(string) splits raw text on spaces and
 * hands the pieces to Decode(string[]), which calls Load and reads _options by testing whether
 * each key contains a known name.
 */
namespace BattleSystem_DORREZO
{
    /// <summary>
    /// ScriptCode
    /// </summary>
    public class ScriptCode : OptionDecoder
    {
        public int
            side;
        public string
            name,
            image,
            voice,
            lines;
        public bool
            end;

        public ScriptCode()
        {
            // side 2 is the default, and Encode writes side only when it is below 2.
            side = 2;
            name = string.Empty;
            image = string.Empty;
            voice = string.Empty;
            end = false;
        }

        //スクリプトタグエンコード
        public string Encode()
        {
            _options.Clear();
            _options.Add(string.Format("script"));

            if (side < 2) _options.Add(string.Format("side={0}", side));
            if (name != string.Empty) _options.Add(string.Format("name={0}", name));
            // Wrapped the same way as in ActionCode, so Decode gives back the whole resource path
            // and not the bare name.
            if (image != string.Empty) _options.Add(string.Format("image=unitresource@bfs{0}:bf{0}", image));
            if (voice != string.Empty) _options.Add(string.Format("voice={0}", voice));
            // Written as end=True; Decode sets end whenever the key is present, whatever follows
            // '='.
            if (end) _options.Add(string.Format("end={0}", end));
            // lines is written on every call; a null lines gives lines= because string.Format
            // writes null as empty text.
            _options.Add(string.Format("lines={0}", lines));

            return Save(_options.ToArray());
        }

        /// <summary>
        /// スペースで分割文字列をデコード
        /// </summary>
        public void Decode(string _tag)
        {
            // Splits at every space, so a value that itself contains a space arrives as separate
            // pieces.
            Decode(_tag.Split(' '));
        }

        /// <summary>
        /// 分割文字列配列を自身に上書き
        /// </summary>
        public void Decode(string[] _tag)
        {
            Load(_tag);

            // Only end is reset; side, name, image, voice and lines keep their earlier values when
            // the tag lacks them.
            end = false;

            foreach (var options in _options)
            {
                if (options == null) continue;

                var splitted = options.Split('=');

                if (splitted[0].Contains("side"))
                {
                    side = int.Parse(splitted[1]);
                    continue;
                }
                if (splitted[0].Contains("name"))
                {
                    name = splitted[1];
                    continue;
                }
                if (splitted[0].Contains("image"))
                {
                    image = splitted[1];
                    continue;
                }
                if (splitted[0].Contains("voice"))
                {
                    voice = splitted[1];
                    continue;
                }
                if (splitted[0].Contains("lines"))
                {
                    lines = splitted[1];
                    continue;
                }
                if (splitted[0].Contains("end"))
                {
                    end = true;
                    continue;
                }
            }
        }
    }
}
