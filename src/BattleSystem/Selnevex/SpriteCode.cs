/*
 * Holds one enemy sprite's fields and converts them to and from a tag option list, in the same way
 * as RegisterCode. enable and marker travel as bare words, ailment as a slash-joined list, and
 * image is written as a bundle path built around the stored name.
 */
using System.Collections.Generic;

namespace BattleSystem.Selnevex {
	/// <summary>
	/// 敵ユニットスプライトコード (タグ "sprite")
	/// BattleExec.CreateTagUnits で作り、BattleView.MakeSprite / UnitMotionControl.StandbyInit が立ち絵を置く
	/// </summary>
	public class SpriteCode:OptionDecoder {
		public int num;
		public bool enable;
		public int spawn;
		public int index;
		public string name;
		public string image;
		public int hits;
		public bool marker;
		public List<string> ailment;
		public int size;

		public SpriteCode() {
			name = string.Empty;
			image = string.Empty;
			ailment = new List<string>();
		}

		public string Encode() {
			_options.Clear();

			_options.Add("sprite");
			_options.Add(string.Format("num={0}",num));
			// The bare word enable is present only when the flag is true; Decode sets the flag
			// from that word alone.
			if(enable) {
				_options.Add("enable");
			}
			_options.Add(string.Format("spawn={0}",spawn));
			_options.Add(string.Format("index={0}",index));
			if(!name.IsEmpty()) {
				_options.Add(string.Format("name={0}",name));
			}
			if(!image.IsEmpty()) {
				// 画像はマウント済みの敵バンドル (BattleView.BattleInit の enemys/bm_XXXX) から読む
				_options.Add(string.Format("image=enemys/bm_{0}:bm_{0}",image));
			}
			_options.Add(string.Format("hits={0}",hits));
			if(marker) {
				_options.Add("marker");
			}
			if(ailment.Count > 0) {
				_options.Add(string.Format("ailment={0}",string.Join("/",ailment.ToArray())));
			}
			_options.Add(string.Format("size={0}",size));

			return Save(_options.ToArray());
		}

		public void Decode(string[] _tag) {
			Load(_tag);
			// Both flags are reset first, because only their bare words can set them; a missing
			// word therefore means false.
			enable = false;
			marker = false;
			foreach(string tag in _options) {
				if (tag == null) continue;

				string[] tmp = tag.Split('=');
				// Bare words such as marker contain no equals sign and match on the whole entry.
				switch(tmp[0]) {
					case "num": num = int.Parse(tmp[1]); break;
					case "enable": enable = true; break;
					case "spawn": spawn = int.Parse(tmp[1]); break;
					case "index": index = int.Parse(tmp[1]); break;
					case "name": name = tmp[1]; break;
					// The decoded image is the full written value, so a stored name E01 encodes as
					// enemys/bm_E01:bm_E01 and decodes back as that whole string.
					case "image": image = tmp[1]; break;
					case "hits": hits = int.Parse(tmp[1]); break;
					case "marker": marker = true; break;
					// Ailments are appended to the existing list, not replaced, so decoding into
					// an object that already has ailments adds to them.
					case "ailment": ailment.AddRange(tmp[1].Split('/')); break;
					case "size": size = int.Parse(tmp[1]); break;
				}
			}
		}
	}
}
