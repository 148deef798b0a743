/*
 * Holds loaded map base records, looked up by numeric id through GetID, plus a plain list of map
 * header records.
 */
namespace DataSet
{
	//マップ基本データのロードデータ
	public class LDMapBaseDataSet : LDDataSetBase<LDMapBaseDataSet,MapBaseDataSet>
	{
		public LDMapBaseDataSet(){

		}

		public MapBaseDataSet GetID( int i ){
			return Find( a => a.id==i );
		}

	}

	public class LDMapBaseHeadDataSet : System.Collections.Generic.List<MapBaseHeadDataSet>
	{
		public LDMapBaseHeadDataSet(){

		}

	}

}
