using System.Collections.Generic;
using UnityEngine;

namespace CoreSystem.AdvSystem
{
    /// <summary>
    /// ADVのスクリプトイベント (PreEvent / SelectEvent / ファイルイベント) の基底
    /// func の式 (NCalc) をこのクラスのメソッドとフラグで評価する。
    /// ゲーム固有の処理は CoreSystem.AdvSystem.AdvEventUser に継承して書く
    /// </summary>
    public class AdvEventUserBase : EventClassBase
    {
        /// <summary> 実行中のシナリオ </summary>
        protected ViewControlRoot _cuts;
        /// <summary> 実行中のカット </summary>
        protected ViewControlData _stage;
        /// <summary> 選んだ選択肢の番号 (選択時以外は -1) </summary>
        protected int _select;
        /// <summary> イベントの種類 </summary>
        protected EventType _type;
        /// <summary> 式の中で SetFlag したフラグ (式のパラメーターで戻さない) </summary>
        readonly HashSet<string> _setFlags = new HashSet<string>();

        /// <summary> ユーザーフラグ </summary>
        protected DataFlagSet _Flg
        {
            // Each access resolves the current save instance, so replacing a save is picked up
            // without re-caching.
            get { return GameDataSaveSet.Instance.userControlDataSet.Flg; }
        }

        /// <summary> システムフラグ </summary>
        protected DataFlagSet _sFlg
        {
            get { return SystemDataSet.Save.Flg; }
        }

        /// <summary> ユーザーデータ </summary>
        protected UserDataSet _userData
        {
            get { return UserDataSet.Save; }
        }

        #region 初期化
        /// <summary>
        /// システムフラグの初期化
        /// </summary>
        public virtual void InitializationSystemFlags(DataFlagSet Flg, SystemDataSet dat)
        {
        }

        /// <summary>
        /// ユーザーフラグの初期化
        /// </summary>
        public virtual void InitializationUserFlags(DataFlagSet Flg, UserDataSet dat)
        {
        }
        #endregion

        /// <summary>
        /// ユーザーフラグを式のパラメーターにする
        /// </summary>
        public override void ParameterSetter(Dictionary<string, object> pam)
        {
            _Flg.ToObjectCopy(pam);
        }

        /// <summary>
        /// 式のパラメーターをユーザーフラグに戻す
        /// </summary>
        public override void ParameterGetter(string name, object value)
        {
            // Flags written by SetFlag during this expression are skipped, so the parameter copy
            // taken before evaluation cannot overwrite them.
            if (!_setFlags.Contains(name))
            {
                _Flg.ContainsKeyValue(name, value);
            }
        }

        /// <summary>
        /// arg = { ViewControlRoot, ViewControlData, 選択番号, EventType }
        /// </summary>
        public override object CallFunction(string name, object[] arg)
        {
            SetArgs(arg);
            return ExecNcalc(name);
        }

        public override object CallEventFunction(string name, object[] arg)
        {
            SetArgs(arg);
            return ExecEventFunction(name);
        }

        void SetArgs(object[] arg)
        {
            // Cleared per call so the skip set covers only the current expression.
            _setFlags.Clear();
            // arg must hold these four entries in this order and with these types, or the casts
            // throw.
            _cuts = (ViewControlRoot)arg[0];
            _stage = (ViewControlData)arg[1];
            _select = (int)arg[2];
            _type = (EventType)arg[3];
        }

        #region スクリプトから呼ぶ関数
        /// <summary>
        /// フラグを設定する (例: SetFlag('metSoldier', true))
        /// </summary>
        public int SetFlag(string name, object value)
        {
            _Flg[name] = value;
            _setFlags.Add(name);
            Debug.Log(StringExtensions.Params("AdvEventUser.SetFlag({0})= {1}", name, value));
            return -1;
        }

        /// <summary>
        /// 選んだ選択肢の番号をフラグに書く (SelectEvent で使う。選択時だけ動く)
        /// </summary>
        public int SetSelectFlag(string name)
        {
            // Only Select events write the flag; other event types leave flags untouched.
            if (_type == EventType.Select)
            {
                SetFlag(name, _select);
            }
            return -1;
        }
        #endregion
    }
}
