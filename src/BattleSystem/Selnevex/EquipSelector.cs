/*
 * Fills a uGUI Dropdown with the unit rows whose type is 装備 and hands the chosen unit index to the
 * shared BattleSelecter on SelectorCanvas. Start finds that selecter. Dataset must follow Start:
 * it takes the selecter's unit data set, resets the index map and starts Init, which waits for
 * initialization and rebuilds the options. Option n maps to unitNumbers[n - 1], because option 0
 * is a placeholder.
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
	/// <summary>
	/// マップ上装備選択
	/// </summary>
	public class EquipSelector : MonoBehaviour
	{
		public BattleSelecter battleStarter;
		public int location;
		int armyNumber;
		List<int> unitNumbers;
		LDUnitDataSet unitDataSet;
		float ysize = 20.0f;
		int posion;
		Coroutine coroutine;

		public void Start()
		{
			battleStarter = GameObject.Find("SelectorCanvas").GetComponent<BattleSelecter>();
		}
		/// <summary>
		/// データセットを読み込む
		/// </summary>
		public void Dataset()
		{
			// A new list on each call keeps the map in step with the options, which Init clears.
			unitNumbers = new List<int>();
			unitDataSet = battleStarter.LDunitDataSet;
			StartCoroutine(Init());
		}

		public IEnumerator Init()
		{
			// When no player party is current, the dropdown is left as it was.
			if (battleStarter.playerPartyCurrent == -1)
			{
				yield break;
			}
			Debug.Log("[装備]初期化：" + unitDataSet);

			//データセットを読み込んでから初期化
			yield return new WaitForSecondsSkipFunc(-1, () => !(battleStarter.initializeEnd));
			var dropdown = this.GetComponent<Dropdown>();
			dropdown.options.Clear();
			dropdown.options.Add(new Dropdown.OptionData("選択してください"));
			for (int i = 0; i < unitDataSet.Count; i++)
			{
				// With the test toggle on, only rows whose memo is テスト用 remain, and the type
				// filter still applies.
				if (battleStarter.toggleTestUnit.isOn && unitDataSet[i].memo!="テスト用")
				{
					continue;
				}
				if (unitDataSet[i].type != "装備")
				{
					continue;
				}
				dropdown.options.Add(new Dropdown.OptionData(string.Format("[{0:000}]{1}", unitDataSet[i].index,unitDataSet[i].name)));
				unitNumbers.Add(unitDataSet[i].index);
			}

			if (battleStarter.reseter)
			{
				// Resetting to the placeholder leaves nothing to report, because OnValueChanged
				// returns on 0.
				dropdown.value = 0;
			}
			dropdown.RefreshShownValue();
		}
		/// <summary>
		/// 主導軍が変更された
		/// </summary>
		public void OnChangeArmyNumber()
		{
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
				return;
			}
			else
			{
				// AddEquipData receives this selector's location and the unit index, and
				// EquipSetting runs after it, in that order.
				battleStarter.AddEquipData(location,unitNumbers[result - 1]);
				battleStarter.EquipSetting();
			}
		}

		public void CallBackClick()
		{
			PointerEventData ped = new PointerEventData(EventSystem.current);
			ped.button = PointerEventData.InputButton.Left;
			ExecuteEvents.Execute(gameObject, ped,
				ExecuteEvents.pointerClickHandler);
			// Any running scroll coroutine is stopped by name first, so repeated clicks do not
			// stack pollers.
			if( !coroutine.IsNull())
			{
				StopCoroutine("ChangePosition");
				coroutine = null;
			}
			coroutine =StartCoroutine("ChangePosition");
		}

		public IEnumerator ChangePosition()
		{
			while (true)
			{
				var content = GameObject.Find("Content");
				if( content!=null)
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
