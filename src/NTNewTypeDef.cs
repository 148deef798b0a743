/// <summary>
/// Holds one shared constant. With RATE 1000, a stored value of 1500 stands for 1.5.
/// </summary>
public class NTNewTypeDef
{
    //（ＡＲＲＯＷ倍率設定項目）この値でファイルの中に分数にして設定
    public static readonly int RATE = 1000;
}
