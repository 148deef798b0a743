/*
 * Converts battle records into option-token strings and back again. Each class extends
 * OptionDecoder. Its Encode clears the shared _options list, adds a leading keyword token and then
 * key=value tokens (lists joined with '/') or bare flag tokens, and returns what Save makes of
 * that array. Decode passes the incoming tokens to Load, then walks _options, splitting each token
 * at '=' and setting the field whose test matches. Each test is a substring Contains check, run in
 * a fixed order, and the first hit wins, so the test order and the key text must agree with what
 * Encode writes.
 */
using UnityEngine;
using System.Collections.Generic;
using BattleSystem.Selnevex;

namespace BattleSystem.Selnevex {
	/// <summary>
	/// Field-level state, written under the leading "field" token: a round pair, week and time
	/// values, a cutin flag and a panel list for each side.
	/// </summary>
	public class FieldCode:OptionDecoder {
		public List<int> round;
		public int week;
		public int time;
		public bool cutin;
		public List<string> pPanels;
		public List<string> ePanels;

		public FieldCode() {
			round = new List<int>();
			cutin = false;
			pPanels = new List<string>();
			ePanels = new List<string>();
		}

		/// <summary>
		/// round must hold at least two entries, because both round[0] and round[1] are read; with
		/// round = [2, 5] the token is "round=2/5". Panel lists are written only when they have
		/// entries, so an empty list and a missing key decode the same way.
		/// </summary>
		public string Encode() {
			_options.Clear();
			
			_options.Add("field");
			_options.Add(string.Format("round={0}/{1}",round[0],round[1]));
			_options.Add(string.Format("week={0}",week));
			_options.Add(string.Format("time={0}",time));
			
			if(cutin) {
				_options.Add("cutin");
			}
			if(pPanels.Count > 0) {
				_options.Add(string.Format("pPanels={0}"
					,string.Join("/",pPanels.ConvertAll(a => a).ToArray())));
			}
			if(ePanels.Count > 0) {
				_options.Add(string.Format("ePanels={0}"
					,string.Join("/",ePanels.ConvertAll(a => a).ToArray())));
			}

			return Save(_options.ToArray());
		}

