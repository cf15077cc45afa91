// Stand-in for the Unity engine: plain 2D physics (velocity moves bodies, linear drag damps them, static solid boxes
// stop solid bodies, overlapping boxes send OnTriggerEnter2D).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D
	{
		Force = 0,
		Impulse = 1
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			float dt = mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f;
			velocity = velocity + force * (dt / mass);
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset { get; set; }
		public bool isTrigger { get; set; }

		public Rigidbody2D attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody2D body = t.GetComponent<Rigidbody2D>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		internal virtual Vector2 Size
		{
			get { return Vector2.zero; }
		}

		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.LossyScale;
				Vector2 size = Size;
				Vector3 center = transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0f);
				return new Bounds(center, new Vector3(System.Math.Abs(size.x * scale.x), System.Math.Abs(size.y * scale.y), 0f));
			}
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		internal override Vector2 Size
		{
			get { return size; }
		}
	}

	internal static class Physics2DWorld
	{
		private static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> Touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		internal static void Clear()
		{
			Touching.Clear();
		}

		internal static void Step(float dt)
		{
			foreach (Component c in EngineHost.Components.ToArray())
			{
				Rigidbody2D body = c as Rigidbody2D;
				if (body != null && !body.Destroyed && body.gameObject.activeInHierarchy)
				{
					// No gravity is applied here. In Unity a Rigidbody2D also falls under
					// Physics2D.gravity, which is (0, -9.81) by default.
					body.velocity = body.velocity * (1f / (1f + dt * body.drag));
					body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
				}
			}
			List<Collider2D> colliders = new List<Collider2D>();
			foreach (Component c in EngineHost.Components)
			{
				Collider2D col = c as Collider2D;
				if (col != null && col.enabled && col.gameObject.activeInHierarchy)
				{
					colliders.Add(col);
				}
			}
			foreach (Collider2D solid in colliders)
			{
				foreach (Collider2D wall in colliders)
				{
					// Only a body's solid box against a solid box with no body is pushed out.
					// Unity also separates two solid bodies from each other.
					if (!solid.isTrigger && !wall.isTrigger && solid.attachedRigidbody != null && wall.attachedRigidbody == null)
					{
						Stop(solid, wall.bounds);
					}
				}
			}
			HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			List<KeyValuePair<Collider2D, Collider2D>> begun = new List<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i];
					Collider2D b = colliders[j];
					Rigidbody2D ra = a.attachedRigidbody;
					Rigidbody2D rb = b.attachedRigidbody;
					// Solid pairs also get OnTriggerEnter2D here, and nothing follows on stay or
					// exit. In Unity, only a pair with a trigger collider gets trigger messages:
					// solid pairs get OnCollisionEnter2D, and OnTriggerStay2D and OnTriggerExit2D
					// follow.
					if ((ra == null && rb == null) || ReferenceEquals(ra, rb) || !Overlap(a.bounds, b.bounds))
					{
						continue;
					}
					KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(a, b);
					now.Add(pair);
					if (!Touching.Contains(pair))
					{
						begun.Add(pair);
					}
				}
			}
			Touching.Clear();
			Touching.UnionWith(now);
			foreach (KeyValuePair<Collider2D, Collider2D> pair in begun)
			{
				Enter(pair.Key, pair.Value);
				Enter(pair.Value, pair.Key);
			}
		}

		// A solid body's box inside a static solid box goes back out on the shallower side, its
		// velocity into the box dropped.
		private static void Stop(Collider2D solid, Bounds wall)
		{
			Bounds box = solid.bounds;
			if (!Overlap(box, wall))
			{
				return;
			}
			Rigidbody2D body = solid.attachedRigidbody;
			Vector2 v = body.velocity;
			float right = wall.max.x - box.min.x, left = box.max.x - wall.min.x;
			float up = wall.max.y - box.min.y, down = box.max.y - wall.min.y;
			Vector3 move = System.Math.Min(left, right) < System.Math.Min(up, down)
				? new Vector3(right < left ? right : -left, 0f, 0f)
				: new Vector3(0f, up < down ? up : -down, 0f);
			if (move.x * v.x < 0f || move.y * v.y < 0f)
			{
				body.velocity = move.x != 0f ? new Vector2(0f, v.y) : new Vector2(v.x, 0f);
			}
			body.transform.position = body.transform.position + move;
		}

		private static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
		}

		// OnTriggerEnter2D to the collider's object, and to its body's object when that is another one.
		private static void Enter(Collider2D self, Collider2D other)
		{
			if (self.Destroyed || other.Destroyed)
			{
				return;
			}
			self.gameObject.SendMessage("OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
			Rigidbody2D body = self.attachedRigidbody;
			if (body != null && !ReferenceEquals(body.gameObject, self.gameObject))
			{
				body.gameObject.SendMessage("OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
