// Part of the plain Unity stand-in (not Unity's code): members the scenario (ADV) files call.
namespace UnityEngine
{
	public sealed partial class Sprite
	{
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
		{
			return Create(texture, rect, pivot, pixelsPerUnit, extrude, meshType, Vector4.zero);
		}
	}
}
