/*
 * Asset holding one serialized sprite array and no logic.
 */
using UnityEngine;
using CoreSystem.Expander;
using UnityEngine.UI;
using UnitScene;

public class EvaluationImageObject : ScriptableObject 
{
	public Sprite[] sprites;
}
