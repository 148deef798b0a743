using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TextChangeSelector : MonoBehaviour{
	[SerializeField] private TextMeshProUGUI _ButtonText;
	[SerializeField] private string _Text = "{0:0.0}秒";

	// Use this for initialization
	void Start (){}
	
	// Update is called once per frame
	void Update () {
		
	}
		
	//仮登録
	public void OnChanged (float f){
		// _Text is a composite format; the default turns 3 into "3.0秒".
		_ButtonText.text = string.Format(_Text,(f));
	}

}
