using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using DG.Tweening;

using CoreSystem.Collections;
using CoreSystem.UnityExtensions;
using CoreSystem.Expander;
using CoreSystem.SoundManager;

namespace CoreSystem.AdvSystem
{
	/// <summary>
	/// log表示パネルハンドラ
	/// </summary>
	public class LogPanelHandler: CoreMonoBehaviour , ISimpleListExpander
	{
		////////////////////////////////////////////////////
		//
		//LogPanelHandle
		//
		[SerializeField]
		[SetComponent("panel")]
		private GameObject _panel;
		[SerializeField]
		[SetComponent("panel/NameText")]
		private TextMeshProUGUI nametext;
		[SerializeField]
		[SetComponent("panel/Text")]
		private TextMeshProUGUI logtext;
		[SerializeField]
		[SetComponent("panel/VoiceImage")]
		private GameObject VoiceImage;
		/// <summary>
		/// The button is meant to look invisible. SetColor changes only its normal tint, so it
		/// stays clickable.
		/// </summary>
		[SerializeField]
		[SetComponent("this")]
		//
		//無透明ボタン
		//
		private Button m_panelButton;
		////////////////////////////////////////////////////
		//
		//Voice関連
		//
		private AudioClip audioClip;
		private string voiceName=string.Empty;
		private int voiceChannel=-1;


		/// <summary>
		/// Awaki this instance.
		/// </summary>
		private void Awake(){
		}
		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start(){
		}
		/// <summary>
		/// Update this instance.
		/// </summary>
		private void Update(){
		}

		/// <summary>
		/// Sets the active.
		/// </summary>
		/// <param name="b">If set to <c>true</c> b.</param>
		public void SetActive(bool b){
			_panel.SetActive(b);
		}

		/// <summary>
		/// Sets the color.
		/// </summary>
		/// <param name="cl">If set to <c>true</c> client.</param>
		public void SetColor(bool cl){
			var colors=m_panelButton.colors;
			if(cl){
				// Alpha 0.1 gives a faint highlight; 0 shows nothing at all.
				colors.normalColor=new Color(1,1,1,0.1f);
			}
			else{
				colors.normalColor=new Color(1,1,1,0);
			}
			m_panelButton.colors=colors;
		}

		/// <summary>
		/// Sets the log view.
		/// </summary>
		/// <param name="ld">Ld.</param>
		public void SetLogView(LogControlData ld){
			nametext.text=ld.name;
			// In log text, ';' marks a line break.
			logtext.text=ld.text.Replace(";","\n");
			voiceName=ld.voice;
			voiceChannel=ld.channel;
			// The voice icon is optional, so a null reference is skipped.
			if(VoiceImage){
				VoiceImage.SetActive(!string.IsNullOrEmpty(voiceName));
			}
		}

		/// <summary>
		/// Ons the play voice.
		/// </summary>
		public void OnPlayVoice(){
			// Playback starts only for entries that have a voice.
			if(!string.IsNullOrEmpty(voiceName))StartCoroutine(PlayVoice(voiceName,voiceChannel));
		}
		/// <summary>
		/// Plaies the voice.
		/// </summary>
		/// <returns>The voice.</returns>
		/// <param name="name">Name.</param>
		/// <param name="ch">Ch.</param>
		private IEnumerator PlayVoice(string name,int ch)
		{
			// The last clip is cached under its voice name. It is loaded again only when the
			// current voice name differs. The name is set after loading so this check can match
			// next time.
			if(audioClip==null||audioClip.name!=voiceName){
				yield return AssetLoad.AssetBundleMount(voiceName);
				audioClip=AssetLoad.Load<AudioClip>(voiceName);
				audioClip.name=voiceName;
				AssetLoad.AssetBundleUnMount(voiceName, false);
			}
			SoundManager5.Instance.PlayVoice(audioClip,name,false,ch);
		}

		/// <summary>
		/// This is the list-expander draw callback. Null data hides the row. Any other data must be
		/// a LogControlData, or the cast throws.
		/// </summary>
		public void OnDrawData(object dat,bool en,int ix){
			if(dat!=null){
				var wk=(LogControlData)dat;
				nametext.text=wk.name;
				logtext.text=wk.text.Replace(";","\n");
				voiceName=wk.voice;
				voiceChannel=wk.channel;
				if(VoiceImage){
					VoiceImage.SetActive(!string.IsNullOrEmpty(voiceName));
				}
			}
			_panel.SetActive(dat!=null);
		}
	}
}
