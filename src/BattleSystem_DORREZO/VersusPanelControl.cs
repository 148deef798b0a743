/*
 * Shows or hides the versus panel for two units, based on a VersusPanelCode. A delete request
 * moves the panel to its hidden position. Otherwise it picks the frame sprite by side, fills each
 * unit's job icon, HP gauge, HP text, four stats and unique text, and moves the panel to its shown
 * position.
 */
using System.Collections.Generic;
using CoreSystem;
using DataSet;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem_DORREZO {
  public class VersusPanelControl : MonoBehaviour {

    public List<Sprite> vsPanelSprite;
    public List<Sprite> jobSprite;
    public Image vsPanel;
    public List<Image> job;

    public List<Image> hpGauge;
    public List<TextMeshProUGUI> hpText;
    public List<TextMeshProUGUI> status;
    public List<TextMeshProUGUI> unique;

    List<Vector3> setpos;

    void Start() {
      // Index 0 is the shown position and index 1 the hidden one; calls made before Start have no
      // positions to use.
      setpos = new List<Vector3>() { new Vector3(0, 315, 0), new Vector3(0, 415, 0) };
    }

    void Update() {
      
    }

    public void CreatePanel(VersusPanelCode _v) {
      if (_v.delete) {
        HidePanel();
        Debug.Log("VSパネル消去");
        return;
      }
      SetPanelFlame(_v.side);
      SetParams(_v.units);
      SetPanelPosition(0);
    }

    public void HidePanel() {
      SetPanelPosition(1);
    }

    private void SetPanelPosition(int n) {
      GetComponent<RectTransform>().localPosition = setpos[n];
    }

    private void SetPanelFlame(int d) {
      vsPanel.sprite = vsPanelSprite[d];
    }

    /// <summary>
    /// Expects two units, each with hp given as current then max and at least four status values.
    /// The status texts run four per unit, so unit 1's third stat is status[6].
    /// </summary>
    private void SetParams(List<VersusPanelCode.VsUnitInfo> info) {
      for (var j = 0; j < 2; j++) {
        job[j].sprite = jobSprite[info[j].job];
        // Example: 30 HP of 120 fills a quarter of the gauge.
        hpGauge[j].fillAmount = (float) info[j].hp[0] / info[j].hp[1];
        // The # format prints nothing for zero, so 0 HP or a 0 stat shows as blank.
        hpText[j].text = info[j].hp[0].ToString("####");
        for (var i = 0; i < 4; i++) {
          status[j * 4 + i].text = info[j].status[i].ToString("###");
        }
        unique[j].text = info[j].unique;
      }
    }
  }
}
