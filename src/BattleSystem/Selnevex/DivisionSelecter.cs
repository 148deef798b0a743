/*
 * Lists the enemy parties of the current difficulty in a uGUI Dropdown and writes the picked
 * party's title and five member summaries into TextMeshPro fields. Start finds the BattleSelecter
 * on SelectorCanvas, clears the member texts and runs Init. Init waits for the selecter to finish
 * initializing and then reads the party data set whose path carries battleStarter.D1. Picking
 * option n stores n - 1 as the selecter's enemyPartyNumber and clears its diviDelete flag. posion
 * records where the opened list should scroll, and ChangePosition applies it after CallBackClick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using DataSet;
using CoreSystem;

namespace BattleSystem.Selnevex
{
	public class DivisionSelecter : MonoBehaviour
	{
		public List<TextMeshProUGUI> diviText;
		public TextMeshProUGUI diviTitle;
		public BattleSelecter battleStarter;
		public Toggle testDivisionOnly;
		int armyNumber;
		float ysize = 20.0f;
		int posion;
		Coroutine coroutine;
		private LDEnemyPartyDataSet enemyPartyDataSet;
		private List<int> enemyPartyIndexList = new List<int>();

		public void Start()
		{
			battleStarter = GameObject.Find("SelectorCanvas").GetComponent<BattleSelecter>();
			for (int i = 0; i < diviText.Count; i++)
			{
				diviText[i].text = string.Empty;
			}

			StartCoroutine(Init());
		}

		public IEnumerator Init()
		{
			//データセットを読み込んでから初期化
			yield return new WaitForSecondsSkipFunc(-1, () => !(battleStarter.initializeEnd));
			Debug.Log("battleStarter=" + battleStarter);
			Debug.Log("battleStarter.LDenemyPartyDataSet=" + battleStarter.LDenemyPartyDataSet);
			Debug.Log("battleStarter.LDenemyPartyDataSet=" + battleStarter.LDenemyPartyDataSet.Count);
			// The data set is read here rather than taken from battleStarter, so its file follows
			// the value of D1 at the moment Init runs.
			enemyPartyDataSet =
				LDDataSetBase<LDEnemyPartyDataSet, EnemyPartyDataSet>.ReadDataSet(
					"dataset/LDEnemyPartyDataSet_{0}".Params(battleStarter.D1));
			Debug.Log("難易度：" + battleStarter.D1);
			var dropdown = this.GetComponent<Dropdown>();
			dropdown.options.Clear();
			dropdown.options.Add(new Dropdown.OptionData("<難:" + battleStarter.D1 + ">選択してください"));
			for (int i = 0; i < enemyPartyDataSet.Count; i++)
			{
				// With testDivisionOnly on, only parties named テスト用 are listed.
				if (testDivisionOnly.isOn && enemyPartyDataSet[i].name != "テスト用")
				{
					continue;
				}
				dropdown.options.Add(new Dropdown.OptionData(string.Format("[{0:000}]{1}", enemyPartyDataSet[i].index, enemyPartyDataSet[i].unique)));
				// enemyPartyIndexList[k] belongs to option k + 1, because option 0 is the
				// placeholder.
				enemyPartyIndexList.Add(enemyPartyDataSet[i].index);
			}
			//読み込み一通り終わり

			dropdown.RefreshShownValue();
		}

		/// <summary>
		/// 兵科リストが変更されちゃった
		/// </summary>
		/// <param name="result">Result.</param>
		public void OnValueChanged(int result)
		{
			Debug.Log("--OnValueChanged(" + result + ")");
			if (result == 0)
			{
				//なにもない
				return;
			}
			else
			{
				//兵科を表示
				battleStarter.enemyPartyNumber = result - 1;
				// The value looked up is the party's index field, and GetDivisionUnitList uses it
				// as a position in enemyPartyDataSet.
				GetDivisionUnitList(enemyPartyIndexList[result - 1]);
				battleStarter.diviDelete = false;
			}
			// Keeps the selected option near the top of the opened list without scrolling past the
			// end. For example, with 20 options, value 10 gives posion 10 and value 15 gives 14
			// (20 - 6), which is a Content y of 280 at ysize 20.
			posion = this.GetComponent<Dropdown>().value <=
				this.GetComponent<Dropdown>().options.Count - 7
				? this.GetComponent<Dropdown>().value : this.GetComponent<Dropdown>().options.Count - 6;
		}
		/// <summary>
		/// 兵科内容テキスト生成（呼び出し）
		/// </summary>
		/// <param name="result"></param>
		public void GetDivisionUnitList(int result)
		{
			diviTitle.text = "[" + enemyPartyDataSet[result].index.ToString("000") + "] " + enemyPartyDataSet[result].unique + "(" + enemyPartyDataSet[result].name + ":SED " + (enemyPartyDataSet[result].script != -1 ? enemyPartyDataSet[result].script.ToString() : "--") + ")</size>\n\n";
			// Exactly five slots are written, so diviText and each party's member list need at
			// least five entries.
			for (int i = 0; i < 5; i++)
			{
				// Clearing first means that an empty slot, or a member id not found in
				// UserDataSet.unitDataSet, ends with blank text.
				diviText[i].text = string.Empty;
				var texts = new List<string>();
				if (enemyPartyDataSet[result].member[i].id.IsEmpty())
				{
					texts.Add(string.Format("{0}.\n\n", i));
				}
				else
				{
					var unit = UserDataSet.unitDataSet.Find(a => a.id == enemyPartyDataSet[result].member[i].id);
					if (unit != null)
					{
						var unitData = new UnitData(unit, -1);
						// status[4] is shown as HP, and status[0] to status[3] are the four
						// coloured figures on the third line.
						var status = unitData.CalcStatus();
						texts.Add(string.Format("{0} Lv.{1}<color=#88FF88> HP:{2}</color>\n"
							, i, unitData.LEVEL, status[4]));
						texts.Add(string.Format("{0} [{1}][{2}]\n",unit.name, unitData.id, unit.size));
						texts.Add(string.Format("<color=#FF0000FF>{0}</color>/<color=#FFAE00FF>{1}</color>/<color=#33FF00FF>{2}</color>/<color=#00C0FFFF>{3}</color>\n"
							,status[0], status[1], status[2], status[3]));
					}

					diviText[i].text = string.Join(string.Empty, texts.ToArray());
				}
			}
		}

		public void CallBackClick()
		{
			PointerEventData ped = new PointerEventData(EventSystem.current);
			ped.button = PointerEventData.InputButton.Left;
			ExecuteEvents.Execute(gameObject, ped,
				ExecuteEvents.pointerClickHandler);
			if (!coroutine.IsNull())
			{
				StopCoroutine("ChangePosition");
				coroutine = null;
			}
			coroutine = StartCoroutine("ChangePosition");
		}

		public IEnumerator ChangePosition()
		{
			while (true)
			{
				var content = GameObject.Find("Content");
				if (content != null)
				{
					content.transform.localPosition = new Vector3
						(content.transform.localPosition.x,
							posion * ysize,
							content.transform.localPosition.z);
					Debug.Log($"{content.gameObject.name}.localPosition={content.transform.localPosition}");
					break;
				}
				yield return 0;
			}
			Debug.Log("コルーチン終了");
		}
	}

}
