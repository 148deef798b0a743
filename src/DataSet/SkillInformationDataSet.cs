using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataSet
{
    #region
    public class LDSkillInformationDataSet : LDDataSetBase<LDSkillInformationDataSet, SkillInformationDataSet>
    {
        #region operator
        public LDSkillInformationDataSet()
        {
        }
        #endregion

        //---------------------------------------------------------------------
        // 定義処理
        //---------------------------------------------------------------------
        #region 定義処理
		public string GetComment(string skillId)
		{
			SkillInformationDataSet dat = this.Find(a => a.id == skillId);

			return dat == null ? string.Empty : dat.comment;
		}
        #endregion 定義処理
    }

	[DataContract]
	public class SkillInformationDataSet : DataSetBase
	{
		#region 定義処理
		#region Set/Get
#if UNITY_WEBGL
        [DataMember]
        protected int _index;
        [DataMember]
        protected string _id;
        [DataMember]
        protected int _display;
        [DataMember]
        protected string _comment;
#else
		[DataMember]
		protected int _index;
		[DataMember]
		protected string _id;
		[DataMember]
		protected int _display;
		[DataMember]
		protected string _comment;
#endif

		[IgnoreDataMember]
		public int index
		{
			get { return _index; }
			set { _index = value; }
		}
		[IgnoreDataMember]
		public string id
		{
			get { return _id; }
			set { _id = value; }
		}
		[IgnoreDataMember]
		public int display
		{
			get { return _display; }
			set { _display = value; }
		}
		[IgnoreDataMember]
		public string comment
		{
			get { return _comment; }
			set { _comment = value; }
		}
        #endregion
        #region operator
        public SkillInformationDataSet()
		{
            this	._index    			= DataSetDef.NONINDEX;
            this	._id    			= DataSetDef.NULL;
            this	._display  			= -1;
            this	._comment   		= DataSetDef.NULL;
		}

        public SkillInformationDataSet(SkillInformationDataSet dat)
        {
            this.index    	= dat.index		;
            this.id    		= dat.id		;
            this.display    = dat.display	;
            this.comment    = dat.comment	;
        }
        #endregion
        #endregion 定義処理
    }

    [CsvPreDecoderEvent("LDSkillInformationDataSet")]
    public class SkillInformationDataSetPreProcess : CsvPrePostProcessBass
    {
        private const int CONST_INDEX = 1;
        private const int CONST_ID = 2;
        private const int CONST_EXP = 3;
        private string errStr = "<color=red>エラー　_index = {0}    _name = {1}</color>";

        public SkillInformationDataSetPreProcess()
        {
        }

        public override object OnProcess(object obj)
        {
            string str = obj as string;
            List<string> flds = new List<string>();
            List<string> errLines = new List<string>();
            string res = str;

            if(!string.IsNullOrEmpty(str))
            {
                flds.AddRange(str.Split(new char[]{ ',' }, StringSplitOptions.None));
                // 空白行、コメント行を処理
                if(string.IsNullOrEmpty(flds[0]) || flds[0].IndexOf("#") == -1)
                {
                    errLines.Add(string.Format(errStr, flds[CONST_INDEX], flds[CONST_ID]));

                    if(string.IsNullOrEmpty(flds[CONST_INDEX]) 
                        || int.Parse(flds[CONST_INDEX]) < DataSetDef.MININDEX 
                        || int.Parse(flds[CONST_INDEX]) > DataSetDef.MAXINDEX)
                    {
                        errLines.Add("　　　　<color=yellow>_index = " + flds[CONST_INDEX]+ "　は空白もしくは不正な値です</color>");
                    }
                }
                if(errLines.Count > 1)
                {
                    foreach (string _s in errLines) 
                    {
                        Debug.Log(_s);
                    }
                }
                else
                {
                    res = string.Join(",", flds.ToArray());
                }
            }

            return res;
        }
    }

    [CsvPostDecoderEvent("LDSkillInformationDataSet")]
    public class SkillInformationDataSetProcess : CsvPrePostProcessBass
    {

        public SkillInformationDataSetProcess()
        {
        }

        public override object OnProcess(object obj)
        {
            SkillInformationDataSet dat = obj as SkillInformationDataSet;

            if(!string.IsNullOrEmpty(dat.id))
            {
            }
            return dat;
        }
    }
    #endregion
}
