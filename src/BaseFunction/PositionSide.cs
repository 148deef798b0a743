namespace CoreSystem
{
    /// <summary>
    /// ナビゲーションを設定する方向
    /// </summary>
    public enum PositionSide
    {
        Up = 0,
        Down,
        Left,
        Right,
    }
}
