/*
 * Drives one selectable tactic button: the level and name text, an optional symbol, a check mark
 * mirrored in isCheck, and the TacticsData it stands for.
 */
using CoreSystem;
using DataSet;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem_DORREZO {
  public class TacticalSelectButtonControl : MonoBehaviour {

    public TextMeshProUGUI levelName;
    public Image symbol;
    public Image check;

    public bool isCheck;
    public TacticsData tacticsData;
    public int user = 0;

    void Start() {

    }

    void Update() {
      
    }

    public void SetLevelName() {
      levelName.text = string.Empty;
    }

    /// <summary>
    /// Produces text such as Lv.5 Name, tinted grey (#a9a9a9) only when death is true and domi is
    /// 0.
    /// </summary>
    public void SetLevelName(int lv,string name,bool death,int domi) {
      if (death && domi == 0) {
        levelName.text = string.Format("<color=#a9a9a9>{0}</color>", "Lv." + lv + " " + name);
      } else {
        levelName.text = string.Format("{0}", "Lv." + lv + " " + name);
      }
    }


    public void SetSymbol() {
      symbol.enabled = false;
    }

    public void SetSymbol(Sprite s) {
      // A null sprite hides the symbol instead of showing an empty image.
      if (s.IsNull()) {
        SetSymbol();
      } else {
        symbol.sprite = s;
        symbol.enabled = true;
      }
    }

    public void SetCheck(bool b) {
      check.enabled = b;
      isCheck = b;

    }
    public void SetData(TacticsData dat) {
      tacticsData = dat;
    }

  }
}
