/*
 * Battle settings kept as a data contract. The constructor calls ResetValue, which sets every
 * member back to the value of its field initializer.
 */
using System.Runtime.Serialization;

using UniRx;

using CoreSystem;
using CoreSystem.DataBase;

[DataContract]
public
class BattleOptionDataSet : IOptionDataSetBase
{
	[DataMember]
	public	bool			click		= true;
	[DataMember]
	public	float			clickWait	= 1.0f;
	[DataMember]
	public	bool			auto		= false;
	[DataMember]
	public	int				autoType	= 0;
	[DataMember]
	public	float			waitTime	= 1.0f;
	[DataMember]
	public	bool			particle	= true;
	[DataMember]
	public	bool			viewPlate	= true;
	[DataMember]
	public	bool			viewCutin	= true;
	[DataMember]
	public	int				script		= 1;
	[DataMember]
	public	float			tooltip		= 1.0f;
	
	public	BattleOptionDataSet()
	{
		ResetValue();
	}
	
	/// <summary>
	/// Assigns the same values as the initializers in a different order; each assignment stands
	/// alone, so the order has no effect.
	/// </summary>
	public
	void ResetValue()
	{
		auto		= false;
		autoType	= 0;
		click		= true;
		clickWait	= 1.0f;
		waitTime	= 1.0f;
		particle	= true;
		viewPlate	= true;
		viewCutin	= true;
		script		= 1;
		tooltip		= 1f;
	}
}
