/*
 * Collects every class carrying SkillClassSetupAttribute from all loaded assemblies, storing each
 * type beside one default instance in two parallel lists, then indexes them by skill id, full type
 * name and skill name. The lookups read those dictionaries and build a fresh instance per call,
 * optionally passing constructor arguments or battle context through setBase, while
 * getClassAllInstance returns the stored instances themselves. SetClassData must fill the lists
 * before UpdateDic reads them, and the dictionaries are not rebuilt once they exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

using Debug = UnityEngine.Debug;

namespace SkillConfig
{
    [Serializable]
    public class SkillListControl
    {

        public SkillListControl()
        {
            datas = new List<Type>();
            sbdatas = new List<SkillBase>();
            SetClassData();
            UpdateDic();
        }

        /// <summary>
        /// datas and sbdatas are parallel: index i of each holds a type and its default instance,
        /// which UpdateDic pairs by position. Both are skipped by serialization and are filled only
        /// through AddClassType.
        /// </summary>
        [NonSerialized]
        private List<Type> datas;
        [NonSerialized]
        private List<SkillBase> sbdatas;

       
        /// <summary>
        /// These tables are keyed by skill id, full type name and skill name. On a duplicate key,
        /// the later entry in list order overwrites the earlier one.
        /// </summary>
        [IgnoreDataMember]
        public Dictionary<string, SkillBase> _idsbDic { get; private set; }
        [IgnoreDataMember]
        public Dictionary<string, SkillBase> _typesbDic { get; private set; }
        [IgnoreDataMember]
        public Dictionary<string, Type> _idtypeDic { get; private set; }
        [IgnoreDataMember]
        public Dictionary<string, Type> _typenametypeDic { get; private set; }
        [IgnoreDataMember]
        public Dictionary<string, Type> _nametypeDic { get; private set; }

       

        public int listCount { get { return datas.Count; } }

        /// <summary>
        /// Dictionary要素をアップデートする。
        /// 作り置き不備は動的にアップデートをかける。
        /// </summary>
        public void UpdateDic()
        {
            // Each group is built only while null, so types added later with AddClassType do not
            // reach the dictionaries.
            if (_idsbDic == null)
            {
                _idsbDic = new Dictionary<string, SkillBase>();
                foreach (SkillBase t in sbdatas)
                {
                    _idsbDic[t.id] = t;
                }
            }
            if (_typesbDic == null || _idtypeDic == null || _typenametypeDic == null || _nametypeDic == null)
            {
                _typesbDic = new Dictionary<string, SkillBase>();
                _idtypeDic = new Dictionary<string, Type>();
                _typenametypeDic = new Dictionary<string, Type>();
                _nametypeDic = new Dictionary<string, Type>();
                for (int i = 0; i < sbdatas.Count; i++)
                {
                    // Pairs datas[i] with sbdatas[i]. The loop bound is sbdatas.Count, so both
                    // lists must be the same length.
                    _typesbDic[datas[i].FullName] = sbdatas[i];
                    _idtypeDic[sbdatas[i].id] = datas[i];
                    _typenametypeDic[datas[i].FullName] = datas[i];
                    _nametypeDic[sbdatas[i].name] = datas[i];
                }
            }
        }


        /// <summary>
        /// 全エレメントを取得する。
        /// </summary>
        public void SetClassData()
        {
            // With inherit true, GetCustomAttributes also matches subclasses of a marked class. A
            // marked type that is not a SkillBase makes the cast in AddClassType throw.
            Type[] types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(
                asm => asm.GetTypes()
                    .Where(type => type.GetCustomAttributes(typeof(SkillClassSetupAttribute), true).Length > 0)
                ).ToArray();
            // Calling this again appends the same types a second time.
            foreach (Type t in types)
            {
                AddClassType(t);
            }
            Debug.Log(StringExtensions.Params("Create SkillListControl instance.{0}/{1}", datas.Count, sbdatas.Count));
        }

        /// <summary>
        /// 引数のタイプを全要素に登録する。[継続した加算]
        /// </summary>
        /// <param name="t"></param>
        public void AddClassType(Type t)
        {
            //スキル辞書データとしてストックさせておく。
            datas.Add(t);

            //使用的に利用するために敢えて生成しておく。
            SkillBase st = (SkillBase)Activator.CreateInstance(t);
            // The instance above is made with the parameterless constructor, so every registered
            // class needs one.
            sbdatas.Add(st);
        }

        /// <summary>
        /// 一致した型名でのＳＫＩＬＬを生成する。
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public SkillBase getClassFindType(string s)
        {
            // Throws KeyNotFoundException for an unknown full type name. Each call creates a new
            // object rather than returning the stored one.
            return (SkillBase)Activator.CreateInstance(_typenametypeDic[s]);
        }

        /// <summary>
        /// 一致した型名でのＳＫＩＬＬを生成する。
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public SkillBase getClassFindType(string s, object[] d)
        {
            // d is passed as constructor arguments, so a constructor matching their count and
            // types must exist.
            return (SkillBase)Activator.CreateInstance(_typenametypeDic[s], d);
        }

        /// <summary>
        /// 一致したＩＤの型名を持つＳＫＩＬＬを生成する。
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public SkillBase getClassFindId(string s)
        {
            // Unlike the other lookups, an unknown id yields null instead of an exception, which
            // the overloads below test before calling setBase.
            return _idtypeDic.ContainsKey(s) ? (SkillBase)Activator.CreateInstance(_idtypeDic[s]) : null;
        }

        /// <summary>
        /// 一致したＩＤの型名を持つＳＫＩＬＬを生成する。
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public SkillBase getClassFindId(string s, object[] d)
        {
            // Indexes directly, so an unknown id throws.
            return (SkillBase)Activator.CreateInstance(_idtypeDic[s], d);
        }

        /// <summary>
        /// 一致したＩＤの型名を持つＳＫＩＬＬを生成する。セットも行う。
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public SkillBase getClassFindId(string s, DataSet.DivisionData fd, List<DataSet.DivisionData> td, DataSet.UnitData f, List<DataSet.UnitData> d)
        {
            SkillBase t = getClassFindId(s);
            if (t != null)
                t.setBase(fd, td, f, d);
            return t;
        }

        public SkillBase getClassFindId(string s, DataSet.DivisionData fd, List<DataSet.DivisionData> td, DataSet.UnitData f, List<DataSet.UnitData> d, int p)
        {
            SkillBase t = getClassFindId(s);
            if (t != null)
                t.setBase(fd, td, f, d, p);
            return t;
        }

        /// <summary>
        /// 一致した名称を持つＳＫＩＬＬを生成する。
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public SkillBase getClassFindName(string s)
        {
            // Throws for an unknown name instead of returning null.
            return (SkillBase)Activator.CreateInstance(_nametypeDic[s]);
        }

        /// <summary>
        /// 一致した名称を持つＳＫＩＬＬを生成する。セットも行う。発動値、解除層は使用できない。
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public SkillBase getClassFindName(string s, DataSet.DivisionData fd, List<DataSet.DivisionData> td, DataSet.UnitData f, List<DataSet.UnitData> d)
        {
            SkillBase t = getClassFindName(s);
            if (t != null)
                t.setBase(fd, td, f, d);
            return t;
        }

        /// <summary>
        /// 一致した名称を持つＳＫＩＬＬを生成する。セットも行う。発動値、解除層もセットできる。
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public SkillBase getClassFindName(string s, DataSet.DivisionData fd, List<DataSet.DivisionData> td, DataSet.UnitData f, List<DataSet.UnitData> d, int p)
        {
            SkillBase t = getClassFindName(s);
            if (t != null)
                t.setBase(fd, td, f, d, p);
            return t;
        }

        /// <summary>
        /// 保持している全てのスキルを返す
        /// </summary>
        /// <returns></returns>
        public SkillBase[] getClassAllInstance()
        {
            // The array is new, but its elements are the shared default instances, so changes to
            // them affect every later caller.
            return sbdatas.ToArray();
        }
        /// <summary>
        /// 指定タイプの対象スキルを返す
        /// </summary>
        /// <param name="st"></param>
        /// <returns></returns>
        public List<SkillBase> getClassAllInstance(List<SkillBase.SkillTiming> st)
        {
            // Keeps the instances whose timing appears in st; an empty st gives an empty list.
            return sbdatas.FindAll(a => st.Contains(a.timing));
        }

    }
}
