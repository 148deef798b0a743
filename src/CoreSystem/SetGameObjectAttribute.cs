/*
 * Field-only attribute holding a node path and an optional type name for lookup.
 */
using System;
using UnityEngine;

namespace CoreSystem {

	[AttributeUsage(AttributeTargets.Field)]
	public class SetGameObjectAttribute : Attribute {

        private string m_path;      // 取得パス
        private string m_type;      // 一覧で検索するためのタイプ名

        /// <summary>
        /// コンストラクタ(SetGameObjectAttribute).
        /// </summary>
        /// <param name="p">nodeパス</param>
        public SetGameObjectAttribute(string p) {
            m_path      = p;
            // Without a type name the value is empty, never null, so callers test for empty.
            m_type      = string.Empty;
        }

        /// <summary>
        /// コンストラクタ(SetGameObjectAttribute).
        /// </summary>
        /// <param name="p">nodeパス</param>
        /// <param name="t">object.GetType().ToString()</param>
        public SetGameObjectAttribute(string p, string t) {
            m_path      = p;
            // object.GetType().ToString() gives the namespace-qualified name, e.g.
            // "UnityEngine.UI.Button", so t must be in that form.
            m_type      = t;
        }

        public string path { get { return m_path; } }
        public string type { get { return m_type; } }
    }


}
