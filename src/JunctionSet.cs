/// <summary>
/// \~english
/// \~japanese 機能ハブ生成
/// </summary>
public class JunctionSet
{
    public static JunctionSet Instance { get; private set; }

    /// <summary>
    /// Each call replaces Instance with a new JunctionSet, whose constructor creates a fresh
    /// StatusJunction.
    /// </summary>
    public static void Initialize()
    {
        Instance = new JunctionSet();
    }

    public FunctionSets.StatusJunction status { get; private set; }

    public JunctionSet()
    {
        status = new FunctionSets.StatusJunction();
    }
}
