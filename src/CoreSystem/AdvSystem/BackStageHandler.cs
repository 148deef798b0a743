/*
 * Holds the stage's background pieces: eight sprite slots, a 3D background and point, left spot,
 * right spot and directional lights. It copies scene data onto them and reads their state back.
 * The setters apply ViewLightData and ViewImageData values. The getters build new data objects
 * from the current transforms and light settings. Both background setters treat the list as the
 * whole background, not a change: slots listed and enabled are marked, and every unmarked slot is
 * cleared afterwards. The coroutine variant also mounts an asset bundle and builds a sprite when a
 * slot's image name changes.
 */
using System.Collections.Generic;
using DG.Tweening;
using EasingCore;
using UnityEngine;
using System;
using System.Collections;


namespace CoreSystem.AdvSystem
{
	public class BackStageHandler : CoreMonoBehaviour
	{

		public MoveHandler[] bgSprites {
			get {
				return m_bgSprites;
			}
		}

		public MoveHandler Pointlight {
			get {
				return m_Pointlight;
			}
		}

		public MoveHandler SpotlightL {
			get {
				return m_SpotlightL;
			}
		}

		public MoveHandler SpotlightR {
			get {
				return m_SpotlightR;
			}
		}

		public MoveHandler DirectLight {
			get {
				return m_DirectLight;
			}
		}

		public MoveHandler bg3d {
			get {
				return m_bg3d;
			}
		}

		[SerializeField, SetComponentAttribute("Point light")]
		private MoveHandler m_Pointlight;
		[SerializeField, SetComponentAttribute("SpotlightL")]
		private MoveHandler m_SpotlightL;
		[SerializeField, SetComponentAttribute("SpotlightR")]
		private MoveHandler m_SpotlightR;
		[SerializeField, SetComponentAttribute("Directional light")]
		private MoveHandler m_DirectLight;
		[SerializeField, SetComponentAttribute("bg3d")]
		private MoveHandler m_bg3d;
		/// <summary>
		/// SetClear loops over a fixed count of eight, so this array must keep at least eight
		/// entries or the loop goes out of range.
		/// </summary>
		[SerializeField, SetComponentAttribute("bg_Sprite{0}", 8)]
		private MoveHandler[] m_bgSprites = new MoveHandler[8];

		[SerializeField]
		Sprite m_clearImage;

		// Use this for initialization
		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{
		}

		/// <summary>
		/// Uses the literal 8, not the array length. Each slot's motion is reset before its image
		/// and transform are cleared.
		/// </summary>
		public void SetClear()
		{
			for (var i = 0; i < 8; i++) {
				m_bgSprites [i].moveInit ();
				setClearSprite (m_bgSprites[i]);
			}
		}

		/// <summary>
		/// A null slot is skipped. Otherwise the image is cleared and the transform returns to
		/// origin, unit scale and zero rotation.
		/// </summary>
		public void setClearSprite(MoveHandler sp)
		{
			if (sp != null) {
				sp.imageClear ();
				sp.transform.localPosition = Vector3.zero;
				sp.transform.localScale = Vector3.one;
				sp.transform.localEulerAngles = Vector3.zero;
			}
		}

		//point
		public void SetPointlight(ViewLightData.ValueData LightData)
		{
			if (Pointlight != null) {
				Pointlight.lights.enabled = LightData.enable;
				Pointlight.transform.localPosition = LightData.position.ToVector3 ();
				Pointlight.lights.intensity = LightData.intensity;
				Pointlight.lights.color = LightData.color.ToColor ();
				Pointlight.lights.range = LightData.range;
			}
		}
		//spot
		public void SetSpotlight(SpotSide side,ViewLightData.ValueData LightData)
		{
			MoveHandler spot = null;
			switch (side) {
			case SpotSide.Left:
				spot = SpotlightL;
				break;
			case SpotSide.Right:
				spot = SpotlightR;
				break;
			}
			if (spot != null) {
				spot.lights.enabled = LightData.enable;
				spot.transform.localPosition = LightData.position.ToVector3 ();
				spot.transform.eulerAngles = LightData.rotation.ToVector3 ();
				spot.lights.intensity = LightData.intensity;
				spot.lights.color = LightData.color.ToColor ();
				spot.lights.range = LightData.range;
				spot.lights.spotAngle = LightData.angle;
			}
		}
		//direct
		public void SetDirectLight(ViewLightData.ValueData LightData)
		{
			if (DirectLight != null) {
				DirectLight.lights.enabled = LightData.enable;
				DirectLight.lights.intensity = LightData.intensity;
				DirectLight.lights.color = LightData.color.ToColor ();
			}
		}
		//背景

