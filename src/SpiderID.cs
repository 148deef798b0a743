/// <summary>
/// Spider variation (mesh / exploded mesh / material index 0..6). RPGSpiderControl.SpiderSwap cycles through them.
/// </summary>
public enum SpiderID {
    /// <summary>
    /// Values 0 to 6 follow declaration order; reordering shifts every later index.
    /// </summary>
    _1,
    _2,
    _3,
    _4,
    _5,
    _6,
    _7
}
