/*
 * Jump menu that lists destinations read from the DammyJumpData CSV and sends the modal control to
 * the chosen node and file. Showing the panel rereads the CSV into routes. It then activates only
 * the buttons whose GameObject name is a route key, labelling each one and wiring its click to
 * OnJumpBlocks. A route with a mission first reads enemy party data and sets that mission, then
 * jumps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CoreSystem;
using FunctionSets;

public class DammyJumpHandler : CoreMonoBehaviour
{
    [SerializeField, SetComponent("Block{0}", 100)]
    GameObject[] buttons;

    public Dictionary<string, DammyJumpControlData> routes;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    public void OnHidePanel()
    {
        IsShow = false;
        gameObject.SetActive(IsShow);
    }

    public void OnShowPanel()
    {
        // Toggles visibility; the CSV is reread and the buttons rebuilt only when this call shows
        // the panel.
        IsShow = !IsShow;
        if (IsShow)
        {
            StartInit();
        }
        gameObject.SetActive(IsShow);
    }

    public void StartInit()
    {
        ReadCsv();
        SetJumpDammyControlButton();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ReadCsv()
    {
        routes = new Dictionary<string, DammyJumpControlData>();
        // Columns per row: 0 is the key, 1 the button label, 2 the node number, 3 the file and 4
        // the mission. A non-numeric node makes int.Parse throw, and a repeated key makes Add
        // throw.
        BinaryLoad.LoadCsv("DammyJumpData", new System.Action<string[]>((string[] d) =>
        {
            var ctrl = new DammyJumpControlData();
            ctrl.name = d[1];
            ctrl.node = int.Parse(d[2]);
            ctrl.file = d[3];
            ctrl.mission = d[4];
            routes.Add(d[0], ctrl);
        }));
    }

    void SetJumpDammyControlButton()
    {
        for (var i = 0; i < buttons.Length; i++)
        {
            var flg = routes.ContainsKey(buttons[i].name);
            buttons[i].SetActive(flg);
            if (flg)
            {
                var data = routes[buttons[i].name];
                var child = buttons[i].transform.Find("Text");
                var text = child.GetComponent<Text>();
                text.text = data.name;
                var button = buttons[i].GetComponent<Button>();
                // Clearing first stops each show of the panel from adding another listener to the
                // same button.
                button.onClick.RemoveAllListeners();
                // data is declared inside the loop, so each listener captures its own route.
                button.onClick.AddListener(() => OnJumpBlocks(data.node, data.file, data.mission));
            }
        }
    }

    public void OnNext()
    {
        CoreModalControl.Instance.RestorModalGoNode("next");
    }

    public void OnJumpBlocks(string name)
    {
        var check = routes.ContainsKey(name);
        if (check)
        {
            var data = routes[name];
            CoreModalControl.Instance.RestorModalGoToNode(data.node, data.file);
        }
    }

    public void OnJumpBlocks(int node, string file)
    {
        CoreModalControl.Instance.RestorModalGoToNode(node, file);
    }

    public void OnJumpBlocks(int node, string file, string mission)
    {
        // A null or empty mission skips reading enemy party data and setting a mission, and only
        // jumps.
        if (!string.IsNullOrEmpty(mission))
        {
            DataSet.LDDataSetBase<DataSet.LDEnemyPartyDataSet, DataSet.EnemyPartyDataSet>.ReadDataSet();
            var mis = new MissionJunction();
            mis.SetMission(mission);
        }
        CoreModalControl.Instance.RestorModalGoToNode(node, file);
    }

    public class DammyJumpControlData
    {
        public string name;
        public int node;
        public string file;
        public string mission;
    }
}
