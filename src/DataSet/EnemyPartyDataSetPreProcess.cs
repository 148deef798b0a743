/*
 * Declares seven pre/post processor pairs for the enemy party CSV: one for the key
 * LDEnemyPartyDataSet and one for each of LDEnemyPartyDataSet_0 through _5. Each class has only an
 * empty constructor, so every key gets exactly the row checks of EnemyPartyDataSetPreProcessProc
 * and the logging of EnemyPartyDataSetPostProcessProc. The attribute string is the only thing that
 * tells the pairs apart.
 */
using UnityEngine;

namespace DataSet
{
	/// <summary>
	/// Works on the raw text row, while the paired class below, with the same key string, works on
	/// the decoded EnemyPartyDataSet.
	/// </summary>
	[CsvPreDecoderEvent("LDEnemyPartyDataSet")]
	public class EnemyPartyDataSetPreProcess : EnemyPartyDataSetPreProcessProc
	{
		public EnemyPartyDataSetPreProcess () : base ()
		{
		}
	}
	
	[CsvPostDecoderEvent("LDEnemyPartyDataSet")]
	public class EnemyPartyDataSetPostProcess : EnemyPartyDataSetPostProcessProc
	{
		public EnemyPartyDataSetPostProcess () : base ()
		{
		}
	}

	/// <summary>
	/// The numbered variants _0 to _5 repeat the same pattern. Each one declares both a pre class
	/// and a post class carrying an identical key string.
	/// </summary>
	[CsvPreDecoderEvent("LDEnemyPartyDataSet_0")]
	public class EnemyPartyDataSetPreProcess_0 : EnemyPartyDataSetPreProcessProc
	{
		public EnemyPartyDataSetPreProcess_0 () : base ()
		{
		}
	}
	
	[CsvPostDecoderEvent("LDEnemyPartyDataSet_0")]
	public class EnemyPartyDataSetPostProcess_0 : EnemyPartyDataSetPostProcessProc
	{
		public EnemyPartyDataSetPostProcess_0 () : base ()
		{
		}
	}

	[CsvPreDecoderEvent("LDEnemyPartyDataSet_1")]
	public class EnemyPartyDataSetPreProcess_1 : EnemyPartyDataSetPreProcessProc
	{
		public EnemyPartyDataSetPreProcess_1 () : base ()
		{
		}
	}
	
	[CsvPostDecoderEvent("LDEnemyPartyDataSet_1")]
	public class EnemyPartyDataSetPostProcess_1 : EnemyPartyDataSetPostProcessProc
	{
		public EnemyPartyDataSetPostProcess_1 () : base ()
		{
		}
	}

	[CsvPreDecoderEvent("LDEnemyPartyDataSet_2")]
	public class EnemyPartyDataSetPreProcess_2 : EnemyPartyDataSetPreProcessProc
	{
		public EnemyPartyDataSetPreProcess_2 () : base ()
		{
		}
	}
	
	[CsvPostDecoderEvent("LDEnemyPartyDataSet_2")]
	public class EnemyPartyDataSetPostProcess_2 : EnemyPartyDataSetPostProcessProc
	{
		public EnemyPartyDataSetPostProcess_2 () : base ()
		{
		}
	}

	[CsvPreDecoderEvent("LDEnemyPartyDataSet_3")]
	public class EnemyPartyDataSetPreProcess_3 : EnemyPartyDataSetPreProcessProc
	{
		public EnemyPartyDataSetPreProcess_3 () : base ()
		{
		}
	}
	
	[CsvPostDecoderEvent("LDEnemyPartyDataSet_3")]
	public class EnemyPartyDataSetPostProcess_3 : EnemyPartyDataSetPostProcessProc
	{
		public EnemyPartyDataSetPostProcess_3 () : base ()
		{
		}
	}

	[CsvPreDecoderEvent("LDEnemyPartyDataSet_4")]
	public class EnemyPartyDataSetPreProcess_4 : EnemyPartyDataSetPreProcessProc
	{
		public EnemyPartyDataSetPreProcess_4 () : base ()
		{
		}
	}
	
	[CsvPostDecoderEvent("LDEnemyPartyDataSet_4")]
	public class EnemyPartyDataSetPostProcess_4 : EnemyPartyDataSetPostProcessProc
	{
		public EnemyPartyDataSetPostProcess_4 () : base ()
		{
		}
	}

	[CsvPreDecoderEvent("LDEnemyPartyDataSet_5")]
	public class EnemyPartyDataSetPreProcess_5 : EnemyPartyDataSetPreProcessProc
	{
		public EnemyPartyDataSetPreProcess_5 () : base ()
		{
		}
	}
	
	[CsvPostDecoderEvent("LDEnemyPartyDataSet_5")]
	public class EnemyPartyDataSetPostProcess_5 : EnemyPartyDataSetPostProcessProc
	{
		public EnemyPartyDataSetPostProcess_5 () : base ()
		{
		}
	}

}
