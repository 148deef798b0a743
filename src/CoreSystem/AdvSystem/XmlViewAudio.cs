using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CoreSystem.AdvSystem {
	#region ViewAudio - Audio Data
	/// <summary>
	/// ViewAudio - カットで鳴らすサウンド
	/// bgm / atoms(環境音) / voiceback は止めるまで次のカットに残り、
	/// voice / sound / systemsound はカットごとに Reset で消える
	/// </summary>
	[DataContractAttribute]
	public class ViewAudioData {
		[DataMemberAttribute]
		public ValueData bgm;
		[DataMemberAttribute]
		public ValueData atoms;
		[DataMemberAttribute]
		public ValueData voice;
		[DataMemberAttribute]
		public ValueData voiceback;
		[DataMemberAttribute]
		public ValueData systemsound;
		[DataMemberAttribute]
		public List<ValueData> sound;
		[DataMemberAttribute]
		public bool soundstop;
		[DataMemberAttribute]
		public bool voicestop;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ViewAudioData () {
			// Reset creates voice, systemsound and sound, so only the fields that persist across
			// cuts are built here.
			bgm			= new ValueData();
			atoms		= new ValueData();
			voiceback	= new ValueData();
			Reset();
		}

		/// <summary>
		/// Deep copy, so nothing is shared with d. Null members of d become fresh cleared values,
		/// so the copy never holds null members.
		/// </summary>
		public ViewAudioData (ViewAudioData d) {
			bgm			= Copy(d.bgm);
			atoms		= Copy(d.atoms);
			voice		= Copy(d.voice);
			voiceback	= Copy(d.voiceback);
			systemsound	= Copy(d.systemsound);
			sound		= new List<ValueData>();
			if (d.sound != null) {
				foreach (var s in d.sound) sound.Add(new ValueData(s));
			}
			soundstop	= d.soundstop;
			voicestop	= d.voicestop;
		}

		/// <summary>
		/// A null source yields a cleared value with empty file and tag, channel -1 and delay 0.
		/// </summary>
		static ValueData Copy (ValueData d) { return d == null ? new ValueData() : new ValueData(d); }

		/// <summary>
		/// カットごとの値のリセット
		/// </summary>
		public void Reset () {
			voice		= new ValueData();
			systemsound	= new ValueData();
			sound		= new List<ValueData>();
			soundstop	= false;
			voicestop	= false;
		}

		/// <summary>
		/// 最適化データ (ファイルの無い効果音・ボイス・環境音を省く)
		/// </summary>
		public static ViewAudioData Optimization (ViewAudioData c) {
			// Works on a copy so c is unchanged. Afterwards atoms, voice, voiceback and
			// systemsound may be null, while bgm is kept even with an empty file.
			var ret = new ViewAudioData(c);
			ret.atoms		= string.IsNullOrEmpty(ret.atoms.file) ? null : ret.atoms;
			ret.voice		= string.IsNullOrEmpty(ret.voice.file) ? null : ret.voice;
			ret.voiceback	= string.IsNullOrEmpty(ret.voiceback.file) ? null : ret.voiceback;
			ret.systemsound	= string.IsNullOrEmpty(ret.systemsound.file) ? null : ret.systemsound;
			// Drops sound entries whose file is null or empty. An empty list stays empty.
			ret.sound.RemoveAll(a => string.IsNullOrEmpty(a.file));
			return ret;
		}

		/// <summary>
		/// サウンドステータス
		/// </summary>
		[DataContractAttribute]
		public class ValueData {
			[DataMemberAttribute]
			public string file;
			[DataMemberAttribute]
			public string tag;
			[DataMemberAttribute]
			public int channel;
			[DataMemberAttribute]
			public float delay;
			[DataMemberAttribute]
			public bool restor;

			public ValueData () { Clear(); }
			public ValueData (ValueData d) {
				file = d.file; tag = d.tag; channel = d.channel; delay = d.delay; restor = d.restor;
			}

			public void Clear () {
				file = string.Empty; tag = string.Empty; channel = -1; delay = 0; restor = false;
			}
		}
	}
	#endregion

	#region ViewCameraEffectsDataValue - Camera Effect Value
	/// <summary>
	/// カメラエフェクトひとつ分の値
	/// </summary>
	[DataContractAttribute]
	public class ViewCameraEffectsDataValue {
		[DataMemberAttribute]
		public bool enable;
		[DataMemberAttribute]
		public float value0;
		[DataMemberAttribute]
		public float value1;

		/// <summary>
		/// The defaults are disabled, value0 1.0 and value1 0.0, and the copy constructor falls
		/// back to them for a null source.
		/// </summary>
		public ViewCameraEffectsDataValue () { enable = false; value0 = 1.0f; value1 = 0.0f; }
		public ViewCameraEffectsDataValue (ViewCameraEffectsDataValue d) {
			if (d == null) d = new ViewCameraEffectsDataValue();
			enable = d.enable; value0 = d.value0; value1 = d.value1;
		}
	}
	#endregion
}
