/*
 * Editor-created asset holding one sprite array and no logic.
 */
using UnityEngine;
using CoreSystem.Expander;
using UnityEngine.UI;
using UnitScene;

[CreateAssetMenuAttribute(menuName = "Example/Create RankImageObject Instance")]
public class RankImageObject : ScriptableObject
{
	public Sprite[] sprites;
}
