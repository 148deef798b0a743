/*
 * Hands the inspector's scenario start settings (file name, jump label, start index) to the shared
 * user control data in GameDataSaveSet. In editor builds it also pushes the adv mode and step
 * mode. The public methods move the adventure model's current index (relative and clamped,
 * absolute, or through the skip lock) and then ask the model to advance. Every method that touches
 * avgDataModel does nothing when it is null. Cut line numbers can be gathered into a static array
 * shared by all instances.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace CoreSystem.AdvSystem
{
  /// <summary>
  /// プレイヤーの設定を変更するコンポーネント
  /// </summary>
  [DefaultExecutionOrder(-1000)]
  public class PlayerSettingXml : MonoBehaviour, IGameStarterCallback
  {
    #region SerializeField
    // File
    [SerializeField]
    private string m_filename;
    [SerializeField]
    private string m_jumplabel;
    [SerializeField]
    private int m_indexNum;
    [SerializeField]
    private int m_indexSnap;
    [SerializeField]
    private bool m_stepMode;
    [SerializeField]
    private bool m_clickPlay;
    #endregion SerializeField
    #region PublicFields
    public int viewIndexNum;
    public int viewIndexMax;
    public int viewIndexLine;
    #endregion
    #region PrivateFields
    private AdventureDataModel avgDataModel;
    private int _PlayerSettingXml_end = -1;
    private int m_setIndexNum = -1;
    public bool stopSnap;
    public static int[] debuglines;
    public AdvMode advmode;
    [SerializeField]
    private bool _autoScroll;
    #endregion
    #region Unity
    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
    }
    /// <summary>
    /// Conditional("UNITY_EDITOR") removes calls to this method wherever that symbol is not
    /// defined, so the inspector's adv mode and step mode reach the shared data only in the editor.
    /// </summary>
    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    /// <summary>
    /// EditorAwake
    /// </summary>
    public void EditorAwake()
    {
      GameDataSaveSet.Instance.advDataControlUser.advMode = advmode;
      AdventureDataModel.stepMode = m_stepMode;
    }
    public void AwakeCallBack()
    {
    }

    /// <summary>
    /// Writes the inspector values over what the shared user control data held before.
    /// </summary>
    public void StartCallBack()
    {
      var user = GameDataSaveSet.Instance.advDataControlUser;
      user.filename = m_filename;
      user.jumplabel = m_jumplabel;
      user.indexNum = m_indexNum;
    }

    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {
    }
    #endregion

    #region Public
    /// <summary>
    /// Moves the index by n and clamps it to 0 through indexMax-1, then goes to the next cut.
    /// Example: indexNum 5, n -8 gives -3, which clamps to 0. If indexMax is 0, the first clamp
    /// gives -1 and the second gives 0.
    /// </summary>
    public void SetNum(int n)
    {
      if (avgDataModel != null)
      {
        var idx = avgDataModel.controlData.indexNum;

        idx = idx + n;
        if (idx > avgDataModel.controlData.indexMax - 1)
        {
          idx = avgDataModel.controlData.indexMax - 1;
        }
        if (idx < 0)
        {
          idx = 0;
        }
        avgDataModel.controlData.indexNum = idx;
        avgDataModel.OnCutNext();
      }
    }
    /// <summary>
    /// Unlike SetNum, the value is stored without clamping and the model advances with OnNext
    /// rather than OnCutNext.
    /// </summary>
    public void SetNumAbs(int n)
    {
      if (avgDataModel != null)
      {
        avgDataModel.controlData.indexNum = n;
        avgDataModel.OnNext();
      }
    }
    /// <summary>
    /// n is not an index here; it becomes the LockSkipAuto value before the model advances.
    /// </summary>
    public void SetNumSkip(int n)
    {
      if (avgDataModel != null)
      {
        GameDataSaveSet.Instance.advDataControlUser.LockSkipAuto = n;
        avgDataModel.OnNext();
      }
    }
    public void SetNext()
    {
      if (avgDataModel != null)
      {
        avgDataModel.OnNext();
      }
    }
    public void GetDebugLine()
    {
      // The static cache is filled once for all instances; a null result leaves it null, so a
      // later call tries again.
      if (debuglines == null)
      {
        debuglines = GetDebugLines();
      }
    }
    public int[] GetDebugLines()
    {
      var list = new List<int>();
      if (avgDataModel != null)
      {
        if (avgDataModel.cutdata != null)
        {
          // Copies each cut's cutLine in cut order. Zero cuts give an empty array, while a missing
          // model or cut data gives null.
          var cuts = avgDataModel.cutdata.cuts.Count;
          for (var i = 0; i < cuts; ++i)
          {
            var cd = avgDataModel.cutdata.cuts[i];
            list.Add(cd.cutLine);
          }
          return list.ToArray();
        }
      }
      return null;
    }
    #endregion Public
  }



}
