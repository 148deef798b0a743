/*
 * Binds the QuestTitle value control on the event canvas through SetComponent; its MonoBehaviour
 * hooks are empty.
 */
namespace MissionScene
{
	using CoreSystem;
	using CoreSystem.Expander;
	using DataSet;
	using KeyState;
	using ScenarioSystem;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityEngine.EventSystems;
	using UnityEngine.Events;

	public class MissionEventCanvasHandler : ComponentsBase
	{

		[SerializeField, SetComponent("QuestTitle")]
		private ValueControl _questTitle;

		#region MonoBehaviour
		private void Awake()
		{
		}

		private void Start()
		{
		}

		private void Update()
		{
		}
		#endregion
	}
}
