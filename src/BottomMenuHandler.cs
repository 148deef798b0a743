/*
 * Drives a bottom menu bar. SetMenuMode enables, disables and marks its navigation, turn and
 * save/load buttons for the current mode. SetData copies resources, chapter, turn counts, time and
 * a territory tally from the global UserDataSet.Save into status widgets. The mode lives in
 * _menuMode and is reapplied whenever the menuMode property is set, and once in Start. WinLock and
 * TurnLock are read by both SetMenuMode and SetData, so a change to either takes effect on the
 * next call to either. Button handlers load scenes through CoreModalControl, raise the serialized
 * win and turn events, or open save, load and option screens.
 */
using System;
using System.Collections.Generic;
using CoreSystem.Expander;
using UnityEngine;
using UnityEngine.Events;
using CoreSystem;
using DataSet;
using DivisionScene;

public class BottomMenuHandler : CoreMonoBehaviour, IStatusHandler
{
  public enum MenuMode
  {
    command,
    opration,
    division,
    equipment,
    employment,
    infomation,
    mission,
    none,
  }

  /// <summary>
  /// The serialized starting mode; Start applies it, so the buttons match the editor setting before
  /// any code changes it.
  /// </summary>
  [SerializeField]
  MenuMode _menuMode = MenuMode.command;

  /// <summary>
  /// When true, the Win button stays disabled even in command mode; TurnLock does the same for the
  /// Turn button, and both are checked in SetMenuMode and SetData.
  /// </summary>
  public bool WinLock = false;
  public bool TurnLock = false;

  [SerializeField, SetComponent("menu/status/food")]
  ValueControl _food = null;
  [SerializeField, SetComponent("menu/status/magic")]
  ValueControl _magic = null;
  [SerializeField, SetComponent("menu/status/material")]
  ValueControl _material = null;
  [SerializeField, SetComponent("menu/status/gold")]
  ValueControl _gold = null;
  [SerializeField, SetComponent("menu/status/Value")]
  ValueControl _Value = null;
  [SerializeField, SetComponent("menu/status/chapter")]
  ValueControl _chapter = null;
  [SerializeField, SetComponent("menu/status/turn")]
  ValueControl _turn = null;
  [SerializeField, SetComponent("menu/status/active")]
  ValueControl _active = null;
  [SerializeField, SetComponent("menu/status/time")]
  ValueControl _time = null;
  [SerializeField, SetComponent("menu/status/element")]
  ValueControl _element = null;

  [SerializeField , SetComponent("menu/Win")]
  ButtonExpander _bt_Win = null;
  [SerializeField , SetComponent("menu/Turn")]
  ButtonExpander _bt_Turn = null;

  [SerializeField , SetComponent("menu/Command")]
  ButtonExpander _bt_Command = null;
  [SerializeField , SetComponent("menu/Opration")]
  ButtonExpander _bt_Opration = null;
  [SerializeField , SetComponent("menu/Division")]
  ButtonExpander _bt_Division = null;
  [SerializeField , SetComponent("menu/Equipment")]
  ButtonExpander _bt_Equipment = null;
  [SerializeField , SetComponent("menu/Employment")]
  ButtonExpander _bt_Employment = null;
  [SerializeField , SetComponent("menu/Infomation")]
  ButtonExpander _bt_Infomation = null;
  [SerializeField , SetComponent("menu/System")]
  ButtonExpander _bt_System = null;
  [SerializeField , SetComponent("menu/Help")]
  ButtonExpander _bt_Help = null;

  [SerializeField , SetComponent("menu/Save")]
  ButtonExpander _bt_Save = null;
  [SerializeField , SetComponent("menu/Load")]
  ButtonExpander _bt_Load = null;
  [SerializeField , SetComponent("menu/Qsave")]
  ButtonExpander _bt_Qsave = null;
  [SerializeField , SetComponent("menu/Qload")]
  ButtonExpander _bt_Qload = null;
  [SerializeField , SetComponent("menu/Qload")]
  SaveLoadMode _saveLoadMode = null;

