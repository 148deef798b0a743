/*
 * Controls a bottom menu and background for scenes, switched between two layouts by the static
 * buttonMode. Layout 0 shows home, order, unit and workshop buttons; layout 1 shows map, unit,
 * workshop and item-use buttons with a fixed background. UpdateBottomMenu, called from Start,
 * applies the mode's button states, the background, the layout and the status panel in that order.
 * Because buttonMode and selectBG are static, they carry over between scene loads and instances.
 * Handlers load scenes through CoreModalControl, open save, load, option, help and inventory
 * screens, and store or restore user data through SaveLoadMode.
 */
using System;
using CoreSystem.Expander;
using UnityEngine;
using UnityEngine.UI;
using SceneDataSet;
using CoreSystem;
using UnitScene;
using UnityEngine.Events;

public class SceneBottomMenuHandler : CoreMonoBehaviour, IModalStartDelay
{
  /// <summary>
  /// Background index used when buttonMode is not 1; it must be a valid index into the front image
  /// object's background array.
  /// </summary>
  public static int selectBG = 1;
  /// <summary>
  /// Built from RestorSceneData.bgmfolder when the class is first used; not read in this class.
  /// </summary>
  public static string selectBGM = RestorSceneData.bgmfolder + "Bgm_map";

  public enum MenuMode
  {
    home,
    order,
    unit,
    stone,
    shop,
    data,
    none,
    map,
    camp,
    itemuse
  }

  [SerializeField, SetComponent("backGround")]
  Image _backGround;

  [SerializeField]
  protected MenuMode _menuMode = MenuMode.home;

  [SerializeField]
  FrontImageObject _frontImageObject = null;

  /// <summary>
  /// 0 and 1 are the layouts handled by UpdateBttonMode, UpdateBackGround and ReturnHome. Any other
  /// value leaves button visibility unchanged and makes ReturnHome do nothing.
  /// </summary>
  public static int buttonMode = 0;
  public static int selectChar = 0;

  [SerializeField, SetComponent("panel")]
  protected GameDataStatusHandler _GameDataStatus;

  [SerializeField, SetComponent("menu/map")]
  protected ButtonExpander _map;

  [SerializeField, SetComponent("menu/home")]
  protected ButtonExpander _home;

  [SerializeField, SetComponent("menu/order")]
  protected ButtonExpander _order;

  [SerializeField, SetComponent("menu/unit")]
  protected ButtonExpander _unit;

  [SerializeField, SetComponent("menu/workshop")]
  protected ButtonExpander _workshop;

  [SerializeField, SetComponent("menu/itemuse")]
  protected ButtonExpander _itemuse;

  [SerializeField, SetComponent("panel/info/helpbutton")]
  protected ButtonExpander _help;

  // system
  [SerializeField, SetComponent("system")]
  protected GameObject _system_button;
  [SerializeField, SetComponent("system/Save")]
  protected ButtonExpander _Save;
  [SerializeField, SetComponent("system/Load")]
  protected ButtonExpander _Load;
  [SerializeField, SetComponent("system/Qsave")]
  protected ButtonExpander _Qsave;
  [SerializeField, SetComponent("system/Qload")]
  protected ButtonExpander _Qload;
  [SerializeField]
  protected SaveLoadMode _saveLoadMode;
  [SerializeField, SetComponent("system/Config")]
  protected ButtonExpander _Config;

  public MenuMode menuMode
  {
    get
    {
      return this._menuMode;
    }
    set
    {
      this._menuMode = value;
      SetMenuMode(_menuMode);
    }
  }

  /// <summary>
  /// The map button is enabled in every mode. Each other button is disabled and passed a true
  /// active check when it matches the mode, and the workshop button follows shop mode. Modes
  /// without a button here, such as data, camp or none, leave all of them enabled. The system
  /// buttons appear only in home mode.
  /// </summary>
  public void SetMenuMode(MenuMode m)
  {
    _map.SetInteractableAll(true);
    _home.SetInteractable(m != MenuMode.home);
    _home.SetActiveCheck(m == MenuMode.home);
    _order.SetInteractable(m != MenuMode.order);
    _order.SetActiveCheck(m == MenuMode.order);
    _unit.SetInteractable(m != MenuMode.unit);
    _unit.SetActiveCheck(m == MenuMode.unit);
    _workshop.SetInteractable(m != MenuMode.shop);
    _workshop.SetActiveCheck(m == MenuMode.shop);
    _itemuse.SetInteractable(m != MenuMode.itemuse);
    _itemuse.SetActiveCheck(m == MenuMode.itemuse);

    _system_button.SetActive(m == MenuMode.home);
  }

  public void UpdateData()
  {
    _GameDataStatus.ViewData();
  }

  /// <summary>
  /// Replaces any serialized reference with the component from the core system, so the save and
  /// load handlers use that one.
  /// </summary>
  void Awake()
  {
    _saveLoadMode = GetCoreSystemComponent<SaveLoadMode>();
  }

  void Start()
  {
    UpdateBottomMenu();
  }

  /// <summary>
  /// Call after changing buttonMode or selectBG so the layout and background follow; Start calls it
  /// once.
  /// </summary>
  public void UpdateBottomMenu()
  {
    SetMenuMode(_menuMode);
    UpdateBackGround();
    UpdateBttonMode();
    UpdateData();
  }

