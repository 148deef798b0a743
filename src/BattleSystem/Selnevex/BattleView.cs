/*
 * Plays the visual side of a battle from string cue tags. OnExecCue switches on each tag array's
 * first entry, decodes the rest into a code object and starts the matching coroutine. Those
 * coroutines load the stage and asset bundles, build unit sprites and status panels, animate
 * attacks and guards, and show plates, cut-ins, battle scripts and fades. They coordinate through
 * shared state rather than by calling one another: isMove counts running tweens, isAction counts
 * running Attack and Guard coroutines, hierarchy holds per-level counts, and setup flags such as
 * isReadEnemy and isCreateStage are polled by later coroutines. Battle options are read straight
 * from _optoinData.battleOption through properties.
 */
using BattleSystem;
using CoreSystem;
using CoreSystem.SoundManager;
using DataSet;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// Inherits ViewCueBase, which supplies the OnExecCue, SetInitialize and DrawUpdate overrides,
    /// StartCoroutineSynchronized, UpdateCall, IsShow, isStandBy and the _userData and _optoinData
    /// members used below.
    /// </summary>
    public class BattleView : ViewCueBase
    {
        [SerializeField]
        private UiHandler uiHandler = null;

        [SerializeField]
        private StageLoader stageLoader = null;

        [SerializeField]
        private GameObject waitCanvas = null;

        [SerializeField]
        private ParticlePlayer particlePlayer = null;

        public ParticlePlayer pp
        {
            get
            {
                return particlePlayer;
            }
        }

        [SerializeField]
        private BattleControl ctrl = null;

        public BattleControl btlCtrl
        {
            get
            {
                return ctrl;
            }
        }

        [SerializeField]
        BattleCalc battleCalc = null;

        public BattleCalc calc
        {
            get
            {
                return battleCalc;
            }
        }

        [SerializeField]
        BattleExec battleExec = null;

        public BattleExec exec
        {
            get
            {
                return battleExec;
            }
        }

        [SerializeField]
        private BattleResultControl result = null;

        public BattleResultControl viewResult
        {
            get
            {
                return result;
            }
        }

        [SerializeField]
        private GameObject fadePanel = null;

        [SerializeField]
        private GameObject cameraObject = null;

        [SerializeField]
        private GameObject mainCamera = null;

        [SerializeField]
        private GameObject statusCamera = null;

        /// <summary>
        /// Fetches the Camera component from mainCamera on every read. The Recovery motions in
        /// Attack and Guard receive this camera.
        /// </summary>
        public UnityEngine.Camera camera
        {
            get
            {
                return mainCamera.GetComponent<UnityEngine.Camera>();
            }
        }

        [SerializeField]
        InformationScroll Explanation = null;

        [SerializeField]
        List<GameObject> unitSpriteEnemy = null;

        [SerializeField]
        List<GameObject> unitSpritePlayer = null;

        [SerializeField]
        List<GameObject> statusParent = null;

        [SerializeField]
        List<StatusControl> statusCtrlPlayer = null;

        [SerializeField]
        List<StatusControl> statusCtrlEnemy = null;

        /// <summary>
        /// Holds which enemy slot is targeted. MakeStatus and UpdateStatus write target and call
        /// SetTargetMark, and the parameterless ShowSpriteEnemyTarget reads target back.
        /// </summary>
        public EnemyStatusGroupControl statusGroupCtrlEnemy = null;

        [SerializeField]
        private GameObject battleScript = null;

        [SerializeField]
        private List<SpecialGaugeControl> spGauges = null;

        public List<SpecialGaugeControl> specialGauges
        {
            get
            {
                return spGauges;
            }
        }

        [SerializeField]
        private SkillAttackCutinControl skillCutinCtrl = null;

        [SerializeField]
        private AssaultChainControl assaultChainCtrl = null;

        /// <summary>
        /// Plate panel that ShowWarfarePlate and ShowResultPlate slide along X; WarfarePanleText
        /// supplies its caption.
        /// </summary>
        [SerializeField]
        GameObject WarfarePanle = null;

        [SerializeField]
        TMPro.TextMeshProUGUI WarfarePanleText = null;

        [SerializeField]
        private List<Sprite> warfarePanleImages = null;

        [SerializeField]
        private List<GameObject> selfExplosion = null;

        [SerializeField]
        GameObject panelParent = null;

        /// <summary>
        /// When tipView is set, OnActiveWaitModal deletes the board held here and clears both
        /// fields, so an open tip never survives into the wait modal.
        /// </summary>
        [HideInInspector]
        public GameObject tipObject = null;

        public bool tipView = false;

        [SerializeField]
        GameObject virtualPlayerBeacon = null;

        [SerializeField]
        GameObject targetMark = null;

        [SerializeField]
        GameObject targetMarkCanvas = null;

        /// <summary>
        /// MakeSprite indexes this list by SpriteCode.size, so every size a sprite cue can carry
        /// needs an entry here.
        /// </summary>
        public List<Sprite> SpriteShadowList = null;

        /// <summary>
        /// SetCmaeraLight indexes this list by RegisterCode.sky whenever sky is not -1.
        /// </summary>
        public List<Material> skyboxs = null;

        List<Vector3> statusPosion = null;

        /// <summary>
        /// Created once and reused. Each "result" cue decodes into this same instance before
        /// ShowResult hands it to the result control.
        /// </summary>
        private ResultCode resultCode = new ResultCode();

        /// <summary>
        /// Replaced on every "register" cue. CameraControlX() and ShowSpriteEnemyTarget read its
        /// camera index, so a register cue must come before either is used.
        /// </summary>
        private RegisterCode registerCode = null;

        private List<ActionCode> actionCode = null;

        private List<AssaultCutinCode> cutinCode = null;

        /// <summary>
        /// BattleInit sets this as its last step, after the stage, camera, sounds and fade are
        /// done. MakeSprite holds each enemy's Spawn until then.
        /// </summary>
        [HideInInspector]
        public bool isCreateStage = false;

        /// <summary>
        /// BattleInit sets this once every enemy image and cut-in bundle in enemyCache has been
        /// mounted. MakeSprite loads no enemy sprite before then.
        /// </summary>
        [HideInInspector]
        public bool isReadEnemy = false;

        [HideInInspector]
        public bool isViewStage = false;

        [HideInInspector]
        public bool isWaitModal = false;

        [HideInInspector]
        public bool isBattleExec = false;

        /// <summary>
        /// OnPassiveWaitModal clears this along with the other wait-modal flags.
        /// </summary>
        public bool isTagExe = false;

        private int _isSetFx = 0;

        [HideInInspector]
        public int isSetFx
        {
            get
            {
                return _isSetFx;
            }
            set
            {
                _isSetFx = value;
            }
        }

        private int _isPlayFx = 0;

        [HideInInspector]
        public int isPlayFx
        {
            get
            {
                return _isPlayFx;
            }
            set
            {
                _isPlayFx = value;
            }
        }

        [HideInInspector]
        public bool battleStartFlg = false;

        /// <summary>
        /// ViewInit's third wait is keyed on this count together with makeStart.
        /// </summary>
        private int _isMake = 0;

        [HideInInspector]
        public int isMake
        {
            get
            {
                return _isMake;
            }
            set
            {
                _isMake = value;
            }
        }

        /// <summary>
        /// Count of camera and plate tweens in flight. Each is incremented when its tween starts
        /// and decremented in the tween's completion callback. ClickSkip loops while the count is
        /// positive and forces it to zero on a key press.
        /// </summary>
        private int _isMove = 0;

        [HideInInspector]
        public int isMove
        {
            get
            {
                return _isMove;
            }
            set
            {
                _isMove = value;
            }
        }

        /// <summary>
        /// Count of Attack and Guard coroutines that have started but not yet reached their closing
        /// bookkeeping. Delete, SpecialGaugeUpdate, UpdateStatus, BattleScript and the tails of
        /// Attack and Guard all build their waits on whether it is above zero.
        /// </summary>
        private int _isAction = 0;

        [HideInInspector]
        public int isAction
        {
            get
            {
                return _isAction;
            }
            set
            {
                _isAction = value;
            }
        }

        private int _isPanels = 0;

        [HideInInspector]
        public int isPanel
        {
            get
            {
                return _isPanels;
            }
            set
            {
                _isPanels = value;
            }
        }

        [HideInInspector]
        public CoreSystem.OptionDataSet optionData = null;

        [HideInInspector]
        public List<Vector3> unitDefaultPositions = null;

        /// <summary>
        /// Added to the user's waitTime by xWait. A waitTime of 1.0 reads back as 1.15 seconds.
        /// </summary>
        [HideInInspector]
        public float miniWait = 0.15f;

        /// <summary>
        /// Added to the user's clickWait by zWait. A clickWait of 2.0 reads back as 2.5 seconds.
        /// </summary>
        [HideInInspector]
        public float miniStop = 0.5f;

        /// <summary>
        /// Per-hit stagger used when no attack particle can be synced. Guard and UpdateStatus wait
        /// hitDelay * hit, so hit 3 waits 0.75 seconds and hit 0 does not wait.
        /// </summary>
        private float hitDelay = 0.25f;

        /// <summary>
        /// Reads and writes go straight through to the option set, so there is no local copy to
        /// keep in sync, and _optoinData must exist before any access.
        /// </summary>
        [HideInInspector]
        public bool isAuto
        {
            get
            {
                return _optoinData.battleOption.auto;
            }
            set
            {
                _optoinData.battleOption.auto = value;
            }
        }

        [HideInInspector]
        public int autoType
        {
            get
            {
                return _optoinData.battleOption.autoType;
            }
            set
            {
                _optoinData.battleOption.autoType = value;
            }
        }

        [HideInInspector]
        public bool isClick
        {
            get
            {
                return _optoinData.battleOption.click;
            }
            set
            {
                _optoinData.battleOption.click = value;
            }
        }

        /// <summary>
        /// Getter and setter are not symmetric: the setter stores the raw clickWait, but the getter
        /// adds miniStop. Setting 2 therefore reads back as 2.5. RoundBattlingEnd uses this value
        /// when click mode is off.
        /// </summary>
        [HideInInspector]
        public float zWait
        {
            get
            {
                return _optoinData.battleOption.clickWait + miniStop;
            }
            set
            {
                _optoinData.battleOption.clickWait = value;
            }
        }

        /// <summary>
        /// Same asymmetry as zWait: the raw waitTime is stored and miniWait is added on read.
        /// BattleInit's opening fade runs for this many seconds.
        /// </summary>
        [HideInInspector]
        public float xWait
        {
            get
            {
                return _optoinData.battleOption.waitTime + miniWait;
            }
            set
            {
                _optoinData.battleOption.waitTime = value;
            }
        }

        [HideInInspector]
        public bool particle
        {
            get
            {
                return _optoinData.battleOption.particle;
            }
        }

        [HideInInspector]
        public bool viewCutin
        {
            get
            {
                return _optoinData.battleOption.viewCutin;
            }
        }

        [HideInInspector]
        public bool viewPlate
        {
            get
            {
                return _optoinData.battleOption.viewPlate;
            }
        }

        /// <summary>
        /// Writes a log line on every read before returning the script option.
        /// </summary>
        [HideInInspector]
        public int scriptEvent
        {
            get
            {
                Debug.Log("_optoinData.battleOption.script="+ _optoinData.battleOption);
                return _optoinData.battleOption.script;
            }
        }

        [HideInInspector]
        public float tipWait
        {
            get
            {
                return _optoinData.battleOption.tooltip;
            }
            set
            {
                _optoinData.battleOption.tooltip = value;
            }
        }

        /// <summary>
        /// OnPassiveWaitModal and RoundBattlingEnd both key their waits on this flag.
        /// </summary>
        [HideInInspector]
        public bool isClickSkip = false;

        [HideInInspector]
        public bool modalMode = false;

        [HideInInspector]
        public bool InitializeEnd = false;

        /// <summary>
        /// エフェクトが出ているかどうか
        /// true:表示していない、false：表示中
        /// nonではない場合はfalse
        /// </summary>
        [HideInInspector]
        public bool nonAttackFx = false;

        [HideInInspector]
        public bool nonDefenseFx = false;

        private bool makeStart = false;

        /// <summary>
        /// One counter per hierarchy level, for levels 0 to 3. Attack and Guard raise their level's
        /// count on entry and lower it when done. Attack, Guard and UpdateStatus at level n wait
        /// while any lower level has a positive count. For example, with counts 1/0/2/0 a level-2
        /// action is held by level 0, while a level-0 action goes ahead.
        /// </summary>
        private List<int> hierarchy = DataSetDef.SetInitialize<int>(4, 0);

        private GameData gamedata
        {
            get
            {
                return UserDataSet.Save.gameData;
            }
        }

        public UserDataSet userdata
        {
            get
            {
                return UserDataSet.Save;
            }
        }

        public string bgScene = "BMap_bg000";

        public int bgPoint = 0;

        private bool _nonDataSet = true;

        public bool isTest
        {
            get
            {
                return _nonDataSet;
            }
        }

        /// <summary>
        /// Both datasets are read from fixed dataset paths in ViewInit, just before battleStartFlg
        /// is raised.
        /// </summary>
        [HideInInspector]
        public LDUnitScriptDataSet LDunitScriptDataSet = null;

        [HideInInspector]
        public LDSkillInformationDataSet skillInformationDataSet = null;

        public CameraClearFlags cameraClearFlags = CameraClearFlags.Skybox;

        public int skyNo = 1;

        public int testCameraPos = 1;

        int createSpriteNumber = 0;

        private List<string> charaID = new List<string>();

        private bool isWarfare = false;

        private bool startCutin = false;

        /// <summary>
        /// The caches below are filled in BattleInit and deduplicated through FindIndex. soundCache
        /// drives one effectaudio mount per entry, and enemyCache drives one enemys and one
        /// battlecutin mount per entry.
        /// </summary>
        private List<string> imageCash = new List<string>();

        private List<string> particleCache = new List<string>();

        private List<string> soundCache = new List<string>();

        private List<string> enemyCache = new List<string>();

        /// <summary>
        /// ActionInit replaces this with an empty list at the start of each Attack's work. In this
        /// class it is only cleared and read: Guard and UpdateStatus compare its Count with
        /// maxParticle and read attackFx[hit]'s ParticleSetter.isHit.
        /// </summary>
        [HideInInspector]
        public List<GameObject> attackFx = null;

        [HideInInspector]
        public List<GameObject> damageFx = null;

        /// <summary>
        /// Attack sets this to true the first time it reaches the cut-in block. Later Attacks skip
        /// the skill cut-in and the voice until it is set back to false.
        /// </summary>
        public bool isPlaySkillFaceCutin = false;

        #region 初期化関連処理

        /// <summary>
        /// Each frame, marks the view as standing by only while no dialog is open, then runs the
        /// inherited per-frame handling.
        /// </summary>
        private void Update()
        {
            isStandBy = !DialogControl.isDialog;
            UpdateCall();
        }

        /// <summary>
        /// Forwards to SetControlComponents, whose body here is empty.
        /// </summary>
        public override void ResetControlComponents()
        {
            SetControlComponents();
        }

        public override void SetControlComponents()
        {
        }

        private void Start()
        {
            // Makes the fade panel fully opaque before anything is loaded, so the stage stays
            // covered until BattleInit fades the panel out.
            fadePanel.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            StartCoroutine(ViewInit());
        }

        /// <summary>
        /// View初期化
        /// </summary>
        /// <returns></returns>
        private IEnumerator ViewInit()
        {
            // The predicate is true until _userData is non-null. The next wait does the same for
            // _optoinData, which every option property dereferences.
            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return CoreExtensions.IsNull(this._userData);
            });
            UnityEngine.Debug.Log("各種データ読込完了：" + this._userData);

            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return CoreExtensions.IsNull(this._optoinData);
            });
            UnityEngine.Debug.Log("バトルオプション設定完了：" + this._optoinData.battleOption);

            UnityEngine.Debug.Log("ユニット情報作成待ち：" + makeStart);
            // The predicate of this wait is true while makeStart is false and isMake is positive.
            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return !makeStart && isMake > 0;
            });

            // Copies the option set into the public field only after the waits above, so
            // optionData is never read here before it exists.
            optionData = _optoinData;

            LDunitScriptDataSet = LDUnitScriptDataSet.ReadDataSet("dataset/LDUnitScriptDataSet");

            skillInformationDataSet = LDSkillInformationDataSet.ReadDataSet("dataset/LDSkillInformationDataSet");

            // Raised last, once both datasets are loaded, for code that polls for the view being
            // ready.
            this.battleStartFlg = true;

            yield break;
        }

        #endregion

        #region ユニット前準備処理

        /// <summary>
        /// 敵スプライト
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        IEnumerator MakeSprite(SpriteCode c)
        {
            UnityEngine.Debug.Log("ユニット作成[" + c.num + "][" + c.enable + "]：" + c.name);

            // Staggers enemy creation by slot: slot 0 continues at once and slot 3 after 0.75
            // seconds.
            yield return new WaitForSeconds(0.25f * c.num);

            // A disabled slot is hidden and the coroutine ends before any asset wait, so an empty
            // enemy slot needs no bundle.
            if (c.enable == false)
            {
                unitSpriteEnemy[c.num].SetActive(false);
                yield break;
            }

            // The predicate is true until BattleInit has set isReadEnemy, so the image load below
            // comes after the enemy bundle mounts.
            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return !isReadEnemy;
            });

            UnityEngine.Debug.Log("ユニット画像読み込み：" + c.image);
            // Primes the unit with its data, its sprite and the shadow chosen by c.size, before
            // the unit spawns.
            unitSpriteEnemy[c.num].GetComponent<UnitMotionControl>().StandbyInit(c, AssetLoad.Load<Sprite>(c.image), SpriteShadowList[c.size]);

            // Spawn is held until isCreateStage, which BattleInit sets only after the stage is
            // placed and the fade has run.
            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return !isCreateStage;
            });

            unitSpriteEnemy[c.num].GetComponent<UnitMotionControl>().Spawn();

            UnityEngine.Debug.Log("ユニット作成終了");

            yield break;
        }

        /// <summary>
        /// ステータス作成
        /// </summary>
        /// <param name="c">ステータスデータ</param>
        /// <returns></returns>
        IEnumerator MakeStatus(StatusCode c)
        {
            UnityEngine.Debug.Log("ステータス作成[S:" + c.side + " No." + c.num + "\u3000En." + c.enable + "  tar." + c.target + "]");

            // The division is looked up before the enable check, so calc.battleParty must hold an
            // entry at c.num for this side even when the cue disables that slot.
            DivisionData division = calc.battleParty[c.side].division[c.num];

            // Side 0 is the player. Disabling a player slot also hides its unit sprite, whereas
            // enemy sprites are shown or hidden by MakeSprite.
            if (c.side == 0)
            {
                if (c.enable == false)
                {
                    // ステータス設定
                    statusCtrlPlayer[c.num].GetTipParent.gameObject.SetActive(false);
                    statusCtrlPlayer[c.num].gameObject.SetActive(false);
                    unitSpritePlayer[c.num].gameObject.SetActive(false);
                    yield break;
                }

                // ステータス設定
                statusCtrlPlayer[c.num].GetTipParent.gameObject.SetActive(true);
                statusCtrlPlayer[c.num].gameObject.SetActive(true);
                unitSpritePlayer[c.num].gameObject.SetActive(true);
                // The panel's own MakeStatus is started without waiting, so this coroutine
                // finishes while the panel may still be animating.
                StartCoroutine(statusCtrlPlayer[c.num].MakeStatus(c, division));

            }
            else
            {
                if (c.enable == false)
                {
                    // ステータス設定
                    statusCtrlEnemy[c.num].GetTipParent.gameObject.SetActive(false);
                    statusCtrlEnemy[c.num].gameObject.SetActive(false);

                    yield break;
                }

                // ステータス設定
                statusCtrlEnemy[c.num].GetTipParent.gameObject.SetActive(true);
                statusCtrlEnemy[c.num].gameObject.SetActive(true);
                StartCoroutine(statusCtrlEnemy[c.num].MakeStatus(c, division));

                // A status cue flagged as target moves the enemy group's target mark to this slot.
                // UpdateStatus repeats the same step.
                if (c.target == true)
                {
                    statusGroupCtrlEnemy.target = c.num;
                    statusGroupCtrlEnemy.SetTargetMark();
                    UnityEngine.Debug.Log("ターゲット表示：" + c.num);
                }
            }

            UnityEngine.Debug.Log("ステータス作成終了");
        }

        public void ShowSpriteEnemyTarget()
        {
            // Uses whichever slot the enemy status group currently marks as its target.
            ShowSpriteEnemyTarget(statusGroupCtrlEnemy.target);
        }

        public void ShowSpriteEnemyTarget(int num)
        {
            targetMark.GetComponent<TargetMarkControl>().Switch(true);
            UnitMotionControl umc = unitSpriteEnemy[num].GetComponent<UnitMotionControl>();

            // Vertical offset for the mark, indexed by the registered camera preset: camera 0
            // gives -40, camera 2 gives 0 and camera 3 gives +58. The camera index must be 0 to 3.
            List<int> cm1 = new List<int>() { -40, -20, 0, 58 };
            List<int> cm = cm1;

            UnityEngine.Debug.Log("カーソルオフセット[" + registerCode.camera + "]：" + cm[registerCode.camera]);

            // Hands the unit's third guide beacon, the offset and the main camera to
            // CoordinateTransformation, which places the mark on targetMarkCanvas, and then starts
            // the mark's motion.
            EffectData.CoordinateTransformation(targetMark, targetMarkCanvas, umc.guideBeacons[2].transform, new Vector2(0, cm[registerCode.camera]), mainCamera.GetComponent<UnityEngine.Camera>());
            targetMark.GetComponent<TargetMarkControl>().MoveStart();
        }

        public void HideSpriteEnemyTarget()
        {
            targetMark.GetComponent<TargetMarkControl>().Switch(false);
        }

        #endregion

        #region フィールド・カメラ作成

        /// <summary>
        /// カメラポジション変更用
        /// </summary>
        /// <param name="t"></param>
        private void CameraControlZ(int t)
        {
            // isMove is raised before the tween and lowered in its completion callback, so
            // ClickSkip and anything polling isMove see the move as running.
            isMove++;
            // Target Z for the camera's parent rig, indexed by camera preset: 0 and 1 go to -8, 2
            // to -9 and 3 to -10, over 1 second with InOutQuart easing.
            float[] p1 = new float[] { -8f, -8f, -9f, -10f };
            float[] p = p1;
            mainCamera.transform.parent.transform.DOLocalMoveZ(p[t], 1f).SetEase(Ease.InOutQuart).OnComplete(() =>
            {
                isMove--;
            });
        }

        /// <summary>
        /// カメラポジション変更用
        /// </summary>
        public void CameraControlX()
        {
            // Uses the registered camera index, so a "register" cue must have been processed
            // first.
            CameraControlX(registerCode.camera);
        }

        /// <summary>
        /// カメラポジション変更用
        /// </summary>
        /// <param name="t"></param>
        private void CameraControlX(int t)
        {
            isMove++;
            // Final pitch per preset: 10, 10, 8 and 0 degrees. Starting from
            // DefaultCameraControlX's 14, 12, 10 and 5, preset 2 tilts from 10 down to 8 degrees.
            float[] p1 = new float[] { 10f, 10f, 8f, 0f };
            float[] p = p1;
            mainCamera.transform.DOLocalRotate(new Vector3(p[t], 0f, 0f), 1f).SetEase(Ease.OutSine).OnComplete(() =>
            {
                isMove--;
            });
        }
        /// <summary>
        /// カメラの初期ポジションを設定
        /// </summary>
        /// <param name="t"></param>
        public void DefaultCameraControlX(int t)
        {
            isMove++;
            // Starting pitch per preset, applied from BattleInit. CameraControlX later eases the
            // camera to its flatter final angle.
            float[] p1 = new float[] { 14f, 12f, 10f, 5f };
            float[] p = p1;
            mainCamera.transform.DOLocalRotate(new Vector3(p[t], 0f, 0f), 1f).SetEase(Ease.OutSine).OnComplete(() =>
            {
                isMove--;
            });
        }

        IEnumerator MakeField (FieldCode code)
        {
            yield break;
        }

        /// <summary>
        /// Applies code.flag as the camera's clear flags. Under Skybox, a sky of -1 falls back to
        /// SolidColor, and any other value selects skyboxs[sky] and binds the scene object named
        /// "Directional Light" as the sun, so that object must exist.
        /// </summary>
        void SetCmaeraLight(RegisterCode code)
        {
            mainCamera.GetComponent<UnityEngine.Camera>().clearFlags = (CameraClearFlags)code.flag;

            if (mainCamera.GetComponent<UnityEngine.Camera>().clearFlags == CameraClearFlags.Skybox)
            {
                if (code.sky == -1)
                {
                    mainCamera.GetComponent<UnityEngine.Camera>().clearFlags = CameraClearFlags.SolidColor;
                }
                else
                {
                    RenderSettings.skybox = skyboxs[code.sky];
                    RenderSettings.sun = GameObject.Find("Directional Light").GetComponent<Light>();
                }
            }
        }

        #endregion

        #region 初期設定

        IEnumerator BattleInit(RegisterCode code)
        {
            // Setup runs as one ordered chain: stage scene, placement, camera, audio and asset
            // mounts, fade, voice, gauges, camera dolly, and finally the isReadEnemy and
            // isCreateStage gates that MakeSprite waits on.
            IsShow = true;

            ctrl.grandScene = code.scene;
            UnityEngine.Debug.Log("背景シーン：" + code.scene + " 位置ポイント：" + code.point);
            // Waits for the stage scene to finish loading, because the spawn positions read next
            // come from the loaded stage.
            yield return StartCoroutine(stageLoader.LoadStageScene(code.scene));

            // A point of -1 picks a random spawn index from 0 to 3, since Random.Range with ints
            // excludes the upper bound. stageLoader.positions therefore needs at least four
            // entries for that case, or more than code.point otherwise.
            int p = code.point != -1 ? code.point : UnityEngine.Random.Range(0, 4);
            // Moves and rotates this whole view object, so everything under it follows the chosen
            // stage position.
            gameObject.transform.SetPositionAndRotation(stageLoader.positions[p].position, stageLoader.positions[p].rotation);

            //カメラ位置を設定
            DefaultCameraControlX(code.camera);

            #region 音声ファイルマウント

            //マウント：BGM
            yield return AssetLoad.AssetBundleMount("musicaudio/" + code.music);
            // The BGM bundle is mounted first, and the track is then played under the same path it
            // was mounted with.
            SoundManager5.Instance.PlayBgm("musicaudio/" + code.music);

            //マウント：カード
            yield return AssetLoad.AssetBundleMount("cards/card_chipset");

            //マウント：アクションスキル
            for (int i = 0; i < calc.battleParty[0].division.Count; i++)
            {
                if (CoreExtensions.IsNull(calc.battleParty[0].division[i]))
                    continue;
                DivisionData division = calc.battleParty[0].division[i];
                yield return AssetLoad.AssetBundleMount("commands/com_" + division.units[0].unitDatas.image);
                yield return AssetLoad.AssetBundleMount("battlecutin/bc_" + division.units[0].unitDatas.image);
            }

            // Enemy images are only collected here; their bundles are mounted further down, after
            // the sound bundles. Three enemies with images a, a and b leave enemyCache as a and b.
            for (int i = 0; i < calc.battleParty[1].division.Count; i++)
            {
                if (CoreExtensions.IsNull(calc.battleParty[1].division[i]))
                    continue;
                DivisionData dd = calc.battleParty[1].division[i];
                Debug.Log("dd["+i+"]=" + CoreExtensions.IsNull(dd));
                if (enemyCache.FindIndex(a => { return a == dd.units[0].unitDatas.image; }) == -1)
                    enemyCache.Add(dd.units[0].unitDatas.image);
            }

            // Walks every division on both sides and collects, from each active skill, its five
            // particle names (fx1[0], fx1[1], fx2[0], fx2[1], fx3) and its five sound names. Empty
            // names are skipped, and a name already cached is not added again.
            for (int i1 = 0; i1 < calc.battleParty.Count; i1++)
            {
                for (int i2 = 0; i2 < calc.battleParty[i1].division.Count; i2++)
                {
                    if (CoreExtensions.IsNull(calc.battleParty[i1].division[i2]))
                        continue;

                    DivisionData div = calc.battleParty[i1].division[i2];
                    List<int> deth;
                    // The skill indices point into UserDataSet.Save.activeSkill.skills. The out
                    // list is not used further here.
                    List<int> indices = FunctionDataSet.Instance.divisionDataF.GetActiveSkillIndex(div, out deth, false);
                    for (int i = 0; i < indices.Count; i++)
                    {
                        ActiveSkillData skill = UserDataSet.Save.activeSkill.skills[indices[i]];
                        UnityEngine.Debug.Log("スキル名【" + skill.datas.name + "】");
                        if ((!StringExtensions.IsEmpty(skill.datas.fx1[0])) && (particleCache.FindIndex(a => { return a == skill.datas.fx1[0]; }) == -1))
                        {
                            particleCache.Add(skill.datas.fx1[0]);
                            UnityEngine.Debug.Log("　fx1[0] particleCache.Add:" + skill.datas.fx1[0]);
                        }

                        if ((!StringExtensions.IsEmpty(skill.datas.sound1[0])) && (soundCache.FindIndex(a => { return a == skill.datas.sound1[0]; }) == -1))
                        {
                            soundCache.Add(skill.datas.sound1[0]);
                            UnityEngine.Debug.Log("　sound1[0] soundCache.Add:" + skill.datas.sound1[0]);
                        }

                        if ((!StringExtensions.IsEmpty(skill.datas.fx1[1])) && (particleCache.FindIndex(a => { return a == skill.datas.fx1[1]; }) == -1))
                        {
                            particleCache.Add(skill.datas.fx1[1]);
                            UnityEngine.Debug.Log("　fx1[1] particleCache.Add:" + skill.datas.fx1[1]);
                        }

                        if ((!StringExtensions.IsEmpty(skill.datas.sound1[1])) && (soundCache.FindIndex(a => { return a == skill.datas.sound1[1]; }) == -1))
                        {
                            soundCache.Add(skill.datas.sound1[1]);
                            UnityEngine.Debug.Log("　sound1[1] soundCache.Add:" + skill.datas.sound1[1]);
                        }

                        if ((!StringExtensions.IsEmpty(skill.datas.fx2[0])) && (particleCache.FindIndex(a => { return a == skill.datas.fx2[0]; }) == -1))
                        {
                            particleCache.Add(skill.datas.fx2[0]);
                            UnityEngine.Debug.Log("　fx2[0] particleCache.Add:" + skill.datas.fx2[0]);
                        }

                        if ((!StringExtensions.IsEmpty(skill.datas.sound2[0])) && (soundCache.FindIndex(a => { return a == skill.datas.sound2[0]; }) == -1))
                        {
                            soundCache.Add(skill.datas.sound2[0]);
                            UnityEngine.Debug.Log("　sound2[0] soundCache.Add:" + skill.datas.sound2[0]);
                        }

                        if ((!StringExtensions.IsEmpty(skill.datas.fx2[1])) && (particleCache.FindIndex(a => { return a == skill.datas.fx2[1]; }) == -1))
                        {
                            particleCache.Add(skill.datas.fx2[1]);
                            UnityEngine.Debug.Log("　fx2[1] particleCache.Add:" + skill.datas.fx2[1]);
                        }

                        if ((!StringExtensions.IsEmpty(skill.datas.sound2[1])) && (soundCache.FindIndex(a => { return a == skill.datas.sound2[1]; }) == -1))
                        {
                            soundCache.Add(skill.datas.sound2[1]);
                            UnityEngine.Debug.Log("　sound2[1] soundCache.Add:" + skill.datas.sound2[1]);
                        }

                        if ((!StringExtensions.IsEmpty(skill.datas.fx3)) && (particleCache.FindIndex(a => { return a == skill.datas.fx3; }) == -1))
                        {
                            particleCache.Add(skill.datas.fx3);
                            UnityEngine.Debug.Log("　fx3 particleCache.Add:" + skill.datas.fx3);
                        }

                        if ((!StringExtensions.IsEmpty(skill.datas.sound3)) && (soundCache.FindIndex(a => { return a == skill.datas.sound3; }) == -1))
                        {
                            soundCache.Add(skill.datas.sound3);
                            UnityEngine.Debug.Log("　sound3 soundCache.Add:" + skill.datas.sound3);
                        }
                    }
                }
            }

            // Items whose flags value is 2 contribute the effects of their linked active skill,
            // found by id, to the same caches.
            for (int i=0; i < LDDataSetBase<LDItemDataSet, ItemDataSet>.Instance.Count; i++)
            {
                if (LDDataSetBase<LDItemDataSet, ItemDataSet>.Instance[i].flags != 2)
                    continue;
                ActiveSkillDataSet asd = LDDataSetBase<LDActiveSkillDataSet, ActiveSkillDataSet>.Instance.Find(a=> { return a.id == LDDataSetBase<LDItemDataSet, ItemDataSet>.Instance[i].active.id; });

                // An item whose active id matches no active skill adds nothing.
                if (CoreExtensions.IsNull(asd))
                    continue;
                
                if ((!StringExtensions.IsEmpty(asd.fx1[0])) && (particleCache.FindIndex(a => { return a == asd.fx1[0]; }) == -1))
                {
                    particleCache.Add(asd.fx1[0]);
                    UnityEngine.Debug.Log("　fx1[0] particleCache.Add:" + asd.fx1[0]);
                }

                if ((!StringExtensions.IsEmpty(asd.sound1[0])) && (soundCache.FindIndex(a => { return a == asd.sound1[0]; }) == -1))
                {
                    soundCache.Add(asd.sound1[0]);
                    UnityEngine.Debug.Log("　sound1[0] soundCache.Add:" + asd.sound1[0]);
                }

                if ((!StringExtensions.IsEmpty(asd.fx1[1])) && (particleCache.FindIndex(a => { return a == asd.fx1[1]; }) == -1))
                {
                    particleCache.Add(asd.fx1[1]);
                    UnityEngine.Debug.Log("　fx1[1] particleCache.Add:" + asd.fx1[1]);
                }

                if ((!StringExtensions.IsEmpty(asd.sound1[1])) && (soundCache.FindIndex(a => { return a == asd.sound1[1]; }) == -1))
                {
                    soundCache.Add(asd.sound1[1]);
                    UnityEngine.Debug.Log("　sound1[1] soundCache.Add:" + asd.sound1[1]);
                }

                if ((!StringExtensions.IsEmpty(asd.fx2[0])) && (particleCache.FindIndex(a => { return a == asd.fx2[0]; }) == -1))
                {
                    particleCache.Add(asd.fx2[0]);
                    UnityEngine.Debug.Log("　fx2[0] particleCache.Add:" + asd.fx2[0]);
                }

                if ((!StringExtensions.IsEmpty(asd.sound2[0])) && (soundCache.FindIndex(a => { return a == asd.sound2[0]; }) == -1))
                {
                    soundCache.Add(asd.sound2[0]);
                    UnityEngine.Debug.Log("　sound2[0] soundCache.Add:" + asd.sound2[0]);
                }

                if ((!StringExtensions.IsEmpty(asd.fx2[1])) && (particleCache.FindIndex(a => { return a == asd.fx2[1]; }) == -1))
                {
                    particleCache.Add(asd.fx2[1]);
                    UnityEngine.Debug.Log("　fx2[1] particleCache.Add:" + asd.fx2[1]);
                }

                if ((!StringExtensions.IsEmpty(asd.sound2[1])) && (soundCache.FindIndex(a => { return a == asd.sound2[1]; }) == -1))
                {
                    soundCache.Add(asd.sound2[1]);
                    UnityEngine.Debug.Log("　sound2[1] soundCache.Add:" + asd.sound2[1]);
                }

                if ((!StringExtensions.IsEmpty(asd.fx3)) && (particleCache.FindIndex(a => { return a == asd.fx3; }) == -1))
                {
                    particleCache.Add(asd.fx3);
                    UnityEngine.Debug.Log("　fx3 particleCache.Add:" + asd.fx3);
                }

                if ((!StringExtensions.IsEmpty(asd.sound3)) && (soundCache.FindIndex(a => { return a == asd.sound3; }) == -1))
                {
                    soundCache.Add(asd.sound3);
                    UnityEngine.Debug.Log("　sound3 soundCache.Add:" + asd.sound3);
                }
            }

            // Particles come from a single fx bundle, while each cached sound name gets its own
            // effectaudio bundle.
            yield return AssetLoad.AssetBundleMount("fx");
            UnityEngine.Debug.Log("アクティブスキル効果パーティクルマウント：");
            for (int i = 0; i < soundCache.Count; i++)
            {
                yield return AssetLoad.AssetBundleMount("effectaudio/" + soundCache[i]);
                UnityEngine.Debug.Log("アクティブスキル効果音マウント：" + soundCache[i]);
            }

            for (int i = 0; i < enemyCache.Count; i++)
            {
                // The format repeats the name on both sides of the colon, so an enemy image named
                // x1 mounts enemys/bm_x1:bm_x1.
                yield return AssetLoad.AssetBundleMount(String.Format("enemys/bm_{0}:bm_{0}", enemyCache[i]));
                yield return AssetLoad.AssetBundleMount("battlecutin/bc_" + enemyCache[i]);
                UnityEngine.Debug.Log("ユニット画像マウント：" + enemyCache[i]);
            }
            // Raised only after every enemy image and cut-in bundle is mounted, which releases the
            // MakeSprite coroutines waiting on it.
            isReadEnemy = true;

            for (int i=0; i< DataSetDef.STR_BATTLE_SOUNDS.Count; i++)
            {
                yield return AssetLoad.AssetBundleMount("effectaudio/" + DataSetDef.STR_BATTLE_SOUNDS[i]);
            }

            //マウント：SE
            yield return AssetLoad.AssetBundleMount("effectaudio/TMA1_click9in2");
            yield return AssetLoad.AssetBundleMount("effectaudio/TMA1_click9h");
            yield return AssetLoad.AssetBundleMount("effectaudio/TN11");
            yield return AssetLoad.AssetBundleMount("effectaudio/TMA1_click94a");
            yield return AssetLoad.AssetBundleMount("effectaudio/TN08");
            yield return AssetLoad.AssetBundleMount("effectaudio/TMA1_se16");
            yield return AssetLoad.AssetBundleMount("effectaudio/TN03s");
            yield return AssetLoad.AssetBundleMount("effectaudio/TN06");
            yield return AssetLoad.AssetBundleMount("effectaudio/ads14_sword_parry_04");
            yield return AssetLoad.AssetBundleMount("effectaudio/ads16_beatdown_01");
            yield return AssetLoad.AssetBundleMount("effectaudio/ads02_human_run_02");
            yield return AssetLoad.AssetBundleMount("effectaudio/ads02_human_runs_02");
            yield return AssetLoad.AssetBundleMount("effectaudio/ads13_knife_slash_01");
            yield return AssetLoad.AssetBundleMount("effectaudio/SE0895_general_04");
            yield return AssetLoad.AssetBundleMount("effectaudio/ads02_human_dash_01");
            yield return AssetLoad.AssetBundleMount("effectaudio/ads19_magic_explosion_01");
            yield return AssetLoad.AssetBundleMount("effectaudio/ads20_magic_holy_01");

            // The three clips are passed to the UI handler in this order, after their bundles were
            // mounted above.
            AudioClip[] clips = new AudioClip[3];
            clips[0] = AssetLoad.Load<AudioClip>("effectaudio/TMA1_click9in2");
            clips[1] = AssetLoad.Load<AudioClip>("effectaudio/TN11");
            clips[2] = AssetLoad.Load<AudioClip>("effectaudio/TN08");
            uiHandler.SetSoundClip(clips);

            #endregion

            //ボイスのロードと再生
            yield return fadePanel.GetComponent<Image>().DOFade(0f, 1f * xWait).WaitForCompletion();

            // The voice bundle is mounted, the clip is loaded and the bundle is unmounted before
            // playback starts with the clip already in hand.
            if (!code.voice.IsEmpty())
            {
                AudioClip clip;

                yield return AssetLoad.AssetBundleMount("voiceaudio/" + code.voice);
                clip = AssetLoad.Load<AudioClip>("voiceaudio/" + code.voice);
                AssetLoad.AssetBundleUnMount("voiceaudio/" + code.voice);
                SoundManager5.Instance.PlayVoice(clip, code.voice, true);
            }

            // Gauges are seeded only when the register cue carried values: index 0 for the player
            // and index 1 for the enemy.
            if (code.gaugeP.Count > 0)
                spGauges[0].SetValues(code.gaugeP, 0);

            if (code.gaugeE.Count > 0)
                spGauges[1].SetValues(code.gaugeE, 1);

            //Tweenのカメラ移動設定
            CameraControlZ(code.camera);

            // Hides the now-transparent panel. BlackOut reactivates it before fading it back in.
            fadePanel.SetActive(false);

            isCreateStage = true;

            UnityEngine.Debug.Log("＋＋戦闘表示準備完了＋＋");
        }

        #endregion

        #region 開戦処理

        IEnumerator ShowWarfarePlate(int time)
        {
            UnityEngine.Debug.Log("開戦プレート表示");
            // Any nonzero time shows the night-battle caption; zero shows the battle-start
            // caption.
            WarfarePanleText.text = time != 0 ? "-夜 戦-" : "-開 戦-";

            // Slides the plate to x=0 over 1 second, holds it for 1 second, then slides it out to
            // x=-800, about 3 seconds in all. isMove is raised when the first slide starts and
            // lowered when the last one completes.
            Sequence seq = DOTween.Sequence();
            seq
                .Append(WarfarePanle.GetComponent<RectTransform>().DOAnchorPosX(0f, 1f)
                .SetEase(Ease.OutExpo).OnStart(() => { isMove++; }))
                .AppendInterval(1f) //停止
                .Append(WarfarePanle.GetComponent<RectTransform>().DOAnchorPosX(-800f, 1f)
                .SetEase(Ease.InExpo).OnComplete(() => { isMove--; }));

            // ClickSkip is started and the coroutine returns at once, so the plate plays on
            // without holding up the cue.
            StartCoroutine(ClickSkip());
            yield break;
        }

        #endregion

        #region 撤退処理

        IEnumerator ShowResultPlate(int result)
        {
            UnityEngine.Debug.Log("戦果プレート表示");
            // Maps the outcome code to a caption: -1 and -3 complete victory, -2 victory, 0 draw,
            // 2 defeat, 1 wiped out, 3 retreat. Any other value leaves the previous caption on the
            // plate.
            switch (result)
            {
                case -1:
                case -3:
                    WarfarePanleText.text = "-完 勝-";
                    break;

                case -2:
                    WarfarePanleText.text = "-勝 利-";
                    break;

                case 0:
                    WarfarePanleText.text = "-引 分-";
                    break;

                case 2:
                    WarfarePanleText.text = "-敗 北-";
                    break;

                case 1:
                    WarfarePanleText.text = "-全 滅-";
                    break;

                case 3:
                    WarfarePanleText.text = "-撤 退-";
                    break;
            }

            Sequence seq = DOTween.Sequence();
            seq
                .Append(WarfarePanle.GetComponent<RectTransform>().DOAnchorPosX(0f, 1f)
                .SetEase(Ease.OutExpo).OnStart(() => { isMove++; }))
                .AppendInterval(1f) //停止
                .Append(WarfarePanle.GetComponent<RectTransform>().DOAnchorPosX(800f, 1f)
                .SetEase(Ease.InExpo).OnComplete(() => { isMove--; }));

            StartCoroutine(ClickSkip());
            yield break;
        }

        IEnumerator ShowResult()
        {
            UnityEngine.Debug.Log("戦闘結果表示");
            StartCoroutine(result.Initialize(resultCode));
            yield break;
        }

        IEnumerator ClickSkip()
        {
            // Polls once per frame while any counted tween runs. A key press zeroes the counter
            // first, then completes every active DOTween tween, not only the plate's, so skipping
            // jumps camera and plate moves to their ends.
            while (isMove > 0)
            {
                if (Input.anyKeyDown)
                {
                    isMove = 0;
                    UnityEngine.Debug.Log("クリック スキップ");
                    DOTween.CompleteAll();
                    break;
                }

                yield return null;
            }
        }

        #endregion

        #region 表示終了処理

        /// <summary>
        /// 戦場の表示
        /// </summary>
        /// <returns></returns>
        IEnumerator ShowMotion(RegisterCode code)
        {
            UnityEngine.Debug.Log("戦闘表示開始");
            // Only flips the visibility flag; the register code passed in is not read.
            IsShow = true;
            yield break;
        }

        /// <summary>
        /// 戦場の非表示（初期化）
        /// </summary>
        /// <returns></returns>
        IEnumerator CloseMotion()
        {
            UnityEngine.Debug.Log("戦闘表示終了");
            IsShow = false;
            yield break;
        }

        /// <summary>
        /// Tween演出終了処理
        /// </summary>
        /// <returns></returns>
        IEnumerator AllComplete()
        {
            UnityEngine.Debug.Log("全Tween演出終了");
            // Completes every running DOTween tween at once.
            DOTween.CompleteAll();
            yield break;
        }

        public IEnumerator BlackIn()
        {
            UnityEngine.Debug.Log("フェードイン");
            // Fades the cover to transparent in 0.5 seconds, deactivates it on completion, then
            // waits another 0.5 real seconds, about 1 second in all.
            yield return fadePanel.GetComponent<Image>().DOFade(0f, 0.5f).OnComplete(() => { fadePanel.SetActive(false); }).WaitForCompletion();

            yield return new WaitForSecondsRealtime(0.5f);
        }

        public IEnumerator BlackOut()
        {
            UnityEngine.Debug.Log("フェードアウト");
            // The panel is activated before the fade so the rising alpha is visible; its alpha
            // goes to 1 over 0.5 seconds.
            fadePanel.SetActive(true);
            yield return fadePanel.GetComponent<Image>().DOFade(1f, 0.5f).WaitForCompletion();
        }

        /// <summary>
        /// 消去
        /// </summary>
        IEnumerator Delete()
        {
            UnityEngine.Debug.Log("終了消去処理 Delete()");

            // The predicate is true while any Attack or Guard is still running. The modal is
            // restored after that.
            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return this.isAction == 0;
            });
            UnityEngine.Debug.Log("移動終了+++");

            CoreModalControl.Instance.RestorModal();
            isWaitModal = false;
        }

        #endregion

        #region 戦闘処理

        private void OnActiveWaitModal()
        {
            UnityEngine.Debug.Log("<b>isWaitModal=</b>" + isWaitModal);
            // The isWaitModal guard keeps repeated "modal" cues from stacking waitCanvas. The
            // modal lock is then set off and any open tip board is removed.
            if (!isWaitModal)
            {
                UnityEngine.Debug.Log("＋＋モーダル化[" + waitCanvas.name + "]＋＋＋");
                CoreModalControl.Instance.ActiveModal(waitCanvas);
                CoreModalControl.Instance.SetLock(false);
                isWaitModal = true;
                UnityEngine.Debug.Log("<color=#FF4444>--ウエイトモーダル表示(" + isWaitModal + ")--</color>");

                if (tipView)
                {
                    this.tipObject.GetComponent<ConditionTipBoardControl>().Deleted();
                    tipView = false;
                    tipObject = null;
                }
            }
        }

        /// <summary>
        /// 解除
        /// </summary>
        /// <returns>解除フラグ</returns>
        private IEnumerator OnPassiveWaitModal()
        {
            // The predicate is true until isClickSkip is cleared. Afterwards the lock is set back,
            // the modal is restored, a showing skill cut-in fades out and the wait-modal flags are
            // reset together.
            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return !isClickSkip;
            });

            CoreModalControl.Instance.SetLock(true);
            CoreModalControl.Instance.RestorModal();
            if(skillCutinCtrl.isShow)
            {
                skillCutinCtrl.PanelFadeOut();
            }

            isWaitModal = false;
            isTagExe = false;
            modalMode = false;
            // Also clears the flag that the "roundEndAttack" cue sets on the battle control.
            ctrl.isPlayDot = false;
            UnityEngine.Debug.Log("<color=#FF4444>--ウエイトモーダル解除-実行-(" + isWaitModal + ")--</color>");
        }

        private IEnumerator RoundBattlingEnd()
        {
            // When click mode is off, the wait is given zWait (clickWait plus 0.5 seconds); with
            // click mode on it is given -1. Either way, the predicate tracks isClickSkip.
            yield return new WaitForSecondsSkipFunc(!isClick ? zWait : -1f, () =>
            {
                return !isClickSkip;
            });

            this.ctrl.isRoundBattle = false;
            UnityEngine.Debug.Log("<color=#FF4444>--ラウンド戦闘終了処理-実行-(" + this.ctrl.isRoundBattle + ")--</color>");
        }

        private IEnumerator NextRound()
        {
            UnityEngine.Debug.Log("<color=#FF4444>--ラウンド継続処理-実行-(" + this.ctrl.isRoundBattle + ")--</color>");
            yield break;
        }

        #endregion

        #region 連携カットイン

        private IEnumerator Cutin(AssaultCutinCode acc)
        {
            // The chain cut-in is initialised in parallel and then driven in three steps: wait on
            // isCreate, Move, wait on isShow, then reset its position for the next use.
            StartCoroutine(this.assaultChainCtrl.Init(acc.image, acc.voice));

            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return this.assaultChainCtrl.isCreate;
            });
            UnityEngine.Debug.Log("カットイン作成終了");

            this.assaultChainCtrl.Move();

            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return this.assaultChainCtrl.isShow;
            });
            UnityEngine.Debug.Log("カットイン移動終了");

            assaultChainCtrl.ResetPosition();
        }

        #endregion

        #region ユニット状態更新

        private List<GameObject> GetSideObject(int side)
        {
            // Side 0 maps to the player sprites and any other value to the enemy sprites.
            return (side == 0) ? unitSpritePlayer : unitSpriteEnemy;
        }

        public bool SkillCutinPlayCheck
        {
            get
            { return skillCutinCtrl.isShow; }
        }

        #region [行動系]

        private void Action(ActionCode ac)
        {
            // Type 0 runs the attacker animation and any other type runs the defender animation.
            if (ac.type == 0)
            {
                StartCoroutineSynchronized(Attack(ac));
            }
            else
            {
                StartCoroutineSynchronized(Guard(ac));
            }
        }

        public void ActionInit()
        {
            // New lists rather than cleared ones, so attackFx.Count starts again from zero for
            // each attack and the particle-play counter is zeroed too.
            this.attackFx = new List<GameObject>();
            this.damageFx = new List<GameObject>();
            this.particlePlayer.isPlayParticle = 0;
        }

        /// <summary>
        /// 攻撃側アニメーション
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        private IEnumerator Attack(ActionCode ac)
        {
            UnityEngine.Debug.Log("<color=#ff0000><b>†攻撃側処理<" + ac.index + ">[" + ac.side + "." + ac.local + "]</b></color>");
            // Both counters are raised before any wait, so actions at higher levels, and the
            // isAction waits elsewhere, see this action as pending from the start.
            isAction++;
            hierarchy[ac.hierarchy] += 1;

            // Only an active action updates nonAttackFx; an inactive one keeps the value set by
            // the previous attack. Guard and UpdateStatus read this flag to decide whether to sync
            // on particle hits or use the hitDelay stagger.
            if (ac.active == true)
            {
                if (ac.particle.IsEmpty())
                {
                    UnityEngine.Debug.Log("攻撃Fxパーティクル<color=red>未使用</color>");
                    nonAttackFx = true;
                }
                else
                {
                    UnityEngine.Debug.Log("攻撃Fxパーティクル</color=blue>使用</color>");
                    nonAttackFx = false;
                }
            }

            // The predicate is true while the chain cut-in control reports isShow.
            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return assaultChainCtrl.isShow;
            });

            // Real-time stamps are used only for the wait and run times written to the log.
            float exec_time = Time.realtimeSinceStartup;
            UnityEngine.Debug.Log("【攻撃】ヒエラルキー処理待機[" + ac.hierarchy + "]：" + string.Join("/", hierarchy.ConvertAll<string>(a=> { return a.ToString(); }).ToArray()));
            // Level 0 goes ahead at once, and level n waits while any level below n has a running
            // action. With counts 0/1/1/0, a level-3 action is held until both levels 1 and 2 drop
            // to zero.
            switch (ac.hierarchy)
            {
                case 1:
                    yield return new WaitForSecondsSkipFunc(-1f, () =>
                    {
                        return hierarchy[0] > 0;
                    });
                    break;

                case 2:
                    yield return new WaitForSecondsSkipFunc(-1f, () =>
                    {
                        return hierarchy[0] > 0 || hierarchy[1] > 0;
                    });
                    break;

                case 3:
                    yield return new WaitForSecondsSkipFunc(-1f, () =>
                    {
                        return hierarchy[0] > 0 || hierarchy[1] > 0 || hierarchy[2] > 0;
                    });
                    break;
            }
            UnityEngine.Debug.Log("【攻撃】ヒエラルキー処理待機終了[" + ac.hierarchy + "]：" + string.Join("/", hierarchy.ConvertAll<string>(a => { return a.ToString(); }).ToArray()));

            // The particle lists are reset only after the level gate, so they belong to this
            // attack when the guards of the same level start counting particles.
            ActionInit();
            GameObject battleObject = this.GetSideObject(ac.side)[ac.local];
            battleObject.GetComponent<UnitMotionControl>().ActionInit(ac);

            // ac.delay is waited in real time, so it is not affected by Time.timeScale.
            yield return new WaitForSecondsRealtime(ac.delay);
            UnityEngine.Debug.Log("カットイン再生[" + isPlaySkillFaceCutin + "]");
            // Only the first attack to get here plays the skill cut-in and the voice, because the
            // flag is set to true before anything else in the block.
            if (isPlaySkillFaceCutin == false)
            {
                isPlaySkillFaceCutin = true;
                // Fades out any previous skill cut-in and waits on its isShow predicate before a
                // new cut-in starts.
                skillCutinCtrl.PanelFadeOut();
                yield return new WaitForSecondsSkipFunc(-1f, () =>
                {
                    return skillCutinCtrl.isShow;
                });
                if (this.viewCutin)
                {
                    UnityEngine.Debug.Log("+++ スキルカットイン再生開始 +++");
                    // The face sprite is loaded from the battlecutin bundles that BattleInit
                    // mounted for each division.
                    Sprite cutinSprite = AssetLoad.Load<Sprite>("battlecutin/" + ac.face);
                    skillCutinCtrl.InitStart(ac, cutinSprite);
                }
                UnityEngine.Debug.Log("[" + ac.side + "]攻撃音声再生："+ac.voice);
                if (!ac.voice.IsEmpty())
                {
                    // The voice bundle is mounted just for this line: the clip is loaded and
                    // played, and the bundle is then unmounted.
                    yield return AssetLoad.AssetBundleMount("voiceaudio/" + ac.voice);
                    AudioClip ac1 = AssetLoad.Load<AudioClip>("voiceaudio/" + ac.voice);

                    SoundManager5.Instance.PlayVoice(ac1, "voiceaudio/" + ac.voice, true);
                    AssetLoad.AssetBundleUnMount("voiceaudio/" + ac.voice);
                }
            }
            // The predicate reads the unit's waiting flag, set up by its ActionInit above.
            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return battleObject.GetComponent<UnitMotionControl>().waiting;
            });

            float wait_time = Time.realtimeSinceStartup - exec_time;
            UnityEngine.Debug.Log("<color=#008844>＋攻撃各種待機終了(" + ac.local + ")--[待機時間：" + wait_time.ToString("0.00000") + "]</color>");
            UnityEngine.Debug.Log("＋攻撃待機後の処理開始+[勢力" + ac.side + " 番号：" + ac.local + "] 行動種別:" + ac.active);
            UnityEngine.Debug.Log("行動ユニットオブジェクト(攻撃 [ID:" + ac.index + "][Lack:" + ac.lack + "])：" + battleObject.name);

            battleObject.GetComponent<UnitMotionControl>().AttackComment(ac);

            // With too little MP, the unit pauses 1 second and plays its out-of-MP motion.
            // Particles, panels, damage and life motions are all skipped.
            if (ac.lack)
            {
                yield return new WaitForSecondsRealtime(1f);
                UnityEngine.Debug.Log("[" + ac.index + "]行動不能");
                battleObject.GetComponent<UnitMotionControl>().LackOfMP(ac, skillCutinCtrl.gameObject);
            }
            else
            {
                // The particle's ParticleSetter label picks the player routine: Misc reuses Aura.
                // A Hits label has no case here, so such a particle starts no routine, though its
                // sound still plays.
                if (ac.active)
                {
                    UnityEngine.Debug.Log("行動可能 "+ac.particle);
                    if (!ac.particle.IsEmpty())
                    {
                        GameObject particle = AssetLoad.Load<GameObject>(ac.particle);
                        UnityEngine.Debug.Log("攻撃パーティクル：" + particle.GetComponent<ParticleSetter>().lavel);
                        switch (particle.GetComponent<ParticleSetter>().lavel)
                        {
                            case ParticleSetter.Lavel.Aura:
                                StartCoroutine(particlePlayer.Aura(ac, particle));
                                break;

                            case ParticleSetter.Lavel.Bomb:
                                StartCoroutine(particlePlayer.Bomb(ac, particle));
                                break;

                            case ParticleSetter.Lavel.Direction:
                                StartCoroutine(particlePlayer.Direction(ac, particle));
                                break;

                            case ParticleSetter.Lavel.Emission:
                                StartCoroutine(particlePlayer.Emission(ac, particle));
                                break;

                            case ParticleSetter.Lavel.Laser:
                                StartCoroutine(particlePlayer.Laser(ac, particle));
                                break;

                            case ParticleSetter.Lavel.Misc:
                                StartCoroutine(particlePlayer.Aura(ac, particle));
                                break;

                            case ParticleSetter.Lavel.Shot:
                                StartCoroutine(particlePlayer.Shot(ac, particle));
                                break;

                            case ParticleSetter.Lavel.Slash:
                                StartCoroutine(particlePlayer.Slash(ac, particle));
                                break;
                        }

                        UnityEngine.Debug.Log("サウンド再生：" + ac.sound);
                        SoundManager5.Instance.PlaySound(string.Empty, ac.sound);
                    }
                    else
                    {
                        UnityEngine.Debug.Log("パーティクル再生無し:"+ac.index);
                        // With no particle, the attack target is set directly on the particle
                        // player before the sound.
                        particlePlayer.SetAttack(ac.side, ac.relative, ac.local, ac.target, ac.overall);
                        SoundManager5.Instance.PlaySound(string.Empty, ac.sound);
                    }
                }

                // With plates shown, the target is set again and the damage panel runs alongside
                // the rest of the attack.
                if (viewPlate)
                {
                    UnityEngine.Debug.Log("[" + ac.index + "]攻撃パネル表示：" + string.Join("/", ac.panels.ToArray()));
                    particlePlayer.SetAttack(ac.side, ac.relative, ac.local, ac.target, ac.overall);
                    StartCoroutine(battleObject.GetComponent<UnitMotionControl>().Panel(ac));
                }

                UnityEngine.Debug.Log("[" + ac.index + "]ダメージ表示：" + string.Join("/", ac.recovery.ToArray()));
                // Damage uses the damage prefab list for the attacker's side.
                battleObject.GetComponent<UnitMotionControl>().ViewDamage(ac, particlePlayer.GetDamagePrefabList(ac.side));
                // The predicate is true while the particle player's isPlayParticle count, zeroed
                // in ActionInit, is positive.
                yield return new WaitForSecondsSkipFunc(-1f, () =>
                {
                    return particlePlayer.isPlayParticle>0;
                });

                // Life-state motions run here only for an active enemy-side action. Each of them
                // waits on the unit's paneler count first, so the motion comes after its panels.
                if (ac.side == 1 && ac.active == true)
                {
                    switch (ac.life)
                    {
                        case "Death":
                            UnityEngine.Debug.Log("死亡モーション");
                            yield return new WaitForSecondsSkipFunc(-1f, () =>
                            {
                                return battleObject.GetComponent<UnitMotionControl>().paneler > 0;
                            });
                            yield return StartCoroutine(battleObject.GetComponent<UnitMotionControl>().Dead());
                            break;

                        case "Resuscitation":
                            UnityEngine.Debug.Log("蘇生モーション");

                            yield return new WaitForSecondsSkipFunc(-1f, () =>
                            {
                                return battleObject.GetComponent<UnitMotionControl>().paneler > 0;
                            });
                            yield return StartCoroutine(battleObject.GetComponent<UnitMotionControl>().Resuscitation());
                            battleObject.GetComponent<UnitMotionControl>().Normal();
                            break;

                        case "Recovery":
                        case "Revive":
                            UnityEngine.Debug.Log("再生モーション");
                            yield return new WaitForSecondsSkipFunc(-1f, () =>
                            {
                                return battleObject.GetComponent<UnitMotionControl>().paneler > 0;
                            });
                            yield return StartCoroutine(battleObject.GetComponent<UnitMotionControl>().Recovery(this.camera, ac.life));
                            battleObject.GetComponent<UnitMotionControl>().Normal();
                            break;

                        default:
                            UnityEngine.Debug.Log("通常待機モーション");
                            battleObject.GetComponent<UnitMotionControl>().Normal();
                            break;
                    }
                }
            }
            // The counters drop once this action's own visuals are done, which lets actions at
            // higher levels go ahead.
            isAction--;
            hierarchy[ac.hierarchy] -= 1;

            exec_time = Time.realtimeSinceStartup - exec_time;

            UnityEngine.Debug.Log("<color=green>＋攻撃側処理終了(" + ac.local + ")--[処理時間：" + exec_time.ToString("0.00000") + "]</color>");

            // The predicate is true while any Attack or Guard is still running, so this tail waits
            // for the whole exchange before clearing the defender-sound flag.
            yield return new WaitForSecondsSkipFunc(-1f, ()=>
            {
                return isAction>0;
            });

            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return skillCutinCtrl.isShow;
            });

            // Reset here so the first guard of the next exchange plays the hit sound again.
            calc.isPlaySoundDefender = false;
            UnityEngine.Debug.Log("＋＋＋ 攻撃側行動処理完全終了 ＋＋＋");
        }

        /// <summary>
        /// 防御側アニメーション	
        /// </summary>
        /// <param name="ac"></param>
        /// <returns></returns>
        private IEnumerator Guard(ActionCode ac)
        {
            UnityEngine.Debug.Log("<color=#8888ff><b>◆防御側処理<" + ac.index + ">[" + ac.side + "." + ac.local + "]</b></color>");
            // Same entry bookkeeping and level gate as Attack, so guards and attacks at one level
            // run together, and higher levels wait for both.
            isAction++;
            hierarchy[ac.hierarchy] += 1;

            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return assaultChainCtrl.isShow;
            });

            float exec_time = Time.realtimeSinceStartup;
            UnityEngine.Debug.Log("【防御】ヒエラルキー処理待機[" + ac.hierarchy + "]：" + string.Join("/", hierarchy.ConvertAll<string>(a => { return a.ToString(); }).ToArray()));
            switch (ac.hierarchy)
            {
                case 1:
                    yield return new WaitForSecondsSkipFunc(-1f, () =>
                    {
                        return hierarchy[0] > 0;
                    });
                    break;

                case 2:
                    yield return new WaitForSecondsSkipFunc(-1f, () =>
                    {
                        return hierarchy[0] > 0 || hierarchy[1] > 0;
                    });
                    break;

                case 3:
                    yield return new WaitForSecondsSkipFunc(-1f, () =>
                    {
                        return hierarchy[0] > 0 || hierarchy[1] > 0 || hierarchy[2] > 0;
                    });
                    break;
            }
            UnityEngine.Debug.Log("【防御】ヒエラルキー処理待機終了[" + ac.hierarchy + "]：" + string.Join("/", hierarchy.ConvertAll<string>(a => { return a.ToString(); }).ToArray()));

            GameObject battleObject = this.GetSideObject(ac.side)[ac.local];

            battleObject.GetComponent<UnitMotionControl>().ActionInit(ac);

            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return battleObject.GetComponent<UnitMotionControl>().waiting;
            });

            float wait_time = Time.realtimeSinceStartup - exec_time;
            UnityEngine.Debug.Log("<color=#008844>＋防御各種待機終了<" + ac.index + ">(" + ac.local + ")--[待機時間：" + wait_time.ToString("0.00000") + "]</color>");
            UnityEngine.Debug.Log("＋防御待機後の処理開始+[勢力" + ac.side + " 番号：" + ac.local + "] 行動種別:" + ac.active);
            UnityEngine.Debug.Log("行動ユニットオブジェクト【防御<ID:" + ac.index + "> [combo:" + ac.combo + "]】：" + battleObject.name);

            // Only an active guard at level 0 syncs with attack particles and plays hit effects.
            // Any other guard only waits ac.delay and shows its panel.
            if (ac.active == true && ac.hierarchy == 0)
            {
                UnityEngine.Debug.Log("hierarchy=" + ac.hierarchy + " [maxParticle:" + ac.maxParticle + "]攻撃パーティクル作成終了待ち(防御)[nonAttackFx:"+nonAttackFx+"]/[attackFx:"+attackFx.Count+"]");

                // The predicate is true while the attack still uses particles and fewer than
                // maxParticle of them exist. For example, with maxParticle 3 and two particles
                // created, the guard keeps waiting. When nonAttackFx is set, there is no particle
                // wait at all.
                yield return new WaitForSecondsSkipFunc(-1f, () =>
                {
                    return (ac.maxParticle != attackFx.Count) && !nonAttackFx;
                });

                UnityEngine.Debug.Log("" + ac.hierarchy + "[" + ac.maxParticle + "]攻撃パーティクル作成完了(防御)：" + attackFx.Count);
                UnityEngine.Debug.Log("パーティクル設定[" + ac.hierarchy + "]：" + ac.particle);
                
                if (!ac.particle.IsEmpty())
                {
                    GameObject particle = AssetLoad.Load<GameObject>(ac.particle);
                    UnityEngine.Debug.Log("Fx効果使用フラグ：" + nonAttackFx);

                    // When attack particles exist, the guard waits for attackFx[ac.hit] to report
                    // a hit, so hit must be a valid index. Otherwise it waits hitDelay * hit
                    // seconds, for example 0.5 seconds for hit 2.
                    if (!nonAttackFx && attackFx.Count > 0)
                    {
                        yield return new WaitForSecondsSkipFunc(-1f, () =>
                        {
                            return !attackFx[ac.hit].GetComponent<ParticleSetter>().isHit;
                        });
                        UnityEngine.Debug.Log("防御[" + ac.hit + "]ヒットしましたよ！" + attackFx[ac.hit].GetComponent<ParticleSetter>().isHit);
                    }
                    else
                    {
                        UnityEngine.Debug.Log("攻撃パーティクル未設定時のヒット再生遅延:" + hitDelay * ac.hit);
                        yield return new WaitForSeconds(hitDelay * ac.hit);
                    }

                    UnityEngine.Debug.Log("再生遅延[" + ac.particle + "]：" + ac.delay);
                    yield return new WaitForSecondsRealtime(ac.delay);


                    ParticleSetter ps = particle.GetComponent<ParticleSetter>();

                    // Panels, damage, voice, hit particle and sound run only for Aura, Hits and
                    // Misc labels. Any other label goes straight to the shake delay below.
                    switch (ps.lavel)
                    {
                        case ParticleSetter.Lavel.Aura:
                        case ParticleSetter.Lavel.Hits:
                        case ParticleSetter.Lavel.Misc:
                            if (viewPlate)
                            {
                                UnityEngine.Debug.Log("ヒット処理[ID:" + ac.index + "] [Panel:" + string.Join("/", ac.panels.ConvertAll<string>(a=> { return a; }).ToArray()) + "]");
                                // A set off flag suppresses the damage panel but not the damage
                                // numbers.
                                if (ac.off == false)
                                {
                                    StartCoroutine(battleObject.GetComponent<UnitMotionControl>().Panel(ac));
                                }
                            }

                            UnityEngine.Debug.Log("防御側ダメージ表示：" + string.Join("/", ac.main.ConvertAll<string>(a => { return a.ToString(); }).ToArray()));
                            battleObject.GetComponent<UnitMotionControl>().ViewDamage(ac, particlePlayer.GetDamagePrefabList(ac.side));

                            UnityEngine.Debug.Log("防御音声再生："+ac.voice);
                            if (!ac.voice.IsEmpty())
                            {
                                yield return AssetLoad.AssetBundleMount("voiceaudio/" + ac.voice);
                                AudioClip ac1 = AssetLoad.Load<AudioClip>("voiceaudio/" + ac.voice);

                                SoundManager5.Instance.PlayVoice(ac1, "voiceaudio/" + ac.voice, true);
                                AssetLoad.AssetBundleUnMount("voiceaudio/" + ac.voice);
                            }

                            StartCoroutine(particlePlayer.Hit(ac, particle));
                            // isPlaySoundDefender lets only the first guard of an exchange play
                            // the hit sound. Attack clears it at its end.
                            if (calc.isPlaySoundDefender == false)
                            {
                                calc.isPlaySoundDefender = true;
                                UnityEngine.Debug.Log("サウンド再生：" + ac.sound);
                                SoundManager5.Instance.PlaySound(string.Empty, ac.sound);
                            }

                            // Only player-side panels get the hit effect.
                            if (ac.side == 0)
                            {
                                this.statusCtrlPlayer[ac.local].PlayerStatusHitEffect(ac);
                            }
                            break;
                    }

                    // The shake delay is taken from the defender's particle and is waited in
                    // scaled time.
                    yield return new WaitForSeconds(ps.shakeDelay);
                }
                else
                {
                    // Without a defender particle, the guard keeps the same hit timing and plays
                    // sound and voice, then waits ac.delay and shows the panel and the damage.
                    if (!nonAttackFx && attackFx.Count > 0)
                    {
                        yield return new WaitForSecondsSkipFunc(-1f, () =>
                        {
                            return !attackFx[ac.hit].GetComponent<ParticleSetter>().isHit;
                        });
                        UnityEngine.Debug.Log("防御[" + ac.hit + "]ヒットしましたよ！" + attackFx[ac.hit].GetComponent<ParticleSetter>().isHit);

                    }
                    else
                    {
                        UnityEngine.Debug.Log("攻撃パーティクル未設定時のヒット再生遅延:"+ hitDelay * ac.hit);
                        yield return new WaitForSeconds(hitDelay * ac.hit);
                    }

                    if (calc.isPlaySoundDefender == false)
                    {
                        calc.isPlaySoundDefender = true;
                        UnityEngine.Debug.Log("サウンド再生：" + ac.sound);
                        SoundManager5.Instance.PlaySound(string.Empty, ac.sound);
                    }

                    UnityEngine.Debug.Log("防御音声再生：" + ac.voice);
                    if (!ac.voice.IsEmpty())
                    {
                        yield return AssetLoad.AssetBundleMount("voiceaudio/" + ac.voice);
                        AudioClip ac1 = AssetLoad.Load<AudioClip>("voiceaudio/" + ac.voice);

                        SoundManager5.Instance.PlayVoice(ac1, "voiceaudio/" + ac.voice, true);
                        AssetLoad.AssetBundleUnMount("voiceaudio/" + ac.voice);
                    }

                    UnityEngine.Debug.Log("再生遅延[" + ac.active + "]：" + ac.delay);
                    yield return new WaitForSecondsRealtime(ac.delay);

                    if (viewPlate && ac.off == false)
                    {
                        StartCoroutine(battleObject.GetComponent<UnitMotionControl>().Panel(ac));
                    }
                    // Damage is shown whether or not off is set; only the panel depends on off.
                    battleObject.GetComponent<UnitMotionControl>().ViewDamage(ac, particlePlayer.GetDamagePrefabList(ac.side));

                }

                // Unlike Attack, which checks active, guard-side life motions for enemies are
                // gated by off.
                if (ac.side == 1 && ac.off == false)
                {
                    UnityEngine.Debug.Log("稼働パネル数：" + battleObject.GetComponent<UnitMotionControl>().paneler);
                    switch (ac.life)
                    {
                        case "Death":
                            UnityEngine.Debug.Log("死亡モーション");
                            yield return new WaitForSecondsSkipFunc(-1f, () =>
                            {
                                return battleObject.GetComponent<UnitMotionControl>().paneler > 0;
                            });
                            yield return StartCoroutine(battleObject.GetComponent<UnitMotionControl>().Dead());
                            break;

                        case "Resuscitation":
                            UnityEngine.Debug.Log("蘇生モーション");
                            yield return new WaitForSecondsSkipFunc(-1f, () =>
                            {
                                return battleObject.GetComponent<UnitMotionControl>().paneler > 0;
                            });
                            yield return StartCoroutine(battleObject.GetComponent<UnitMotionControl>().Resuscitation());
                            battleObject.GetComponent<UnitMotionControl>().Normal();
                            break;

                        case "Recovery":
                        case "Revive":
                            UnityEngine.Debug.Log("再生モーション");
                            yield return new WaitForSecondsSkipFunc(-1f, () =>
                            {
                                return battleObject.GetComponent<UnitMotionControl>().paneler > 0;
                            });
                            yield return StartCoroutine(battleObject.GetComponent<UnitMotionControl>().Recovery(this.camera, ac.life));
                            battleObject.GetComponent<UnitMotionControl>().Normal();
                            break;

                        default:
                            UnityEngine.Debug.Log("通常待機モーション");
                            battleObject.GetComponent<UnitMotionControl>().Normal();
                            break;
                    }
                }
            }
            else
            {
                // Inactive guards and guards above level 0 only wait their delay and show the
                // panel.
                UnityEngine.Debug.Log("再生遅延[" + ac.active + "]：" + ac.delay);
                yield return new WaitForSecondsRealtime(ac.delay);

                if (viewPlate && ac.off == false)
                {
                    StartCoroutine(battleObject.GetComponent<UnitMotionControl>().Panel(ac));
                }
            }

            // Same closing bookkeeping as Attack, without resetting the defender-sound flag.
            isAction--;
            hierarchy[ac.hierarchy] -= 1;

            exec_time = Time.realtimeSinceStartup - exec_time;

            UnityEngine.Debug.Log("<color=green>＋[" + ac.hierarchy + "]防御側処理終了(" + ac.side + "." + ac.local + ")--[処理時間：" + exec_time.ToString("0.00000") + "]</color>");

            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return isAction > 0;
            });

            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return skillCutinCtrl.isShow;
            });
            UnityEngine.Debug.Log("＋＋＋ 防御側行動処理完全終了 ＋＋＋");
        }

        #endregion

        public IEnumerator SpecialGaugeUpdate(SpecialCode sc)
        {
            // The first argument here is 1 rather than -1, and the predicate is true while any
            // Attack or Guard is running. After that, the gauge for sc.side is updated only when
            // the cue carried values.
            yield return new WaitForSecondsSkipFunc(1f, () =>
            {
                return isAction > 0;
            });

            if (sc.sp.Count > 0)
            {
                UnityEngine.Debug.Log("防御側SPゲージ変動：" + string.Join("/", sc.sp.ConvertAll<string>(a=> { return a.ToString(); }).ToArray()));
                spGauges[sc.side].SetValues(sc.sp, sc.side);
            }
        }

        /// <summary>
        /// 死亡等本来の立ち姿勢に戻さなければいけない場合ここで戻す
        /// </summary>
        public void EnemySpriteUpdate()
        {
            // Enemy division index i drives unitSpriteEnemy[i], so enemy division order must match
            // the sprite slots. Empty or dead divisions are left in their current pose.
            for (int i=0; i < calc.BTL_Enemy.division.Count; i++)
            {
                if (CoreExtensions.IsNull(calc.BTL_Enemy.division[i]) || calc.BTL_Enemy.division[i].DEATH)
                    continue;

                GameObject battleObject = this.GetSideObject(1)[i];
                UnityEngine.Debug.Log("通常待機モーション");
                battleObject.GetComponent<UnitMotionControl>().Normal();
            }
        }

        IEnumerator UpdateStatus(StatusCode c)
        {
            UnityEngine.Debug.Log("<color=blue>--ステータス更新[" + c.num + "/" + c.enable + "/"+nonAttackFx+"]--</color>");

            // A disabled status cue does nothing at all: no waits and no panel update.
            if (c.enable == false)
            {
                yield break;
            }
            // Setting only forces nonAttackFx to true, and since the field is shared, it also
            // switches guards that read it later to the hitDelay stagger.
            if (c.only)
            {
                nonAttackFx = true;
            }

            // Same chain cut-in wait and level gate as Attack and Guard, but this coroutine does
            // not raise hierarchy itself.
            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return assaultChainCtrl.isShow;
            });

            UnityEngine.Debug.Log("【ステータス】ヒエラルキー処理待機[" + c.hierarchy + "]：" + string.Join("/", hierarchy.ConvertAll<string>(a => { return a.ToString(); }).ToArray()));
            switch (c.hierarchy)
            {
                case 1:
                    yield return new WaitForSecondsSkipFunc(-1f, () =>
                    {
                        return hierarchy[0] > 0;
                    });
                    break;

                case 2:
                    yield return new WaitForSecondsSkipFunc(-1f, () =>
                    {
                        return hierarchy[0] > 0 || hierarchy[1] > 0;
                    });
                    break;

                case 3:
                    yield return new WaitForSecondsSkipFunc(-1f, () =>
                    {
                        return hierarchy[0] > 0 || hierarchy[1] > 0 || hierarchy[2] > 0;
                    });
                    break;
            }
            UnityEngine.Debug.Log("【ステータス】ヒエラルキー処理待機終了[" + c.hierarchy + "]：" + string.Join("/", hierarchy.ConvertAll<string>(a => { return a.ToString(); }).ToArray()));

            // When attack particles are in use, the predicate is true until attackFx.Count reaches
            // maxParticle.
            if (!nonAttackFx)
            {
                UnityEngine.Debug.Log("[" + c.maxParticle + "]攻撃パーティクル作成終了待ち(ステータス)：" + attackFx.Count);
                yield return new WaitForSecondsSkipFunc(-1f, () =>
                {
                    return c.maxParticle != attackFx.Count;
                });
            }

            // With particles, the update waits for attackFx[hit] to report a hit; otherwise it
            // waits hitDelay * hit, so hit 0 updates at once.
            if (!nonAttackFx && c.maxParticle > 0)
            {
                yield return new WaitForSecondsSkipFunc(-1f, () =>
                {
                    return !attackFx[c.hit].GetComponent<ParticleSetter>().isHit;
                });
                UnityEngine.Debug.Log("ステータス[" + c.hit + "]ヒットしましたよ！" + attackFx[c.hit].GetComponent<ParticleSetter>().isHit);
            }
            else
            {
                yield return new WaitForSeconds(hitDelay * c.hit);
            }

            // Side 0 updates a player panel. Any other side updates an enemy panel, after
            // optionally moving the target mark.
            switch (c.side)
            {
                case 0:
                    StartCoroutine(statusCtrlPlayer[c.num].UpdateStatus(c));
                    break;

                default:
                    if (c.target == true)
                    {
                        statusGroupCtrlEnemy.target = c.num;
                        statusGroupCtrlEnemy.SetTargetMark();
                        UnityEngine.Debug.Log("ターゲット表示：" + c.num);
                    }
                    StartCoroutine(statusCtrlEnemy[c.num].UpdateStatus(c));
                    break;
            }
            UnityEngine.Debug.Log("<color=blue>--ステータス更新終了[" + c.num + "]--</color>");

            // The predicate is true while any Attack or Guard is running, so this coroutine ends
            // only after the exchange does.
            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return isAction > 0;
            });
            UnityEngine.Debug.Log("＋＋＋ ステータス処理完全終了 ＋＋＋");
        }

        /// <summary>
        /// 既戦闘情報リセット
        /// 戦立ち絵の撤退アニメを撤退遷移画面以外に持ち越さない
        /// </summary>
        public void InitTotal()
        { 
            // Only active sprites are reset; hidden slots keep whatever state they had.
            for(int i =0;i<unitSpritePlayer.Count;i++)
            {
                if(unitSpritePlayer[i].activeSelf)
                {
                    unitSpritePlayer[i].GetComponent<UnitMotionControl>().InitTotal();
                }
            }
            for(int i=0;i<unitSpriteEnemy.Count;i++)
            {
                if(unitSpriteEnemy[i].activeSelf)
                {
                    unitSpriteEnemy[i].GetComponent<UnitMotionControl>().InitTotal();
                }
            }
        }

        #endregion

        #region イベント会話
        public IEnumerator BattleScript(ScriptCode _sc)
        {
            // The predicate is true while any Attack or Guard is running, so dialogue starts only
            // after the exchange's animations.
            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return isAction > 0;
            });

            UnityEngine.Debug.Log("戦闘会話(.IsShow:"+battleScript.GetComponent<ScriptControl>().IsShow+"):" + _sc.lines);
            // The script object becomes the modal only when it is not already showing, so
            // consecutive script cues reuse one modal.
            if (battleScript.GetComponent<ScriptControl>().IsShow == false)
            {
                UnityEngine.Debug.Log("＋＋モーダル化[" + battleScript.name + "]＋＋＋");
                CoreModalControl.Instance.ActiveModal(battleScript);

            }

            // Runs the lines to completion, then puts waitCanvas back as the active modal.
            yield return StartCoroutine(battleScript.GetComponent<ScriptControl>().ViewScript(_sc));

            UnityEngine.Debug.Log("＋＋モーダル化[" + waitCanvas.name + "]＋＋＋");
            CoreModalControl.Instance.ActiveModal(waitCanvas);
        }

        public IEnumerator BattleScriptEnd()
        {
            // Restores the modal before hiding the script.
            CoreModalControl.Instance.RestorModal();

            UnityEngine.Debug.Log("<b>IsShow=</b>" + this.battleScript.GetComponent<ScriptControl>().IsShow);
            battleScript.GetComponent<ScriptControl>().HideScript();
            UnityEngine.Debug.Log("戦闘会話終了");
            yield break;
        }
        #endregion

        #region ViewCue処理

        public override void OnExecCue(string[] tag)
        {
            // tag[0] is the command and the remaining entries are parsed by each code's Decode. A
            // command that matches no case is ignored.
            UnityEngine.Debug.Log(tag[0]+".タグ処理：tag["+string.Join("/", tag)+"]");
            switch (tag[0])
            {
                #region 戦場作成
                case "open":
                    // Uses the latest register code, although ShowMotion does not read it.
                    StartCoroutineSynchronized(ShowMotion(registerCode));
                    break;

                case "close":
                    StartCoroutineSynchronized(CloseMotion());
                    break;

                case "register":
                    // A fresh code replaces the previous one, so camera and target-mark lookups
                    // read the latest register cue.
                    registerCode = new RegisterCode();
                    registerCode.Decode(tag);
                    StartCoroutineSynchronized(BattleInit(registerCode));
                    UnityEngine.Debug.Log("<b>[" + tag[0] + "]戦場作成</b>");
                    break;

                case "sprite":
                    SpriteCode spriteCode = new SpriteCode();
                    spriteCode.Decode(tag);
                    StartCoroutineSynchronized(MakeSprite(spriteCode));
                    UnityEngine.Debug.Log("<b>[" + tag[0] + "]敵ユニットスプライト作成</b>");
                    break;

                case "field":
                    break;

                case "status":
                    StatusCode statusCode = new StatusCode();
                    statusCode.Decode(tag);

                    // Only the exact patterns "Create" and "Update" start work; any other pattern
                    // is decoded and then dropped.
                    if (statusCode.pattern == "Create")
                    {
                        StartCoroutineSynchronized(MakeStatus(statusCode));
                    }

                    if(statusCode.pattern == "Update")
                    {
                        StartCoroutineSynchronized(UpdateStatus(statusCode));
                    }

                    UnityEngine.Debug.Log("<b>[" + tag[0] + "]ステータスの作成と更新</b>");
                    break;
                #endregion

                #region 連携カットイン
                case "assault":
                    AssaultCutinCode acc = new AssaultCutinCode();
                    acc.Decode(tag);

                    StartCoroutineSynchronized(Cutin(acc));
                    UnityEngine.Debug.Log("<b>[" + tag[0] + "]カットイン</b>");
                    break;
                #endregion

                #region 行動系
                case "SpecialGauge":
                    SpecialCode sc = new SpecialCode();
                    sc.Decode(tag);
                    StartCoroutineSynchronized(SpecialGaugeUpdate(sc));
                    UnityEngine.Debug.Log("<b>[" + tag[0] + "]奥義ゲージ</b>");
                    break;

                case "action":
                    ActionCode ac = new ActionCode();
                    ac.Decode(tag);
                    // Called directly; Action starts the attack or guard coroutine itself,
                    // depending on the type.
                    Action(ac);

                    UnityEngine.Debug.Log("<b>[" + tag[0] + "]行動</b>");
                    break;

                case "roundEndAttack":
                    UnityEngine.Debug.Log("<b>[" + tag[0] + "]継続用初期化</b>");
                    // Sets the dot-play flag on the battle control, which OnPassiveWaitModal
                    // clears, and switches the particle player to its simple attack mode.
                    ctrl.isPlayDot = true;
                    particlePlayer.SetSimpleAttack();
                    break;
                #endregion

                #region 戦闘待機関連
                case "modal":
                    // Runs synchronously, since showing the wait modal involves no waiting.
                    this.OnActiveWaitModal();
                    break;

                case "restore":
                    StartCoroutineSynchronized(this.OnPassiveWaitModal());
                    break;

                case "lastAttack":
                    StartCoroutineSynchronized(this.RoundBattlingEnd());
                    break;

                case "nextRound":
                    StartCoroutineSynchronized(this.NextRound());
                    break;

                case "VsResult":
                    // tag[1] is parsed as an int before anything starts, so a missing or
                    // non-numeric outcome throws here and no plate is shown.
                    StartCoroutineSynchronized(this.ShowResultPlate(int.Parse(tag[1])));
                    break;

                case "result":
                    // Decodes into the shared resultCode before ShowResult reads it.
                    resultCode.Decode(tag);
                    StartCoroutineSynchronized(this.ShowResult());
                    UnityEngine.Debug.Log("<b>[" + tag[0] + "]戦闘結果表示</b>");
                    break;

                case "script":
                    ScriptCode _sc = new ScriptCode();
                    _sc.Decode(tag);
                    StartCoroutineSynchronized(BattleScript(_sc));
                    break;

                case "scriptEnd":
                    StartCoroutineSynchronized(BattleScriptEnd());
                    break;
                #endregion

                #region 終了時処理
                case "blackin":
                    StartCoroutineSynchronized(this.BlackIn());
                    break;

                case "blackout":
                    StartCoroutineSynchronized(this.BlackOut());
                    break;

                case "standbyUpdata":
                    break;
                    #endregion
            }
        }
        #endregion

        public override void SetInitialize(object obj)
        {
        }

        public override void DrawUpdate()
        {
        }

        #region etc


        private IEnumerator test()
        {
            WaitForSecondsSkipEvent wfud = null;
            yield return new WaitForSecondsSkipFunc(-1f, () =>
            {
                return true;
            });
            wfud.OnSkip();
            yield return new WaitForSecondsSkipEvent(-1f, ref wfud);
        }
        #endregion
    }
}
