/*
 * Lets the user set up a test battle, with a party, gear, enemy division, map and items, while the
 * battle scene loads in the background. Start begins loading "BattleScene" with activation held
 * back, reads the unit dataset, seeds use items and starts three coroutines. Init waits for save
 * data, fills the sliders and face icons, opens the modal and sets initializeEnd, which releases
 * FieldInit and UseItemInit. Party slots live in playerPartyData, indexed by location, and the
 * Add*Data methods swap an ID between slots so it sits in one place. BattleStart saves the slots
 * back to the default lists, builds the player and battle data, then clears m_sceneChanged so
 * Update activates the loaded scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using BattleSystem;
using BattleSystem.Util;
using DataSet;
using DG.Tweening;
using TMPro;
using BattleSystem.Util.Debugger;
using CoreSystem;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BattleSystem.Selnevex
{
    public class BattleSelecter : ControlBase, IModalStartDelay
    {
        /// <summary>
        /// Its FrontView component plays the opening motion at the end of Init.
        /// </summary>
        public GameObject frontCanvas;

        /// <summary>
        /// Handle of the scene load started in Start; Update reads its progress and flips
        /// allowSceneActivation.
        /// </summary>
        AsyncOperation m_AsyncOpe;
        /// <summary>
        /// True means no activation is pending; IsStartting sets it false to ask Update to activate
        /// the scene, and Update sets it back to true once it has.
        /// </summary>
        bool m_sceneChanged = true;
        /// <summary>
        /// Once true, Update stops writing the load progress into loadText.
        /// </summary>
        bool loadend;
        /// <summary>
        /// Once true, Update skips the whole loading block for good.
        /// </summary>
        bool selected;
        public TextMeshProUGUI loadText;
        public Button StartButton;   // 出撃ボタン

        public Slider difficulty;   // 戦闘の難易度
        public TextMeshProUGUI diffText;

        public Slider berserk;      // 暗黒面レベル
        public TextMeshProUGUI bersText;

        public Slider time;
        public TextMeshProUGUI timeText;

        public List<GameObject> PlayerSelectorButton;
        public List<GameObject> PlayerSelectorButtonCursor;
        public Toggle toggleTestUnit;
        public GameObject playerSelectorPanel;
        public GameObject playerSelectorDropdown;
        public GameObject EquipSelectorDropdown;
        public List<GameObject> DeusSelectorDropdown;
        public List<TextMeshProUGUI> playerDataText;

        public GameObject cursor;
        public TextMeshProUGUI names;
        public TextMeshProUGUI location;
        public TextMeshProUGUI equip;
        public List<TextMeshProUGUI> deus;

        public Dropdown enemy;
        public List<TextMeshProUGUI> enemyDataText;

        public Dropdown fieldMapSelector;
        public Dropdown fieldPointSelector;
        public TextMeshProUGUI fieldData;

        /// <summary>
        /// When false, the next OnChangTime ignores the slider once and then sets this back to
        /// true; Start sets it true.
        /// </summary>
        public bool fieldTimeFlag = false;

        [HideInInspector]
        public int D1 { get { return UserDataSet.Save.gameData.difficulty; } set { UserDataSet.Save.gameData.difficulty = value; } }
        [HideInInspector]
        public int D2 { get { return UserDataSet.Save.gameData.difficulty2; } set { UserDataSet.Save.gameData.difficulty2 = value; } }

        [HideInInspector]
        public DataSet.LDUnitDataSet LDunitDataSet;
        [HideInInspector]
        public DataSet.LDEnemyPartyDataSet LDenemyPartyDataSet;

        [HideInInspector]
        public int MapNumber;

        [HideInInspector]
        public int times;

        /// <summary>
        /// Shortcut properties into UserDataSet.Save, so every read goes to the current save
        /// object.
        /// </summary>
        private DataSet.UnitDataControl unitdata { get { return UserDataSet.Save.unitData; } }
        private DataSet.DivisionDataControl divisions { get { return UserDataSet.Save.divisions; } }
        private GameData gamedata { get { return UserDataSet.Save.gameData; } set { UserDataSet.Save.gameData = value; } }

        [HideInInspector]
        public int playerPartyCurrent;
        [HideInInspector]
        public List<PlayerPartyDatas> playerPartyData = new List<PlayerPartyDatas>();
        [HideInInspector]
        public int enemyPartyNumber = -1;
        // フィールド
        public Dropdown useItemSetter;
        public Button add;
        public Button sub;
        /// <summary>
        /// Runs in step with useItemSetter's options: entry k holds the item ID behind option k.
        /// </summary>
        private List<string> itemIndex;

        // 離脱選択
        public bool diviDelete = false;

        /// <summary>
        /// Runs in step with fieldfileList: both hold 18 entries, and dropdown option i shows title
        /// i and loads file i.
        /// </summary>
        private List<string> fieldTitleList = new List<string> { "001-2・深い森", "003・岩山＋山道", "004・雪山", "005・湖畔(晴れ)",
                "006・湖畔（曇り）", "007・砂漠", "008・境界の荒野", "009・宇宙空間", "009-2・基地格納庫",
                "101・地底宮", "102・自然の岩場洞窟", "103・溶岩洞窟", "104・自然の水場洞窟", "105・自然の氷結洞窟",
                "106・学院の中", "107・石造りの迷宮", "108・ピラミッド", "109・近未来風ダンジョン"};
        /// <summary>
        /// Scene file names; OnValueField and FieldInit pick one by the map dropdown's index.
        /// </summary>
        private List<string> fieldfileList = new List<string> { "BMap001-2" , "BMap003", "BMap004", "BMap005",
                "BMap006", "BMap007", "BMap008", "BMap009", "BMap009-2",
                "BMap101", "BMap102", "BMap103", "BMap104", "BMap105",
                "BMap106", "BMap107", "BMap108", "BMap109"
        };
        /// <summary>
        /// Scene file for the battle field, written into battleData.field at start.
        /// </summary>
        private string field;
        /// <summary>
        /// Position inside the field; FieldInit sets -1 and OnValuePoint stores the point dropdown
        /// value minus one.
        /// </summary>
        private int point;

        /// <summary>
        /// Both flags are copied into battleData as logEnable and window when the battle starts.
        /// </summary>
        bool logEnabled = true;
        bool debugWindow = true;
        /// <summary>
        /// Filled by CreateUnitDatas with units whose type is 装備 or 創神.
        /// </summary>
        List<UnitData> equips = new List<UnitData>();
        /// <summary>
        /// Gate for FieldInit and UseItemInit, which wait until Init sets it.
        /// </summary>
        public bool initializeEnd = false;
        /// <summary>
        /// PlayerSelectCurrent sets this true; PlayerSetting, EquipSetting and DeusSetting set it
        /// back to false.
        /// </summary>
        public bool reseter;

        private void Awake()
        {
        }

        private void Start()
        {
            // Starting the load here lets it run while the user edits settings. With activation
            // off, Unity holds progress at 0.9 until allowSceneActivation is set.
            m_AsyncOpe = SceneManager.LoadSceneAsync("BattleScene");
            m_AsyncOpe.allowSceneActivation = false; // ロード後にすぐ有効しない
            playerPartyCurrent = -1;
            MapNumber = 0;
            fieldTimeFlag = true;
            // Unit master data; every ID-to-name and face lookup below goes through this set.
            LDunitDataSet = AssetLoad.ReadDataSet<LDUnitDataSet>("dataset/LDUnitDataSet");
            LDenemyPartyDataSet = LDEnemyPartyDataSet.Instance;
            Debug.Log("LDenemyPartyDataSet=" + LDenemyPartyDataSet.Count);


            // Clears the use items, then adds each default entry of the form "ID:count". For
            // example, "I01:3" adds 3 of I01. An entry with no ':' throws
            // IndexOutOfRangeException, and a count that is not a number makes int.Parse throw.
            FunctionDataSet.Instance.itemDataF.ResetUseItems();
            for (int i = 0; i < defultUseItemList.Count; i++)
            {
                string[] temp = defultUseItemList[i].Split(':');
                FunctionDataSet.Instance.itemDataF.AddNumber(temp[0], int.Parse(temp[1]));
            }

            // The three coroutines run side by side; FieldInit and UseItemInit hold until Init
            // sets initializeEnd.
            StartCoroutine(Init());
            StartCoroutine(FieldInit());
            StartCoroutine(UseItemInit());
            selected = false;
        }

        /// <summary>
        /// Each member entry is "ID:location"; the equip list and the deus list are read by the
        /// same index as the member list.
        /// </summary>
        [SerializeField, Header("--Defult Member List--"), Tooltip("IDのあとに:で区切り、レギオン位置を指定する")] List<string> defultPartyMemberList = new List<string>();
        [SerializeField, Tooltip("装備は１種類のみ")] List<string> defultPartyEquipList = new List<string>();
        [SerializeField, Tooltip("複数の創神を装備する場合は、/で区切る。")] List<string> defultPartyDeusList = new List<string>();
        [SerializeField, Header("--Defult UseItem List--"), Tooltip("IDのあとに:で区切り、所持数を設定")] List<string> defultUseItemList = new List<string>();

        /// <summary>
        /// Builds the slot list from the default lists: it appends 20 empty slots, pads or trims
        /// the equip and deus lists to the member count, then places each default member at its
        /// location. Each call appends another 20 entries, and the defaults only overwrite entries
        /// at their locations.
        /// </summary>
        public void CreateMemberData()
        {
            // データの空を作る
            for (int i = 0; i < 20; i++)
            {
                playerPartyData.Add(new PlayerPartyDatas());
            }

            // Keeps the three lists the same length so that index i reads all three. For example,
            // with 3 members and 1 equip, two empty strings are added to the equip list; with 3
            // members and 5 deus entries, the last two are removed.
            if (defultPartyMemberList.Count != defultPartyEquipList.Count || defultPartyMemberList.Count != defultPartyDeusList.Count)
            {
                if (defultPartyMemberList.Count > defultPartyEquipList.Count)
                {
                    do
                    {
                        defultPartyEquipList.Add(string.Empty);
                        Debug.Log("装備：" + defultPartyMemberList.Count + " : " + defultPartyEquipList.Count);
                    } while (defultPartyMemberList.Count != defultPartyEquipList.Count);
                }
                if (defultPartyMemberList.Count < defultPartyEquipList.Count)
                {
                    defultPartyEquipList.RemoveRange(defultPartyMemberList.Count, defultPartyEquipList.Count - defultPartyMemberList.Count);
                }

                if (defultPartyMemberList.Count > defultPartyDeusList.Count)
                {
                    do
                    {
                        defultPartyDeusList.Add(string.Empty);
                        Debug.Log("創神：" + defultPartyMemberList.Count + " : " + defultPartyDeusList.Count);
                    } while (defultPartyMemberList.Count != defultPartyDeusList.Count);
                }
                if (defultPartyMemberList.Count < defultPartyDeusList.Count)
                {
                    defultPartyDeusList.RemoveRange(defultPartyMemberList.Count, defultPartyDeusList.Count - defultPartyMemberList.Count);
                }
            }

            for (int i = 0; i < defultPartyMemberList.Count; i++)
            {
                PlayerPartyDatas temp = new PlayerPartyDatas();
                // For example, "U10:4" gives memberID "U10" and location 4. A location past the
                // end of the list throws when the slot is stored below.
                string[] t2 = defultPartyMemberList[i].Split(':');
                temp.memberID = t2[0];
                temp.location = int.Parse(t2[1]);
                temp.equip = defultPartyEquipList[i];

                // For example, "D1/D2" fills deus[0] and deus[1] and leaves the other two empty.
                // The deus list holds four entries, so a fifth part would throw.
                string[] t3 = defultPartyDeusList[i].Split('/');
                for (int j = 0; j < t3.Length; j++)
                {
                    temp.deus[j] = t3[j];
                }

                // The slot is stored at its location, so two defaults with the same location leave
                // only the later one.
                playerPartyData[temp.location] = temp;
            }
        }

        IEnumerator Init()
        {
            // The wait is keyed to gameData still being null, so the slider setup below reads save
            // data that exists.
            yield return new WaitForSecondsSkipFunc(-1f,
                () => UserDataSet.Save.gameData.IsNull()
                );
            D1 = UserDataSet.Save.gameData.difficulty;
            D2 = UserDataSet.Save.gameData.difficulty2;
            times = UserDataSet.Save.gameData.weekTime.time;

            // Pushes the saved values onto the three sliders and their labels.
            difficulty.value = D1;
            berserk.value = D2;
            time.value = times;
            ChangeDifficultyText();
            bersText.text = "Lv." + D2;
            ChangeTimeText();

            // For each filled slot, loads the face sprite "faces@bf_{image}:E00" from the unit's
            // image field and puts it on the button at the slot's location.
            for (int i = 0; i < playerPartyData.Count; i++)
            {
                if (!playerPartyData[i].memberID.IsEmpty())
                {
                    string setspr = string.Format("faces@bf_{0}:E00", LDunitDataSet.Find(unit => unit.id == playerPartyData[i].memberID).image);

                    PlayerSelectorButton[playerPartyData[i].location].GetComponent<Image>().sprite = AssetLoad.Load<Sprite>(setspr);
                }
                else
                {
                    //何もしない
                }
            }

            Debug.Log("＋＋モーダル化[" + gameObject.name + "]＋＋＋");
            // The modal is opened before initializeEnd is set, so the waiting FieldInit and
            // UseItemInit fill their dropdowns after it.
            CoreModalControl.Instance.ActiveModal(gameObject);
            
            initializeEnd = true;
            // Once initializeEnd is set, the unit, equip and deus selectors reload their option
            // data.
            playerSelectorDropdown.GetComponent<UnitSelector>().Dataset();
            EquipSelectorDropdown.GetComponent<EquipSelector>().Dataset();
            for (int i = 0; i < DeusSelectorDropdown.Count; i++)
            {
                DeusSelectorDropdown[i].GetComponent<DeusSelector>().Dataset();
            }
            
            frontCanvas.GetComponent<FrontView>().OpenMotionStart(1.0f, 0.0f);
        }

        /// <summary>
        /// Loads "backimage/" plus fn as a texture and wraps the whole of it in a sprite with its
        /// pivot at the bottom-left corner; returns null if the texture is not found.
        /// </summary>
        public Sprite CreateSprite(string fn)
        {
            Texture2D tex = AssetLoad.Load<Texture2D>("backimage/" + fn);
            if (tex.IsNull())
            {
                return null;
            }
            return (Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), Vector2.zero));
        }

        /// <summary>
        /// Pushes D1 and D2 back onto the sliders. Because the "Lv." write comes after
        /// ChangeDifficultyText, diffText ends up showing the level of D2.
        /// </summary>
        void FieldDatas()
        {
            ChangeDifficultyText();
            diffText.text = "Lv." + D2;
            difficulty.value = D1;
            berserk.value = D2;
        }

        /// <summary>
        /// Saves the slider value as D1, rebuilds the default party with CreateMemberData and
        /// restarts the enemy DivisionSelecter. It then clears the enemy choice, so the start
        /// button stays off until a new enemy is picked.
        /// </summary>
        public void OnChangeDifficulty()
        {
            Debug.Log("OnChangeDifficulty()");
            D1 = (int)difficulty.value;
            ChangeDifficultyText();
            CreateMemberData();

            enemy.GetComponent<DivisionSelecter>().Start();
            DataDeleteEnemy();
            Debug.Log("D1=" + D1);
        }

        void ChangeDifficultyText()
        {
            // Values outside 0 to 4 leave diffText unchanged.
            switch (D1)
            {
                case 0:
                    diffText.text = "Easy";
                    break;
                case 1:
                    diffText.text = "Normal";
                    break;
                case 2:
                    diffText.text = "Hard";
                    break;
                case 3:
                    diffText.text = "VeryHard";
                    break;
                case 4:
                    diffText.text = "Nightmare";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the slider value as D2 in the save data and shows it as "Lv." plus the number.
        /// </summary>
        public void OnChangeBerserk()
        {
            D2 = (int)berserk.value;
            bersText.text = "Lv." + D2;            
            Debug.Log("D2=" + D2);
        }

        /// <summary>
        /// 時間設定変更処理
        /// </summary>
        public void OnChangTime()
        {
            Debug.Log("時間変更スライダー" + (fieldTimeFlag ? "実行" : "スルー"));
            // One call can be skipped: if fieldTimeFlag was set false beforehand, this change is
            // ignored and the flag is set back to true.
            if (fieldTimeFlag)
            {
                times = (int)time.value;
                ChangeTimeText();
            }
            fieldTimeFlag = true;
        }

        /// <summary>
        /// 0 shows 昼 and any other value shows 夜; the value is also written into the save's
        /// weekTime.time.
        /// </summary>
        void ChangeTimeText()
        {
            if(times == 0)
            {
                timeText.text = "昼";
            }
            else
            {
                timeText.text = "夜";
            }
            gamedata.weekTime.time = times;
        }

        /// <summary>
        /// プレイヤー軍の削除
        /// </summary>
        /// <param name="num"></param>
        public void DataDeletePlayer(int num)
        {
            // Reset also sets location to -1 and clears equip and all four deus entries; an empty
            // slot is left as it is.
            if (!playerPartyData[num].memberID.IsEmpty())
            {
                playerPartyData[num].Reset();
            }
            else
            {
                // 何もしない
            }
        }

        /// <summary>
        /// 敵軍の削除
        /// </summary>
        public void DataDeleteEnemy()
        {
            // Going back to -1 disables StartButton on the next Update, and the dropdown returns
            // to its first option.
            enemyPartyNumber = -1;
            enemy.value = 0;
        }

        /// <summary>
        /// プレイヤーに関するテキストエリアの描画
        /// </summary>
        /// <param name="i"></param>
        void DrawTextArea(int i)
        {
            // Shows slot i: the name as "[ID]name", the location (or "??" if it is -1), the equip
            // and the four deus names, all looked up in LDunitDataSet.
            if (!playerPartyData[i].memberID.IsEmpty())
            {
                names.text = "[" + playerPartyData[i].memberID + "]" + LDunitDataSet.Find(a => a.id == playerPartyData[i].memberID).name;
            }
            else
            {
                names.text = string.Empty;
            }
            if (playerPartyData[i].location > -1)
            {
                location.text = playerPartyData[i].location.ToString();
            }
            else
            {
                location.text = "??";
            }

            if (!playerPartyData[i].equip.IsEmpty())
            {
                equip.text = "[" + playerPartyData[i].equip + "]" + LDunitDataSet.Find(a => a.id == playerPartyData[i].equip).name;
            }
            else
            {
                equip.text = string.Empty;
            }

            // deus[j] labels are indexed in step with the slot's four deus entries, so the deus
            // label list needs at least four entries.
            for (int j = 0; j < playerPartyData[i].deus.Count; j++)
            {
                if (!playerPartyData[i].deus[j].IsEmpty())
                {
                    deus[j].text = "[" + playerPartyData[i].deus[j] + "]" + LDunitDataSet.Find(a => a.id == playerPartyData[i].deus[j]).name;
                }
                else
                {
                    deus[j].text = string.Empty;
                }
            }
        }

        /// <summary>
        /// プレイヤーに関するテキストエリアの描画（座標保管
        /// </summary>
        public void DrawTextAreaCurrent()
        {
            // Same drawing as DrawTextArea, but for the selected slot; it returns early when no
            // slot has been selected.
            if(playerPartyCurrent == -1)
            {
                return;
            }
            if (!playerPartyData[playerPartyCurrent].memberID.IsEmpty())
            {
                names.text = "[" + playerPartyData[playerPartyCurrent].memberID + "]" + LDunitDataSet.Find(a => a.id == playerPartyData[playerPartyCurrent].memberID).name;
            }
            else
            {
                names.text = string.Empty;
            }
            if (playerPartyData[playerPartyCurrent].location > -1)
            {
                location.text = playerPartyData[playerPartyCurrent].location.ToString();
            }
            else
            {
                location.text = "??";
            }

            if (!playerPartyData[playerPartyCurrent].equip.IsEmpty())
            {
                equip.text = "[" + playerPartyData[playerPartyCurrent].equip + "]" + LDunitDataSet.Find(a => a.id == playerPartyData[playerPartyCurrent].equip).name;
            }
            else
            {
                equip.text = string.Empty;
            }

            for (int j = 0; j < playerPartyData[playerPartyCurrent].deus.Count; j++)
            {
                if (!playerPartyData[playerPartyCurrent].deus[j].IsEmpty())
                {
                    deus[j].text = "[" + playerPartyData[playerPartyCurrent].deus[j] + "]" + LDunitDataSet.Find(a => a.id == playerPartyData[playerPartyCurrent].deus[j]).name;
                }
                else
                {
                    deus[j].text = string.Empty;
                }
            }
        }

        /// <summary>
        /// On hover-out, hides the cursor and puts the text back to the selected slot.
        /// </summary>
        public void HideCursor(int i)
        {
            PlayerSelectorButtonCursor[i].SetActive(false);
            DrawTextAreaCurrent();
        }

        /// <summary>
        /// On hover, shows the cursor and previews slot i in the text area.
        /// </summary>
        public void ViewCursor(int i)
        {
            PlayerSelectorButtonCursor[i].SetActive(true);
            DrawTextArea(i);
        }

        /// <summary>
        /// Makes the unit, equip and deus selectors reload their option data; ws is not read.
        /// </summary>
        public void AllResetSettings(bool ws = true)
        {
            playerSelectorDropdown.GetComponent<UnitSelector>().Dataset();
            EquipSelectorDropdown.GetComponent<EquipSelector>().Dataset();
            for (int i = 0; i < DeusSelectorDropdown.Count; i++)
            {
                DeusSelectorDropdown[i].GetComponent<DeusSelector>().Dataset();
            }
        }

        /// <summary>
        /// Logs each slot's joined deus, then restarts every deus selector's Init so the dropdowns
        /// show the change.
        /// </summary>
        public void DeusSetting()
        {
            Debug.Log("PPD:" + string.Join(", ", playerPartyData.ConvertAll<string>(a => "<" + a.JoinDeus() + ">").ToArray()));
            reseter = false;
            for (int i = 0; i < DeusSelectorDropdown.Count; i++)
            {
                StartCoroutine(DeusSelectorDropdown[i].GetComponent<DeusSelector>().Init());
            }
            DrawTextAreaCurrent();
        }
        public void EquipSetting()
        {
            Debug.Log("PPE:" + string.Join(", ", playerPartyData.ConvertAll<string>(a => a.equip + "").ToArray()));
            reseter = false;
            DrawTextAreaCurrent();
        }
        /// <summary>
        /// リセット操作付きプレイヤーリストの再生成
        /// </summary>
        public void PlayerSetting()
        {
            Debug.Log("PPM:" + string.Join(", ", playerPartyData.ConvertAll<string>(a => a.memberID).ToArray()));
            reseter = false;

            SetPlayerPartyDatas();

            DrawTextAreaCurrent();
        }
        void SetPlayerPartyDatas()
        {
            // Loops by button count and indexes playerPartyData with the same i, so the slot list
            // must be at least as long as the button list; empty slots get a null sprite.
            for (int i = 0; i < PlayerSelectorButton.Count; i++)
            {
                if (!playerPartyData[i].memberID.IsEmpty())
                {   // ID登録あり
                    string setspr = string.Format("faces@bf_{0}:E00", LDunitDataSet.Find(a => a.id == playerPartyData[i].memberID).image);

                    PlayerSelectorButton[i].GetComponent<Image>().sprite = AssetLoad.Load<Sprite>(setspr);
                }
                else
                {   // ID登録なし
                    PlayerSelectorButton[i].GetComponent<Image>().sprite = null;
                }
            }
        }

        /// <summary>
        /// Makes slot no the current one, gives that location to every selector and restarts their
        /// Init coroutines. The last loop always starts four deus selectors, so
        /// DeusSelectorDropdown needs at least four entries.
        /// </summary>
        public void PlayerSelectCurrent(int no)
        {
            reseter = true;
            playerPartyCurrent = no;
            playerSelectorDropdown.GetComponent<UnitSelector>().location = no;
            playerSelectorDropdown.GetComponent<UnitSelector>().SetNumber();
            EquipSelectorDropdown.GetComponent<EquipSelector>().location = no;
            for (int i = 0; i < DeusSelectorDropdown.Count; i++)
            {
                DeusSelectorDropdown[i].GetComponent<DeusSelector>().location = no;
            }
            StartCoroutine(playerSelectorDropdown.GetComponent<UnitSelector>().Init());
            StartCoroutine(EquipSelectorDropdown.GetComponent<EquipSelector>().Init());
            for (int i = 0; i < 4; i++)
            {
                StartCoroutine(DeusSelectorDropdown[i].GetComponent<DeusSelector>().Init());
            }
        }

        /// <summary>
        /// ユニットプレイヤー軍削除
        /// </summary>
        public void DelUnitData()
        {
            // Clears the whole selected slot, including its equip and deus, then refreshes the
            // icons.
            Debug.Log("離脱：" + LDunitDataSet.Find(a => a.id == playerPartyData[playerPartyCurrent].memberID).name);
            playerPartyData[playerPartyCurrent].Reset();

            PlayerSetting();
        }
        /// <summary>
        /// 装備プレイヤー軍削除
        /// </summary>
        public void DelEquipData()
        {
            // Clears only the equip of the selected slot.
            Debug.Log("装備解除：" + LDunitDataSet.Find(a => a.id == playerPartyData[playerPartyCurrent].memberID).name);
            playerPartyData[playerPartyCurrent].ResetEquip();
            EquipSetting();
        }
        /// <summary>
        /// 創神プレイヤー軍削除
        /// </summary>
        public void DelDeusData(int n)
        {
            // Clears deus position n of the selected slot, then restarts the deus selectors.
            Debug.Log("創神解除：" + LDunitDataSet.Find(a => a.id == playerPartyData[playerPartyCurrent].memberID).name);
            playerPartyData[playerPartyCurrent].ResetDeus(n);
            DeusSetting();
        }
        public void DelDeusDataAll()
        {
            // Replaces the selected slot's deus list with four empty entries.
            Debug.Log("創神解除：" + LDunitDataSet.Find(a => a.id == playerPartyData[playerPartyCurrent].memberID).name);
            playerPartyData[playerPartyCurrent].ResetDeus();
            DeusSetting();
        }

        /// <summary>
        /// プレイヤー軍の離脱・加入
        /// </summary>
        /// <param name="loc"></param>
        public PlayerPartyDatas AddUnitData(int loc, int num)
        {
            PlayerPartyDatas ret = new PlayerPartyDatas();
            Debug.Log("loc=" + loc + " / num=" + num);
            if (num == -1) { return ret; }

            string id = LDunitDataSet[num].id;

            if (id.IsEmpty()) { return ret; }

            int tempLoc = -1;
            for (int i = 0; i < playerPartyData.Count; i++)
            {
                if (num == LDunitDataSet.FindIndex(a => a.id == playerPartyData[i].memberID))
                {
                    id = playerPartyData[i].memberID;
                    tempLoc = i;
                    ret = playerPartyData[i];
                }
            }
            Debug.Log("tempLoc=" + tempLoc + " / ret.id=" + ret.memberID + " loc = " + loc);
            if (tempLoc > -1)
            {
                Debug.Log("tempLoc=" + tempLoc + " loc=" + loc);
                // Both slots are cloned before either is changed, so the second SetMember still
                // reads the first slot's old contents. The shallow clones carry the deus list
                // references, so the two deus lists trade places instead of being copied.
                PlayerPartyDatas temp = playerPartyData[tempLoc].Clone();
                PlayerPartyDatas data = playerPartyData[loc].Clone();
                if (!temp.memberID.IsEmpty())
                {
                    playerPartyData[loc].SetMember(temp, loc);
                }
                else
                {
                    playerPartyData[loc].Reset();
                }
                if (!data.memberID.IsEmpty())
                {
                    playerPartyData[tempLoc].SetMember(data, tempLoc);
                }
                else
                {
                    playerPartyData[tempLoc].Reset();
                }
            }
            else
            {
                Debug.Log("loc=" + loc + " id=" + id);
                playerPartyData[loc].SetMember(id, loc);
            }
            // Returns the live slot object, so callers that change it change playerPartyData.
            ret = playerPartyData[loc];
            return ret;
        }
        /// <summary>
        /// プレイヤー軍の装備
        /// </summary>
        /// <param name="loc"></param>
        public PlayerPartyDatas AddEquipData(int loc, int num)
        {
            PlayerPartyDatas ret = new PlayerPartyDatas();
            Debug.Log("loc=" + loc + " / num=" + num);
            if (num == -1) { return ret; }

            int tempLoc = -1;
            int temp = -1;

            for (int i = 0; i < playerPartyData.Count; i++)
            {
                if (num == LDunitDataSet.FindIndex(a => a.id == playerPartyData[i].equip))
                {
                    tempLoc = i;
                    temp = LDunitDataSet.FindIndex(a => a.id == playerPartyData[i].equip);
                }
            }
            Debug.Log("tempLoc=" + tempLoc + " / tempMem=" + temp);
            if (tempLoc > -1)
            {
                playerPartyData[tempLoc].equip = playerPartyData[loc].equip;
            }
            playerPartyData[loc].equip = LDunitDataSet[num].id;
            Debug.Log("装備：" + LDunitDataSet[num].name);
            ret = playerPartyData[loc];
            return ret;
        }
        /// <summary>
        /// プレイヤー軍に創神
        /// </summary>
        /// <param name="loc"></param>
        /// <param name="pos"></param>
        /// <param name="num"></param>
        public PlayerPartyDatas AddDeusData(int loc, int pos, int num)
        {
            PlayerPartyDatas ret = new PlayerPartyDatas();
            Debug.Log("loc:" + loc + ".pos:" + pos + " / num=" + num);
            if (num == -1) { return ret; }

            int tempLoc = -1;
            int tempdeus = -1;
            int temp = -1;

            for (int i = 0; i < playerPartyData.Count; i++)
            {
                for (int j = 0; j < playerPartyData[i].deus.Count; j++)
                {
                    if (num == LDunitDataSet.FindIndex(a => a.id == playerPartyData[i].deus[j]))
                    {
                        tempLoc = i;
                        tempdeus = j;
                        temp = LDunitDataSet.FindIndex(a => a.id == playerPartyData[i].deus[j]);
                        Debug.Log("一致[" + i + "." + j + "]：" + temp);
                    }
                }
            }
            Debug.Log("tempLoc=" + tempLoc + "tempPos=" + tempdeus + " / tempMem=" + temp);
            if (tempLoc > -1)
            {
                playerPartyData[tempLoc].deus[tempdeus] = playerPartyData[loc].deus[pos];
                playerPartyData[loc].deus[pos] = LDunitDataSet[num].id;
            }
            else
            {
                playerPartyData[loc].deus[pos] = LDunitDataSet[num].id;
            }
            
            Debug.Log("創神：" + playerPartyData[loc].deus[pos]);
            ret = playerPartyData[loc];
            return ret;
        }

        /// <summary>
        /// Rebuilds the default lists from the current slots as "ID:location" entries, so a later
        /// CreateMemberData restores this party. Equip and deus entries are only added when not
        /// empty, and CreateMemberData pads the shorter lists with empty strings.
        /// </summary>
        void ReturnMemberList()
        {
            defultPartyMemberList.Clear();
            defultPartyEquipList.Clear();
            defultPartyDeusList.Clear();

            for (int i = 0; i < playerPartyData.Count; i++)
            {
                if (!playerPartyData[i].memberID.IsEmpty())
                {
                    defultPartyMemberList.Add(playerPartyData[i].memberID + ":" + playerPartyData[i].location );
                    if (!playerPartyData[i].equip.IsEmpty())
                    {
                        defultPartyEquipList.Add(playerPartyData[i].equip);
                    }
                    string s = playerPartyData[i].JoinDeus();
                    if (!s.IsEmpty())
                    {
                        defultPartyDeusList.Add(s);
                    }
                }
            }
        }

        IEnumerator IsStartting()
        {
            Debug.Log("playerNumber=" + string.Join("/", playerPartyData.ConvertAll<string>(a => a.memberID).ToArray()));
            Debug.Log("playerlocation=" + string.Join("/", playerPartyData.ConvertAll<string>(a => a.location + "").ToArray()));
            Debug.Log("enemy Number=" + enemyPartyNumber);

            // CreatePlayerTest removes empty slots from playerPartyData itself, so the list is
            // compacted after this call.
            CreatePlayerTest(playerPartyData);
            // 装備を登録する
            yield return StartCoroutine(CreateTestData.CreateEquip());
            // The battle settings go into the save's battleData, for the battle scene that is
            // about to be activated.
            gamedata.battleData.enemyData = enemyPartyNumber;
            gamedata.battleData.field = field;
            gamedata.battleData.point = point;
            gamedata.battleData.selector = true;
            gamedata.battleData.logEnable = logEnabled;
            gamedata.battleData.window = debugWindow;
            Debug.Log("＃＃ 戦闘設定 ＃＃");
            Debug.Log("戦場シーンファイル　　：" + gamedata.battleData.field);
            Debug.Log("戦場内戦闘位置　　　　：" + gamedata.battleData.point);
            Debug.Log("作成敵師団インデックス：" + gamedata.battleData.enemyData);
            Debug.Log("開始ラウンド　　　　　：" + gamedata.battleData.round);
            Debug.Log("セレクタフラグ　　　　：" + gamedata.battleData.selector);
            Debug.Log("デバッグウインドウ　　：" + gamedata.battleData.window);
            Debug.Log("コンソールログ出力　　：" + gamedata.battleData.logEnable);
            // Asks Update to activate the scene; activation then happens on the first frame that
            // progress has reached 0.9.
            m_sceneChanged = false;

            AssetLoad.AssetBundleUnMount("backimage", false);
            AssetLoad.AssetBundleUnMountContains("faces");
            Debug.Log("＋＋戦闘開始＋＋");
            yield break;
        }

        public void BattleStart()
        {
            // Must run before IsStartting, because IsStartting removes the empty slots from
            // playerPartyData and the location indexes would no longer match.
            ReturnMemberList();

            StartCoroutine(IsStartting());
        }

        void CreateUnitDatas()
        {
            // Builds a UnitData for each master entry to check its type, then builds a second one
            // for the equips list when the type is 装備 or 創神.
            for (int i = 0; i < LDUnitDataSet.Instance.Count; i++)
            {
                UnitData temp = FunctionDataSet.Instance.unitDataF.CreateUnitData(LDUnitDataSet.Instance[i]);
                if(temp.unitDatas.type == "装備" || temp.unitDatas.type == "創神")
                {
                    equips.Add(FunctionDataSet.Instance.unitDataF.CreateUnitData(LDUnitDataSet.Instance[i]));
                }
            }
        }

        /// <summary>
        /// Places ud in division dd: 装備 goes to position 5, and 創神 goes one past the last null
        /// entry found from index 1. For example, units [x, a, null, b, null] give deusIndex 4, so
        /// num is 5. With no null entry, num is 1; any other type passes -1.
        /// </summary>
        void EquipUnitData(DivisionData dd, UnitData ud)
        {
            int num = -1;
            int deusIndex = 0;
            for (int i = 1; i < dd.units.Count; i++)
            {
                if(dd.units[i].IsNull())
                {
                    deusIndex = i;
                }
            }

            switch (ud.unitDatas.type)
            {
                case "装備":
                    num = 5;
                    break;
                case "創神":
                    num = deusIndex + 1;
                    break;
                default:
                    break;
            }

            FunctionDataSet.Instance.divisionDataF.SetUnit(dd, 0, num, ud);
        }

        void CreatePlayerTest(List<PlayerPartyDatas> data)
        {
            // RemoveAll returns how many entries it removed, so left holds the removed count, not
            // the remaining count.
            int left = data.RemoveAll(a => a.memberID == string.Empty);

            Debug.Log("data.count=" + data.Count + " 削除数：" + left);
            Debug.Log(string.Join("/", data.ConvertAll<string>(a => a.memberID).ToArray()));

            CreateTestData.CreatePlayerTest(data);
        }

        IEnumerator UseItemInit()
        {
            // 初期化待ち
            yield return new WaitForSecondsSkipFunc(-1f,
                () => !initializeEnd
            );
            // Init-Start
            itemIndex = new List<string>();
            useItemSetter.options.Clear();
            // Lists only items whose flags equal 2, labelled "[i]name:count", where i is the index
            // in the full item list. itemIndex maps each dropdown option back to its item ID.
            for (int i = 0; i < UserDataSet.Save.itemData.Count; i++)
            {
                if (UserDataSet.Save.itemData[i].datas.flags == 2)
                {
                    useItemSetter.options.Add(new Dropdown.OptionData(string.Format("[{0}]{1}:{2}", i, UserDataSet.Save.itemData[i].datas.name, UserDataSet.Save.itemData[i].number)));
                    itemIndex.Add(UserDataSet.Save.itemData[i].datas.id);
                }
            }
            useItemSetter.RefreshShownValue();
        }

        public void SelectUseItems()
        {
            // Turns the minus button off when the selected item's count is 0, so the count cannot
            // go below zero through this button.
            if (UserDataSet.Save.itemData.Find(a => a.datas.id == itemIndex[useItemSetter.value]).number == 0)
            {
                sub.interactable = false;
            }
            else
            {
                sub.interactable = true;
            }
        }

        public void AddItems()
        {
            // Changes the count by one, then rebuilds the dropdown so its labels show the new
            // count; initializeEnd is already set, so the rebuild does not wait.
            FunctionDataSet.Instance.itemDataF.AddNumber(itemIndex[useItemSetter.value], 1);
            SelectUseItems();
            StartCoroutine(UseItemInit());
        }
        public void SubItems()
        {
            FunctionDataSet.Instance.itemDataF.SubNumber(itemIndex[useItemSetter.value], 1);
            SelectUseItems();
            StartCoroutine(UseItemInit());
        }

        IEnumerator FieldInit()
        {
            // 初期化待ち
            yield return new WaitForSecondsSkipFunc(-1f,
                () => !initializeEnd
            );

            // Fills the map dropdown from fieldTitleList, sets field from the current option and
            // leaves the point at -1 until one is chosen.
            fieldMapSelector.options.Clear();
            for (int i = 0; i < fieldTitleList.Count; i++)
            {
                fieldMapSelector.options.Add(new Dropdown.OptionData(string.Format("[{0}]{1}", i, fieldTitleList[i])));
            }
            fieldMapSelector.RefreshShownValue();
            field = fieldfileList[fieldMapSelector.value];
            point = -1;
        }

        public void OnValueField()
        {
            Debug.Log("--OnValueChanged(" + fieldMapSelector.value + ")");
            // The dropdown index picks the scene file from the list that runs in step with it.
            field = fieldfileList[fieldMapSelector.value];
            Debug.Log("戦場選択=" + field);
        }
        public void OnValuePoint()
        {
            Debug.Log("--OnValueChanged(" + fieldPointSelector.value + ")");
            // Option 0 gives -1 (the same value FieldInit sets) and option k gives k-1.
            int i = fieldPointSelector.value - 1;
            point = i;
            Debug.Log("戦場内位置=" + i);
        }
        public void SetLogEnabled(bool b)
        {
            // The value is simply b; the setting takes effect when IsStartting copies it into
            // battleData.
            logEnabled = b ? true : false;
            Debug.Log("ログスイッチ=" + logEnabled);
        }
        public void SetDebugWindow(bool b)
        {
            debugWindow = b ? true : false;
            Debug.Log("ウインドウスイッチ=" + debugWindow);
        }
        
        /// <summary>
        ///  Update
        /// </summary>
        void Update()
        {
            // Until a scene activation has happened, the load progress is shown, and the scene is
            // activated once IsStartting has cleared m_sceneChanged and progress reaches 0.9.
            if (selected == false)
            {
                if (!loadend)
                {
                    if (!m_AsyncOpe.IsNull())
                    {
                        loadText.text = "ロード：" + m_AsyncOpe.progress;
                    }
                }
                if (!m_sceneChanged)
                {
                    if (m_AsyncOpe.progress >= 0.9f)
                    {
                        m_AsyncOpe.allowSceneActivation = true;
                        m_sceneChanged = true;
                        loadend = true;
                        selected = true;
                    }
                }
            }

            if (!playerPartyData.IsNull())
            {
                // The start button is on only when at least one slot has a member and an enemy
                // division is chosen.
                if (playerPartyData.Exists(a => a.memberID != string.Empty) && enemyPartyNumber > -1)
                {
                    StartButton.interactable = true;
                }
                else
                {
                    StartButton.interactable = false;
                }
            }
        }

        /// <summary>
        /// Marks the control as shown and unlocks input when the modal opens.
        /// </summary>
        public override IEnumerator OnOpen()
        {
            UnityEngine.Debug.Log("<color=red>BattleSelector.OnOpen() 実行</color>");
            IsShow = true;
            OnUnlockInput();
            yield break;
        }
        public override IEnumerator OnClose()
        {
            UnityEngine.Debug.Log("<color=red>BattleSelector.OnClose() 実行</color>");
            IsShow = false;
            yield break;
        }
        public override void OnPreOpen(GameObject robj)
        {
            base.OnPreOpen(robj);
        }

        public override void OnKeyUpdate () {
		}
		public override void OnRightClick() {
		}
		public override void OnClick() {
        }

        /// <summary>
        /// Restores HP to full for each player unit in the user data.
        /// </summary>
        public void HpFullSet()
        {
            foreach (var member in _userData.unitData.player)
            {
                member.hp.Full();
            }
        }

        /// <summary>
        /// One party position: member ID, location (-1 when empty), one equip ID and four deus IDs,
        /// all stored as empty strings when unset.
        /// </summary>
        public class PlayerPartyDatas
        {
            public string memberID;
            public int location;
            public string equip;
            public List<string> deus;

            public PlayerPartyDatas()
            {
                Reset();
            }

            public PlayerPartyDatas Clone()
            {
                // MemberwiseClone is shallow, so the clone shares the deus list object with the
                // original.
                return (PlayerPartyDatas)this.MemberwiseClone();
            }

            public void Reset()
            {
                ResetData();
                ResetDeus();
            }
            public void ResetDeus()
            {
                // Replaces the list with a new one of four empty strings instead of clearing the
                // old one, so a list shared through Clone is left untouched.
                deus = DataSetDef.SetInitialize<string>(4, string.Empty);
            }
            public void ResetDeus(int i)
            {
                deus[i] = string.Empty;
            }
            public void ResetEquip()
            {
                equip = string.Empty;
            }
            public void ResetData()
            {
                memberID = string.Empty;
                location = -1;
                ResetEquip();
            }

            /// <summary>
            /// Copies pd's member and equip under location n and takes pd's deus list by reference,
            /// so this slot and pd share that list afterwards.
            /// </summary>
            public void SetMember(PlayerPartyDatas pd,int n)
            {
                ResetData();
                ResetDeus();
                this.memberID = pd.memberID;
                this.location = n;
                this.equip = pd.equip;
                this.deus = pd.deus;
            }
            /// <summary>
            /// A newly placed member starts with no equip and four empty deus entries.
            /// </summary>
            public void SetMember(string s, int n)
            {
                this.memberID = s;
                this.location = n;
                this.equip = string.Empty;
                ResetDeus();
            }

            public string JoinDeus()
            {
                // Joins the four deus IDs with '/'; for example, ["D1", "", "D2", ""] gives
                // "D1//D2/", the form CreateMemberData splits again.
                return string.Join("/", deus.ConvertAll<string>(a => a + "").ToArray());
            }
        }
    }
}
