/*
 * Adventure-mode settings kept as a data contract: the DataMember fields are serialized and the
 * IgnoreDataMember strings are left out of it. The constructor calls ResetValue, so each new
 * instance starts from the same values as the field initializers. ResetValue does not touch the
 * ignored strings.
 */
using System.Runtime.Serialization;

using UniRx;

using CoreSystem;
using CoreSystem.DataBase;

[DataContract]
public
class AdvOptionDataSet : IOptionDataSetBase
{
	[DataMember]
	public	float			windowAlpha			= 1.0f;
	[DataMember]
	public	bool			skipModeType		= false;
	[DataMember]
	public	bool			skipModeColor		= true;
	[DataMember]
	public	bool			skipModeSelect		= false;
	[DataMember]
	public	bool			skipModeScene		= true;
	[DataMember]
	public	float			autoModeTime		= 2.0f;
	[DataMember]
	public	float			textSpeeds			= 10f;
	[DataMember]
	public	bool			backVoiceEnable		= true;
	[DataMember]
	public	bool			VoiceCutEnable		= true;
	[DataMember]
	public	bool			MoveActionEnable	= true;
	[DataMember]
	public	bool			skipSwap			= true;
	[DataMember]
	public	bool			sceneJump			= false;
	[DataMember]
	public	int				sceneSkipS			= 0;
	[DataMember]
	public	int				sceneSkipH			= 0;
	[DataMember]
	public	bool			sceneSkipT			= false;
	
	[IgnoreDataMember]
	public	string			sceneSkipSaveS		= "S_";
	[IgnoreDataMember]
	public	string			sceneSkipSaveH		= "H_";
	
	[IgnoreDataMember]
	public	string			sceneSkipTag		= "@_ex";
	
	[IgnoreDataMember]
	public	string			savedImageDir		= "cg_";
	[IgnoreDataMember]
	public	string			loadDataDir			= "scenario";
	
	public	AdvOptionDataSet()
	{
		ResetValue();
	}
	
	/// <summary>
	/// Assigns every DataMember field the same value as its initializer. A field added above needs
	/// its default repeated here too, or a reset will leave it as it was.
	/// </summary>
	public
	void ResetValue()
	{
		windowAlpha = 1.0f;
		skipModeType = false;
		skipModeColor = true;
		skipModeSelect = false;
		skipModeScene = true;
		autoModeTime = 2.0f;
		textSpeeds = 10f;
		backVoiceEnable = true;
		VoiceCutEnable = true;
		MoveActionEnable = true;
		skipSwap = true;
		sceneJump = false;
		sceneSkipS = 0;
		sceneSkipH = 0;
		sceneSkipT = false;
	}
	
	public
	void ClearSwitch()
	{
	}
}