  public void UpdateBackGround()
  {
    // Layout 1 always uses background 0; otherwise selectBG chooses, so the default of 1 picks
    // background[1].
    if (buttonMode == 1)
    {
      _backGround.sprite = _frontImageObject.background[0];
    }
    else
    {
      _backGround.sprite = _frontImageObject.background[selectBG];
    }
  }
  
  public void UpdateBttonMode()
  {
    switch (buttonMode)
    {
      case 0:
        _map.gameObject.SetActive(false);
        _home.gameObject.SetActive(true);
        _order.gameObject.SetActive(true);
        _unit.gameObject.SetActive(true);
        _workshop.gameObject.SetActive(true);
        _itemuse.gameObject.SetActive(false);
        break;
      case 1:
        _map.gameObject.SetActive(true);
        _home.gameObject.SetActive(false);
        _order.gameObject.SetActive(false);
        _unit.gameObject.SetActive(true);
        _workshop.gameObject.SetActive(true);
        _itemuse.gameObject.SetActive(true);
        break;
    }
  }

  void Update()
  {
  }

  /// <summary>
  /// Static, so it can be called without an instance.
  /// </summary>
  public static void ToMap()
  {
    CoreModalControl.Instance.RestorModalGoScene("MapScene2");
  }

  /// <summary>
  /// Layout 0 returns to FrontScene and layout 1 to MapScene2.
  /// </summary>
  public static void ReturnHome()
  {
    switch (buttonMode)
    {
      case 0:
        CoreModalControl.Instance.RestorModalGoScene("FrontScene");
        break;
      case 1:
        CoreModalControl.Instance.RestorModalGoScene("MapScene2");
        break;
    }
  }

  public void ToInvent(ButtonEventData e)
  {
    CoreModalControl.Instance.SetLock(false);
    InventControl.OnShow();
  }

  public void ToHome(ButtonEventData e)
  {
    CoreModalControl.Instance.SetLock(false);
    ReturnHome();
  }

  public void ToOrder(ButtonEventData e)
  {
    CoreModalControl.Instance.SetLock(false);
    CoreModalControl.Instance.RestorModalGoScene("OrderScene");
  }

  public void ToUnit(ButtonEventData e)
  {
    CoreModalControl.Instance.SetLock(false);
    CoreModalControl.Instance.RestorModalGoScene("UnitScene");
  }

  public void ToStone(ButtonEventData e)
  {
    CoreModalControl.Instance.SetLock(false);
    CoreModalControl.Instance.RestorModalGoScene("StoneScene");
  }

  public void ToShop(ButtonEventData e)
  {
    CoreModalControl.Instance.SetLock(false);
    CoreModalControl.Instance.RestorModalGoScene("ShopScene");
  }

  public void ToData(ButtonEventData e)
  {
    CoreModalControl.Instance.SetLock(false);
    CoreModalControl.Instance.RestorModalGoScene("DataScene");
  }

  public void ToItemUse(ButtonEventData e)
  {
    CoreModalControl.Instance.SetLock(false);
    CoreModalControl.Instance.RestorModalGoScene("ItemUseScene");
  }

  public void OnSaveShow(ButtonEventData ev)
  {
    CoreModalControl.Instance.SetLock(false);
    SaveLoadMode.OnShow(SaveLoadControl.ModeType.Save);
  }

  public void OnLoadShow(ButtonEventData ev)
  {
    CoreModalControl.Instance.SetLock(false);
    SaveLoadMode.OnShow(SaveLoadControl.ModeType.Load);
  }

  public void OnQuickSave(ButtonEventData ev)
  {
    CoreModalControl.Instance.SetLock(false);
    _saveLoadMode.QuickSaveCall(true);
  }

  /// <summary>
  /// Quick load runs only when the save/load mode reports IsQuickLoadCall; otherwise the press does
  /// nothing.
  /// </summary>
  public void OnQuickLoad(ButtonEventData ev)
  {
    if (_saveLoadMode.IsQuickLoadCall)
    {
      CoreModalControl.Instance.SetLock(false);
      _saveLoadMode.QuickLoadCall();
    }
  }

  public void OnOptionShow(ButtonEventData ev)
  {
    CoreModalControl.Instance.SetLock(false);
    OptionControl.OnShow();
  }

  public void OnHelpManuScene(ButtonEventData ev)
  {
    HelpControl.OnShow();
  }

  public void OnUserStor(ButtonEventData ev)
  {
    CoreModalControl.Instance.SetLock(false);
    UserStor();
  }

  /// <summary>
  /// Delegates storing the user data to SaveLoadMode; OnUserStor first calls SetLock(false).
  /// </summary>
  public void UserStor()
  {
    _saveLoadMode.UserStorCall();
  }

  /// <summary>
  /// Asks a yes/no question taken from the scene_map2 text resource. On yes, buttonMode is reset to
  /// 0 before the restore, so later menus and ReturnHome use layout 0; on no, nothing changes.
  /// </summary>
  public void OnUserRestor(ButtonEventData ev)
  {
    DialogControl.QueueDialog(String.Empty
      , TextResource.Get("scene_map2", "dialog_restor")
      , (bool b) =>
        {
          if (b)
          {
              buttonMode = 0;
            UserRestor();
          }
        }
      , DialogControl.Mode.YesNo, true);
  }

  public void UserRestor()
  {
    CoreModalControl.Instance.SetLock(false);
    _saveLoadMode.UserRestorLoadCall();
  }
}
