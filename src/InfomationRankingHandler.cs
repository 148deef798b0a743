/*
 * One ranking block. SetData shows the unit's job icon, unique name and either its attack or its
 * strike ranking value, or hides the panel when the unit is null.
 */
using CoreSystem;
using CoreSystem.Expander;
using DataSet;
using UnityEngine;
using UnityEngine.UI;

public class InfomationRankingHandler : CoreMonoBehaviour
{
	#region define(定義)
	[SerializeField]
	[SetComponent("panel")]
	GameObject _panel;
	[SerializeField]
	[SetComponent("panel/icon")]
	Image _job;
	[SerializeField]
	[SetComponent("panel/unique")]
	ValueControl _unique;
	[SerializeField]
	[SetComponent("panel/value")]
	ValueControl _value;
	[SerializeField]
	[SetAsset("JobImageObjects")]
	JobImageObject _jobs;
	/// <summary>
	/// Set per block in the inspector: true shows ranking.attack, false shows ranking.strike.
	/// </summary>
	[SerializeField]
	bool _attack;
	#endregion

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	#region パブリック
	public void SetData(UnitData d )
	{
		if(d!=null)
		{
			// The job value indexes the job sprite array directly, so it must be within that
			// array's bounds.
			_job.sprite = _jobs.sprites[d.unitDatas.job];
			_unique.text = d.unique;
			_value.value1 = (_attack ? d.ranking.attack : d.ranking.strike);
			_panel.SetActive(true);
		}
		else
		{
			_panel.SetActive(false);
		}
	}
	#endregion
}
