/*
 * Shows one skill as a card by loading its image, header and icon sprites through AssetLoad, and
 * sets or clears a text override on a TextValueOverride on the same object from the skill's
 * comment.
 */
using UnityEngine;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;

namespace UnitScene
{
	/// <summary>
	/// キャラクターリストカードハンドラー
	/// </summary>
	public class CharaListCardHandler : CoreMonoBehaviour {
		[SerializeField, SetComponent("card")]
		private UnityEngine.UI.Image _card;
		[SerializeField, SetComponent("header")]
		private UnityEngine.UI.Image _header;
		[SerializeField, SetComponent("icon")]
		private UnityEngine.UI.Image _icon;

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		// データをビューに渡す
		public void ViewData(StatusSkillData sd) {
			if(sd != null) {
				// Unlike the text override, the three images have no null checks, so all of
				// "card", "header" and "icon" must be bound.
				_card.sprite = AssetLoad.Load<Sprite>(sd.image);
				_header.sprite = AssetLoad.Load<Sprite>(sd.header);
				_icon.sprite = AssetLoad.Load<Sprite>(sd.icon);

				TextValueOverride textValue = GetComponent<TextValueOverride>();
				if(textValue != null) {
					// An empty or null comment clears the override rather than setting an empty
					// text.
					if(!string.IsNullOrEmpty(sd.comment)) {
						textValue.SetTextOverride(sd.comment);
					}
					else {
						textValue.ClearTextOverride();
					}
				}
			}
		}
	}
}
