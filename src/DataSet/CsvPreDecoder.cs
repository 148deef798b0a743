using System;

namespace DataSet {
    /// <summary>
    /// Class-level marker; the parameterless form leaves target as an empty string rather than
    /// null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CsvPreDecoderEventAttribute : Attribute {
        /// <summary>
        /// 対象
        /// </summary>
        public string   target;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public CsvPreDecoderEventAttribute() {
            target = string.Empty;
        }
        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="t">対象</param>
        public CsvPreDecoderEventAttribute(string t) {
            target = t;
        }
    }


    /// <summary>
    /// Same shape as the pre-decoder attribute; target is a public field, so it can also be set as
    /// a named argument.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CsvPostDecoderEventAttribute : Attribute {
        /// <summary>
        /// 対象
        /// </summary>
        public string   target;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public CsvPostDecoderEventAttribute() {
            target = string.Empty;
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="t">対象</param>
        public CsvPostDecoderEventAttribute(string t) {
            target = t;
        }
    }

    /// <summary>
    /// Subclasses implement OnProcess. Input and result are untyped object, so callers must cast
    /// the result.
    /// </summary>
    public abstract class CsvPrePostProcessBass {

        /// <summary>
        /// 対象
        /// </summary>
        public string   target;

        /// <summary>
        /// キャスト処理.
        /// </summary>
        /// <param name="obj">結果</param>
        public abstract object OnProcess(object obj);

    }
}
