/*
 * Shows a sequence of images one at a time in a modal panel, fading each new image in over the
 * previous one. Set stores the image paths and resets the position. OnOpen fades in the first
 * image, and each click moves to the next. After the last image, or on a right click, the modal is
 * restored. Input is locked during every fade and unlocked when it ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;

public class ImageViewerControl : ControlBase
{

    [SerializeField, SetComponent("Panel")]
    private GameObject _Panel;
    [SerializeField, SetComponent("Panel/backImage")]
    private RawImage _backImage;
    [SerializeField, SetComponent("Panel/rawImage")]
    private RawImage _rawImage;
    /// <summary>
    /// Index of the image shown, starting at 0 after Set.
    /// </summary>
    public int count;
    public string[] Images;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Set(string[] s)
    {
        Images = s;
        count = 0;
    }

    //-----------------------------------------------------------------------------
    //  Loda
    //-----------------------------------------------------------------------------
    private IEnumerator LoadImage(int n)
    {
        // Only the segment after the first slash is kept, so "x/y" loads from "mainimage/y" and
        // "a/b/c" from "mainimage/b". An entry with no slash has no second segment, and the index
        // throws.
        var fn = "mainimage/" + Images[n].Split('/')[1];
        yield return AssetLoad.AssetBundleMount(fn );
        // The texture is read from the bundle just mounted under the same name.
        _rawImage.texture = AssetLoad.LoadToUnMount<Texture2D>(fn);
    }

    /// -----------------------------------------------------------------------------
    ///  OnPointerClick
    /// -----------------------------------------------------------------------------
    public void OnPointerClick(ButtonEventData e)
    {
        OnlockInput();
        // With 3 images, clicks move the index to 1 and then 2. The third click makes it 3, equal
        // to the length, and closes the viewer.
        count++;
        if (count < Images.Length)
        {
            StartCoroutine(ShowImageMotion());
        }
        else
        {
            // The index is not reset here, and ShowMotion loads the image at count, so Set must be
            // called again before the viewer is reopened.
            CoreModalControl.Instance.RestorModal(gameObject, false);
        }
    }
    //-----------------------------------------------------------------------------
    // OnOpen
    //-----------------------------------------------------------------------------
    public override IEnumerator OnOpen()
    {
        OnlockInput();
        yield return ShowMotion();
    }

    //-----------------------------------------------------------------------------
    // OnClose
    //-----------------------------------------------------------------------------
    public override IEnumerator OnClose()
    {
        OnlockInput();
        yield return CloseMotion();
    }
    /// -----------------------------------------------------------------------------
    ///  OnKeyUpdate
    /// -----------------------------------------------------------------------------
    public override void OnKeyUpdate()
    {


    }
    /// -----------------------------------------------------------------------------
    ///  OnRightClick
    /// -----------------------------------------------------------------------------
    public override void OnRightClick()
    {
        CoreModalControl.Instance.RestorModal(gameObject, false);
    }
    //-----------------------------------------------------------------------------
    //  ShowMotion
    //-----------------------------------------------------------------------------
    IEnumerator ShowMotion()
    {
        IsShow = true;
        _Panel.SetActive(true);
        // The new image starts fully transparent over a black back image, so the first fade comes
        // in from black.
        _rawImage.color = new Color(1, 1, 1, 0f);
        _backImage.color = Color.black;
        yield return LoadImage(count);
        _rawImage.DOFade(1f, 0.3f).SetEase(Ease.Linear);
        // The realtime wait matches the 0.3 s tween, so it takes the same time whatever the time
        // scale is.
        yield return new WaitForSecondsRealtime(0.3f);
        _backImage.color = Color.white;
        // The back image takes the finished texture so the next image fades in over it rather than
        // over black.
        _backImage.texture = _rawImage.texture;
        // The first unlock after opening uses OnUnlockInputFirst. Later unlocks in ShowImageMotion
        // use OnUnlockInput.
        OnUnlockInputFirst();
    }
    //-----------------------------------------------------------------------------
    //  CloseMotion
    //-----------------------------------------------------------------------------
    IEnumerator CloseMotion()
    {
        IsShow = false;
        // The back image is cleared at once while the front image fades out over 0.2 s, and then
        // the panel is hidden.
        _backImage.color = Color.clear;
        _rawImage.DOFade(0f, 0.2f).SetEase(Ease.Linear);
        yield return new WaitForSecondsRealtime(0.2f);
        _Panel.SetActive(false);
        yield break;
    }
    //-----------------------------------------------------------------------------
    //  ShowImageMotion
    //-----------------------------------------------------------------------------
    IEnumerator ShowImageMotion()
    {
        _rawImage.color = new Color(1, 1, 1, 0f);
        yield return LoadImage(count);
        _rawImage.DOFade(1f, 0.3f).SetEase(Ease.Linear);
        yield return new WaitForSecondsRealtime(0.3f);
        _backImage.color = Color.white;
        _backImage.texture = _rawImage.texture;
        OnUnlockInput();
    }
}
