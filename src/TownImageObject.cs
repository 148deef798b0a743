/*
 * Editor-created asset holding one sprite array and no logic.
 */
using UnityEngine;
using CoreSystem.Expander;
using UnityEngine.UI;
using UnitScene;

[CreateAssetMenuAttribute(menuName = "Example/Create TownImageObject Instance")]
public class TownImageObject : ScriptableObject
{
	public Sprite[] sprites;
}
