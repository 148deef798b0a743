/*
 * Debug-menu actions that flip entries of GameDatas.debugSwitch, force the game mode, clear the
 * read log and grant resources or items in the save data. Each action carries a
 * DebugEventSetAttribute with its label. The toggles report their switch's new value back to the
 * DebugMonitorFunction given to the constructor, under their own method name.
 * SetupDebugFunctionSet sends the current values of the five toggled switches, so it belongs after
 * construction and before the toggles are used.
 */
using CoreSystem.SaveSystem;
using DataSet;
using FunctionSets;
using UnityEngine;

namespace CoreSystem.DebugMonitor
{
	public class DebugFunctionSet
	{
		private DebugMonitorFunction _debugMonitorFunction;

		private UserDataSet ud = new UserDataSet(); // 保存データ群
		private DataFlagSet flg = DataFlagSet.Instance; 


		public DebugFunctionSet(DebugMonitorFunction dm)
		{
			_debugMonitorFunction = dm; //デバッグモニターを代入
		}
		
		/// <summary>
		/// イベント発火メソッドを設定する
		/// </summary>
		public void SetupDebugFunctionSet()
		{
			// The switch index paired with each name here must match the index flipped in the
			// method of that name: 0, 1, 2, 20 and 21.
			_debugMonitorFunction.ExchangeEventMemo("OnMissionFullOpen",GameDatas.debugSwitch[0],'=');
			_debugMonitorFunction.ExchangeEventMemo("OnDebugInfomationView",GameDatas.debugSwitch[1],'=');
			_debugMonitorFunction.ExchangeEventMemo("OnDebugWinnerSkip",GameDatas.debugSwitch[2],'=');

			_debugMonitorFunction.ExchangeEventMemo("OnDebugBattleSkip",GameDatas.debugSwitch[20],'=');
			_debugMonitorFunction.ExchangeEventMemo("OnDebugMapAdvSkip",GameDatas.debugSwitch[21],'=');

		}


		/// <summary>
		/// デバッグに使うテンプレート
		/// </summary>
		[DebugEventSetAttribute("テンプレート")]
		public void OnDebugEventTmp()
		{
			Debug.Log("テンプレート");
		}


		/// <summary>
		/// 勝利スキップセットの前に使用する
		/// デバッグテスト用のスイッチを切り替える1
		/// </summary>
		[DebugEventSetAttribute("ミッションフルオープン=")]
		public void OnMissionFullOpen()
		{
			// Flip first, then read the switch, so the monitor receives the value after the
			// change.
			GameDatas.SetDebugSwitchReverse(0);
			_debugMonitorFunction.ExchangeEventMemo("OnMissionFullOpen", GameDatas.debugSwitch[0],'=');
        }


		/// <summary>
		/// デバッグ表示
		/// </summary>
		[DebugEventSetAttribute("デバグ表示=")]
		public void OnDebugInfomationView()
		{
			GameDatas.SetDebugSwitchReverse(1);
			_debugMonitorFunction.ExchangeEventMemo("OnDebugInfomationView", GameDatas.debugSwitch[1],'=');
		}


		/// <summary>
		/// MAP中戦闘スキップ
		/// </summary>
		[DebugEventSetAttribute("MAP内戦闘スキップ=")]
		public void OnDebugBattleSkip()
		{
			GameDatas.SetDebugSwitchReverse(20);
			_debugMonitorFunction.ExchangeEventMemo("OnDebugBattleSkip", GameDatas.debugSwitch[20],'=');
		}

		/// <summary>
		/// MAP中ADVスキップ
		/// </summary>
		[DebugEventSetAttribute("MAP内ADVスキップ=")]
		public void OnDebugMapAdvSkip()
		{
			GameDatas.SetDebugSwitchReverse(21);
			_debugMonitorFunction.ExchangeEventMemo("OnDebugMapAdvSkip", GameDatas.debugSwitch[21],'=');
		}

		/// <summary>
		/// 勝利スキップ
		/// </summary>
		[DebugEventSetAttribute("勝利スキップ=")]
		public void OnDebugWinnerSkip()
		{
			GameDatas.SetDebugSwitchReverse(2);
			_debugMonitorFunction.ExchangeEventMemo("OnDebugWinnerSkip", GameDatas.debugSwitch[2],'=');

		}

		[DebugEventSetAttribute("既読全削除")]
		public void ClearReadLog()
		{
			SystemDataSet.Save.advDataControl.ClearReadLog();
		}

		[DebugEventSetAttribute("ADVモード=0")]
		public void OnDebugMapAdvMode()
		{
			// Unlike the toggles, this always sets Adv rather than flipping, so repeated calls
			// report the same mode.
			UserDataSet.Save.gameData.gameMode = GameMode.Adv;
			_debugMonitorFunction.ExchangeEventMemo("OnDebugMapAdvMode", UserDataSet.Save.gameData.gameMode,'=');

		}


		[DebugEventSetAttribute("食料、魔力、資源、資金　+10000")]
		public void AddResource()
		{
			// Re-points the field at the live save data, replacing the instance created at
			// construction.
			ud = UserDataSet.Save;
            // Only indices 0 and 1 are raised; a stored 500 becomes 10500.
            ud.gameData.resource[0] += 10000;
            ud.gameData.resource[1] += 10000;
		}

		///0～2の範囲以外で使用するとアイテムが消滅する。
		[DebugEventSetAttribute("全アイテム+100")]
		public void AddAllItem100()
		{
			ItemsJunctionFunction ijf = new ItemsJunctionFunction();

			ud = UserDataSet.Save;
			foreach(ItemData item in ud.itemData)
			{
				// Items flagged 0 or 1 go through AddItemDE with a count of 1; any other flag gets
				// 100 through AddItem.
				if (item.datas.flags == 0 || item.datas.flags == 1)
				{
					ijf.AddItemDE(item.datas.id, 1);
				}
				else
				{
					ijf.AddItem(item.datas.id, 100);
				}
			}
		}

		///0～2の範囲以外で使用するとアイテムが消滅する。
		[DebugEventSetAttribute("素材アイテム+100")]
		public void AddResItem100()
		{
			ItemsJunctionFunction ijf = new ItemsJunctionFunction();
			
			ud = UserDataSet.Save;
			foreach(ItemData item in ud.itemData)
			{
				// Only items flagged 3 are granted; the rest are left untouched.
				if (item.datas.flags == 3)
				{
					ijf.AddItem(item.datas.id, 100);
				}
			}
		}



	}
}
