/*
 * Runs the battle result screen. The Initialize coroutine loads the portrait, background music,
 * unit faces and treasure icons, builds one result prefab per unit and per item, and slides the
 * portrait in while a voice line plays. It then waits for that slide to end before starting each
 * unit's animation and the gold and ether gauges. isMove counts tweens still moving, and Close
 * uses it to decide between finishing them at once and starting the fade-out. The close button
 * stays disabled from Start until every prefab has been built.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using CoreSystem;
using DataSystem;
using CoreSystem.SoundManager;


/// <summary>
/// バトルのリザルト画面
/// </summary>
namespace BattleSystem.Selnevex {
    /// <summary>
    /// Needs its serialized references, including the three result prefabs and the view whose xWait
    /// scales gauge durations, set in the inspector.
    /// </summary>
    public class BattleResultControl : MonoBehaviour {
        // 計算クラス
        [SerializeField]
        BattleCalc calc;
        // コントロールクラス
        [SerializeField]
        BattleControl ctrl;
        // ビュークラス
        [SerializeField]
        BattleView view;
        // リザルト内容
        [SerializeField]
        private Image fadePanel;
        [SerializeField]
        private Image characterImage;
        [SerializeField]
        private GameObject mainMemberParent;
        [SerializeField]
        private GameObject ReserveMemberParent;
        [SerializeField]
        private GameObject itemParent;
        /// <summary>
        /// Holds every unit prefab made in Initialize, main and reserve alike, in the order of
        /// rc.units, so the later loop can start their animations.
        /// </summary>
        List<GameObject> facePrefabList = new List<GameObject>();
        [SerializeField]
        private GameObject mainMemberPrefab;
        [SerializeField]
        private GameObject ReserveMemberPrefab;
        List<GameObject> itemPrefabList = new List<GameObject>();
        [SerializeField]
        private GameObject itemPrefab;
        [SerializeField]
        private List<Sprite> characterImageList;
        [SerializeField]
        private Button close;
        [SerializeField]
        private TextMeshProUGUI gold;
        [SerializeField]
        private TextMeshProUGUI ether;
        [SerializeField]
        GameObject next;
        [SerializeField]
        GameObject nextImage;
        /// <summary>
        /// Keeps the ResultCode given to Initialize; the prefab Init calls, treasure setup, voice
        /// and gauges all read from it.
        /// </summary>
        ResultCode code;
        /// <summary>
        /// Counts tweens still running: raised before the portrait slide and lowered in its
        /// OnComplete, then read by Initialize's wait and by Close.
        /// </summary>
        public int isMove;
        public int isCreate;
        /// <summary>
        /// isFade is true only while a Fade tween runs; isShow turns true in Initialize and false
        /// once any fade completes.
        /// </summary>
        public bool isFade;
        public bool isShow;

        // 立ち絵の表示位置
        List<Vector2> characterPosition = new List<Vector2>() { new Vector2(1070, 0), new Vector2(354, 0) };
        private void Start() {
            // 画面を閉じるを押せないようにしておく
            close.enabled = false;
        }

        void Update() {
            
        }


        //【必須】　結果表示初期化　【予約語】
        //  ResultCode rc : リザルト内容
        public IEnumerator Initialize(ResultCode rc) {
            isShow = true;
            code = rc;
            characterImage.sprite = AssetLoad.Load<Sprite>("faces@" + rc.image);

            // 【追加】
            // BGMの再生
            yield return AssetLoad.AssetBundleMount("musicaudio/tn06_bgm45");
            SoundManager5.Instance.PlayBgm("musicaudio/tn06_bgm45");

            // 【追加】
            // ゴールドとエーテルの表示を初期化
            gold.GetComponent<GaugeControl>().InitGauge(0, "0");
            ether.GetComponent<GaugeControl>().InitGauge(0, "0");

            // ユニットの情報を表示
            for (int i = 0; i < rc.units.Count; i++) {
                // Units numbered below 5, that is 0 to 4, go to the main row with
                // ResultMainUnitControl, and 5 and above go to the reserve row with
                // ResultSubUnitControl.
                GameObject prefab;
                // メインメンバーの場合
                if (rc.units[i].number < 5) {
                    // プレハブを生成
                    prefab = Instantiate(mainMemberPrefab, mainMemberParent.transform);
                    // 【追加】
                    // ユニットの表情を取得
                    var fn =  $"faces@bf_{rc.units[i].face.ToString("0000")}:E{"00"}";
                    // The face number is padded to four digits, so face 12 becomes
                    // "faces@bf_0012:E00"; the bundle is mounted, the sprite loaded, then the
                    // bundle unmounted straight away.
                    yield return AssetLoad.AssetBundleMount(fn);
                    Sprite sp = AssetLoad.Load<Sprite>(fn);
                    AssetLoad.AssetBundleUnMount(fn);
                    // ユニット情報を新しいプレハブにセット
                    prefab.GetComponent<ResultMainUnitControl>().Init(this, code.units[i], sp);
                }
                else {
                    // プレハブを生成
                    prefab = Instantiate(ReserveMemberPrefab, ReserveMemberParent.transform);
                    // 【追加】
                    // ユニットの表情を取得
                    var fn = $"faces@bf_{rc.units[i].face.ToString("0000")}:E{"00"}";
                    yield return AssetLoad.AssetBundleMount(fn);
                    Sprite sp = AssetLoad.Load<Sprite>(fn);
                    AssetLoad.AssetBundleUnMount(fn);
                    // ユニット情報を新しいプレハブにセット
                    prefab.GetComponent<ResultSubUnitControl>().Init(this, code.units[i], sp);
                }
                //【追加】ユニットの表情をリストに追加しておく
                facePrefabList.Add(prefab);
            }

            // Treasure icons are loaded by "itemresource@" plus the item id, with no bundle
            // mounted here.
            for (int i = 0; i < rc.treasure.Count; i++) {
                // プレハブを生成
                GameObject prefab = Instantiate(itemPrefab, itemParent.transform);
                // アイテム情報を新しいプレハブにセット
                prefab.GetComponent<ResultItemControl>().Initialize(this, code.treasure[i], AssetLoad.Load<Sprite>("itemresource@" + rc.treasure[i].id));
            }

            // 画面を表示
            GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

            //画面を閉じるボタンを押せるようにする
            close.enabled = true;

            // 【追加】
            // 移動中のプラス
            isMove++;
            // 立ち絵を移動
            characterImage.GetComponent<RectTransform>().DOAnchorPos(characterPosition[1], 2).SetEase(Ease.OutCubic).OnComplete(() => {
                // 移動中のマイナス
                isMove--;
            });
            // 【変更】AssetBundle読込
            yield return AssetLoad.AssetBundleMount("voiceaudio/" + code.voice);
            // The clip is loaded while its bundle is mounted and the bundle is unmounted before
            // playback, so PlayVoice receives the clip object itself.
            AudioClip audioClip = AssetLoad.Load<AudioClip>("voiceaudio/" + code.voice);
            AssetLoad.AssetBundleUnMount("voiceaudio/" + code.voice);
            SoundManager5.Instance.PlayVoice(audioClip, code.voice, true);

            Debug.Log("isMove=" + isMove);
            // 画面が表示されるまで計算を進めない
            yield return new WaitForSecondsSkipFunc(-1, () => {
                // The condition stays true until the portrait slide's OnComplete brings isMove
                // back to 0, so unit animations and gauges start only after the slide.
                return isMove > 0;
            });

            //立ち絵を呼び出す
            for (int i = 0; i < facePrefabList.Count; i++) {
                // Each prefab carries one of the two controls; after each Play the coroutine
                // yields a frame, so unit animations begin one frame apart.
                if (facePrefabList[i].GetComponent<ResultMainUnitControl>()) {
                    facePrefabList[i].GetComponent<ResultMainUnitControl>().Play();
                    yield return null;
                }
                if (facePrefabList[i].GetComponent<ResultSubUnitControl>()) {
                    facePrefabList[i].GetComponent<ResultSubUnitControl>().Play();
                    yield return null;
                }
            }

            // ゴールド加算
            gold.GetComponent<GaugeControl>().PlayGauge(code.gold, 1 * view.xWait);
            // エーテル加算
            ether.GetComponent<GaugeControl>().PlayGauge(code.ether, 1 * view.xWait);

            // 画面遷移案内を有効化
            next.SetActive(true);
            // Moves the arrow 25 units right of its current spot over one second, restarting
            // endlessly because the loop count is -1.
            nextImage.GetComponent<RectTransform>().DOAnchorPosX(25, 1f).SetRelative().SetEase(Ease.Linear).SetLoops(-1, LoopType.Restart);
        }

        // アクション　フェード
        public void Fade(bool sw) {
            // true fades the panel to opaque and false to clear; either way, completion sets
            // isShow false.
            fadePanel.DOFade(sw ? 1 : 0, 1f).SetEase(Ease.InOutExpo).OnStart(() => {
                isFade = true;
            }).OnComplete(() => {
                isFade = false;
                isShow = false;
            });
            // Unmounts every bundle whose name contains "musicaudio" right away rather than when
            // the fade finishes.
            AssetLoad.AssetBundleUnMountContains("musicaudio");

        }

        // アクション　閉じる（外部参照用）
        public void Close() {
            Debug.Log($"画面クローズ[isMove={isMove}]");
            // While a tween is moving, the first Close skips every DOTween tween to its end, and
            // their OnComplete handlers lower isMove; a later Close then starts the fade.
            if (isMove > 0) {
                DOTween.CompleteAll();
                Debug.Log("DOTween.CompleteAll()");
            } else {
                Fade(true);
                Debug.Log("フェード開始");
            }
        }
    }
}
