/*
 * Variant of the scene bottom menu in which unit, workshop and item-use buttons are enabled only
 * in camp mode.
 */
using CoreSystem.Expander;
using UnityEngine;
using UnityEngine.UI;
using FunctionSets;
using CoreSystem;

public class SceneMapBottomMenuHandler : SceneBottomMenuHandler, IModalStartDelay
{
  GamedataJunction _gamedataJunction;

   /// <summary>
   /// Hides rather than overrides the base method, so the base UpdateBottomMenu still calls the
   /// base version.
   /// </summary>
   public new void SetMenuMode(MenuMode m)
  {
    _unit.SetInteractableAll(m == MenuMode.camp);
    _workshop.SetInteractableAll(m == MenuMode.camp);
    _itemuse.SetInteractableAll(m == MenuMode.camp);
  }

  void Awake()
  {
    _saveLoadMode = GetCoreSystemComponent<SaveLoadMode>();
  }

  public void MenuStart()
  {
  }

  void Start()
  {
    SetMenuMode(_menuMode);
    UpdateData();
  }

  void Update()
  {
  }
}
