/*
 * Holds one node for the route search. Layout fields (index, destIndex, cost, attribute) describe
 * the map, while parent, costFromStart and done are per-search state that NTDijkstra writes during
 * a run. Every field and property is marked IgnoreDataMember, so DataContract serialization
 * includes none of them. Every constructor except the default one goes through Set.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.Serialization;

using DataSet;

namespace NTDijkstra
{
    [DataContract]
    public class NTNode
    {
        [IgnoreDataMember]
        private int _index;             //マップに一連でついている、このノードのインデックス - - - 必ず入れといてください
        [IgnoreDataMember]
        private List<int> _destIndex;    //移動可能などこか - - - 必ず入れといてください
        [IgnoreDataMember]
        private int _parent;            //直前の親のインデックス　戻るとき用　スタートノード＝-1
        [IgnoreDataMember]
        private int _cost;              //直前の親からこのノードに入るための移動コスト
        [IgnoreDataMember]
        private int _costFromStart;     //スタートからすべてのコスト集計
        [IgnoreDataMember]
        private ENUM_NTNODE_ATTRIBUTE _attribute; //属性　スタート、ゴール、ロックなど
        [IgnoreDataMember]
        private bool _done;             //探索終了？

        /// <summary>
        /// Used as a node cost, this value marks a node that cannot be entered. Used as a
        /// costFromStart, it marks a node the search has not reached yet.
        /// </summary>
        public static readonly int CHECK_NO_COST = -1;      //このコストは探索しないで通過できない、のチェック用
        public static readonly int MOVE_DIRECTION = 4;      //２Ｄで移動できるのは４方向

        /// <summary>
        /// A default node costs CHECK_NO_COST, so a search never moves into it unless its cost is
        /// reassigned.
        /// </summary>
        public NTNode()
        {
            _index = DataSetDef.NONINDEX;
            _destIndex = new List<int>();
            _parent = DataSetDef.NONINDEX;
            _cost = CHECK_NO_COST;
            _costFromStart = int.MaxValue;
            _attribute = ENUM_NTNODE_ATTRIBUTE.無し;
            done = false;
        }
        public NTNode(NTNode dat)
        {
            // Builds the node from the source through its properties, so a null destIndex in the
            // source arrives as an empty list.
            Set(dat.index, dat.destIndex, dat.parent, dat.cost, dat.costFromStart, dat.attribute, dat.done);
        }

        public NTNode(int idx, List<int> didx, int par, int c, int cfs, ENUM_NTNODE_ATTRIBUTE a, bool dn)
        {
            Set(idx, didx, par, c, cfs, a, dn);
        }

        [IgnoreDataMember]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        [IgnoreDataMember]
        public List<int> destIndex
        {
            // A null list is replaced with an empty one on read, so callers can loop over it
            // without a null check.
            get { _destIndex = _destIndex ?? new List<int>(); return _destIndex; }
            set { _destIndex = value; }
        }

        [IgnoreDataMember]
        public int parent
        {
            get { return _parent; }
            set { _parent = value; }
        }
        [IgnoreDataMember]
        public int cost
        {
            get { return _cost; }
            set { _cost = value; }
        }
        [IgnoreDataMember]
        public int costFromStart
        {
            get { return _costFromStart; }
            set { _costFromStart = value; }
        }
        [IgnoreDataMember]
        public ENUM_NTNODE_ATTRIBUTE attribute
        {
            get { return _attribute; }
            set { _attribute = value; }
        }
        [IgnoreDataMember]
        public bool done
        {
            get { return _done; }
            set { _done = value; }
        }

        public void Set(int idx, List<int> didx, int par, int c, int cfs, ENUM_NTNODE_ATTRIBUTE a, bool dn)
        {
            _index = idx;
            _destIndex = DataSetDef.ListCopy<int>(didx);
            _parent = par;
            _cost = c;
            _costFromStart = cfs;
            _attribute = a;
            _done = dn;
        }
    }
}
