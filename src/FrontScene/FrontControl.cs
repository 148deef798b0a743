/*
 * Runs the front screen as a modal that opens itself in Start. The first OnOpen after a close
 * resets the bottom menu to mode 0 and refreshes the character side data. It then optionally
 * mounts and plays the BGM named in SceneBottomMenuHandler.selectBGM and sets the character
 * sprite. Input is unlocked only after the open motion. OnClose clears IsShow so that the next
 * open repeats the full setup.
 */
using CoreSystem;
using CoreSystem.Resource;
using CoreSystem.SoundManager;
using FrontScene;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnitScene;

namespace FrontScene
{
    public class FrontControl : ControlBase, IModalStartDelay
    {
        [SerializeField]
        [SetComponent("SceneBottomCanvas")]
        SceneBottomMenuHandler _SceneBottomMenuHandler = null;
        [SerializeField]
        [SetComponent("EventCanvas/CharaSide")]
        CharaSideHandler _charaSide = null;
        [SerializeField]
        Image _charaImage = null;
        /// <summary>
        /// Sprite source for the character image; its chara array is indexed by
        /// SceneBottomMenuHandler.selectChar in OnOpen.
        /// </summary>
        [SerializeField]
        FrontImageObject _frontImageObject = null;

        private void Awake()
        {

        }

        void Start()
        {
            CoreModalControl.Instance.ActiveModal(gameObject);
        }

        // Update is called once per frame
        void Update()
        {

        }

        #region MODALPOINT(モーダルメソッド)

        /// <summary>
        /// 開く時の設定.
        /// </summary>
        /// <returns>演出</returns>
        public override IEnumerator OnOpen()
        {
            // A repeated open while IsShow is already true skips every setup step below, so the
            // BGM and sprite are only set on the first open after a close.
            if (IsShow)
            {
                OnUnlockInput();
                yield break;
            }
            IsShow = true;
            SceneBottomMenuHandler.buttonMode = 0;
            _SceneBottomMenuHandler.UpdateBottomMenu();
            //タイトルコール
            FunctionSet.Instance.gameloop.OnOpenCheck();
            //情報を取得して更新する.
            _charaSide.UpdateSetData();
            //BGMを設定する.
            if(!string.IsNullOrEmpty(SceneBottomMenuHandler.selectBGM))
            {
                // The bundle path is the fixed prefix plus the selected name, so a selectBGM of
                // "theme" gives "musicaudio/theme". The same path is passed to the load call once
                // the mount coroutine has finished.
                var rec = "musicaudio/" + SceneBottomMenuHandler.selectBGM;
                yield return AssetLoad.AssetBundleMount(rec);
                AudioClip ac = AssetLoad.LoadToUnMount<AudioClip>(rec);
                // If no clip comes back, the current BGM is left as it is and opening continues.
                if (ac != null)
                {
                    SoundManager5.Instance.PlayBgm(ac, SceneBottomMenuHandler.selectBGM, 2, 0.0f);
                }
            }
            // selectChar indexes chara directly, so it must lie within 0 to chara.Length - 1 or
            // this throws IndexOutOfRangeException.
            _charaImage.sprite = _frontImageObject.chara[SceneBottomMenuHandler.selectChar];
            // The open motion is optional; without a _FrontView the screen opens at once.
            if (_FrontView != null)　yield return _FrontView.OpenMotion();
            // Called only after the BGM load and open motion have completed, so this comes after
            // all the awaited steps.
            OnUnlockInputFirst();
            InformationCutinControl.Instance.SetDialogId(10, null);
            yield break;
        }

        /// <summary>
        /// 閉じる時の設定.
        /// </summary>
        /// <returns>演出</returns>
        public override IEnumerator OnClose()
        {
            // Clearing IsShow makes the next OnOpen run the full setup again instead of the short
            // path.
            IsShow = false;
            OnlockInput();
            if (_FrontView != null) yield return _FrontView.CloseMotion(0.2f, 0.0f);
            yield break;
        }

        #endregion

        #region OnKeyUpdate(キー操作とか)
        /// <summary>
        /// キーを押された時とかの反応.
        /// ボタン登録型.
        /// </summary>
        public override void OnKeyUpdate()
        {

        }
        /// <summary>
        /// キーを押された時とかの反応.
        /// ボタン登録型.
        /// </summary>
        public override void OnRightClick()
        {

        }
        #endregion
    }
}
