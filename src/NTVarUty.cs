/*
 * Adds string extension methods that check a string against a list of allowed tokens, count and
 * locate substrings, and rewrite text between repeated separators. The checks strip each token
 * from a working copy in list order. They count a token's matches from how many characters
 * disappeared and treat whatever remains as invalid text. NTCheckStr reports through Debug.Log,
 * while NTCheckStrErrDisp returns its report as rich-text markup. NTCountIndexOf finds the n-th
 * non-overlapping occurrence of a token, and NTInsertCountIndexOf uses it to replace the span from
 * that occurrence up to the next one; results come back only as return values.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


//*********************************************************************
//stringクラスの独自拡張
//*********************************************************************

public static partial class MyStringExtensions
{
    //指定文字以外が含まれていないかをチェックし、問題があればログに出す
    //※複数の一致を許容する
    public static string NTCheckStr(this string st, List<string> lst)
    {
        // Passes true, so repeated matches are never reported by this overload.
        return NTCheckStr(st, lst, true);
    }

    //指定文字以外が含まれていないかをチェックし、問題があればログに出す
    //multiFlgがfalseの場合は、複数一致していた場合もログに出す
    //空文字・nullの場合は string.Empty を返す
    public static string NTCheckStr(this string st, List<string> lst, bool multiFlg)
    {
        string buffst;
        int chkflg;
        int cnt = 0;
        // buffst is the working copy tokens are stripped from; st stays intact for building the
        // report.
        buffst = st;
        if (!string.IsNullOrEmpty(st))
        {

            // Tokens are removed in list order, and a removal can join fragments into a new match:
            // with ["B", "AC"], "ABC" becomes "AC" and then empty, so it passes.
            foreach (string buff in lst)
            {
                chkflg = buffst.Length;
                // An empty token makes string.Replace throw ArgumentException, and a null token
                // throws ArgumentNullException.
                buffst = buffst.Replace(buff, string.Empty);
                if (buffst.Length < chkflg)
                {
                    // Matches = removed characters / token length; removing "ab" from "abab" drops
                    // 4 characters and counts 2.
                    cnt = cnt + (chkflg - buffst.Length) / buff.Length;
                }
                // Once everything is consumed the remaining tokens are not tried.
                if (buffst.Length == 0) { break; }
            }

            // Fails when nothing matched or when characters remain after every token has been
            // removed.
            if ((cnt == 0) || (buffst.Length > 0))
            {
                //指定文字以外の文字が混入している場合は
                //混入文字に色付け
                string buffstc;
                string buffsct = string.Empty;
                for (int i = 0; i < st.Length; i++)
                {
                    buffstc = st.Substring(i, 1);
                    // A character is marked red if it occurs anywhere in the leftover, even where
                    // it sat inside a valid token: "ABA" with ["AB"] leaves "A", so both A's turn
                    // red and B stays plain.
                    if (buffst.Length != buffst.Replace(buffstc, string.Empty).Length)
                    {
                        buffsct = buffsct + "<color=red>" + buffstc + "</color>";
                    }
                    else
                    {
                        buffsct = buffsct + buffstc;
                    }


                }

                // The color tags are Unity rich text, shown as colours in the console.
                Debug.Log("<color=yellow>！！　無効文字あり</color>  st = " + buffsct);
            }
            else if (!multiFlg)
            {
                //単一指定で複数一致していた場合
                if (cnt > 1)
                {
                    // cnt totals matches over all tokens, so "AA" with ["A"] counts 2 and is
                    // reported.
                    Debug.Log("<color=yellow>単一チェックで複数設定されていた</color>  st = " + st);
                }
            }
        }
        else
        {
            // Null and empty both come back as string.Empty, and nothing is logged.
            st = string.Empty;
        }



        // Any other input is returned unchanged; the check itself only logs.
        return st;
    }

    //チェック結果をエラー表示用の文字列にして返す
    //問題がなければ元の文字列を返す
    public static string NTCheckStrErrDisp(this string st, List<string> lst, bool multiFlg, int strcnt, bool nlFlg)
    {
        string buffst, buffstb;
        int chkflg;
        int cnt = 0;
        buffst = st;

        // Records each token that matched at least once, in list order rather than in the order it
        // occurs in st.
        List<string> listst = new List<string>();

        if (!string.IsNullOrEmpty(st))
        {

            foreach (string buff in lst)
            {
                chkflg = buffst.Length;
                buffst = buffst.Replace(buff, string.Empty);
                if (buffst.Length < chkflg)
                {
                    cnt = cnt + (chkflg - buffst.Length) / buff.Length;
                    listst.Add(buff);
                }
                if (buffst.Length == 0) { break; }
            }

            // The three error branches exclude each other and are tried in this order: leftover
            // characters, several matches in single mode, then more matches than strcnt.
            if ((cnt == 0) || (buffst.Length > 0))
            {
                //指定文字以外の文字が混入している場合は
                //混入文字に色付け
                string buffstc;
                string buffsct = string.Empty;
                for (int i = 0; i < st.Length; i++)
                {
                    buffstc = st.Substring(i, 1);
                    if (buffst.Length != buffst.Replace(buffstc, string.Empty).Length)
                    {
                        buffsct = buffsct + "<color=red>" + buffstc + "</color>";
                    }
                    else
                    {
                        buffsct = buffsct + buffstc;
                    }


                }

                // Same red marking as NTCheckStr, but the text is returned instead of logged.
                st = "<color=yellow>無効文字あり</color>  st = " + buffsct;
            }
            else if (!multiFlg && cnt > 1)
            {
                //単一指定で複数一致していた場合
                buffst = st.Substring(listst[0].Length);
                // Splits st at the length of the first matched list token, counted from the start
                // of st: with ["A", "B"] and "BA" both tokens match, giving "B" plain and "A" red.
                buffstb = st.Substring(0, listst[0].Length);
                buffstb = buffstb + "<color=red>" + buffst + "</color>";


                st = "<color=yellow>単一チェックで複数設定されていた</color>  st = " + buffstb;
            }
            else if (strcnt > 0 && cnt > strcnt)
            {
                //指定数を超えて一致していた場合
                buffst = st.Substring(strcnt);
                // strcnt limits matches, but the split is by characters: "AAAA" with ["A"] and
                // strcnt 2 gives 4 matches, so "AA" stays plain and the last "AA" turns red.
                buffstb = st.Substring(0, strcnt);
                buffstb = buffstb + "<color=red>" + buffst + "</color>";


                st = "<color=yellow>指定文字数 " + strcnt + " をオーバーしている</color>　st = " + buffstb;
            }
        }
        else
        {
            // With nlFlg true, a null or empty input is returned as it is, so null can come back.
            if (!nlFlg)
            {
                st = "<color=yellow>文字が設定されていません</color>";
            }
        }

        // A string that passes every check is returned unchanged.
        return st;
    }



    //*********************************************************
    //文字のサーチ
    //いずれかの文字が含まれていればtrue
    public static bool NTCompareStr(this string st, params string[] args)
    {
        bool flg = false;


        // Stops at the first argument that is found; null or empty arguments count 0 in NTCountStr
        // and never match.
        foreach (var str in args)
        {
            if (NTCountStr(st, (str)) > 0)
            {
                flg = true;
                break;
            }

        }

        return flg;
    }

    //指定文字を除去して減った文字数を返す
    //なかった場合は0を返す
    public static int NTCountStr(this string st, string cst)
    {


        var cnt = 0;
        //ちなみに文字列の元をとっておくこと
        var buffst = st;

        // A null or empty value on either side yields 0.
        if (st != null && st != string.Empty && cst != null && cst != string.Empty)
        {
            //string代入は参照渡しではないので値渡しになります。
            cnt = (st.Length - buffst.Replace(cst, string.Empty).Length);

        }

        return cnt;

    }

    //複数指定の場合
    public static int NTCountStr(this string st, params string[] args)
    {
        // A call with a single string argument binds to the two-string overload above, not to this
        // one.
        var cnt = 0;
        if (!string.IsNullOrEmpty(st))
        {

            foreach (var str in args)
            {
                // Each argument is counted against the full original string, so overlapping
                // arguments add up: "abc" with "ab" and "b" gives 2 + 1 = 3.
                cnt = cnt + NTCountStr(st, (str));
            }

        }


        return cnt;
    }
    //*********************************************************



    //********************************************
    //リストの各文字列が含まれている個数を、リストの順に除去しながら取得する
    public static List<int> NTGetStrListIndex(this string st, List<string> lst)
    {
        var lstflg = new List<bool>();


        //一致試行回数管理チェックテーブル
        //最初はすべてｔｒｕｅにしておく
        for (int i = 0; i < lst.Count; i++)
        {
            lstflg.Add(true);
        }

        return NTGetStrListIndexProc(st, lst, lstflg);
    }

    public static List<int> NTGetStrListIndex(this string st, List<string> lst, List<int> lstcnt)
    {
        var lstflg = new List<bool>();


        //一致試行回数管理チェックテーブル

        for (int i = 0; i < lst.Count; i++)
        {
            // Only whether lstcnt[i] is positive matters; lstcnt needs at least lst.Count entries,
            // or the indexer throws ArgumentOutOfRangeException.
            if (lstcnt[i] > 0)
            {
                lstflg.Add(true);
            }
            else
            {
                lstflg.Add(false);
            }
        }

        return NTGetStrListIndexProc(st, lst, lstflg);
    }

    static List<int> NTGetStrListIndexProc(string st, List<string> lst, List<bool> chkflg)
    {
        var buffst = string.Empty;
        var buffflg = 0;
        var rtnlst = new List<int>();


        //一致試行回数管理チェックテーブル
        for (int i = 0; i < lst.Count; i++)
        {
            // The result has exactly one slot per list entry, left at zero for entries that are
            // skipped or not found.
            rtnlst.Add(0);
        }


        //文字の含まれている個数
        if (st != null && st != string.Empty)
        {
            buffst = st;

            //リストの順に繰り返し判定する
            for (int i = 0; i < lst.Count; i++)
            {
                // An entry is skipped when its flag is false or the working copy is already empty;
                // a skipped token is not removed, so later tokens can still match its text.
                if ((buffst.Length > 0) && (chkflg[i]))
                {

                    buffflg = buffst.Length;
                    buffst = buffst.Replace(lst[i], string.Empty);

                    //指定文字を含んでいた場合
                    if (buffst.Length < buffflg)
                    {
                        // Earlier tokens consume text first: "AAB" with ["AB", "A"] gives [1, 1],
                        // while ["A", "AB"] gives [2, 0].
                        rtnlst[i] = (buffflg - buffst.Length) / lst[i].Length;


                    }
                }
            }

        }
        else
        {
            st = string.Empty;
        }



        return rtnlst;
    }
    //********************************************




    //******************************************************
    //string　が　List<string> の 指定内容と一致するかを調べる
    public static bool NTSearchStrList(this string st, List<string> lst)
    {
        bool flg = false;

        // Needs whole-string equality with some element; null or empty st gives false, and a null
        // list throws NullReferenceException at Find.
        if ((!string.IsNullOrEmpty(st)) && (lst.Find(a => a == st) != null))
        {
            flg = true;
        }

        return flg;
    }
    //******************************************************


    //文字カウントしてindex返し
    //******************************************************
    //指定文字のIndexOfを指定回数取得　searchCntが０以下の場合は先頭位置を返す
    //******************************************************
    //指定文字のIndexOfを指定回数取得
    //**************************
    //見つかった文字の位置を返す　なかった場合は-1を返す
    public static int NTCountIndexOf(this string st, string searchSt, int searcStratIndex, int searchCnt)
    {
        // Stays -1 when st is null or empty.
        var index = -1;


        if (!string.IsNullOrEmpty(st))
        {
            if (searchCnt > 0)
            {
                //回数分だけ見つかる位置のindexOfを取る
                var len = searchSt.Length;
                var srchSt = searcStratIndex;
                var srchCnt = searchCnt;
                do
                {
                    // Each search resumes just past the previous match, so matches never overlap:
                    // "a,b,c" with ",", start 0 and count 2 finds 1, resumes at 2, finds 3, and
                    // returns 3.
                    index = st.IndexOf(searchSt, srchSt);
                    // If the string runs out before the count is reached, IndexOf returns -1 and
                    // the loop ends with -1.
                    if (index > -1)
                    {
                        if (--srchCnt <= 0) break;
                        srchSt = index + len;
                    }

                } while (index >= 0);

            }
            else
            {
                // A count of zero or less returns 0 whatever the start index.
                index = 0;
            }
        }

        return index;
    }
    //**************************
    //見つかった文字の位置を返す　なかった場合は-1を返す
    public static int NTCountIndexOf(this string st, char searchSt, int searcStratIndex, int searchCnt)
    {
        return NTCountIndexOf(st, searchSt.ToString(), searcStratIndex, searchCnt);
    }
    //******************************************************




    //******************************************************
    //指定語句のIndexOfを指定回数取得　存在した場合はその指定語句の後ろに挿入文を足して戻す
    //******************************************************
    //**************************
    //見つかった語句の後ろから次の同じ語句の手前までを挿入文に置き換える　なかった場合は無処理
    public static string NTInsertCountIndexOf(this string st, string searchSt, int searcStratIndex, int searchCnt,
                                                               string insertSt)
    {

        // Position of the searchCnt-th occurrence; -1 leaves st unchanged.
        var chkflg = NTCountIndexOf(st, searchSt, searcStratIndex, searchCnt);

        var buffst = st;

        if (chkflg > -1)
        {
            // The next occurrence marks where the replaced span ends; without one, the span runs
            // to the end of st.
            var nextchkflg = NTCountIndexOf(st, searchSt, searcStratIndex, (searchCnt + 1));
            int buffind;
            if (nextchkflg > -1)
            {
                // chkflg + buffind + 1 is where the kept tail starts, which is the next occurrence
                // itself or st.Length.
                buffind = nextchkflg - chkflg - 1;
            }
            else
            {
                buffind = st.Length - chkflg - 1;
            }

            if (searchCnt != 0)
            {
                // Keeps the token and replaces what follows it up to the next token: "a,b,c" with
                // ",", count 1 and "X" gives chkflg 1 and next 3, so "a" + ",X" + ",c" = "a,X,c".
                buffst = buffst.Substring(0, chkflg) + searchSt + insertSt + buffst.Substring(chkflg + buffind + 1);
            }
            else
            {
                // A count of 0 gives chkflg 0 and ends the span at the first occurrence, so the
                // leading field is replaced with no token before it: "a,b,c" becomes "X,b,c".
                buffst = buffst.Substring(0, chkflg) + insertSt + buffst.Substring(chkflg + buffind + 1);
            }
        }


        return st = buffst;

    }
    //**************************
    //見つかった語句の後ろから次の同じ語句の手前までを挿入文に置き換える　なかった場合は無処理
    public static string NTInsertCountIndexOf(this string st, char searchSt, int searcStratIndex, int searchCnt,
                                                               string insertSt)
    {
        return NTInsertCountIndexOf(st, searchSt.ToString(), searcStratIndex, searchCnt, insertSt);
    }
    //******************************************************
}
