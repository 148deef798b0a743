/*
 * Asset holding one serialized sprite array and no logic.
 */
using UnityEngine;
using CoreSystem.Expander;
using UnityEngine.UI;
using UnitScene;

public class FlagImageObject : ScriptableObject 
{
	public Sprite[] sprites;
}
