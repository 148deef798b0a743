/*
 * Presents a chain of cut-in images during battle. Init runs first as a coroutine: it loads one
 * sprite per file name into the cut-in objects and parks each one off-screen, alternately above
 * and below. Move then builds one DOTween sequence that slides the title and cut-ins in, holds
 * them, and sends them back out while fading. ResetPosition hides and restores the cut-ins and
 * puts the title back at x=900. isCreate is true while Init runs, and isShow goes true in Init and
 * false only when Move's sequence ends.
 */
using System.Collections;
using System.Collections.Generic;
using CoreSystem;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem.SoundManager;

namespace BattleSystem.Selnevex
{
	public class AssaultChainControl : MonoBehaviour
	{
		[SerializeField]
		private BattleView view;

		[SerializeField]
		private GameObject title;

		[SerializeField]
		private List<GameObject> cutinObjects;

		public bool isShow;

		public bool isCreate;

		private int isMove;

		private int moveCount;

		private List<string> voice;

		/// <summary>
		/// Horizontal slots for 2 to 5 cut-ins, 256 apart and centered on 0; with 3 cut-ins they
		/// sit at -256, 0 and 256.
		/// </summary>
		private List<int> R2 = new List<int>(){-128, 128};

		private List<int> R3 = new List<int>(){-256, 0, 256};

		private List<int> R4 = new List<int>(){-384, -128, 128, 384};

		private List<int> R5 = new List<int>(){-512, -256, 0, 256, 512};

		/// <summary>
		/// fn and vo are read in parallel by index, so vo and cutinObjects need at least fn.Count
		/// entries; a count outside 2 to 5 leaves positions as they were.
		/// </summary>
		public IEnumerator Init(List<string> fn, List<string> vo)
		{
			isCreate = true;
			voice = vo;
			moveCount = fn.Count;
			for (int i = 0; i < moveCount; i++)
			{
				isShow = true;
				yield return AssetLoad.AssetBundleMount("battlecutin/" + fn[i]);
				Sprite sp = AssetLoad.Load<Sprite>("battlecutin/" + fn[i]);
				AssetLoad.AssetBundleUnMount("battlecutin/" + fn[i], false);
				if (voice[i].IsEmpty())
				{
					yield return AssetLoad.AssetBundleMount("voiceaudio/" + voice[i]);
				}
				cutinObjects[i].GetComponent<Image>().sprite = sp;
				switch (moveCount)
				{
					case 2:
						// Odd indices start at y=-1000 and even ones at 1000; with 4 cut-ins,
						// index 1 starts at (-128, -1000).
						cutinObjects[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(R2[i], ((i % 2 == 1) ? -1000 : 1000));
						break;
					case 3:
						cutinObjects[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(R3[i], ((i % 2 == 1) ? -1000 : 1000));
						break;
					case 4:
						cutinObjects[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(R4[i], ((i % 2 == 1) ? -1000 : 1000));
						break;
					case 5:
						cutinObjects[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(R5[i], ((i % 2 == 1) ? -1000 : 1000));
						break;
				}
				cutinObjects[i].SetActive(true);
			}
			Debug.Log(string.Join("/", voice.ToArray()));
			isCreate = false;
			yield break;
		}

		private IEnumerator PlayVoice(string fn)
		{
			if (fn.IsEmpty())
			{
				yield break;
			}
			yield return AssetLoad.AssetBundleMount("voiceaudio/" + fn);
			AudioClip audioClip = AssetLoad.Load<AudioClip>("voiceaudio/" + fn);
			AssetLoad.AssetBundleUnMount("voiceaudio/" + fn, false);
			SoundManager5.Instance.PlayVoice(audioClip, "voiceaudio/" + fn, true, 0);
			yield break;
		}

		public void Move()
		{
			Sequence sequence = DOTween.Sequence();
			// Only voice[0] is played, when the title slide starts.
			sequence.Append(title.GetComponent<RectTransform>().DOAnchorPosX(0f, 1f * view.xWait).OnStart(delegate
			{
				SoundManager5.Instance.PlaySystem(string.Empty, "effectaudio/ads14_sword_parry_04", 0f);
				StartCoroutine(PlayVoice(voice[0]));
			}));
			for (int i = 0; i < moveCount; i++)
			{
				sequence.Join(cutinObjects[i].GetComponent<RectTransform>().DOAnchorPosY(0f, 0.25f * view.xWait).SetDelay(0.15f).SetEase(Ease.Linear));
			}
			// Holds everything on screen for one second before the exit.
			sequence.AppendInterval(1f);
			sequence.Append(title.GetComponent<RectTransform>().DOAnchorPosX(-900f, 1f * view.xWait).SetEase(Ease.Linear));
			Debug.Log("moveCount=" + moveCount);
			for (int i = 0; i < moveCount; i++)
			{
				// Each cut-in leaves toward the side it came from; the 0.5s fade is not scaled by
				// view.xWait.
				sequence.Join(cutinObjects[i].GetComponent<RectTransform>().DOAnchorPosY((i % 2 == 1) ? -1000 : 1000, 0.15f * view.xWait).SetDelay(0.15f).SetEase(Ease.Linear));
				sequence.Join(cutinObjects[i].GetComponent<Image>().DOFade(0f, 0.5f).SetEase(Ease.Linear));
			}
			sequence.AppendCallback(delegate
			{
				isShow = false;
			});
		}

		public void ResetPosition()
		{
			for (int i = 0; i < cutinObjects.Count; i++)
			{
				cutinObjects[i].SetActive(value: false);
				// Undoes Move's fade to alpha 0 so the next run starts visible.
				cutinObjects[i].GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
			}
			title.GetComponent<RectTransform>().anchoredPosition = new Vector2(900f, 0f);
		}
	}
}
