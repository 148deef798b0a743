/*
 * Title screen controller that sends each menu button to a scene node through the modal system. A
 * static mode records which button was chosen; OnClose reads it to pick the view's exit motion,
 * and OnOpen sets it back to standby. Awake resets the mode and the recollection flag and hides
 * one button for demo builds. Start resets game data and activates this modal. The first OnOpen
 * plays the BGM and the open motion before it unlocks input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CoreSystem;
using CoreSystem.RootManager;
using CoreSystem.Modals;
using CoreSystem.Expander;
using CoreSystem.SoundManager;
using Expander = CoreSystem.Expander;

namespace TitleScene
{
	public class TitleControl : ControlBase, IModalStartDelay
	{
		public enum TitleMode
		{
			standby,
			setting,
			start,
			extra,
			tutorial,
			debug,
		}


		[SerializeField][SetComponent("this")] TitleView _ViewBase ;
		/// <summary>
		/// Static, so the choice outlives this instance; Awake sets it back to standby.
		/// </summary>
		public static TitleMode titleMode = TitleMode.standby;
		[SerializeField] string _bgmName;
		[SerializeField] GameObject[] _buttons;
		/// <summary>
		/// Read from the root manager's game version data only when the root manager has started;
		/// while it is empty, OnTitleSetting changes nothing.
		/// </summary>
		string _titleSettingMode = string.Empty;

		// Use this for initialization
		void Awake()
		{
			if(RootManager.isStart)
			{
				_titleSettingMode = RootManager.Instance.nodesystemdatas.gameVersions.optionString;
			}

			titleMode = TitleMode.standby;
			GameDataSaveSet.Instance.advDataControlUser.RecollectionMode = false;

			OnTitleSetting();
		}

		public void OnTitleSetting()
		{
			// Both demo modes hide the fourth button, so _buttons then needs at least four
			// entries.
			switch (_titleSettingMode) {
				case "demoadv" :
					_buttons[3].SetActive(false);
					break;
				case "demoslg" :
					_buttons[3].SetActive(false);
					break;
			}
		}

		void Start()
		{
			GameDatas.Instance.ProcessInit();
			GameDataSaveSet.Instance.ClearFlag();
			ExtraScene.ExtraControl.ResetScene();
			InformationCutinControl.ClearQueue();


			_ViewBase.SetInitialize(null);
			CoreModalControl.Instance.ActiveModal(this.gameObject);
		}

		void Update()
		{
		}


		public override IEnumerator OnLoadAsset()
		{
			yield break;
		}

		public void OnInitStart(Expander.ButtonEventData e)
		{
			// Input is locked before control passes to the setting modal; the motion is started
			// but not waited on here.
			OnlockInput();
			titleMode = TitleMode.setting;
			_ViewBase.StartSettingMotion();
			CoreModalControl.Instance.ActiveModal("SettingControl");
		}

		public IEnumerator InitStart()
		{
			yield return _ViewBase.StartSettingMotion();
			CoreModalControl.Instance.ActiveModal("SettingControl");
		}

		public void OnDebugStart()
		{
			OnlockInput();
			titleMode = TitleMode.debug;
			Debug.Log("start.root");

			GameDataSaveSet.Instance.advDataControlUser.advMode = CoreSystem.AdvSystem.AdvMode.normal;
			CoreModalControl.Instance.RestorModalGoNode("tutorial");
		}

		public void OnSceneRecollection(Expander.ButtonEventData e)
		{
			OnlockInput();
			titleMode = TitleMode.extra;
			GameDataSaveSet.Instance.advDataControlUser.RecollectionMode = true;
			CoreModalControl.Instance.RestorModalGoNode("special");
		}


		public void OnSceneTutorial(Expander.ButtonEventData e)
		{
			OnlockInput();
			titleMode = TitleMode.tutorial;
			GameDataSaveSet.Instance.advDataControlUser.RecollectionMode = true;
			CoreModalControl.Instance.RestorModalGoNode("debug");
		}

		public IEnumerator SceneTutorial()
		{
			OnlockInput();
			yield return _ViewBase.CloseMotion();
			Debug.Log("start.root");
			titleMode = TitleMode.tutorial;
		}


		public void OnQuit(Expander.ButtonEventData e)
		{
			DialogControl.QuitDialog();
		}


		public override IEnumerator OnOpen()
		{
			// A reopen means control has come back from another modal: input is unlocked and, when
			// returning from the setting screen, its back motion plays.
			if(IsShow)
			{ 
				OnUnlockInput();

				if(titleMode == TitleMode.setting)
				{ yield return _ViewBase.OnStartSettingBackMotion(null); }
			}
			else
			{
				IsShow = true;

				yield return PlayBgm();
				yield return _ViewBase.OnOpenMotion(null);

				// Input is unlocked only after the BGM load and the open motion have finished.
				OnUnlockInputFirst();
			}
			titleMode = TitleMode.standby;
		}

		public override IEnumerator OnClose()
		{
			IsShow = false;
			OnlockInput();

			// Standby and setting have no case, so closing from them plays no motion, and debug
			// closes at once as well.
			switch (titleMode) 
			{
				case TitleMode.start:
					yield return _ViewBase.DirectStartMotion();
					break;

				case TitleMode.extra:
					yield return _ViewBase.CloseMotion();
					break;
				case TitleMode.tutorial:
					yield return _ViewBase.CloseMotion();
					break;

				case TitleMode.debug:
					break;
			}
		}

		public override void OnKeyUpdate()
		{
		}

		public override void OnRightClick()
		{
		}

		public override void OnClick()
		{
		}

		public IEnumerator PlayBgm()
		{
			// An empty name skips the BGM, and a clip that fails to load is not played.
			if(!string.IsNullOrEmpty(_bgmName))
			{
				yield return AssetLoad.AssetBundleMount(_bgmName); 
				AudioClip bgmAudioClip = AssetLoad.LoadToUnMount<AudioClip>(_bgmName);

				if(bgmAudioClip != null)
				{ SoundManager5.Instance.PlayBgm(bgmAudioClip, _bgmName, 0, 0f); }
			}
		}

		public void OnLoadShow(Expander.ButtonEventData e)
		{
			SaveLoadMode.OnShow(SaveLoadControl.ModeType.Load, true);
		}

		public void OnOptionShow(Expander.ButtonEventData e)
		{
			OptionControl.OnShow(true);
		}

		public void OnStart(Expander.ButtonEventData e)
		{
			OnlockInput();
			// Start mode is set before the node change so that OnClose picks the direct start
			// motion.
			titleMode = TitleMode.start;
			CoreModalControl.Instance.RestorModalGoNode("Start");
		}
	}
}
