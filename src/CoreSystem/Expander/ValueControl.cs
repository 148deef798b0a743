/*
 * Shows up to two numbers in TextMeshPro labels. Setting value1 either redraws at once or, when a
 * count time is set and the component is active, stores the gap between the shown and the new
 * value in aniCount, which Update shrinks each frame at a fixed rate until the display reaches the
 * target. The other setters store their field and call drawValue, which clamps, floors and formats
 * the values through m_fix.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace CoreSystem.Expander
{
	/* 数値表示の基底、value1/value2 と最小最大を持ち drawValue で表示する */
	public class ValueControl : MonoBehaviour
	{
		// 数値の書式
		public enum NumberMode
		{
			none,		// そのまま
			comma,		// 3桁区切り
			sign,		// 符号付き
		}

		[SerializeField] protected TextMeshProUGUI m_TextTarget = null;
		[SerializeField] protected TextMeshProUGUI m_TextTarget2 = null;
		[SerializeField] protected TextMeshProUGUI m_label = null;
		[SerializeField] protected Image m_targetImage = null;

		[SerializeField] protected string m_fix = "{0}";
		[SerializeField] protected string m_fix2 = "{0}";
		[SerializeField] protected NumberMode m_mode = NumberMode.none;
		[SerializeField] protected NumberMode m_mode2 = NumberMode.none;
		[SerializeField] protected string m_text = string.Empty;
		protected string m_textover = string.Empty;

		[SerializeField] protected double m_value1 = 0;
		[SerializeField] protected double m_min1 = 0;
		[SerializeField] protected double m_max1 = 0;
		[SerializeField] protected double m_value2 = 0;
		[SerializeField] protected double m_min2 = 0;
		[SerializeField] protected double m_max2 = 0;

		// 0の時は表示しない
		[SerializeField] protected bool m_zeroNone = false;
		// 表示を+1する (0始まりの番号用)
		[SerializeField] protected bool plusOne = false;

		// カウントアップ演出 (秒)、0なら即時
		[SerializeField] protected float m_countTime = 0f;
		// 表示上の残り差分、表示値は m_value1 - aniCount
		protected double aniCount = 0;
		/// <summary>
		/// Units per second that Update subtracts from aniCount; it carries the sign of the gap, so
		/// the display can count down as well as up.
		/// </summary>
		private double _aniStep = 0;

		//=========================================================================
		public double value1 { get { return m_value1; } set { SetValue1(value); } }
		public double min1 { get { return m_min1; } set { m_min1 = value; drawValue(); } }
		public double max1 { get { return m_max1; } set { m_max1 = value; drawValue(); } }
		public double value2 { get { return m_value2; } set { m_value2 = value; drawValue(); } }
		public double min2 { get { return m_min2; } set { m_min2 = value; drawValue(); } }
		public double max2 { get { return m_max2; } set { m_max2 = value; drawValue(); } }

		public string text { get { return m_text; } set { m_text = value ?? string.Empty; drawValue(); } }
		public string textover { get { return m_textover; } set { m_textover = value ?? string.Empty; drawValue(); } }

		public string label
		{
			get { return m_label != null ? m_label.text : string.Empty; }
			set { if (m_label != null) { m_label.text = value; } }
		}

		public Color color
		{
			get { return m_TextTarget != null ? m_TextTarget.color : Color.white; }
			set
			{
				if (m_TextTarget != null) { m_TextTarget.color = value; }
				if (m_TextTarget2 != null) { m_TextTarget2.color = value; }
			}
		}

		public TextMeshProUGUI TextTarget { get { return m_TextTarget; } }
		public Image targetImage { get { return m_targetImage; } }

		//=========================================================================
		protected virtual void Start()
		{
			drawValue();
		}

		//=========================================================================
		protected virtual void Update()
		{
			if (aniCount == 0)
			{
				return;
			}
			// 差分を0に近づける
			var step = _aniStep * Time.deltaTime;
			// Snaps to the target once the remaining gap is no larger than one frame's step, so
			// aniCount never crosses zero; e.g. a gap of 3 with a step of 5 ends the count this
			// frame.
			if (step == 0 || System.Math.Abs(aniCount) <= System.Math.Abs(step))
			{
				aniCount = 0;
			}
			else
			{
				aniCount -= step;
			}
			drawValue();
		}

		//=========================================================================
		public void SetActive(bool b)
		{
			gameObject.SetActive(b);
		}

		//=========================================================================
		public void Set(double v1, double max)
		{
			m_max1 = max;
			SetValue1(v1);
		}

		//=========================================================================
		// 値を入れる、カウントアップ時間があれば前の表示値から数える
		public void SetValue1(double v)
		{
			// The value on screen is read before m_value1 changes, so a value set mid-count starts
			// from what is shown; e.g. target 100 with 40 left shows 60, and setting 200 makes
			// aniCount 140.
			var shown = m_value1 - aniCount;
			m_value1 = v;
			aniCount = 0;
			// Inactive objects get no Update calls, so they take the new value at once without
			// counting.
			if (m_countTime > 0f && isActiveAndEnabled)
			{
				aniCount = m_value1 - shown;
				_aniStep = aniCount / m_countTime;
			}
			drawValue();
		}

		// カウントアップを終わらせる
		public void SkipCount()
		{
			aniCount = 0;
			drawValue();
		}

		//=========================================================================
		public virtual void drawValue()
		{
			if (m_TextTarget != null)
			{
				// Format slots are {0} the shown value1 clamped, {1} max1, {2} value2 clamped, {3}
				// max2, each floored to an int.
				m_TextTarget.text = GetString(m_fix, GetInt(GetClamp(m_value1 - aniCount, m_min1, m_max1)), GetInt(m_max1), GetInt(GetClamp(m_value2, m_min2, m_max2)), GetInt(m_max2));
			}
		}

		//=========================================================================
		// 最小最大に収める、最大が0なら上限なし
		public static double GetClamp(double v, double min, double max)
		{
			// A max of 0 means no upper bound, while the lower bound always applies; e.g.
			// GetClamp(-5, 0, 0) gives 0 and GetClamp(250, 0, 0) stays 250.
			if (max != 0 && v > max) { v = max; }
			if (v < min) { v = min; }
			return v;
		}

		public static int GetInt(double v)
		{
			// Floor, not truncation: 2.9 gives 2 and -1.5 gives -2.
			return (int)System.Math.Floor(v);
		}

		//=========================================================================
		public static string GetString(string fix, params object[] v)
		{
			if (string.IsNullOrEmpty(fix))
			{
				// With no format only the first argument is shown, and with no arguments the
				// result is empty.
				return v.Length > 0 ? v[0].ToString() : string.Empty;
			}
			return string.Format(fix, v);
		}

		public static string GetStringP(string fix, int n1, int n2, NumberMode mode)
		{
			return GetString(fix, GetNumber(n1, mode), GetNumber(n2, mode));
		}

		public static string GetStringP(string fix, int n1, int n2, int n3, int n4, NumberMode mode)
		{
			return GetString(fix, GetNumber(n1, mode), GetNumber(n2, mode), GetNumber(n3, mode), GetNumber(n4, mode));
		}

		public static string GetStringP(string fix, int n1, int n2, int n3, int n4, int n5, int n6, int n7, int n8, int n9, int n10, NumberMode mode)
		{
			return GetString(fix, GetNumber(n1, mode), GetNumber(n2, mode), GetNumber(n3, mode), GetNumber(n4, mode), GetNumber(n5, mode),
				GetNumber(n6, mode), GetNumber(n7, mode), GetNumber(n8, mode), GetNumber(n9, mode), GetNumber(n10, mode));
		}

		public static string GetNumber(int n, NumberMode mode)
		{
			switch (mode)
			{
				// comma groups thousands with the current culture's separator (1234567 as
				// 1,234,567); sign prints +5 and -5 but plain 0.
				case NumberMode.comma: return n.ToString("#,0");
				case NumberMode.sign: return n.ToString("+0;-0;0");
				default: return n.ToString();
			}
		}
	}
}
