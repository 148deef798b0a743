/*
 * Shows only the child layout at index num and passes the endpoints to it; num -1, or a value past
 * the array, hides all of them.
 */
using UnityEngine;

public class SpriteLine4 : SpriteLineBase {
	[SerializeField]
	protected SpriteLine4size[]	_lineobjects;

	private void Awake() {

	}
	private void Start () {
	}
	
	private void Update () {
	}
	public override void UpdatePosition(Vector3 fm , Vector3 ds , int num = 0 , int typ = 0 , bool flp = false) {
		for(int i=0 ; i<_lineobjects.Length ; ++i) {
			bool en = (i==num);
			_lineobjects[i].gameObject.SetActive(i==num);
			if(en==true) {
				_lineobjects[i].UpdatePosition(fm , ds , typ , flp);
			}
		}
	}
}
