/*
 * Asset holding an array of GameObjects and no logic.
 */
using UnityEngine;
using CoreSystem.Expander;
using UnityEngine.UI;
using UnitScene;

public class TownPrefabObject : ScriptableObject 
{
	public GameObject[] datas;
}
