/*
 * Asset holding two sprite arrays, policy and alignment, and no logic.
 */
using UnityEngine;
using UnityEngine.UI;
using UnitScene;

public class RegImageObject : ScriptableObject 
{
	public Sprite[] policy;	
  public Sprite[] alignment;
}
