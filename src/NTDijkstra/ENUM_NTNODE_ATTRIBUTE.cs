/*
 * Values run from 0 to 3 in declaration order, with none as 0.
 */
namespace NTDijkstra
{
	//ノードの属性　スタート、ゴール、ロック（通れない）など
	public enum ENUM_NTNODE_ATTRIBUTE
	{
		無し = 0,
		スタート,
		ゴール,
		ロック,
	}
}
