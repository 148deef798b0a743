/*
 * Drives a numeric counter shown digit by digit in the _number text fields. Buttons call OnUpDown
 * or SetUpDown with a signed digit position: the sign gives the direction and the absolute value
 * the digit, starting at 1. The value changes according to _mode, is clamped to 0 through
 * valueLimit and snapped to step. It is then redrawn and passed to _callback. The click sound
 * plays only when valueLimit is above zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using CoreSystem.SoundManager;

public class CountControlExpnder : CoreSystem.CoreMonoBehaviour {

  #region override method
	void Start () {
		
	}
	
	void Update () {
		
	}
  #endregion ////////////////////////////////////////////////////////// 

  #region public field

  [SerializeField][CoreSystem.SetComponent("value{0}",7)] Text[] _number;
  /// <summary>
  /// Number of digit fields drawn and digit slots handled in dial mode.
  /// </summary>
  [SerializeField] int _count = 4;
  public int valueLimit;
  public int value;
  [SerializeField] CMODE _mode;
  [SerializeField] CountControlEvent _callback;
  [SerializeField] AudioClip _clickAudio;

  public float par = 1f;

  public int step = 1;
  #endregion ////////////////////////////////////////////////////////// 

  #region public method
  public void SetInit(int n){
    value = n;
    UpdateDraw();
  }
  public void SetLimit(int n){
    valueLimit = n;
    UpdateDraw();
  }
  public void SetPar(float n){
    // Turns a fraction into an integer step: 0.25 gives 4, and any value of 1 or more gives 1. par
    // itself is not updated.
    step = n >= 1 ? 1 : (int)(1f/n);
    UpdateDraw();
  }
  public void SetStep(int n){
    step = n;
    UpdateDraw();
  }
  #endregion ////////////////////////////////////////////////////////// 

  #region private method
  void UpdateDraw(){
    var p = GetNumberParse(value,_count);
    for(int i=0;i<_count;i++){
      if(_number[i]!=null){
        if(i==0){
          _number[i].color = p[i]!=0||value!=0?Color.white:Color.gray;
        }else{
          // Field i turns gray when its digit is zero and value is below 10^i. For example, with
          // value 45 and i=2, 45 is below 100, so a zero there shows gray.
          _number[i].color = p[i]!=0||value>=System.Math.Pow(10,i)?Color.white:Color.gray;
        }
        _number[i].text = p[i].ToString();
      }
    }
  }
  #endregion ////////////////////////////////////////////////////////// 

  #region public event method /// public method for inspector 
  public void OnUpDown(int e){ SetUpDown(e); }
  public void OnReset(CoreSystem.Expander.ButtonEventData e){
		// Resets to 0 without the clamping and step snapping that SetUpDown applies.
		if(valueLimit>0) SoundManager5.Instance.PlaySystem(_clickAudio);
    value = 0;
    UpdateDraw();
    if(_callback!=null) _callback.Invoke(value);
  }

  public void OnUpDown(CoreSystem.Expander.ButtonEventData e){ SetUpDown(e.buttonIndex); }
  public void SetUpDown(int nx){
		if(valueLimit>0) SoundManager5.Instance.PlaySystem(_clickAudio);
    switch(_mode){
      case CMODE.dial:
        var p = GetNumberParse(value,_count);
        // A zero or negative nx counts as down. Each digit then wraps within 0 to 9 with no carry,
        // so 9 going up becomes 0 and the next digit stays unchanged.
        p[Mathf.Abs(nx)-1] += nx<=0?-1:1;
        for(int i=0;i<_count;i++){
          p[i]=p[i]>=0?p[i]:9;
          p[i]=p[i]<=9?p[i]:0;
        }
        value = SetNumberParse(p);
        break;

      case CMODE.clac:
        var x1 = (int)System.Math.Pow(10,Mathf.Abs(nx));
        // x2 is 10^(|nx|-1); for example, nx=3 gives 100. When value is below x2, down leaves it
        // unchanged and up adds x2.
        var x2 = Mathf.Abs(nx)-1!=0?(int)System.Math.Pow(10,Mathf.Abs(nx)-1):1;
        if(value<x2){
          value += nx<=0?0:x2;
        }else{
          value += nx<=0?-x2:x2;
        }
        break;

      case CMODE.mix:
        var m1 = (int)System.Math.Pow(10,System.Math.Abs(nx));
        var m2 = Mathf.Abs(nx)-1!=0?(int)System.Math.Pow(10,System.Math.Abs(nx)-1):1;
        if(value<m2){
          // m1 is 10^|nx| and m2 is 10^(|nx|-1). Going down below m2 adds m1-m2 instead. For
          // example, value 5 with nx=-2 becomes 95, while value 50 becomes 40.
          value += nx<=0?(m1-m2):m2;
        }else{
          value += nx<=0?-m2:m2;
        }
        break;

      default:break;
    }
    value = value<=valueLimit?value:valueLimit;
    value = value>=0?value:0;
    // Snaps off-step values. With value 23 and step 5, going up gives 25 if that does not exceed
    // valueLimit, otherwise 20, and going down gives 20.
    if(step>1 && value%step!=0){
      var x = value - (value%step);
      if(nx>0 && x + step <= valueLimit){
        value = x + step;
      }else{
        value = x;
      }
    }

    UpdateDraw();
    if(_callback!=null) _callback.Invoke(value);
  }
  #endregion ////////////////////////////////////////////////////////// 

  #region classes

  public enum CMODE{
    dial,
    clac,
    mix,
  }
	[System.Serializable]
	public class CountControlEvent : UnityEvent<int> {}

  #endregion ////////////////////////////////////////////////////////// 

}
