/*
 * One log line. Show stores the text and runs ShowExec, which sizes the line from its text, slides
 * it in at its row and, after TimeOut seconds, sets isTimeOut. InformationLogControl polls
 * isTimeOut before removing the oldest line. Hide fades the CanvasGroup out, and SideDown shifts
 * the line up one row.
 */
using System.Collections;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Control;
using CoreSystem.Expander;

public
class InformationLogHandler : ComponentsBase 
{
	[SerializeField]Text	m_Text;
	
	public InformationLogControl.DialogQueueData Data;
	public bool isTimeOut = false;
	
	public float	TimeOut = 5.0f;
	public bool isRight = false;
	
	
	public override void ResetControlComponents()
	{
		SetControlComponents();
	}
	
	
	public override void SetControlComponents()
	{
		m_Text			= this.SetComponents<Text>( m_Text,		"Text" );
	}
	
	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	public
	void Show(InformationLogControl.DialogQueueData dl, int c)
	{
		isTimeOut = false;
		Data = dl;
		StartCoroutine( ShowExec(c) );
	}
	
	public
	void Hide()
	{
		isTimeOut = false;
		GetComponent<CanvasGroup>().DOFade( 0.0f, 0.3f ).SetEase( Ease.Linear );
	}
	
	public
	void SideDown()
	{
		// Moves the line up one 24-unit row, matching the container offset that LogTimeOutMotion
		// resets.
		var pos = GetComponent<RectTransform>().anchoredPosition;
		pos.y += 24f;
		GetComponent<RectTransform>().anchoredPosition = pos;
	}
	
	/// <summary>
	/// Rows are 24 apart going down: c = 3 gives y -72. The width is the text width plus 20, so
	/// text 100 wide gives 120 and slides from x 0 to -120, or with isRight from -1400 to -1280.
	/// moveLogs stays raised for 0.4 s, covering the 0.3 s tween, so no line is removed mid-slide.
	/// </summary>
	IEnumerator ShowExec(int c)
	{
		InformationLogControl.moveLogs++;
		m_Text.text = Data.text;
		// Waits a frame after the text is assigned before reading its width.
		yield return new WaitForEndOfFrame();
		var wh = m_Text.GetComponent<RectTransform>().sizeDelta.x + 20.0f;
		var ht = c * -24f;
		var startPos = 0f;
		var endPos = -wh;
		if(isRight)
		{
			startPos = -1280-wh;
			endPos = -1280;
		}
		
		GetComponent<RectTransform>().sizeDelta = new Vector2( wh, 24.0f );
		GetComponent<RectTransform>().anchoredPosition = new Vector2( startPos, ht );
		
		GetComponent<RectTransform>().DOAnchorPos( new Vector2( endPos, ht ), 0.3f ).SetEase( Ease.OutCubic );
		yield return new WaitForSecondsRealtime(0.4f);
		InformationLogControl.moveLogs--;
		yield return new WaitForSecondsSkip(TimeOut);
		isTimeOut = true;
	}
}
