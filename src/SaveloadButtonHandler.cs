/*
 * Draws one save-slot button from a save entry. SaveLoadView.DrawUpdate calls SetData with the
 * slot number, the entry or null, a new-marker flag and the mode. An empty slot gets placeholder
 * text and a black thumbnail, with the date, time and detail panel hidden. A filled slot shows its
 * index, save time, play time, name and decoded screenshot, and progress and difficulty details
 * through SetDataPanel when the control's InfoEnable is set. The delete button is shown only for
 * filled slots.
 */
using System;
using CoreSystem;
using CoreSystem.Expander;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class SaveloadButtonHandler : StatusHandlerBase
{
    [SerializeField] private SaveLoadControl _saveLoadControl;
    [SerializeField, SetComponent("TextIndex")] private ValueControl _TextIndex;
    [SerializeField, SetComponent("TextTitle")] private ValueControl _TextTitle;
    [SerializeField, SetComponent("TextDate")] private ValueControl _TextDate;
    [SerializeField, SetComponent("TextTime")] private ValueControl _TextTime;
    [SerializeField, SetComponent("NewImage")] private Image _NewImage;
    [SerializeField, SetComponent("RawImage")] private RawImage _SnapImage;
    [SerializeField, SetComponent("DeleteButton")] private GameObject _DeleteButton;

    [SerializeField, SetComponent("panel/Stage")]
    private ValueControl _Stage;

    [SerializeField, SetComponent("panel/Turn")]
    private ValueControl _Turn;

    [SerializeField, SetComponent("panel/Turn/day")]
    private Image _Day;

    [SerializeField, SetComponent("panel/Turn/week")]
    private Image _week;

    [SerializeField, SetComponent("panel/Clear")]
    private ValueControl _Clear;

    [SerializeField, SetComponent("panel/Def")]
    private ValueControl _Def;

    [SerializeField, SetComponent("panel")]
    private GameObject _panel;

    /// <summary>
    /// Slot number from the last SetData call.
    /// </summary>
    private int m_number;


    private void Awake()
    {
    }

    public void Hide()
    {
    }

    public void DataDrawInit(int n)
    {
        // Slot 0 is labelled as the quick-save slot over two lines; every other slot shows its
        // number.
        _TextIndex.text = (n != 0) ? $"No. {n}" : "Quick\nSave";
        _TextTitle.color = Color.gray;
        _TextTitle.text = TextResource.Get("system_saveload", "nosave");
        _NewImage.enabled = false;
        _SnapImage.color = Color.black;
        _SnapImage.texture = null;
    }

    public override void SetData(params object[] obj)
    {
        // Arguments are positional: number, SaveLoadAttach or null, new flag, mode. Fewer than
        // four items or a wrong type throws on the index or cast.
        m_number = (int) obj[0];
        var dataAttach = (GameDatas.SaveLoadAttach) obj[1];
        var isNew = (bool) obj[2];
        var modeType = (SaveLoadControl.ModeType) obj[3];
        var DeleteEnable = false;
        if (dataAttach == null)
        {
            DataDrawInit(m_number);
            _panel.SetActive(false);
            _TextDate.gameObject.SetActive(false);
            _TextTime.gameObject.SetActive(false);
        }
        else
        {
            // The entry's datas object must be a UserSavedataAttach, or this cast throws.
            var data = (UserSavedataAttach) dataAttach.datas;
            _TextIndex.text = (m_number != 0) ? $"No. {m_number}" : "Quick\nSave";
            _TextDate.text = string.Format("{0}", data.saveTime);
            _TextDate.gameObject.SetActive(true);
            var playTimeSpan = new TimeSpan(data.playTime);
            // Days are folded into hours, so 1 day 3 h 4 min 5 s shows as 27:04:05.
            _TextTime.text = string.Format("{0}:{1:00}:{2:00}",
                playTimeSpan.Days * 24 + playTimeSpan.Hours,
                playTimeSpan.Minutes, playTimeSpan.Seconds);
            _TextTime.gameObject.SetActive(true);
            _TextTitle.color = Color.white;
            _TextTitle.text = string.Format("{0}", data.name);
            _NewImage.enabled = isNew;
            if (dataAttach.image != null && dataAttach.image.Length > 0)
            {
                // A new texture is decoded from the stored bytes on each call. LoadImage resizes
                // it to the image's own size, so the 0x0 start size does not matter.
                var tex = new Texture2D(0, 0, TextureFormat.RGB24, false);
                tex.LoadImage(dataAttach.image);
                tex.Apply();
                _SnapImage.texture = tex;
                _SnapImage.color = Color.white;
            }
            else
            {
                _SnapImage.texture = null;
                _SnapImage.color = Color.black;
            }

            // Detail values are filled only when the control's InfoEnable is on, and the panel's
            // visibility follows the same flag.
            if (_saveLoadControl.InfoEnable)
                SetDataPanel(data.values);
            _panel.SetActive(_saveLoadControl.InfoEnable);
            DeleteEnable = true;
        }

        // Null-checked so the method also works when no delete button is assigned.
        if (_DeleteButton != null)
            _DeleteButton.SetActive(DeleteEnable);
    }

    /// <summary>
    /// データを画面に表示する
    /// </summary>
    /// <param name="kv"></param>
    public void SetDataPanel(DataFlagSetBf kv)
    {
        var progress = kv.GetValue("progress", 0);
        // progress holds two numbers: 37 gives stage 3 (37/10 floored) and min1 7 (37 % 10).
        _Stage.value1 = (int) Mathf.Floor(progress / 10f);
        _Stage.min1 = progress % 10;
        _Clear.value1 = kv.GetValue("clear", 0);
        _Def.text = kv.GetValue("difficulty", string.Empty);
        var star = kv.GetValue("difficulty2", 0);
        // A positive difficulty2 appends a star and its number, so 2 adds "★2"; zero leaves the
        // difficulty text as it is.
        if (star > 0) _Def.text += $"★{star}";
    }
}
