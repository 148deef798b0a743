/*
 * Runs the information page, the cut-in queue and the information log inside a SceneRun of the
 * Town. The scene objects are built by hand with SceneObjects, and the tests read private fields
 * by name to check what each view shows. Save data is set up before a view opens, so the view
 * reads it when it opens. Every test ends by asserting that the run logged no errors.
 */
using System;
using System.Linq;
using CoreSystem;
using CoreSystem.Expander;
using DataSet;
using UnityEngine;
using Xunit;

namespace GameTests
{
	public class InfoTests
	{
		/// <summary>
		/// The information scene: its control, the bottom menu, the rankings, the force values and the list of cleared
		/// missions (its rows made from the clear-row prefab).
		/// </summary>
		static GameObject InfoObjects()
		{
			// The canvas comes with its control. The clear-row object is built separately because
			// the list makes its rows from it.
			GameObject info = SceneObjects.Build("InfomationCanvas", null, typeof(InfomationControl));
			GameObject row = SceneObjects.Build("clearRow", null, typeof(InfomationClearHandler));
			SimpleListBaseExpander list = info.transform.Find("InfomationCanvas/missionclear/List").GetComponent<SimpleListBaseExpander>();
			// The prefab and counts are set before the page opens, so the list can build its rows
			// on opening.
			SceneObjects.Set(list, "_Prefab", row);
			SceneObjects.Set(list, "_ListCounts", new Vector2(1, 5));
			// Only the handlers under an "attack" parent are flagged, so that group shows the
			// attack ranking and the rest show damage.
			foreach (InfomationRankingHandler rank in info.GetComponentsInChildren<InfomationRankingHandler>(true).Where(r => r.transform.parent.name == "attack"))
			{
				SceneObjects.Set(rank, "_attack", true);
			}
			return info;
		}

		[Fact]
		public void TheInformationPageShowsTheForceValuesRankingsAndClearedMissions()
		{
			using (var run = new SceneRun("Town"))
			{
				var user = UserDataSet.Save;
				// chaos, law and moved fill the three _value fields in that order;
				// missionBattleDatas[0] fills _exvalue.
				user.gameData.chaos = 12;
				user.gameData.law = 34;
				user.gameData.moved = 5;
				user.gameData.missionBattleDatas[0] = 3;
				user.forceData.missions.Add(new MissionInfo { name = "スライム退治", rank = "A", rate = 0.5f });
				UnitData leon = user.unitData.GetPlayerDic("c1000"), cecil = user.unitData.GetPlayerDic("c1001");
				// Cecil's 300 outranks Leon's 120, so the ranking lists her first. Only Leon has a
				// strike value.
				leon.ranking.attack = 120;
				cecil.ranking.attack = 300;
				leon.ranking.strike = 40;

				GameObject info = InfoObjects();
				run.Open<InfomationControl>(info);

				var values = (ValueControl[])SceneObjects.Get(info.GetComponent<InfomationControl>(), "_value");
				Assert.Equal(new[] { 12.0, 34.0, 5.0 }, values.Select(v => v.value1));
				Assert.Equal(3.0, ((ValueControl)SceneObjects.Get(info.GetComponent<InfomationControl>(), "_exvalue")).value1);

				// the attack ranking in order, then the empty places shut; the damage ranking has only the leader
				var attack = (InfomationRankingHandler[])SceneObjects.Get(info.GetComponent<InfomationControl>(), "_attack");
				Assert.Equal(new[] { cecil.unique, leon.unique }, attack.Take(2).Select(r => ((ValueControl)SceneObjects.Get(r, "_unique")).text));
				Assert.Equal(new[] { 300.0, 120.0 }, attack.Take(2).Select(r => ((ValueControl)SceneObjects.Get(r, "_value")).value1));
				Assert.False(attack[2].transform.Find("panel").gameObject.activeSelf);
				var strike = (InfomationRankingHandler[])SceneObjects.Get(info.GetComponent<InfomationControl>(), "_strike");
				Assert.Equal(40.0, ((ValueControl)SceneObjects.Get(strike[0], "_value")).value1);
				Assert.False(strike[1].transform.Find("panel").gameObject.activeSelf);

				// the cleared mission's row
				var rows = info.GetComponentsInChildren<InfomationClearHandler>(true).Where(r => r.transform.Find("panel").gameObject.activeSelf).ToArray();
				Assert.Equal(new[] { "スライム退治" }, rows.Select(r => ((ValueControl)SceneObjects.Get(r, "_name")).text));
				Assert.Empty(run.Errors);
			}
		}

