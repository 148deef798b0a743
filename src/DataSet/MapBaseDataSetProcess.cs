/*
 * Runs after a LDMapBaseDataSet row with a non-empty name has been decoded. It rescales posX and
 * posY from a 0..4096 range, flipping Y, into a range centred on zero.
 */
using UnityEngine;

namespace DataSet
{
	//ＩＤなんかをチェックする用
	[CsvPostDecoderEvent("LDMapBaseDataSet")]
	public class MapBaseDataSetProcess : CsvPrePostProcessBass
	{
		public MapBaseDataSetProcess()
		{
		}
		public override System.Object OnProcess(System.Object obj)
		{
			MapBaseDataSet dec = obj as MapBaseDataSet;
			if (!string.IsNullOrEmpty(dec.name))
			{
				float div = 4096.0f;
				float posx = dec.posX / div;
				// Example: posX 2048 gives 0.5, then 409.6 * 0.5 - 204.8 = 0. posY 0 flips to 1,
				// giving 204.8.
				float posy = (div - dec.posY) / div;
				
				float gx = div / 10.0f;
				float gy = div / 10.0f;
				
				dec.posX = gx * posx - (gx / 2.0f);
				dec.posY = gy * posy - (gy / 2.0f);
			}
			return dec;
		}
	}
}
