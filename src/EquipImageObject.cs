/*
 * Asset holding two serialized sprite arrays and no logic.
 */
using UnityEngine;
using CoreSystem.Expander;
using UnityEngine.UI;
using UnitScene;

public class EquipImageObject : ScriptableObject 
{
	public Sprite[] sprites;
	public Sprite[] sprites2;
}
