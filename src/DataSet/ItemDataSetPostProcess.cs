/*
 * Runs after each LDItemDataSet row has been decoded and hands the decoded ItemDataSet back with
 * no fields changed.
 */
using UnityEngine;

namespace DataSet
{
	//ＩＤなんかをチェックする用
	[CsvPostDecoderEvent("LDItemDataSet")]
	public class ItemDataSetPostProcess : CsvPrePostProcessBass
	{
		public ItemDataSetPostProcess()
		{
		}
		public override System.Object OnProcess(System.Object obj)
		{
			ItemDataSet dec = obj as ItemDataSet;
			if (!string.IsNullOrEmpty(dec.name))
			{
			}
			return dec;
		}
	}
}
