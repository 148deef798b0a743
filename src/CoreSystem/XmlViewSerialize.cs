using System.Runtime.Serialization;
using UnityEngine;

namespace CoreSystem {
	#region Serializer - Unityの値をセーブデータ(JSON)に持てる形にする
	/// <summary>
	/// Vector2 の保存用
	/// </summary>
	[DataContractAttribute]
	public class Vector2Serialize {
		/// <summary>
		/// DataContract serializers write only members marked with DataMember.
		/// </summary>
		[DataMemberAttribute]
		public float x;
		[DataMemberAttribute]
		public float y;

		public Vector2Serialize () { x = 0; y = 0; }
		public Vector2Serialize (float _x, float _y) { x = _x; y = _y; }
		public Vector2Serialize (Vector2Serialize d) { x = d.x; y = d.y; }

		public Vector2 ToVector2 () { return new Vector2(x, y); }
		/// <summary>
		/// This dereferences d, so converting a null instance throws NullReferenceException.
		/// </summary>
		public static implicit operator Vector2 (Vector2Serialize d) { return d.ToVector2(); }

		/// <summary>
		/// "100x20" (区切りは x , : のどれか) の文字列から作る
		/// </summary>
		public static Vector2Serialize GetParse (string s) {
			var ret = new Vector2Serialize();
			if (string.IsNullOrEmpty(s)) return ret;
			// "100x20", "100,20" and "100:20" all give (100, 20). A single value sets only x and
			// leaves y at 0. float.Parse uses the current culture and throws on non-numeric text.
			var v = s.Split('x', ',', ':');
			ret.x = float.Parse(v[0]);
			if (v.Length > 1) ret.y = float.Parse(v[1]);
			return ret;
		}
	}

	/// <summary>
	/// Vector3 の保存用
	/// </summary>
	[DataContractAttribute]
	public class Vector3Serialize {
		[DataMemberAttribute]
		public float x;
		[DataMemberAttribute]
		public float y;
		[DataMemberAttribute]
		public float z;

		public Vector3Serialize () { x = 0; y = 0; z = 0; }
		public Vector3Serialize (float _x, float _y, float _z) { Set(_x, _y, _z); }
		public Vector3Serialize (Vector3Serialize d) { Set(d.x, d.y, d.z); }
		public Vector3Serialize (Vector3 v) { Set(v.x, v.y, v.z); }

		public void Set (float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
		public Vector3 ToVector3 () { return new Vector3(x, y, z); }
	}

	/// <summary>
	/// Color の保存用 (初期値は白)
	/// </summary>
	[DataContractAttribute]
	public class ColorSerializer {
		[DataMemberAttribute]
		public float r;
		[DataMemberAttribute]
		public float g;
		[DataMemberAttribute]
		public float b;
		[DataMemberAttribute]
		public float a;

		/// <summary>
		/// Returns a new instance on each call, so changing it never affects other users.
		/// </summary>
		public static ColorSerializer white { get { return new ColorSerializer(1, 1, 1, 1); } }

		/// <summary>
		/// The default is white (1,1,1,1), not Color's all-zero default.
		/// </summary>
		public ColorSerializer () { r = 1; g = 1; b = 1; a = 1; }
		public ColorSerializer (float _r, float _g, float _b, float _a) { r = _r; g = _g; b = _b; a = _a; }
		public ColorSerializer (ColorSerializer d) { r = d.r; g = d.g; b = d.b; a = d.a; }
		public ColorSerializer (Color c) { r = c.r; g = c.g; b = c.b; a = c.a; }

		public Color ToColor () { return new Color(r, g, b, a); }
	}

	/// <summary>
	/// Transform (ローカルの位置・回転・拡大) の保存用
	/// </summary>
	[DataContractAttribute]
	public class TransformSerializer {
		[DataMemberAttribute]
		public Vector3Serialize position;
		[DataMemberAttribute]
		public Vector3Serialize rotation;
		[DataMemberAttribute]
		public Vector3Serialize scale;

		public TransformSerializer () {
			position = new Vector3Serialize();
			rotation = new Vector3Serialize();
			// Scale defaults to 1, while position and rotation default to zero.
			scale = new Vector3Serialize(1, 1, 1);
		}
		public TransformSerializer (TransformSerializer d) {
			// This is a deep copy: each vector is a new instance, so the copy shares nothing with
			// d. A null member in d throws.
			position = new Vector3Serialize(d.position);
			rotation = new Vector3Serialize(d.rotation);
			scale = new Vector3Serialize(d.scale);
		}
		public TransformSerializer (Transform t) {
			position = new Vector3Serialize(t.localPosition);
			// Rotation is stored as local Euler angles in degrees, not as a quaternion.
			rotation = new Vector3Serialize(t.localEulerAngles);
			scale = new Vector3Serialize(t.localScale);
		}
	}
	#endregion
}
