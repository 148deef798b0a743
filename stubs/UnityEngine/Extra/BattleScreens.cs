// Part of the plain stand-in for the Unity engine (members that area `battle-screens` calls): not Unity's code.
// Navigation: a straight path from the agent to its destination; no NavMesh data, so edge queries find nothing.
// Root motion: no animation clips play, so the animator moves nothing (delta 0, root = the transform).
namespace UnityEngine
{
	public partial class Animator
	{
		public Vector3 rootPosition { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rootRotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 deltaPosition { get { return Vector3.zero; } }
		public void ApplyBuiltinRootMotion() { }
		public void SetFloat(int id, float value, float dampTime, float deltaTime) { SetFloat(id, value); }
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
	}

	public partial class SkinnedMeshRenderer
	{
		public bool updateWhenOffscreen { get; set; }
	}

	public partial class Rigidbody
	{
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode) { AddExplosionForce(explosionForce, explosionPosition, explosionRadius); }
	}

	public static partial class RenderSettings
	{
		public static Light sun { get; set; }
	}
}

namespace UnityEngine.AI
{
	public sealed partial class NavMeshAgent
	{
		public int avoidancePriority { get; set; } = 50;
		public bool isPathStale { get { return false; } }
		public Vector3 steeringTarget { get { return destination; } }
		public Vector3 nextPosition { get { return transform.position; } }
		public Vector3 desiredVelocity
		{
			get
			{
				if (isStopped || remainingDistance <= stoppingDistance) { return Vector3.zero; }
				return (destination - transform.position).normalized * speed;
			}
		}
		public NavMeshPath path
		{
			get
			{
				NavMeshPath p = new NavMeshPath();
				p.corners = new Vector3[] { transform.position, destination };
				return p;
			}
		}
	}

	public sealed partial class NavMeshPath
	{
		public Vector3[] corners { get; internal set; } = new Vector3[0];
	}

	public struct NavMeshHit
	{
		public Vector3 position { get; set; }
		public float distance { get; set; }
	}

	public static partial class NavMesh
	{
		public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition };
			return false;
		}
	}
}
