/*
 * Draws a sprite line between two points, trimmed at both ends. It can pulse, carries a mark
 * sprite whose alpha follows the line, and can show end arrows; UpdatePosition reads its points
 * from lineData when that is set.
 */
using UnityEngine;
using DG.Tweening;

public class SpriteLine2 : SpriteLineBase {
	[SerializeField]
	private SpriteRenderer _markobject;
	[SerializeField]
	private LandImageObject _marks;

	public int flink;

	private void Awake() {

	}
	private void Start () {
	}
	
	private void Update () {
		if(lineData!=null) {
			flink = lineData.type;
		}
	}
	/// <summary>
	/// Running tweens are killed first. False therefore stops the pulse, and true restarts an
	/// endless back-and-forth fade to alpha 0.3 every 0.5 s.
	/// </summary>
	public override void SetActive(bool b, int md = 0) {
		_object.DOKill();
		if(b==true) {
			_object.DOFade(0.3f, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
		}
	}
	public override void SetAlpha(float f) {
		base.SetAlpha(f);

		Color c = _markobject.color;
		c.a = f;
		_markobject.color = c;
	}
	public override void UpdatePosition() {
		if(lineData!=null) {
			UpdatePosition(lineData.from , lineData.dest , lineData.number , lineData.type , lineData.flip);
		}
	}
	/// <summary>
	/// num -1 hides the line. Any other value selects that sprite, and only 3 turns the pulse on.
	/// </summary>
	public override void UpdatePosition(Vector3 fm , Vector3 ds , int num = 0 , int typ = 0 , bool flp = false) {
		if(num==-1) {
			gameObject.SetActive(false) ;
		}else {
			{
				gameObject.SetActive(true) ;
				_object.sprite = _sprite[num];
				_object.flipX = flp ;
				SetActive(num==3);

				// Each end is pulled in by _offsetsize along the segment, then each end's height
				// snaps back to its endpoint. Example: from (0,0,0) to (10,0,0) with _offsetsize 1
				// gives ends at x 1 and 9, a centre at x 5 plus _offset, and a width of 8.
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
				ssz.y = 0.64f ;
				_object.size = ssz;

				Vector3 dff = offOutTo - offInTo;
				if(dff != Vector3.zero) {
					_lineobject.transform.rotation = Quaternion.LookRotation(dff);
				}

				for(int i=0 ; i<_arrow.Length ; ++i) {
					_arrow[i].gameObject.SetActive(false);
				}

				// Arrows sit half the trimmed length along local z, arrow 0 at -z and arrow 1 at
				// +z; setting arrowLeft needs at least two arrows.
				if(_arrow.Length>0 && _arrowOn==true) {
					Vector3 vl;
					if(arrowRight==true) {
						_arrow[0].gameObject.SetActive(true);
						vl = Vector3.zero;
						vl.z = -(dist1/2.0f);
						_arrow[0].transform.localPosition = vl;
					}
					if(arrowLeft==true) {
						_arrow[1].gameObject.SetActive(true);
						vl = Vector3.zero;
						vl.z = +(dist1/2.0f);
						_arrow[1].transform.localPosition = vl;
					}
				}
			}
		}
	}
}
