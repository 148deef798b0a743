namespace DataSet
{
    /// <summary>
    /// DataSet.DataSetDef として参照される定義情報 (本体はグローバルの DataSetDef)
    /// </summary>
    public class DataSetDef : global::DataSetDef
    {
    }
}
