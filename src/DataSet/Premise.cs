using System.Runtime.Serialization;


namespace DataSet
{
    ///<summary>
    ///習得条件をまとめたクラス
    ///</summary>
    [DataContract]
    public class Premise : DataSetBase
    {
        ///<summary>
        ///id
        ///</summary>
        [DataMember]
        protected string _id;

        ///<summary>
        ///lv
        ///</summary>
        [DataMember]
        protected int _lv;


        ///<summary>
        ///コンストラクタ
        ///</summary>
        public Premise()
        {
            // A new premise has id DataSetDef.NULL and level 0.
            _id = DataSetDef.NULL;
            _lv = 0;
        }

        ///<summary>
        ///コンストラクタ
        ///</summary>
        public Premise( Premise dat )
        {
            // Copies through Set, so a null dat throws NullReferenceException.
            Set( dat );
        }

        //	-------------------------------------------------------
        /// <summary>
        /// ID
        /// </summary>
        //	-------------------------------------------------------
        [IgnoreDataMember]
        public string id
        {
            // Serialization goes through _id and _lv, and the data contract ignores these
            // properties. Renaming the fields changes the serialized member names.
            get{ return _id; }
            set{ _id = value; }
        }

        //	-------------------------------------------------------
        /// <summary>
        /// lv
        /// </summary>
        //	-------------------------------------------------------
        [IgnoreDataMember]
        public int lv
        {
            get{ return _lv; }
            set{ _lv = value; }
        }
        

        /// <summary>
        /// The id string is shared rather than duplicated. Strings cannot be modified, so
        /// reassigning dat.id later does not affect this instance.
        /// </summary>
        public void Set( Premise dat )
        {
			_id	    = dat.id;
			_lv     = dat.lv;
        }//	Set()
        
    }//	public class Premise : DataSetBase

}//	namespace

	//	EOF
