using UnityEngine;

namespace ProGrids
{
	public static class PGExtensions
	{
		public static bool Contains(this Transform[] t_arr, Transform t)
		{
			for(int i=0; i<t_arr.Length; i++)
			{
				if(t_arr[i] == t)
					return true;
			}

			return false;
		}

		public static float Sum(this Vector3 v)
		{
			// For example, (1, 2, 3) gives 6.
			return v[0]+v[1]+v[2];
		}

		/// <summary>
		/// returns true if point is in view of the camera.
		/// </summary>
		public static bool InFrustum(this Camera cam, Vector3 point)
		{
			Vector3 poi = cam.WorldToViewportPoint(point);

			// The bounds are inclusive. A negative z means the point is behind the camera.
			return 	(poi.x >= 0f && poi.x <= 1f) &&
					(poi.y >= 0f && poi.y <= 1f) &&
					(poi.z >= 0f);

		}
	}
}
