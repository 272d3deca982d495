// Stands in for the Unity engine (not run here): 2D physics with axis-aligned boxes, rotation ignored.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1, gravityScale = 1;
		public bool isKinematic;

		/// <summary>
		/// Both modes change velocity at once in this stub, with Force scaled by the frame's
		/// Time.deltaTime over mass; Unity stores a Force and applies it at the next physics step
		/// over the fixed time step.
		/// </summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
			velocity = velocity + force * ((mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass);
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
		internal virtual Vector2 Half(Vector3 scale) => default;

		/// <summary>The world box: centre at position + offset x scale, half its size x scale.</summary>
		internal (Vector2 min, Vector2 max) Box {
			get {
				var s = transform.scale;
				var p = transform.position;
				Vector2 h = Half(s), c = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
				return (new Vector2(c.x - h.x, c.y - h.y), new Vector2(c.x + h.x, c.y + h.y));
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 Half(Vector3 s) => new Vector2(size.x * s.x / 2, size.y * s.y / 2);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		/// <summary>
		/// This stub collides the circle as a square whose half side is the radius times the x
		/// scale; Unity collides a true circle.
		/// </summary>
		internal override Vector2 Half(Vector3 s) => new Vector2(radius * s.x, radius * s.x);
	}

	public struct Ray2D
	{
		public Vector2 origin, direction;
		public Ray2D(Vector2 origin, Vector2 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform => collider ? collider.transform : null;
		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		const float Gravity = -9.81f, ContactOffset = 0.001f;
		internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		static List<Collider2D> Colliders() => SceneManager.Active().SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

		/// <summary>The nearest collider on a layer in the mask, triggers included; from inside or on an edge it is hit at distance 0.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			var best = new RaycastHit2D { distance = float.MaxValue };
			foreach (var c in Colliders()) {
				if ((layerMask >> c.gameObject.layer & 1) == 0)
					continue;
				var (min, max) = c.Box;
				float near = 0, far = distance;
				if (Slab(origin.x, direction.x, min.x, max.x, ref near, ref far) && Slab(origin.y, direction.y, min.y, max.y, ref near, ref far) && near < best.distance)
					best = new RaycastHit2D { collider = c, distance = near, point = origin + direction * near };
			}
			return best.collider ? best : default;
		}

		static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (direction == 0)
				return origin >= min && origin <= max;
			float a = (min - origin) / direction, b = (max - origin) / direction;
			near = Math.Max(near, Math.Min(a, b));
			far = Math.Min(far, Math.Max(a, b));
			return near <= far;
		}

		static bool Overlap((Vector2, Vector2) a, (Vector2, Vector2) b, out float x, out float y)
		{
			var (a0, a1) = a;
			var (b0, b1) = b;
			x = Math.Min(a1.x - b0.x, b1.x - a0.x);
			y = Math.Min(a1.y - b0.y, b1.y - a0.y);
			return x > 0 && y > 0;
		}

		/// <summary>
		/// Moves each body under gravity and pushes it out of the solid colliders it overlaps along the
		/// axis of least overlap; then sends the trigger messages for contacts begun and ended.
		/// </summary>
		internal static void Simulate(float dt)
		{
			var all = Colliders();
			foreach (var body in SceneManager.Active().SelectMany(g => g.GetComponents<Rigidbody2D>()).Where(r => !r.isKinematic).ToList()) {
				body.velocity.y += Gravity * body.gravityScale * dt;
				var t = body.transform;
				t.position = t.position + (Vector3)(body.velocity * dt);
				foreach (var mine in all.Where(c => c.gameObject == body.gameObject && !c.isTrigger))
					foreach (var other in all.Where(c => c.gameObject != body.gameObject && !c.isTrigger)) {
						var (a0, a1) = mine.Box;
						var (b0, b1) = other.Box;
						if (!Overlap((a0, a1), (b0, b1), out float x, out float y))
							continue;
						if (x < y) {
							float side = a0.x + a1.x < b0.x + b1.x ? -1 : 1;
							t.position = t.position + new Vector3(side * (x + ContactOffset), 0);
							if (body.velocity.x * side < 0)
								body.velocity.x = 0;
						} else {
							float side = a0.y + a1.y < b0.y + b1.y ? -1 : 1;
							t.position = t.position + new Vector3(0, side * (y + ContactOffset));
							if (body.velocity.y * side < 0)
								body.velocity.y = 0;
						}
					}
			}
			var now = new HashSet<(Collider2D, Collider2D)>();
			var bodied = all.Select(c => c.GetComponent<Rigidbody2D>() != null).ToList();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if ((bodied[i] || bodied[j]) && (all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && Overlap(all[i].Box, all[j].Box, out _, out _))
						now.Add((all[i], all[j]));
			var begun = now.Except(contacts).ToList();
			var ended = contacts.Except(now).Where(p => p.Item1.Live && p.Item2.Live).ToList();
			contacts.Clear();
			contacts.UnionWith(now);
			// Only enter and exit messages are sent in this stub; Unity also sends OnTriggerStay2D
			// while a contact lasts, and OnCollision messages for solid contacts.
			foreach (var (a, b) in begun)
				Touch(a, b, "OnTriggerEnter2D");
			foreach (var (a, b) in ended)
				Touch(a, b, "OnTriggerExit2D");
		}

		static void Touch(Collider2D a, Collider2D b, string message)
		{
			a.gameObject.SendMessage(message, b);
			b.gameObject.SendMessage(message, a);
		}
	}
}
