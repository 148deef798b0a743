using System.Collections;
using UnityEngine;

/// <summary>
/// CoreModalControl が扱うモーダル (ControlBase)
/// </summary>
public interface ICoreModalControl
{
	/// <summary>
	/// OnOpen and OnClose are coroutines. Callers must run them with StartCoroutine or yield on
	/// them, or their bodies do nothing.
	/// </summary>
	IEnumerator OnOpen();
	IEnumerator OnClose();
	void OnPreOpen(GameObject robj);
	void OnKeyUpdate();
	void OnRightClick();
	void OnClick();
	void SetRaycastEnabled(bool b);
	void CallUpdateDrawEvent();
}

/// <summary>
/// シーン読み込み後、CoreModalControl の準備ができるまで無効にしておくコンポーネントの印
/// </summary>
public interface IModalStartDelay
{
}

/// <summary>
/// ControlBase.CallUpdateDrawEvent で再描画を受け取る
/// </summary>
public interface ICallUpdareDraw
{
	void OnCallUpdareDraw();
}

namespace CoreSystem.Modals
{
}
