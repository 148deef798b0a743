/*
 * Editor-created asset holding a single sprite array, list, with no logic.
 */
using UnityEngine;
using CoreSystem.Expander;

[CreateAssetMenuAttribute(menuName = "Example/Create SpriteListObject Instance")]
public class SpriteListObject : ScriptableObject
{
	public Sprite[] list;
}
