/*
 * Moves a map camera within a clamped area in response to pointer drags, scroll and pinch input,
 * and runs DOTween camera moves and field-of-view tweens for callers that yield its coroutines.
 * Drag and scroll each build a candidate position and pass it through PosCorrection, which clamps
 * height to _limitZoom and ground position to _limitRect. SetLimit replaces those bounds. Height
 * and a 0..1 slider value convert back and forth through UpdateSlider and ScrollPosY. The
 * GetOffset and GetZPos helpers shift z by a height-dependent amount, the height divided by the
 * tangent of an angle. The pointer callbacks also raise UnityEvents assigned in the inspector.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using MapScene;
using System;
using UnityEngine.Events;

/// <summary>
/// マップ制御
/// </summary>
public class MapMoveHandler : MonoBehaviour, IScrollHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Start replaces any inspector value with the main camera's transform. Every move except
    /// ScrollPos goes through this reference.
    /// </summary>
    [SerializeField]
    private Transform _camera;

    [SerializeField]
    private Slider _slider;

    /// <summary>
    /// OnScroll changes the height only while this is true.
    /// </summary>
    [SerializeField]
    private bool _zoomlock;

    [SerializeField]
    private Vector2 _CenterZoom = new Vector2(0f, 0f);

    /// <summary>
    /// x and y are the minimum and maximum camera height used by PosCorrection, UpdateSlider and
    /// ScrollPosY. SetLimit does not change z.
    /// </summary>
    [SerializeField]
    private Vector3 _limitZoom = new Vector3(30f, 80f, 40f);

    /// <summary>
    /// Ground bounds: x..y clamps the camera's x, and z..w clamps its z.
    /// </summary>
    [SerializeField]
    private Vector4 _limitRect = new Vector4(-170f, 170f, -150f, 150f);

    /// <summary>
    /// A nonzero component here overrides the matching value that SetLimit reads from its list.
    /// Zero means the list value is used.
    /// </summary>
    [SerializeField]
    private Vector3 _limitZoomSet = default(Vector3);

    [SerializeField]
    private Vector4 _limitRectSet = default(Vector4);

    /// <summary>
    /// Set to the camera position at drag start and again after every drag step.
    /// </summary>
    [SerializeField]
    private Vector3 _limitTest = Vector3.zero;

    [SerializeField]
    private UnityEvent _BeginDrag;

    [SerializeField]
    private UnityEvent _EndDrag;

    [SerializeField]
    private UnityEvent _PointerClick;

    [SerializeField]
    private UnityEvent _PointerEnter;

    [SerializeField]
    private UnityEvent _PointerExit;

    /// <summary>
    /// Both anchors are captured in OnBeginDrag. Each OnDrag offsets from them rather than from the
    /// previous frame, so every step depends only on the total pointer movement since the drag
    /// began.
    /// </summary>
    public Vector3 startPos;

    public Vector2 mousePos;

    private float scale;

    /// <summary>
    /// The finger or mouse spread when a pinch starts. Together with startPinch, the camera
    /// position at that moment, it is the reference every later pinch step is measured against.
    /// </summary>
    private float backDist;

    private Vector3 startPinch;

    /// <summary>
    /// While true, Update copies the camera height into the slider every frame.
    /// </summary>
    public bool zoomStart;

    /// <summary>
    /// The mouse position when the middle button went down. It stays fixed as the reference for the
    /// mouse pinch emulation.
    /// </summary>
    private Vector3 tt;

    private void Start()
    {
        _camera = Camera.main.transform;
    }

    private void Update()
    {
        if (zoomStart)
        {
            UpdateSlider();
        }
    }

    private void LateUpdate()
    {
    }

    /// <summary>
    /// Pinch zoom sets the height to the height recorded at the gesture's start plus the change in
    /// spread divided by 10. Spreading two fingers by 100 pixels raises the camera by 10 before
    /// clamping.
    /// </summary>
    private void Pinch()
    {
        if (Input.touchCount >= 2)
        {
            UnityEngine.Debug.Log(StringExtensions.Monitor("Input.touchCount = {0}", (object)Input.touchCount));
            Touch touch = Input.GetTouch(0);
            Touch touch2 = Input.GetTouch(1);
            if (touch2.phase == TouchPhase.Began)
            {
                startPinch = Camera.main.transform.position;
                backDist = Vector2.Distance(touch.position, touch2.position);
            }
            else if (touch.phase == TouchPhase.Moved && touch2.phase == TouchPhase.Moved)
            {
                float dist = Vector2.Distance(touch.position, touch2.position);
                scale = (dist - backDist) / 10f;
                UnityEngine.Debug.Log(StringExtensions.Monitor("scale = {0}", (object)scale));
                if (scale != 0f)
                {
                    ScrollPos(startPinch, scale);
                }
            }
        }
        // Holding the middle mouse button stands in for a pinch. The spread is the distance from
        // the press point to the current mouse position plus (10,10), so it starts at about 14.14
        // and grows as the mouse moves away.
        if (Input.GetMouseButton(2))
        {
            UnityEngine.Debug.Log(StringExtensions.Monitor("Input.touchCount = {0}", (object)Input.touchCount));
            Vector3 vector3 = new Vector2(10f, 10f);
            if (Input.GetMouseButtonDown(2))
            {
                startPinch = Camera.main.transform.position;
                Vector3 mousePosition = Input.mousePosition;
                tt = mousePosition;
                Vector3 vector4 = mousePosition + vector3;
                backDist = Vector2.Distance(tt, vector4);
            }
            else
            {
                Vector3 mousePosition = Input.mousePosition;
                float dist2 = Vector2.Distance(tt, mousePosition + vector3);
                scale = (dist2 - backDist) / 10f;
                UnityEngine.Debug.Log(StringExtensions.Monitor("scale = {0}", (object)scale));
                if (scale != 0f)
                {
                    ScrollPos(startPinch, scale);
                }
            }
        }
    }

    /// <summary>
    /// cnt needs at least two entries and lmt at least six: indices 0-3 hold the ground rectangle
    /// and 4-5 the minimum and maximum height. A shorter list throws ArgumentOutOfRangeException.
    /// </summary>
    public void SetLimit(List<float> cnt, List<float> lmt)
    {
        _CenterZoom.x = cnt[0];
        _CenterZoom.y = cnt[1];
        _limitZoom.x = ((_limitZoomSet.x == 0f) ? lmt[4] : _limitZoomSet.x);
        _limitZoom.y = ((_limitZoomSet.y == 0f) ? lmt[5] : _limitZoomSet.y);
        _limitRect.x = ((_limitRectSet.x == 0f) ? lmt[0] : _limitRectSet.x);
        _limitRect.y = ((_limitRectSet.y == 0f) ? lmt[1] : _limitRectSet.y);
        _limitRect.z = ((_limitRectSet.z == 0f) ? lmt[2] : _limitRectSet.z);
        _limitRect.w = ((_limitRectSet.w == 0f) ? lmt[3] : _limitRectSet.w);
    }

    /// <summary>
    /// Starts a DOTween move and waits its duration, so a yielding caller resumes about when the
    /// tween ends. With b false the target first gets GetOffset's z shift; with b true it is used
    /// as given.
    /// </summary>
    public IEnumerator MoveCamera(Vector3 v, float t, bool b = false, Ease e = Ease.OutQuart)
    {
        if (!b)
        {
            v = GetOffset(v);
        }
        Debug.LogFormat("MoveCamera {0} -> {1}", base.transform.position, v);
        _camera.DOMove(v, t, false).SetEase(e);
        yield return new WaitForSeconds(t);
    }

    /// <summary>
    /// Always applies GetOffset. With w false it resumes after one frame while the tween keeps
    /// running.
    /// </summary>
    public IEnumerator MoveCameraWait(Vector3 v, float t = 0f, bool w = true, Ease e = Ease.OutQuart)
    {
        v = GetOffset(v);
        Debug.LogFormat("MoveCamera {0} -> {1}", base.transform.position, v);
        _camera.DOMove(v, t, false).SetEase(e);
        if (w)
        {
            yield return new WaitForSeconds(t);
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Tweens the camera's field of view to v over t seconds, waiting in the same way as
    /// MoveCameraWait.
    /// </summary>
    public IEnumerator FovCameraWait(float v = 1, float t = 0f, bool w = true, Ease e = Ease.OutQuart)
    {
        _camera.GetComponent<Camera>().DOFieldOfView(v, t).SetEase(e);
        if (w)
        {
            yield return new WaitForSeconds(t);
        }
        else
        {
            yield return null;
        }
    }

    /// <summary>
    /// Moves to the midpoint of the two points, with z shifted by GetZPos's fixed 66-degree rule.
    /// </summary>
    public IEnumerator MoveCamera(Vector3 v0, Vector3 v1, float t)
    {
        Vector3 v = Vector3.Lerp(v0, v1, 0.5f);
        v = GetZPos(v);
        _camera.DOMove(v, t, false).SetEase(Ease.OutQuart);
        yield return new WaitForSeconds(t);
    }

    /// <summary>
    /// Places the camera without a tween. b true uses v as given; otherwise z is shifted by
    /// GetZPos.
    /// </summary>
    public void SetCamera(Vector3 v, bool b = false)
    {
        Vector3 position = b ? v : GetZPos(v);
        _camera.transform.position = position;
    }

    public void OnBeginDrag(PointerEventData ev)
    {
        // Only a single-touch or left-button drag starts a pan, and the begin event is raised only
        // under the same condition.
        if (Input.touchCount < 2 && ev.button == PointerEventData.InputButton.Left)
        {
            _BeginDrag.Invoke();
            mousePos = ev.position;
            startPos = _camera.position;
            _limitTest = _camera.position;
        }
    }

    public void OnDrag(PointerEventData ev)
    {
        if (Input.touchCount < 2 && ev.button == PointerEventData.InputButton.Left)
        {
            // Pointer movement is reversed and scaled by camera height over 400: at height 80, a
            // 100-pixel drag moves the camera 20 units. Screen x maps to world x and screen y to
            // world z, so higher views pan further.
            Vector2 vector = mousePos - ev.position;
            Vector3 vector2 = startPos;
            float num = startPos.y;
            vector2.x += vector.x * num / 400f;
            vector2.z += vector.y * num / 400f;
            vector2 = PosCorrection(vector2);
            _camera.position = vector2;
            _limitTest = _camera.position;
        }
    }

    public void OnScroll(PointerEventData ev)
    {
        // Each scroll notch moves the height by one unit, up for a positive delta and down for a
        // negative one. ScrollPos then clamps the result.
        if (_zoomlock)
        {
            float num = 1f;
            if (Input.touchCount < 2)
            {
                float num2 = 1f;
                Vector3 position = _camera.position;
                Vector2 scrollDelta = ev.scrollDelta;
                if (scrollDelta.y > 0f)
                {
                    num2 = num;
                }
                else if (ev.scrollDelta.y < 0f)
                {
                    num2 = 0f - num;
                }
                ScrollPos(position, num2);
            }
        }
    }

    public void ScrollPos(Vector3 v, float f)
    {
        // Writes Camera.main, the same transform that Start stores in _camera.
        v.y += f;
        v = PosCorrection(v);
        Camera.main.transform.position = v;
    }

    /// <summary>
    /// Clamps y to the height range and x and z to the ground rectangle. With the default rectangle
    /// (-170,170,-150,150), a z of 200 becomes 150.
    /// </summary>
    public Vector3 PosCorrection(Vector3 v)
    {
        v.y = Mathf.Clamp(v.y, _limitZoom.x, _limitZoom.y);
        float t = Mathf.InverseLerp(_limitZoom.x, _limitZoom.z, v.y);
        Vector4 vector = new Vector4(_limitRect.x, _limitRect.y, _limitRect.z, _limitRect.w);
        v.x = Mathf.Clamp(v.x, vector.x, vector.y);
        v.z = Mathf.Clamp(v.z, vector.z, vector.w);
        return v;
    }

    public void UpdateSlider()
    {
        Vector3 position = _camera.position;
        // Maps height to 0..1: with heights 30 to 80, a y of 55 gives 0.5.
        _slider.value = Mathf.InverseLerp(_limitZoom.x, _limitZoom.y, position.y);
    }

    public void ScrollPosY(float f)
    {
        // Inverse of UpdateSlider: f 0.5 between 30 and 80 gives height 55. Mathf.Lerp clamps f to
        // 0..1, and x and z are left as they are.
        float y = Mathf.Lerp(_limitZoom.x, _limitZoom.y, f);
        Vector3 position = _camera.position;
        position.y = y;
        _camera.position = position;
    }

    public Vector3 GetOffsetOrig(Vector3 v)
    {
        // Adds the offset rather than subtracting it as GetOffset does, using the camera's current
        // x rotation as the angle.
        float zOffset = GetZOffset(v.y, _camera.localEulerAngles.x);
        v.z += zOffset;
        return v;
    }

    public Vector3 GetOffset(Vector3 v)
    {
        // The offset is v.y divided by the tangent of the camera's x rotation. At 45 degrees and y
        // 40, z decreases by 40.
        float zOffset = GetZOffset(v.y, _camera.localEulerAngles.x);
        v.z -= zOffset;
        return v;
    }

    /// <summary>
    /// Shifts z by the difference between the offsets at heights y and y+a for angle d, which works
    /// out to -a/tan(d). With a 10 and d 45, z drops by 10.
    /// </summary>
    public Vector3 GetOffset(Vector3 v, float d, float a)
    {
        float num = v.y;
        float zOffset = GetZOffset(num, d);
        float zOffset2 = GetZOffset(num + a, d);
        v.z += zOffset - zOffset2;
        return v;
    }

    public float GetZOffset(float y, float d)
    {
        // d is in degrees. As it nears 0 the tangent nears zero and the offset grows without
        // bound.
        float value = d * ((float)Math.PI / 180f);
        float num = y / Mathf.Tan(value);
        return num;
    }

    public Vector3 GetZPos(Vector3 v)
    {
        Vector3 result = new Vector3(v.x, v.y, v.z);
        // Subtracts y/tan(66°), about 0.445 per unit of height, so y 40 lowers z by about 17.8.
        result.z = v.z - GetZPos(v.y);
        return result;
    }

    /// <summary>
    /// Gets the Z position.
    /// </summary>
    /// <returns>The Z position.</returns>
    public Vector3 GetZPos(Vector3 v, Vector3 d)
    {
        Vector3 result = new Vector3(v.x, v.y, v.z);
        // Only d.x is used as the angle.
        result.z = v.z - GetZPos(v.y, d.x);
        return result;
    }

    public float GetZPos(float y)
    {
        float value = 66f * ((float)Math.PI / 180f);
        float num = y / Mathf.Tan(value);
        return num;
    }

    public float GetZPos(float y, float d)
    {
        // Uses 90-d, so the result equals y·tan(d). A d of 24 reproduces the fixed 66-degree
        // version.
        float value = (90f - d) * ((float)Math.PI / 180f);
        float num = y / Mathf.Tan(value);
        return num;
    }

    public void OnPointerClick(PointerEventData ev)
    {
        _PointerClick.Invoke();
    }

    public void OnPointerEnter(PointerEventData ev)
    {
        _PointerEnter.Invoke();
    }

    public void OnPointerExit(PointerEventData ev)
    {
        _PointerExit.Invoke();
    }

    public void OnEndDrag(PointerEventData ev)
    {
        // Raised for every drag end, without the touch-count and button check that OnBeginDrag
        // applies.
        _EndDrag.Invoke();
    }
}
