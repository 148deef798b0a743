/*
 * Opens a modal test panel that queues a fixed set of information cut-ins on its first open and
 * lets a button pick a dialog by its index. Start registers the object as the active modal. OnOpen
 * and OnClose toggle IsShow and unlock or lock input to match.
 */
using UnityEngine;
using System.Collections;
using CoreSystem;
using CoreSystem.Expander;
/// -----------------------------------------------------------------------------
/// InformationCutin
/// -----------------------------------------------------------------------------
public class CreateInformationCutinControl : ControlBase, IModalStartDelay
{

    void Awake()
    {

    }
    void Start()
    {

        CoreModalControl.Instance.ActiveModal(gameObject);

    }

    void Update()
    {

    }
    /// -----------------------------------------------------------------------------
    ///  OnKeyUpdate
    /// -----------------------------------------------------------------------------
    public override void OnKeyUpdate()
    {


    }

    //-----------------------------------------------------------------------------
    // OnOpen
    //-----------------------------------------------------------------------------
    public override IEnumerator OnOpen()
    {
        if (IsShow == false)
        {
            IsShow = true;
            // Six cut-ins are queued, and only on the first open, not on reopening. Each string
            // holds comma-separated fields: display text, the number 3, an asset path and a sound
            // path. The first string uses the text null.
            InformationCutinControl.QueueInfo(0, "null,3,mapdialog@logbg_n06_001,effectaudio/ads01_comedy-sound_07", "cutfix");
            InformationCutinControl.QueueInfo(1, "ティアが仲間になりました！,3,unitresource@bfs0030:bs0030,effectaudio/ads01_comedy-sound_07", "cut5");
            InformationCutinControl.QueueInfo(1, "ザハークが仲間になりました！,3,unitresource@bfs0040:bs0040,effectaudio/ads01_comedy-sound_07", "cut5");
            InformationCutinControl.QueueInfo(0, "ティアが仲間になりました！,3,unitresource@bfs0010:bf0010,effectaudio/ads01_comedy-sound_07", "cut5");
            InformationCutinControl.QueueInfo(0, "ザハークが仲間になりました！,3,unitresource@bfs0020:bf0020,effectaudio/ads01_comedy-sound_07", "cut2");
            InformationCutinControl.QueueInfo(9, "ザハークが仲間になりました！,3,unitresource@bfs0020:bf0020,effectaudio/ads01_comedy-sound_07", "cut2");
            OnUnlockInputFirst();
        }
        else
        {
            // Reopening while the panel is shown only unlocks input again and queues nothing.
            OnUnlockInput();
        }
        yield break;
    }

    //-----------------------------------------------------------------------------
    // OnClose
    //-----------------------------------------------------------------------------
    public override IEnumerator OnClose()
    {
        IsShow = false;
        OnlockInput();
		yield break;
    }

    public void Test1(ButtonEventData e)
    {
        Debug.Log("Test = " + e.buttonIndex);

        // The clicked button's index is passed to SetDialogId as the dialog id, with null as the
        // second argument.
        InformationCutinControl.Instance.SetDialogId( e.buttonIndex ,null);
    }

    public void Test2(ButtonEventData e)
    {
    }
    public void Test3(ButtonEventData e)
    {
    }
}
