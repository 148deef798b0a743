/*
 * Draws one row of the mission clear list. Null data hides the panel; otherwise the MissionInfo's
 * rank, name, difficulty name, rate and score are written to the labels.
 */
using CoreSystem;
using CoreSystem.Expander;
using DataSet;
using UnityEngine;

public class InfomationClearHandler : CoreMonoBehaviour, ISimpleListExpander
{
	#region define(定義)
	[SerializeField]
	[SetComponent("panel")]
	GameObject _panel;
	[SerializeField]
	[SetComponent("panel/rank")]
	ValueControl _rank;
	[SerializeField]
	[SetComponent("panel/name")]
	ValueControl _name;
	[SerializeField]
	[SetComponent("panel/diff")]
	ValueControl _diff;
	[SerializeField]
	[SetComponent("panel/rate")]
	ValueControl _rate;
	[SerializeField]
	[SetComponent("panel/rank2")]
	ValueControl _rank2;
	#endregion

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	#region INTERFACE(外部入力)
	public void OnDrawData(object dat, bool en, int ix)
	{
		//有効無効
		bool b = dat != null;
		_panel.SetActive(b);
		//書き込み
		if (b)
		{
			// Non-null data must be a MissionInfo, or the cast throws InvalidCastException.
			MissionInfo m = (MissionInfo)dat;
			_rank.text = m.rank;
			_name.text = m.name;
			// The difficulty is shown as the enum member name at position m.difficulty in
			// declaration order, so the value must be below the enum's member count.
			_diff.text = System.Enum.GetNames(typeof(DataSetDef.ENUM_DIFFICULTY))[m.difficulty];
			// The rate is shown with three decimals, so 1.5 becomes "1.500".
			_rate.text = m.rate.ToString("0.000");
			_rank2.text = m.score;
		}
		#endregion
	}
}
