/*
 * Sprite line whose texture scrolls along its length while MoveEnable is set. Its placement uses
 * the same trimmed layout as the other line types, without arrows or a fixed height.
 */
using UnityEngine;
using DG.Tweening;

public class SpriteLine3 : SpriteLineBase {
	public bool MoveEnable;

	[SerializeField] private float _speed = 0.2f;

	private void Awake() {

	}
	private void Start () {
	}
	
	private void Update () {
		SetMoveLineUpdate();
	}
	/// <summary>
	/// Turning scrolling off writes a zero texture offset, so the pattern stops at its start
	/// position.
	/// </summary>
	public override void SetActive(bool b, int n = 0) {
		MoveEnable = b;
		if(!MoveEnable) {
			_object.GetPropertyBlock(_matBlock);
			Vector4 wk_v4 = new Vector4(1.0f , 1.0f , 0.0f ,0.0f);
			_matBlock.SetVector("_MainTex_ST", wk_v4);
			_object.SetPropertyBlock(_matBlock);
		}
	}
	public void SetMoveLineUpdate() {
		if(MoveEnable) {
			_object.GetPropertyBlock(_matBlock);
			// The x offset cycles from 0 to 1; at the default speed of 0.2 it wraps every 5
			// seconds.
			float flink = Mathf.Repeat(Time.time * _speed , 1.0f);
			Vector4 wk_v4 = new Vector4(1.0f , 1.0f , flink, 0.0f);
			_matBlock.SetVector("_MainTex_ST", wk_v4);
			_object.SetPropertyBlock(_matBlock);
		}
	}
	public override void UpdatePosition(Vector3 fm , Vector3 ds , int num = 0 , int typ = 0 , bool flp = false) {
		if(num==-1) {
			gameObject.SetActive(false) ;
		}else {
			{
				gameObject.SetActive(true) ;
				_object.sprite = _sprite[num];
				_object.flipX = flp ;
				// Only sprite 3 scrolls; any other num stops scrolling and resets the offset.
				SetActive(num==3);

				float range = Vector3.Distance(fm , ds);
				float offsetper = (range - _offsetsize) / range;
				Vector3 offInTo  = Vector3.Lerp(fm , ds , 1.0f - offsetper);
				Vector3 offOutTo = Vector3.Lerp(fm , ds , offsetper);
				offInTo.y  = fm.y;
				offOutTo.y = ds.y;

				transform.position = Vector3.Lerp(offInTo , offOutTo , 0.5f) + _offset;

				float dist1 = Vector3.Distance(offInTo, offOutTo);
				Vector2 ssz = _object.size;
				ssz.x = dist1;
				_object.size = ssz;

				Vector3 dff = offOutTo - offInTo;
				// LookRotation needs a non-zero direction, so the rotation is left as it is when
				// the trimmed ends coincide.
				if(dff != Vector3.zero) {
					_lineobject.transform.rotation = Quaternion.LookRotation(dff);
				}
			}
		}
	}
}
