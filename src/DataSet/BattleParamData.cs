namespace DataSet
{
	/// <summary>
	/// 戦闘パラメータの定義
	/// </summary>
	public static class BattleParamData
	{
		public static class UnitData
		{
			public static class WorkData
			{
				/// <summary>判定用の攻撃タイプ（BattleSkillWork.atkType） 0:物理無属性 1:物理属性 2:術式</summary>
				public static class ATK_TYPE
				{
					/// <summary>
					/// Values follow the summary above: 0 physical non-element, 1 physical element,
					/// 2 spell.
					/// </summary>
					public const int NONE = 0;
					public const int POW = 1;
					public const int MND = 2;
				}
			}
		}
	}
}
