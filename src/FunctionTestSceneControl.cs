/*
 * Modal scene that runs FunctionTest when opened. FunctionTest stores party data for the player's
 * party using the first player division, then builds character and unit status lists and a mission
 * item list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FunctionSets;

public class FunctionTestSceneControl : ControlBase, IModalStartDelay
{
    public bool isbattle;

    // Use this for initialization
    void Start()
    {
        ActiveModalGameObject();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override IEnumerator OnOpen()
    {
        IsShow = true;
        FunctionTest();
        yield break;
    }

    public override IEnumerator OnClose()
    {
        IsShow = false;
        yield break;
    }

    public override void OnKeyUpdate()
    {
    }
    public override void OnRightClick()
    {
    }
    public override void OnClick()
    {
    }

    public void FunctionTest()
    {
        Debug.Log("FunctionTest".Red());
        // Uses divisions.player[0], so the player division list must hold at least one entry.
        FunctionDataSet.Instance.partyDataF.SetPartyData(_userData.partys.player, 0, _userData.divisions.player[0], -1);

        var statFunction = new StatusJunctionFunction();
        var charaStatusList = statFunction.GetCharaStatusList();
        var unitStatusList = statFunction.GetUnitStatusList();

        var missionFunction = new MissionJunctionFunction();
        var missionList = missionFunction.GetItemDataList();
    }

}
