/*
 * Runs after each LDMissionDataSet row has been decoded and returns the decoded MissionDataSet
 * without changing any of its fields.
 */
using UnityEngine;

namespace DataSet
{
	//ＩＤなんかをチェックする用
	[CsvPostDecoderEvent("LDMissionDataSet")]
	public class MissionDataSetPostProcess : CsvPrePostProcessBass
	{
		public MissionDataSetPostProcess()
		{
		}
		public override System.Object OnProcess(System.Object obj)
		{
			MissionDataSet dec = obj as MissionDataSet;
			if (!string.IsNullOrEmpty(dec.name))
			{
			}
			return dec;
		}
	}
}
