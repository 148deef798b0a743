/*
 * Asset holding one serialized sprite array and no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class LandImageObject : ScriptableObject 
{
	public Sprite[] sprites;
}
