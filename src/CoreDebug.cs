/*
 * Thin wrappers over Unity's Debug.Log, two of which add rich-text color tags, plus NameOf, which
 * reads a member name from a lambda.
 */
using UnityEngine;
using System;
using System.Linq.Expressions;

public static class CoreDebug {

    /// <summary>
    /// ログ出力に見やすい。あ、追加で調べてんだろーなーってわかる
    /// </summary>
    public static void Log(string txt) {
        Debug.Log(txt);
    }

    public static void LogRed(string txt) {
        Debug.Log("<color=red>"+txt+"</color>");
    }
    public static void LogGreen(string txt) {
        Debug.Log("<color=green>"+txt+"</color>");
    }

    public static string NameOf<T>(Expression<Func<T>> e)
    {
        // The lambda body must be a member access: () => hp gives "hp", while () => hp + 1 throws
        // InvalidCastException.
        return ((MemberExpression)e.Body).Member.Name;
    }

}
