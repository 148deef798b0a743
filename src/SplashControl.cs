/*
 * Plays a splash sequence on start and then goes to the title screen; a click on this object jumps
 * straight to the title. A single DOTween sequence moves the camera back along z in stages while a
 * full-screen image fades between black and clear.
 */
using DG.Tweening;
using CoreSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SplashControl : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private Transform m_Camera;
    [SerializeField]
    private Image m_Image;

    public bool IsShow;

    // Use this for initialization
    void Start () {
        Show();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Show()
    {
        // The camera starts at z -5 behind a fully opaque black image.
        m_Camera.localPosition = new Vector3(0, 0,-5);
        m_Image.color = new Color(0,0,0,1);
        var seq = DOTween.Sequence();
        // After a 1 s delay the camera eases back to z -17 over 2 s while the black image fades
        // out over 0.5 s, revealing the scene.
        seq.Append(m_Camera.DOLocalMove(new Vector3(0, 0, -17),2).SetDelay(1.0f).SetEase(Ease.OutCubic));
        seq.Join(m_Image.DOFade(0, 0.5f).SetDelay(1.0f).SetEase(Ease.Linear));
        // Then hold 3 s, move to -30.4 while fading to black, and move to -43.4 while fading back
        // in. After another 3 s hold the camera flies to z -200, with the fade to black starting
        // 0.5 s into that move.
        seq.AppendInterval(3);
        seq.Append(m_Camera.transform.DOLocalMove(new Vector3(0, 0, -30.4f), 1).SetEase(Ease.InQuart));
        seq.Join(m_Image.DOFade(1, 1.0f).SetEase(Ease.Linear).SetEase(Ease.Linear));
        seq.Append(m_Camera.transform.DOLocalMove(new Vector3(0, 0, -43.4f), 1).SetEase(Ease.OutQuart));
        seq.Join(m_Image.DOFade(0, 1.0f).SetEase(Ease.Linear).SetEase(Ease.Linear));
        seq.AppendInterval(3);
        seq.Append(m_Camera.transform.DOLocalMove(new Vector3(0, 0, -200), 2).SetEase(Ease.InQuart));
        seq.Join(m_Image.DOFade(1, 1).SetDelay(0.5f).SetEase(Ease.Linear));
        seq.AppendCallback(ShowEnd);
        seq.Play();
    }

    public void ShowEnd()
    {
        CoreSystem.RootManager.RootManager.GoToTitle();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Goes to the title at once instead of waiting for the sequence to reach its end callback.
        ShowEnd();
    }
}
