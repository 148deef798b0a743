/*
 * Holds the battlefield registration fields and converts them to and from a tag option list.
 * Encode writes the word register followed by key=value entries and passes them to the base Save.
 * Decode lets the base Load fill the options and then parses each key=value entry back into the
 * fields. The two gauge lists are joined and split with a slash.
 */
using System.Collections.Generic;

namespace BattleSystem.Selnevex {
	/// <summary>
	/// 戦場登録コード (タグ "register")
	/// BattleExec.TagRegister で作り、BattleView.BattleInit が戦場・カメラ・BGM・奥義ゲージを設定する
	/// </summary>
	public class RegisterCode:OptionDecoder {
		public string name;
		public int time;
		public string scene;
		public int point;
		public string music;
		public string voice;
		public string sound;
		public int camera;
		public int flag;
		public int sky;
		public List<float> gaugeP;
		public List<float> gaugeE;

		/// <summary>
		/// Strings start empty, point and sky start at -1, and time, camera and flag keep their
		/// default of 0.
		/// </summary>
		public RegisterCode() {
			name = string.Empty;
			scene = string.Empty;
			point = -1;
			music = string.Empty;
			voice = string.Empty;
			sound = string.Empty;
			sky = -1;
			gaugeP = new List<float>();
			gaugeE = new List<float>();
		}

		public string Encode() {
			_options.Clear();

			_options.Add("register");
			// name, voice, sound and the gauge lists are written only when they hold something.
			// The other keys are always written, even when empty or -1.
			if(!name.IsEmpty()) {
				_options.Add(string.Format("name={0}",name));
			}
			_options.Add(string.Format("time={0}",time));
			_options.Add(string.Format("scene={0}",scene));
			_options.Add(string.Format("point={0}",point));
			_options.Add(string.Format("music={0}",music));
			if(!voice.IsEmpty()) {
				_options.Add(string.Format("voice={0}",voice));
			}
			if(!sound.IsEmpty()) {
				_options.Add(string.Format("sound={0}",sound));
			}
			_options.Add(string.Format("camera={0}",camera));
			_options.Add(string.Format("flag={0}",flag));
			_options.Add(string.Format("sky={0}",sky));
			if(gaugeP.Count > 0) {
				// Floats use their default ToString, so [1.5, 2] becomes gaugeP=1.5/2, and
				// ParseFloats reverses this with float.Parse.
				_options.Add(string.Format("gaugeP={0}"
					,string.Join("/",gaugeP.ConvertAll(a => a.ToString()).ToArray())));
			}
			if(gaugeE.Count > 0) {
				_options.Add(string.Format("gaugeE={0}"
					,string.Join("/",gaugeE.ConvertAll(a => a.ToString()).ToArray())));
			}

			return Save(_options.ToArray());
		}

		public void Decode(string[] _tag) {
			Load(_tag);
			// Fields whose keys are absent keep their current values, because Decode resets
			// nothing first.
			foreach(string tag in _options) {
				if (tag == null) continue;

				string[] tmp = tag.Split('=');
				// Entries without an equals sign, such as the leading word register, are skipped,
				// and unknown keys are ignored. A value that contains an equals sign keeps only
				// the text before it.
				if (tmp.Length < 2) continue;

				switch(tmp[0]) {
					case "name": name = tmp[1]; break;
					// int.Parse throws on non-numeric text, which stops the decode partway with
					// the earlier fields already set.
					case "time": time = int.Parse(tmp[1]); break;
					case "scene": scene = tmp[1]; break;
					case "point": point = int.Parse(tmp[1]); break;
					case "music": music = tmp[1]; break;
					case "voice": voice = tmp[1]; break;
					case "sound": sound = tmp[1]; break;
					case "camera": camera = int.Parse(tmp[1]); break;
					case "flag": flag = int.Parse(tmp[1]); break;
					case "sky": sky = int.Parse(tmp[1]); break;
					case "gaugeP": gaugeP = ParseFloats(tmp[1]); break;
					case "gaugeE": gaugeE = ParseFloats(tmp[1]); break;
				}
			}
		}

		static List<float> ParseFloats(string s) {
			var list = new List<float>();
			// Every slash-separated piece is parsed, so an empty piece such as the one in 1//2
			// makes float.Parse throw.
			foreach(string val in s.Split('/')) {
				list.Add(float.Parse(val));
			}
			return list;
		}
	}
}
