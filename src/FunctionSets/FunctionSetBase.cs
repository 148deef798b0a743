/*
 * Gives handler classes shortcut properties that fetch the current save data, function registry
 * and flag sets again on every access rather than caching them.
 */
using UnityEngine;
using DataSet;
using CoreSystem;

namespace FunctionSets
{
	public class FunctionSetBase
	{
		protected UserDataSet _user { get { return UserDataSet.Save; } }
		protected FunctionSet _func { get { return FunctionSet.Instance; } }
		protected DataFlagSet _Flg { get{ return GameDataSaveSet.Instance.userControlDataSet.Flg; } }
		protected DataFlagSet _sFlg { get { return SystemDataSet.Save.Flg; } }
	}
}
