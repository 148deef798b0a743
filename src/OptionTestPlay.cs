using CoreSystem.SoundManager;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// オプション　音量の試聴 (部品を離した時に鳴らす)
/// </summary>
public class OptionTestPlay : MonoBehaviour, IPointerUpHandler
{
    /// <summary>
    /// 試聴する音 (OptionVolumeDataSetter が設定)
    /// </summary>
    public AudioClip AudioClip { get; set; }

    /// <summary>
    /// true: test の子グループで鳴らす
    /// </summary>
    [SerializeField]
    private bool _childGroup;

    public void OnPointerUp(PointerEventData eventData)
    {
        Play();
    }

    public void Play()
    {
        // Does nothing without a clip or a SoundManager5 instance.
        if (AudioClip != null && SoundManager5.Instance != null)
        {
            // The previous test sound is stopped first so previews do not overlap.
            SoundManager5.Instance.StopTest();
            SoundManager5.Instance.PlayTest(AudioClip, _childGroup);
        }
    }
}
