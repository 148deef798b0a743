/*
 * Names an asset request by bundle, file and sub-asset, parsed from strings of the form
 * bundle@file:sub or file:sub. AssetBundleReceiver is a CustomYieldInstruction, so a coroutine
 * that yields it waits until SetDone is called; success and message are set separately.
 * AssetBundleNames applies the same parsing without completion state. AssetMediaReceiver<T> is a
 * one-value holder.
 */
using System.IO;
using UnityEngine;

namespace CoreSystem
{
  /// <summary>
  /// Asset data receiver class
  /// </summary>
  public class AssetBundleReceiver : CustomYieldInstruction
  {
    //  リソース受取に必要な要素

    public override bool keepWaiting { get { return !this.isDone; } }
    /// <summary>
    /// Set resets this to false, so reusing a receiver makes a coroutine wait again.
    /// </summary>
    public bool isDone { get; private set; }
    public bool isSuccess { get; private set; }
    public string bundle { get; private set; }
    public string file { get; private set; }
    public string sub { get; private set; }
    public string message { get; set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public AssetBundleReceiver()
    {
      // All three names start empty, so a receiver created this way needs Set before use.
      Set(string.Empty, string.Empty, string.Empty);
    }
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="bu"></param>
    /// <param name="fn"></param>
    /// <param name="sb"></param>
    public AssetBundleReceiver(string bu, string fn, string sb)
    {
      Set(bu, fn, sb);
    }
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="fn"></param>
    public AssetBundleReceiver(string fn)
    {
      var b = string.Empty;
      var f = string.Empty;
      var s = string.Empty;
      //  配置パスに従う書式チェック
      if (fn.Contains("@"))
      {
        // With '@', the text before it is the bundle and an optional ':' splits file from sub.
        // Example: "chara@face/smile.png:01" gives bundle "chara", file "smile" and sub "01". Only
        // the first two ':' parts are read.
        var s0 = fn.Split('@');
        b = s0[0];
        if (s0[1].Contains(":"))
        {
          var s1 = s0[1].Split(':');
          f = s1[0];
          s = s1[1];
        }
        else
        {
          f = s0[1];
        }
      }
      else if (fn.Contains(":"))
      {
        // With no '@', the part before ':' serves as both bundle and file. Example: "Icons:3"
        // gives bundle "icons", file "Icons" and sub "3".
        var s0 = fn.Split(':');
        b = s0[0];
        f = s0[0];
        s = s0[1];
      }
      else
      {
        // A bare name is both bundle and file. Only the file is stripped, so "Title.png" gives
        // bundle "title.png" and file "Title".
        b = fn;
        f = fn;
      }
      // GetFileNameWithoutExtension drops the directory as well as the extension.
      f = Path.GetFileNameWithoutExtension(f);
      Set(b, f, s);
    }
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="bu"></param>
    /// <param name="fn"></param>
    public AssetBundleReceiver(string bu, string fn)
    {
      var f = string.Empty;
      var s = string.Empty;
      //  配置パスに従う書式チェック
      if (fn.Contains(":"))
      {
        // The bundle is given directly, so fn only carries an optional ":sub" suffix.
        var s0 = fn.Split(':');
        f = s0[0];
        s = s0[1];
      }
      else
      {
        f = fn;
      }
      f = Path.GetFileNameWithoutExtension(f);
      Set(bu, f, s);
    }
    /// <summary>
    /// 準備
    /// </summary>
    /// <param name="bu"></param>
    /// <param name="fn"></param>
    /// <param name="sb"></param>
    public void Set(string bu, string fn, string sb)
    {
      this.isDone = false;
      this.isSuccess = false;
      // The bundle name is lower-cased while file and sub keep their case; a null bu throws here.
      this.bundle = bu.ToLower();
      this.file = fn;
      this.sub = sb;
      this.message = string.Empty;
    }

    /// <summary>
    /// 終了セット
    /// </summary>
    public void SetDone()
    {
      // Once set, keepWaiting turns false and the yielding coroutine resumes on its next check.
      this.isDone = true;
    }

    /// <summary>
    /// 成功
    /// </summary>
    public void SetSuccess(bool b)
    {
      // Independent of SetDone, so a loader must set both; isSuccess stays false unless set here.
      this.isSuccess = b;
    }
  }

  /// <summary>
  /// Holds the same parsed names as AssetBundleReceiver, with no done or success state.
  /// </summary>
  public class AssetBundleNames
  {
    public string bundle { get; private set; }
    public string file { get; private set; }
    public string sub { get; private set; }
    public string message { get; set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public AssetBundleNames()
    {
      Set(string.Empty, string.Empty, string.Empty);
    }
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="bu"></param>
    /// <param name="fn"></param>
    /// <param name="sb"></param>
    public AssetBundleNames(string bu, string fn, string sb)
    {
      Set(bu, fn, sb);
    }
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="fn"></param>
    public AssetBundleNames(string fn)
    {
      var b = string.Empty;
      var f = string.Empty;
      var s = string.Empty;
      //  配置パスに従う書式チェック
      if (fn.Contains("@"))
      {
        // The rules match AssetBundleReceiver(string) exactly.
        var s0 = fn.Split('@');
        b = s0[0];
        if (s0[1].Contains(":"))
        {
          var s1 = s0[1].Split(':');
          f = s1[0];
          s = s1[1];
        }
        else
        {
          f = s0[1];
        }
      }
      else if (fn.Contains(":"))
      {
        var s0 = fn.Split(':');
        b = s0[0];
        f = s0[0];
        s = s0[1];
      }
      else
      {
        b = fn;
        f = fn;
      }
      f = Path.GetFileNameWithoutExtension(f);
      Set(b, f, s);
    }
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="bu"></param>
    /// <param name="fn"></param>
    public AssetBundleNames(string bu, string fn)
    {
      var f = string.Empty;
      var s = string.Empty;
      //  配置パスに従う書式チェック
      if (fn.Contains(":"))
      {
        var s0 = fn.Split(':');
        f = s0[0];
        s = s0[1];
      }
      else
      {
        f = fn;
      }
      f = Path.GetFileNameWithoutExtension(f);
      Set(bu, f, s);
    }
    /// <summary>
    /// 準備
    /// </summary>
    /// <param name="bu"></param>
    /// <param name="fn"></param>
    /// <param name="sb"></param>
    public void Set(string bu, string fn, string sb)
    {
      this.bundle = bu.ToLower();
      this.file = fn;
      this.sub = sb;
      this.message = string.Empty;
    }
  }

  /// <summary>
  /// Returns default(T), which is null for reference types, until Set is called.
  /// </summary>
  public class AssetMediaReceiver<T>
  {
    private T _receiver;

    public AssetMediaReceiver()
    {
      _receiver = default(T);
    }

    public T Get()
    {
      return _receiver;
    }

    public void Set(T value)
    {
      _receiver = value;
    }
  }
}
