/*
 * Abstract base for condition checks. Subclasses implement GetConditions and read user data,
 * system data and both flag sets through protected shortcuts. These read the singletons on every
 * access.
 */
using UnityEngine;

using CoreSystem;

namespace CoreSystem.Conditions
{
  public abstract class ConditionsBase
  {
    #region Properties
    protected UserDataSet _userData
    {
      get { return UserDataSet.Save; }
    }
    protected SystemDataSet _systemData
    {
      get { return SystemDataSet.Save; }
    }
    protected DataFlagSet _Flg
    {
      get{ return GameDataSaveSet.Instance.userControlDataSet.Flg;}
    }
    protected DataFlagSet _sFlg
    {
      get{ return SystemDataSet.Save.Flg;}
    }
    #endregion Properties
    public abstract bool GetConditions(object id);
  }
}
