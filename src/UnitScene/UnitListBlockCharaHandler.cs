/*
 * One row for a character's unit. SetData hides the panel for null data and otherwise passes the
 * data to the image handler on that panel; the ExpanderData is only exposed to other code.
 */
using UnityEngine;
using CoreSystem;
using CoreSystem.Expander;

namespace UnitScene
{
	/// <summary>
	/// キャラに付いたユニットの行 (画像とランク、行の ExpanderData は無くてもよい)
	/// </summary>
	public class UnitListBlockCharaHandler : CoreMonoBehaviour
	{
		[SerializeField][SetComponent("panel")] GameObject _panel;
		[SerializeField][SetComponent("panel")] UnitListBlockImageHandler _unitListBlockImage;
		[SerializeField][SetComponent("this")] ExpanderData _expanderData;

		public ExpanderData expanderData { get { return _expanderData; } }

		public void SetData(FunctionSets.StatusData sd)
		{
			if(_panel != null)
			{ _panel.SetActive(sd != null); }

			if(sd != null && _unitListBlockImage != null)
			{ _unitListBlockImage.ViewData(sd); }
		}
	}
}
