/*
 * Drives a full-screen black Image used as a fade overlay, plus extra overlay objects. Opening
 * motions place the image at the anchor origin, make it opaque, fade its alpha to 0 with DOTween
 * and then hide it. Closing motions start it transparent, fade it to opaque and leave it shown, so
 * a close is usually followed by an open. The Start methods run the coroutine on this component.
 * The overloads taking a MonoBehaviour run it on that object and return the Coroutine so a caller
 * can yield on it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using CoreSystem.SoundManager;
using DG.Tweening;
using CoreSystem;

public class FrontView : CoreMonoBehaviour
{
    [SerializeField,SetComponent("Front")]
    Image _Front;
    public Image front { get { return _Front; } }

    [SerializeField]
    GameObject[] _addFront;
    public GameObject[] AddFront { get { return _addFront; } }

    /// <summary>
    /// When set, Awake covers the screen with the opaque overlay from the first frame, so the scene
    /// stays hidden until an open motion runs.
    /// </summary>
    [SerializeField]
    bool _StartTrue;
    private void Awake()
    {

        if (_StartTrue)
        {
            _Front.gameObject.SetActive(true);
            _Front.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            _Front.color = new Color(0, 0, 0, 1);
        }

    }
    private void Start()
    {
    }
    private void Update()
    {
    }
    /// <summary>
    /// 開く
    /// </summary>
    public void Open()
    {
        // Open and CloseFirst perform the same steps, as do Close and OpenFirst.
        _Front.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        _Front.color = new Color(0, 0, 0, 1);
        _Front.gameObject.SetActive(true);
    }
    /// <summary>
    /// 閉じる
    /// </summary>
    public void Close()
    {
        _Front.gameObject.SetActive(false);
    }
    /// <summary>
    /// 初回開く
    /// </summary>
    public void OpenFirst()
    {
        _Front.gameObject.SetActive(false);
    }
    /// <summary>
    /// 初回閉じる
    /// </summary>
    public void CloseFirst()
    {
        _Front.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        _Front.color = new Color(0, 0, 0, 1);
        _Front.gameObject.SetActive(true);
    }
    /// <summary>
    /// 開くモーション
    /// </summary>
    public void OpenMotionStart()
    {
        // The default length here is 0.5 seconds, whereas the parameterless OpenMotion coroutine
        // uses 0.2.
        StartCoroutine(OpenMotion(0.5f, 0));
    }
    /// <summary>
    /// 開くモーションタイム固定
    /// </summary>
    public void OpenMotionStart(float tm)
    {
        StartCoroutine(OpenMotion(tm, 0));
    }
    public void OpenMotionStart(float tm, float dl)
    {
        StartCoroutine(OpenMotion(tm, dl));
    }
    /// <summary>
    /// 開くモーション
    /// </summary>
    /// <returns></returns>
    public IEnumerator OpenMotion()
    {
        yield return OpenMotion(0.2f, 0);
    }
    /// <summary>
    /// 開くモーション
    /// </summary>
    /// <param name="tm">モーション時間</param>
    /// <returns></returns>
    public IEnumerator OpenMotion(float tm, float dl = 0)
    {
        // Resets to opaque black so the fade always starts from full cover, whatever state the
        // overlay was left in.
        _Front.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        _Front.color = new Color(0, 0, 0, 1);

        _Front.gameObject.SetActive(true);
        _Front.DOFade(0, tm).SetDelay(dl).SetEase(Ease.Linear);
        // The tween is not awaited; instead the wait covers delay plus duration in real time,
        // unaffected by Time.timeScale. With tm 0.5 and dl 0.2, the fade runs from 0.2 to 0.7
        // seconds and the image is hidden after 0.7.
        yield return new WaitForSecondsRealtime(tm + dl);
        _Front.gameObject.SetActive(false);
        yield break;
    }
    /// <summary>
    /// 開くモーション
    /// </summary>
    /// <param name="tm"></param>
    /// <param name="m"></param>
    /// <returns></returns>
    public Coroutine OpenMotion(float tm, MonoBehaviour m)
    {
        return OpenMotion(tm, 0, m);
    }
    /// <summary>
    /// 開くモーション
    /// </summary>
    /// <param name="tm"></param>
    /// <param name="m"></param>
    /// <returns></returns>
    public Coroutine OpenMotion(float tm,float dl,MonoBehaviour m)
    {
        // The coroutine belongs to m, so it stops with m rather than with this component.
        return m.StartCoroutine(OpenMotion(tm, dl));
    }
    /// <summary>
    /// 開くモーション
    /// </summary>
    /// <param name="mo">モーション時間</param>
    /// <param name="tm">ウエイトタイム</param>
    public IEnumerator OpenMotionWait(float mo, float tm)
    {
        _Front.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        _Front.color = new Color(0, 0, 0, 1);

        _Front.gameObject.SetActive(true);
        // The fade length mo and the wait tm are independent, and the overlay is never hidden.
        // With mo 0.3 and tm 1, the caller resumes after one second with a fully transparent but
        // still active image.
        _Front.DOFade(0, mo).SetEase(Ease.Linear);
        yield return new WaitForSecondsRealtime(tm);
        yield break;
    }
    /// <summary>
    /// 閉じるモーション
    /// </summary>
    public void CloseMotionStart()
    {
        StartCoroutine(CloseMotion(0.3f, 0));
    }
    public void CloseMotionStart(float tm)
    {
        StartCoroutine(CloseMotion(tm, 0));
    }
    public void CloseMotionStart(float tm, float dl)
    {
        StartCoroutine(CloseMotion(tm, dl));
    }
    public IEnumerator CloseMotion(float tm = 0.2f, float dl = 0)
    {
        _Front.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        _Front.color = new Color(0, 0, 0, 0);

        _Front.gameObject.SetActive(true);
        // Waits for the tween itself to finish, so the coroutine ends once the screen is fully
        // black; the overlay stays active.
        yield return _Front.DOFade(1, tm).SetDelay(dl).SetEase(Ease.Linear).WaitForCompletion();
        yield break;
    }
    /// <summary>
    /// アドベースの閉じる
    /// </summary>
    /// <param name="ad"></param>
    /// <param name="tm"></param>
    /// <param name="dl"></param>
    /// <returns></returns>
    public IEnumerator CloseMotionAdd(int ad, float tm = 0.2f, float dl = 0)
    {
        // ad indexes _addFront, and that object needs a MaterialHandler. Its material's _Range
        // float is set to 1 and then tweened to 0 over tm.
        _addFront[ad].gameObject.SetActive(true);
        _addFront[ad].GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        var mh = _addFront[ad].GetComponent<MaterialHandler>();
        mh.color = new Color(1, 1, 1, 1);
        mh.material.SetFloat("_Range", 1f);
        yield return mh.material.DOFloat(0, "_Range", tm).SetEase(Ease.Linear).WaitForCompletion();
        yield break;
    }
    /// <summary>
    /// シーンモーション
    /// </summary>
    /// <param name="tm"></param>
    /// <param name="dl"></param>
    /// <returns></returns>
    public IEnumerator CloseSoundMotion(float tm, float dl)
    {
        _Front.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        _Front.color = new Color(0, 0, 0, 0);
        _Front.gameObject.SetActive(true);

        // Sounds stop at once and the BGM is told to stop over tm; only the fade waits for dl.
        SoundManager5.Instance.StopSoundAll();
        SoundManager5.Instance.StopBgm(tm);

        yield return _Front.DOFade(1, tm).SetDelay(dl).SetEase(Ease.Linear).WaitForCompletion();
        yield break;
    }
    /// <summary>
    /// 閉じるモーション
    /// </summary>
    /// <param name="tm"></param>
    /// <param name="m"></param>
    /// <returns></returns>
    public Coroutine CloseMotion(float tm, MonoBehaviour m)
    {
        return CloseMotion(tm,0f, m);
    }
    /// <summary>
    /// 閉じるモーション
    /// </summary>
    /// <param name="tm"></param>
    /// <param name="m"></param>
    /// <returns></returns>
    public Coroutine CloseMotion(float tm,float dl, MonoBehaviour m)
    {
        return m.StartCoroutine(CloseMotion(tm, dl));
    }
    public void ShowAdd(int ad)
    {
        // Showing and hiding leave the object's position and material untouched.
        _addFront[ad].SetActive(true);
    }
    public void HideAdd(int ad)
    {
        _addFront[ad].SetActive(false);
    }
}
