/*
 * Gives this graphic its own material copy on Awake, so changes to material affect only this
 * object. It also exposes the graphic's colour, enabled flag and typed casts.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class MaterialHandler: MonoBehaviour {

    [SerializeField]
    private MaskableGraphic _image;

    public RawImage rawimage{
		// The cast throws if the graphic is not a RawImage.
		get{ return (RawImage)_image;}
	}
    public Image image{
		get{ return (Image)_image;}
	}
    public Color color{
		get{ return _image.color;}
		set{ _image.color =value;}
	}
    public bool targetEnabled{
		get{ return _image.enabled;}
		set{ _image.enabled =value;}
	}
	public Material material;
	void Awake () {
        //
        //マテリアルを生成してインスタンス化するとその度にDEBUG領域に登録される（Destroyしても消えない）
        //
		material=(Material)Object.Instantiate(_image.material);
		_image.material=material;
	}
	void Start () {
	}
}
