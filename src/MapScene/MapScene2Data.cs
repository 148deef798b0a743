/*
 * Pairs a map entry with division data; both start null.
 */
namespace MapScene {
	using CoreSystem;
	using DataSet;
	using static FunctionSets.StatusData;

	public class MapScene2Data
	{
		public MapData mapData;
		public DivisionData divs;


		public MapScene2Data()
		{
			mapData = null;
			divs = null;
		}
	}
}