		[Fact]
		public void ACutInShowsItsMessageInTheTownAndClosesWhileAnotherScenesOneWaits()
		{
			using (var run = new SceneRun("Town"))
			{
				// Empties the static queue so cut-ins left by other tests cannot be taken first.
				InformationCutinControl.ClearQueue();
				InformationCutinControl.QueueInfo(13, "工房が開いた,1,", "cut1");       // the shop's: waits for the shop
				InformationCutinControl.QueueInfo(0, "ようこそ,1,", "cut1");
				GameObject town = InventTests.TownObjects();
				run.Open<FrontScene.FrontControl>(town);
				InformationCutinControl cutin = InformationCutinControl.Instance;

				// the town takes the cut-ins for any scene (0) and its own (10): the first one is taken from the queue
				Assert.True(run.RunUntil(() => cutin.execQueue != null));
				Assert.Equal("ようこそ", cutin.execQueue.text.Split(',')[0]);
				// The welcome cut-in has been taken, so only the shop's entry is still in the
				// save's queue.
				Assert.Single(GameDataSaveSet.Instance.userControlDataSet.DialogQueue);

				// its prefab (InformationCutin/cut1) is not written: the view is put on the stage as ShowDialog puts it
				GameObject view = SceneObjects.Build("cut1", cutin.transform.Find("Stage"), typeof(InfoCut1View));
				view.SetActive(true);
				SceneObjects.Set(cutin, "_infomationObject", view);
				SceneObjects.Set(cutin, "_ViewBase", view.GetComponent<InfoCut1View>());
				// The cut-in is made the active modal by hand, as the dialog would do.
				run.Modal.ActiveModal(cutin.gameObject);

				Assert.True(run.RunUntil(() => run.Modal.avtiveGameObject == cutin.gameObject && view.activeInHierarchy && view.transform.Find("Text") != null
					&& ((ValueControl)SceneObjects.Get(view.GetComponent<InfoCut1View>(), "_Text")).text == "ようこそ"));
				// !view is true once Unity has destroyed the view. After that, the modal returns
				// to the town.
				Assert.True(run.RunUntil(() => !view && !cutin.IsShow && run.Modal.IsStandby && run.Modal.avtiveGameObject == town));
				Assert.Null(cutin.execQueue);
				Assert.Equal("工房が開いた,1,", GameDataSaveSet.Instance.userControlDataSet.DialogQueue.Single().text);
				// Ten more frames show that the waiting shop cut-in is not opened in the town.
				PlayerLoop.RunFrames(10);
				Assert.False(cutin.IsShow);
				Assert.Empty(run.Errors);
			}
		}

		[Fact]
		public void TheInformationLogShowsItsLinesInTurnAndLetsTheOldestGoAfterItsTime()
		{
			using (var run = new SceneRun("Town"))
			{
				run.Open<FrontScene.FrontControl>(InventTests.TownObjects());
				// the log line prefab (an asset: kept out of the scene under an inactive holder): its text and fading group
				GameObject line = SceneObjects.Build("LogLine", new GameObject("prefabs").transform, typeof(CanvasGroup), typeof(InformationLogHandler));
				// The holder is inactive, so the line template itself never runs.
				line.transform.parent.gameObject.SetActive(false);
				SceneObjects.Build("Text", line.transform, typeof(UnityEngine.UI.Text)).SetActive(true);
				// The handler's components are linked before activation, so the line's text can be
				// set on its copies.
				line.GetComponent<InformationLogHandler>().SetControlComponents();
				line.SetActive(true);
				GameObject log = SceneObjects.Build("InformationLog", null, typeof(InformationLogControl));
				GameObject lines = SceneObjects.Build("Lines", log.transform, typeof(RectTransform));
				lines.SetActive(true);
				InformationLogControl control = log.GetComponent<InformationLogControl>();
				SceneObjects.Set(control, "m_LogLine", line);
				SceneObjects.Set(control, "m_LogLines", lines);
				// Each line lasts one second before it is let go.
				control.TimeOut = 1f;
				log.SetActive(true);

				// Lines are shown in the order they were queued.
				control.QueueDialog("レオンが仲間になった");
				control.QueueDialog("セシルが仲間になった");
				PlayerLoop.RunFrames(3);
				Func<string[]> shown = () => lines.GetComponentsInChildren<InformationLogHandler>().Select(h => ((UnityEngine.UI.Text)SceneObjects.Get(h, "m_Text")).text).ToArray();
				Assert.Equal(new[] { "レオンが仲間になった", "セシルが仲間になった" }, shown());

				// Waits up to 300 frames. The older line goes first.
				Assert.True(run.RunUntil(() => shown().Length == 1, 300));
				Assert.Equal(new[] { "セシルが仲間になった" }, shown());
				Assert.True(run.RunUntil(() => shown().Length == 0, 300));
				Assert.Empty(run.Errors);
			}
		}
	}
}
