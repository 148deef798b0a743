/*
 * Fills each bound ValueControl row from a skill list. Row i shows entry i's name, its first
 * value, its image and, through TextValueOverride, its comment, or clears the override when the
 * comment is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using CoreSystem;
using CoreSystem.Expander;
using FunctionSets;

namespace UnitScene
{
	/// <summary>
	/// スキルリストハンドラー (行ごとにスキルの名前・値・アイコン、説明はテキストの上書き)
	/// </summary>
	public class SkillListHandler : CoreMonoBehaviour
	{
		[SerializeField][SetComponent("Block{0}", 6)] ValueControl[] _blocks;

		public void ViewData(List<StatusSkillData> sl)
		{
			for(int i = 0; i < _blocks.Length; i++)
			{
				if(_blocks[i] == null) continue;

				// A null list hides every row. With 4 skills, rows 0 to 3 show and the rest are
				// hidden.
				bool b = sl != null && i < sl.Count;
				_blocks[i].SetActive(b);
				if(b)
				{
					_blocks[i].text = sl[i].name;
					// An empty value array shows 0.
					_blocks[i].value1 = sl[i].value.Length > 0 ? sl[i].value[0] : 0;
					if(_blocks[i].targetImage != null && !string.IsNullOrEmpty(sl[i].image))
					{ _blocks[i].targetImage.sprite = AssetLoad.Load<Sprite>(sl[i].image); }

					TextValueOverride textValue = _blocks[i].GetComponent<TextValueOverride>();
					if(textValue != null)
					{
						if(!string.IsNullOrEmpty(sl[i].comment)) textValue.SetTextOverride(sl[i].comment);
						else textValue.ClearTextOverride();
					}
				}
			}
		}
	}
}
