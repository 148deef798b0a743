/*
 * Draws a connection between the two points of a LineData as a sprite placed at their midpoint,
 * stretched to their distance and turned to face along them. It also handles the looping fade and
 * an optional mark sprite chosen from the line's type. SetTransform stores the data and redraws
 * it, and Update copies the type into flink every frame.
 */
using CoreSystem;
using DG.Tweening;
using System.Runtime.CompilerServices;
using UnityEngine;

public class SpriteLine : ComponentsBase
{
    [SerializeField]
    private SpriteRenderer[] _arrow;
    [SerializeField]
    private LandImageObject _marks;
    [SerializeField]
    private SpriteRenderer _markobject;
    [SerializeField]
    private SpriteRenderer _object;
    [SerializeField]
    private Vector3 _offset;
    [SerializeField]
    private Sprite[] _sprite;
    public int flink;
    public LineDrawerData.LineData lineData;

    public void SetAlpha(float f)
    {
        Color c = this._object.color;
        c.a = f;
        this._object.color = c;
        c = this._markobject.color;
        c.a = f;
        this._markobject.color = c;
    }

    public void SetColor(Color c)
    {
        this._object.color = c;
    }

    /// <summary>
    /// Kills running tweens and resets to opaque white, then, when b is set, fades to 0.3 alpha
    /// over 0.5 seconds and back again without end.
    /// </summary>
    public void SetFlash(bool b)
    {
        this._object.DOKill(false);
        this._object.color = Color.white;
        if (b)
        {
            this._object.DOFade(0.3f, 0.5f).SetEase<Tweener>(Ease.Linear).SetLoops<Tweener>(-1, LoopType.Yoyo);
        }
    }

    public void SetMaterial(Material ma)
    {
    }

    /// <summary>
    /// Both vectors are ignored; the line is redrawn from the stored lineData.
    /// </summary>
    public void SetTransform(Vector3 f, Vector3 d)
    {
        this.UpdatePosition();
    }

    public void SetTransform(LineDrawerData.LineData l)
    {
        this.lineData = l;
        this.UpdatePosition();
    }

    private void Start()
    {
    }

    private void Update()
    {
        if (this.lineData != null)
        {
            this.flink = this.lineData.type;
        }
    }

    public void UpdatePosition()
    {
        // lineData.number selects the sprite, and number 3 also starts the looping fade.
        this._object.sprite = this._sprite[this.lineData.number];
        this._object.flipX = this.lineData.flip;
        this._object.DOKill(false);
        this._object.color = Color.white;
        if (this.lineData.number == 3)
        {
            this._object.DOFade(0.3f, 0.5f).SetEase<Tweener>(Ease.Linear).SetLoops<Tweener>(-1, LoopType.Yoyo);
        }
        base.transform.position = Vector3.Lerp(this.lineData.from, this.lineData.dest, 0.5f) + this._offset;
        Vector2 si = this._object.size;
        // The sprite width becomes the full from-to distance, and because the object sits at the
        // midpoint the line spans both ends.
        si.x = Vector3.Distance(this.lineData.from, this.lineData.dest);
        this._object.size = si;
        float f = this.lineData.dest.x - this.lineData.from.x;
        float d = this.lineData.dest.z - this.lineData.from.z;
        Vector3 v = base.transform.localEulerAngles;
        v.x = 0f;
        v.y = 0f;
        // Angle in the x-z plane in degrees, since 57.29578 is 180/π; a line from (0,0,0) to
        // (0,0,5) gives atan2(5,0) = 90°.
        v.z = Mathf.Atan2(d, f) * 57.29578f;
        this._object.transform.localEulerAngles = v;
        // The mark appears only when type is above 0 and number above 1, using sprite type + 4, so
        // _marks.sprites needs at least type + 5 entries.
        if ((this.lineData.type > 0) && (this.lineData.number > 1))
        {
            this._markobject.enabled = true;
            this._markobject.sprite = this._marks.sprites[this.lineData.type + 4];
            this._markobject.color = Color.white;
        }
        else
        {
            this._markobject.enabled = false;
        }
    }
}
