/*
 * Turns mouse drags, touch drags and the scroll wheel over a UI area into movement and zoom of a
 * map camera pivot. Input counts only while the canvas's GraphicRaycaster is enabled and the point
 * lies inside this object's rect, measured in canvas reference units. A drag moves the pivot by
 * the pointer's total offset from where the drag began, scaled by camera height, then snaps it to
 * ground and clamps it to two rectangles. Coroutines tween the pivot or field of view for other
 * code, and setters load the limits from lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using Game;
using DataSet;
public class MapMove2Handler : MonoBehaviour
{
	[SerializeField]
	Canvas _Canvas;
  /**
   * _moves ドラッグ値を調整する変数。
   * mousedrug and touchDrug
   * */
  [SerializeField]
  float _moves = 16f;
	CanvasScaler _CanvasScaler;
	GraphicRaycaster _GraphicRaycaster;
	[SerializeField]
	MapMove2CameraHandler _camera;
	[SerializeField]
	Slider _slider;
	[SerializeField]
	bool _limitZoomEnable;
	[SerializeField]
	bool _limitBaseEnable;
	[SerializeField]
	bool _limitEnable;
	[SerializeField]
	bool _zoomEnable;
	// Inspector event
	[SerializeField]
	UnityEvent _BeginDrag;
	[SerializeField]
	UnityEvent _EndDrag;
	[SerializeField]
	UnityEvent _PointerClick;
	[SerializeField]
	UnityEvent _PointerEnter;
	[SerializeField]
	UnityEvent _PointerExit;
	[SerializeField]
	Vector2 _CenterZoom = new Vector2 (0, 0);
	// zoom
	[SerializeField]
	Vector3 _limitZoom = new Vector3 (0, 200, 0);
  [SerializeField]
  Rect _limitBaseRect = new Rect(-1000f, -1000f, 2000f, 2000f);
	[SerializeField]
	Rect _limitRect = new Rect (-1000f, -1000f, 2000f, 2000f);
	[SerializeField]
	Vector3 _limitTest = Vector3.zero;
	public Vector3 startPos;
	public Vector2 mousePos;
	float scale;
	float backDist;
	Vector3 startPinch;
	public bool zoomStart = false;
	Rect _rect;
	Vector2 _refpar;
	[SerializeField]
  bool _drugStart = false;
	[SerializeField]
  bool _touchStart = false;
	Vector3 _startPos = Vector3.zero;
	Vector3 _startPosCam = Vector3.zero;
	Vector3 _nowpos = Vector3.zero;
  // Use this for initialization
  void Start ()
  {
    _CanvasScaler = _Canvas.GetComponent<CanvasScaler> ();
    _GraphicRaycaster = _Canvas.GetComponent<GraphicRaycaster> ();
    _rect = GetSizeDeltaRect ();
    _refpar = GetScreen2Ref ();
  }
  // Update is called once per frame
  void Update ()
  {
		// When the raycaster is off, both drag flags are cleared so that a later press starts a
		// new drag.
		if (RaycasterTest ()) {
			OnDrugScroll (Input.mousePosition);
			OnDrugScrollTouch (Input.touchCount);
			if (_zoomEnable) {
				OnDrugZoom ();
			}
		} else {
			_drugStart = false;
			_touchStart = false;
		}
  }
  void LateUpdate ()
  {
  }
	bool RaycasterTest ()
	{
		bool r = false;
		if (_GraphicRaycaster != null) {
			r = _GraphicRaycaster.enabled;
		}
		return r;
	}
  Rect GetSizeDeltaRect ()
  {
    Rect r = Rect.zero;
    RectTransform rect_TR = GetComponent<RectTransform> ();
    if (rect_TR != null) {
      r = new Rect (rect_TR.anchoredPosition, rect_TR.sizeDelta);
    }
    return r;
  }
  /// <summary>
  /// Divides the reference resolution by the screen size, so a 1920-wide reference on a 960-pixel
  /// screen gives 2. It is taken once in Start and is zero when no CanvasScaler exists.
  /// </summary>
  Vector2 GetScreen2Ref ()
  {
    Vector2 v = Vector2.zero;
    if (_CanvasScaler != null) {
      Vector2 dim = _CanvasScaler.referenceResolution;
      v.x = dim.x / Screen.width;
      v.y = dim.y / Screen.height;
    }
    return v;
  }
  /// <summary>
  /// The rect from Start has its corner at anchoredPosition and extends by sizeDelta, so the test
  /// runs in canvas reference units rather than screen pixels.
  /// </summary>
  bool CheckRectPosition (Vector2 v)
  {
    bool r = false;
    v.x = v.x * _refpar.x;
    v.y = v.y * _refpar.y;
    r = _rect.Contains (v);
    return r;
  }
  // 絶対値のスクロール処理
  void DrugScrollBegin (Vector3 pos)
  {
		_startPos = pos;
		_startPosCam = this._camera.transform.position;
  }
  void DrugScroll (Vector3 pos)
  {
		/*
		 * posDiff カーソルの移動距離
		 * */
		Vector3 posDiff = _startPos - pos;
		/*
		 * cam 現在のカメラの位置
		 * */
		Vector3 cam = _startPosCam;
		/*
		 * ドラッグ分の移動先の座標
		 * */
		cam.x = cam.x + (posDiff.x / _moves) * this._camera.HightScale ();
    // Screen y drives world z. For example, a pointer moved 160 pixels left gives posDiff.x 160;
    // divided by _moves 16 that is 10, and times HightScale 2 at height 40 it becomes 20 units in
    // +x.
    cam.z = cam.z + (posDiff.y / _moves) * this._camera.HightScale ();
    cam = _camera.GetScrollPosition (cam);
    // Ground height comes first, then the base clamp and the limit clamp apply in turn. Where the
    // two rectangles overlap, the pivot ends in their overlap; otherwise the limit rect wins.
    cam = PosCorrectionBase (cam);
    cam = PosCorrection (cam);
    _camera.transform.position = cam;
  }
  void OnDrugScroll (Vector2 pos)
  {
    if (Input.GetMouseButton (0)) {
      if (CheckRectPosition (pos)) {
        // The first held frame inside the rect only records the start. Leaving the rect or
        // releasing the button clears _drugStart, so coming back begins a fresh drag from the new
        // point.
        if (!_drugStart) {
          DrugScrollBegin (pos);
          _drugStart = true;
        } else if (_drugStart) {
          DrugScroll (pos);
        }
      }else {
        _drugStart = false;
      }
    } else {
      _drugStart = false;
    }
  }
	void OnDrugZoom ()
	{
		float f = Input.GetAxis ("Mouse ScrollWheel");
		DrugZoom (f);
	}
	void DrugZoom (float scroll)
	{
		// Changes the height by one unit per frame whatever the wheel's magnitude, then clamps it
		// to _limitZoom.x..y, which is 0 to 200 by default.
		if (scroll > 0f) {
			_camera.hightmove++;
		} else if (scroll < 0f) {
			_camera.hightmove--;
		}
		_camera.hightmove = Mathf.Clamp (_camera.hightmove, _limitZoom.x, _limitZoom.y);
	}
  void OnDrugScrollTouch (int tc)
  {
    // Reads only the first touch. Its Began phase inside the rect records the start, and each
    // Moved phase inside the rect scrolls.
    if (tc >= 1) {
      Touch t = Input.GetTouch (0);
      Vector2 pos = t.position;
      if (CheckRectPosition (pos)) {
        if (t.phase == TouchPhase.Began) {
          DrugScrollBegin (pos);
        } else if (t.phase == TouchPhase.Moved) {
          DrugScroll (pos);
        }
      }
    }
  }

	/// <summary>
	/// lmt holds xMin, xMax, zMin and zMax at indices 0–3 and the zoom minimum and maximum at 4–5,
	/// each read only when the matching flag is set; cnt supplies two values for _CenterZoom.
	/// </summary>
	public void SetLimit (List < float > cnt, List < float > lmt)
	{
		if (cnt != null) {
			_CenterZoom.x = cnt [0];
			_CenterZoom.y = cnt [1];
		}
		if (_limitZoomEnable) {
			_limitZoom.x = lmt [4];
			_limitZoom.y = lmt [5];
		}

		if (_limitEnable) {
			_limitRect.xMin = lmt [0];
			_limitRect.xMax = lmt [1];
			_limitRect.yMin = lmt [2];
			_limitRect.yMax = lmt [3];
		}
		
	}
  public void SetLimitRect (List<float> lmt)
  {
    _limitRect.xMin = lmt [0];
    _limitRect.xMax = lmt [1];
    _limitRect.yMin = lmt [2];
    _limitRect.yMax = lmt [3];
  }
  public void SetLimitRectReset ()
  {
    // Restores the default span of -1000 to 1000 on both axes.
    _limitRect.x = -1000f;
    _limitRect.y = -1000f;
    _limitRect.width = 2000f;
    _limitRect.height = 2000f;
  }
	public void SetLimitBase (List < Vector3 > lmt)
	{
		if (_limitBaseEnable) {
			// The box starts at zero, so it always contains the origin. Points with x 10 and 30
			// and z 5 and -8 give x 0..30 and z -8..5, and an empty list collapses the box to the
			// origin.
			_limitBaseRect.xMin = 0f;
			_limitBaseRect.xMax = 0f;
			_limitBaseRect.yMin = 0f;
			_limitBaseRect.yMax = 0f;
			for (var i = 0; i < lmt.Count; i++) {
				Vector3 v = lmt [i];
				if (_limitBaseRect.xMin > v.x) {
					_limitBaseRect.xMin = v.x;
				}
				if (_limitBaseRect.xMax < v.x) {
					_limitBaseRect.xMax = v.x;
				}
				if (_limitBaseRect.yMin > v.z) {
					_limitBaseRect.yMin = v.z;
				}
				if (_limitBaseRect.yMax < v.z) {
					_limitBaseRect.yMax = v.z;
				}
			}
		}
	}
	public IEnumerator MoveCameraFix (float t, bool b = false, Ease e = Ease.OutQuart)
	{
		Debug.LogFormat ("MoveCameraFix {0}", this.transform.position);
		// Shakes the pivot for t seconds and returns at once, without waiting for the shake to
		// finish.
		_camera.transform.DOShakePosition (t, 5f, 50, 90, false, true).SetEase (e);
		yield break;
	}
	public IEnumerator MoveCamera (Vector3 v, float t, bool b = false, Ease e = Ease.OutQuart)
	{
		// Here the limit clamp runs before the ground snap, and the base rect is not applied.
		v = PosCorrection (v);
		v = _camera.GetScrollPosition (v);
		Debug.LogFormat ("MoveCamera {0} -> {1}", this.transform.position, v);
		_camera.transform.DOMove (v, t).SetEase (e);
		yield return new WaitForSeconds (t);
	}
	public IEnumerator MoveCameraWait (Vector3 v, float t = 0f,bool w = true, Ease e = Ease.OutQuart)
	{
		v = PosCorrection (v);
		v = _camera.GetScrollPosition (v);
		Debug.LogFormat ("MoveCamera {0} -> {1}", this.transform.position, v);
		_camera.transform.DOMove (v, t).SetEase (e);
        // With w false, the coroutine resumes after one frame instead of after t seconds.
        if(w) {
            yield return new WaitForSeconds (t);
        }else {
            yield return null;
        }
	}
	public IEnumerator FovCameraWait (float v = 1f, float t = 0f,bool w = true, Ease e = Ease.OutQuart)
	{
		Debug.LogFormat ("MoveCamera {0} -> {1}", this.transform.position, v);
		_camera.Camera.GetComponent<Camera>().DOFieldOfView (v, t).SetEase (e);
        if(w) {
            yield return new WaitForSeconds (t);
        }else {
            yield return null;
        }
	}
	public IEnumerator MoveCamera (Vector3 v0, Vector3 v1, float t)
	{
		Vector3 v = Vector3.Lerp (v0, v1, 0.5f);
		v = PosCorrection (v);
		v = _camera.GetScrollPosition (v);
		_camera.transform.DOMove (v, t).SetEase (Ease.OutQuart);
		yield return new WaitForSeconds (t);
	}
	public void SetCamera (Vector3 v, bool b = false)
	{
		// Sets the pivot directly, with no clamping and no ground snap.
		_camera.transform.position = v;
	}
	public Vector3 PosCorrectionBase (Vector3 v)
	{
		v.x = Mathf.Clamp (v.x, _limitBaseRect.xMin, _limitBaseRect.xMax);
		v.z = Mathf.Clamp (v.z, _limitBaseRect.yMin, _limitBaseRect.yMax);
		return v;
	}
	public Vector3 PosCorrection (Vector3 v)
	{
		v.x = Mathf.Clamp (v.x, _limitRect.xMin, _limitRect.xMax);
		v.z = Mathf.Clamp (v.z, _limitRect.yMin, _limitRect.yMax);
		return v;
	}
	public void UpdateSlider ()
	{
		var p = this._camera.transform.position;
		// Normalises the zoom, so height 50 within 0..200 gives 0.25.
		_slider.value = Mathf.InverseLerp (_limitZoom.x, _limitZoom.y, _camera.hightmove);
	}
}
