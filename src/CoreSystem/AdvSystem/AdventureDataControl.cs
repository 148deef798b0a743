/*
 * Prepares the adventure stage: it clears the background, character, camera, UI and selector
 * handlers and sets the background image and camera colour. A background texture can be handed
 * over once through the static staticBackGround and is used by the next InitProcess only. It also
 * holds stage references and static helpers that act on the global control data.
 */
using UnityEngine;
using UnityEngine.UI;
using CoreSystem.Expander;

namespace CoreSystem.AdvSystem
{
    public class AdventureDataControl : CoreMonoBehaviour
    {
        [SetComponent("BackStageHandler")]
        public BackStageHandler BackStage;
        
        [SetComponent("CharsStageHandler")]
        public CharsStageHandler CharsStage;

        [SetComponent("MainCameraHandler")]
        public MainCameraHandler MainCamera;

        [SetComponent("UiControl")]
        public AdventureUiControl UiBase;

        [SetComponent("SelectHandler")]
        public CanvasSelectHandler CanvasSelect;

        [SerializeField][SetComponent("Stage/RawImage")]
        private RawImage _RawImage;
        
        [SerializeField][SetComponent("AdvPlayer")]
        public AdventureDataModel avgDataModel;


        [SetComponent("CanvasLogControl3")]
        public CanvasLogControl3 AdvCanvasLogHandler;

        public bool standby = false;
        /// <summary>
        /// Shared across instances; consumed and reset to null by InitProcess.
        /// </summary>
        public static Texture2D staticBackGround = null;

        private void Awake()
        {
            Debug.Log($"AdventureDataControl.Awake".Magenta());
        }
        
        void Start()
        {
            
            // Sets the global stage status to start, so this needs GameDataSaveSet.Instance to
            // exist.
            GameDataSaveSet.Instance.advDataControlUser.stageStatus = AdvStageStatus.start;
            Debug.Log($"AdventureDataControl.Start".Magenta());
        }

        public void InitProcess()
        {
            this.BackStage.SetClear();
            this.CharsStage.SetClear();
            this.MainCamera.SetClear();
            this.UiBase.SetClear();
            this.CanvasSelect.SelectReset();

            // With a handed-over texture, the image is shown untinted (white, full alpha) and the
            // camera background is cleared so the image shows through; without one, the image is
            // hidden and the camera clears to black.
            if(staticBackGround != null)
            {
                _RawImage.enabled = true;
                _RawImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                _RawImage.texture = staticBackGround;
                this.MainCamera.targetCamera.backgroundColor = Color.clear;
            }
            else
            {
                _RawImage.enabled = false;
                _RawImage.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
                _RawImage.texture = null;
                this.MainCamera.targetCamera.backgroundColor = Color.black;
            }

            staticBackGround = null;

            this.UiBase.NoneWaits();
            
            this.UiBase.windowHide();

            // Window transparency is taken from the model's options, so avgDataModel must be bound
            // before this runs.
            this.UiBase.SetWindowAlpha(this.avgDataModel.options.windowAlpha);
        }

        void Update()
        {
        }

        /// <summary>
        /// Overwrites every pixel with black; Apply uploads the change to the GPU.
        /// </summary>
        public void FillColor(Texture2D t)
        {
            Color[] colors = t.GetPixels();

            for (var i = 0; i < colors.Length; ++i)
            {
                colors[i] = Color.black;
            }

            t.SetPixels(colors);
            t.Apply();
        }

        /// <summary>
        /// Releases the locks in the global control data without needing an instance.
        /// </summary>
        public static void OnResetControl()
        {
            GameDataSaveSet.Instance.advDataControlUser.SetLockRelease();
        }
    }
}
