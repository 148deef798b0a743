/*
 * Fills the detail pane for the selected save slot; SaveLoadView calls it with a slot number and a
 * save entry or null. Without an entry it shows dash placeholders, the no-save title, a black
 * thumbnail and a zeroed stage, and hides the detail panel. With an entry it shows the save time,
 * the play time as hours:minutes:seconds, the name and the decoded screenshot. It fills the detail
 * panel from the entry's values only when SaveLoadControl.InfoEnable is on.
 */
using System;
using CoreSystem;
using CoreSystem.Expander;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class SaveloadInfoHandler : StatusHandlerBase
{
    [SerializeField] private SaveLoadControl _saveLoadControl;
    [SerializeField, SetComponent("TextIndex")] private ValueControl _TextIndex;
    [SerializeField, SetComponent("TextDate")] private ValueControl _TextDate;
    [SerializeField, SetComponent("TextTime")] private ValueControl _TextTime;
    [SerializeField, SetComponent("TextTitle")] private ValueControl _TextTitle;


    [SerializeField, SetComponent("panel/TextMemo")]
    private ValueControl _TextMemo;

    [SerializeField, SetComponent("panel/SnapImage")]
    private RawImage _SnapImage;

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

    [SerializeField, SetComponent("panel/resource{0}", 4)]
    private ValueControl[] _resource;

    [SerializeField, SetComponent("panel/law")]
    private ValueControl _law;

    [SerializeField, SetComponent("panel/chaos")]
    private ValueControl _chaos;

    [SerializeField, SetComponent("panel/ruin")]
    private ValueControl _ruin;

    [SerializeField, SetComponent("panel/missionText")]
    private ValueControl _missionText;

    [SerializeField, SetComponent("panel")]
    private GameObject _panel;

    /// <summary>
    /// Slot number from the last SetData call.
    /// </summary>
    private int _number;

    public void Hide()
    {
    }

    public override void SetData(params object[] obj)
    {
        _number = (int) obj[0];
        var dataAttach = (GameDatas.SaveLoadAttach) obj[1];
        var isNew = (bool) obj[2];
        // Slot 0 reads as the quick save on one line here, unlike the two-line label on the slot
        // buttons.
        _TextIndex.text = (_number != 0) ? $"No. {_number}" : "Quick Save";
        if (dataAttach == null)
        {
            _TextDate.text = "----/--/-- --:--:--";
            _TextTime.text = "-:--:--";
            _TextMemo.text = string.Empty;
            _TextTitle.text = TextResource.Get("system_saveload", "nosave");
            _SnapImage.color = Color.black;
            _SnapImage.texture = null;
            // Reset the stage readout so the stage of a previously shown slot does not linger.
            _Stage.value1 = 0;
            _Stage.min1 = 0;
            _panel.SetActive(false);
        }
        else
        {
            // The entry's datas object must be a UserSavedataAttach, or this cast throws.
            var data = (UserSavedataAttach) dataAttach.datas;
            _TextDate.text = string.Format("{0}", data.saveTime);
            var playTimeSpan = new TimeSpan(data.playTime);
            // Days are folded into hours, so a play time of 30 hours shows as 30:00:00.
            _TextTime.text = string.Format("{0}:{1:00}:{2:00}",
                playTimeSpan.Days * 24 + playTimeSpan.Hours,
                playTimeSpan.Minutes, playTimeSpan.Seconds);
            _TextTitle.text = string.Format("{0}", data.name);
            if (dataAttach.image != null && dataAttach.image.Length > 0)
            {
                // Decodes the stored image bytes into a fresh texture on each call; LoadImage
                // gives it the image's real size.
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

            // Detail values are filled only when InfoEnable is on, and the panel's visibility
            // follows the same flag.
            if (_saveLoadControl.InfoEnable)
                SetDataPanel(data.values);
            _panel.SetActive(_saveLoadControl.InfoEnable);
        }
    }


    /// <summary>
    /// データを画面に表示する
    /// </summary>
    /// <param name="kv"></param>
    public void SetDataPanel(DataFlagSetBf kv)
    {
        // Each key falls back to 0 or an empty string when missing, so an older save without a key
        // shows zero or blank.
        _Stage.value1 = kv.GetValue("missionClear", 0);
        _Clear.value1 = kv.GetValue("clear", 0);
        _Def.text = kv.GetValue("difficulty", string.Empty);
        var star = kv.GetValue("difficulty2", 0);
        if (star > 0) _Def.text += $"★{star}";
        // Only the first two resource readouts are written here.
        _resource[0].value1 = kv.GetValue("resource0", 0);
        _resource[1].value1 = kv.GetValue("resource1", 0);
        _missionText.text = kv.GetValue("name", string.Empty);
        _TextMemo.text = kv.GetValue("comment", string.Empty);
        // _Stage is written again from progress, so its final value1 is progress/10 floored and
        // its min1 is progress % 10; 52 gives 5 and 2.
        var progress = kv.GetValue("progress", 0);
        _Stage.value1 = (int) Mathf.Floor(progress / 10f);
        _Stage.min1 = progress % 10;
    }
}
