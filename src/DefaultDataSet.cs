/*
 * General settings, mostly confirmation-dialog flags plus a controller mode and a move speed, kept
 * as a data contract. The constructor runs ResetValue, so the fields match their initializers.
 */
using System.Runtime.Serialization;

using UniRx;

using CoreSystem;
using CoreSystem.DataBase;

[DataContract]
public
class DefaultDataSet : IOptionDataSetBase
{
	[DataMember]
	public	bool quitDialog	= true;
	[DataMember]
	public	bool quickSaveDialog= true;
	[DataMember]
	public	bool quickLoadDialog= true;
	[DataMember]
	public	bool optionDialog	= true;
	[DataMember]
	public	bool skipDialog		= true;
	[DataMember]
	public	bool sleepDialog	= true;
	[DataMember]
	public	bool battleStartDialog	= true;
	/// <summary>
	/// Ten flags, all true by default.
	/// </summary>
	[DataMember]
	public	bool[] Dialogs		= new bool[]{ true, true, true, true, true, true, true, true, true, true };
	
	[DataMember]
	public	int controlerMode	= 0;
	
	
	[DataMember]
	public	float movespeed		= 0.3f;	// ムーブスピード
	
	public	DefaultDataSet()
	{
		ResetValue();
	}
	
	public
	void ResetValue()
	{
		quitDialog = true;
		quickSaveDialog = true;
		quickLoadDialog = true;
		optionDialog = true;
		skipDialog = true;
		sleepDialog = true;
		battleStartDialog = true;
		// Creates a new array instead of overwriting entries, so any reference still held to the
		// old array keeps its old values.
		Dialogs = new bool[]{ true, true, true, true, true, true, true, true, true, true };
		controlerMode = 0;
		movespeed = 0.3f;
	}
}
