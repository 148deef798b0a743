/*
 * Highlights one block in a row of images. drawValue gives the block whose index equals m_value1
 * one color and all other blocks the other color, and _swap decides which color marks the selected
 * block. SetActive shows or hides the GameObject of every block.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CoreSystem.Expander
{
	[DisallowMultipleComponent]
	[AddComponentMenu("Core/Value/ValueSelectBlockControl")]
	public class ValueSelectBlockControl : ValueControl
	{
		[SerializeField] private bool _swap;

		[SerializeField] private Image[] _blocks;
		[SerializeField] private Color _enabledColor = Color.white;
		[SerializeField] private Color _disabledColor = Color.gray;
		[SerializeField] private bool _single = true;

		public Color enabledColor { get { return _enabledColor; } }
		public Color disabledColor{ get { return _disabledColor; } }
		public bool swap { get{ return _swap; } }
		public bool single { get{ return _single; } }
		public Image[] blocks { get { return _blocks; } }

		//=========================================================================
		public override void drawValue()
		{
			if(_blocks != null)
			{
				for(var i = 0; i < _blocks.Length; i++)
				{
					if(_blocks[i] != null)
					{
						if (_swap)
						{
							// With _swap, m_value1 = 2 over four blocks gives block 2 the disabled
							// color and blocks 0, 1 and 3 the enabled color; without _swap it is
							// the reverse.
							_blocks[i].color = i == m_value1 ? _disabledColor : _enabledColor;
						}
						else
						{
							_blocks[i].color = i != m_value1 ? _disabledColor : _enabledColor;
						}
					}
				}
			}
		}

		//=========================================================================
		public void SetActive(bool b)
		{
			for (int i = 0; i < _blocks.Length; i++)
			{
				blocks[i].gameObject.SetActive(b);
			}
		}
	}
}
