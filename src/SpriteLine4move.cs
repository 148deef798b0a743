/*
 * One scrolling sprite segment inside a SpriteLine4size, exposing its sprite, offset and trim size
 * for layout.
 */
using UnityEngine;

public class SpriteLine4move : MonoBehaviour {
	[SerializeField] 
	private SpriteRenderer		_sprite;
	public SpriteRenderer sprite {
		get {
			return _sprite;
		}
	}
	[SerializeField]
	private Vector3				_offset;
	public Vector3 offset {
		get {
			return _offset;
		}
	}
	[SerializeField]
	private float				_offsetsize;
	public float offsetsize {
		get {	
			return _offsetsize;
		}
	}

	public bool MoveEnable;	
	private bool _flipX;

	[SerializeField] private float _speed = 0.2f;
	private MaterialPropertyBlock _matBlocks;

	private void Awake() {
		// Stores the authored flip so SetflipX can invert requests for segments drawn mirrored.
		_flipX = _sprite.flipX;
	}
	private void Start () {
	}
	
	private void Update () {
		if(MoveEnable) {
			SetMoveLineUpdate();
		}
	}
	/// <summary>
	/// Combines the request with the authored flip as an XOR: with an authored flip of true,
	/// SetflipX(false) sets flipX to true.
	/// </summary>
	public void SetflipX(bool b) {
		_sprite.flipX = b;
		if(_flipX) {
			_sprite.flipX = !_sprite.flipX;
		}
	}
	/// <summary>
	/// Resets the texture offset to zero; the property block is created on first use.
	/// </summary>
	public void SetActive() {
		{
			_matBlocks = _matBlocks ?? new MaterialPropertyBlock();
			_sprite.GetPropertyBlock(_matBlocks);
			Vector4 wk_v4 = new Vector4(1.0f , 1.0f , 0.0f ,0.0f);
			_matBlocks.SetVector("_MainTex_ST", wk_v4);
			_sprite.SetPropertyBlock(_matBlocks);
		}
	}
	public void SetMoveLineUpdate() {
		{
			_matBlocks = _matBlocks ?? new MaterialPropertyBlock();
			_sprite.GetPropertyBlock(_matBlocks);
			// Offset x wraps from 0 to 1 every 1/_speed seconds, which is 5 s at 0.2.
			float flink = Mathf.Repeat(Time.time * _speed , 1.0f);
			Vector4 wk_v4 = new Vector4(1.0f , 1.0f , flink, 0.0f);
			_matBlocks.SetVector("_MainTex_ST", wk_v4);
			_sprite.SetPropertyBlock(_matBlocks);
		}
	}
}