		public void SetBGSprite(List<ViewImageData> listobj,bool sk,bool ed)
		{
			// One flag per slot. A slot still false after the list is processed is cleared by the
			// last loop.
			var updates = new List<Boolean> ();
			for (var i = 0; i < m_bgSprites.Length; i++) {
				updates.Add (false);
			}

			for (var i = 0; i < listobj.Count; i++) {
				var obj = listobj [i];
				if (obj != null) {

					// The data's id is used directly as the slot index, so it must lie in 0 to
					// Length-1 or the lookup throws.
					var idx = obj.id;
					if (m_bgSprites [idx] != null) {
						// A disabled entry turns its renderer off and leaves the slot unmarked, so
						// the final loop also clears its image.
						m_bgSprites [idx].spriteRenderer.enabled = obj.enable;
						if (m_bgSprites [idx].spriteRenderer.enabled) {
							m_bgSprites[idx].updateSpriteData (obj, ed, true);
							// With sk set, the stored transform is applied to the slot as well as
							// the sprite data.
							if (sk) {
								m_bgSprites [idx].setData2Transform (obj);
							}
							updates [idx] = true;
						}
					}
				}
			}
			// Example: if the list enables only slots 0 and 2, slots 1 and 3 to 7 are cleared
			// here.
			for (var i = 0; i < updates.Count; i++) {
				
				if (updates[i] == false) {
					m_bgSprites [i].imageClear ();
				}

			}

		}
		/// <summary>
		/// Same marking and clearing rules as SetBGSprite, but run as a coroutine so image loading
		/// can span frames.
		/// </summary>
		public IEnumerator IESetBGSprite(List<ViewImageData> listobj,bool sk,bool ed)
		{
			var updates = new List<Boolean> ();
			for (var i = 0; i < m_bgSprites.Length; i++) {
				updates.Add (false);
			}

			for (var i = 0; i < listobj.Count; i++) {
				var obj = listobj [i];
				if (obj != null) {

					var idx = obj.id;
					if (m_bgSprites [idx] != null) {
						m_bgSprites [idx].spriteRenderer.enabled = obj.enable;
						if (m_bgSprites [idx].spriteRenderer.enabled) {

							Sprite sp = null;
							// Loading happens only for a non-empty image name that differs from
							// the slot's current _mainImage. Otherwise sp stays null.
							if (!string.IsNullOrEmpty (obj.image) && (obj.image != m_bgSprites [idx]._mainImage)) {
									// The bundle is mounted and awaited before the texture is
									// loaded from it.
									yield return AssetLoad.AssetBundleMount(obj.image);
									var text2d = AssetLoad.LoadToUnMount<Texture2D>(obj.image);
									if (text2d != null) {
										// The sprite covers the whole texture with a centred
										// pivot. The data's own pivot is passed separately below.
										sp = Sprite.Create(text2d,new Rect(0,0,text2d.width,text2d.height),new Vector2(0.5f,0.5f));
									}
									// Waits one frame after each load, which spreads several image
									// changes over frames.
									yield return null;
							}
							m_bgSprites[idx].UpdateSpriteDataImage(obj,obj.pivot.x,obj.pivot.y,ed,sp);

							if (sk) {
								m_bgSprites [idx].setData2Transform (obj);
							}
							updates [idx] = true;
						}
					}
				}
			}
			for (var i = 0; i < updates.Count; i++) {

				if (updates[i] == false) {
					m_bgSprites [i].imageClear ();
				}

			}

		}

		/// <summary>
		/// Only the 3D background's transform is captured. The other fields of the new data keep
		/// their defaults.
		/// </summary>
		public ViewImageData GetBg3D()
		{
			var obj = new ViewImageData ();
			obj.transform = new TransformSerializer(this.bg3d.transform);
			return obj;
		}

		/// <summary>
		/// Transforms are written by list position, not by id, so the caller's list must not be
		/// longer than the slot array.
		/// </summary>
		public void GetBGSprite(List<ViewImageData> obj)
		{
			for (var i = 0; i < obj.Count; i++) {
				obj [i].transform = new TransformSerializer(m_bgSprites[i].transform);
			}
		}

		/// <summary>
		/// A light that is null leaves its section of the new ViewLightData at its default values.
		/// Spot rotation is read in world space, which matches SetSpotlight.
		/// </summary>
		public ViewLightData GetLights()
		{
			var obj = new ViewLightData ();
			if (Pointlight != null) {
				obj.point.enable = Pointlight.lights.enabled;
				obj.point.position = new Vector3Serialize(Pointlight.transform.localPosition);
				obj.point.intensity = Pointlight.lights.intensity;
				obj.point.color = new ColorSerializer(Pointlight.lights.color);
				obj.point.range = Pointlight.lights.range;
			}
			if (SpotlightL != null) {
				obj.spotL.enable = SpotlightL.lights.enabled;
				obj.spotL.position = new Vector3Serialize(SpotlightL.transform.localPosition);
				obj.spotL.rotation = new Vector3Serialize(SpotlightL.transform.eulerAngles);
				obj.spotL.intensity = SpotlightL.lights.intensity;
				obj.spotL.color = new ColorSerializer(SpotlightL.lights.color);
				obj.spotL.range = SpotlightL.lights.range;
				obj.spotL.angle = SpotlightL.lights.spotAngle;
			}
			if (SpotlightR != null) {
				obj.spotR.enable = SpotlightR.lights.enabled;
				obj.spotR.position = new Vector3Serialize(SpotlightR.transform.localPosition);
				obj.spotR.rotation = new Vector3Serialize(SpotlightR.transform.eulerAngles);
				obj.spotR.intensity = SpotlightR.lights.intensity;
				obj.spotR.color = new ColorSerializer(SpotlightR.lights.color);
				obj.spotR.range = SpotlightR.lights.range;
				obj.spotR.angle = SpotlightR.lights.spotAngle;
			}
			if (DirectLight != null) {
				obj.direct.enable = DirectLight.lights.enabled;
				obj.direct.intensity = DirectLight.lights.intensity;
				obj.direct.color = new ColorSerializer(DirectLight.lights.color);
			}

			return obj;
		}

	}
}
