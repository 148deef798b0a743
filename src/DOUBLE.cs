/*
 * Wraps a double in a reference type that snaps values to the nearest multiple of
 * 1/NTNewTypeDef.RATE in several places: the implicit conversions in, the explicit conversion out,
 * ToString, Pow, and Equals or CompareTo against a float or double argument. The constructors and
 * all arithmetic, increment and relational operators use the stored value as it is. A sum can
 * therefore hold more fraction digits than either operand until it is converted back or displayed.
 * Equals and CompareTo choose a branch from the argument's runtime type name and throw
 * ArgumentException for null or unlisted types. Every operator returns a new instance, so an
 * object other references share is never modified in place.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DOUBLE :  System.IComparable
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

    private double val;

    //*********************************************************
    //コンストラクタ
    //*********************************************************
    public DOUBLE()
    {
        val = 0d;
    }

    public DOUBLE(double dat)
    {
        // Stores dat without rounding, unlike the implicit conversion from double, so new
        // DOUBLE(x) and a DOUBLE assigned from x can hold different values.
        val = dat;
    }
    public DOUBLE(DOUBLE dat)
    {
        // Copies the value into a separate instance; a null argument throws NullReferenceException
        // at the field access.
        val = dat.val;
    }

    //演算子
    //加算
    public static DOUBLE operator +(DOUBLE a, DOUBLE b)
    {
        // Adds the raw stored values with no rounding; a null operand throws
        // NullReferenceException.
        return (new DOUBLE(a.val + b.val));
    }

    //減算
    public static DOUBLE operator -(DOUBLE a, DOUBLE b)
    {
        return (new DOUBLE(a.val - b.val));
    }

    //乗算
    public static DOUBLE operator *(DOUBLE a, DOUBLE b)
    {
        return (new DOUBLE(a.val * b.val));
    }

    //商
    public static DOUBLE operator /(DOUBLE a, DOUBLE b)
    {
        // Division by zero follows IEEE double rules and yields infinity or NaN instead of
        // throwing.
        return (new DOUBLE(a.val / b.val));
    }

    //等号
    public static bool operator ==(DOUBLE a, DOUBLE b)
    {
        // 参照が同じならtrue
        if (System.Object.ReferenceEquals(a, b))
        {
            // This also covers both operands being null, so null == null is true.
            return true;
        }

        if ((object)a == null || (object)b == null)
        {
            // Reached only when exactly one side is null.
            return false;
        }

        // 値が同じならtrue
        return a.val == b.val;
    }

    //不等号
    public static bool operator !=(DOUBLE a, DOUBLE b)
    {
        return !(a == b);
    }

    //大小関係
    public static bool operator >(DOUBLE a, DOUBLE b)
    {
        // Relational operators compare unrounded stored values, so two values that display the
        // same can still order differently here.
        return (a.val > b.val);
    }

    public static bool operator <(DOUBLE a, DOUBLE b)
    {
        return (a.val < b.val);
    }

    public static bool operator >=(DOUBLE a, DOUBLE b)
    {
        return (a.val >= b.val);
    }

    public static bool operator <=(DOUBLE a, DOUBLE b)
    {
        return (a.val <= b.val);
    }

    //double型と演算した場合の演算子
    //加算
    public static DOUBLE operator +(DOUBLE a, double b)
    {
        return (new DOUBLE(a.val + b));
    }

    //減算
    public static DOUBLE operator -(DOUBLE a, double b)
    {
        return (new DOUBLE(a.val - b));
    }

    //乗算
    public static DOUBLE operator *(DOUBLE a, double b)
    {
        return (new DOUBLE(a.val * b));
    }

    //商
    public static DOUBLE operator /(DOUBLE a, double b)
    {
        return (new DOUBLE(a.val / b));
    }

    //等号
    public static bool operator ==(DOUBLE a, double b)
    {
        // A double argument boxed to object is never null, so only a null DOUBLE gives false here.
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
    public static bool operator !=(DOUBLE a, double b)
    {
        // Reads a.val directly, so a null DOUBLE throws NullReferenceException here, while the
        // matching == returns false.
        return (a.val != b);
    }

    //大小関係
    public static bool operator >(DOUBLE a, double b)
    {
        return (a.val > b);
    }

    public static bool operator <(DOUBLE a, double b)
    {
        return (a.val < b);
    }

    public static bool operator >=(DOUBLE a, double b)
    {
        return (a.val >= b);
    }

    public static bool operator <=(DOUBLE a, double b)
    {
        return (a.val <= b);
    }

    //等号
    public override bool Equals(object obj)
    {
        bool b = false;
        bool c = false;

        // Null is rejected with an exception instead of returning false.
        if (obj == null)
        {

            c = true;
        }
        else
        {

            // Dispatches on the runtime type name; the wrapper cases match their bare names, which
            // is what GetType().ToString() gives for types outside a namespace.
            switch (obj.GetType().ToString())
            {

                case "System.Int16":
                    // Integer arguments are compared exactly with the stored value, with no
                    // rounding on either side.
                    b = val == ((short)obj);
                    break;
                case "System.Int32":
                    b = val == ((int)obj);
                    break;
                case "System.Int64":
                    b = val == ((long)obj);
                    break;
                case "System.Single":
                    // The float is rounded in float precision by Mathf.Round before it is widened,
                    // while the stored value stays unrounded.
                    float dat = Mathf.Round((float)obj * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;
                    b = val == (double)dat;
                    break;
                case "System.Double":
                    // A double argument is snapped to the 1/RATE grid first, so it can compare
                    // equal to a stored value it differs from by less than half a step.
                    double dat2 = (Math.Round((double)obj * NTNewTypeDef.RATE) / NTNewTypeDef.RATE);
                    b = val == dat2;
                    break;
                case "DOUBLE":
                    // Same raw comparison as the == operator for two DOUBLEs.
                    b = val == ((DOUBLE)obj).val;

                    break;
                case "QuaternionS":
                    // A QuaternionS argument counts as equal whatever its value.
                    b = true;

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

        return b;
    }

    public override int GetHashCode()
    {
        // Scales, rounds and truncates to int, so two DOUBLEs with the same stored value get the
        // same hash, and values that round to the same multiple collide.
        return ((int)Math.Round(val * NTNewTypeDef.RATE));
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
                    // Integers are widened to double and compared with the unrounded stored value.
                    a = this.val.CompareTo((double)((short)obj));
                    break;
                case "System.Int32":
                    a = this.val.CompareTo((double)((int)obj));
                    break;
                case "System.Int64":
                    a = this.val.CompareTo((double)((long)obj));
                    break;
                case "System.Single":
                    // The argument is rounded to the grid first, but this.val is not, so the
                    // result depends on which side carries extra digits.
                    double dat = (double)(Mathf.Round((float)obj * NTNewTypeDef.RATE) / NTNewTypeDef.RATE);

                    a = this.val.CompareTo(dat);
                    break;
                case "System.Double":
                    double dat2 = (Math.Round((double)obj * NTNewTypeDef.RATE) / NTNewTypeDef.RATE);

                    a = this.val.CompareTo(dat2);
                    break;
                case "DOUBLE":
                    // A raw comparison; a NaN stored value sorts below every other value under
                    // double.CompareTo.
                    a = this.val.CompareTo(((DOUBLE)obj).val);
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
    public static DOUBLE operator ++(DOUBLE dat)
    {
        // Returns a new object, so x++ rebinds x while other references to the old object keep the
        // old value.
        return (new DOUBLE(dat.val + 1));
    }

    public static DOUBLE operator --(DOUBLE dat)
    {
        return (new DOUBLE(dat.val - 1));
    }


    //表示するときの記述法
    public override string ToString()
    {

        // Math.Round sends exact midpoints to the even neighbour by default, so a value halfway
        // between two multiples of 1/RATE goes to the multiple whose scaled value is even.
        double dat = Math.Round(val * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;
        return (dat.ToString());
    }


    //型変換
    //暗黙的変換
    public static implicit operator DOUBLE(float dat)
    {

        // The float is widened to double before scaling, so its float representation error enters
        // the rounding.
        double dat2 = Math.Round(dat * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;

        return (new DOUBLE(dat2));
    }

    public static implicit operator DOUBLE(double dat)
    {

        // Assignments such as DOUBLE d = someDouble pass through here and are stored already
        // snapped to the grid.
        double dat2 = Math.Round(dat * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;
        return (new DOUBLE(dat2));
    }

    //明示的変換
    public static explicit operator double(DOUBLE dat)
    {

        // Rounds on the way out as well, so a value built unrounded by arithmetic or a constructor
        // comes back snapped.
        double dat2 = Math.Round(dat.val * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;

        return (dat2);
    }

    //数学演算
    //平方根
    public double Sqrt
    {
        // Not rounded; a negative stored value gives NaN.
        get { return Math.Sqrt(this.val); }
    }

    //累乗
    public double Pow(DOUBLE dat)
    {
        // The power is computed from raw values and only the result is rounded.
        double dat2 = Math.Round(Math.Pow(this.val, dat.val) * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;
        return (dat2);
    }

    public double Pow(double dat)
    {
        double dat2 = Math.Round(Math.Pow(this.val, dat) * NTNewTypeDef.RATE) / NTNewTypeDef.RATE;
        return (dat2);
    }

    //符号
    public double Sign
    {
        // Math.Sign gives -1, 0 or 1 and throws ArithmeticException for NaN.
        get { return Math.Sign(this.val); }
    }

    //自然対数
    public double Log
    {
        // Not rounded; zero gives negative infinity and a negative value gives NaN.
        get { return Math.Log(this.val); }
    }

}
