/*
 * Holds a cost and a growth value as two integers. The protected fields are the DataContract
 * members, while the public properties are marked to be ignored, so each value is serialized once,
 * under its field.
 */
using System.Runtime.Serialization;


namespace DataSet
{
    ///<summary>
    ///コスト・伸びをまとめたクラス
    ///</summary>
    [DataContract]
    public class CostGrowthBase : DataSetBase
    {
        ///<summary>
        ///コスト
        ///</summary>
        [DataMember]
        protected int _cost;

        ///<summary>
        ///伸び
        ///</summary>
        [DataMember]
        protected int _growth;


        ///<summary>
        ///コンストラクタ
        ///</summary>
        public CostGrowthBase()
        {
            // A new instance starts with both values at 0.
            _cost = 0;
            _growth = 0;
        }

        ///<summary>
        ///コンストラクタ
        ///</summary>
        public CostGrowthBase( CostGrowthBase dat )
        {
            // Copies both values from dat through Set, so dat must not be null.
            Set( dat );
        }

        //	-------------------------------------------------------
        /// <summary>
        /// コスト
        /// </summary>
        //	-------------------------------------------------------
        [IgnoreDataMember]
        public int cost
        {
            get{ return _cost; }
            set{ _cost = value; }
        }

        //	-------------------------------------------------------
        /// <summary>
        /// 伸び
        /// </summary>
        //	-------------------------------------------------------
        [IgnoreDataMember]
        public int growth
        {
            get{ return _growth; }
            set{ _growth = value; }
        }
        
        
        /// <summary>
        /// Overwrites both values with those of dat, read through its public properties. No other
        /// state is copied.
        /// </summary>
        public void Set( CostGrowthBase dat )
        {
			_cost	= dat.cost;
			_growth = dat.growth;
        }//	Set()
        
    }//	public class CostGrowthBase : DataSetBase

}//	namespace

	//	EOF
