/*
 * On opening, ends the mission through the game loop with argument 1 and moves the modal straight
 * on to the "next" node; closing only clears IsShow.
 */
namespace OrderScene
{
	using System.Collections;
	using UnityEngine;

	public class MissionResultSceneControl : ControlBase, IModalStartDelay
	{

		#region MonoBehaviour
		private void Awake()
		{
		}

		private void Start()
		{
			ActiveModalGameObject();
		}

		private void Update()
		{
		}

		public override IEnumerator OnOpen()
		{
			IsShow = true;
			FunctionSet.Instance.gameloop.OnMissionEnd(1);
			modalControl.RestorModalGoNode("next");
			yield return true;
		}

		public override IEnumerator OnClose()
		{
			IsShow = false;
			yield break;
		}

		public override void OnKeyUpdate()
		{
		}

		public override void OnRightClick()
		{
		}
		#endregion
	}
}
