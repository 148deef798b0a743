/*
 * Field-only attribute that stores the given asset path strings unchanged and returns them through
 * path.
 */
using System;
using UnityEngine.Assertions;

namespace CoreSystem {
	[AttributeUsage(AttributeTargets.Field)]
	public class SetAssetsAttribute : Attribute {
        private string[]     m_path;    // 取得パス配列
        public SetAssetsAttribute (params string[] obj) {
            m_path = obj;
        }
        public string[] path { get { return m_path; } }
    }
}
