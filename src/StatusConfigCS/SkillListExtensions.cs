/*
 * Lets any CalcXXX int list call SetList2Val as an extension method; every argument is forwarded
 * unchanged to DataSetDef.SetList2Val.
 */
using System.Collections.Generic;

namespace StatusConfigCS {
	// ====================================================================
	/// <summary> スキル計算用リスト（BattleSkillWork.CalcXXX）の拡張 </summary>
	public static class SkillListExtensions {
		/// <summary> リストのoffset位置からcnt個を値配列で演算（DataSetDef.SetList2Val） </summary>
		public static void SetList2Val( this List<int> lst, int cnt, int offset, DataSetDef.ENUM_SETPOWVAL sw, params int[] val ) {
			DataSetDef.SetList2Val( lst, cnt, offset, sw, val );
		}
	}
}
