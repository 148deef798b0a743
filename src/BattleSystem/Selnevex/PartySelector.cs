/*
 * Lists the divisions of the current difficulty in a uGUI Dropdown, filtered by the test toggle,
 * the army slider and side. It shows the chosen division's six-slot summary in the Text at the
 * location the BattleSelecter returns. Start resets the option-to-index map, clears the texts and
 * runs Init. Init waits for battleStarter.initializeEnd and then loads the division data set named
 * after D1. OnChangeArmyNumber reads the slider and reruns Start, so the list is rebuilt under the
 * new filter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DataSet;
using CoreSystem;

namespace BattleSystem.Selnevex
{
	/// <summary>
	/// 兵科かアシストのドロップダウンを管理する
	/// </summary>
	public class PartySelector : MonoBehaviour
	{
		public List<Text> diviText;
		/// <summary>
		/// Start does not look this up, so it has to be assigned on the component.
		/// </summary>
		public BattleSelecter battleStarter;
		public int location;
		public int side;
		public List<Dropdown> assistSelect;
		public List<Toggle> assistUse;
		public Toggle testDivisionOnly;
		[HideInInspector]
		public List<int> assistNumber=
			DataSetDef.SetInitialize(3, -1);
		[HideInInspector]
		public List<bool> enemyUseAssist=
			DataSetDef.SetInitialize(3, false);
		public Slider armyNumbers;
		public Text armyNumbersName;
		int armyNumber;
		List<int> divisionNumbers;
		LDDivisionDataSet division;
		/// <summary>
		/// These are the names shown for each armyNumber. Index 0 is the unfiltered case, and the
		/// slider must stay within 0 to 12.
		/// </summary>
		List<string> dominions = new List<string>()
		{
			"全軍",
			"アルトン公国",
			"クシナダ公国",
			"ニヴェルネ公国",
			"神聖メスキア公国",
			"機国デルピュネ",
			"理国ディアボロス",
			"魔国バシュトラ",
			"ヴァーレ公国ガンダルファ",
			"覇国ネフェティス",
			"骸獣",
			"機械神メルトセゲル",
			"所属不明",
		};
		float ysize = 20.0f;
		int posion;
		Coroutine coroutine;

		public void Start()
		{
			divisionNumbers = new List<int>();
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

			Debug.Log("難易度：" + battleStarter.D1);
			division = AssetLoad.ReadDataSet<LDDivisionDataSet>(
				"dataset/LDDivisionDataSet_" + battleStarter.D1);
			var dropdown = GetComponent<Dropdown>();
			dropdown.options.Clear();
			dropdown.options.Add(new Dropdown.OptionData("<難:" + battleStarter.D1 + ">選択してください"));
			for (int i = 0; i < division.Count; i++)
			{
				if (testDivisionOnly.isOn && division[i].troops != "テスト軍")
				{
					continue;
				}
				// armyNumber 0 keeps every dominion; any other value keeps only that dominion's
				// divisions.
				if( armyNumber>0 && division[i].dominion != armyNumber)
				{
					continue;
				}
				if( CheckDominion(side,division[i].dominion) )
				{
					dropdown.options.Add(new Dropdown.OptionData(string.Format("[{0:000}]{1}", division[i].index, division[i].unique)));
					divisionNumbers.Add(division[i].index);
				}
			}
			//読み込み一通り終わり

			dropdown.RefreshShownValue();
			Debug.Log("師団データ読み込み：" + string.Join("/", division.ConvertAll(a => a.unique).ToArray()));
		}

		/// <summary>
		/// Side 0 accepts only dominion 0, and any other side accepts only dominions above 0. For
		/// example, side 1 with armyNumber 3 lists only dominion 3, while side 0 with armyNumber 3
		/// lists nothing.
		/// </summary>
		private bool CheckDominion(int side, int dominion)
		{
			if( side==0)
			{
				if( dominion==0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else
			{
				if( dominion>0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		/// <summary>
		/// 主導軍が変更された
		/// </summary>
		public void OnChangeArmyNumber()
		{
			armyNumber = (int)armyNumbers.value;
			// Start clears divisionNumbers and Init clears the options, so the rebuild does not
			// stack entries.
			Start();
			armyNumbersName.text = armyNumber + "." + dominions[armyNumber];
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
				var playerPartyDatas = battleStarter.AddUnitData(location, divisionNumbers[result - 1]);
				// An empty memberID returns before posion is updated, so the previous scroll
				// position is kept.
				if (playerPartyDatas.memberID.IsEmpty())
				{
					return;
				}
				Debug.Log($"テキスト作成(loc={playerPartyDatas.location})[削除フラグ：{battleStarter.diviDelete}]：");
				// The text goes to the slot the selecter reports, not to this selector's location.
				// A set diviDelete suppresses it, and diviDelete is reset afterwards.
				if( !playerPartyDatas.memberID.IsEmpty() && !battleStarter.diviDelete) diviText[playerPartyDatas.location].text = GetDivisionUnitList(divisionNumbers[result - 1]);
				battleStarter.diviDelete = false;
			}
			// Same clamp as the party list. For example, with 20 options, value 15 gives posion
			// 14.
			posion = this.GetComponent<Dropdown>().value <=
				this.GetComponent<Dropdown>().options.Count - 7
				? this.GetComponent<Dropdown>().value : this.GetComponent<Dropdown>().options.Count - 6;
		}
		/// <summary>
		/// 兵科内容テキスト生成（呼び出し）
		/// </summary>
		/// <param name="result"></param>
		public string GetDivisionUnitList(int result)
		{
			var texts = new List<string>();
			texts.Add("["
				+ division[result].index.ToString("000") + "] \n"
				+ division[result].unique + "\n<size=12>(" 
				+ division[result].name + ":SED " 
				+ (division[result].script != -1 
				? division[result].script.ToString() : "--") + ")</size>\n\n");
			// Six slots are shown. An empty slot still adds a numbered line pair as a placeholder.
			for (int i = 0; i < 6; i++)
			{
				if (division[result].divs[i].id.IsEmpty())
				{
					texts.Add(string.Format("{0}.\n\n", i));
				}
				else
				{
					string star;
					if (division[result].leader == i)
					{
						// The leader slot gets a yellow star before its stats, and other slots get
						// a full-width space in its place.
						star = "<color=#ffff7f>★</color>";
					}
					else
					{
						star = "　";
					}
					var unit = UserDataSet.unitDataSet.Find(a => a.id == division[result].divs[i].id);
					if (unit != null)
					{
						var unitData = new UnitData(unit, -1);
						//敵側は育ってる数値を使用する
						if( division[result].dominion>0)
						{
							unitData.levelData.SetGrowthExp(DataSetDef.MAX_LEVELDATA_RANK);
						}
						unitData.levelData.SetExp(division[result].divs[i].level);
						unitData.CalcStatus();
						texts.Add(string.Format("{0}<size=12> Lv.{2}<color=#88FF88> HP:{3}</color></size>\n"
							, i, unit.id,unitData.LEVEL,unitData.MAXHP));
						texts.Add(string.Format("{0}\n", unit.name));
						texts.Add(string.Format("<size=12>{0}<color=#FF0000FF>{1}</color>/<color=#FFAE00FF>{2}</color>/<color=#33FF00FF>{3}</color>/<color=#00C0FFFF>{4}</color></size>\n",
							star, unitData.POW, unitData.DEF, unitData.SPD, unitData.WIS));
						// Only the first assist is shown, so each listed unit needs at least one
						// assist entry.
						texts.Add(string.Format("　<size=12>ｱｼｽﾄ:{0}[{1}]</size>\n", unit.assist[0].name, unit.assist[0].power));
					}
				}
			}
			return string.Join(string.Empty, texts.ToArray());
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
					// posion * ysize sets the y position. For example, posion 5 gives 100.
					Debug.Log($"{content.gameObject.name}.localPosition={content.transform.localPosition}");
					break;
				}
				yield return 0;
			}
			Debug.Log("コルーチン終了");
		}
	}

}
