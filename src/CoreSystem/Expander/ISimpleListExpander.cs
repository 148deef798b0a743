namespace CoreSystem.Expander
{
	/// <summary>
	/// SimpleListExpander の行 (と情報欄) が持つ、データの表示
	/// </summary>
	public interface ISimpleListExpander
	{
		/// <summary>
		/// dat を表示する (dat が null なら空、en は行なら true、ix はデータ番号)
		/// </summary>
		void OnDrawData(object dat, bool en, int ix);
	}
}
