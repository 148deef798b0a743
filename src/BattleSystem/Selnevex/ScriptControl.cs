/*
 * Shows in-battle dialogue one line per ViewScript run, on a panel with two portrait slots, a name
 * plate and a text box. ViewScript first waits on the panel's active state, which OnOpen sets. It
 * then clears both portraits and texts, slides in the speaker's portrait for side 0 or 1, plays an
 * optional voice, and types the line with TypefaceAnimator. OnOpen and OnClose show and hide the
 * panel, and OnClose also calls view.WaitReleaser. A click while text is typing finishes it at
 * once. HideScript deactivates the object, first restoring the modal when the last line had end
 * set.
 */
using CoreSystem;
using CoreSystem.SoundManager;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using DG.Tweening;
using EventSystem = UnityEngine.EventSystems.EventSystem;

namespace BattleSystem.Selnevex
{
    public class ScriptControl : ControlBase
    {
        [SerializeField]
        private BattleView view;
        [SerializeField]
        private BattleCalc calc;
        /// <summary>
        /// Copied from each ScriptCode; HideScript restores the modal only when the most recently
        /// shown line had end set.
        /// </summary>
        private bool end;
        private bool isClick;
        private Coroutine clickWait;

        public GameObject panel;
        public List<GameObject> image;
        public Text namePlate;
        public GameObject lines;

        private DataSet.GameData gamedata
        {
            get
            {
                return UserDataSet.Save.gameData;
            }
        }

        public override void ResetControlComponents()
        {
            this.SetControlComponents();
        }

        public override void SetControlComponents()
        {
            return;
        }

        private void Awake()
        {
            return;
        }

        /// <summary>
        /// Both portraits are reset to no sprite and full transparency, so a slot this line doesn't
        /// use stays invisible.
        /// </summary>
        public void Init()
        {
            Debug.Log((object)"戦闘会話開始");
            this.image[0].GetComponent<Image>().sprite = (Sprite)null;
            this.image[1].GetComponent<Image>().sprite = (Sprite)null;
            this.image[0].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f);
            this.image[1].GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f);
            this.namePlate.text = string.Empty;
            this.lines.GetComponent<Text>().text = string.Empty;
            this.gameObject.SetActive(true);
            this.isClick = false;
        }

        public IEnumerator ViewScript(ScriptCode SC)
        {
            // Holds setup until the panel's active state, which OnOpen switches on, lets the wait
            // pass.
            yield return (object)new WaitForSecondsSkipFunc(-1f, () => !this.panel.activeSelf);

            end = SC.end;
            Init();
            var stat = 0;
            // Side picks the portrait slot and the slide start. Side 0 slides in from x 560 with
            // the name right-aligned, and side 1 from -560 left-aligned. Any other side centers
            // the name and shows no portrait.
            switch (SC.side)
            {
                case 0:
                    stat = 560;
                   namePlate.alignment = TextAnchor.MiddleRight;
                    break;
                case 1:
                    stat = -560;
                   namePlate.alignment = TextAnchor.MiddleLeft;
                    break;
                default:
                    namePlate.alignment = TextAnchor.MiddleCenter;
                    break;
            }
            namePlate.text = SC.name;
            if(SC.side == 0 || SC.side == 1)
            {
                // The sprite is loaded by SC.image, and the image is sized to it before being made
                // opaque.
                image[SC.side].GetComponent<Image>().sprite = AssetLoad.Load<Sprite>("" + SC.image);
                image[SC.side].GetComponent<Image>().SetNativeSize();
                image[SC.side].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                // From() makes the tween start at the offset and end at the slot's laid-out x,
                // over 0.75 seconds scaled by view.xWait.
                image[SC.side].GetComponent<RectTransform>().DOAnchorPosX((float)stat, 0.75f * view.xWait).From().SetEase(Ease.OutCubic);
            }
            yield return new WaitForSecondsRealtime(0.25f * view.xWait);

            // The voice is skipped when it is null, empty or the literal "none".
            if (SC.voice != "none" && !string.IsNullOrEmpty(SC.voice))
            {
                 SoundManager5.Instance.PlaySound(string.Empty, SC.voice, 0.0f);
            }
            // Typing time grows with line length: 40 characters at 0.075 s each with xWait 1 take
            // 3 seconds. The length is taken before semicolons are turned into line breaks.
            float time = (float)SC.lines.Length * 0.075f * view.xWait;
            lines.GetComponent<TypefaceAnimator>().duration = time;
            lines.GetComponent<Text>().text = SC.lines.Replace(";", "\n");
            lines.GetComponent<TypefaceAnimator>().Play();
            // Waits on the animator's isPlaying flag, which OnClick can end early.
            yield return new WaitForSecondsSkipFunc(-1f, () => lines.GetComponent<TypefaceAnimator>().isPlaying);
            isClick = false;
            yield break;
        }

        private void WaitClick()
        {
            this.isClick = true;
            Debug.Log((object)"※ScriptControl:クリック待ち通過：");
        }

        public void HideScript()
        {
            Debug.Log((object)"戦闘会話終了");
            if (this.end)
                CoreModalControl.Instance.RestorModal(this.gameObject, false);
            this.gameObject.SetActive(false);
        }

        public void OnNext()
        {
            Debug.Log((object)"<color=red><b>ScriptDialog.OnNext()</b></color>");
            OnlockInput();
        }

        /// <summary>
        /// IsShow makes a repeat call do nothing while the panel is shown, so OnUnlockInputFirst
        /// runs once per opening.
        /// </summary>
        public override IEnumerator OnOpen()
        {
            Debug.Log((object)("<color=red><b>ScriptDialog.OnOpen(" + (object)this.IsShow + ")</b></color>"));
            if (!IsShow)
            {
                IsShow = true;
                this.panel.SetActive(true);
                OnUnlockInputFirst();
                Debug.Log((object)("戦闘会話.OnOpen() panel=" + (object)this.panel.activeSelf));
            }
            yield break;
        }

         public override IEnumerator OnClose()
        {
            Debug.Log((object)"<color=red><b>ScriptDialog.OnClose()</b></color>");
            IsShow = false;
            this.panel.SetActive(false);
            this.view.WaitReleaser();
            yield break;
        }

        public override void OnKeyUpdate()
        {
            return;
        }

        public override void OnRightClick()
        {
            return;
        }

        /// <summary>
        /// Clicks matter only while text is typing. Progress is forced to 1 before Stop, which also
        /// ends the isPlaying wait in ViewScript.
        /// </summary>
        public override void OnClick()
        {
            if (!this.lines.GetComponent<TypefaceAnimator>().isPlaying)
                return;
            Debug.Log((object)"おんくりっく！");
            this.lines.GetComponent<TypefaceAnimator>().progress = 1f;
            this.lines.GetComponent<TypefaceAnimator>().Stop();
        }
    }
}
