/*
 * Keeps a shadow sprite under a target sprite, working in LateUpdate, which Unity runs after every
 * Update. The shadow is hidden when the target is inactive or has no sprite. Otherwise its width
 * follows the target's texture, it copies the target's alpha, and it sits at world height zero.
 */
using UnityEngine;

using CoreSystem;

public class UnitShadowHandler : CoreMonoBehaviour
{

	[SerializeField]
	SpriteRenderer _taget;

    [SetComponent("this")]
 	[SerializeField]
    SpriteRenderer _shadow;

	//---------------------------------------------------------------------------------------
    //	↓ライフサイクル
    //---------------------------------------------------------------------------------------

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }
    
    void Update()
    {
    }

	void LateUpdate()
	{
		//----------------------------------------------------------
		//	影
		//----------------------------------------------------------
		ShadowUpdate();
	}
	
	//---------------------------------------------------------------------------------------
    //	↓Private
    //---------------------------------------------------------------------------------------

    private void ShadowUpdate()
    {
		if(_shadow != null) {
			// Checks the target object's own active flag and that a sprite is assigned.
			_shadow.enabled = _taget.gameObject.activeSelf && _taget.sprite != null;
			if(_shadow.enabled) {
				var textureRect = _taget.sprite.textureRect;
				float x;
				Vector3 vs = _shadow.transform.localScale;
				// Width-only scale from the texture rect. For example, a 200-wide rect gives 200 *
				// 0.01 * 0.8 = 1.6. The Y and Z scale are kept.
				x = textureRect.width * 0.01f * 0.8f;
				vs.x = x;
				_shadow.transform.localScale = vs;
				Color c = _shadow.color;
				// Copying the target's alpha makes the shadow fade with the target.
				c.a = _taget.color.a;
				_shadow.color = c;
				Vector3 vt = _taget.transform.position;
				// Keeps the target's x and z but drops the shadow to world y of zero.
				vt.y = 0;
				_shadow.transform.position = vt;
			}
		}
	}
};
