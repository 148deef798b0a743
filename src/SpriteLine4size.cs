/*
 * Groups several SpriteLine4move segments and applies colour, alpha and placement to each of them.
 */
using UnityEngine;

public class SpriteLine4size : MonoBehaviour {
	[SerializeField]
	private SpriteLine4move[]	_object;
	[SerializeField]
	private GameObject			_lineobject;

	public void SetColor(Color c) {
		for(int i=0 ; i<_object.Length ; ++i) {
			_object[i].sprite.color = c;
		}
	}
	public void SetAlpha(float f) {
		for(int i=0 ; i<_object.Length ; ++i) {
			Color c = _object[i].sprite.color;
			c.a = f;
			_object[i].sprite.color = c;
		}
	}
	private void Awake() {

	}
	private void Start () {
	}
	
	private void Update () {
	}
	public void UpdatePosition(Vector3 fm , Vector3 ds , int typ = 0 , bool flp = false) {
		for(int i=0 ; i<_object.Length ; ++i) {
			UpdatePositions(_object[i] , fm , ds , typ , flp);
		}
	}
	/// <summary>
	/// Resets the segment's scroll, trims fm and ds by the segment's offsetsize, sets its width to
	/// the trimmed length, and places this object at the midpoint plus the segment's offset. Each
	/// pass writes this object's position and _lineobject's rotation, so with several segments the
	/// last one decides both.
	/// </summary>
	public void UpdatePositions(SpriteLine4move obj , Vector3 fm , Vector3 ds , int typ = 0 , bool flp = false) {
		{
			obj.SetActive();

			float range = Vector3.Distance(fm , ds);
			float offsetper = ( range - obj.offsetsize ) / range;
			Vector3 offInTo  = Vector3.Lerp(fm , ds , 1.0f - offsetper);
			Vector3 offOutTo = Vector3.Lerp(fm , ds , offsetper);
			offInTo.y  = fm.y;
			offOutTo.y = ds.y;

			transform.position = Vector3.Lerp(offInTo , offOutTo , 0.5f) + obj.offset;

			float dist1 = Vector3.Distance(offInTo, offOutTo);
			Vector2 ssz = obj.sprite.size;
			ssz.x = dist1;
			obj.sprite.size = ssz;

			Vector3 dff = offOutTo - offInTo;
			if(dff != Vector3.zero) {
				_lineobject.transform.rotation = Quaternion.LookRotation(dff);
			}
		}
	}
}
