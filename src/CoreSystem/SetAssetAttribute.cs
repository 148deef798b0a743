using System;

namespace CoreSystem {
	/// <summary>
	/// Fields only. The path is kept exactly as given.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class SetAssetAttribute : Attribute {
        private string       m_path;    // 取得パス
        public SetAssetAttribute (string obj) {
            m_path = obj;
        }
        public string path { get { return m_path; } }
    }
}
