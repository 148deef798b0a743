/*
 * Links the volume sliders of the options panel to the saved audio data held by
 * SoundManager5.Save. Slider changes arrive at OnSetParam as a name and value. The method stores
 * the value in the matching field, and it passes master, BGM and system volume to the mixer at
 * once. When the panel opens, the FX, voice and per-voice mixer parameters are set to -80 and the
 * sliders are filled from the saved data. When it closes, the test sound is stopped and
 * SetOptionValue is called on the sound manager.
 */
using Core.Manager;
using CoreSystem;
using CoreSystem.Expander;
using CoreSystem.SoundManager;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// オプション　音量操作
/// </summary>
public class OptionVolumeControl : CoreMonoBehaviour, IOptionHandler
{
    [SerializeField]
    [SetComponent("MasterVolume")]
    private SliderSelector _MasterSlider;

    [SerializeField]
    [SetComponent("BgmVolume")]
    private SliderSelector _BgmSlider;

    [SerializeField]
    [SetComponent("SystemVolume")]
    private SliderSelector _SystemSlider;

    [SerializeField]
    [SetComponent("VoiceVolume")]
    private SliderSelector _VoiceSlider;

    [SerializeField]
    [SetComponent("VoiceBackVolume")]
    private SliderSelector _VoiceBackVolume;

    [SerializeField]
    [SetComponent("FxVolume")]
    private SliderSelector _FxSlider;

    /// <summary>
    /// Sub-voice sliders. Index n is paired with audioData.subVoiceVolume[n] in SetOptionViewValue
    /// and with the mixer name built from n in inOptionValueSet.
    /// </summary>
    [SerializeField]
    [SetComponent("Voice{0}", 20)]
    private SliderSelector[] _SubVoiceSlider;


    public AudioDataSet audioData { get => SoundManager5.Save; }

    /// <summary>
    /// Resets the stored values and then loads them into the sliders; this method itself makes no
    /// mixer call.
    /// </summary>
    public void ResetOptionValue()
    {
        audioData.ResetValue();
        SetOptionViewValue();
    }


    /// <summary>
    /// Static, so it is built once and shared by every instance. It maps a slider name to a case in
    /// OnSetParam.
    /// </summary>
    static Dictionary<string, int> _paramIndex;

