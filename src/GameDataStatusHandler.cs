/*
 * Fills the bottom status bar from a new GameInfoData snapshot on every ViewData call. It writes
 * chapter, current and max gold and magic, and current, added and max SP into the ValueControls
 * bound under the info paths. Any control left unset is skipped, so the bar works with only some
 * of them present.
 */
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;
using UnityEngine;

/// <summary>
/// 画面下のゲームデータ (章・所持金・魔力・SP) の表示
/// </summary>
public class GameDataStatusHandler : CoreMonoBehaviour
{
  [SerializeField, SetComponent("info/chapter")]
  ValueControl _chapter = null;
  [SerializeField, SetComponent("info/gold")]
  ValueControl _gold = null;
  [SerializeField, SetComponent("info/magic")]
  ValueControl _magic = null;
  [SerializeField, SetComponent("info/sp")]
  ValueControl _sp = null;

  public void ViewData()
  {
    GameInfoData gameinfo = new GamedataJunctionFunction().GetGameInfoData();
    if (_chapter != null)
    {
      _chapter.value1 = gameinfo.chapter;
    }
    if (_gold != null)
    {
      _gold.value1 = gameinfo.gold.now;
      _gold.max1 = gameinfo.gold.max;
    }
    if (_magic != null)
    {
      _magic.value1 = gameinfo.magic.now;
      _magic.max1 = gameinfo.magic.max;
    }
    if (_sp != null)
    {
      _sp.value1 = gameinfo.sp.now;
      _sp.value2 = gameinfo.sp.add;
      _sp.max1 = gameinfo.sp.max;
    }
  }
}
