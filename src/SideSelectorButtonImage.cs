/*
 * Cycles a choice index that drives both a sprite on an image and a string on a label.
 * OnLeft/OnRight apply the index and raise the change event only while the component is enabled,
 * and the NoEvent variants apply it silently. SetSelect wraps the index against the sprite list
 * and then against the text list. Each pass is skipped when its target component is missing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SideSelectorButtonImage : MonoBehaviour{
    public int select;
	[SerializeField] private string[] _textSelect;//選択リスト文字列
	[SerializeField] private Sprite[] _spriteSelect;//選択リストスプライト
	[SerializeField] private Color[] _colorSelect;//選択リストカラー
	[SerializeField]private Text _ButtonText;
	[SerializeField]private Image _ButtonSprite;
	[SerializeField]private Text _HelpText;
	[SerializeField]private string _HelpMess;
	[SerializeField]private ButtonSelectorEvent _OnChanged;
	[SerializeField]private Selectable _Button;
	
	public Selectable Button {
		get {
			return _Button;
		}
	}

	// Use this for initialization
	void Start (){}
	
	// Update is called once per frame
	void Update () {
		
	}

	//選択切り替えボタン
	public void OnLeft (){
		if (this.enabled) {
			select--;
			SetSelect ((int)select);
			SetChanged ();
		}
	}
	public void OnLeft (CoreSystem.Expander.ButtonEventData e){
		OnLeft();
	}
	public void OnLeftNoEvent (CoreSystem.Expander.ButtonEventData e){
		select--;
		SetSelect ((int)select);
	}

	public void OnRight (){
		if (this.enabled) {
			select++;
			SetSelect ((int)select);
			SetChanged ();
		}
	}
	public void OnRight (CoreSystem.Expander.ButtonEventData e){
		OnRight();
	}
	public void OnRightNoEvent (CoreSystem.Expander.ButtonEventData e){
		select++;
		SetSelect ((int)select);
	}

	public void OnHelpSelect(CoreSystem.Expander.ButtonEventData e) 
	{
        if (_HelpText) 
		{
			_HelpText.text = _HelpMess;
		}
	}

	//仮登録
	public void SetChanged (){
		if (this.enabled) {
			_OnChanged.Invoke(gameObject.name,select);
		}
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

		if (_ButtonSprite != null) {
			// Sprite wrapping runs first; with no sprites the image is cleared and the index is
			// not adjusted in this pass.
			if (_spriteSelect != null && _spriteSelect.Length > 0) {
				if (select < 0) {
					select = (_spriteSelect.Length - 1);
				} else if (select > (_spriteSelect.Length - 1)) {
					select = 0;
				}
				_ButtonSprite.sprite = _spriteSelect [(int)select];
			} else {
				_ButtonSprite.sprite = null;
			}
		}
		if (_ButtonText != null) {
			if (_textSelect != null && _textSelect.Length > 0) {
				// The text pass wraps again against its own length, so lists of different lengths
				// can split the two. With 3 sprites and 2 strings, -1 shows sprite 2; then 2
				// exceeds the last string index, select becomes 0, and text 0 shows.
				if (select < 0) {
					select = (_textSelect.Length - 1);
				} else if (select > (_textSelect.Length - 1)) {
					select = 0;
				}
				_ButtonText.text = _textSelect [(int)select];
				if (select < _colorSelect.Length) {
					_ButtonText.color = _colorSelect [(int)select];
				}else {
					_ButtonText.color = Color.white;
				}
			} else {
				_ButtonText.text = string.Empty;
			}
		}

	}

	//テキスト差し替え
	public void SetTextSelect (Sprite[] s){
		// Replaces the sprite list, not the strings; nothing is redrawn until SetSelect is called.
		_spriteSelect = s;
	}
}
