namespace DataSet
{
	public partial class DivisionData
	{
		/// <summary>部隊のユニット位置 (装備)</summary>
		public static class EquipNo
		{
			/// <summary>装備ユニットの位置</summary>
			public const int acce5 = 5;
		}
	}
}
