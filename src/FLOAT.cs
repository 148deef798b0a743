/*
 * Wraps a float in a reference type that snaps values to the nearest multiple of
 * 1/NTNewTypeDef.RATE in several places: converting in or out, displaying, Pow, and comparing
 * against float or double arguments. Most of this rounding uses Unity's Mathf in float precision.
 * The constructors and the arithmetic, increment and relational operators keep the stored float as
 * it is, so rounding error can build up over a chain of operations until the value is converted or
 * shown. Equals and CompareTo pick a branch from the argument's runtime type name and throw
 * ArgumentException for null or any type they do not list.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FLOAT :  System.IComparable
{
    //*********************************************************
    //膨大な数のデータ表示における端数処理に悩まされる問題!!
    //特に、数値が大きい場合に、
    //値が何で、値が何でなんだ？値が何なんだとかとかとかが難しい。
    //この「FLOAT.cs」、「DOUBLE.cs」では、
    //端数が多い場合に、小数第○位までに強制的に統一する　をクラス内で行う。
    //※数値代入時（暗黙的変換）、表示時、比較時
    //※データ抜き出しの型変換時に、大部分実施
    //*********************************************************

    private float val;


    //*********************************************************
    //コンストラクタ
    //*********************************************************
    public FLOAT()
    {
        val = 0f;
    }

    public FLOAT(float dat)
    {
        // Stores dat unrounded, unlike the implicit conversion, so new FLOAT(x) and a FLOAT
        // assigned from x may differ.
        val = dat;
    }

    public FLOAT(FLOAT dat)
    {
        // Copies the value into a separate instance; null throws NullReferenceException.
        val = dat.val;
    }

    //演算子
    //加算
    public static FLOAT operator +(FLOAT a, FLOAT b)
    {
        // Operates on raw floats with no rounding, so error accumulates in float precision; a null
        // operand throws NullReferenceException.
        return (new FLOAT(a.val + b.val));
    }

    //減算
    public static FLOAT operator -(FLOAT a, FLOAT b)
    {
        return (new FLOAT(a.val - b.val));
    }

    //乗算
    public static FLOAT operator *(FLOAT a, FLOAT b)
    {
        return (new FLOAT(a.val * b.val));
    }

    //商
    public static FLOAT operator /(FLOAT a, FLOAT b)
    {
        // Division by zero gives infinity or NaN under IEEE float rules rather than an exception.
        return (new FLOAT(a.val / b.val));
    }

    //等号
    public static bool operator ==(FLOAT a, FLOAT b)
    {
        if ((object)a == null || (object)b == null)
        {
            // When either side is null the result is true only if both are.
            return (object)a == (object)b;
        }

        // 参照が同じならtrue
        if (System.Object.ReferenceEquals(a, b))
        {
            return true;
        }

        // 値が同じならtrue
        return a.val == b.val;
    }

    //不等号
    public static bool operator !=(FLOAT a, FLOAT b)
    {
        return !(a == b);
    }

    //大小関係
    public static bool operator >(FLOAT a, FLOAT b)
    {
        // Compares unrounded stored values; a null operand throws NullReferenceException.
        return (a.val > b.val);
    }

    public static bool operator <(FLOAT a, FLOAT b)
    {
        return (a.val < b.val);
    }

    public static bool operator >=(FLOAT a, FLOAT b)
    {
        return (a.val >= b.val);
    }

    public static bool operator <=(FLOAT a, FLOAT b)
    {
        return (a.val <= b.val);
    }

    //float型と演算した場合の演算子
    //加算
    public static FLOAT operator +(FLOAT a, float b)
    {
        return (new FLOAT(a.val + b));
    }

    //減算
    public static FLOAT operator -(FLOAT a, float b)
    {
        return (new FLOAT(a.val - b));
    }

    //乗算
    public static FLOAT operator *(FLOAT a, float b)
    {
        return (new FLOAT(a.val * b));
    }

    //商
    public static FLOAT operator /(FLOAT a, float b)
    {
        return (new FLOAT(a.val / b));
    }

    //等号
    public static bool operator ==(FLOAT a, float b)
    {
        // The float argument boxed to object is never null, so this returns false only for a null
        // FLOAT.
        if ((object)a == null || (object)b == null)
        {
            return false;
        }

        // 参照が同じならtrue
        if (System.Object.ReferenceEquals(a, b))
        {
            return true;
        }

        // 値が同じならtrue
        return a.val == b;
    }

    //不等号
    public static bool operator !=(FLOAT a, float b)
    {
        // Reads a.val directly, so a null FLOAT throws here where == returns false.
        return (a.val != b);
    }

    //大小関係
    public static bool operator >(FLOAT a, float b)
    {
        return (a.val > b);
    }

    public static bool operator <(FLOAT a, float b)
    {
        return (a.val < b);
    }

    public static bool operator >=(FLOAT a, float b)
    {
        return (a.val >= b);
    }

    public static bool operator <=(FLOAT a, float b)
    {
        return (a.val <= b);
    }

    //等号
    public override bool Equals(object obj)
    {
        bool b = false;
        bool c = false;

        if (obj == null)
        {

            c = true;
        }
        else
        {

            // Selects a branch by runtime type name; FLOAT matches by its bare name, as
            // GetType().ToString() gives it for a type outside any namespace.
            switch (obj.GetType().ToString())
            {

                case "System.Int16":
                    // Integer arguments are compared exactly against the unrounded stored float.
                    b = val == ((short)obj);
                    break;
                case "System.Int32":
                    b = val == ((int)obj);
                    break;
                case "System.Int64":
                    b = val == ((long)obj);
                    break;
                case "System.Single":
                    // Only the argument is rounded, so a stored value with extra digits can fail
                    // to match an argument it displays the same as.
                    float dat = Mathf.Round((float)obj * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;
                    b = val == dat;
                    break;
                case "System.Double":
                    // The double is narrowed to float before scaling, so rounding happens in float
                    // precision and digits beyond float are lost first.
                    float dat2 = Mathf.Round((float)(double)obj * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;
                    b = val == dat2;
                    break;
                case "FLOAT":
                    // A raw comparison, consistent with the == operator.
                    b = val == ((FLOAT)obj).val;

                    break;
                default:
                    c = true;
                    break;
            }

        }

        if (c)
        {
            // Reached for null and for any type without a case, including DOUBLE.
            throw new ArgumentException("別の型とは比較できません。", "obj");
        }

        return b;
    }

    public override int GetHashCode()
    {
        // Values with equal stored floats hash alike; values that round to the same multiple of
        // 1/RATE share a hash.
        return ((int)Mathf.Round(val * NTNewTypeDef.RATE));
    }

    //等価比較演算子 CompareTo
    //自分が小さいなら-1、大きいなら1、等しければ0を返す
    public int CompareTo(object obj)
    {
        int a = 0;
        bool c = false;

        if (obj == null)
        {
            c = true;
        }
        else
        {

            switch (obj.GetType().ToString())
            {

                case "System.Int16":
                    // Integers are converted to float, so long values beyond float precision
                    // compare approximately.
                    a = this.val.CompareTo((float)((short)obj));
                    break;
                case "System.Int32":
                    a = this.val.CompareTo((float)((int)obj));
                    break;
                case "System.Int64":
                    a = this.val.CompareTo((float)((long)obj));
                    break;
                case "System.Single":
                    float dat = Mathf.Round((float)obj * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;

                    a = this.val.CompareTo(dat);
                    break;
                case "System.Double":
                    // Narrows to float, then rounds, as Equals does, so the two methods agree on
                    // which doubles match.
                    float dat2 = Mathf.Round((float)(double)obj * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;

                    a = this.val.CompareTo(dat2);
                    break;
                case "FLOAT":
                    // A raw float comparison, so NaN sorts below every number.
                    a = this.val.CompareTo(((FLOAT)obj).val);
                    break;
                default:
                    c = true;
                    break;
            }

        }

        if (c)
        {
            throw new ArgumentException("別の型とは比較できません。", "obj");
        }

        return a;
    }


    //単項演算子
    public static FLOAT operator ++(FLOAT dat)
    {
        // Produces a new object; x++ rebinds x, and other references still see the old value.
        return (new FLOAT(dat.val + 1));
    }

    public static FLOAT operator --(FLOAT dat)
    {
        return (new FLOAT(dat.val - 1));
    }


    //表示するときの記述法
    public override string ToString()
    {
        // Mathf.Round sends values ending in .5 to the even neighbour, so an exact midpoint
        // between two multiples of 1/RATE rounds to the even scaled value.
        float dat = Mathf.Round(val * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;
        return (dat.ToString());
    }


    //型変換
    //暗黙的変換
    public static implicit operator FLOAT(float dat)
    {
        // Assignments from a float come through here and are stored already snapped to the grid.
        float dat2 = Mathf.Round(dat * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;
        return (new FLOAT(dat2));
    }

    public static implicit operator FLOAT(double dat)
    {

        // Rounds in double precision and narrows only afterwards, so the stored float is the
        // nearest float to the rounded value.
        double dat2 = (Math.Round(dat * NTNewTypeDef.RATE) / NTNewTypeDef.RATE);
        return (new FLOAT((float)dat2));
    }

    //明示的変換
    public static explicit operator float(FLOAT dat)
    {

        // Rounds again on the way out, so values left unrounded by arithmetic are snapped when
        // extracted.
        float dat2 = Mathf.Round(dat.val * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;
        return (dat2);
    }

    //数学演算
    //平方根
    public float Sqrt
    {
        // Not rounded; a negative stored value gives NaN.
        get { return Mathf.Sqrt(this.val); }
    }
    //累乗
    public float Pow(FLOAT dat)
    {
        // Raises the raw values and rounds only the result.
        float dat2 = Mathf.Round(Mathf.Pow(this.val, dat.val) * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;
        return (dat2);
    }
    public float Pow(float dat)
    {
        float dat2 = Mathf.Round(Mathf.Pow(this.val, dat) * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;
        return (dat2);
    }
    //符号
    public float Sign
    {
        // Mathf.Sign returns 1 for zero as well as for positive values, unlike Math.Sign in
        // DOUBLE, which returns 0.
        get { return Mathf.Sign(this.val); }
    }
    //自然対数
    public float Log
    {
        // Not rounded; zero gives negative infinity and a negative value gives NaN.
        get { return Mathf.Log(this.val); }
    }
}