    /// <summary>
    /// Takes a (string, float) pair, the same shape the selectors pass to their change events, and
    /// stores the value in the saved audio data.
    /// </summary>
    public void OnSetParam(string s, float value)
    {
        // Checked first because a Dictionary lookup with a null key throws.
        if (s == null)
            return;
        // Built on the first call; the capacity of 28 equals the number of entries.
        if (OptionVolumeControl._paramIndex == null)
        {
            OptionVolumeControl._paramIndex = new Dictionary<string, int>(28)
            {
              {
                "MasterVolume",
                0
              },
              {
                "BgmVolume",
                1
              },
              {
                "SystemVolume",
                2
              },
              {
                "FxVolume",
                3
              },
              {
                "VoiceVolume",
                4
              },
              {
                "VoiceBackVolume",
                5
              },
              {
                "Voice0",
                6
              },
              {
                "Voice1",
                7
              },
              {
                "Voice2",
                8
              },
              {
                "Voice3",
                9
              },
              {
                "Voice4",
                10
              },
              {
                "Voice5",
                11
              },
              {
                "Voice6",
                12
              },
              {
                "Voice7",
                13
              },
              {
                "Voice8",
                14
              },
              {
                "Voice9",
                15
              },
              {
                "Voice10",
                16
              },
              {
                "Voice11",
                17
              },
              {
                "Voice12",
                18
              },
              {
                "Voice13",
                19
              },
              {
                "Voice14",
                20
              },
              {
                "Voice15",
                21
              },
              {
                "Voice16",
                22
              },
              {
                "Voice17",
                23
              },
              {
                "Voice18",
                24
              },
              {
                "Voice19",
                25
              },
              {
                "Voice20",
                26
              },
              {
                "Voice21",
                27
              }
            };
        }

        int num;
        // Names that are not in the table are ignored.
        if (!OptionVolumeControl._paramIndex.TryGetValue(s, out num))
            return;
        switch (num)
        {
            // Only cases 0 to 2 send the value to the mixer at once; the other cases only store
            // it. For example, "Voice3" maps to 9, which writes subVoiceVolume[3].
            case 0:
                audioData.MasterVolume = value;
                soundManager.SetMixerVolume("MasterVolume", audioData.MasterVolume);
                break;
            case 1:
                audioData.BgmVolume = value;
                soundManager.SetMixerVolume("BgmVolume", audioData.BgmVolume);
                break;
            case 2:
                audioData.SystemVolume = value;
                soundManager.SetMixerVolume("SystemVolume", audioData.SystemVolume);
                break;
            case 3:
                audioData.FxVolume = value;
                break;
            case 4:
                audioData.VoiceVolume = value;
                break;
            case 5:
                audioData.VoiceBackVolume = value;
                break;
            case 6:
                audioData.subVoiceVolume[0] = value;
                break;
            case 7:
                audioData.subVoiceVolume[1] = value;
                break;
            case 8:
                audioData.subVoiceVolume[2] = value;
                break;
            case 9:
                audioData.subVoiceVolume[3] = value;
                break;
            case 10:
                audioData.subVoiceVolume[4] = value;
                break;
            case 11:
                audioData.subVoiceVolume[5] = value;
                break;
            case 12:
                audioData.subVoiceVolume[6] = value;
                break;
            case 13:
                audioData.subVoiceVolume[7] = value;
                break;
            case 14:
                audioData.subVoiceVolume[8] = value;
                break;
            case 15:
                audioData.subVoiceVolume[9] = value;
                break;
            case 16:
                audioData.subVoiceVolume[10] = value;
                break;
            case 17:
                audioData.subVoiceVolume[11] = value;
                break;
            case 18:
                audioData.subVoiceVolume[12] = value;
                break;
            case 19:
                audioData.subVoiceVolume[13] = value;
                break;
            case 20:
                audioData.subVoiceVolume[14] = value;
                break;
            case 21:
                audioData.subVoiceVolume[15] = value;
                break;
            case 22:
                audioData.subVoiceVolume[16] = value;
                break;
            case 23:
                audioData.subVoiceVolume[17] = value;
                break;
            case 24:
                audioData.subVoiceVolume[18] = value;
                break;
            case 25:
                audioData.subVoiceVolume[19] = value;
                break;
            case 26:
                audioData.subVoiceVolume[20] = value;
                break;
            case 27:
                audioData.subVoiceVolume[21] = value;
                break;
        }
    }

    /// <summary>
    /// Copies the saved values into the sliders through SetSelect, which does not call their
    /// _OnChanged. The loop runs over the sliders that are present, so subVoiceVolume must hold at
    /// least that many entries.
    /// </summary>
    public void SetOptionViewValue()
    {
        _MasterSlider.SetSelect(audioData.MasterVolume);
        _BgmSlider.SetSelect(audioData.BgmVolume);
        _SystemSlider.SetSelect(audioData.SystemVolume);
        _FxSlider.SetSelect(audioData.FxVolume);
        _VoiceSlider.SetSelect(audioData.VoiceVolume);
        _VoiceBackVolume.SetSelect(audioData.VoiceBackVolume);
        for (int n = 0; n < _SubVoiceSlider.Length; n++)
        {
            _SubVoiceSlider[n].SetSelect(audioData.subVoiceVolume[n]);
        }
    }

    /// <summary>
    /// Writes -80 to the FX, voice and per-voice mixer parameters before it fills the sliders. Each
    /// per-voice name comes from the slider index with two digits; for example, n = 7 gives
    /// v07Volume.
    /// </summary>
    public void inOptionValueSet()
    {
        soundManager.SetMixerVolume("FxVolume", -80);
        soundManager.SetMixerVolume("VoiceVolume", -80);
        for (int n = 0; n < _SubVoiceSlider.Length; n++)
        {
            string param = string.Format("v{0:00}Volume", n);
            soundManager.SetMixerVolume(param, -80);
        }
        SetOptionViewValue();
    }

    public void SetOptionValueSet()
    {
        Debug.Log("SetOptionValueSet=" + soundManager);
        soundManager.SetOptionValue();
    }

    /// <summary>
    /// Opening sets the mixer and the sliders before the panel becomes visible. Closing hides the
    /// panel, calls StopTest, and then calls SetOptionValue on the sound manager.
    /// </summary>
    public void OnOpenClose(bool b)
    {
        if (b)
        {
            inOptionValueSet();
            SetOptionViewValue();
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
            soundManager.StopTest();
            SetOptionValueSet();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Places the panel at its anchors and calls SetOptionValue once at start.
        RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
        rectTransform.anchoredPosition = Vector2.zero;

        SetOptionValueSet();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
