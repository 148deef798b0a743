/*
 * Editor-created asset holding two sprite arrays, list0 and list1, with no logic.
 */
using UnityEngine;
using CoreSystem.Expander;

[CreateAssetMenuAttribute(menuName = "Example/Create SpriteList2Object Instance")]
public class SpriteList2Object : ScriptableObject
{
	public Sprite[] list0;
	public Sprite[] list1;
}
