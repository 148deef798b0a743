/*
 * Specializes the generic LDDataSetBase for RecipeDataSet records and adds no members of its own.
 */
using UnityEngine;

namespace DataSet
{
    /// <summary>
    /// レシピマスターデータ
    /// </summary>
    public class LDRecipeDataSet : LDDataSetBase<LDRecipeDataSet, RecipeDataSet>
    {
        public LDRecipeDataSet() : base() { }
    }
}
