// Stand-in for the Unity engine's physics (not rebuilt): bodies fall and move each frame, every
// collider is an unrotated box, overlaps send collision and trigger messages, and a body that sinks
// into a collider without a Rigidbody comes to rest on its top.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum PhysicMaterialCombine { Maximum }

	public class PhysicMaterial
	{
		public float dynamicFriction, staticFriction;
		public PhysicMaterialCombine frictionCombine;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool freezeRotation;
		internal bool sleeping;

		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			sleeping = false;
			float dt = Time.fixedDeltaTime;
			// The velocity changes at once, whereas Unity gathers added forces and applies them at
			// its next physics step.
			velocity += mode == ForceMode.Force ? force * dt / mass : mode == ForceMode.Acceleration ? force * dt
				: mode == ForceMode.Impulse ? force / mass : force;
		}
		public void Sleep() { sleeping = true; velocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
	}

	/// <summary>A box of size around its position plus center; rotation and scale are ignored.</summary>
	public class Collider : Component
	{
		public Vector3 size = Vector3.one, center;
		public bool isTrigger;
		public PhysicMaterial material;
		internal Vector3 Min { get { return transform.position + center - size / 2; } }
		internal Vector3 Max { get { return transform.position + center + size / 2; } }
	}

	public struct ContactPoint { public Vector3 point; }

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Rigidbody rigidbody;
		public Transform transform;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add((a, b)); ignored.Add((b, a)); }

		internal static void Reset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			ignored.Clear();
			touching.Clear();
		}

		internal static void Step()
		{
			// Moves bodies once per call by the frame time, whereas Unity steps physics in fixed
			// steps of fixedDeltaTime.
			float dt = Time.deltaTime;
			if (dt <= 0) return;
			List<GameObject> scene = Host.Scene().ToList();
			List<Collider> all = scene.Select(g => g.collider).Where(c => c != null).ToList();
			Dictionary<Rigidbody, float> bottoms = new Dictionary<Rigidbody, float>();
			foreach (Rigidbody b in scene.Select(g => g.rigidbody).Where(r => r != null && !r.sleeping))
			{
				if (b.collider != null) bottoms[b] = b.collider.Min.y;
				b.velocity += gravity * dt;
				b.transform.position += b.velocity * dt;
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			var messages = new List<Action>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], c = all[j];
					if (a.rigidbody == null && c.rigidbody == null || ignored.Contains((a, c))) continue;
					if (!Overlap(a, c)) continue;
					bool known = touching.Contains((a, c));
					now.Add((a, c));
					if (a.isTrigger || c.isTrigger)
					{
						if (!known) messages.Add(() => { Send(a, "OnTriggerEnter", c); Send(c, "OnTriggerEnter", a); });
						// Unlike Unity, no OnTriggerStay is sent while a trigger pair keeps
						// overlapping.
						continue;
					}
					Rest(a, c, bottoms);
					Rest(c, a, bottoms);
					string m = known ? "OnCollisionStay" : "OnCollisionEnter";
					Vector3 point = (Vector3.Max(a.Min, c.Min) + Vector3.Min(a.Max, c.Max)) / 2;
					messages.Add(() => { Send(a, m, Hit(c, point)); Send(c, m, Hit(a, point)); });
				}
			// Only trigger pairs get an exit message here; Unity also sends OnCollisionExit when
			// solid colliders part.
			foreach (var p in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
			{
				Collider a = p.Item1, c = p.Item2;
				if (Alive(a) && Alive(c)) messages.Add(() => { Send(a, "OnTriggerExit", c); Send(c, "OnTriggerExit", a); });
			}
			touching = now;
			foreach (Action send in messages) send();
			touching.RemoveWhere(p => !Alive(p.Item1) || !Alive(p.Item2));
		}

		static bool Alive(Collider c) { return c != null && c.gameObject._active; }

		static bool Overlap(Collider a, Collider b)
		{
			Vector3 a0 = a.Min, a1 = a.Max, b0 = b.Min, b1 = b.Max;
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}

		/// <summary>A body that came down onto a collider without a Rigidbody is set on its top.</summary>
		static void Rest(Collider body, Collider floor, Dictionary<Rigidbody, float> bottoms)
		{
			Rigidbody b = body.rigidbody;
			if (b == null || floor.rigidbody != null || !bottoms.TryGetValue(b, out float was) || was < floor.Max.y - 1e-3f) return;
			b.transform.position += new Vector3(0, floor.Max.y - body.Min.y, 0);
			if (b.velocity.y < 0) b.velocity = new Vector3(b.velocity.x, 0, b.velocity.z);
		}

		static Collision Hit(Collider other, Vector3 point)
		{
			return new Collision { gameObject = other.gameObject, collider = other, rigidbody = other.rigidbody, transform = other.transform, contacts = new[] { new ContactPoint { point = point } } };
		}

		static void Send(Collider to, string message, object arg)
		{
			if (!Alive(to)) return;
			foreach (MonoBehaviour b in to.gameObject.comps.OfType<MonoBehaviour>().ToList()) if (!b.Dead) b.Send(message, arg);
		}
	}
}