		public void Decode(string[] _tag) {
			Load(_tag);
			// Null entries are skipped. Lists are appended to and never cleared, so decoding twice
			// into the same object piles up values.
			foreach(string tag in _options) {
				if (tag == null) continue;
				
				string[] tmp = tag.Split('=');				
				
				// Every '/'-separated part is parsed as an int and appended, so "round=2/5" adds 2
				// and then 5 after anything already in round.
				if (tmp[0].Contains("round")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						round.Add(int.Parse(val));
					}
					continue;
				}
				if (tmp[0].Contains("week")) {
					week = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("time")) {
					time = int.Parse(tmp[1]);
					continue;
				}
				// A bare flag: only the key's presence matters, and no value is read.
				if (tmp[0].Contains("cutin")) {
					cutin = true;
					continue;
				}
				if (tmp[0].Contains("pPanels")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						pPanels.Add(val);
					}
					continue;
				}
				if (tmp[0].Contains("ePanels")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						ePanels.Add(val);
					}
					continue;
				}

			}
		}
	}
	
	/// <summary>
	/// Cut-in record under the leading "assault" token: an id plus lists of image and voice
	/// entries.
	/// </summary>
	public class AssaultCutinCode:OptionDecoder {
		public string id;
		public List<string> image;
		public List<string> voice;
		
		public AssaultCutinCode() {
			image = new List<string>();
			voice = new List<string>();
		}
		
		/// <summary>
		/// id is written every time, even when empty; image and voice are written only when they
		/// hold entries.
		/// </summary>
		public string Encode() {
			_options.Clear();
			
			_options.Add("assault");
			_options.Add(string.Format("id={0}",id));
			
			if(image.Count > 0) {
				_options.Add(string.Format("image={0}"
					,string.Join("/",image.ConvertAll(a => a).ToArray())));
			}
			if(voice.Count > 0) {
				_options.Add(string.Format("voice={0}"
					,string.Join("/",voice.ConvertAll(a => a).ToArray())));
			}

			return Save(_options.ToArray());
		}
		
		public void Decode(string[] _tag) {
			Load(_tag);
			foreach(string tag in _options) {
				if (tag == null) continue;
				
				string[] tmp = tag.Split('=');				
				
				if (tmp[0].Contains("id")) {
					id = tmp[1];
					continue;
				}
				// Parts are added as plain text, so "image=a/b" appends "a" and then "b".
				if (tmp[0].Contains("image")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						image.Add(val);
					}
					continue;
				}
				if (tmp[0].Contains("voice")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						voice.Add(val);
					}
					continue;
				}
				
			}
		}
	}
	
	/// <summary>
	/// Special-gauge record under the leading "SpecialGauge" token: a side, a list of float gauge
	/// values and a limit flag.
	/// </summary>
	public class SpecialCode:OptionDecoder {
		public string index;
		public int side;
		public List<float> sp;
		public bool limit;
		
		public SpecialCode() {
			sp = new List<float>();
		}
		/// <summary>
		/// Set assigns dat.sp directly, so this object and dat refer to the same list, and a later
		/// change through either one is seen by both.
		/// </summary>
		public SpecialCode(ActionCode dat) {
			Set(dat);
		}
		public void Set(ActionCode dat) {
			this.sp = dat.sp;
		}

		/// <summary>
		/// index is not written here, though Decode reads it. The gauge values go under the key
		/// "special", which is the key Decode tests for.
		/// </summary>
		public string Encode() {
			_options.Clear();
			
			_options.Add("SpecialGauge");
			_options.Add(string.Format("side={0}",side));
			
			if(sp.Count > 0) {
				_options.Add(string.Format("special={0}"
					,string.Join("/",sp.ConvertAll(a => a.ToString()).ToArray())));
			}
			if(limit) {
				_options.Add("limit");
			}

			return Save(_options.ToArray());
		}
		
		public void Decode(string[] _tag) {
			Load(_tag);
			foreach(string tag in _options) {
				if (tag == null) continue;
				
				string[] tmp = tag.Split('=');				
				
				if (tmp[0].Contains("index")) {
					index = tmp[1];
					continue;
				}
				if (tmp[0].Contains("side")) {
					side = int.Parse(tmp[1]);
					continue;
				}
				// Each part goes through float.Parse, so "special=0.5/1" appends 0.5 and then 1.
				if (tmp[0].Contains("special")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						sp.Add(float.Parse(val));
					}
					continue;
				}
				if (tmp[0].Contains("limit")) {
					limit = true;
					continue;
				}
			}
		}
	}
	
	public class ActionCode:OptionDecoder {
		public string index;
		public int panelNumber;
		public int side;
		public int relative;
		public int hierarchy;
		public int type;
		public string category;
		public List<string> effect;
		public bool active;
		public bool lack;
		public string name;
		public string face;
		public int color;
		public int local;
		public int hit;
		public string damageMode;
		public int viewMode;
		public List<string> main;
		public List<string> recovery;
		public string extra;
		public string additional;
		public List<string> sub;
		public List<int> attribute;
		public int combo;
		public List<float> sp;
		public bool limit;
		public List<int> target;
		public int maxParticle;
		public bool range;
		public bool protect;
		public string particle;
		public string sound;
		public List<string> panels;
		public string voice;
		public string life;
		public bool cutin;
		public int chainBonus;
		public bool selfExp;
		public List<string> ailment;
		public float delay;
		public bool off;
		public bool critical = false;
		public bool overall = false;

		/// <summary>
		/// color, hit and viewMode start at -1 and damageMode starts empty, so Encode leaves them
		/// out until a real value is assigned.
		/// </summary>
		public ActionCode() {
			range = false;
			protect = false;
			effect = new List<string>();
			target = new List<int>();
			panels = new List<string>();
			main = new List<string>();
			recovery = new List<string>();
			sub = new List<string>();
			attribute = new List<int>();
			sp = new List<float>();
			damageMode = string.Empty;
			viewMode = -1;
			cutin = false;
			ailment = new List<string>();
			delay = 0f;
			color = -1;
			hit = -1;
			off = false;
		}
		/// <summary>
		/// Only effect and attribute are created here, because the parameterless constructor does
		/// not run. color and hit therefore keep the int default 0, and Encode will write color=0
		/// and hit=0 unless they are set.
		/// </summary>
		public ActionCode(ActionCode dat) {
			effect = new List<string>();
			attribute = new List<int>();
			Set(dat);
		}
		/// <summary>
		/// Copies only part of the record. main, recovery, sub and sp are assigned directly, so
		/// both objects refer to the same list instances. target, panels and ailment go through
		/// DataSetDef.ListCopy. index, side, name, effect and the other fields are left as they
		/// were.
		/// </summary>
		public void Set(ActionCode dat) {
			type = dat.type;
			local = dat.local;
			main = dat.main;
			recovery = dat.recovery;
			sub = dat.sub;
			sp = dat.sp;
			range = dat.range;
			target = DataSetDef.ListCopy<int>(dat.target);
			panels = DataSetDef.ListCopy<string>(dat.panels);
			damageMode = dat.damageMode;
			viewMode = dat.viewMode;
			cutin = dat.cutin;
			ailment = DataSetDef.ListCopy<string>(dat.ailment);
		}
		
		/// <summary>
		/// index through category are written every time. The rest are written only when set:
		/// strings when not empty, color, viewMode and hit when above -1, maxParticle, chainBonus
		/// and combo when above 0, lists when they have entries, and flags when true.
		/// </summary>
		public string Encode() {
			_options.Clear();
			
			_options.Add("action");
			_options.Add(string.Format("index={0}",index));
			_options.Add(string.Format("panelNumber={0}",panelNumber));
			_options.Add(string.Format("side={0}",side));
			_options.Add(string.Format("relative={0}",relative));
			_options.Add(string.Format("hierarchy={0}",hierarchy));
			_options.Add(string.Format("type={0}",type));
			_options.Add(string.Format("local={0}",local));
			_options.Add("category="+category);

			if(!name.IsEmpty()) {
				_options.Add(string.Format("name={0}",name));
			}
			if(!face.IsEmpty()) {
				_options.Add(string.Format("face={0}",face));
			}
			if(color > -1) {
				_options.Add(string.Format("color={0}",color));
			}
			if(!damageMode.IsEmpty()) {
				// "damegeMode" is the exact key text Decode tests for, so the two must change
				// together.
				_options.Add(string.Format("damegeMode={0}",damageMode));
			}
			if(viewMode > -1) {
				_options.Add(string.Format("viewMode={0}",viewMode));
			}
			if(hit > -1) {
				_options.Add(string.Format("hit={0}",hit));
			}
			if(maxParticle > 0) {
				_options.Add("maxParticle="+maxParticle);
			}
			if(effect.Count > 0) {
				_options.Add("effect="+string.Join("/"
					,effect.ConvertAll(a => a).ToArray()));
			}
			if(range) {
				_options.Add("range");
			}
			if(protect) {
				_options.Add("protect");
			}
			if(active) {
				_options.Add("active");
			}
			if(lack) {
				_options.Add("lack");
			}
			if(chainBonus > 0) {
				_options.Add("chainBonus="+chainBonus);
			}
			if(main.Count > 0) {
				_options.Add(string.Format("main={0}"
					,string.Join("/",main.ConvertAll(a => a.ToString()).ToArray())));
			}
			if(recovery.Count > 0) {
				_options.Add(string.Format("recovery={0}"
					,string.Join("/",recovery.ConvertAll(a => a.ToString()).ToArray())));
			}
			if(sub.Count > 0) {
				_options.Add(string.Format("sub={0}"
					,string.Join("/",sub.ConvertAll(a => a.ToString()).ToArray())));
			}
			if(!extra.IsEmpty()) {
				_options.Add(string.Format("extra={0}",extra));
			}
			if(!additional.IsEmpty()) {
				_options.Add(string.Format("additional={0}",additional));
			}
			if(combo > 0) {
				_options.Add(string.Format("combo={0}",combo));
			}
			// sp is written under the key "special", which is the key Decode matches.
			if(sp.Count > 0) {
				_options.Add(string.Format("special={0}"
					,string.Join("/",sp.ConvertAll(a => a.ToString()).ToArray())));
			}
			// attribute is written only when sub also has entries; with attribute = [1, 4] and sub
			// empty, no attribute token appears.
			if(attribute.Count > 0 && sub.Count > 0) {
				_options.Add(string.Format("attribute={0}"
					,string.Join("/",attribute.ConvertAll(a => a.ToString()).ToArray())));
			}
			if(target.Count > 0) {
				_options.Add(string.Format("target={0}"
					,string.Join("/",target.ConvertAll(a => a.ToString()).ToArray())));
			}
			// particle and sound get a fixed prefix here, but Decode stores the whole value with
			// the prefix. Particle "hit01" is written as "particle=fx@hit01" and decodes back as
			// "fx@hit01".
			if(!particle.IsEmpty()) {
				_options.Add(string.Format("particle=fx@{0}",particle));
			}
			if(!sound.IsEmpty()) {
				_options.Add(string.Format("sound=effectaudio/{0}",sound));
			}
			if(panels.Count > 0) {
				_options.Add(string.Format("panels={0}"
					,string.Join("/",panels.ConvertAll(a => a.ToString()).ToArray())));
			}
			if(!voice.IsEmpty()) {
				_options.Add(string.Format("voice={0}",voice));
			}
			if(!life.IsEmpty()) {
				_options.Add("life="+life);
			}
			if(ailment.Count > 0) {
				_options.Add(string.Format("ailment={0}"
					,string.Join("/",ailment.ToArray())));
			}
			if(cutin) {
				_options.Add("cutin");
			}
			if(limit) {
				_options.Add("limit");
			}
			if(selfExp) {
				// selfExp is written under the key "selfExplosion", the text Decode tests for.
				_options.Add("selfExplosion");
			}
			// delay is always written, even at 0.
			_options.Add("delay="+delay);
			if(off) {
				_options.Add("off");
			}
			if(critical) {
				_options.Add("critical");
			}
			if(overall) {
				_options.Add("overall");
			}

			return Save(_options.ToArray());
		}

		/// <summary>
		/// Only cutin is reset before the loop. Other flags and scalars keep their earlier values,
		/// and lists are appended to. category is written by Encode but has no test here, so it is
		/// not restored.
		/// </summary>
		public void Decode(string[] _tag) {
			Load(_tag);
			cutin = false;
			foreach(string tag in _options) {
				if (tag == null) continue;
				
				string[] tmp = tag.Split('=');				
				
				// The tests run in this order and the first Contains hit wins, so a key that
				// contains the text of an earlier-tested key is taken by that earlier test.
				if (tmp[0].Contains("index")) {
					index = tmp[1];
					continue;
				}
				if (tmp[0].Contains("side")) {
					side = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("relative")) {
					relative = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("hierarchy")) {
					hierarchy = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("type")) {
					type = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("panelNumber")) {
					panelNumber = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("local")) {
					local = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("hit")) {
					hit = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("name")) {
					name = tmp[1];
					continue;
				}
				if (tmp[0].Contains("face")) {
					face = tmp[1];
					continue;
				}
				if (tmp[0].Contains("color")) {
					color = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("range")) {
					range = true;
					continue;
				}
				if (tmp[0].Contains("protect")) {
					protect = true;
					continue;
				}
				if (tmp[0].Contains("active")) {
					active = true;
					continue;
				}
				if (tmp[0].Contains("lack")) {
					lack = true;
					continue;
				}
				if (tmp[0].Contains("chainBonus")) {
					chainBonus = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("damegeMode")) {
					damageMode = tmp[1];
					continue;
				}
				if (tmp[0].Contains("viewMode")) {
					viewMode = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("attribute")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						attribute.Add(int.Parse(val));
					}
					continue;
				}
				if (tmp[0].Contains("main")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						main.Add(val);
					}
					continue;
				}
				if (tmp[0].Contains("sub")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						sub.Add(val);
					}
					continue;
				}
				if (tmp[0].Contains("recovery")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						recovery.Add(val);
					}
					continue;
				}
				if (tmp[0].Contains("extra")) {
					extra = tmp[1];
					continue;
				}
				if (tmp[0].Contains("additional")) {
					additional = tmp[1];
					continue;
				}
				if (tmp[0].Contains("combo")) {
					combo = int.Parse(tmp[1]);
					continue;
				}
				// Parts are parsed as floats into sp, mirroring the "special" token from Encode.
				if (tmp[0].Contains("special")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						sp.Add(float.Parse(val));
					}
					continue;
				}
				if (tmp[0].Contains("target")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						target.Add(int.Parse(val));
					}
					continue;
				}
				if (tmp[0].Contains("particle")) {
					particle = tmp[1];
					continue;
				}
				if (tmp[0].Contains("sound")) {
					sound = tmp[1];
					continue;
				}
				if (tmp[0].Contains("panels")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						panels.Add(val);
					}
					continue;
				}
				if (tmp[0].Contains("effect")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						effect.Add(val);
					}
					continue;
				}
				if (tmp[0].Contains("voice")) {
					voice = tmp[1];
					continue;
				}
				if (tmp[0].Contains("life")) {
					life = tmp[1];
					continue;
				}
				if (tmp[0].Contains("cutin")) {
					cutin = true;
					continue;
				}
				if (tmp[0].Contains("limit")) {
					limit = true;
					continue;
				}
				if (tmp[0].Contains("selfExplosion")) {
					selfExp = true;
					continue;
				}
				if (tmp[0].Contains("maxParticle")) {
					maxParticle = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("delay")) {
					delay = float.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("overall")) {
					overall = true;
					continue;
				}
				if (tmp[0].Contains("critical")) {
					critical = true;
					continue;
				}
				if (tmp[0].Contains("off")) {
					off = true;
					continue;
				}
				if (tmp[0].Contains("ailment")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						ailment.Add(val);
					}
					continue;
				}
			}
		}
	}
	
	/// <summary>
	/// Status snapshot under the leading "status" token: a side, a hierarchy and a number, hp, mp
	/// and recovery lists, status and ailment lists, face indexes and several display flags.
	/// </summary>
	public class StatusCode:OptionDecoder {
		public int side;
		public int hierarchy;
		public int num;
		public List<int> hp;
		public List<int> mp;
		public List<int> recovery;
		public int hit;
		public int maxParticle;
		public bool target;
		public List<int> status;
		public List<string> ailment;
		public string life;
		public bool cutin;
		public List<int> face;
		public string file;
		public bool marker;
		public string pattern;
		public bool enable;
		public bool only;
		public string voice;
		
		public StatusCode() {
			hp = new List<int>();
			mp = new List<int>();
			recovery = new List<int>();
			status = new List<int>();
			ailment = new List<string>();
			face = new List<int>();
		}

		/// <summary>
		/// side, hierarchy and num are always written. hit is written when above -1, which includes
		/// the default 0, since the constructor does not set it.
		/// </summary>
		public string Encode() {
			_options.Clear();
			
			_options.Add("status");
			_options.Add(string.Format("side={0}",side));
			_options.Add(string.Format("hierarchy={0}",hierarchy));
			_options.Add(string.Format("num={0}",num));
			
			if(status.Count > 0) {
				_options.Add(string.Format("status={0}"
					,string.Join("/",status.ConvertAll(a => a.ToString()).ToArray())));
			}

			if(hp.Count > 0) {
				_options.Add(string.Format("hp={0}"
					,string.Join("/",hp.ConvertAll(a => a.ToString()).ToArray())));
			}
			if(mp.Count > 0) {
				_options.Add(string.Format("mp={0}"
					,string.Join("/",mp.ConvertAll(a => a.ToString()).ToArray())));
			}
			if(hit > -1) {
				_options.Add(string.Format("hit={0}",hit));
			}
			if(maxParticle > 0) {
				_options.Add("maxParticle="+maxParticle);
			}
			if(recovery.Count > 0) {
				_options.Add(string.Format("recovery={0}"
					,string.Join("/",recovery.ConvertAll(a => a.ToString()).ToArray())));
			}
			if(ailment.Count > 0) {
				_options.Add(string.Format("ailment={0}"
					,string.Join("/",ailment.ToArray())));
			}
			if(face.Count > 0) {
				_options.Add(string.Format("face={0}"
					,string.Join("/",face.ConvertAll(a => a.ToString()).ToArray())));
				// When face has entries it must hold at least two, because face[0] and face[1] are
				// read. The first is padded to four digits and the second to two, so face = [12,
				// 3] gives "file=faces@bf_0012:E03".
				_options.Add(string.Format("file=faces@bf_{0}:E{1}",face[0].ToString("0000"),face[1].ToString("00")));
			}
			if(!pattern.IsEmpty()) {
				_options.Add(string.Format("pattern={0}",pattern));
			}
			if(!life.IsEmpty()) {
				_options.Add("life="+life);
			}
			if(cutin) {
				_options.Add("cutin");
			}
			if(target) {
				_options.Add("target");
			}
			if(marker) {
				_options.Add("marker");
			}
			if(enable) {
				_options.Add("enable");
			}
			if(only) {
				_options.Add("only");
			}
			if(!voice.IsEmpty()) {
				_options.Add("voice="+voice);
			}
			

			return Save(_options.ToArray());
		}
		
		/// <summary>
		/// Only cutin is reset before the loop; lists are appended to, so decoding twice into the
		/// same object piles up entries.
		/// </summary>
		public void Decode(string[] _tag) {
			Load(_tag);
			cutin = false;
			foreach(string tag in _options) {
				if (tag == null) continue;
				
				string[] tmp = tag.Split('=');				
				
				if (tmp[0].Contains("side")) {
					side = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("hierarchy")) {
					hierarchy = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("num")) {
					num = int.Parse(tmp[1]);
					continue;
				}

				if (tmp[0].Contains("hp")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						hp.Add(int.Parse(val));
					}
					continue;
				}
				if (tmp[0].Contains("mp")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						mp.Add(int.Parse(val));
					}
					continue;
				}
				if (tmp[0].Contains("hit")) {
					hit = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("maxParticle")) {
					maxParticle = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("recovery")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						recovery.Add(int.Parse(val));
					}
					continue;
				}
				if (tmp[0].Contains("status")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						status.Add(int.Parse(val));
					}
					continue;
				}
				if (tmp[0].Contains("ailment")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						ailment.Add(val);
					}
					continue;
				}
				if (tmp[0].Contains("face")) {
					string[] ar = tmp[1].Split('/');
					foreach(string val in ar) {
						face.Add(int.Parse(val));
					}
					continue;
				}
				// file holds the full text after '=', such as "faces@bf_0012:E03", while the face
				// numbers arrive separately under the face key.
				if (tmp[0].Contains("file")) {
					file = tmp[1];
					continue;
				}
				if (tmp[0].Contains("pattern")) {
					pattern = tmp[1];
					continue;
				}
				if (tmp[0].Contains("life")) {
					life = tmp[1];
					continue;
				}
				if (tmp[0].Contains("cutin")) {
					cutin = true;
					continue;
				}
				if (tmp[0].Contains("marker")) {
					marker = true;
					continue;
				}
				if (tmp[0].Contains("target")) {
					target = true;
					continue;
				}
				if (tmp[0].Contains("enable")) {
					enable = true;
					continue;
				}
				if (tmp[0].Contains("only")) {
					only = true;
					continue;
				}
				if (tmp[0].Contains("voice")) {
					voice = tmp[1];
					continue;
				}
			}
		}
	}
	
	/// <summary>
	/// Dialogue line under the leading "script" token: the speaking side, a name, a portrait image,
	/// a voice, the line text and an end flag.
	/// </summary>
	public class ScriptCode:OptionDecoder {
		public int side;
		public string name;
		public string image;
		public string voice;
		public string lines;
		public bool end;


		/// <summary>
		/// side 2 is the default and is never written, since Encode writes side only below 2.
		/// Decoding a stream without side gives 2 only on a freshly built object.
		/// </summary>
		public ScriptCode() {
			side =2;
			name = string.Empty;
			image = string.Empty;
			voice = string.Empty;
			end = false;
		}
		
		public string Encode() {
			_options.Clear();
			
			_options.Add("script");

			if(side < 2) {
				_options.Add(string.Format("side={0}",side));
			}
			if(name != string.Empty) {
				_options.Add(string.Format("name={0}",name));
			}
			if(image != string.Empty) {
				// The image id is inserted twice, so image "07" becomes
				// "image=unitresource@bfs07:bf07", and Decode stores that whole text back into
				// image.
				_options.Add(string.Format("image=unitresource@bfs{0}:bf{0}",image));
			}
			if(voice != string.Empty) {
				_options.Add(string.Format("voice={0}",voice));
			}
			// Written as "end=True", but Decode checks only that the key is present.
			if(end) {
				_options.Add(string.Format("end={0}",end));
			}
			
			// lines is always written and is the last token.
			_options.Add(string.Format("lines={0}",lines));

			return Save(_options.ToArray());
		}
		
		/// <summary>
		/// Splits the raw string at each space before the normal decode, so a value that contains a
		/// space ends up spread across several tokens.
		/// </summary>
		public void Decode(string _tag) {
			Decode(_tag.Split(' '));
		}

		public void Decode(string[] _tag) {
			Load(_tag);
			// end is reset so that a stream without the key decodes as false; side, name, image
			// and voice keep their earlier values when their keys are absent.
			end = false;
			foreach(string tag in _options) {
				if (tag == null) continue;
				
				string[] tmp = tag.Split('=');				
				
				if (tmp[0].Contains("side")) {
					side = int.Parse(tmp[1]);
					continue;
				}
				if (tmp[0].Contains("name")) {
					name = tmp[1];
					continue;
				}
				if (tmp[0].Contains("image")) {
					image = tmp[1];
					continue;
				}
				if (tmp[0].Contains("voice")) {
					voice = tmp[1];
					continue;
				}
				if (tmp[0].Contains("lines")) {
					lines = tmp[1];
					continue;
				}
				if (tmp[0].Contains("end")) {
					end = true;
					continue;
				}
			}
		}
	}
}
