/*
 * Loops a UI Image through four sprite frames. Every frame it copies the public pos (offset 500 on
 * z), rot, scale and colour onto this object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem.AdvSystem
{
/// <summary>
/// image画像をスライディングさせる
/// </summary>
public class EffectSlideImage : MonoBehaviour
{
    [SerializeField]
    private Image parent;

    public Vector3 pos;
    public Vector3 rot;
    public Vector3 scale = Vector3.one;
    public Sprite[] image;
    public float time = 0.2f;
    public float speed = 1.0f;
    public Color imageColor = Color.white;
    private float _times = 0f;
    private int _count = 0;
	
	/// <summary>
	/// スタート処理
	/// </summary>
	private void Start ()
	{
		
	}

    /// <summary>
    /// リセット
    /// </summary>
    public void ValueReset()
    {
        _times = 0;
        _count = 0;
        time = 0.2f;
        speed = 1.0f;
    }

	/// <summary>
	/// 更新処理
	/// </summary>
	private void Update ()
	{
        _times+= Time.deltaTime;
        _times%= time * speed;
        // The wrapped timer picks one of four equal slots of time*speed. With 0.5 and 1.0, _times
        // 0.3 gives 0.3/0.125 = 2, so image needs four sprites.
        int wk = (int)(_times / (time * speed / 4));
        parent.sprite = image[wk];
        parent.color = imageColor;
        transform.localPosition = new Vector3(0, 0, 500) + pos;
        transform.localEulerAngles = rot;
		transform.localScale=this.scale;
	}
}
}
