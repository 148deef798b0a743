/*
 * Runs the order screen. The first opening loads list page 0, clears the info panel and disables
 * the start button. OnDoneCheck enables the button only when the info panel holds a MissionsData
 * with enableOrder set. OnDone passes that mission's id to MissionJunction, calls UserStor, and
 * moves the modal to the node named by the saved mission ident. A right click returns home.
 */
namespace OrderScene
{
	using System.Collections;
	using CoreSystem;
	using CoreSystem.Expander;
	using DataSet;
	using FunctionSets;
	using MovingSystem;
	using UnityEngine;
	
	public class OrderControl : ControlBase, IModalStartDelay
	{

		[SerializeField, SetComponent("MainCanvas/orderInfo/panel/Done")]
		private ButtonExpander _startbutton;

		[SerializeField, SetComponent("MainCanvas/orderList")]
		private OrderListHandler _orderList;

		[SerializeField, SetComponent("MainCanvas/orderInfo")]
		private OrderInfoHandler _orderInfo;

		[SerializeField, SetComponent("SceneBottomCanvas")]
		private SceneBottomMenuHandler _sceneBottomMenu;

		#region MonoBehaviour
		private void Awake()
		{
		}

		private void Start()
		{
			ActiveModalGameObject();
		}

		private void Update()
		{
		}
		#endregion

		public override IEnumerator OnOpen()
		{
			// A repeat open only unlocks input and keeps the current page and info.
			if (IsShow) {
				OnUnlockInput();
			} else {
				IsShow = true;
				_orderList.GetItemsDataPage(0);
				_orderInfo.ViewClear();
				_startbutton.SetInteractableAll(false);
				_startbutton.SetActiveCheck(false);
				if(_FrontView) {
					yield return _FrontView.OpenMotion();
				}
				OnUnlockInputFirst();
				InformationCutinControl.Instance.SetDialogId(11);
			}
			yield break;
		}

		public override IEnumerator OnClose()
		{
			IsShow = false;
			OnlockInput();
			if(_FrontView) {
				yield return _FrontView.CloseMotion();
			}
			yield break;
		}

		public override void OnKeyUpdate()
		{
		}

		public override void OnRightClick()
		{
			SceneBottomMenuHandler.ReturnHome();
		}

		public void OnDoneCheck(object o)
		{
			bool isdata = false;
			if(_orderInfo.IsStack){
				MissionsData md = _orderInfo.GetStackData <MissionsData>();
				if(md.enableOrder) {
					isdata = true;
				}
			}
			_startbutton.SetInteractableAll(isdata);
			_startbutton.SetActiveCheck(isdata);
		}

		public void OnDone(ButtonEventData e)
		{
			if(_orderInfo.IsStack) {
				var md = _orderInfo.GetStackData <MissionsData>();
				var mj = new MissionJunction();
				mj.SetMission(md.id);
				_sceneBottomMenu.UserStor();
				// The ident is read from the save after SetMission and UserStor have run.
				CoreModalControl.Instance.RestorModalGoNode(UserDataSet.Save.gameData.missionData.ident);
			}
		}
	}
}
