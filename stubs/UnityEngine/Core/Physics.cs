// Stand-in for the Unity engine (colliders, rigidbodies, Physics): not Unity's code. Physics is plain: there is no
// simulation, and a raycast hits nothing.
namespace UnityEngine
{
	public partial struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}
	public partial struct RaycastHit
	{
		public Collider collider { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
	}
	public partial struct RaycastHit2D
	{
		public Collider2D collider { get; set; }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}
	public partial class BoxCollider : Collider { }
	public partial class Collider2D : Behaviour { }

	public partial class Collision
	{
	}

	public partial class Joint : Component { }

	public partial class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		/// <summary>
		/// The body is empty, so no force is applied, unlike Unity, which pushes the body away from
		/// the explosion.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
	}

	public static partial class Physics
	{
		/// <summary>
		/// Every raycast here returns false with an empty hit. Unity tests the ray against the
		/// colliders in the scene.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
	}
}
