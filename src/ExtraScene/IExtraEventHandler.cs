using System.Collections.Generic;

namespace ExtraScene
{
    /// <summary>
    /// ExtraEventHandler の一覧に項目 (CG・イベント・全体) ごとのボタンデータを渡す
    /// </summary>
    public interface IExtraEventHandler
    {
        /// <summary>
        /// nx 番目のボタンデータ (未解放なら view = false)
        /// </summary>
        ButtonDatas GetButtonDatas(int nx, List<DataSet.ExtraDataSet> dat);
    }
}
