/*
 * Drives a Unity test bench for battle effect prefabs. Start finds every prefab under
 * StreamingBundles/fx, and Init loads them frame by frame into particleObject. Init then fills the
 * category, effect and attack-count dropdowns. Deploy plays the chosen effect: SetActor picks the
 * two sides, SetAttack expands the target and count choices into a defender list, and one
 * coroutine per ParticleSetter label spawns and plays instances. Hits also shows random damage
 * plates through ViewDamage, keeping per-unit totals in five-slot lists that it resets on each
 * run. The remaining methods build random ActionCode lists for battle-scene tests and log pre and
 * post damage arrays.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem;

using BattleSystem.Selnevex;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// Holds selection state (no, numbers, tags) shared by the dropdown handlers, and attacker and
    /// defender state shared by SetActor, SetAttack and the play coroutines. GetParticleSelect and
    /// OnValueChanged index particleObject through numbers, so they can run only after Init has
    /// filled both.
    /// </summary>
    public class TestMain : MonoBehaviour
    {
        #region Variables (SerializeField)

        [SerializeField] private TestPanelControl panelCtrl;       // 演出部のUIパネル制御
        [SerializeField] private BattleView view;                  // バトルビュー
        [SerializeField] private BattleControl ctrl;               // バトル制御
        [SerializeField] private ParticlePlayer pp;                // パーティクル用再生コンポーネント
        [SerializeField] private UiHandler ui;                     // バトル用UI
        /// <summary>
        /// Passed to PlayBomb and ParticleSetter.SetCamera, and its Camera component is handed to
        /// every enemy-side damage plate, so it must carry a Camera.
        /// </summary>
        [SerializeField] private GameObject camera;                // カメラのGameObject
        [SerializeField] private GameObject fxTestPanel;           // FX再生テスト用パネル
        [SerializeField] private GameObject debugPanel;            // デバッグパネル
        [SerializeField] private GameObject commandAreas;          // コマンド操作部
        /// <summary>
        /// Every entry is deactivated by the first Deploy, when it switches the scene into
        /// effect-test mode.
        /// </summary>
        [SerializeField] private List<GameObject> commandImage;    // コマンドバー画像

        /// <summary>
        /// 旧FX再生テスト用プレハブ
        /// </summary>
        public GameObject[] Skills;

        /// <summary>
        /// Hits uses entry 0 for damage plate 3 and entry 1 for plate 1, and takes the spawn
        /// rotation from entry 1 in both cases, so at least two entries are required.
        /// </summary>
        [SerializeField] private GameObject[] specialEffects;        // 特殊演出全般
        [SerializeField] private GameObject playerBeacon;            // 自陣ビーコン
        /// <summary>
        /// When the player side attacks, all of these are candidate defenders; when the enemy side
        /// attacks, the one at enemyTarget becomes the attacker.
        /// </summary>
        [SerializeField] private List<GameObject> enemyObjectList;   // 敵陣オブジェクト
        /// <summary>
        /// Select keeps this within the bounds of Skills by wrapping, and Deploy resets it to 0 if
        /// it is out of range; effect playback itself indexes particleObject through numbers
        /// instead.
        /// </summary>
        [SerializeField] private int id;                             // FX番号
        [SerializeField] private Text effects;                       // エフェクト名表示用ラベル枠
        [SerializeField] private Button deploy;                      // 展開ボタン
        [SerializeField] private Text attackerText;                  // 攻撃側 テキスト
        /// <summary>
        /// SetAttack reads its value: 0 hits the selected target, 1 hits every active defender, 2
        /// hits one random active defender.
        /// </summary>
        [SerializeField] private Dropdown dropdown1;                 // 目標選択ドロップダウン
        /// <summary>
        /// Init fills options "1回" up to maxAttack, so option index = count - 1, which SetAttack
        /// undoes by looping number + 1 times.
        /// </summary>
        [SerializeField] private Dropdown dropdown2;                 // 攻撃回数ドロップダウン
        /// <summary>
        /// Values above 0 add an attribute damage plate in ViewDamage and index attributeIcons
        /// directly, so the icon list must be at least as long as the option list.
        /// </summary>
        [SerializeField] private Dropdown dropdown3;                 // 属性選択付きダメージ ドロップダウン
        [SerializeField] private Button clip;                        // クリップボードコピーボタン
        [SerializeField] private Button ping;                        // 調子が知りたくてつけました。
        [SerializeField] private Dropdown categorySelecter;          // 魔法ごとでの絞込みドロップダウン
        /// <summary>
        /// Rebuilt by GetParticleSelect; option index r maps to particleObject[numbers[r]].
        /// </summary>
        [SerializeField] private Dropdown particleSelecter;          // トリガー付き ドロップダウン
        [SerializeField] private List<Sprite> attributeIcons;        // 属性アイコン
        /// <summary>
        /// Indexed by damage plate number 0 to 4; ViewDamage skips the image for plates 5 to 9.
        /// </summary>
        [SerializeField] private List<Sprite> plateImages;           // ダメージプレートイメージ

        /// <summary>
        /// ドロップダウンの表示テキスト
        /// </summary>
        private Text nowParticle;

        /// <summary>
        /// 配列対象用
        /// </summary>
        private int no;

        /// <summary>
        /// Read by Auto to set the auto flag.
        /// </summary>
        [SerializeField] private Toggle fxAutoLoad;                  // 自動再生チェックボックス
        [SerializeField] private Toggle playToHide;                  // 再生時にUIを非表示にするチェックボックス
        [SerializeField] private EnemyStatusGroupControl enemyStatusCtrl;      // ターゲット情報を管理
        [SerializeField] private List<GameObject> playerDamagePrefabs;      // 自軍ダメージポップ用プレハブセット
        [SerializeField] private List<GameObject> enemyDamagePrefabs;       // 敵軍ダメージポップ用プレハブセット
        /// <summary>
        /// Entry 0 parents damage pops when the player attacks; entry (unit no + 1) parents them
        /// when the enemy attacks. SetActor also copies every entry except the first into
        /// defPlayerUnit.
        /// </summary>
        [SerializeField] private List<GameObject> panelCanvas;       // ダメージ属性ポップ用キャンバスセット
        /// <summary>
        /// Indexed by UnitMotionControl.no of a player-side defender in Hits, so it needs one
        /// object per player unit number.
        /// </summary>
        [SerializeField] private List<GameObject> defPlayershake = new List<GameObject>();    // 防御側キャラクター揺れ用ダミーオブジェクトセット
        /// <summary>
        /// Filled by SetActor from panelCanvas without its first entry; SetAttack draws player-side
        /// defenders from it and cycles playerTarget over it.
        /// </summary>
        private List<GameObject> defPlayerUnit = new List<GameObject>();    // 防御側行動順格納用リスト

        #endregion


        #region Variables (NonSerialize / HideInInspector)

        /// <summary>
        /// アクションエフェクト格納用オブジェクト
        /// </summary>
        [HideInInspector] public List<GameObject> particleObject = new List<GameObject>();

        /// <summary>
        /// ターゲット情報
        /// </summary>
        private int target;

        /// <summary>
        /// 攻撃回数情報
        /// </summary>
        private int number;

        /// <summary>
        /// 属性情報
        /// </summary>
        private int attribute;

        /// <summary>
        /// アクション実行側（ビーコン）
        /// </summary>
        private bool attackFlag = true;

        /// <summary>
        /// 起動時にFX一括読み込みを行うか
        /// </summary>
        public bool isFxAuotLoad;

        /// <summary>
        /// true：FX再生テスト用。false：戦闘シーン用
        /// </summary>
        private bool fxTestMode = false;

        /// <summary>
        /// 初回起動かどうか
        /// </summary>
        private bool isFirst = true;

        /// <summary>
        /// デバッグ用攻撃回数
        /// </summary>
        private int maxAttack = 10;

        /// <summary>
        /// ドロップダウンの位置
        /// </summary>
        private Vector3 contentPos = Vector3.zero;

        /// <summary>
        /// アクションエフェクトの再生が終わるまでボタンの操作を受け付けない用
        /// </summary>
        private bool isFxPlaying = false;

        /// <summary>
        /// 攻撃側のドロップダウン格納用
        /// </summary>
        private Transform content;

        /// <summary>
        /// 防守側のキューブコリジョン格納用
        /// </summary>
        private List<GameObject> def = new List<GameObject>();

        /// <summary>
        /// 攻撃側が誰を狙うか
        /// </summary>
        private GameObject att;

        /// <summary>
        /// エフェクト再生直前攻撃ビーコン格納用
        /// </summary>
        private GameObject attacker;

        /// <summary>
        /// エフェクト再生直前防御ビーコン格納用
        /// </summary>
        private List<GameObject> defender;

        /// <summary>
        /// ドロップダウン切り替え直後に自動再生するか
        /// </summary>
        private bool auto = true;

        /// <summary>
        /// パラメータ展開直後にドロップダウン切り替えを抑止するための判定用フラグ
        /// </summary>
        private bool first = true;

        /// <summary>
        /// パーティクル展開フラグ
        /// </summary>
        private bool reset;

        /// <summary>
        /// パーティクル再生時に非表示にするかどうか
        /// </summary>
        private bool hide = true;

        /// <summary>
        /// プレイヤー側の行動順
        /// </summary>
        private int playerTarget = 0;

        /// <summary>
        /// ダメージ情報格納リスト
        /// </summary>
        private List<int> damages = new List<int>();   // ダメージ情報

        /// <summary>
        /// ドロップダウン項目に対応するFX番号リスト
        /// </summary>
        private List<int> numbers = new List<int>();
        /// <summary>
        /// Running damage total per unit number (slots 0 to 4), recreated at the start of each Hits
        /// run and added to by ViewDamage.
        /// </summary>
        private List<int> total;   // ダメージ情報
        /// <summary>
        /// Hits counted toward the combo per unit number; plate 1 does not increment it.
        /// </summary>
        private List<int> count;   // ダメージ情報
        /// <summary>
        /// Marks, per unit number, whether the total-damage plate has been created during the
        /// current Hits run.
        /// </summary>
        private List<bool> toflg;   // ダメージ情報
        /// <summary>
        /// The total-damage plate instance per unit number, kept so later hits update it instead of
        /// spawning another.
        /// </summary>
        private List<GameObject> totalObje;   // ダメージ情報
        /// <summary>
        /// DamageView of the matching totalObje entry.
        /// </summary>
        private List<DamageView> totalview;   // ダメージ情報

        /// <summary>
        /// Collected recursively in Start; Init walks this array, so Init depends on Start having
        /// run.
        /// </summary>
        private FileInfo[] fxFiles;
        private DirectoryInfo[] fxDirectorys;

        #endregion

        /// <summary>
        /// 選択中のターゲット番号
        /// </summary>
        private int enemyTarget => enemyStatusCtrl.target;

        #region Common Methods

        /// <summary>
        /// カテゴリ絞り込み用タグ
        /// </summary>
        private List<string> tags = new List<string>();

        /// <summary>
        /// Start
        /// </summary>
        private void Start()
        {
            // Stays hidden until Init has finished loading and re-enables it.
            fxTestPanel.SetActive(false);

            // "P->E" means the player side attacks the enemy side; ActorChoice flips this label
            // together with attackFlag.
            attackerText.text = attackFlag ? "P->E" : "E->P";

            // Fills att and def before anything can call Deploy.
            SetActor();

            // Application.dataPath gives the project's Assets folder in the editor, so the scan
            // targets Assets/StreamingBundles/fx there.
            var dir = new DirectoryInfo(Application.dataPath + "/StreamingBundles/fx");

            // Searches all subfolders; each path found is later turned into a load key by Init.
            fxFiles = dir.GetFiles("*.prefab", SearchOption.AllDirectories);   // ファイルコール
            fxDirectorys = dir.GetDirectories("*", SearchOption.AllDirectories);   // ファイルコール

            // With auto-load off, loading starts only when Deploy is first pressed.
            if (isFxAuotLoad)
            {
                StartCoroutine(Init());
            }
        }

        /// <summary>
        /// Right-click release ends the hidden-UI state that Deploy starts, but only when hide is
        /// on and an effect has been deployed.
        /// </summary>
        private void Update()
        {
            if (hide && isFxPlaying && Input.GetMouseButtonUp(1))
            {
                // Restores the panels that Deploy hid with PanelHideAll.
                panelCtrl.PanelShowAll();
                isFxPlaying = false;
            }
        }

        /// <summary>
        /// Resets the motion of each active enemy object to its normal state; inactive objects are
        /// left alone.
        /// </summary>
        private void UnitInit()
        {
            foreach (GameObject o in enemyObjectList)
            {
                if (o.activeSelf) { o.GetComponent<UnitMotionControl>().Normal(); }
            }
        }

        #endregion

        #region Button Events

        /// <summary>
        /// pingボタン
        /// </summary>
        public void Ping()
        {
        }

        /// <summary>
        /// クリップボードボタンのイベント
        /// </summary>
        public void ToClipBoard()
        {
            // effects holds the current effect name, or the load progress text while Init runs, so
            // that is what gets copied.
            if (!effects.text.IsEmpty()) GUIUtility.systemCopyBuffer = effects.text;
        }

        #endregion


        #region Select in the Particle Object

        /// <summary>
        /// ラベルテキストの更新
        /// </summary>
        /// <param name="sw">増減</param>
        public void Select(bool sw)
        {
            // Steps the legacy Skills index with wraparound. For example, with 5 skills and id 4,
            // increment gives 5, which wraps to 0; with id 0, decrement gives -1, which wraps to
            // 4.
            if (sw) id++;
            else id--;

            if (id >= Skills.Length) id = 0;
            if (id < 0) id = Skills.Length - 1;

            // Displays the name from the legacy Skills array, not from particleObject.
            effects.text = Skills[id].name;

        }

        /// <summary>
        /// プレハブをカテゴリごと絞り込んでドロップダウンに表示する
        /// </summary>
        /// <param name="r">タグ配列の対象</param>
        public void GetParticleSelect(int r)
        {
            // Clears the effect list and resets the selection (no), the index map (numbers) and
            // the saved scroll position before refiltering.
            particleSelecter.GetComponent<Dropdown>().options.Clear();
            no = 0;
            numbers.Clear();
            contentPos = Vector3.zero;

            // Running option counter used only for the three-digit prefix of each label.
            var c = 0;

            // Prefabs without a ParticleSetter are skipped here, so they never appear, not even
            // under the numeric range tags.
            for (var i = 0; i < particleObject.Count; i++)
            {
                var ps = particleObject[i].GetComponent<ParticleSetter>();

                if (ps)
                {
                    // The label enum is cast to int to look up its display text, which is compared
                    // with the chosen tag.
                    var l = (int)particleObject[i].GetComponent<ParticleSetter>().lavel;

                    // Matches when the prefab's label text equals the tag, or for every prefab
                    // when the tag is "全部".
                    if (ParticleSetter.lavelText[l] == tags[r] || tags[r] == "全部")
                    {
                        // Label form is count then particleObject index, e.g. c = 3, i = 512 gives
                        // "003.[0512] name".
                        var op = new Dropdown.OptionData(
                            $"{c++:000}.[{i:0000}] {particleObject[i].name}");
                        particleSelecter.options.Add(op);
                        numbers.Add(i);
                    }

                    // && binds tighter than ||, so each line pairs one range tag with its index
                    // range. For example, "501-1000" admits i from 501 to 1000, and "1001-Max"
                    // admits everything from 1001 to the end of the list.
                    if (tags[r] == "0-500" && i > -1 && i < 501 ||
                        tags[r] == "501-1000" && i > 500 && i < 1001 ||
                        tags[r] == "1001-Max" && i > 1000 && i < particleObject.Count)
                    {
                        var op = new Dropdown.OptionData(
                            $"{c++:000}.[{i:0000}] {particleObject[i].name}");
                        particleSelecter.options.Add(op);
                        numbers.Add(i);
                    }
                }
            }

            // Updates the caption so it shows the rebuilt options.
            particleSelecter.RefreshShownValue();

            // The first build, which comes from Init, keeps the current selection and sets no
            // reset flag.
            if (first)
            {
                first = false;
            }
            else
            {
                // Dropdown.value fires onValueChanged only when the value changes, so reset is set
                // only when moving back to 0. OnValueChanged then consumes the flag instead of
                // auto-deploying.
                if (particleSelecter.value > 0)
                {
                    reset = true;
                    particleSelecter.value = 0;
                }
            }

            Debug.Log("[no:" + no + "] numbers.Count=" + numbers.Count);
            // numbers[no] needs at least one matching prefab for the chosen tag.
            Debug.Log("numbers[no:" + no + "]=" + numbers[no]);

            // no is 0 here, so the label shows the first filtered effect.
            effects.text = particleObject[numbers[no]].name;
        }

        /// <summary>
        /// ドロップダウンのクリックと位置情報の取得
        /// ドロップダウンのクリック操作を擬似的にイベントシステムに送っている。
        /// </summary>
        public void CallBackClick()
        {
            // Builds a synthetic left-button pointer event for the current EventSystem.
            var ped = new UnityEngine.EventSystems.PointerEventData(
                UnityEngine.EventSystems.EventSystem.current)
            {
                // 左クリックの情報をセットする
                button = UnityEngine.EventSystems.PointerEventData.InputButton.Left,
            };

            // ドロップダウンに対して左クリックしたことを送っている。
            UnityEngine.EventSystems.ExecuteEvents.Execute(
                particleSelecter.gameObject,
                ped,
                UnityEngine.EventSystems.ExecuteEvents.pointerClickHandler);

            // 開いたリストの位置を復元する
            StartCoroutine("ChangePosition");
        }

        /// <summary>
        /// ドロップダウンの位置情報を取得しているのです。
        /// </summary>
        /// <returns></returns>
        public IEnumerator ChangePosition()
        {
            // Polls once per frame until the dropdown has built its list child, then sets that
            // child's y position to contentPos and stops. This brings back the scroll position
            // saved by OnValueChanged.
            while (true)
            {
                // The assignment stores the found child in content, which OnValueChanged later
                // reads to save the scroll position.
                if ((content = particleSelecter.gameObject.transform.Find("Dropdown List/Viewport/Content")) != null)
                {
                    content.localPosition = new Vector3(content.localPosition.x, contentPos.y, content.localPosition.z);
                    yield break;
                }

                // Waits one frame before looking again.
                yield return 0;
            }
        }

        /// <summary>
        /// ドロップダウンの対象を選択したとき
        /// </summary>
        /// <param name="r">選ばれたやつ</param>
        public void OnValueChanged(int r)
        {
            // r is the option index in the filtered list; numbers converts it into a
            // particleObject index.
            no = r;

            Debug.Log("FX番号："
                + numbers[no]
                + " auto="
                + auto
                + " reset="
                + reset);

            effects.text = particleObject[numbers[no]].name;

            // The else belongs to the inner if. With auto on, a pending reset is consumed once
            // with no playback; otherwise the effect deploys. With auto off, nothing plays.
            if (auto) if (reset) { reset = !reset; }
                else Deploy();

            // content stays null until the list has been opened through CallBackClick once, so no
            // scroll position is saved before then.
            if (content) contentPos = content.localPosition;

        }

        /// <summary>
        /// Init
        /// </summary>
        /// <returns>IEnumerator</returns>
        public IEnumerator Init()
        {
            // Deploy stays disabled until loading and dropdown setup finish at the end of this
            // coroutine.
            deploy.interactable = false;     // 展開ボタンを無効化しておいて

            // ドロップダウンを初期化
            particleObject.Clear();

            // Logs the prefab count found by Start.
            Debug.Log("fxFiles.Length=" + fxFiles.Length);

            for (var i = 0; i < fxFiles.Length; i++)
            {
                // Cuts the full path at the first "fx", normalizes separators and drops the
                // extension. For example, "...\StreamingBundles\fx\hit\a.prefab" becomes
                // "fx/hit/a".
                var path = fxFiles[i].ToString()
                    .Substring(fxFiles[i].ToString()
                    .IndexOf("fx"))
                    .Replace("\\", "/")
                    .Replace(".prefab", string.Empty);

                // Replaces slashes with "@" to form the key passed to AssetLoad, e.g. "fx@hit@a".
                var co = CoreSystem.AssetLoad.Load<GameObject>(path.Replace("/", "@"));

                // Yields after every load so loading is spread over frames and the progress text
                // can update.
                yield return null;

                // Failed loads are logged and left out, so particleObject indices can drift from
                // fxFiles indices.
                if (!co) Debug.LogError("Null Object：" + path);
                else particleObject.Add(co);

                // Shows progress as loaded/found, e.g. "37/120".
                effects.text = $"{particleObject.Count}/{fxFiles.Length}";

                yield return null;
            }

            // ドロップダウンを初期化
            categorySelecter.GetComponent<Dropdown>().options.Clear();

            // Adds one category per distinct label text, in first-seen order, and appends the same
            // text to tags, so category option r corresponds to tags[r].
            for (var i = 0; i < particleObject.Count; i++)
            {
                // Skips empty entries without aborting the scan.
                if (!particleObject[i]) { Debug.Log("GameObjectがないの。"); continue; }

                var ps = particleObject[i].GetComponent<ParticleSetter>();

                if (ps)
                {
                    var type = (int)particleObject[i].GetComponent<ParticleSetter>().lavel;

                    // options.Find returns null when no option has this text yet, which is what
                    // keeps the categories unique.
                    if (categorySelecter.GetComponent<Dropdown>().options.Find(a => a.text == ParticleSetter.lavelText[type]) == null)
                    {
                        var dp = new Dropdown.OptionData(ParticleSetter.lavelText[type]);
                        categorySelecter.GetComponent<Dropdown>().options.Add(dp);
                        tags.Add(ParticleSetter.lavelText[type]);

                        yield return null;
                    }
                }
                else
                {
                    Debug.Log($"{particleObject[i].name} に<ParticleSetter>がないの。");
                    yield return null;
                }
            }           

            // Appends four fixed filters after the label categories; GetParticleSelect gives these
            // exact strings special handling.
            var all = new Dropdown.OptionData("全部");
            categorySelecter.GetComponent<Dropdown>().options.Add(all);
            tags.Add("全部");

            var num = new Dropdown.OptionData("0-500");
            categorySelecter.GetComponent<Dropdown>().options.Add(num);
            tags.Add("0-500");

            num = new Dropdown.OptionData("501-1000");
            categorySelecter.GetComponent<Dropdown>().options.Add(num);
            tags.Add("501-1000");

            num = new Dropdown.OptionData("1001-Max");
            categorySelecter.GetComponent<Dropdown>().options.Add(num);
            tags.Add("1001-Max");

            categorySelecter.GetComponent<Dropdown>().RefreshShownValue();

            // Only the first Init fills the effect list, using category 0.
            if (isFirst)
            {
                GetParticleSelect(0);
                isFirst = !isFirst;
            }

            // ドロップダウンを初期化
            dropdown2.GetComponent<Dropdown>().options.Clear();

            // 攻撃回数ドロップダウンの初期化
            for (int i = 1; i < maxAttack + 1; i++)
            {
                var dp = new Dropdown.OptionData(i + "回");
                dropdown2.GetComponent<Dropdown>().options.Add(dp);
            }

            categorySelecter.GetComponent<Dropdown>().RefreshShownValue();

            // Sets up the camera through the view before the test panel is shown.
            view.CameraControlX();

            // From now on Deploy plays effects instead of starting the load.
            fxTestMode = true;
            fxTestPanel.SetActive(true);
            deploy.interactable = true;
            clip.interactable = true;
            ping.interactable = true;
        }

        /// <summary>
        /// 自動再生チェックボックスと連動
        /// </summary>
        /// <param name="b">チェックボックスのオン・オフ</param>
        public void Auto(bool b)
        {
            // Reads the toggle itself; the parameter b is not used.
            auto = fxAutoLoad.isOn;
        }

        /// <summary>
        /// UI非表示チェックボックスと連動
        /// </summary>
        /// <param name="b">チェックボックスのオン・オフ</param>
        public void Hide(bool b)
        {
            // Like Auto, reads the toggle rather than b.
            hide = playToHide.isOn;
        }

        /// <summary>
        /// 行動側は誰か
        /// </summary>
        private void SetActor()
        {
            // Rebuilt on every call so a side change or a new enemyTarget takes effect.
            def.Clear();

            if (attackFlag)
            {
                // Player side attacks: the player beacon is the attacker and every enemy object is
                // a candidate; SetAttack filters them by activeSelf.
                att = playerBeacon;
                def.AddRange(enemyObjectList);
            }
            else
            {
                // Enemy side attacks: the selected enemy is the attacker, and player defenders
                // come from the panelCanvas entries after the first.
                att = enemyObjectList[enemyTarget];
                def.Add(playerBeacon);

                defPlayerUnit.Clear();
                defPlayerUnit.AddRange(panelCanvas);
                defPlayerUnit.RemoveAt(0);
            }
        }

        /// <summary>
        /// 攻撃する側
        /// </summary>
        public void ActorChoice()
        {
            // Flips the side and relabels; SetActor rebuilds the attacker and the defender
            // candidates to match.
            attackFlag = !attackFlag;

            attackerText.text = attackFlag ? "P->E" : "E->P";

            SetActor();
        }

        /// <summary>
        /// The stored value decides whether ViewDamage adds an attribute plate, and which icon it
        /// uses.
        /// </summary>
        public void OnAttributeChanged()
        {
            attribute = dropdown3.value;
        }

        /// <summary>
        /// Stored for SetAttack's target mode switch.
        /// </summary>
        public void OnTargetChanged()
        {
            target = dropdown1.value;
        }

        /// <summary>
        /// Stored as count - 1; SetAttack runs number + 1 rounds.
        /// </summary>
        public void OnNumberChanged()
        {
            number = dropdown2.value;
        }

        /// <summary>
        /// エフェクト再生直前の処理
        /// </summary>
        private void SetAttack()
        {
            // 攻撃側を決定
            attacker = att;
            // A fresh list each time, so earlier deployments never leak targets.
            defender = new List<GameObject>();

            // 攻撃回数分繰り返す
            for (var n = 0; n < number + 1; n++)
            {
                var ldef = new List<GameObject>();

                // 攻撃対象を取得

                if (attackFlag)
                {
                    // Random mode needs at least one active defender, because Random.Range(0, 0)
                    // returns 0 and ldef[0] would be read.
                    foreach (var d in def) { if (d.activeSelf) ldef.Add(d); }

                    switch (target)
                    {
                        // Uses the selected enemy by index whether or not it is active.
                        case 0: defender.Add(def[enemyTarget]); break;
                        case 1: defender.AddRange(ldef); break;
                        case 2: defender.Add(ldef[Random.Range(0, ldef.Count)]); break;
                    }
                }
                else
                {
                    // While no active unit has been seen yet, each inactive one advances
                    // playerTarget, wrapping to 0 when it reaches the list count. For example,
                    // with playerTarget 0 and units [inactive, active], it becomes 1.
                    foreach (var d in defPlayerUnit)
                    {
                        if (d.activeSelf) ldef.Add(d);
                        else if (ldef.Count == 0)
                        {
                            // 死んでいた場合
                            playerTarget++;

                            // 最大キャラ数を超えたら最初に戻す
                            if (defPlayerUnit.Count == playerTarget) playerTarget = 0;
                        }
                    }

                    switch (target)
                    {
                        // These entries are panelCanvas objects, and the play coroutines read
                        // UnitMotionControl from each defender, so each one needs that component.
                        case 0: defender.Add(defPlayerUnit[playerTarget]); break;
                        case 1: defender.AddRange(ldef); break;
                        case 2: defender.Add(ldef[Random.Range(0, ldef.Count)]); break;
                    }
                }
            }
        }

        /// <summary>
        /// FX再生コントロールのトップです（手動切り替え）
        /// </summary>
        public void Deploy()
        {
            // The first press only starts loading and hides the battle command UI; the next press
            // after Init finishes plays an effect.
            if (!fxTestMode)
            {
                view.HideSpriteEnemyTarget();

                // FXロード開始
                effects.text = "Now loading FX Prefab.";
                StartCoroutine(Init());

                // パネル非表示、生成
                ui.SetupCommonCommand();

                debugPanel.SetActive(false);
                commandAreas.SetActive(false);

                foreach (var o in commandImage) { o.SetActive(false); }

                return;
            }

            // Lets Update's right-click handler restore the panels.
            isFxPlaying = true;

            if (hide) { panelCtrl.PanelHideAll(); }

            // Re-reads the sides so the latest enemyTarget selection is used.
            SetActor();

            if (id >= Skills.Length || id < 0) id = 0;

            // ParticleSetter is read from the loaded prefab itself, not from an instance, and
            // CreateSpawn is called on it before any instance exists.
            var action = particleObject[numbers[no]].GetComponent<ParticleSetter>();

            action.CreateSpawn();

            // Every listed label first builds the defender list and then starts its coroutine; any
            // other label plays nothing, though the panels remain hidden.
            switch (action.lavel)
            {
                case ParticleSetter.Lavel.Shot:         SetAttack(); StartCoroutine(Shot(particleObject[numbers[no]], attacker, defender)); break;
                case ParticleSetter.Lavel.Direction:    SetAttack(); StartCoroutine(Direction(particleObject[numbers[no]], attacker, defender)); break;
                case ParticleSetter.Lavel.Laser:        SetAttack(); StartCoroutine(Laser(particleObject[numbers[no]], attacker, defender)); break;
                case ParticleSetter.Lavel.Emission:     SetAttack(); StartCoroutine(Emission(particleObject[numbers[no]], attacker, defender)); break;
                case ParticleSetter.Lavel.Slash:        SetAttack(); StartCoroutine(Slash(particleObject[numbers[no]], attacker, defender)); break;
                case ParticleSetter.Lavel.Bomb:         SetAttack(); StartCoroutine(Bomb(particleObject[numbers[no]], attacker, defender)); break;
                case ParticleSetter.Lavel.Aura:         SetAttack(); StartCoroutine(Aura(particleObject[numbers[no]], attacker, defender)); break;
                case ParticleSetter.Lavel.Hits:         SetAttack(); StartCoroutine(Hits(particleObject[numbers[no]], attacker, defender)); break;
                case ParticleSetter.Lavel.Misc:         SetAttack(); StartCoroutine(Misc(particleObject[numbers[no]], attacker, defender)); break;
            }
        }

        /// <summary>
        /// ShotAction
        /// </summary>
        /// <param name="skill"></param>
        /// <param name="A"></param>
        /// <param name="D"></param>
        /// <returns></returns>
        private IEnumerator Shot(GameObject skill, GameObject A, List<GameObject> D)
        {
            // Logs the effect name, the attacker and the defender names joined with "/".
            Debug.Log("弾道：" + skill.name + " A:" + A.name + " D:" + string.Join("/", D.ConvertAll(a => a.name).ToArray()));

            // One projectile per defender entry, each spawned at the attacker's guide beacon
            // chosen by shotPos and parented to the attacker.
            for (var i = 0; i < D.Count; i++)
            {
                var pos = A.GetComponent<UnitMotionControl>().guideBeacons[(int)skill.GetComponent<ParticleSetter>().shotPos].transform.position;
                var sk = Instantiate(skill, pos, skill.transform.rotation);
                sk.transform.SetParent(A.transform);

                // Sorting order uses the defender's unit number when the player attacks, and the
                // attacker's when the enemy attacks.
                if (attackFlag) EffectData.SetSortingOrder(D[i].GetComponent<UnitMotionControl>().no, sk);
                else EffectData.SetSortingOrder(A.GetComponent<UnitMotionControl>().no, sk);

                var ps = sk.GetComponent<ParticleSetter>();

                ps.SetObjectPosison(A, D[i]);
                ps.PlayShot(pp);

                // Realtime wait, so the gap between shots ignores Time.timeScale.
                yield return new WaitForSecondsRealtime(ps.attackDelay);
            }
        }

        /// <summary>
        /// DirectionAction
        /// </summary>
        /// <param name="skill"></param>
        /// <param name="A"></param>
        /// <param name="D"></param>
        /// <returns></returns>
        private IEnumerator Direction(GameObject skill, GameObject A, List<GameObject> D)
        {
            Debug.Log("Direction(" + skill.name + ")");

            for (var i = 0; i < D.Count; i++)
            {
                Vector3 pos;

                // The spawn point always starts at guide beacon 1. Wall orbits push it forward by
                // wallDistance, negated when the enemy side attacks, and sideways by wallOffset.
                if (skill.GetComponent<ParticleSetter>().orbit == ParticleSetter.Orbit.wall)
                {
                    var ps = skill.GetComponent<ParticleSetter>();

                    var distance = !attackFlag ? -ps.wallDistance : ps.wallDistance;

                    pos = A.GetComponent<UnitMotionControl>().guideBeacons[1].transform.position
                        + A.transform.forward * distance
                        + A.transform.right * ps.wallOffset;
                }
                else
                {
                    pos = A.GetComponent<UnitMotionControl>().guideBeacons[1].transform.position;
                }

                var sk = Instantiate(skill, pos, skill.transform.rotation);
                sk.transform.SetParent(A.transform);

                if (attackFlag) EffectData.SetSortingOrder(D[i].GetComponent<UnitMotionControl>().no, sk);

                var ps2 = sk.GetComponent<ParticleSetter>();

                ps2.SetObjectPosison(A, D[i]);
                ps2.PlayDirection(pp);

                // Map orbit effects play once for the whole defender list.
                if (ps2.orbit == ParticleSetter.Orbit.map) yield break;

                yield return new WaitForSecondsRealtime(ps2.attackDelay);
            }
        }

        /// <summary>
        /// LaserAction
        /// </summary>
        /// <param name="skill"></param>
        /// <param name="A"></param>
        /// <param name="D"></param>
        /// <returns></returns>
        private IEnumerator Laser(GameObject skill, GameObject A, List<GameObject> D)
        {
            Debug.Log("Laser(" + skill.name + ")");

            // A single instance covers every defender; it is aimed at D[0] and told the defender
            // count.
            var pos = A.GetComponent<UnitMotionControl>().guideBeacons[(int)skill.GetComponent<ParticleSetter>().shotPos].transform.position;
            var sk = Instantiate(skill, pos, skill.transform.rotation);
            sk.transform.SetParent(A.transform);

            if (attackFlag) EffectData.SetSortingOrder(D[0].GetComponent<UnitMotionControl>().no, sk);

            var ps = sk.GetComponent<ParticleSetter>();

            // The laser is told which side fired.
            ps.attSide = attackFlag;
            ps.SetObjectPosison(A, D[0]);
            ps.PlayLaser(D.Count, pp);

            yield break;
        }

        /// <summary>
        /// EmissionAction
        /// </summary>
        /// <param name="skill"></param>
        /// <param name="A"></param>
        /// <param name="D"></param>
        /// <returns></returns>
        private IEnumerator Emission(GameObject skill, GameObject A, List<GameObject> D)
        {
            Debug.Log("Emission(" + skill.name + ")");

            // Like Laser: one instance aimed at D[0]. No sorting order is set; the side flag is
            // passed to PlayEmission.
            var pos = A.GetComponent<UnitMotionControl>().guideBeacons[(int)skill.GetComponent<ParticleSetter>().shotPos].transform.position;
            var sk = Instantiate(skill, pos, skill.transform.rotation);
            sk.transform.SetParent(A.transform);

            var ps = sk.GetComponent<ParticleSetter>();

            ps.SetObjectPosison(A, D[0]);
            ps.PlayEmission(D.Count, attackFlag, pp);

            yield break;
        }

        /// <summary>
        /// SlashAction
        /// </summary>
        /// <param name="skill"></param>
        /// <param name="A"></param>
        /// <param name="D"></param>
        /// <returns></returns>
        private IEnumerator Slash(GameObject skill, GameObject A, List<GameObject> D)
        {
            for (var i = 0; i < D.Count; i++)
            {
                // Slashes spawn at each defender's own beacon and are parented to that defender,
                // so they follow it.
                var pos = D[i].GetComponent<UnitMotionControl>().guideBeacons[(int)skill.GetComponent<ParticleSetter>().beacon].transform.position;
                var sk = Instantiate(skill, pos, skill.transform.rotation);
                sk.transform.SetParent(D[i].transform);

                if (attackFlag) EffectData.SetSortingOrder(D[i].GetComponent<UnitMotionControl>().no, sk);

                var ps = sk.GetComponent<ParticleSetter>();

                ps.SetObjectPosison(A, D[i]);
                ps.PlaySlash(pp);

                yield return new WaitForSecondsRealtime(ps.attackDelay);
            }
        }

        /// <summary>
        /// BombAction
        /// </summary>
        /// <param name="skill"></param>
        /// <param name="A"></param>
        /// <param name="D"></param>
        /// <returns></returns>
        private IEnumerator Bomb(GameObject skill, GameObject A, List<GameObject> D)
        {
            Debug.Log("爆撃：" + skill.name + " A:" + A.name + " D:" + string.Join("/", D.ConvertAll(a => a.name).ToArray()));

            for (var i = 0; i < D.Count; i++)
            {
                // Spawned at the attacker's meteorPos beacon but parented to the defender; the
                // camera is passed so PlayBomb can use it.
                var pos = A.GetComponent<UnitMotionControl>().guideBeacons[(int)skill.GetComponent<ParticleSetter>().meteorPos].transform.position;
                var sk = Instantiate(skill, pos, skill.transform.rotation);
                sk.transform.SetParent(D[i].transform);

                if (attackFlag) EffectData.SetSortingOrder(D[i].GetComponent<UnitMotionControl>().no, sk);

                var ps = sk.GetComponent<ParticleSetter>();

                ps.SetObjectPosison(A, D[i]);
                ps.PlayBomb(camera, pp);

                yield return new WaitForSecondsRealtime(ps.attackDelay);
            }
        }

        /// <summary>
        /// AuraAction
        /// </summary>
        /// <param name="skill"></param>
        /// <param name="A"></param>
        /// <param name="D"></param>
        /// <returns></returns>
        private IEnumerator Aura(GameObject skill, GameObject A, List<GameObject> D)
        {
            Debug.Log("オーラ：" + skill.name + " A:" + A.name + " D:" + string.Join("/", D.ConvertAll(a => a.name).ToArray()));

            for (var i = 0; i < D.Count; i++)
            {
                // Spawned at the defender's auraPos beacon and parented to the attacker.
                var pos = D[i].GetComponent<UnitMotionControl>().guideBeacons[(int)skill.GetComponent<ParticleSetter>().auraPos].transform.position;
                var sk = Instantiate(skill, pos, skill.transform.rotation);
                sk.transform.SetParent(A.transform);

                var ps = sk.GetComponent<ParticleSetter>();

                if (attackFlag)
                {
                    // When the player attacks, the prefab's sortOrder chooses between the normal
                    // and the minus sorting order for the defender's unit number.
                    if (ps.sortOrder) EffectData.SetSortingOrder(D[i].GetComponent<UnitMotionControl>().no, sk);
                    else EffectData.SetSortingOrderMinus(D[i].GetComponent<UnitMotionControl>().no, sk);
                }

                ps.SetObjectPosison(A, D[i]);
                // The spawn sub-effect is placed at this component's own transform, not at the
                // defender.
                ps.CreateSubParticle(ParticleSetter.SubEffects.Spawn, transform.position, transform.rotation, false);
                ps.PlayAura(pp);

                yield return new WaitForSecondsRealtime(ps.attackDelay);
            }
        }

        /// <summary>
        /// HitsAction
        /// </summary>
        /// <param name="skill"></param>
        /// <param name="A"></param>
        /// <param name="D"></param>
        /// <returns></returns>
        private IEnumerator Hits(GameObject skill, GameObject A, List<GameObject> D)
        {
            Debug.Log("近接：" + skill.name + " A:" + A.name + " D:" + string.Join("/", D.ConvertAll(a => a.name).ToArray()));

            // Dで判定
            total = new List<int>() { 0, 0, 0, 0, 0 };
            count = new List<int>() { 0, 0, 0, 0, 0 };
            toflg = new List<bool>() { false, false, false, false, false };
            totalObje = new List<GameObject>() { null, null, null, null, null };
            totalview = new List<DamageView>() { null, null, null, null, null };

            // Canvas index for damage pops: stays 0 for player attacks and becomes the unit number
            // + 1 for enemy attacks.
            var parent = 0;

            for (var i = 0; i < D.Count; i++)
            {
                // Draws 0 to 9. Plates 1 and 3 swap in a special effect, and plates 0, 2 and 4 to
                // 9 play the chosen skill; ViewDamage also uses this value to scale the damage.
                var damagePlateNo = Random.Range(0, 10);

                var umc = D[i].GetComponent<UnitMotionControl>();

                var pos = D[i].GetComponent<UnitMotionControl>().guideBeacons[(int)skill.GetComponent<ParticleSetter>().beacon].transform.position;
                List<GameObject> dmlist = null;

                // Enemy defenders get enemy-style pops; player defenders get player-style pops and
                // their own canvas.
                if (attackFlag) { dmlist = enemyDamagePrefabs; }
                else { dmlist = playerDamagePrefabs; parent = umc.no + 1; }

                GameObject sk = null;
                ParticleSetter ps = null;

                switch (damagePlateNo)
                {
                    case 0:
                    case 2:
                    case 4:
                    default:
                        sk = Instantiate(skill, pos, skill.transform.rotation, A.transform);

                        ps = sk.GetComponent<ParticleSetter>();

                        if (attackFlag) EffectData.SetSortingOrder(umc.no, sk);

                        // Player-side defenders also get their shake dummy and the camera.
                        if (attackFlag) { ps.SetObjectPosison(A, D[i]); }
                        else { ps.SetObjectPosison(A, D[i], defPlayershake[umc.no]); ps.SetCamera(camera); }

                        ps.PlayHits(pp);
                        break;
                    case 3:
                        // Special effects spawn at guide beacon 0 rather than the skill's chosen
                        // beacon.
                        pos = D[i].GetComponent<UnitMotionControl>().guideBeacons[0].transform.position;
                        sk = Instantiate(specialEffects[0], pos, specialEffects[1].transform.rotation, A.transform);

                        ps = sk.GetComponent<ParticleSetter>();

                        if (attackFlag) EffectData.SetSortingOrder(umc.no, sk);

                        if (attackFlag) { ps.SetObjectPosison(A, D[i]); }
                        else { ps.SetObjectPosison(A, D[i], defPlayershake[umc.no]); ps.SetCamera(camera); }

                        ps.PlayHits(pp);
                        break;
                    case 1:
                        pos = D[i].GetComponent<UnitMotionControl>().guideBeacons[0].transform.position;
                        sk = Instantiate(specialEffects[1], pos, specialEffects[1].transform.rotation, A.transform);
                        ps = sk.GetComponent<ParticleSetter>();

                        if (attackFlag) EffectData.SetSortingOrder(umc.no, sk);

                        if (attackFlag) { ps.SetObjectPosison(A, D[i]); }
                        else { ps.SetObjectPosison(A, D[i], defPlayershake[umc.no]); ps.SetCamera(camera); }

                        ps.PlayHits(pp);
                        break;
                }

                // Scaled-time wait, unlike the realtime waits, so the damage pop lines up with the
                // hit shake.
                yield return new WaitForSeconds(ps.shakeDelay);

                // The return value is not used here.
                ViewDamage(umc, dmlist, parent, damagePlateNo);

                // Falls back to a 0.1 s gap when no ParticleSetter instance is present.
                if (ps.IsNull()) { yield return new WaitForSecondsRealtime(0.1f); }
                else { yield return new WaitForSecondsRealtime(ps.attackDelay); }
            }
        }

        /// <summary>
        /// MiscAction
        /// </summary>
        /// <param name="skill"></param>
        /// <param name="A"></param>
        /// <param name="D"></param>
        /// <returns></returns>
        private IEnumerator Misc(GameObject skill, GameObject A, List<GameObject> D)
        {
            // Logs the fade type with the names; playback then follows Aura's steps, apart from
            // the sorting rule.
            Debug.Log("その他汎用(fadeType:" + skill.GetComponent<ParticleSetter>().fadeType + ")：" + skill.name + " A:" + A.name + " D:" + string.Join("/", D.ConvertAll(a => a.name).ToArray()));

            for (var i = 0; i < D.Count; i++)
            {
                var pos = D[i].GetComponent<UnitMotionControl>().guideBeacons[(int)skill.GetComponent<ParticleSetter>().auraPos].transform.position;
                var sk = Instantiate(skill, pos, skill.transform.rotation);
                sk.transform.SetParent(A.transform);

                var ps = sk.GetComponent<ParticleSetter>();

                if (attackFlag) EffectData.SetSortingOrder(D[i].GetComponent<UnitMotionControl>().no, sk);

                ps.SetObjectPosison(A, D[i]);
                ps.CreateSubParticle(ParticleSetter.SubEffects.Spawn, transform.position, transform.rotation, false);
                ps.PlayAura(pp);

                yield return new WaitForSecondsRealtime(ps.attackDelay);
            }
        }

        /// <summary>
        /// ダメージポップ処理
        /// </summary>
        /// <returns></returns>
        private int ViewDamage(UnitMotionControl umc, List<GameObject> dmPrefab, int parent, int damagePlateNo)
        {
            // Prefab slot 0 is the main damage plate, 1 the attribute plate and 2 the total plate.
            var t = Instantiate(dmPrefab[0], panelCanvas[parent].transform);
            var plate = t.GetComponent<DamageView>();

            // Each term is 1 to 498 (the upper bound is exclusive), so the base is 2 to 996.
            var dm = Random.Range(1, 499) + Random.Range(1, 499);

            // ダメージプレートNoから担当焦点を変更
            switch (damagePlateNo)
            {
                // Plate 0 triples the damage, e.g. 400 becomes 1200; plates 5 to 9 keep the base.
                case 0: dm *= 3; break; // 絶大
                case 1: dm =  0; break; // 無効
                // Integer halving rounds down, e.g. 301 becomes 150.
                case 2: dm /= 2; break; // 激減
                case 3: dm =  0; break; // ---
                case 4: dm /= 2; break; // 軽減
            }

            if (damagePlateNo > -1 && damagePlateNo < 5) { plate.SetDamagePlate(plateImages[damagePlateNo], damagePlateNo); }

            // Channel 0 is the main damage; the attribute plate uses 4 and the total plate uses 5.
            plate.SetDamage(0, dm);

            // The total includes zero-damage hits.
            total[umc.no] += dm;

            // Enemy-side pops anchor to guide beacon 8 through the camera and canvas; player-side
            // pops use InitPlayer.
            if (attackFlag) plate.Init(umc.no, camera.GetComponent<Camera>(), panelCanvas[parent], umc.guideBeacons[8].transform, Vector2.zero, view, umc);
            else plate.InitPlayer(umc.no, view, umc);

            plate.Play(attackFlag);

            // Plate 1 does not count toward the combo; plate 3 counts even though its damage is 0.
            if (damagePlateNo != 1) { count[umc.no]++; }

            // The attribute plate appears when an attribute is selected and the plate is not 1. It
            // adds 2 to 196 extra damage and anchors at guide beacon 9.
            if (attribute > 0 && damagePlateNo != 1)
            {
                var z = Instantiate(dmPrefab[1], panelCanvas[parent].transform);
                var plate2 = z.GetComponent<DamageView>();
                var dm2 = Random.Range(1, 99) + Random.Range(1, 99);

                plate2.SetDamage(4, dm2);
                plate2.SetAttribute(attributeIcons[attribute]);
                total[umc.no] += dm2;

                if (attackFlag) plate2.Init(umc.no, camera.GetComponent<Camera>(), panelCanvas[parent], umc.guideBeacons[9].transform, Vector2.zero, view, umc);
                else plate2.InitPlayer(umc.no, view, umc);

                plate2.Play(attackFlag);
            }

            // Created once per unit per Hits run and then updated on each hit. For example, unit 2
            // takes 1200 plus 50 attribute damage, giving total 1250 and combo 1; a later plate-4
            // hit of 200 updates the same plate to 1450 and combo 2.
            if (count[umc.no] > 0)
            {
                if (!toflg[umc.no])
                {
                    totalObje[umc.no] = Instantiate(dmPrefab[2], panelCanvas[parent].transform);
                    totalview[umc.no] = totalObje[umc.no].GetComponent<DamageView>();

                    // The total plate anchors at guide beacon 10.
                    if (attackFlag) totalview[umc.no].Init(umc.no, camera.GetComponent<Camera>(), panelCanvas[parent], umc.guideBeacons[10].transform, Vector2.zero, view, umc);
                    else totalview[umc.no].InitPlayer(umc.no, view, umc);

                    toflg[umc.no] = true;
                }

                totalview[umc.no].SetDamage(5, total[umc.no]);
                totalview[umc.no].SetComb(count[umc.no]);
                totalview[umc.no].Play(attackFlag);
            }

            // Returns the selection index field no, not a damage value.
            return no;
        }

        #endregion


        #region Get of action targets

        /// <summary>
        /// 戦闘用テスト
        /// </summary>
        /// <param name="side">判定側</param>
        /// <returns></returns>
        private int GetTarget(int side)
        {
            // Draws slots 0 to 4 until the chosen side's division slot is non-null, so at least
            // one slot must be filled.
            while (true)
            {
                var target = UnityEngine.Random.Range(0, 5);

                // nullで無いとき

                if (!ctrl.calc.battleParty[side].division[target].IsNull())
                {
                    Debug.Log((side == 0 ? "自軍" : "敵軍") + "目標!! " + target + "番!");
                    return target;
                }
            }
        }

        /// <summary>
        /// 戦闘テスト用
        /// </summary>
        /// <param name="side"></param>
        /// <returns></returns>
        private List<int> GetTargetAll(int side)
        {
            // Collects the indices of the non-null division slots among the first five of the
            // given side.
            var find = new List<int>();

            for (var i = 0; i < 5; i++)
            {
                if (!ctrl.calc.battleParty[side].division[i].IsNull()) find.Add(i);
            }

            return find;
        }        

        #endregion


        #region 戦闘シーン用テスト生成子

        /// <summary>
        /// アクションタグの生成
        /// </summary>
        /// <param name="c">スキル名の連番</param>
        /// <param name="s">strike_checkが0か1か</param>
        /// <returns></returns>
        public List<ActionCode> CreateActionTagCode(int c, int s)
        {
            // The first code describes the attacker; each following code describes one hit on a
            // target.
            var codes = new List<ActionCode>();

            // 注目ユニット
            var hierarchy = s;

            // With skillType empty the switch takes its default branch, and r = 1 gives one entry
            // in pair.
            var skillType = string.Empty;
            var r = 1;
            var particle = string.Empty;

            // 単体攻撃
            var type = GetTarget(hierarchy);

            // ALLかRandomか設定から、判定
            var pair = new List<int>();

            // Targets always come from the opposite side: side 0 attacks side 1, and side 1
            // attacks side 0.
            if (skillType != null)
                switch (skillType)
                {
                    case "ALL":
                        // target全体に対し
                        for (var i = 0; i < r; i++)
                        {
                            pair.AddRange(GetTargetAll(hierarchy == 0 ? 1 : 0));
                        }
                        break;
                    case "Random":
                        // target個をランダム対象に対し
                        for (var i = 0; i < r; i++)
                        {
                            pair.Add(GetTarget(hierarchy == 0 ? 1 : 0));
                        }
                        break;
                    default:
                        // targetに対し
                        {
                            // The default branch repeats one drawn target r times.
                            var find = GetTarget(hierarchy == 0 ? 1 : 0);

                            for (var i = 0; i < r; i++)
                            {
                                pair.Add(find);
                            }
                            break;
                        }
                }

            var action = new ActionCode
            {
                side = hierarchy,
                hierarchy = 0,
                type = 0,
                active = true,
                local = type,
                name = "すごいスキルぽい何か：" + c.ToString("00"),
                color = UnityEngine.Random.Range(0, SkillAttackCutinControl.color.Count),
                face = "BtlCutinSmall_" + UnityEngine.Random.Range(0, 16).ToString("0000"),
            };

            // The bound is redrawn on every check, so the first panel is always added and a second
            // one only when the draw gives 2, for one or two panels in total.
            for (var i = 0; i < UnityEngine.Random.Range(1, 3); i++)
            {
                action.panels.Add("攻撃試験：" + i.ToString("00"));
            }

            particle = "52S_ElementalBall";
            action.particle = particle;
            action.target.AddRange(pair);

            // Marks the action as ranged when it has more than one target.
            if (pair.Count > 1) action.range = true;

            // ベースエフェクトの数をマスターデータから取得
            action.maxParticle = !particle.IsEmpty() ? pair.Count : 0;

            codes.Add(action);

            // サーバから届いたデータ形式で入れる
            var main = DataSetDef.SetInitialize(5, 0);

            var combo = DataSetDef.SetInitialize(5, 0);

            for (var i = 0; i < pair.Count; i++)
            {
                var sub = 0;
                var attr = 0;
                // Each hit's base is 20 to 198; one time in three it adds a sub value of 2 to 98
                // with an attribute from 1 to 5.
                var value = UnityEngine.Random.Range(10, 100) + UnityEngine.Random.Range(10, 100);

                if (UnityEngine.Random.Range(0, 3) == 0)
                {
                    sub = UnityEngine.Random.Range(1, 25) + UnityEngine.Random.Range(1, 75);
                    attr = UnityEngine.Random.Range(1, 6);
                }

                // main stores the running total including sub; the code's second main entry is
                // this hit's base value alone.
                main[pair[i]] += value + sub;
                combo[pair[i]]++;

                action = new ActionCode
                {
                    side = hierarchy == 0 ? 1 : 0,
                    hierarchy = 0,
                    type = 1,
                    active = true,
                    local = pair[i],
                    color = -1,
                    damageMode = "物理",
                    hit = i,
                    combo = combo[pair[i]],
                };

                // Each hit code points back to the attacker's slot.
                action.target.Add(type);
                action.main.Add(main[pair[i]].ToString());
                action.main.Add(value.ToString());

                if (sub > 0)
                {
                    action.sub.Add(sub.ToString());
                    action.attribute.Add(attr);
                }

                action.particle = "52S_Explode01";

                for (var j = 0; j < UnityEngine.Random.Range(1, 3); j++)
                {
                    action.panels.Add("防御試験：" + j.ToString("00"));
                }

                // ベースエフェクトの数をマスターデータから取得
                action.maxParticle = !particle.IsEmpty() ? pair.Count : 0;
                // One hit in three is marked "Death".
                action.life = UnityEngine.Random.Range(0, 3) != 0 ? string.Empty : "Death";

                codes.Add(action);
            }

            return codes;
        }

        /// <summary>
        /// ラウンド終了タグの生成
        /// </summary>
        /// <returns></returns>
        public List<ActionCode> CreateRoundEndTagCode()
        {
            var codes = new List<ActionCode>();

            // main is shared by both sides' loops, while combo is reset between them, so running
            // totals carry over across sides. For example, side 1 slot 0 takes 50, then side 0
            // slot 0 takes 30, giving main[0] = 80 with combo 1.
            var main = DataSetDef.SetInitialize(5, 0);

            var combo = DataSetDef.SetInitialize(5, 0);

            // One hit code per slot 0 to 4 on side 1, each targeting slot 0.
            for (var a = 0; a < 5; a++)
            {
                var value = UnityEngine.Random.Range(10, 100) + UnityEngine.Random.Range(10, 100);
                main[a] += value;
                combo[a]++;

                var action = new ActionCode
                {
                    side = 1,
                    hierarchy = 0,
                    type = 1,
                    active = true,
                    local = a,
                    color = -1,
                    damageMode = "物理",
                    hit = a,
                    combo = combo[a],
                };

                action.target.Add(0);
                action.main.Add(main[a].ToString());
                action.main.Add(value.ToString());
                action.particle = "52S_Explode01";
                action.maxParticle = 0;

                codes.Add(action);
            }

            combo = DataSetDef.SetInitialize(5, 0);

            // The same for side 0, using a fresh combo but the shared main.
            for (var a = 0; a < 5; a++)
            {
                var value = UnityEngine.Random.Range(10, 100) + UnityEngine.Random.Range(10, 100);
                main[a] += value;
                combo[a]++;

                var action = new ActionCode
                {
                    side = 0,
                    hierarchy = 0,
                    type = 1,
                    active = true,
                    local = a,
                    color = -1,
                    damageMode = "物理",
                    hit = a,
                    combo = combo[a],
                };

                action.target.Add(0);
                action.main.Add(main[a].ToString());
                action.main.Add(value.ToString());
                action.particle = "52S_Explode01";
                action.maxParticle = 0;

                codes.Add(action);
            }

            return codes;
        }

        /// <summary>
        /// Logs each living division's first-unit pre-damage and pre-recovery arrays from
        /// view.calc, skipping null or NONINDEX slots and reporting dead ones.
        /// </summary>
        public void ViewBattlePreSkill()
        {
            Debug.Log("---------------------ViewBattlePreSkill()");

            foreach (var battleParty in view.calc.battleParty)
            {
                for (var j = 0; j < battleParty.division.Count; j++)
                {
                    if (battleParty.division[j] == null || battleParty.division[j].index == DataSetDef.NONINDEX) continue;

                    if (battleParty.division[j].DEATH)
                    {
                        Debug.Log("[" + j + "]" + battleParty.division[j].unique + "  死亡中");
                        continue;
                    }

                    Debug.Log("[" + j + "]" + battleParty.division[j].unique);
                    // The separator repeats the name, so {5, 0} logs as "preDamage[0]5,
                    // preDamage[1]0".
                    Debug.Log("preDamage" + string.Join(", preDamage", battleParty.division[j].units[0].work.preDamage
                            .Select((value, index) => $"[{index}]{value}").ToArray()));
                    Debug.Log("preRecovery" + string.Join(", preRecovery", battleParty.division[j].units[0].work.preRecovery
                            .Select((value, index) => $"[{index}]{value}").ToArray()));

                    Debug.Log("preDamage[0] = " + battleParty.division[j].units[0].work.preDamage[0]);
                }
            }
        }

        /// <summary>
        /// Same traversal as ViewBattlePreSkill, for the postDamage1 and postRecovery1 arrays.
        /// </summary>
        public void ViewBattlePostSkill1()
        {
            Debug.Log("---------------------ViewBattlePostSkill1()");

            foreach (var battleParty in view.calc.battleParty)
            {
                for (var j = 0; j < battleParty.division.Count; j++)
                {
                    if (battleParty.division[j] == null || battleParty.division[j].index == DataSetDef.NONINDEX) continue;

                    if (battleParty.division[j].DEATH)
                    {
                        Debug.Log("[" + j + "]" + battleParty.division[j].unique + "  死亡中");
                        continue;
                    }

                    Debug.Log("[" + j + "]" + battleParty.division[j].unique);
                    Debug.Log("postDamage1" + string.Join(", postDamage1", battleParty.division[j].units[0].work.postDamage1
                        .Select((value, index) => $"[{index}]{value}").ToArray()));
                    Debug.Log("postRecovery1" + string.Join(", postRecovery1", battleParty.division[j].units[0].work.postRecovery1
                        .Select((value, index) => $"[{index}]{value}").ToArray()));

                    Debug.Log("postDamage1[0] = " + battleParty.division[j].units[0].work.postDamage1[0]);
                }
            }
        }

        /// <summary>
        /// Same traversal for the postDamage2 and postRecovery2 arrays.
        /// </summary>
        public void ViewBattlePostSkill2()
        {
            Debug.Log("---------------------ViewBattlePostSkill2()");

            foreach (var battleParty in view.calc.battleParty)
            {
                for (var j = 0; j < battleParty.division.Count; j++)
                {
                    if (battleParty.division[j] == null || battleParty.division[j].index == DataSetDef.NONINDEX) continue;

                    if (battleParty.division[j].DEATH)
                    {
                        Debug.Log("[" + j + "]" + battleParty.division[j].unique + "  死亡中");
                        continue;
                    }

                    Debug.Log("[" + j + "]" + battleParty.division[j].unique);
                    Debug.Log("postDamage2" + string.Join(", postDamage2", battleParty.division[j].units[0].work.postDamage2
                        .Select((value, index) => $"[{index}]{value}").ToArray()));
                    Debug.Log("postRecovery2" + string.Join(", postRecovery2", battleParty.division[j].units[0].work.postRecovery2
                        .Select((value, index) => $"[{index}]{value}").ToArray()));

                    Debug.Log("postDamage2[0] = " + battleParty.division[j].units[0].work.postDamage2[0]);
                }
            }
        }

        #endregion
    }
}
