/*
 * Builds the reward list on the battle result screen from master.resultCode. After a skippable
 * wait, it spawns one row for each equipment ID found in the item data set and one row for each
 * distinct material ID, each row with an icon loaded by ID and a name. Equipment rows stack 40
 * units apart, starting at y 40. Materials are first counted by ID, sorted by key and stacked 32
 * apart from y 176, with at most 13 rows. Every spawned row goes into treasures, which Start
 * creates, so CreateResultReward needs Start to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CoreSystem;
using DataSet;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static BattleSeenManager;
using static DataSetDef;
using static PlayScenarioManager;

namespace BattleSystem_DORREZO {

  public class ResultRewardControl : MonoBehaviour {

    public ResultControl master;

    public TextMeshProUGUI trehun;

    public GameObject equipParent;
    public GameObject materialParent;
    public GameObject equipPrefab;
    public GameObject materialPrefab;

    public List<Sprite> ragnas;

    List<GameObject> treasures;

    /// <summary>
    /// Gives the start y and row height of a column; row n sits at Y - n * H.
    /// </summary>
    private struct TreasurePosition {
      private int _y;
      private int _h;
      public TreasurePosition (int y, int h) { _y = y; _h = h; }
      public int Y    { get { return _y; } }
      public int H    { get { return _h; } }
    }

    private ResultCode _co;

    private int equipStartPos = 40;
    private int materialStartPos = 176;

    /// <summary>
    /// Caches master.resultCode in _co, which the coroutine reads only after its wait.
    /// </summary>
    public void CreateResultReward() {
      _co = master.resultCode;
      StartCoroutine(ViewResult());
    }

    IEnumerator ViewResult() {

      // Resets master.waitEventReward, then passes it by reference to the wait; no rows are built
      // until that wait returns.
      master.waitEventReward = null;
      yield return new WaitForSecondsSkipEvent(
      -1, ref master.waitEventReward);

      for (var i = 0; i < _co.equips.Count; i++) {
        var data = UserDataSet.itemDataSet.Find(a => a.id == _co.equips[i]);
        // An ID missing from the item data still uses up slot i, because the row position comes
        // from i and not from a count of placed rows.
        if (data.IsNull()) { continue; }
        var go = Instantiate(equipPrefab, equipParent.transform);
        var posi = new TreasurePosition(equipStartPos, 40);
        // Example: the third equip (i = 2) lands at y = 40 - 2 * 40 = -40.
        go.GetComponent<RectTransform>().localPosition = new Vector3(0, posi.Y - (i * posi.H),0);
        go.GetComponent<ResultItemControl>().SetName(data.name);

        // The icon path uses the first three characters of the ID as its group, so every ID must
        // have at least three characters.
        go.GetComponent<ResultItemControl>().SetImage(AssetLoad.Load<Sprite>("itemresource@" +
          data.id.Substring(0, 3) + ":" + data.id));
        Debug.Log(i + ". 装備ID:" + _co.equips[i] + "【" + data.name + "】 ");
        treasures.Add(go);
      }

      // Counts duplicates, so materials [A, B, A] become A=2 and B=1, and each ID gets a single
      // row showing its count.
      Dictionary<string, int> material = new Dictionary<string, int>();
      for (var i = 0; i < _co.materials.Count; i++) {
        if (material.ContainsKey(_co.materials[i])) {
          material[_co.materials[i]]++;
        } else {
          material.Add(_co.materials[i], 1);
        }
      }
      var newMaterial = material.OrderBy(x => x.Key);
      var array = 0;
      foreach (var it in newMaterial) {
        // Stops after 13 placed rows; skipped IDs do not advance array, so the placed material
        // rows stay contiguous.
        if (array == 13) { break; }
        var data = UserDataSet.itemDataSet.Find(a => a.id == it.Key);
        if (data.IsNull()) { continue; }
        var go = Instantiate(materialPrefab, materialParent.transform);
        var posi = new TreasurePosition(materialStartPos,32);
        // Example: the fourth placed material (array = 3) sits at y = 176 - 3 * 32 = 80.
        go.GetComponent<RectTransform>().localPosition = new Vector3(0, posi.Y - (array * posi.H),0);
        // IDs containing E15 get a fixed suffix on the name, and both branches load the icon the
        // same way. A count of 1 adds nothing to the name; a count of 3 appends a full-width space
        // and x3.
        if (data.id.IndexOf("E15") == -1) {
          go.GetComponent<ResultItemControl>().SetImage(AssetLoad.Load<Sprite>("itemresource@" + it.Key.Substring(0, 3) + ":" + it.Key));
          go.GetComponent<ResultItemControl>().SetName(string.Format(("{0}{1}"),data.name, it.Value <= 1 ? string.Empty : "　x"+it.Value));
        } else {
          go.GetComponent<ResultItemControl>().SetImage(AssetLoad.Load<Sprite>("itemresource@" + it.Key.Substring(0, 3) + ":" + it.Key));
          go.GetComponent<ResultItemControl>().SetName(string.Format(("{0}{1}"), data.name+ "のラグナ", it.Value <= 1 ? string.Empty : "　x"+it.Value));
        }
        Debug.Log(array + ". 素材D:" + it.Key + "【" + data.name + "】 ");
        array++;
        treasures.Add(go);
      }

      yield break;
    }

    void Start() {
      treasures = new List<GameObject>();
    }

    void Update() {

    }

    /// <summary>
    /// Maps E13-02 to E13-41 onto 1 to 40, one less than the ID's number (E13-10 gives 9); any
    /// other ID, including E13-01, gives 0.
    /// </summary>
    private int GetRagna(string id) {

      switch (id) {
        case "E13-02" : return  1;
        case "E13-03" : return  2;
        case "E13-04" : return  3;
        case "E13-05" : return  4;
        case "E13-06" : return  5;
        case "E13-07" : return  6;
        case "E13-08" : return  7;
        case "E13-09" : return  8;
        case "E13-10" : return  9;
        case "E13-11" : return 10;
        case "E13-12" : return 11;
        case "E13-13" : return 12;
        case "E13-14" : return 13;
        case "E13-15" : return 14;
        case "E13-16" : return 15;
        case "E13-17" : return 16;
        case "E13-18" : return 17;
        case "E13-19" : return 18;
        case "E13-20" : return 19;
        case "E13-21" : return 20;
        case "E13-22" : return 21;
        case "E13-23" : return 22;
        case "E13-24" : return 23;
        case "E13-25" : return 24;
        case "E13-26" : return 25;
        case "E13-27" : return 26;
        case "E13-28" : return 27;
        case "E13-29" : return 28;
        case "E13-30" : return 29;
        case "E13-31" : return 30;
        case "E13-32" : return 31;
        case "E13-33" : return 32;
        case "E13-34" : return 33;
        case "E13-35" : return 34;
        case "E13-36" : return 35;
        case "E13-37" : return 36;
        case "E13-38" : return 37;
        case "E13-39" : return 38;
        case "E13-40" : return 39;
        case "E13-41" : return 40;
      }
      return 0;
    }
  }
}
