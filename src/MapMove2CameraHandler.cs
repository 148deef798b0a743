/*
 * Keeps a map camera above and behind the object this component sits on, which acts as a pivot
 * that other code moves. hightmove is the live zoom height, reset from _height in Awake, and
 * LateUpdate eases the camera toward the offset point each frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using Game;
using DataSet;
public class MapMove2CameraHandler : MonoBehaviour
{
  /*
   * マップカメラの高さを調整する。
   * カメラのアングル調整するとここも調整する必要あり。
   * 
   * */
  [SerializeField]
  Transform _cameraTrans;
  [SerializeField]
  bool _fps;
	[SerializeField]
  float _yoffset = 5f;
	[SerializeField]
  float _height = 20f;
	public float hightmove = 20f;
	[SerializeField]
	float _scount = 10f;
	[SerializeField]
	float _distance = 150f;
	public Transform Camera
	{
		get
		{
			return _cameraTrans;
		}
	}
	public float height
	{
		get
		{
			return _height;
		}
	}
	void Awake ()
	{
		ResetHight ();
	}
	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
	}
	void LateUpdate ()
	{
		GetLatePositionUpdate ();
	}
	public void GetPositionUpdate ()
	{
		this._cameraTrans.position = GetOffsetPosition (this.transform.position);
	}
	public void GetLatePositionUpdate ()
	{
		Vector3 v0 = GetOffsetPosition (this.transform.position);
		Vector3 v1 = this._cameraTrans.position;
		// Closes Time.deltaTime * _scount of the remaining gap per frame, about 16% at 60 fps with
		// _scount 10, so the camera trails the pivot instead of snapping to it.
		v1 = Vector3.Lerp (v1, v0, Time.deltaTime * _scount);
		this._cameraTrans.position = v1;
	}
	public void ResetHight ()
	{
		hightmove = _height;
	}
	public float HightScale ()
	{
		float v = hightmove / 20f;
		return v;
	}
	public Vector3 GetOffsetPosition (Vector3 v)
	{
		Vector3 pos = v;
		pos.x = v.x;
		// Pulls back along z by height / tan(pitch), so a view pitched down by the camera's x
		// angle reaches the pivot's height; at hightmove 20 and a pitch of 45° that is 20 units,
		// and _yoffset then adds 5.
		pos.z = pos.z - (hightmove / Mathf.Tan (this._cameraTrans.localEulerAngles.x * Mathf.Deg2Rad));
		pos.z += _yoffset;
		pos.y = hightmove + v.y;

		return pos;
	}		
	public Vector3 GetScrollPosition (Vector3 pos)
	{
		return TopViewScroll (pos);
	}
	public Vector3 TopViewScroll (Vector3 pos)
	{
		Vector3 target;
		target.y = _distance;
		target.x = pos.x;
		target.z = pos.z;
		Ray ray = new Ray (target, new Vector3 (0f, -1f, 0f));
		RaycastHit rch;
		int layerMask = 256;
		// Casts straight down from height _distance; with no hit, the y value passes through
		// unchanged.
		if (Physics.Raycast (ray, out rch, _distance + 30, layerMask)) {
			pos.y = rch.point.y;
		}
		return pos;
	}
	public Vector3 FpsScroll (Vector3 pos)
	{
		Vector3 target;
		target.y = _distance;
		target.x = pos.x;
		target.z = pos.z;
		Ray ray = new Ray (target, new Vector3 (0f, -1f, 0f));
		RaycastHit rch;
		int layerMask = 256;
		if (Physics.Raycast (ray, out rch, _distance + 30, layerMask)) {
			pos.y = rch.point.y;
		}
		return pos;
	}
}
