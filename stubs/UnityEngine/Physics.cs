// Part of the engine stand-in (stubs/UnityEngine): bodies, colliders and ray casts, in 2D. A collider is
// the box of its object's position and localScale; Engine.Frame moves the bodies.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class CharacterController : Collider
	{
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;

		/// <summary>
		/// The force is taken as an impulse on a unit mass: it is added to the velocity.
		/// </summary>
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest active collider, by z, whose box holds the ray's x and y and lies within
		/// distance of it.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				Vector3 p = c.transform.position;
				if (Engine.Overlap(p, c.transform.localScale, ray.origin, Vector3.zero) && p.z - ray.origin.z <= distance
					&& (hitInfo.transform == null || p.z < hitInfo.transform.position.z))
				{
					hitInfo.transform = c.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}
}
