// Stand-in for Unity's 2D physics, plain: each fixed step a Rigidbody2D integrates gravity, forces and torque
// and moves by its velocity; colliders overlap by their boxes (an edge by its segments) and send OnTriggerEnter2D/
// Exit2D and OnCollisionEnter2D; a dynamic body is pushed out of a solid collider and stops along the push, but
// for the share that the larger bounciness of the two colliders' materials gives back; a grounded circle rolls
// by its torque; a joint's motor sets its body's speed along x; RaycastAll returns the colliders along a ray,
// nearest first.
using System;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }

	/// <summary>motorSpeed in degrees a second; negative rolls to the right. The torque is not used.</summary>
	public struct JointMotor2D { public float motorSpeed, maxMotorTorque; }

	/// <summary>A body of mass 1: forces and torque act on the next fixed step.</summary>
	public class Rigidbody2D : Component
	{
		[NonSerialized] internal Vector2 force, groundNormal;
		[NonSerialized] internal float torque;
		[NonSerialized] internal bool grounded;
		/// <summary>Degrees a second.</summary>
		internal float angularVelocity;
		internal Rigidbody2D() { PhysicsWorld.add(this); }
		public Vector2 velocity { get; set; }
		public float gravityScale { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool simulated { get; set; } = true;
		public RigidbodyConstraints2D constraints { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public Vector2 centerOfMass { get; set; }
		/// <summary>The FreezeRotation flag of constraints, as in Unity.</summary>
		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints2D.FreezeRotation) != 0; }
			set { constraints = value ? constraints | RigidbodyConstraints2D.FreezeRotation : constraints & ~RigidbodyConstraints2D.FreezeRotation; }
		}
		public void AddForce(Vector2 force) { this.force += force; }
		/// <summary>The force turned by the body's rotation.</summary>
		public void AddRelativeForce(Vector2 force) { this.force += (Vector2)(transform.rotation * (Vector3)force); }
		public void AddTorque(float torque) { this.torque += torque; }
		internal bool dynamic { get { return simulated && !isKinematic; } }
	}

	/// <summary>The share of the speed into a surface that a contact gives back.</summary>
	public class PhysicsMaterial2D : Object { public float bounciness { get; set; } }

	/// <summary>A 1x1 box unless a subclass says otherwise; centred on the transform, unrotated.</summary>
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		/// <summary>None: no bounce, as Unity's default material.</summary>
		public PhysicsMaterial2D sharedMaterial;
		internal readonly int id;
		internal Collider2D() { id = PhysicsWorld.add(this); }

		/// <summary>The body it moves with: on its object or the nearest parent.</summary>
		internal Rigidbody2D body() { return PhysicsWorld.bodyOf(transform); }
		internal Vector2 center { get { return transform.position; } }
		internal Vector2 scale { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(s.x), Math.Abs(s.y)); } }
		internal virtual Vector2 half { get { return scale * 0.5f; } }
		/// <summary>How far it reaches from its centre along a unit direction.</summary>
		internal virtual float reach(Vector2 n) { Vector2 h = half; return Math.Abs(n.x) * h.x + Math.Abs(n.y) * h.y; }
		internal virtual Box box() { Vector2 c = center, h = half; return new Box(c.x - h.x, c.y - h.y, c.x + h.x, c.y + h.y); }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		internal override Vector2 half { get { Vector2 s = scale; return new Vector2(size.x * s.x, size.y * s.y) * 0.5f; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal float worldRadius { get { Vector2 s = scale; return radius * Math.Max(s.x, s.y); } }
		internal override Vector2 half { get { float r = worldRadius; return new Vector2(r, r); } }
		internal override float reach(Vector2 n) { return worldRadius; }
	}

	/// <summary>A line through its points, in local space.</summary>
	public class EdgeCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };
		internal List<(Vector2 a, Vector2 b)> segments()
		{
			List<(Vector2, Vector2)> list = new List<(Vector2, Vector2)>();
			for (int i = 0; points != null && i + 1 < points.Length; i++) list.Add((transform.TransformPoint(points[i]), transform.TransformPoint(points[i + 1])));
			return list;
		}

		internal override Box box() { return segments().Aggregate(new Box(float.MaxValue, float.MaxValue, float.MinValue, float.MinValue), (all, s) => all.union(Box.of(s.a, s.b))); }
	}

	public class Joint2D : Behaviour
	{
		internal JointMotor2D motorValue;
		internal bool motorOn;
		internal Joint2D() { PhysicsWorld.add(this); }
	}

	public class HingeJoint2D : Joint2D
	{
		/// <summary>Setting it turns the motor on, as in Unity.</summary>
		public JointMotor2D motor { get { return motorValue; } set { motorValue = value; motorOn = true; } }
		public bool useMotor { get { return motorOn; } set { motorOn = value; } }
	}

	public class WheelJoint2D : Joint2D
	{
		/// <summary>Setting it turns the motor on, as in Unity.</summary>
		public JointMotor2D motor { get { return motorValue; } set { motorValue = value; motorOn = true; } }
	}

	/// <summary>Keeps its distance for the code that reads it; it holds nothing together.</summary>
	public class DistanceJoint2D : Joint2D { public float distance { get; set; } = 1f; }

	public class Collision2D
	{
		internal Collision2D(Collider2D other) { Rigidbody2D b = other.body(); gameObject = b ? b.gameObject : other.gameObject; }
		/// <summary>The other object: its body's, else its collider's.</summary>
		public GameObject gameObject { get; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit2D
	{
		internal RaycastHit2D(Collider2D c, Vector2 point, float distance)
		{
			Rigidbody2D b = c.body();
			collider = c; this.point = point; this.distance = distance; transform = b ? b.transform : c.transform;
		}
		/// <summary>Where the ray enters the collider; the origin when it starts inside.</summary>
		public Vector2 point { get; }
		/// <summary>The body's transform, else the collider's, as in Unity.</summary>
		public Transform transform { get; }
		public Collider2D collider { get; }
		internal float distance { get; }
	}

	public static class Physics2D
	{
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction, float.PositiveInfinity); }

		/// <summary>Every usable collider the ray crosses (triggers too), nearest first.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			float m = direction.magnitude;
			if (m < 1e-6f) return hits.ToArray();
			Vector2 d = direction / m;
			foreach (Collider2D c in PhysicsWorld.usable())
			{
				float best = c is EdgeCollider2D e ? e.segments().Select(s => PhysicsWorld.raySegment(origin, d, s.a, s.b)).DefaultIfEmpty(float.PositiveInfinity).Min()
					: PhysicsWorld.rayBox(origin, d, c.box());
				if (best <= distance && !float.IsPositiveInfinity(best)) hits.Add(new RaycastHit2D(c, origin + d * best, best));
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	/// <summary>An axis-aligned box in the plane.</summary>
	internal struct Box
	{
		public float x0, y0, x1, y1;
		public Box(float x0, float y0, float x1, float y1) { this.x0 = x0; this.y0 = y0; this.x1 = x1; this.y1 = y1; }
		public static Box of(Vector2 a, Vector2 b) { return new Box(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Max(a.x, b.x), Math.Max(a.y, b.y)); }
		public Box union(Box o) { return new Box(Math.Min(x0, o.x0), Math.Min(y0, o.y0), Math.Max(x1, o.x1), Math.Max(y1, o.y1)); }
		public Box grow(float g) { return new Box(x0 - g, y0 - g, x1 + g, y1 + g); }
		/// <summary>Touching counts, within the margin.</summary>
		public bool overlaps(Box o, float margin) { return x0 <= o.x1 + margin && o.x0 <= x1 + margin && y0 <= o.y1 + margin && o.y0 <= y1 + margin; }
	}

	/// <summary>The registered bodies, colliders and joints, and the step that moves them and reports contacts.</summary>
	internal static class PhysicsWorld
	{
		class Contact { public Collider2D a, b; public bool trigger; }

		static readonly Vector2 gravity = new Vector2(0f, -9.81f);
		/// <summary>An edge's thickness, and how near an edge counts as touching.</summary>
		const float skin = 0.01f;
		const float touch = 0.001f;
		static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
		static readonly List<Collider2D> colliders = new List<Collider2D>();
		static readonly List<Joint2D> joints = new List<Joint2D>();
		static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
		static int lastId;

		static PhysicsWorld()
		{
			Player.onFixed += step;
			Player.onReset += () => { bodies.Clear(); colliders.Clear(); joints.Clear(); contacts = new Dictionary<long, Contact>(); };
		}
		internal static void add(Rigidbody2D b) { bodies.Add(b); }
		internal static int add(Collider2D c) { colliders.Add(c); return ++lastId; }
		internal static void add(Joint2D j) { joints.Add(j); }
		static bool dead(Component c) { return !c || c.gameObject.template; }

		/// <summary>On an active object of a loaded scene.</summary>
		static bool live(Component c)
		{
			if (dead(c) || !c.gameObject.activeInHierarchy) return false;
			Player.Scene s = c.transform.root().gameObject.scene;
			return s != null && (s.loaded || s == Player.keptScene);
		}

		static bool usable(Collider2D c) { if (!live(c) || !c.enabled) return false; Rigidbody2D b = c.body(); return !b || b.simulated; }
		internal static List<Collider2D> usable() { colliders.RemoveAll(dead); return colliders.FindAll(usable); }
		static float dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }
		static float cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }

		static void step()
		{
			float dt = Player.fixedTime;
			bodies.RemoveAll(dead); joints.RemoveAll(dead);
			foreach (Joint2D j in joints) drive(j);
			foreach (Rigidbody2D b in bodies) if (live(b) && b.simulated) move(b, dt);
			collide();
		}

		/// <summary>A used motor sets its body's speed along x: the motor's turn times the wheel's radius.</summary>
		static void drive(Joint2D j)
		{
			if (!live(j) || !j.enabled || !j.motorOn) return;
			Rigidbody2D b = bodyOf(j.transform);
			if (!b || !b.simulated) return;
			CircleCollider2D wheel = findCircle(j.transform);
			float radius = wheel ? wheel.worldRadius : 0.5f;
			b.velocity = new Vector2(-j.motorValue.motorSpeed * Mathf.Deg2Rad * radius, b.velocity.y);
		}

		internal static Rigidbody2D bodyOf(Transform t)
		{
			Rigidbody2D b = null;
			for (; t != null && !b; t = t.parent) b = t.gameObject.GetComponent<Rigidbody2D>();
			return b;
		}

		static CircleCollider2D findCircle(Transform t)
		{
			CircleCollider2D c = t.gameObject.GetComponent<CircleCollider2D>();
			foreach (Transform child in t.children) if (!c) c = findCircle(child);
			return c;
		}

		static void move(Rigidbody2D b, float dt)
		{
			Vector2 v = b.velocity;
			if (!b.isKinematic)
			{
				v += gravity * (b.gravityScale * dt) + b.force * dt;
				CircleCollider2D wheel = b.GetComponent<CircleCollider2D>();
				if (b.grounded && wheel && wheel.worldRadius > 1e-4f && !b.freezeRotation)
				{
					// Rolls without slipping: torque pushes along the ground (inertia r²/2), and the turn follows the speed.
					float r = wheel.worldRadius;
					Vector2 along = new Vector2(b.groundNormal.y, -b.groundNormal.x);
					v += along * (-b.torque / (1.5f * r) * dt);
					v -= along * (dot(v, along) * (1f - 1f / (1f + dt * b.angularDrag)));
					b.angularVelocity = -dot(v, along) / r * Mathf.Rad2Deg;
				}
				else
				{
					b.angularVelocity += b.torque / inertia(b) * Mathf.Rad2Deg * dt;
					b.angularVelocity /= 1f + dt * b.angularDrag;
				}
			}
			b.force = Vector2.zero; b.torque = 0f; b.grounded = false;
			if ((b.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0f;
			if ((b.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0f;
			b.velocity = v;
			if (v.x != 0f || v.y != 0f) b.transform.position = b.transform.position + (Vector3)(v * dt);
			if (!b.freezeRotation && b.angularVelocity != 0f) b.transform.rotation = Quaternion.Euler(0f, 0f, b.angularVelocity * dt) * b.transform.rotation;
		}

		static float inertia(Rigidbody2D b)
		{
			CircleCollider2D circle = b.GetComponent<CircleCollider2D>();
			if (circle) return Math.Max(0.01f, circle.worldRadius * circle.worldRadius / 2f);
			BoxCollider2D box = b.GetComponent<BoxCollider2D>();
			if (box) { Vector2 h = box.half; return Math.Max(0.01f, (h.x * h.x + h.y * h.y) / 3f); }
			return 1f;
		}

		/// <summary>Pushes dynamic bodies out of solid colliders, then sends the messages of pairs that began or ended touching.</summary>
		static void collide()
		{
			List<Collider2D> active = usable();
			Rigidbody2D[] owners = active.Select(c => c.body()).ToArray();
			Dictionary<long, Contact> now = new Dictionary<long, Contact>();
			for (int i = 0; i < active.Count; i++)
			{
				for (int k = i + 1; k < active.Count; k++)
				{
					Collider2D a = active[i], b = active[k];
					Rigidbody2D ra = owners[i], rb = owners[k];
					if (a.gameObject == b.gameObject || (ra && ra == rb)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger)
					{
						bool da = ra && ra.dynamic, db = rb && rb.dynamic;
						if (!da && !db) continue;
						if (da && !db) separate(ra, a, b);
						else if (db && !da) separate(rb, b, a);
					}
					if (touching(a, b)) now[((long)a.id << 32) | (uint)b.id] = new Contact { a = a, b = b, trigger = trigger };
				}
			}
			Dictionary<long, Contact> before = contacts;
			contacts = now;
			foreach (KeyValuePair<long, Contact> p in before) if (!now.ContainsKey(p.Key)) notify(p.Value, "Exit2D");
			foreach (KeyValuePair<long, Contact> p in now.ToArray())
			{
				if (before.ContainsKey(p.Key)) continue;
				// A handler that has turned a collider off ends the contact before it is reported.
				if (!usable(p.Value.a) || !usable(p.Value.b)) now.Remove(p.Key);
				else notify(p.Value, "Enter2D");
			}
		}

		static void notify(Contact c, string what)
		{
			string message = (c.trigger ? "OnTrigger" : "OnCollision") + what;
			notify(c.a, c.b, message, c.trigger);
			notify(c.b, c.a, message, c.trigger);
		}

		/// <summary>Sends to every MonoBehaviour of the collider's object, and of its body's object when that is a parent.</summary>
		static void notify(Collider2D target, Collider2D other, string message, bool trigger)
		{
			if (!target || !target.gameObject.activeInHierarchy) return;
			object arg = trigger ? other : (object)new Collision2D(other);
			Rigidbody2D b = target.body();
			deliver(target.gameObject, message, arg);
			if (b && b.gameObject != target.gameObject) deliver(b.gameObject, message, arg);
		}

		static void deliver(GameObject go, string message, object arg) { foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour && c) Player.send(c, message, arg); }

		static bool touching(Collider2D a, Collider2D b)
		{
			EdgeCollider2D ea = a as EdgeCollider2D, eb = b as EdgeCollider2D;
			if (ea == null && eb == null) return a.box().overlaps(b.box(), touch);
			if (ea != null && eb != null) return ea.segments().Any(s => eb.segments().Any(t => Box.of(s.a, s.b).overlaps(Box.of(t.a, t.b), skin)));
			Collider2D x = ea == null ? a : b;
			Box bx = x.box();
			foreach (var s in (ea ?? eb).segments())
			{
				if (!Box.of(s.a, s.b).grow(skin).overlaps(bx, 0f)) continue;
				segment(x, s.a, s.b, out Vector2 n, out float pen);
				if (pen >= -skin) return true;
			}
			return false;
		}

		/// <summary>The way from a segment toward the collider's centre, and how deep the collider reaches past the segment.</summary>
		static void segment(Collider2D x, Vector2 a, Vector2 b, out Vector2 n, out float pen)
		{
			Vector2 c = x.center, d = b - a;
			float len2 = dot(d, d);
			float t = len2 > 1e-12f ? Mathf.Clamp01(dot(c - a, d) / len2) : 0f;
			Vector2 off = c - (a + d * t);
			float m = t > 0f && t < 1f ? (float)Math.Sqrt(len2) : off.magnitude;
			// Inside the segment its normal, toward the centre; past an end, straight from that end.
			if (t > 0f && t < 1f) n = dot(off, new Vector2(-d.y, d.x)) >= 0f ? new Vector2(-d.y / m, d.x / m) : new Vector2(d.y / m, -d.x / m);
			else n = m > 1e-6f ? off / m : Vector2.up;
			pen = x.reach(n) - dot(off, n);
		}

		/// <summary>Moves the body so that its collider no longer enters the other: along the edge's normal, else along the box axis of least overlap.</summary>
		static void separate(Rigidbody2D body, Collider2D mover, Collider2D other)
		{
			float bounce = Math.Max(mover.sharedMaterial ? mover.sharedMaterial.bounciness : 0f, other.sharedMaterial ? other.sharedMaterial.bounciness : 0f);
			EdgeCollider2D em = mover as EdgeCollider2D, eo = other as EdgeCollider2D;
			if (em != null && eo != null) return;
			if (em != null || eo != null)
			{
				Collider2D x = eo != null ? mover : other;
				foreach (var s in (em ?? eo).segments())
				{
					if (!Box.of(s.a, s.b).grow(skin).overlaps(x.box(), 0f)) continue;
					segment(x, s.a, s.b, out Vector2 n, out float pen);
					if (pen > 0f) push(body, eo != null ? n : -n, pen, bounce);
				}
				return;
			}
			Box p = mover.box(), q = other.box();
			float left = p.x1 - q.x0, right = q.x1 - p.x0, down = p.y1 - q.y0, up = q.y1 - p.y0;
			float px = Math.Min(left, right), py = Math.Min(down, up);
			if (px <= 0f || py <= 0f) return;
			if (px < py) push(body, new Vector2(left < right ? -1f : 1f, 0f), px, bounce);
			else push(body, new Vector2(0f, down < up ? -1f : 1f), py, bounce);
		}

		/// <summary>Moves the body along n, turns the bounce share of its speed into the surface back and drops the rest, and notes the ground under it.</summary>
		static void push(Rigidbody2D body, Vector2 n, float depth, float bounce)
		{
			body.transform.position = body.transform.position + (Vector3)(n * depth);
			Vector2 v = body.velocity;
			float into = dot(v, n);
			if (into < 0f) body.velocity = v - n * (into * (1f + bounce));
			if (n.y > 0.5f) { body.grounded = true; body.groundNormal = n; }
		}

		/// <summary>Distance along the ray to where it enters the box (0 from inside); infinity on a miss.</summary>
		internal static float rayBox(Vector2 o, Vector2 d, Box b)
		{
			float t0 = 0f, t1 = float.PositiveInfinity;
			return slab(o.x, d.x, b.x0, b.x1, ref t0, ref t1) && slab(o.y, d.y, b.y0, b.y1, ref t0, ref t1) ? t0 : float.PositiveInfinity;
		}

		static bool slab(float o, float d, float lo, float hi, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
			float ta = (lo - o) / d, tb = (hi - o) / d;
			if (ta > tb) { float s = ta; ta = tb; tb = s; }
			t0 = Math.Max(t0, ta); t1 = Math.Min(t1, tb);
			return t0 <= t1;
		}

		/// <summary>Distance along the ray to where it crosses the segment; infinity on a miss.</summary>
		internal static float raySegment(Vector2 o, Vector2 d, Vector2 a, Vector2 b)
		{
			Vector2 e = b - a, w = a - o;
			float den = cross(d, e);
			if (Math.Abs(den) < 1e-9f) return float.PositiveInfinity;
			float t = cross(w, e) / den, s = cross(w, d) / den;
			return t >= 0f && s >= 0f && s <= 1f ? t : float.PositiveInfinity;
		}
	}
}
