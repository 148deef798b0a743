/*
 * Defines serializable data holders for a view: screen and camera effects, four lights, animation
 * names and a callback event. Each class has a default constructor that sets its starting values
 * and a copy constructor that rebuilds nested objects instead of sharing them. The effects and
 * camera-effects classes also have Reset methods that restore only some of their fields.
 * `ViewEffectsData.Optimization` returns a copy with disabled camera effects set to null. Nothing
 * here runs effects; these objects only hold values for other code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem.AdvSystem {
	#region ViewEffects - Viewwork Effects Data
	/// <summary>
	/// Five groups of settings, split by prefix: fixdis_, particle_, cam_efx, transfx_ and fix_,
	/// plus fixeffect/fixetype.
	/// </summary>
	[DataContractAttribute]
	public class ViewEffectsData {
		[DataMemberAttribute]
		public string fixeffect;
		[DataMemberAttribute]
		public int fixetype;

		[DataMemberAttribute]
		public string fixdis_image;
		[DataMemberAttribute]
		public int fixdis_type;
		[DataMemberAttribute]
		public float fixdis_time;
		[DataMemberAttribute]
		public float fixdis_speed;
		[DataMemberAttribute]
		public ColorSerializer fixdis_color;
		[DataMemberAttribute]
		public TransformSerializer fixdis_trans;
		[DataMemberAttribute]
		public bool fixdis_enabled;

		[DataMemberAttribute]
		public int particle_type;
		[DataMemberAttribute]
		public float particle_time;
		[DataMemberAttribute]
		public float particle_speed;
		[DataMemberAttribute]
		public TransformSerializer particle_trans;
		[DataMemberAttribute]
		public bool particle_enabled;

		[DataMemberAttribute]
		public ViewCameraEffectsData cam_efx;

		[DataMemberAttribute]
		public int transfx_type;
		[DataMemberAttribute]
		public string transfx_mask;
		[DataMemberAttribute]
		public float transfx_time;
		[DataMemberAttribute]
		public bool transfx_enabled;

		[DataMemberAttribute]
		public string fix_image;
		[DataMemberAttribute]
		public string fix_mask;
		[DataMemberAttribute]
		public int fix_type;

		[DataMemberAttribute]
		public int fix_alpha;
		[DataMemberAttribute]
		public ColorSerializer fix_color;

		[DataMemberAttribute]
		public float fix_time;
		[DataMemberAttribute]
		public float fix_delay;
		[DataMemberAttribute]
		public bool fix_enable;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ViewEffectsData () {
			// Every enabled flag starts false, so a new instance applies none of its groups until
			// a flag is set.
			fixeffect		= string.Empty;
			fixetype		= 0;
			fixdis_image	= string.Empty;
			fixdis_type		= 0;
			fixdis_enabled	= false;
			fixdis_time		= 0.5f;
			fixdis_speed		= 1.0f;
			fixdis_trans		= new TransformSerializer();

			fixdis_color		= new ColorSerializer();

			particle_type	= 0;
			particle_time	= 0.5f;
			particle_speed	= 1.0f;
			particle_trans	= new TransformSerializer();
			particle_enabled	= false;

			cam_efx	= new ViewCameraEffectsData();
		
			transfx_mask		= string.Empty;
			transfx_type		= 0;
			transfx_time		= 0.5f;
			transfx_enabled		= false;

			fix_image		= string.Empty;
			fix_mask		= string.Empty;
			// fix_type and fix_alpha start at 1, not 0, and Reset restores the same values.
			fix_type		= 1;
			fix_alpha		= 1;
			fix_time		= 1.0f;
			fix_delay		= 0.0f;
			fix_enable		= false;

			fix_color		= ColorSerializer.white;
		}

		/// <summary>
		/// Transforms, colors and camera data are rebuilt through their own copy constructors, so
		/// changing them on the copy leaves d untouched. Strings are shared, which is harmless
		/// because they are immutable.
		/// </summary>
		public ViewEffectsData (ViewEffectsData d) {
			fixeffect	= d.fixeffect;
			fixetype	= d.fixetype;
			fixdis_type = d.fixdis_type;
			fixdis_image = d.fixdis_image;
			fixdis_enabled = d.fixdis_enabled;
			fixdis_time	= d.fixdis_time;
			fixdis_speed	= d.fixdis_speed;
			fixdis_trans = new TransformSerializer(d.fixdis_trans);
			fixdis_color	= new ColorSerializer(d.fixdis_color);

			particle_type = d.particle_type;
			particle_time	= d.particle_time;
			particle_speed	= d.particle_speed;
			particle_trans = new TransformSerializer(d.particle_trans);
			particle_enabled = d.particle_enabled;

			cam_efx = new ViewCameraEffectsData(d.cam_efx);

			transfx_mask = d.transfx_mask;
			transfx_type = d.transfx_type;
			transfx_time = d.transfx_time;
			transfx_enabled = d.transfx_enabled;
	
			fix_image = d.fix_image;
			fix_mask = d.fix_mask;
			fix_type = d.fix_type;
			fix_alpha	= d.fix_alpha;
			fix_time	= d.fix_time;
			fix_delay = d.fix_delay;
			fix_enable = d.fix_enable;
			fix_color	= new ColorSerializer(d.fix_color);
		}

		/// <summary>
		/// 数値データのリセット
		/// </summary>
		public void Reset () {
			// Restores only the transfx_ and fix_ groups; fixeffect, fixetype, fixdis_, particle_
			// and cam_efx keep their current values.
			transfx_mask		= string.Empty;
			transfx_type		= 0;
			transfx_time		= 0.5f;
			transfx_enabled		= false;

			fix_image		= string.Empty;
			fix_mask		= string.Empty;
			fix_type		= 1;
			fix_alpha		= 1;
			fix_time		= 1.0f;
			fix_delay		= 0.0f;
			fix_enable		= false;

			fix_color		= ColorSerializer.white;
		}

		/// <summary>
		/// 最適化データ
		/// </summary>
		public static ViewEffectsData Optimization (ViewEffectsData c) {
			// Works on a copy, so c is unchanged. Each camera effect whose own enable is false
			// becomes null, while the group's enable and sync flags are kept.
			var ret = new ViewEffectsData(c);
			ret.cam_efx.blur	= ret.cam_efx.blur.enable ? ret.cam_efx.blur : null;
			ret.cam_efx.gray	= ret.cam_efx.gray.enable ? ret.cam_efx.gray : null;
			ret.cam_efx.sepia	= ret.cam_efx.sepia.enable ? ret.cam_efx.sepia : null;
			ret.cam_efx.nega	= ret.cam_efx.nega.enable ? ret.cam_efx.nega : null;
			ret.cam_efx.glow	= ret.cam_efx.glow.enable ? ret.cam_efx.glow : null;
			ret.cam_efx.motionblur = ret.cam_efx.motionblur.enable ? ret.cam_efx.motionblur : null;
			ret.cam_efx.sunshafts	= ret.cam_efx.sunshafts.enable ? ret.cam_efx.sunshafts : null;
			return ret;
		}
	}

	/// <summary>
	/// ViewCameraEffects - Camera Effects Data
	/// </summary>
	[DataContractAttribute]
	public class ViewCameraEffectsData {

		/// <summary>
		/// Group-wide flags that neither Reset nor Optimization changes.
		/// </summary>
		[DataMemberAttribute]
		public bool enable;
		[DataMemberAttribute]
		public bool sync;

		/// <summary>
		/// Seven entries, each with its own enable flag that Optimization checks.
		/// </summary>
		[DataMemberAttribute]
		public ViewCameraEffectsDataValue blur;
		[DataMemberAttribute]
		public ViewCameraEffectsDataValue gray;
		[DataMemberAttribute]
		public ViewCameraEffectsDataValue sepia;
		[DataMemberAttribute]
		public ViewCameraEffectsDataValue nega;
		[DataMemberAttribute]
		public ViewCameraEffectsDataValue glow;
		[DataMemberAttribute]
		public ViewCameraEffectsDataValue motionblur;
		[DataMemberAttribute]
		public ViewCameraEffectsDataValue sunshafts;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ViewCameraEffectsData () {
			enable		= false;
			sync		= false;
			blur		= new ViewCameraEffectsDataValue();
			gray		= new ViewCameraEffectsDataValue();
			sepia		= new ViewCameraEffectsDataValue();
			nega		= new ViewCameraEffectsDataValue();
			glow		= new ViewCameraEffectsDataValue();
			motionblur	= new ViewCameraEffectsDataValue();
			sunshafts	= new ViewCameraEffectsDataValue();
		}

		/// <summary>
		/// Deep copy: each of the seven entries is rebuilt rather than shared with d.
		/// </summary>
		public ViewCameraEffectsData (ViewCameraEffectsData d) {
			enable		= d.enable;
			sync		= d.sync;
			blur		= new ViewCameraEffectsDataValue(d.blur);
			gray		= new ViewCameraEffectsDataValue(d.gray);
			sepia		= new ViewCameraEffectsDataValue(d.sepia);
			nega		= new ViewCameraEffectsDataValue(d.nega);
			glow		= new ViewCameraEffectsDataValue(d.glow);
			motionblur	= new ViewCameraEffectsDataValue(d.motionblur);
			sunshafts	= new ViewCameraEffectsDataValue(d.sunshafts);
		}

		/// <summary>
		/// 数値データのリセット
		/// </summary>
		public void Reset () {
			// Replaces all seven entries with fresh defaults but leaves enable and sync as they
			// are.
			blur		= new ViewCameraEffectsDataValue();
			gray		= new ViewCameraEffectsDataValue();
			sepia		= new ViewCameraEffectsDataValue();
			nega		= new ViewCameraEffectsDataValue();
			glow		= new ViewCameraEffectsDataValue();
			motionblur	= new ViewCameraEffectsDataValue();
			sunshafts	= new ViewCameraEffectsDataValue();
		}
	}
	#endregion

	#region ViewLight
	/// <summary>
	/// Holds four light slots: direct, point and left and right spot, each a ValueData.
	/// </summary>
	[DataContractAttribute]
	public class ViewLightData {
		[DataMemberAttribute]
		public ValueData direct;
		[DataMemberAttribute]
		public ValueData point;
		[DataMemberAttribute]
		public ValueData spotL;
		[DataMemberAttribute]
		public ValueData spotR;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ViewLightData () {
			// One scratch ValueData is reused. Each slot receives a copy before the scratch is
			// replaced, so the slots never share state. The direct light takes range 100 and angle
			// 50 from Clear.
			var ptValueDefault = new ValueData();
				ptValueDefault.intensity = 0.35f;
			direct		= new ValueData(ptValueDefault);
				ptValueDefault = new ValueData();
				ptValueDefault.intensity = 0.5f;
				// The point light gets a shorter range (50) than the other slots (100).
				ptValueDefault.range = 50;
			point		= new ValueData(ptValueDefault);
				ptValueDefault = new ValueData();
				ptValueDefault.intensity = 0.5f;
				ptValueDefault.range = 100;
				ptValueDefault.angle = 40;
				// The left and right spots mirror each other: x position ±5 and y rotation ±2.9,
				// with the same height, intensity, range and angle.
				ptValueDefault.position = new Vector3Serialize(-5.0f, 4.0f, 0);
				ptValueDefault.rotation = new Vector3Serialize(2.3f,2.9f,0);
			spotL	= new ValueData(ptValueDefault);
				ptValueDefault = new ValueData();
				ptValueDefault.intensity = 0.5f;
				ptValueDefault.range = 100;
				ptValueDefault.angle = 40;
				ptValueDefault.position = new Vector3Serialize(5.0f, 4.0f, 0);
				ptValueDefault.rotation = new Vector3Serialize(2.3f, -2.9f,0);
			spotR	= new ValueData(ptValueDefault);
		}

		/// <summary>
		/// Each slot is copied through ValueData's copy constructor, so d's lights are not shared.
		/// </summary>
		public ViewLightData (ViewLightData d) {
			direct	= new ValueData(d.direct);
			point	= new ValueData(d.point);
			spotL	= new ValueData(d.spotL);
			spotR	= new ValueData(d.spotR);
		}

		/// <summary>
		/// ライトステータス
		/// </summary>
		[DataContractAttribute]
		public class ValueData {
			[DataMemberAttribute]
			public bool enable;
			[DataMemberAttribute]
			public float intensity;
			[DataMemberAttribute]
			public float range;
			[DataMemberAttribute]
			public float angle;
			[DataMemberAttribute]
			public Vector3Serialize position;
			[DataMemberAttribute]
			public Vector3Serialize rotation;
			[DataMemberAttribute]
			public ColorSerializer color;
			[DataMemberAttribute]
			public MoveData move;

			/// <summary>
			/// Defaults come from Clear: intensity 5, range 100, angle 50, disabled, and no move.
			/// </summary>
			public ValueData () { Clear(); }
			/// <summary>
			/// Copies the given vectors; range and angle take fixed values 100 and 50, and move
			/// stays null.
			/// </summary>
			public ValueData (float i, Vector3Serialize v, Vector3Serialize r) {
				enable = false;
				intensity = i; range = 100; angle = 50;
				position =  new Vector3Serialize(v);
				rotation = new Vector3Serialize(r);
				color = new ColorSerializer();
				move = null;
			}

			public ValueData (ValueData d) {
				enable = d.enable;
				intensity = d.intensity; range = d.range; angle = d.angle;
				position =  new Vector3Serialize(d.position);
				rotation = new Vector3Serialize(d.rotation);
				color = new ColorSerializer(d.color);
				// A null move is replaced by a default MoveData, so copies always have one. This
				// is why ViewLightData's default lights have a move even though ValueData() leaves
				// it null.
				move = new MoveData(d.move == null ? new MoveData(): d.move);
			}

			public void Clear () {
				enable = false;
				intensity = 5; range = 100; angle = 50;
				position = new Vector3Serialize();
				rotation = new Vector3Serialize();
				color = new ColorSerializer();
				move = null;
			}
		}

		/// <summary>
		/// ライトステータス
		/// </summary>
		[DataContractAttribute]
		public class MoveData {
			/// <summary>
			/// Target values for a light (position, rotation, color, intensity, range, angle) plus
			/// timing and loop settings.
			/// </summary>
			[DataMemberAttribute]
			public Vector3Serialize position;
			[DataMemberAttribute]
			public Vector3Serialize rotation;
			[DataMemberAttribute]
			public ColorSerializer color;

			[DataMemberAttribute]
			public float intensity;
			[DataMemberAttribute]
			public float range;
			[DataMemberAttribute]
			public float angle;

			[DataMemberAttribute]
			public int moveMode;
			[DataMemberAttribute]
			public float moveTime;
			[DataMemberAttribute]
			public float moveDelay;
			[DataMemberAttribute]
			public int moveLoop;
			[DataMemberAttribute]
			public bool moveNext;

			public MoveData () { Clear(); }
			/// <summary>
			/// Vectors and color are rebuilt, so the copy does not share them with d.
			/// </summary>
			public MoveData (MoveData d) {
				position = new Vector3Serialize(d.position);
				rotation = new Vector3Serialize(d.rotation);
				color = new ColorSerializer(d.color);

				intensity = d.intensity; range = d.range; angle = d.angle;
				moveMode = d.moveMode; moveTime = d.moveTime; moveDelay = d.moveDelay; moveLoop = d.moveLoop; moveNext = d.moveNext;
			}

			public void Clear () {
				position = new Vector3Serialize();
				rotation = new Vector3Serialize();
				color = new ColorSerializer();

				// Intensity resets to 0 here, unlike ValueData.Clear, which uses 5.
				intensity = 0; range = 100; angle = 50;
				moveMode = 0; moveTime = 0; moveDelay = 0; moveLoop = 0; moveNext = false;
			}
		}
	}
	#endregion

	#region ViewAnime - Display Control Options Data
	/// <summary>
	/// ViewAnime - Display Control Options Data
	/// </summary>
	[DataContractAttribute]
	public class ViewAnimeData {
		/// <summary>
		/// Three animation names, each with a loop flag, plus a shared wait count.
		/// </summary>
		[DataMemberAttribute]
		public string camera_anime;
		[DataMemberAttribute]
		public string bg_anime;
		[DataMemberAttribute]
		public string sprite_anime;

		[DataMemberAttribute]
		public bool camera_anime_loop;
		[DataMemberAttribute]
		public bool bg_anime_loop;
		[DataMemberAttribute]
		public bool sprite_anime_loop;

		[DataMemberAttribute]
		public int anime_wait;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ViewAnimeData () {
			// Empty names, no looping and a wait of 0.
			camera_anime	= string.Empty;
			bg_anime		= string.Empty;
			sprite_anime	= string.Empty;
			camera_anime_loop = false;
			bg_anime_loop	= false;
			sprite_anime_loop = false;
			anime_wait		= 0;
		}

		/// <summary>
		/// Every field is a string, bool or int, so plain assignment already gives an independent
		/// copy.
		/// </summary>
		public ViewAnimeData (ViewAnimeData d) {
			camera_anime	= d.camera_anime;
			bg_anime		= d.bg_anime;
			sprite_anime	= d.sprite_anime;
			camera_anime_loop = d.camera_anime_loop;
			bg_anime_loop	= d.bg_anime_loop;
			sprite_anime_loop = d.sprite_anime_loop;
			anime_wait		= d.anime_wait;
		}
	}
	#endregion

	#region ViewCallbackEvent - CallbackEvent Data
	/// <summary>
	/// ViewCallbackEvent - CallbackEvent Data
	/// </summary>
	[DataContractAttribute]
	public class ViewCallbackEventData {
		/// <summary>
		/// Describes one callback: a function name, option strings, a return flag, label strings
		/// and a test mode.
		/// </summary>
		[DataMemberAttribute]
		public string func;
		[DataMemberAttribute]
		public List<string> option;
		[DataMemberAttribute]
		public bool returnType;
		[DataMemberAttribute]
		public List<string> label;
		[DataMemberAttribute]
		public int testMode;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ViewCallbackEventData () {
			func = string.Empty;
			option	= new List<string>();
			returnType = false;
			label	= new List<string>();
			// testMode starts at -1; the copy constructor keeps whatever value d holds.
			testMode = -1;
		}

		public ViewCallbackEventData (ViewCallbackEventData d) {
			func = d.func;
			// New lists, so adding to or removing from the copy's lists leaves d's lists
			// unchanged. The List constructor throws if d.option or d.label is null.
			option	= new List<string>(d.option);
			returnType	= d.returnType;
			label	= new List<string>(d.label);
			testMode	= d.testMode;
		}
	}
	#endregion
}
