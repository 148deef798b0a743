/*
 * Dungeon settings with two serialized flags. The constructor calls ResetValue, which sets both
 * flags back to true.
 */
using System.Runtime.Serialization;

using UniRx;

using CoreSystem;
using CoreSystem.DataBase;

[DataContract]
public
class DungeonOptionDataSet : IOptionDataSetBase
{
	[DataMember]
	public	bool			moveSpeed	= true;	// ムーブスピード
	[DataMember]
	public	bool			RootSearch	= true;
	
	public	DungeonOptionDataSet()
	{
		ResetValue();
	}
	
	public
	void ResetValue()
	{
		moveSpeed	 = true;
		RootSearch	 = true;
	}
}