  /// <summary>
  /// Raised by OnWin, and _OnTrun by OnTurn; their listeners come from the serialized events.
  /// </summary>
  [SerializeField]
  UnityEvent _OnWin = null;
  [SerializeField]
  UnityEvent _OnTrun = null;
	/// <summary>
	/// Setting the property reapplies the button states at once; assigning _menuMode directly would
	/// not.
	/// </summary>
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
  /// Three cases. Mission mode enables only system, help and the four save/load buttons, then
  /// returns. None leaves every button as it was. Any other mode runs the full update below.
  /// </summary>
  public void SetMenuMode(MenuMode m)
  {
    if (m == MenuMode.mission)
    {
      _bt_System.SetInteractableAll(true);
      _bt_Help.SetInteractableAll(true);
      _bt_Command.SetInteractableAll(false);
      _bt_Opration.SetInteractableAll(false);
      _bt_Division.SetInteractableAll(false);
      _bt_Equipment.SetInteractableAll(false);
      _bt_Employment.SetInteractableAll(false);
      _bt_Infomation.SetInteractableAll(false);
      _bt_Win.SetInteractableAll(false);
      _bt_Turn.SetInteractableAll(false);
      _bt_Save.SetInteractableAll(true);
      _bt_Load.SetInteractableAll(true);
      _bt_Qsave.SetInteractableAll(true);
      _bt_Qload.SetInteractableAll(true);
      return;
    }
    if (m != MenuMode.none)
    {
      _bt_System.SetInteractableAll(true);
      _bt_Help.SetInteractableAll(true);
      // Defaults to all unlocked when there is no save or map data, so a fresh session still gets
      // usable buttons.
      var menulock = new List<bool>{ false, false, false, false, false};
      if (UserDataSet.Save != null && UserDataSet.Save.mapData != null)
      {
        menulock = UserDataSet.Save.mapData.menuLock;
      }
      // The button for the current mode is disabled so it cannot reopen the scene already shown;
      // information below follows the same rule.
      _bt_Command.interactable = (m != MenuMode.command);

      // The next four buttons share one pattern. SetActiveCheck gets whether the button is the
      // current mode. A true menuLock entry (indices 0 to 3: operation, division, equipment,
      // employment) then disables the button entirely; otherwise only its interactable state
      // follows the mode. Example: in division mode with menuLock[1] false, division gets
      // SetActiveCheck(true) and SetInteractable(false).
      _bt_Opration.SetActiveCheck(m == MenuMode.opration);
      if (menulock[0])
      {
        _bt_Opration.SetInteractableAll(false);
      }
      else
      {
        _bt_Opration.SetInteractable(m != MenuMode.opration);
      }

      _bt_Division.SetActiveCheck(m == MenuMode.division);
      if (menulock[1])
      {
        _bt_Division.SetInteractableAll(false);
      }
      else
      {
        _bt_Division.SetInteractable(m != MenuMode.division);
      }

      _bt_Equipment.SetActiveCheck(m == MenuMode.equipment);
      if (menulock[2])
      {
        _bt_Equipment.SetInteractableAll(false);
      }
      else
      {
        _bt_Equipment.SetInteractable(m != MenuMode.equipment);
      }

      _bt_Employment.SetActiveCheck(m == MenuMode.employment);
      if (menulock[3])
      {
        _bt_Employment.SetInteractableAll(false);
      }
      else
      {
        _bt_Employment.SetInteractable(m != MenuMode.employment);
      }

      _bt_Infomation.interactable = (m != MenuMode.infomation);

      // Win and Turn need command mode and a clear lock; the save and load buttons need only
      // command mode.
      _bt_Win.SetInteractableAll((m == MenuMode.command) && !WinLock);
      _bt_Turn.SetInteractableAll((m == MenuMode.command) && !TurnLock);
      _bt_Save.SetInteractableAll((m == MenuMode.command));
      _bt_Load.SetInteractableAll((m == MenuMode.command));
      _bt_Qsave.SetInteractableAll((m == MenuMode.command));
      _bt_Qload.SetInteractableAll((m == MenuMode.command));
    }

  }
  
  public void UpdateData()
  {
    SetData();
  }

