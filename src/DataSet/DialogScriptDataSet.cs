/*
 * Stores one serialisable dialog script index, and pairs it with a loader type that binds it to
 * the generic LDDataSetBase.
 */
using System.Runtime.Serialization;

namespace DataSet
{

    /// <summary>
    ///  ロード用クラス（固有クラス）
    ///  1.LDクラスを継承します
    /// </summary>
    public class LDDialogScriptDataSet : LDDataSetBase<LDDialogScriptDataSet, DialogScriptDataSet>
    {
        public LDDialogScriptDataSet()
        {

        }

    }

    /// <summary>
    /// 保存するデータのクラス
    ///  1.データを保存する場合はDataContractを付けて下さい。
    ///  2.Dataクラスは固有に任意のメソッドを作成出来ます。定数やプロパティ等の宣言は不可
    /// </summary>
    [DataContract]
    public class DialogScriptDataSet : DataSetBase
    {

        /// <summary>
        /// This is the only DataMember, so it is the only value DataContract serialisation writes.
        /// It starts at 0.
        /// </summary>
        [DataMember]
        public int index;


        public DialogScriptDataSet()
        {
            this.index = 0;

        }

        public DialogScriptDataSet(DialogScriptDataSet dat)
        {
            // Delegates to Set, so a null source throws NullReferenceException.
            Set(dat);
        }

        /// <summary>
        /// コピーする時に使います
        /// </summary>
        /// <param name="dat"></param>
        public void Set(DialogScriptDataSet dat)
        {
            this.index = dat.index;
        }
    }
}
