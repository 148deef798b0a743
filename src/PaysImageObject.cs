/*
 * Picks a sprite from groups of four at index c * 4 + n; for example, c 2 and n 1 give index 9.
 */
using UnityEngine;
using UnityEngine.UI;
using UnitScene;

public class PaysImageObject : ScriptableObject 
{
	public Sprite[] sprites;
  public Sprite GetPay(int c, int n)
  {
    int p = c * 4 + n;
    return sprites[p];
  }
}
