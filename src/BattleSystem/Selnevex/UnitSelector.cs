/*
 * Manages one dropdown that chooses the unit for a party position on the battle setup screen.
 * After Start has found the BattleSelecter, Dataset takes its unit data and starts Init. Init
 * waits on the selecter's initialization, then lists the character entries that pass the test-unit
 * filter. OnValueChanged passes the chosen unit index to the selecter and records a scroll row.
 * CallBackClick opens the dropdown, and ChangePosition then applies that row to the opened list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using DataSet;
using CoreSystem.SoundManager;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// 部隊の一つのユニットセレクターを管理します。
    /// </summary>
    public class UnitSelector : MonoBehaviour
    {
        /// <summary> 戦闘開始マネージャー </summary>
        public BattleSelecter battleStarter;
        /// <summary> 部隊内の現在位置 </summary>
        public int location;
        /// <summary> 部隊に属すユニットのうちのどれか </summary>
        private int armyNumber;
        /// <summary> セレクトボックス名前選択肢 </summary>
        private List<int> unitNumbers;
        /// <summary> ユニットデータ </summary>
        private LDUnitDataSet unitDataSet;

        /// <summary> 自分のIndex番号をTMPにセットするObj </summary>
        public TMPro.TextMeshProUGUI number;
        /// <summary> DropDownListの自動スクロール制御 </summary>
        private float ysize = 20f;
        /// <summary>
        /// This is the row to scroll to when the list opens. OnValueChanged sets it, and
        /// ChangePosition multiplies it by ysize.
        /// </summary>
        private int posion = 0;
        /// <summary> コルーチン動作管理 </summary>
        private Coroutine coroutine;

        /// <summary>
        /// 初回開始処理。
        /// </summary>
        public void Start()
        {
            // Dataset and Init use battleStarter, so Start must run before Dataset is called.
            battleStarter = GameObject.Find("SelectorCanvas").GetComponent<BattleSelecter>();
        }

        /// <summary>
        /// ユニットデータセット初期化。
        /// </summary>
        public void Dataset()
        {
            unitNumbers = new List<int>();
            unitDataSet = battleStarter.LDunitDataSet;
            StartCoroutine(Init());
        }

        /// <summary>
        /// ユニットリスト初期化。
        /// </summary>
        public IEnumerator Init()
        {
            // A value of -1 means there is no current party position, and the list is left
            // untouched.
            if (battleStarter.playerPartyCurrent == -1)
            {
                yield break;
            }
            location = battleStarter.playerPartyCurrent;
            Debug.Log("["+location+"]初期化："+unitDataSet);
            // The dropdown is rebuilt only after this wait, which depends on
            // battleStarter.initializeEnd.
            yield return new WaitForSecondsSkipFunc(-1f, () => { return !battleStarter.initializeEnd; });

            GetComponent<Dropdown>().options.Clear();
            // Option 0 is a placeholder, so option k corresponds to unitNumbers[k - 1].
            GetComponent<Dropdown>().options.Add(new Dropdown.OptionData("選択してください"));

            for (int i = 0; i < unitDataSet.Count; i++)
            {
                // When the test toggle is on, only entries with the test memo are listed. Only
                // character entries are ever listed.
                if (battleStarter.toggleTestUnit.isOn == true && unitDataSet[i].memo != "テスト用")
                {
                    continue;
                }
                if ("キャラクター" != unitDataSet[i].type)
                {
                    continue;
                }
                // The index is padded to three digits, so index 7 appears as [007] before the
                // name.
                GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(string.Format("[{0:000}]{1}", unitDataSet[i].index, unitDataSet[i].name)));
                unitNumbers.Add(unitDataSet[i].index);
            }
            if (battleStarter.reseter == true)
            {
                // Option 0 is the placeholder, which OnValueChanged ignores.
                GetComponent<Dropdown>().value = 0;
            }
            GetComponent<Dropdown>().RefreshShownValue();
            yield break;
        }

        /// <summary>
        /// ユニットのIndex表示を更新。
        /// </summary>
        public void SetNumber()
        {
            // The number is padded to two digits, so location 3 shows 03.
            number.text = location.ToString("00");
        }

        /// <summary>
        /// ユニットのindex変更
        /// </summary>
        public void OnChangeArmyNumber()
        {
        }


        /// <summary>
        /// セレクトボックスの選択が変更された場合に呼ばれます。
        /// </summary>
        /// <param name="result">SelectBoxの要素番号</param>
        public void OnValueChanged(int result)
        {
            Debug.Log("--OnValueChanged(" + result + ")");
            // The placeholder chooses no unit.
            if (result == 0)
            {
                return;
            }

            battleStarter.AddUnitData(location, unitNumbers[result - 1]);
            // This clamps the scroll row near the end of the list. With 20 options, value 18
            // exceeds 13, so posion becomes 14, while value 5 stays 5. The row is only stored here
            // and is applied the next time the list opens.
            posion = (GetComponent<Dropdown>().value > (GetComponent<Dropdown>().options.Count - 7)) ? (GetComponent<Dropdown>().options.Count - 6) : GetComponent<Dropdown>().value;
            battleStarter.PlayerSetting();
        }

        /// <summary>
        /// コールバッククリック
        /// </summary>
        public void CallBackClick()
        {
            PointerEventData pointer = new PointerEventData(EventSystem.current);
            pointer.button = PointerEventData.InputButton.Left;
            // A synthetic left click opens the dropdown list as a real click would.
            ExecuteEvents.Execute(gameObject, pointer, ExecuteEvents.pointerClickHandler);
            if (coroutine != null)
            {
                // Stopping by name works here because this coroutine is always started by name
                // below.
                StopCoroutine("ChangePosition");
                coroutine = null;
            }
            coroutine = StartCoroutine("ChangePosition");
        }

        /// <summary>
        /// 非同期処理の順番を守るため、Enumerator処理を設ける
        /// </summary>
        public IEnumerator ChangePosition()
        {
            while (true)
            {
                // Each frame this looks up an active object named Content anywhere in the scene.
                // When it finds one, it sets that object's local y to posion * ysize (for example
                // 14 * 20 = 280) and ends.
                GameObject content = GameObject.Find("Content");
                if (content != null)
                {
                    content.transform.localPosition = new Vector3(content.transform.localPosition.x, posion * ysize, content.transform.localPosition.z);
                    Debug.Log(content.gameObject.name + ".localPosition=" + content.transform.localPosition);
                    break;
                }
                yield return 0;
            }
            Debug.Log("コルーチン終了");
        }
    }
}
