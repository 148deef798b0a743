namespace CoreSystem.AdvSystem
{
    /// <summary>
    /// ADVの動作モード (AdvDataControlUser.advMode)
    /// </summary>
    public enum AdvMode
    {
        /// <summary> 通常 (スキップ・オート・ジャンプの操作を受け付ける) </summary>
        None = 0,
        /// <summary> 通常 (None と同じ) </summary>
        normal = None,
        /// <summary> 流し読み (UIはロック) </summary>
        flow,
        /// <summary> UIを出さない </summary>
        locked,
        /// <summary> 簡易表示 (背景の固定イメージなし) </summary>
        simple,
    }

    /// <summary>
    /// ADVステージの処理状態 (AdvDataControlUser.stageStatus)
    /// </summary>
    public enum AdvStageStatus
    {
        /// <summary> 開始前 </summary>
        start,
        /// <summary> 表示データの確認中 </summary>
        CheckDrawViewData,
        /// <summary> 表示データの設定中 </summary>
        SetViewDataStage,
        /// <summary> テキスト表示中 </summary>
        execViewTxt,
        /// <summary> 選択肢表示中 </summary>
        execViewSelector,
        /// <summary> アニメーション再生中 </summary>
        execAnimePlay,
        /// <summary> ムービー再生中 </summary>
        execMovePlay,
        /// <summary> サウンド再生中 </summary>
        execSoundPlay,
        /// <summary> シーン遷移中 </summary>
        execTransScene,
        /// <summary> スクリーンショット中 </summary>
        snapScreen,
        /// <summary> クリック待ち </summary>
        clickWaits,
        /// <summary> クリックで送り中 </summary>
        clickSkip,
        /// <summary> シーンスキップ中 </summary>
        sceneSkip,
    }
}
