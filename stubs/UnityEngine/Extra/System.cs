// Part of the plain stand-in for the Unity engine (members that area `system` calls): not Unity's code.
namespace UnityEngine
{
	public partial class Texture2D
	{
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { ReadPixels(source, destX, destY); }
	}
}
