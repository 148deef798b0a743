/*
 * Drives the mission selection screen. The first opening mounts the mission image bundle, rebuilds
 * the filtered mission list and the heroine panels, and shows the saved chaos, law and moved
 * values. List rows report their index through button events, and that index picks the mission
 * from _missionLists for the info panel; the chosen index is kept in the static selectMission.
 * Confirming checks that moved stays non-negative, writes the mission into the save, and moves the
 * modal to the node named by the mission's ident.
 */
namespace MissionScene
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using CoreSystem;
	using CoreSystem.Conditions;
	using CoreSystem.Expander;
	using DataSet;
	using MovingSystem;
	using MovingSystem.SceneState;
	using ScenarioSystem;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using UnityEngine.UI;

	public class MissionControl : ControlBase, IModalStartDelay
	{

		[SerializeField, SetComponent("EventCanvas/info/platetop/Button") ]
		private ButtonExpander _startbutton;

		[SerializeField, SetComponent("EventCanvas/infomission") ]
		private MissionInfoHandler _info;

		[SerializeField, SetComponent("EventCanvas/eventlist/plate_list/List") ]
		private SimpleListBaseExpander _lists;

		[SerializeField, SetComponent("BottomCanvas")]
		private BottomMenuHandler _bottomMenu;

		[SerializeField, SetComponent("LoveCanvas/lovers/List/block{0}", 14) ]
		private MissionUnitInfoHandler[] _units;

		[SerializeField, SetComponent("LoveCanvas/lovers/List") ]
		private GameObject _listImage;

		[SerializeField, SetComponent("LoveCanvas/lovers/storyImage") ]
		private Image _storyImage;

		[SerializeField, SetComponent("LoveCanvas/lovers/bottom/Button{0}", 2) ]
		private ButtonExpander[] _listButton;

		[SerializeField, SetComponent("EventCanvas/force/plate/value{0}", 3) ]
		private ValueControl[] _addvalue;

		/// <summary>
		/// Which lover tab is shown: 0 is the story image and 1 is the heroine list. It is static,
		/// so the choice carries over between openings.
		/// </summary>
		public static int _selectLover;

		/// <summary>
		/// Holds the missions that pass MissionListView's filter, in list order; row indexes point
		/// into this list.
		/// </summary>
		private List<object> _missionLists = new List<object>();
		/// <summary>
		/// Index into _missionLists of the chosen mission, or -1 when none is chosen; it is reset
		/// on each first opening.
		/// </summary>
		public static int selectMission = -1;

		#region MonoBehaviour
		private void Awake()
		{
		}

		private void Start()
		{
			// Loads the mission table before the modal is activated, since MissionListView reads
			// LDMissionDataSet.Instance.
			LDMissionDataSet.ReadDataSet();
			CoreModalControl.Instance.ActiveModal(gameObject);
		}

		private void Update()
		{
		}
		#endregion

		public override IEnumerator OnOpen()
		{
			if (IsShow) {
				OnUnlockInput();
			} else {
				// Mounted first because the story image and the mission images are loaded through
				// "missionimage@" paths.
				yield return AssetLoad.AssetBundleMount("missionimage");
				selectMission = -1;
				_startbutton.SetInteractable(false, true);
				LoverView();
				MissionListView();
				_bottomMenu.UpdateData();
				OnSwicthDraw();
				_addvalue[0].value1 = UserDataSet.Save.gameData.chaos;
				_addvalue[1].value1 = UserDataSet.Save.gameData.law;
				_addvalue[2].value1 = UserDataSet.Save.gameData.moved;
				IsShow = true;
				if(_FrontView != null) {
					yield return _FrontView.OpenMotion();
				}
				OnUnlockInputFirst();
				InformationCutinControl.Instance.SetDialogId(1);
			}
			yield break;
		}

		public override IEnumerator OnClose()
		{
			IsShow = false;
			OnlockInput();
			if(_FrontView != null) {
				yield return _FrontView.CloseMotion();
			}
			yield break;
		}

		public override void OnKeyUpdate()
		{
		}

		public override void OnRightClick()
		{
		}

		public void OnInfoView(ButtonEventData e)
		{
			var l = e.selectTarget.GetComponent <SimpleListBaseExpanderReciever> ();
			_info.SetData((MissionDataSet)_missionLists[l.listIndex]);
		}

		public void OnSelectView(ButtonEventData e)
		{
			if(selectMission != -1) {
				_info.SetData((MissionDataSet)_missionLists[selectMission]);
			} else {
				_info.SetData(null);
			}
		}

		public void OnSelectSet(ButtonEventData e)
		{
			var l = e.selectTarget.GetComponent <SimpleListBaseExpanderReciever> ();
			selectMission = l.listIndex;
			_info.SetData((MissionDataSet)_missionLists[selectMission]);
			// Redraws the rows after the selection changes; this is the only place that enables
			// the start button.
			_lists.UpdateViewDatas();
			_startbutton.SetInteractable(true, true);
		}

		public void OnDone(ButtonEventData e)
		{
			var d = (MissionDataSet)_missionLists[selectMission];
			// The mission's moved value is added to the saved one, so a negative value acts as a
			// cost. With moved 3 and d.moved -5 the sum is -2, so a dialog is queued instead of
			// starting the mission.
			if((UserDataSet.Save.gameData.moved + d.moved) >= 0) {
				SetMission();
				CoreModalControl.Instance.RestorModalGoNode(UserDataSet.Save.gameData.mission);
			} else {
				DialogControl.QueueDialog(string.Empty, "行動力が足りません。", null, DialogControl.Mode.Check);
			}
		}

		public void OnTest(ButtonEventData e)
		{
			SetMission();
		}

		public void OnLoverSwicth(ButtonEventData e)
		{
			_selectLover = e.buttonIndex;
			OnSwicthDraw();
		}

		public void OnSwicthDraw()
		{
			// Each tab button is disabled while its own tab is shown. With _selectLover 1, only
			// button 0 can be pressed and the heroine list is visible.
			_listButton[0].interactable = _selectLover != 0;
			_listButton[1].interactable = _selectLover != 1;
			_storyImage.gameObject.SetActive(_selectLover == 0);
			_listImage.gameObject.SetActive(_selectLover == 1);
			string story = UserDataSet.Save.gameData.storyLog;
			if(_selectLover == 0) {
				if(!story.IsEmpty()) {
					string path = "missionimage@{0}".Params(story);
					_storyImage.sprite = AssetLoad.Load <Sprite> (path);
				}
			} else {
				LoverView();
			}
		}

		/// <summary>
		/// Stores the chosen mission, its ident and the changed moved value in the save, resets the
		/// map state to first, then calls OnMissionOrder. It indexes _missionLists with
		/// selectMission, so a mission must be chosen first.
		/// </summary>
		public void SetMission()
		{
			var d = (MissionDataSet)_missionLists[selectMission];
			UserDataSet.Save.gameData.missionData = d;
			UserDataSet.Save.gameData.mission = d.ident;
			UserDataSet.Save.gameData.moved += d.moved;
			UserDataSet.Save.mapData.mapstate = UIMapState.first;
			FunctionSet.Instance.gameloop.OnMissionOrder();
		}

		private void DebugUpdate()
		{
			MissionListView();
			LoverView();
			_lists.UpdateViewDatas();
		}

		private void LoverView()
		{
			// Fills one slot per enabled heroine, up to the 14 slots bound to _units. Extra slots
			// are hidden, and heroines beyond 14 are not shown.
			var datas = UserDataSet.Save.heroineData.GetHeroineEnable();
			for(int i = 0; i < _units.Length; i++) {
				if(i < datas.Count) {
					_units[i].PanelActive(true);
					_units[i].SetData(datas[i]);
					_units[i].UpdateDraw();
				} else {
					_units[i].PanelActive(false);
				}
			}
		}

		private void MissionListView()
		{
			var mc = new MissionConditions();
			_missionLists.Clear();
			for(var i = 0; i < LDMissionDataSet.Instance.Count; i++) {
				var d = LDMissionDataSet.Instance[i];
				// Entries with an empty ident are skipped; the rest appear when their conditions
				// hold or when debug switch 0 is on.
				if(!d.ident.IsEmpty()) {
					if(mc.GetConditions(d) || GameDatas.debugSwitch[0]) {
						_missionLists.Add(d);
					}
				}
			}
			_lists.SetDatas(_missionLists, true);
		}
	}
}
