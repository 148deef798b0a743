/*
 * Names the four directions a navigation link can point: up, down, left, right.
 */
namespace CoreSystem
{
    public partial class NavigationSetters
    {
        /// <summary>
        /// ナビゲーションの向き
        /// </summary>
        public enum PositionSide
        {
            Up,
            Down,
            Left,
            Right,
        }
    }
}
