/*
 * Base for battle HUD panels: it keeps the unit number, BattleView and UnitMotionControl passed to
 * Init, places itself on a canvas over a world position, and runs DOTween moves and fades whose
 * lengths are scaled by view.xWait. Init must run before any move or fade, since all of them read
 * view. Closing is deferred: OnClose only sets a flag, and the next Update destroys the
 * GameObject.
 */
using CoreSystem;
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BattleSystem.Selnevex
{
	///------------------------------------
	/// パネルの親クラス
	///------------------------------------
	public abstract class PanelViewBase : MonoBehaviour
	{
		private Camera _viweCamera;
		private GameObject _HUD;

		private bool _isShow;
		protected bool isShow { get => _isShow; private set => _isShow = value; }

		private bool _isDestroy;
		protected bool isDestroy { get => _isDestroy; private set => _isDestroy = value; }

		protected BattleView view;
		protected UnitMotionControl UMC;
		protected int unit;					// ユニット番号

		/// <summary>
		/// Read only by MoveDamagePanel as the start delay of its jump; nothing here sets it, so it
		/// stays 0 unless a subclass assigns it.
		/// </summary>
		protected float delay;          // ディレイ用

		private void Awake()
		{
			isDestroy = false;
			isShow = false;
		}

		protected void Init(int u, BattleView bv, UnitMotionControl umc)
		{
			unit = u;
			view = bv;
			UMC = umc;
		}

		/// <summary>
		/// パネルに情報をセットする
		/// </summary>
		protected void SetCamera(Camera c, GameObject obj)
		{
			_viweCamera = c;
			_HUD = obj;

			// Scale is reset to one here; the hide methods later scale relative to whatever it is
			// at that time.
			transform.localScale = Vector3.one;
		}

		/// <summary>
		/// カメラから見たキャラ位置をスクリーン座標に変換
		/// </summary>
		protected void OnConvert(Transform target, Vector2 offset)
		{
			// Viewport coordinates run from 0 to 1 across the camera view. Multiplying by the
			// canvas size and subtracting half of it gives a position measured from the canvas
			// centre, e.g. x 0.75 on a 1920-wide canvas gives 1440 - 960 = 480, before offset is
			// added.
			Vector2 ScreenPos = _viweCamera.WorldToViewportPoint(target.position);
			RectTransform canvasRect = _HUD.GetComponent<RectTransform>();

			Vector2 UnitPos = new Vector2(
				ScreenPos.x * canvasRect.sizeDelta.x - canvasRect.sizeDelta.x * 0.5f + offset.x,
				ScreenPos.y * canvasRect.sizeDelta.y - canvasRect.sizeDelta.y * 0.5f + offset.y);

			GetComponent<RectTransform>().anchoredPosition = UnitPos;
		}

		/// <summary>
		/// ダメージを受けたときに連続攻撃に合わせるエフェクト
		/// </summary>
		protected void MoveDamagePanel(float X, Action callback)
		{
			// Y座標はなるべく絶壁の攻撃で隠れないところ
			Vector3 cash = new Vector3(X, GetComponent<RectTransform>().position.y - 150, 0);

			// Jumps to X, 150 below the current world Y, in one arc 250 high lasting 2 ×
			// view.xWait, after waiting delay.
			transform.DOJump(cash, 250, 1, (2) * view.xWait).SetDelay(delay).SetEase(Ease.Linear);

			if(!callback.IsNull())
				FadePlate(0, 0.5f, 1.5f, callback);
		}

		/// <summary>
		/// ダメージパネルを非表示にする
		/// </summary>
		protected void MoveDamagePanelHide(Action callback)
		{
			// SetRelative adds (2.5, 0, 1) to the current scale, so a scale of one becomes (3.5,
			// 1, 2) over 0.25 × view.xWait while the plate fades out with no delay.
			transform.DOScale(new Vector3(2.5f, 0, 1f), (0.25f) * view.xWait ).SetRelative().SetEase(Ease.OutCubic);

			FadePlate(0, 0.5f, 0f, callback);
		}

		/// <summary>
		/// 攻撃防衛スキルパネルの移動
		/// </summary>
		protected void MoveBattleSkillPanelView(bool s, Action callback)
		{
			Debug.Log("攻防スキルパネル移動");
			// true moves the anchored Y to the world Y minus 50; false slides the panel 150 to the
			// left of where it is.
			if (s)
				GetComponent<RectTransform>().DOAnchorPosY( GetComponent<RectTransform>().position.y - 50, (2) * view.xWait, false ).SetEase( Ease.OutCirc );
			else
				GetComponent<RectTransform>().DOAnchorPosX( -150, (2) * view.xWait, false ).SetRelative().SetEase( Ease.OutCirc );


			if(!callback.IsNull())
				FadePlate(0, 0.5f, 1.5f, callback);
		}

		/// <summary>
		/// 攻撃側スキルを非表示にする
		/// </summary>
		protected void MoveAttackPanelHide(Action callback)
		{
			transform.DOScale(new Vector3(2.5f, 0, 1f), (0.25f) * view.xWait).SetRelative().SetEase(Ease.OutCubic);

			FadePlate(0, 0.5f, 0f, callback);			
		}

		/// <summary>
		/// 防衛戦スキルパネルの移動
		/// </summary>
		protected void MoveEnvironmentPanelView(float X)
		{
			// From together with SetRelative starts the panel X away from its current position and
			// slides it back, so a negative X brings it in from the left.
			GetComponent<RectTransform>().DOAnchorPosX( X, (0.5f) * view.xWait, false ).From().SetRelative().SetEase( Ease.OutCubic );
		}

		protected void MoveEnvironmentPanelHide(Action callback)
		{
			// The 0.5 move delay is not multiplied by view.xWait, unlike the fade's timing.
			GetComponent<RectTransform>().DOAnchorPosX( 50f, (0.5f) * view.xWait, false ).SetDelay( 0.5f ).SetRelative().SetEase( Ease.OutCubic );

			FadePlate(0, 0.5f, 0f, callback);				
		}

		/// <summary>
		/// 外部から呼び出す
		/// </summary>
		protected void FadePlate(float fade, float time, float delay, Action callback)
		{
			// time and delay are both multiplied by view.xWait. callback is attached only to the
			// fades of this object's own Image and TextMeshProUGUI; the child fades run without
			// it, and with neither component on this object the callback is never called.
			if (GetComponent<Image>())
				GetComponent<Image>().DOFade(fade, time * view.xWait).SetDelay(delay * view.xWait ).SetEase(Ease.Linear).OnComplete(() =>
				{
					callback();
				});

			if(GetComponentInChildren<Image>())
				GetComponentInChildren<Image>().DOFade(fade, time * view.xWait).SetDelay(delay * view.xWait ).SetEase(Ease.Linear);

			if (GetComponent<TextMeshProUGUI>())
				((Graphic)GetComponent<TextMeshProUGUI>()).DOFade(fade, time * view.xWait).SetDelay(delay * view.xWait ).SetEase(Ease.Linear).OnComplete(() =>
				{
					callback();
				});

			if (GetComponentInChildren<TextMeshProUGUI>())
				((Graphic)GetComponentInChildren<TextMeshProUGUI>()).DOFade(fade, time * view.xWait).SetDelay(delay * view.xWait ).SetEase(Ease.Linear);
		}

		protected void OnView()
		{
			isShow = true;
		}
		protected void OnDelete(int count)
		{

		}

		protected void OnClose()
		{
			isShow = false;
			isDestroy = true;
		}

		/// <summary>
		/// Runs every frame from Update; the flag is cleared before Destroy so that one close
		/// request is acted on once.
		/// </summary>
		private void IsDestroy()
		{
			if (isDestroy)
			{
				isDestroy = false;
				Destroy( gameObject );
			}
		}

		private void Update()
		{
			IsDestroy();
		}
	}
}
