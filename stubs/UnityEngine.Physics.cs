// Stand-in for Unity 4's Camera projection, colliders (as spheres), ray/line casts, CharacterController and NavMeshAgent.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000;

		public static Camera main
		{
			get
			{
				foreach (var go in Engine.Objects)
				{
					if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
					var c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float Focal { get { return Screen.height * 0.5f / (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

		// Perspective over the whole screen; z is the depth along the camera's forward.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = Focal;
			return new Vector3(Screen.width * 0.5f + p.x / p.z * f, Screen.height * 0.5f + p.y / p.z * f, p.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float f = Focal;
			var d = new Vector3(position.x - Screen.width * 0.5f, position.y - Screen.height * 0.5f, f);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public struct Ray
	{
		Vector3 dir;
		public Vector3 origin;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }

		public Vector3 direction { get { return dir; } set { dir = value.normalized; } }

		public Vector3 GetPoint(float distance) { return origin + dir * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	// A collider is a sphere at transform.TransformPoint(center) with the given radius.
	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public float radius = 0.5f;
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		/// <summary>
		/// Always true in this stub, unlike Unity, where it reports whether the last Move touched
		/// ground.
		/// </summary>
		public bool isGrounded { get { return true; } }

		/// <summary>
		/// The full motion is applied with no collision and None is returned in this stub, unlike
		/// Unity, which stops at colliders and reports Sides, Above or Below.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			return CollisionFlags.None;
		}
	}

	// Nothing walks a nav mesh here: the agent only keeps its settings.
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public float speed = 3.5f;

		public void Stop() { }
		public void Resume() { }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction)
		{
			RaycastHit hit;
			return Cast(origin, direction, float.PositiveInfinity, out hit);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
		{
			RaycastHit hit;
			return Cast(origin, direction, maxDistance, out hit);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Cast(origin, direction, float.PositiveInfinity, out hitInfo);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast(origin, direction, maxDistance, out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Cast(ray.origin, ray.direction, float.PositiveInfinity, out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			return Cast(ray.origin, ray.direction, maxDistance, out hitInfo);
		}

		public static bool Linecast(Vector3 start, Vector3 end)
		{
			RaycastHit hit;
			return Linecast(start, end, out hit);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Cast(start, end - start, (end - start).magnitude, out hitInfo);
		}

		// Nearest sphere hit among enabled colliders of active scene objects; a sphere holding the origin is passed over.
		static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			float best = maxDistance;
			bool found = false;
			foreach (var go in Engine.Objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.GetComponents<Collider>())
				{
					if (!c.enabled) continue;
					Vector3 centre = c.transform.TransformPoint(c.center);
					Vector3 oc = origin - centre;
					float cc = Vector3.Dot(oc, oc) - c.radius * c.radius;
					if (cc <= 0) continue;
					float b = Vector3.Dot(oc, d);
					float disc = b * b - cc;
					if (disc < 0) continue;
					float t = -b - (float)Math.Sqrt(disc);
					if (t < 0 || t > best) continue;
					best = t;
					found = true;
					hit.distance = t;
					hit.point = origin + d * t;
					hit.normal = (hit.point - centre).normalized;
					hit.collider = c;
				}
			}
			return found;
		}
	}
}
