/*
 * Looks up sprites by exact name in either the faces or the uifaces array through one shared
 * linear search, which returns the first match or null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnitScene;

public class StatusFaceObject : ScriptableObject 
{
	public Sprite[] faces;
	public Sprite[] uifaces;

	public Sprite GetFace(string name)
	{
		return GetSprites(name, faces);
	}

	public Sprite GetUiFace(string name)
	{
		return GetSprites(name, uifaces);
	}

  Sprite GetSprites(string name, Sprite[] list)
  {
    Sprite rtn = null;

		for (var i = 0; i < list.Length; i++)
		{
			if (list[i].name == name) 
			{
				rtn = list[i];
				break;
			}
		}
		return rtn;
  }
}
