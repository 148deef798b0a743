/*
 * Finds a sprite by adding the icon_buff_ prefix to the given name and returning the first sprite
 * with that exact name, or null if none matches.
 */
using UnityEngine;
using UnityEngine.UI;
using UnitScene;

public class BuffImageObject : ScriptableObject 
{
	public Sprite[] sprites;

  public Sprite GetSprite(string nam)
  {
    Debug.Log("GetSprite = " + nam);
    Sprite sp = null;
    var name = "icon_buff_" + nam;
    for (var i = 0; i < sprites.Length; i++)
    {
      if (sprites[i].name == name) 
      {
        sp = sprites[i];
        break;
      }
    }
    return sp;
  }
}
