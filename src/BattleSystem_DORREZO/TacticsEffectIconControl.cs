/*
 * Sets an effect icon's sprite and its caption text.
 */
using CoreSystem;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem_DORREZO {
  public class TacticsEffectIconControl : MonoBehaviour {

    public Image icon;
    public TextMeshProUGUI text;

    public void CreateIcon(Sprite p) {
      icon.sprite = p;
    }

    public void CreateText(string s) {
      // Swaps the full-width equals sign for '=', '・' for '/' and '&' for '#', so A＝B・C shows as
      // A=B/C.
      text.text = s.Replace("＝", "=").Replace("・", "/").Replace("&", "#");
    }

    void Start() {

    }
    void Update() {

    }
  }
}
