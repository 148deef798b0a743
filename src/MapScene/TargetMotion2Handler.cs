/*
 * Drives a unit marker's state and its DOTween animations, keeping the visible model in the child
 * _objects separate from the marker's own transform. Awake records the model's authored scale and
 * hides it. Start finds the main camera, stores the starting local position and enters idol. Most
 * state methods set state and call PositionReset to cancel tweens and restore the stored position
 * and scales, then show, hide, move or scale. Pointer events that are not drags are forwarded to
 * _MapTargetHandler with this unit's _index.
 */
using UnityEngine;
using DataSet;
using DG.Tweening;
using CoreSystem.Expander;
using UnityEngine.EventSystems;

namespace MapScene
{
    public class TargetMotion2Handler : TargetMotionHandlerBase, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Awake captures this from the model before anything animates it, overwriting the
        /// inspector value. PositionReset and OnPosisionPlayer restore the model to it.
        /// </summary>
        [SerializeField]
        Vector3 ObjectScale;

        // Use this for initialization
        private void Awake()
        {
            //スケールを格納
            ObjectScale = _objects.transform.localScale;
            //アクティブ
            _objects.SetActive(false);
        }

        // Use this for initialization
        void Start()
        {
            // Finds the camera by the object name "Main Camera" and throws if no such object
            // exists.
            _camera = GameObject.Find("Main Camera").GetComponent<Camera>();
            // PositionReset returns the marker to this local position. It is captured before
            // OnIdol runs its first reset.
            _startPosition = this.transform.localPosition;
            //--------------------

            OnIdol();
        }

        // Update is called once per frame
        void Update()
        {
        }

        public override void PositionReset()
        {

            // Each tween is killed before values are written, otherwise a running tween would
            // overwrite them on its next update.
            _objects.transform.DOKill(false);
            _objects.transform.localPosition = Vector3.zero;
            _objects.transform.localScale = ObjectScale;

            transform.DOKill(false);
            transform.localPosition = _startPosition;
            // Setting the marker's scale back to one undoes the Y squash left by OnOutside or
            // OnPosisionMoveOut.
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// ユニットのステート
        /// </summary>
        public override void OnIdol()
        {
            state = STATE.idol;
            PositionReset();
            locks = false;
            // Clears locks and hides the model after the reset.
            _objects.gameObject.SetActive(false);
        }

        /// <summary>
        /// ユニットのステート
        /// </summary>
        public override void OnStart()
        {
            state = STATE.start;
            PositionReset();
            //--------------------
            if(_objects != null)
            {
                _objects.SetActive(true);
            }
        }

        public override void OnStanby()
        {
            // Only logs and records standby. The transforms are untouched.
            Debug.Log(StringExtensions.Tests("OnStanby({0}) = {1}", _index, _objects));
            state = STATE.standby;
        }

        /// <summary>
        /// b decides whether the model is shown after the reset.
        /// </summary>
        public void OnPlayer(bool b)
        {
            state = STATE.player;
            PositionReset();
            //--------------------
            if(_objects != null)
            {
                _objects.SetActive(b);
            }
        }

        /// <summary>
        /// After an optional delay dl, the model's Y scale eases to 0.6 over 0.5 seconds, starting
        /// from ObjectScale because of the reset, and the unit enters standby when the tween
        /// completes.
        /// </summary>
        public void OnInside(float dl = 0)
        {
            var tm = 0.5f;
            state = STATE.inside;
            PositionReset();
            //--------------------
            _objects.SetActive(true);
            _objects.transform.DOKill(false);
            _objects.transform.DOScaleY(0.6f, tm)
                .SetEase(Ease.OutCubic).SetDelay(dl)
                .OnComplete(() => { OnStanby(); } );
        }

        /// <summary>
        /// Unlike OnInside, this flattens the marker itself to zero height, hiding its children
        /// too. There is no completion callback, so state stays outside.
        /// </summary>
        public void OnOutside(float dl = 0)
        {
            var tm = 0.5f;
            state = STATE.outside;
            PositionReset();
            //--------------------
            transform.DOKill(false);
            transform.DOScaleY(0.0f, tm)
                .SetEase(Ease.OutCubic);
        }

        /// <summary>
        /// Uses the same state as OnInside, but the model appears at once with no tween.
        /// </summary>
        public void OnPlayerDraw()
        {
            var tm = 0.5f;
            state = STATE.inside;
            PositionReset();
            //--------------------
            _objects.SetActive(true);
        }

        /// <summary>
        /// ユニットのステート
        /// </summary>
        public void OnPosisionPlayer(Vector3 de)
        {
            // Snaps the marker to world position de and resets only the model. _startPosition is
            // unchanged, so a later PositionReset moves the marker back.
            state = STATE.moving;
            //--------------------
            _objects.transform.DOKill(false);
            _objects.transform.localPosition = Vector3.zero;
            _objects.transform.localScale = ObjectScale;

            transform.DOKill(false);
            transform.position = de;
        }

        /// <summary>
        /// ユニットのステート
        /// </summary>
        public void OnPosisionMove(Vector3 de, float tm = 1)
        {
            state = STATE.moving;
            //--------------------
            transform.DOMove(de, tm).SetEase(Ease.OutCubic);
        }
        /// <summary>
        /// Grows the marker from zero height to full height over tm seconds.
        /// </summary>
        public void OnPosisionMoveIn(float tm)
        {
            state = STATE.inside;

            transform.DOKill();
            transform.localScale = new Vector3(1, 0, 1);
            transform.DOScaleY(1, tm).SetEase(Ease.OutCubic);
        }

        /// <summary>
        /// Starts from unit scale and flattens to zero height over tm seconds, easing in.
        /// </summary>
        public void OnPosisionMoveOut(float tm)
        {
            state = STATE.outside;
            //--------------------
            transform.DOKill(false);
            transform.localScale = new Vector3(1, 1, 1);
            transform.DOScaleY(0, tm).SetEase(Ease.InCubic);
        }

        public void OnPointerClick(PointerEventData ev)
        {
            // Clicks that end a drag are ignored, and only the left button selects the unit.
            if(ev.dragging == false)
            {
                if(ev.button == PointerEventData.InputButton.Left)
                {
                    _MapTargetHandler.OnSelectUnit(_index);
                }
            }
        }
        
        public void OnPointerEnter(PointerEventData ev)
        {
            if (ev.dragging == false)
            {
                _MapTargetHandler.OnShowUnit(_index);
            }
        }
        
        public void OnPointerExit(PointerEventData ev)
        {
            if (ev.dragging == false)
            {
                _MapTargetHandler.OnHideUnit();
            }
        }
    }
}
