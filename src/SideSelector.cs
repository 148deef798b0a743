/*
 * Cycles a choice index through a list of strings with left and right buttons, showing the current
 * string on a label and lighting one indicator image per entry. SetSelect keeps the index in
 * range, wrapping when _loops is set and clamping otherwise, then repaints the indicators and
 * label. OnLeft and OnRight step the index, apply it, and then raise the change event with the
 * object name and new value.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SideSelector : MonoBehaviour{
    public int select;
	[SerializeField] private string[] _textSelect;//選択リスト
	[SerializeField]private Image[] _subSelect;
	[SerializeField]private GameObject _leftButton;
	[SerializeField]private GameObject _rightButton;
	[SerializeField]private Text _ButtonText;
	[SerializeField]private Text _HelpText;
	[SerializeField]private string _HelpMess;
	[SerializeField]private ButtonSelectorEvent _OnChanged;
	[SerializeField]private Selectable _Button;
	[SerializeField]private bool _loops = true;

	public Selectable Button {
		get {
			return _Button;
		}
	}

	// Use this for initialization
	void Start (){
		// Shows one indicator per entry and hides the rest: 5 images with 3 strings leaves images
		// 3 and 4 hidden.
		for(int i=0;i<_subSelect.Length;i++){
			if(i<_textSelect.Length){
				_subSelect[i].gameObject.SetActive(true);
			}else{
				_subSelect[i].gameObject.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void SetSelectMark(int n){
		//ボタン切替
		for(int i=0;i<_subSelect.Length;i++){
			// Every indicator is dimmed to grey before the chosen one is set to white; n must be a
			// valid indicator index or this throws.
			_subSelect[i].color = new Color(0.5f,0.5f,0.5f,0.8f);
		}
		_subSelect[n].color = new Color(1f,1f,1f,0.8f);
	}

	//選択切り替えボタン
	public void OnLeft (){
		select--;
		SetSelect ((int)select);
		SetChanged ();
	}

	public void OnRight (){
		select++;
		SetSelect ((int)select);
		SetChanged ();
	}

	public void OnHelpSelect(CoreSystem.Expander.ButtonEventData ev)
	{
        if (_HelpText)
        {
			_HelpText.text = _HelpMess;
        }
	}

	//仮登録
	public void SetChanged (){
		_OnChanged.Invoke(gameObject.name,select);
	}

	public bool GetSelectBool (){
		if(select<=0)return false;
		return true;
	}

	/* 設定関連 */
	//選択値を取得
	public int GetSelect (){
		return select;
	}

	//選択値を設定
	public void SetSelect (bool n){
		if(n==false){SetSelect ((int)0);}else{SetSelect ((int)1);};
	}

	//選択値を設定
	public void SetSelect (int n){
		//設定値
		select = n;
		if (_loops) {
			if (select < 0) {
				// Only the ends wrap: -1 goes to the last entry, and any value past the end,
				// whether one or ten over, goes to 0. An empty list makes the lookups below throw.
				select =(_textSelect.Length-1);
			} else if (select > (_textSelect.Length-1)) {
				select = 0;
			}
		} else {
			if (select < 0) {
				select =0;
			} else if (select > (_textSelect.Length-1)) {
				select = _textSelect.Length-1;
			}
		}
		SetSelectMark((int)select);
		_ButtonText.text = _textSelect[(int)select];
	}

	//テキスト差し替え
	public void SetTextSelect (string[] s){
		// Re-toggles the indicators for the new count, but select and the label keep their old
		// values until SetSelect is next called.
		_textSelect = s;
		for(int i=0;i<_subSelect.Length;i++){
			if(i<_textSelect.Length){
				_subSelect[i].gameObject.SetActive(true);
			}else{
				_subSelect[i].gameObject.SetActive(false);
			}
		}
	}
}
