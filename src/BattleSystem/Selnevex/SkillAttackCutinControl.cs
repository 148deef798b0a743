/*
 * Plays the skill-attack cut-in. InitStart stores the ActionCode, and Init places the portrait and
 * skill-name panels off screen on the acting side and tints the back line. MoveSkillPane then
 * slides both panels in and starts the voice, and PanelFadeOut later fades every graphic and
 * restores each to its start state. isMove goes up by one for each slide tween Init expects and
 * down as each one finishes. isShow stays true from Init until the text fade completes.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;
using CoreSystem;
using CoreSystem.SoundManager;

namespace BattleSystem.Selnevex
{
    /// <summary>
    /// スキルアタック使用時のカットイン演出を制御します。
    /// </summary>
    public class SkillAttackCutinControl : MonoBehaviour
    {
        /// <summary> 表示位置 </summary>
        [SerializeField] private List<Vector3> imagePosition = new List<Vector3>() { new Vector3(900, -220, 0), new Vector3(0, -220, 0) };
        /// <summary> 表示位置 </summary>
        [SerializeField] private List<Vector3> textPosition = new List<Vector3>() { new Vector3(900, -285, 0), new Vector3(64, -285, 0) };
        /// <summary> 背景ラインの色替え </summary>
        public static List<string> color = new List<string>() { "#FFFFFFFF", "#FB4141FF", "#76EEFFFF", "#7EF247FF", "#B6B107FF", "#FFFDC5FF", "#583681FF" };
        /// <summary> 制御用移動中フラグ </summary>
        public int isMove;

        [SerializeField] private BattleView view;
        /// <summary> カットインベース </summary>
        [SerializeField] private GameObject cutinBase;
        /// <summary> カットインバックライン </summary>
        [SerializeField] private GameObject cutinBackLine;
        /// <summary> スキル表示ベース </summary>
        [SerializeField] private GameObject face;
        /// <summary> スキル表示ベース </summary>
        [SerializeField] private GameObject flame;
        /// <summary> スキル表示ベース </summary>
        [SerializeField] private GameObject skill;
        /// <summary> スキル名ベース </summary>
        [SerializeField] private TextMeshProUGUI text;

        /// <summary> スキルの画像の有無 </summary>
        private bool isImage;
        /// <summary> カットインの表示中フラグ </summary>
        public bool isShow;
        /// <summary> カットインのバックカラー </summary>
        Color backColor;
        /// <summary>
        /// GetSidePosition and PlayVoice read this, and InitStart assigns it before either is used.
        /// </summary>
        ActionCode act;

        /// <summary>
        /// 左右出現場所変更。
        /// </summary>
        /// <param name="vec"></param>
        /// <returns></returns>
        private Vector2 GetSidePosition(Vector3 vec)
        {
            // Side 0 keeps the stored x and any other side mirrors it, so imagePosition[0] (900,
            // -220) becomes (-900, -220) for side 1. The z value is dropped.
            return new Vector2((act.side == 0) ? vec.x : -vec.x, vec.y);
        }

        /// <summary>
        /// 初期化処理(スキルアタック発動時)
        /// </summary>
        /// <param name="ac">ActionCode</param>
        /// <param name="sp">スキルの画像データ</param>
        public void InitStart(ActionCode ac, Sprite sp)
        {
            // This is assigned first because Init and MoveSkillPane read act through
            // GetSidePosition.
            act = ac;
            Init(sp, act.name, act.color);
            MoveSkillPane();
        }

        /// <summary>
        /// 初期化処理(スキルアタック)
        /// </summary>
        /// <param name="sp">スキルの画像データ</param>
        public void Init(Sprite sp,string sk,int col)
        {
            // Both panels start at entry 0 of their lists, off screen in x and mirrored for the
            // acting side.
            cutinBase.GetComponent<RectTransform>().anchoredPosition = GetSidePosition(imagePosition[0]);
            skill.GetComponent<RectTransform>().anchoredPosition = GetSidePosition(textPosition[0]);
            isShow = true;
            // Without a sprite only the skill-name tween will run, so one pending move is counted
            // and the portrait keeps whatever sprite it had. With a sprite the portrait tween adds
            // a second count.
            if (sp.IsNull())
            {
                isMove += 1;
                isImage = false;
            }
            else
            {
                isMove += 2;
                face.GetComponent<Image>().sprite = sp;
                isImage = true;
            }
            text.text = sk;
            // If parsing fails, the back line keeps its current color.
            if (ColorUtility.TryParseHtmlString(color[col], out backColor))
            {
                cutinBackLine.GetComponent<RawImage>().color = backColor;
            }
        }

        /// <summary>
        /// スキル名を表示します。
        /// </summary>
        public void MoveSkillPane()
        {
            cutinBackLine.GetComponent<BattleSystem_DORREZO.UVScroll>().Play(0);
            // The name panel waits 0.15 s and then slides for 0.15 s. The voice starts when the
            // slide starts, after the delay, and completion releases one isMove count.
            skill.GetComponent<RectTransform>().DOAnchorPos(GetSidePosition(textPosition[1]), 0.15f).SetDelay(0.15f).SetEase(Ease.OutQuad).OnStart(() => PlayVoice()).OnComplete(() => isMove -= 1);
                // This runs only when Init counted the portrait tween, which keeps isMove
                // balanced. The portrait slides for 0.25 s with no delay.
                if (isImage)
                {
                cutinBase.GetComponent<RectTransform>().DOAnchorPos(GetSidePosition(imagePosition[1]), 0.25f).SetEase(Ease.OutQuad).OnComplete(() => isMove -= 1);
                }
        }

        /// <summary>
        /// SE・ボイスの再生
        /// </summary>
        private void PlayVoice()
        {
            if (!act.voice.IsEmpty())
            {
                SoundManager5.Instance.PlayVoice("voiceaudio/" + act.voice);
            }
        }

        /// <summary>
        /// スキル名ベースをフェードアウトします。
        /// </summary>
        public void PanelFadeOut()
        {
            // After RestartFade has cleared isShow, this does nothing until the next Init.
            if (isShow)
            {
                // All five fades last 0.5 s. Each completion snaps its object back and restores
                // opaque white, so the next cut-in starts visible.
                cutinBackLine.GetComponent<RawImage>().DOFade(0f, 0.5f).OnComplete(() => RestartPosition(Vector2.zero, cutinBackLine));
                face.GetComponent<Image>().DOFade(0f, 0.5f).OnComplete(() => RestartPosition(Vector2.zero, face));
                flame.GetComponent<Image>().DOFade(0f, 0.5f).OnComplete(() => RestartPosition(Vector2.zero, flame));
                // The name panel returns to textPosition[0] as stored, without side mirroring.
                // Init applies GetSidePosition again for the next cut-in.
                skill.GetComponent<Image>().DOFade(0f, 0.5f).OnComplete(() => RestartPosition(textPosition[0], skill));
                text.DOFade(0f, 0.5f).OnComplete(() => RestartFade());
            }
        }

        /// <summary>
        /// 移動先を初期値に戻します。
        /// </summary>
        /// <param name="pos">戻し先座標</param>
        /// <param name="obj">ゲームオブジェクト</param>
        private void RestartPosition(Vector2 pos, GameObject obj)
        {
            obj.GetComponent<RectTransform>().anchoredPosition = pos;
            // Opaque white undoes both the fade and the back-line tint, and Init reapplies the
            // tint from the palette.
            obj.GetComponent<Graphic>().color = new Color(1, 1, 1, 1);
        }

        /// <summary>
        /// フェード状態を保持します。
        /// </summary>
        private void RestartFade()
        {
            text.color = new Color(1, 1, 1, 1);
            // The portrait panel is reset here rather than in a fade callback of its own, and it
            // goes to imagePosition[0] without mirroring.
            cutinBase.GetComponent<RectTransform>().anchoredPosition = imagePosition[0];
            // This is cleared last, after the text fade, so isShow stays true for the whole
            // fade-out.
            isShow = false;
        }
    }
}
