/*
 * Asset holding one serialized sprite array and no logic.
 */
using UnityEngine;
using UnityEngine.UI;
using UnitScene;

public class DivineImageObject : ScriptableObject 
{
	public Sprite[] sprites;
}
