namespace BattleSystem.Selnevex
{
    /// <summary>
    /// ユニットのガイドビーコン番号 (UnitMotionControl.guideBeacons の並び)
    /// パーティクルの発射・着弾・オーラ位置やパネル表示位置の指定に使う
    /// </summary>
    public enum Beacon
    {
        /// <summary>
        /// Values are indexes into the guideBeacons list, so renumbering or reordering moves
        /// effects to different points.
        /// </summary>
        Main = 0,       // 足元 (ユニットの基準位置)
        Center = 1,     // 胴体 (軌道の向かう先)
        Head = 2,       // 頭上 (ターゲットマーク)
        Foot = 3,
        Front = 4,
        Hit = 5,        // 被弾位置 (スプライトの大きさで変わる)
        Fire = 6,       // 射撃・レーザーの発射位置
        Panel = 7,      // スキルパネル
        Damage = 8,     // ダメージ表示
        Sub = 9,        // 追加ダメージ表示
        Total = 10,     // 合計ダメージ表示
        Meteor = 11,    // 爆撃の落下開始位置
        Landing = 12,   // 複数レーザーの着弾位置
    }
}
