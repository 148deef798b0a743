//*********************************************************************
//stringクラスの独自拡張 (フラグ文字列)
//*********************************************************************

public static partial class MyStringExtensions
{
    //フラグ文字列("0101...")の指定位置が'1'かどうか
    public static bool IsBools(this string st, int index)
    {
        // A null or empty string or an out-of-range index gives false instead of throwing. Only
        // '1' counts as set, so "0101" at index 1 is true.
        return !string.IsNullOrEmpty(st) && index >= 0 && index < st.Length && st[index] == '1';
    }
}
