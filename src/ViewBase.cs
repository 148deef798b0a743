using CoreSystem;
using CoreSystem.Expander;
using UnityEngine;
using UnityEngine.UI;

public abstract class ViewBase : ComponentsBase
{

	public enum ViewStatus {
		StandBy,
		Processing,
		Wait
	}

	/// <summary>
	/// Protected so subclasses such as ViewCueBase can set the state.
	/// </summary>
	protected ViewStatus _isState = ViewStatus.StandBy;
	public ViewStatus isState {
		get { return _isState; }
	}

	protected string _Token;
	public string Token {
		get { return _Token; }
	}

	//---------------------------
	//　第２フェーズ 継承元 オーバーライド
	//---------------------------
	public  abstract void SetInitialize(object obj);
	public  abstract void DrawUpdate();

	//実装する場合は、　// Awakeが呼ばれるタイミングはMonoBehaviourの Awake 自動失火
	private void Awake()
	{
	
	}
	//実装する場合は、　// Startが呼ばれるタイミングはMonoBehaviourの Start 自動失火
	private void Start()
	{

	}
	//実装する場合は、　// Updateが呼ばれるタイミングはMonoBehaviourのUpdate 自動失火
	private void Update()
	{

	}
	//実装する場合は、　// LateUpdateが呼ばれるタイミングはMonoBehaviourのLateUpdate 自動失火
	private void LateUpdate()
	{

	}
	//実装する場合は、　// FixedUpdateが呼ばれるタイミングはMonoBehaviourのFixedUpdate 自動失火
	private void FixedUpdate()
	{
	}

	//---------
	public void SetInitialize()
	{
		// Passes null, so every SetInitialize(object) must accept a null argument.
		SetInitialize(null);
	}
}
