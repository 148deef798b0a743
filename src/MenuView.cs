/*
 * Drives a full-screen black cover image for menu transitions: Awake shows it opaque, OpenMotion
 * fades it out and then hides it, and CloseMotion fades it back in and leaves it shown. Each
 * motion waits as long as its tween, so callers can yield on it to know the fade is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using TMPro;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;

public class MenuView : ViewBase 
{
	[SerializeField][SetComponent("Front")] Image _Front;


	public MenuView() : base() {}

	void Awake()
	{
		_Front.gameObject.SetActive(true);
		_Front.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		_Front.color = new Color(0,0,0,1);

	}

	void Start ()
	{

	}

	void Update ()
	{
	}

	public IEnumerator OpenMotion()
	{
		_Front.color = new Color(0,0,0,1);
		_Front.gameObject.SetActive(true);
		_Front.DOFade(0, 0.5f).SetEase(Ease.Linear);


		// A real-time wait, so it is not slowed by Time.timeScale; it matches the 0.5 s fade.
		yield return new WaitForSecondsRealtime(0.5f);

		_Front.gameObject.SetActive(false);
	}	

	public IEnumerator CloseMotion()
	{
		_Front.color = new Color(0,0,0,0);
		_Front.gameObject.SetActive(true);
		_Front.DOFade(1, 0.3f).SetEase(Ease.Linear);

		yield return new WaitForSecondsRealtime(0.3f);
	}

	public override void SetInitialize(object obj)
	{
		
	}

	public override void DrawUpdate()
	{
	}
		
}