  /// <summary>
  /// Requires UserDataSet.Save with gameData, forceData and mapData set, as each is dereferenced
  /// directly.
  /// </summary>
  public void SetData(params object[] obj)
  {
    GameData gameData = UserDataSet.Save.gameData;
    ForceData forceData = UserDataSet.Save.forceData;
    // Resource slots 0 to 3 map in order to the food, magic, material and gold widgets.
    _food.value1 = forceData.resource[0].now;
    _magic.value1 = forceData.resource[1].now;
    _material.value1 = forceData.resource[2].now;
    _gold.value1 = forceData.resource[3].now;
    _Value.text = GetMapCount();
    _chapter.text = "第" + gameData.chapter.ToString() + "章";
    // The turn widget shows missions plus turn against a fixed cap of 999; for example, 3 missions
    // and 12 turns show 15.
    _turn.value1 = (gameData.missions + gameData.turn);
    _turn.max1 = 999;
    // Shows missions taken against the mission provision as the maximum.
    _active.value1 = (gameData.missions);
    _active.max1 = (gameData.missionData.provision);
    _time.value1 = gameData.weekTime.time;
    _element.value1 = gameData.weekTime.week;
    
    // Re-evaluated here so a change to WinLock or TurnLock takes effect on a data refresh without
    // a mode change.
    _bt_Win.SetInteractableAll(menuMode == MenuMode.command && !WinLock);
    _bt_Turn.SetInteractableAll(menuMode == MenuMode.command && !TurnLock);
  }

  /// <summary>
  /// Counts enabled map entries by dominion: 0 counts toward the first number and any other value
  /// toward the second. With counts 3 and 12 the result shows "03" and "12", each in its own color
  /// tag and separated by a slash. With no enabled entries it returns "--/--". Counts above 99
  /// print all their digits.
  /// </summary>
  public string GetMapCount()
  {
    var mapData = UserDataSet.Save.mapData.GetEnable();
    if (mapData.Count > 0)
    {
      int blue = 0;
      int red = 0;
      int total = 0;
      for (var n = 0 ; n < mapData.Count; n++)
      {
        if (mapData[n].dominion == 0)
        {
          blue++;
        }
        else
        {
          red++;
        }
        total++;
      }
      
      return String.Format("<color=#00A0FFFF>{0:00}</color>/<color=#FF0000>{1:00}</color>", blue,red);
    }
    return "--/--";
  }
  
  public void ClearData()
  {

  }

  void Awake()
  {
  }

	void Start()
  {
    SetMenuMode(_menuMode);
  }

  void Update()
  {
  }

  /// <summary>
  /// Each To... handler loads a named scene through CoreModalControl and does not read the event
  /// data.
  /// </summary>
  public void ToCommand(ButtonEventData e)
  {
    CoreModalControl.Instance.RestorModalGoScene("MapScene");
  }
  
  public void ToOperation(ButtonEventData e)
  {
    CoreModalControl.Instance.RestorModalGoScene("OperationScene");
  }
  
  public void ToDivision(ButtonEventData e)
  {
    CoreModalControl.Instance.RestorModalGoScene("DivisionScene");
  }
  
  public void ToEquipment(ButtonEventData e)
  {
    CoreModalControl.Instance.RestorModalGoScene("EquipScene");
  }
  
  public void ToEmployment(ButtonEventData e)
  {
    CoreModalControl.Instance.RestorModalGoScene("EmployScene");
  }
  
  public void ToInfomation(ButtonEventData e)
  {
    CoreModalControl.Instance.RestorModalGoScene("InfomationScene");
  }
  
  public void OnWin(ButtonEventData e)
  {
    _OnWin.Invoke();
  }
  
  public void OnTurn(ButtonEventData e)
  {
    _OnTrun.Invoke();
  }

  /// <summary>
  /// The save, load and quick save handlers call SetLock(false) on CoreModalControl before opening
  /// the screen or starting the save.
  /// </summary>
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
    OptionControl.OnShow();
  }

  public void OnHelpManuScene(ButtonEventData ev)
  {
  }

}
