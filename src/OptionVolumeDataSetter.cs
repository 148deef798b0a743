/*
 * Chooses the test clip for one options entry, and whether that entry is shown, from the row of a
 * CSV table given by _index. The table is read once into static lists on the first Awake of any
 * instance. Each later instance only reads from those lists.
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
public class OptionVolumeDataSetter : CoreMonoBehaviour
{
    [SerializeField]
    [SetComponent("this")]
    private OptionTestPlay _OptionTestPlay;

    [SerializeField]
    private int _index;

    /// <summary>
    /// Static lists shared by all instances. Rows are appended in the order they reach _onLoadRow,
    /// and _index picks one by that position.
    /// </summary>
    static List<string> _files;
    static List<bool> _enable;
    static System.Action<string[]> _onLoadRow;
    private void Awake()
    {
        if (_files == null)
        {
            _files = new List<string>();
            _enable = new List<bool>();

            if (_onLoadRow == null)
            {
                _onLoadRow = d =>
                {
                    // Column 1 must parse as a bool, or bool.Parse throws. Column 2 is a clip name
                    // under ConfigAudio.
                    _enable.Add(bool.Parse(d[1]));
                    _files.Add(d[2]);
                };
            }
            BinaryLoad.LoadCsv("config_optionsound", _onLoadRow);
        }

        string file = "ConfigAudio/" + _files[_index];
        // An empty name leaves the clip unchanged; the object is still shown or hidden by its
        // flag.
        if(!string.IsNullOrEmpty(_files[_index]))
        _OptionTestPlay.AudioClip = Resources.Load<AudioClip>(file);
        gameObject.SetActive(_enable[_index]);
    }

}
