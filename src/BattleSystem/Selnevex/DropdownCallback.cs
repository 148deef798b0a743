/*
 * Drives a uGUI Dropdown of effects. A selection plays an effect, copies its name onto the repeat
 * button's Text and can move the main camera with DOTween. OnValueChanged records the chosen
 * index, which OnRepeat replays, and computes posion, which ChangePosition applies to the opened
 * list after CallBackClick. OnSort flips sorter between 0 and 1, relabels the sort button and then
 * calls Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using DataSet;
using CoreSystem;
using DG.Tweening;

namespace BattleSystem.Selnevex
{
	/// <summary>
	/// ドロップダウンリスト選択でカメラを制御
	/// </summary>
	public class DropdownCallback : MonoBehaviour
	{
		public GameObject particle;
		public List<GameObject> sprite;
		public GameObject repeat;
		public GameObject sort;
		public GameObject model;

		int index;
		float ysize = 20.0f;
		int posion;
		int sorter;

		List<GameObject> effectList;
		GameObject MainCamera;

		List<ParticleIndex> px;

		private class ParticleIndex
		{
			public int index;
			public string name;

			public ParticleIndex(int i, string n)
			{
				this.index = i;
				this.name = n; ;
			}
		}

		void Start()
		{
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Init()
		{
		}

		/// <summary>
		/// エフェクトが変更されちゃった
		/// </summary>
		/// <param name="result">Result.</param>
		public void OnValueChanged(int result)
		{
			Play(result);
			repeat.transform.Find("Text").GetComponent<Text>().text = effectList[result].name;
			index = result;
			// Clamped with a margin of 21/22 options. For example, with 30 options, value 5 gives
			// 5 and value 20 gives 8 (30 - 22).
			posion = this.GetComponent<Dropdown>().value <=
				this.GetComponent<Dropdown>().options.Count - 21
				? this.GetComponent<Dropdown>().value : this.GetComponent<Dropdown>().options.Count - 22;
		}

		public void CallBackClick()
		{
			PointerEventData ped = new PointerEventData(EventSystem.current);
			ped.button = PointerEventData.InputButton.Left;
			ExecuteEvents.Execute(gameObject, ped,
				ExecuteEvents.pointerClickHandler);
			// No earlier ChangePosition run is stopped before this one starts, and the handle is
			// not kept.
			StartCoroutine("ChangePosition");
		}

		IEnumerator ChangePosition()
		{
			while (true)
			{
				var rtf = GameObject.Find("Content");
				if (rtf != null)
				{
					rtf.transform.localPosition = new Vector3
						(rtf.transform.localPosition.x,
							posion * ysize,
							rtf.transform.localPosition.z);
					break;
				}
				yield return 0;
			}
		}

		/// <summary>
		/// リピートボタンで再生
		/// </summary>
		public void OnRepeat()
		{
			Play(index);
		}

		public void OnSort()
		{
			if (sorter == 0)
			{
				// Each call flips sorter: 1 labels the button Sort(No.) and 0 labels it
				// Sort(Name).
				sorter = 1;
				sort.transform.Find("Text").GetComponent<Text>().text = "Sort(No.)";
			}
			else
			{
				sorter = 0;
				sort.transform.Find("Text").GetComponent<Text>().text = "Sort(Name)";
			}
			Init();
		}

		/// <summary>
		/// 再生
		/// </summary>
		/// <param name="id">Identifier.</param>
		public void Play(int id)
		{
		}

		void CameraMotion(float y, Vector3 r)
		{
			// Height tweens over 0.5 s and rotation over 0.75 s, both with an out-cubic ease, so
			// the rotation finishes last.
			MainCamera.transform.DOMoveY(y, 0.5f).SetEase(Ease.OutCubic);
			MainCamera.transform.DOLocalRotate(r, 0.75f).SetEase(Ease.OutCubic);
		}
	}

}
