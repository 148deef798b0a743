/*
 * Field-only attribute holding a path, a count and a force flag; four constructors cover each
 * combination, with count defaulting to 0 and force to false.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace CoreSystem {

	/// <summary>
	/// AllowMultiple stays at its default of false, so each field can carry at most one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SetComponentAttribute : Attribute
	{
		private string			m_path;		// パス
		private int				m_count;		// 該当数
		private bool			m_force;		// 強制強制

		// コンストラクタ
		public SetComponentAttribute(string p) {
			m_path	= p;
			m_count	= 0;
			m_force = false;
		}
		// コンストラクタ
		public SetComponentAttribute(string p, bool f) {
			m_path	= p;
			m_count	= 0;
			m_force = f;
		}
		// コンストラクタ
		public SetComponentAttribute(string p, int c) {
			m_path	= p;
			m_count	= c;
			m_force = false;
		}
		// コンストラクタ
		public SetComponentAttribute(string p, int c, bool f) {
			m_path	= p;
			m_count	= c;
			m_force = f;
		}

		public string path { get { return m_path; } }			// パス
		public int count { get { return m_count; } }		// 該当数
		public bool force { get { return m_force; } }			// 強制

    }
}
