/*
 * Applies ViewImageData records to the GameObject this component sits on. It swaps the sprite on
 * _spRenderer, feeds two additive textures and the gray, sepia and negative flags into the
 * renderer's MaterialPropertyBlock, and writes position, scale, rotation and color. When a
 * record's first move entry is timed, getMoveData first replaces it with the record that
 * getAvgViewImageData returns, so static updates and tweens can share one record. Motion runs on
 * DOTween: setMoveTween and setCamMoveTween choose shake, punch, spring or an eased move from
 * moveMode, and stopTween and stopTweenNext kill those tweens. The toNext flag, taken from
 * moveNext, blocks further setMoveTween calls until moveInit or stopTween clears it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using CoreSystem;
namespace CoreSystem.AdvSystem
{
    public class MoveHandler : CoreMonoBehaviour
    {
        /// <summary>
        /// Values are cast straight from the integer moveMode of a move entry, so their order is
        /// part of the data format. Values 0–31 also index typeStrings, spring is 22, and shake is
        /// 32 and punch is 33, the two that IsMoveData excludes.
        /// </summary>
        public enum typeString
        {
            easeInQuad,			// ease in (accelerate)	t^2
            easeOutQuad,		// ease out (decelerate)	-(t^2)
            easeInOutQuad,		// acceleratedecelerate	t^2
            easeInCubic,		// ease in (accelerate)	t^3
            easeOutCubic,		// ease out (decelerate)	(t-1)^3 + 1
            easeInOutCubic,		// acceleratedecelerate	t^3
            easeInQuart,		// ease in (accelerate)	t^4
            easeOutQuart,		// ease out (decelerate)	-((t-1)^4 - 1)
            easeInOutQuart,		// acceleratedecelerate	t^4
            easeInQuint,		// ease in (accelerate)	t^5
            easeOutQuint,		// ease out (decelerate)	(t-1)^5 + 1
            easeInOutQuint,		// acceleratedecelerate	t^5
            easeInSine,			// ease in (accelerate)	-cos(t*(pi/2)) + 1
            easeOutSine,		// ease out (decelerate)	sin(t*(pi/2))
            easeInOutSine,		// acceleratedecelerate	-0.5*(cos(pi*t) - 1)
            easeInExpo,			// ease in (accelerate)	2^(10*(t-1))
            easeOutExpo,		// ease out (decelerate)	-(2^(-10*t) - 1)
            easeInOutExpo,		// acceleratedecelerate	if ((t/=0.5) < 1) 0.5*2^(10*(t-1)) else 0.5*(2 - 2^(-10*--t))
            easeInCirc,			// ease in (accelerate)	-(sqrt(1 - t*t) - 1)
            easeOutCirc,		// ease out (decelerate)	sqrt(1 - (t-1)*(t-1))
            easeInOutCirc,		// acceleratedecelerate	-0.5*(sqrt(1 - t*t) - 1) else 0.5*(sqrt(1 - (t-=2)*t) + 1)
            linear,				// linear					 t
            spring,
            easeInBounce,
            easeOutBounce,
            easeInOutBounce,
            easeInBack,
            easeOutBack,
            easeInOutBack,
            easeInElastic,
            easeOutElastic,
            easeInOutElastic,
            shake,
            punch
        }

        /// <summary>
        /// Values 0, 1 and 2 match the integer moveLoop cases in setPosTween: play once, restart
        /// forever, and back and forth forever.
        /// </summary>
        public enum loopString
        {
            none,
            loop,
            pingPong
        }

        private UnityEngine.Light m_lights;

        /// <summary>
        /// Looks up the Light on this GameObject on first read and keeps it in m_lights; later
        /// reads reuse the stored reference.
        /// </summary>
        public UnityEngine.Light lights
        {
            get
            {
                m_lights = m_lights ?? gameObject.GetComponent<UnityEngine.Light>();

                return m_lights;
            }
        }

        private UnityEngine.Animation m_animations;
        /// <summary>
        /// Same lazy lookup as lights, for the Animation component.
        /// </summary>
        public UnityEngine.Animation animations
        {
            get
            {
                m_animations = m_animations ?? gameObject.GetComponent<UnityEngine.Animation>();

                return m_animations;
            }
        }

        private SpriteBillboard m_spriteBillboard;
        /// <summary>
        /// Same lazy lookup as lights, for the SpriteBillboard component.
        /// </summary>
        public SpriteBillboard spriteBillboard
        {
            get
            {
                m_spriteBillboard = m_spriteBillboard ?? gameObject.GetComponent<SpriteBillboard>();

                return m_spriteBillboard;
            }
        }
        [SerializeField]
        private UnityEngine.SpriteRenderer m_spriteChild;
        /// <summary>
        /// Optional second renderer that mirrors every color this handler writes or tweens.
        /// stopTween also kills its tweens.
        /// </summary>
        public UnityEngine.SpriteRenderer spriteChild
        {
            get
            {
                return m_spriteChild;
            }
            set
            {
                m_spriteChild = value;
            }
        }
        /// <summary>
        /// Points this handler's color mirror at another handler's own renderer, so color changes
        /// made here also show on that object.
        /// </summary>
        public void SetSpriteParent(MoveHandler path)
        {
            m_spriteChild = path._spRenderer;
        }

        private void Awake()
        {

        }
        private void Start()
        {

        }
        // Update is called once per frame
        void Update()
        {

        }
        /// <summary>
        /// Renderer that every image, effect and color call writes to; the fields below cache what
        /// has already been pushed to it.
        /// </summary>
        [SerializeField]
        [SetComponent("this")]
        private UnityEngine.SpriteRenderer _spRenderer;
        /// <summary>
        /// Created on first use and then reused. Each update first reads the renderer's current
        /// block into it, so properties it doesn't touch survive SetPropertyBlock.
        /// </summary>
        private MaterialPropertyBlock materialProperty;
        /// <summary>
        /// When set, setData2Transform ignores the data's scale and sizes the object to the view at
        /// its depth.
        /// </summary>
        [SerializeField]
        private bool _fit = false;

        /// <summary>
        /// Requested effect flags. They reach the shader only when they differ from the last
        /// written values in _isGray, _isSepia and _isNega.
        /// </summary>
        [SerializeField]
        private bool _grayEnabled = false;
        [SerializeField]
        private bool _sepiaEnabled = false;
        [SerializeField]
        private bool _negaEnabled = false;
        [SerializeField]
        private float _blurEnabled = 0f;

        /// <summary>
        /// Name of the sprite currently on _spRenderer. A matching name makes ReadUpdateSprite skip
        /// the load, and imageClear resets it to empty.
        /// </summary>
        public string _mainImage = string.Empty;
        /// <summary>
        /// Names of the textures bound to _AddTex1 (index 0) and _AddTex2 (index 1);
        /// setData2AddImage compares against them to skip reloads.
        /// </summary>
        public string[] _addImage = new string[2];

        /// <summary>
        /// Flags last written by SetEffects. They start false, so switching an effect on is noticed
        /// on the next update.
        /// </summary>
        private bool _isGray;
        private bool _isSepia;
        private bool _isNega;

        /// <summary>
        /// Ease per typeString value, indexed by moveMode in setPosTween. Entries 0–21 follow the
        /// enum one to one, entry 22 sits in the spring slot, and entries 23–31 line up with the
        /// bounce, back and elastic values. It holds 32 entries, so only moveMode 0–31 can be
        /// looked up.
        /// </summary>
        private List<Ease> typeStrings = new List<Ease>
        {
            Ease.InQuad,
            Ease.OutQuad,
            Ease.InOutQuad,
            Ease.InCubic,
            Ease.OutCubic,
            Ease.InOutCubic,
            Ease.InQuart,
            Ease.OutQuart,
            Ease.InOutQuart,
            Ease.InQuint,
            Ease.OutQuint,
            Ease.InOutQuint,
            Ease.InSine,
            Ease.OutSine,
            Ease.InOutSine,
            Ease.InExpo,
            Ease.OutExpo,
            Ease.InOutExpo,
            Ease.InCirc,
            Ease.OutCirc,
            Ease.InOutCirc,
            Ease.Linear,
            Ease.OutBounce,
            Ease.InBounce,
            Ease.OutBounce,
            Ease.InOutBounce,
            Ease.InBack,
            Ease.OutBack,
            Ease.InOutBack,
            Ease.InElastic,
            Ease.OutElastic,
            Ease.InOutElastic
        };
        /// <summary>
        /// Set from moveNext when setMoveTween starts. While it is true, setMoveTween returns at
        /// once and stopTweenNext leaves running tweens alone.
        /// </summary>
        public bool toNext = false;
        /// <summary>
        /// Record of the tween most recently started; stopTween and stopTweenNext clear it.
        /// </summary>
        private ViewImageData m_tweenImage = null;
        /// <summary>
        /// Child instance created by updatePrefab2Data. Its name is compared with the next image to
        /// decide whether to rebuild it.
        /// </summary>
        GameObject clone;
        /// <summary>
        /// コントロールコンポーネントを設定する
        /// </summary>
        public override void SetControlComponents()
        {

        }
        /// <summary>
        /// Writes the three effect flags into the block as 1 or 0 floats, and ignores a null block.
        /// The caller still has to call SetPropertyBlock.
        /// </summary>
        public void SetEffects(MaterialPropertyBlock mat)
        {

            if (mat != null)
            {
                mat.SetFloat("_GrayEnabled", (_grayEnabled) ? 1f : 0f);
                mat.SetFloat("_SepiaEnabled", (_sepiaEnabled) ? 1f : 0f);
                mat.SetFloat("_NegaEnabled", (_negaEnabled) ? 1f : 0f);
            }
        }
        /// <summary>
        /// Loads a sprite only when the name differs from _mainImage, and returns true only when a
        /// new sprite was loaded and put on _spRenderer. A failed load keeps the old sprite and
        /// cache and returns false. An unchanged name returns false without calling the loader.
        /// </summary>
        public bool ReadUpdateSprite(UnityEngine.SpriteRenderer sr, string image)
        {
            bool ret = false;
            if (image != _mainImage)
            {
                Sprite sp = AssetLoad.Load<Sprite>(image);
                if (sp != null)
                {
                    ret = true;
                    _mainImage = image;
                    _spRenderer.sprite = sp;
                }
            }
            return ret;
        }
        /// <summary>
        /// Takes an already loaded sprite instead of loading by name. A null sprite changes
        /// nothing; otherwise _mainImage and the sprite on _spRenderer are replaced even when the
        /// name matches.
        /// </summary>
        public void ReadUpdateSprite(UnityEngine.SpriteRenderer sr, string file,Sprite sp)
        {
           if(sp!=null)
            {
                _mainImage = file;
                _spRenderer.sprite = sp;
            }
        }
        /// <summary>
        /// Full refresh from one record. An enabled record with an image sets sprite, sorting
        /// order, add textures, effect flags, transform and color, while a disabled record or an
        /// empty image goes through imageClear. A null record changes nothing.
        /// </summary>
        public void updateSpriteData(ViewImageData dt, bool ed, bool meta)
        {
            if (dt != null)
            {
                _spRenderer.enabled = dt.enable;
                if (dt.enable && !string.IsNullOrEmpty(dt.image))
                {
                    ReadUpdateSprite(_spRenderer, dt.image);
                    _spRenderer.sortingOrder = dt.abs;
                    materialProperty = materialProperty ?? new MaterialPropertyBlock();
                    // Reading the block before editing keeps the values that earlier updates
                    // wrote.
                    _spRenderer.GetPropertyBlock(materialProperty);

                    bool updateMat = false;
                    // Add-texture UV rectangle as (xMin, xMax, yMin, yMax); the default covers the
                    // whole texture.
                    Vector4 newUV = new Vector4(0f, 1f, 0f, 1f);
                    // A name containing "_f" takes the UV rect of the sprite just assigned.
                    // Otherwise a sibling sprite named image + "_f" is tried, and if none loads,
                    // the full-texture default stays.
                    if (dt.image.Contains("_f"))
                    {
                        newUV = GetSpriteUV(_spRenderer.sprite);
                    }
                    else
                    {
                        Sprite sp = AssetLoad.Load<Sprite>(dt.image + "_f");
                        if (sp != null)
                        {
                            newUV = GetSpriteUV(sp);
                        }
                    }
                    // The |= means a change in either slot marks the block for writing.
                    // setData2AddImage returns true for every empty name, so an empty slot causes
                    // a write on each update.
                    updateMat |= setData2AddImage(0, "_AddTex1", dt.addimage[0], materialProperty, newUV);
                    updateMat |= setData2AddImage(1, "_AddTex2", dt.addimage[1], materialProperty, newUV);
                    // Compares with the cached flags so SetEffects runs only when a flag changed.
                    if (_grayEnabled != _isGray ||
                    _sepiaEnabled != _isSepia ||
                    _negaEnabled != _isNega)
                    {
                        SetEffects(materialProperty);
                        _isGray = _grayEnabled;
                        _isSepia = _sepiaEnabled;
                        _isNega = _negaEnabled;
                        updateMat = true;
                    }

                    // SetPropertyBlock is skipped when neither textures nor effects changed.
                    if (updateMat)
                    {
                        _spRenderer.SetPropertyBlock(materialProperty);
                    }
                    // With ed true, dt is applied as given. Otherwise a timed move is replaced by
                    // getMoveData's record before transform and color are written.
                    if (!ed)
                    {

                        dt = getMoveData(dt);
                    }
                    setData2Transform(dt);
                    setData2Color(dt);

                }
                else
                {
                    imageClear();
                }
            }
        }

        /// <summary>
        /// Same flow as updateSpriteData for a sprite the caller has already loaded, but without
        /// the add-texture step. A null sp keeps the current sprite, while sorting order, effects,
        /// transform and color are still applied.
        /// </summary>
        public void UpdateSpriteDataImage(ViewImageData dt, float pw,float ph, bool ed,Sprite sp)
        {
            if (dt != null)
            {
                _spRenderer.enabled = dt.enable;
                if (dt.enable && !string.IsNullOrEmpty(dt.image))
                {
                    if (sp != null)
                    {
                        _mainImage = dt.image;
                        _spRenderer.sprite = sp;
                    }
                    _spRenderer.sortingOrder = dt.abs;
                    materialProperty = materialProperty ?? new MaterialPropertyBlock();
                    _spRenderer.GetPropertyBlock(materialProperty);

                    bool updateMat = false;
                    if (_grayEnabled != _isGray ||
                    _sepiaEnabled != _isSepia ||
                    _negaEnabled != _isNega)
                    {
                        SetEffects(materialProperty);
                        _isGray = _grayEnabled;
                        _isSepia = _sepiaEnabled;
                        _isNega = _negaEnabled;
                        updateMat = true;
                    }

                    if (updateMat)
                    {
                        _spRenderer.SetPropertyBlock(materialProperty);
                    }
                    if (!ed)
                    {

                        dt = getMoveData(dt);
                    }
                    setData2Transform(dt);
                    setData2Color(dt);

                }
                else
                {
                    imageClear();
                }
            }
        }
        /// <summary>
        /// Empties the renderer and disables both add-texture slots. Unlike the update methods it
        /// always writes the property block, so add textures are switched off even when nothing was
        /// cached.
        /// </summary>
        public void imageClear()
        {
            _spRenderer.sprite = null;
            _spRenderer.enabled = false;
            _mainImage = string.Empty;
            _addImage[0] = string.Empty;
            _addImage[1] = string.Empty;
            
            materialProperty = materialProperty ?? new MaterialPropertyBlock();
            _spRenderer.GetPropertyBlock(materialProperty);
            Vector4 newUV = new Vector4(0f, 1f, 0f, 1f);
            setData2AddImage(0, "_AddTex1", string.Empty, materialProperty, newUV);      
            setData2AddImage(1, "_AddTex2", string.Empty, materialProperty, newUV);  

            _spRenderer.SetPropertyBlock(materialProperty);
        }
        
        /// <summary>
        /// Binds add-texture slot n (0 or 1) to property mate, with flag mate + "Enabled" and UV
        /// vector mate + "uv". An empty name disables the slot and returns true, and a name equal
        /// to _addImage[n] returns false with no change. A new name loads the texture, enabling the
        /// slot on success or disabling it with an empty cache on failure, and returns true either
        /// way. A null block returns false.
        /// </summary>
        public bool setData2AddImage(int n, string mate, string image, MaterialPropertyBlock mat ,bool meta)
        {
            bool ret = false;

            if (mat != null)
            {
                if (string.IsNullOrEmpty(image))
                {
                    _addImage[n] = string.Empty;
                    mat.SetFloat(mate + "Enabled", 0f);
                    ret = true;
                }
                else if (_addImage[n] != image)
                {
                    Texture2D tex = AssetLoad.Load<Texture2D>(image);
                    if (tex != null)
                    {
                        _addImage[n] = image;
                        mat.SetFloat(mate + "Enabled", 1f);
                        Vector4 newuv;
                        // With meta, the UV rect comes from a TextAsset named image + "_uv" that
                        // holds three floats at byte offsets 0, 4 and 8: x, y and the size of a
                        // square. For x 0.25, y 0.5 and size 0.25, the vector is (0.25, 0.5, 0.5,
                        // 0.75).
                        if (meta)
                        {
                            var uvdat = AssetLoad.Load<TextAsset>(image + "_uv");

                            float mx =BitConverter.ToSingle(uvdat.bytes,0);
                            float my = BitConverter.ToSingle(uvdat.bytes, 4);
                            float sz = BitConverter.ToSingle(uvdat.bytes, 8);
                            newuv = new Vector4(mx,mx+sz,my,my+sz);
                            Debug.Log("setData2AddImage= "+mx+","+my+","+sz);
                        }
                        else
                        {
                            newuv = new Vector4(0f, 1f, 0f, 1f);
                        }
                        mat.SetTexture(mate, tex);
                        mat.SetVector(mate + "uv", newuv);
                    }
                    else
                    {
                        _addImage[n] = string.Empty;
                        mat.SetFloat(mate + "Enabled", 0f);
                    }
                    ret = true;
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns the sprite's rect in normalized texture coordinates as (xMin, xMax, yMin, yMax).
        /// A 512x256 rect at (256, 128) in a 1024x512 texture gives (0.25, 0.75, 0.25, 0.75). A
        /// null sprite gives all zeros.
        /// </summary>
        public Vector4 GetSpriteUV(Sprite sp)
        {
            Vector4 newuv = new Vector4();
            if(sp!= null)
            {
                Rect rect = sp.rect;
                float tw = (float)sp.texture.width;
                float th = (float)sp.texture.height;
                float SpriteUVx = (rect.x / tw);
                float SpriteUVy = (rect.y / th);
                float SpriteUVx2 = (rect.x / tw) + (rect.width / tw);
                float SpriteUVy2 = (rect.y / th) + (rect.height / th);
                newuv = new Vector4(SpriteUVx, SpriteUVx2, SpriteUVy, SpriteUVy2);
            }
            return newuv;
        }
        /// <summary>
        /// Same slot rules as the meta overload, but the caller supplies the UV vector rc, as
        /// updateSpriteData does with the rect from GetSpriteUV.
        /// </summary>
        public bool setData2AddImage(int n, string mate, string image, MaterialPropertyBlock mat, Vector4 rc)
        {
            bool ret = false;

            if (mat != null)
            {
                if (string.IsNullOrEmpty(image))
                {
                    _addImage[n] = string.Empty;
                    mat.SetFloat(mate + "Enabled", 0f);
                    ret = true;
                }
                else if (_addImage[n] != image)
                {
                    Texture2D tex = AssetLoad.Load<Texture2D>(image);
                    if (tex != null)
                    {
                        _addImage[n] = image;
                        mat.SetFloat(mate + "Enabled", 1f);
                       
                        mat.SetTexture(mate, tex);
                        mat.SetVector(mate + "uv", rc);
                    }
                    else
                    {
                        _addImage[n] = string.Empty;
                        mat.SetFloat(mate + "Enabled", 0f);
                    }
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Moves the object only and leaves sprite and color alone; a timed move is first replaced
        /// by getMoveData's record.
        /// </summary>
        public void updateCam2Transform(ViewImageData dt)
        {
            if (dt != null)
            {
                ViewImageData d = getMoveData(dt);
                setData2Transform(d);
            }
        }
        /// <summary>
        /// Keeps at most one prefab instance as a child at this object's position. With no
        /// instance, a non-empty image is loaded and instantiated; with one, an empty image
        /// destroys it and a different image replaces it. Transform is then written from dt as
        /// given, without getMoveData.
        /// </summary>
        public void updatePrefab2Data(ViewImageData dt)
        {
             if (dt != null)
            {
                GameObject prefab = null;
                Debug.Log("dt.image= " + dt.image);
                if (clone == null)
                {
                    if (!string.IsNullOrEmpty(dt.image))
                    {
                        prefab = AssetLoad.Load<GameObject>(dt.image);
                        if (prefab != null)
                        {
                            clone = (GameObject)GameObject.Instantiate(prefab, gameObject.transform.position, UnityEngine.Quaternion.identity);
                            clone.transform.SetParent(gameObject.transform);
                        }
                        Debug.Log("prefab= " + prefab);
                    }
                    Debug.Log("clone= " + clone);

                }
                else
                {
                    if(string.IsNullOrEmpty(dt.image))
                    {
                        GameObject.DestroyImmediate(clone);
                        clone = null;
                    }
                    else if (System.IO.Path.GetFileNameWithoutExtension(dt.image)+ "(Clone)" != clone.name)
                    {
                        // Reached when the instance name differs from the image's file name plus
                        // "(Clone)", the suffix Instantiate adds. So "fx/rain" keeps an instance
                        // named "rain(Clone)".
                        GameObject.DestroyImmediate(clone);

                        prefab = AssetLoad.Load<GameObject>(dt.image);
                        if (prefab != null)
                        {
                            clone = (GameObject)GameObject.Instantiate(prefab, gameObject.transform.position, UnityEngine.Quaternion.identity);
                            clone.transform.SetParent(gameObject.transform);
                        }
                    }
                }
                 setData2Transform(dt);
            }
        }
        /// <summary>
        /// True only for a first move entry with positive moveTime whose moveMode is neither shake
        /// (32) nor punch (33). Those two, zero-length moves and an empty moveData keep the
        /// record's own values. A null record throws.
        /// </summary>
        public bool IsMoveData(ViewImageData d)
        {
            bool ret = false;
            if (d.moveData.Count > 0 && d.moveData[0].moveTime > 0f && d.moveData[0].moveMode != 32 && d.moveData[0].moveMode != 33)
            {
                ret = true;
            }
            return ret;
        }
        /// <summary>
        /// Returns getAvgViewImageData of the first move entry for a timed move and d itself
        /// otherwise, so callers treat the result as the values to show now.
        /// </summary>
        public ViewImageData getMoveData(ViewImageData d)
        {
            ViewImageData ret = null;
            if (IsMoveData(d))
            {
                ret = d.moveData[0].getAvgViewImageData();
            }
            else
            {
                ret = d;
            }
            return ret;
        }
        /// <summary>
        /// Divides the world-space size of the main camera's view at depth v.z by v.x and v.y. If
        /// the view spans 16 by 9 units at that depth and v is (8, 4.5, z), the result is (2, 2,
        /// 1).
        /// </summary>
        public Vector3 GetScaleScreen(Vector3 v)
        {
            Vector3 mi;
            Vector3 ma;
            mi = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, v.z));
            ma = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, v.z));
            return new Vector3()
            {
                x = (ma.x - mi.x) / v.x,
                y = (ma.y - mi.y) / v.y,
                z = 1
            };
        }
        /// <summary>
        /// Position is written first because the _fit branch reads transform.position.z afterwards.
        /// </summary>
        public void setData2Transform(ViewImageData p)
        {
            Vector3 tmp = p.transform.position.ToVector3();
            transform.localPosition = tmp;

            tmp = p.transform.scale.ToVector3();

            if (_fit)
            {
                // Computes the visible height at distance z for a 40 degree vertical field of view
                // and the width at 16:9. Dividing by 1280 and 720 gives world units per pixel of a
                // 1280x720 frame. At z 10, height is about 7.28 and width about 12.94, so both
                // scales are about 0.0101, and z scale is 0.
                float height = 2.0f * transform.position.z * Mathf.Tan(20f * Mathf.Deg2Rad);
                float width = height * 1280 / 720; //16:9
                transform.localScale = new Vector3(width / 1280, height / 720);
            }
            else
            {
                transform.localScale = tmp;
            }

            tmp = p.transform.rotation.ToVector3();
            transform.localEulerAngles = tmp;
        }
        /// <summary>
        /// Sets the renderer color from the record and copies it to spriteChild when one is
        /// assigned.
        /// </summary>
        public void setData2Color(ViewImageData p)
        {
            _spRenderer.color = p.color.ToColor();
            if (m_spriteChild != null)
            {
                m_spriteChild.color = _spRenderer.color;
            }
        }
        /// <summary>
        /// Same mirroring as setData2Color, for a ready Color value.
        /// </summary>
        private void OnColorUpdated(Color color)
        {
            _spRenderer.color = color;
            if (m_spriteChild != null)
            {
                m_spriteChild.color = _spRenderer.color;
            }
        }

        /// <summary>
        /// Clears toNext so the next setMoveTween call is accepted.
        /// </summary>
        public void moveInit()
        {
            toNext = false;
        }
        /// <summary>
        /// Kills tweens only when the current move was not flagged moveNext, which lets such a move
        /// run on. toNext stays set, so setMoveTween remains blocked until moveInit or stopTween.
        /// </summary>
        public void stopTweenNext()
        {
            if (!toNext)
            {
                stopTween();
            }
            m_tweenImage = null;
        }
        /// <summary>
        /// Kills every DOTween tween on the transform, the renderer and spriteChild, then resets
        /// both tween fields.
        /// </summary>
        public void stopTween()
        {
            transform.DOKill();
            _spRenderer.DOKill();
            if (m_spriteChild != null)
            {
                m_spriteChild.DOKill();
            }
            toNext = false;
            m_tweenImage = null;
        }

        /// <summary>
        /// Starts the motion described by f.moveData[0], and throws if moveData is empty. toNext is
        /// copied from moveNext before the switch, so a moveNext move blocks later calls until
        /// moveInit or stopTween.
        /// </summary>
        public void setMoveTween(ViewImageData f)
        {
            if (toNext)
            {
                return;
            }
            if (f == null)
            {
                return;
            }
            m_tweenImage = f;
            ViewImageMoveData m = m_tweenImage.moveData[0];
            toNext = m_tweenImage.moveData[0].moveNext;
            switch ((typeString)m.moveMode)
            {
                // Builds a 30-point random path around the current world position and runs it
                // linearly forever, with each pass lasting moveTime. Only transform tweens are
                // killed, so a running color tween continues.
                case typeString.shake:
                    {
                        transform.DOKill();
                        Vector3 limit = m.transform.position.ToVector3();
                        Vector3 org =  transform.position;
                        {
                            List<UnityEngine.Vector3> path = new List<UnityEngine.Vector3>();
                           
                            float range = 0.05f;
                            float x = 0f;
                            float y = 0f;
                            for (int i = 0; i < 30; i++)
                            {
                                float rx = UnityEngine.Random.Range(-limit.x, limit.x);
                                float ry = UnityEngine.Random.Range(-limit.y, limit.y);
                                // A new offset within 0.05 of the previous one is flipped and
                                // scaled by 1.5, so consecutive points never sit almost still. For
                                // example, a previous x of 0.10 and an rx of 0.12 give x -0.18, so
                                // offsets can reach 1.5 times the limit.
                                if (x-range<= rx && rx <= x+range)
                                {
                                    x = rx*(1.5f)*(-1);
                                }
                                else
                                {
                                    x = rx;
                                }

                                if (y-range <= ry && ry <= y + range)
                                {
                                    y = ry * 1.5f * (-1);
                                }
                                else
                                {
                                    y = ry;
                                }
                                path.Add(new UnityEngine.Vector3(org.x + x, org.y + y, org.z));                              
                            }
                            float time = m.moveTime;                            
                            transform.DOPath(path.ToArray(), time, PathType.Linear, PathMode.Full3D).SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
                            break;
                        }
                    }
                case typeString.punch:
                    {
                        transform.DOKill();
                        // Punch offsets come from the move entry's transform, with a 36000 second
                        // duration, 10 vibrations and elasticity 1, each starting after moveDelay.
                        transform.DOPunchPosition(m.transform.position.ToVector3(), 36000, 10, 1f,false).SetDelay(m.moveDelay);
                        transform.DOPunchRotation(m.transform.rotation.ToVector3(), 36000, 10, 1f).SetDelay(m.moveDelay);
                        transform.DOPunchScale(m.transform.scale.ToVector3(), 36000, 10, 1f).SetDelay(m.moveDelay);
                        break;
                    }
                case typeString.spring:
                    {
                        transform.DOKill();
                        // Shakes position, rotation and scale for moveTime using strengths from
                        // the move entry, 10 vibrations and 90 degrees of randomness.
                        transform.DOShakePosition(m.moveTime, m.transform.position.ToVector3(), 10, 90f).SetDelay(m.moveDelay);
                        transform.DOShakeRotation(m.moveTime, m.transform.rotation.ToVector3(), 10, 90f).SetDelay(m.moveDelay);
                        transform.DOShakeScale(m.moveTime, m.transform.scale.ToVector3(), 10, 90f).SetDelay(m.moveDelay);
                        break;
                    }
                default:
                    {
                        // Every other mode tweens the transform toward f's own transform, and the
                        // color from the entry's color to f's color.
                        setPosTween(m_tweenImage);
                        setColorTween(m_tweenImage);
                        break;
                    }
            }
        }

        /// <summary>
        /// Camera variant of setMoveTween. It has no toNext gate or update, no color or scale
        /// tweens and a longer shake, and it ignores a null f.
        /// </summary>
        public void setCamMoveTween(ViewImageData f)
        {
            if (f == null)
            {
                return;
            }
            m_tweenImage = f;
            ViewImageMoveData m = m_tweenImage.moveData[0];
            switch ((typeString)m.moveMode)
            {
                // This shake path has 300 points, includes z offsets and uses the same near-repeat
                // flip. Each pass lasts 10 times moveTime with DOTween's default ease and plays
                // back and forth forever.
                case typeString.shake:
                    {
                        transform.DOKill();

                        Vector3 limit = m.transform.position.ToVector3();
                        Vector3 org = transform.position;
                        {
                            List<UnityEngine.Vector3> path = new List<UnityEngine.Vector3>();
                           
                            float range = 0.05f;
                            float x = 0f;
                            float y = 0f;
                            float z = 0f;
                            for (int i = 0; i < 300; i++)
                            {
                                float rx = UnityEngine.Random.Range(-limit.x, limit.x);
                                float ry = UnityEngine.Random.Range(-limit.y, limit.y);
                                float rz = UnityEngine.Random.Range(-limit.z, limit.z);

                                if (x - range <= rx && rx <= x + range)
                                {
                                    x = rx * (1.5f) * (-1);
                                }
                                else
                                {
                                    x = rx;
                                }

                                if (y - range <= ry && ry <= y + range)
                                {
                                    y = ry * 1.5f * (-1);
                                }
                                else
                                {
                                    y = ry;
                                }
                                if (z - range <= rz && rz <= z + range)
                                {
                                    z = rz * 1.5f * (-1);
                                }
                                else
                                {
                                    z = rz;
                                }
                                path.Add(new UnityEngine.Vector3(org.x + x, org.y + y, org.z + z));
                            }
                            float time = 10f*m.moveTime;
                            transform.DOPath(path.ToArray(), time, PathType.Linear, PathMode.Full3D).SetLoops(-1, LoopType.Yoyo);
                            
                            break;
                        }
                    }
                case typeString.punch:
                    {
                        transform.DOKill();
                        transform.DOPunchPosition(m.transform.position.ToVector3(), 36000, 10, 1f, false).SetDelay(m.moveDelay);
                        transform.DOPunchRotation(m.transform.rotation.ToVector3(), 36000, 10, 1f).SetDelay(m.moveDelay);
                        break;
                    }
                case typeString.spring:
                    {
                        transform.DOKill();
                        transform.DOShakePosition(m.moveTime, m.transform.position.ToVector3(), 10, 90f).SetDelay(m.moveDelay);
                        transform.DOShakeRotation(m.moveTime, m.transform.rotation.ToVector3(), 10, 90f).SetDelay(m.moveDelay);
                        break;
                    }
                default:
                    {
                        setPosTween(m_tweenImage);
                        break;
                    }
            }
        }

        /// <summary>
        /// Tweens local position, rotation and scale toward f's transform for moveTime after
        /// moveDelay, eased by typeStrings[moveMode]. shake, punch and spring do nothing here, and
        /// moveMode values outside 0–31 index past typeStrings and throw.
        /// </summary>
        public void setPosTween(ViewImageData f)
        {
            if (f == null)
            {
                return;
            }
            ViewImageMoveData m = f.moveData[0];
            switch ((typeString)m.moveMode)
            {
                case typeString.shake:
                    break;
                case typeString.punch:
                    break;
                case typeString.spring:
                    break;

                default:
                    {
                        transform.DOKill();
                        // moveLoop 0 plays once, 1 restarts forever and 2 goes back and forth
                        // forever. Any other value leaves the transform with its tweens killed and
                        // none started.
                        switch (m.moveLoop)
                        {
                            case 0:
                                transform.DOLocalMove(f.transform.position.ToVector3(), m.moveTime).SetDelay(m.moveDelay).SetEase(typeStrings[m.moveMode]).SetLoops(0);
                                // RotateMode.Fast turns toward the target angles along the
                                // shortest way.
                                transform.DORotate(f.transform.rotation.ToVector3(), m.moveTime, RotateMode.Fast).SetDelay(m.moveDelay).SetEase(typeStrings[m.moveMode]).SetLoops(0);
                                transform.DOScale(f.transform.scale.ToVector3(), m.moveTime).SetDelay(m.moveDelay).SetEase(typeStrings[m.moveMode]).SetLoops(0);
                                break;

                            case 1:
                                transform.DOLocalMove(f.transform.position.ToVector3(), m.moveTime).SetDelay(m.moveDelay).SetEase(typeStrings[m.moveMode]).SetLoops(-1, LoopType.Restart);
                                transform.DORotate(f.transform.rotation.ToVector3(), m.moveTime, RotateMode.Fast).SetDelay(m.moveDelay).SetEase(typeStrings[m.moveMode]).SetLoops(-1, LoopType.Restart);
                                transform.DOScale(f.transform.scale.ToVector3(), m.moveTime).SetDelay(m.moveDelay).SetEase(typeStrings[m.moveMode]).SetLoops(-1, LoopType.Restart);
                                break;

                            case 2:
                                transform.DOLocalMove(f.transform.position.ToVector3(), m.moveTime).SetDelay(m.moveDelay).SetEase(typeStrings[m.moveMode]).SetLoops(-1, LoopType.Yoyo);
                                transform.DORotate(f.transform.rotation.ToVector3(), m.moveTime, RotateMode.Fast).SetDelay(m.moveDelay).SetEase(typeStrings[m.moveMode]).SetLoops(-1, LoopType.Yoyo);
                                transform.DOScale(f.transform.scale.ToVector3(), m.moveTime).SetDelay(m.moveDelay).SetEase(typeStrings[m.moveMode]).SetLoops(-1, LoopType.Yoyo);
                                break;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Snaps the color to the move entry's start color, then tweens it linearly to f.color over
        /// moveTime after moveDelay. spriteChild gets the same start color and tween.
        /// </summary>
        public void setColorTween(ViewImageData f)
        {
            if (f == null)
            {
                return;
            }
            ViewImageMoveData m = f.moveData[0];
            _spRenderer.DOKill();
            _spRenderer.color = m.color.ToColor();
            _spRenderer.DOColor(f.color.ToColor(), m.moveTime).SetDelay(m.moveDelay).SetEase(Ease.Linear);

            if (m_spriteChild != null)
            {
                m_spriteChild.color = m.color.ToColor();
                m_spriteChild.DOColor(f.color.ToColor(), m.moveTime).SetDelay(m.moveDelay).SetEase(Ease.Linear);
            }
        }
    }
}
