// Stand-in for the Unity engine: 2D colliders, trigger messages and Rigidbody2D motion (with
// gravity on dynamic bodies). Run once per fixed step by the player loop; rotation is ignored.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RigidbodyType2D
	{
		Dynamic = 0,
		Kinematic = 1,
		Static = 2
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }

		internal Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		// As in Unity, a collider disabled or deactivated loses its ignored pairs.
		internal override void EngineDisable() { Physics2D.ForgetIgnored(this); }

		public Bounds bounds { get { return new Bounds(WorldCenter, WorldExtents * 2f); } }

		internal Vector3 WorldCenter
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0f);
			}
		}

		internal virtual Vector3 WorldExtents { get { return Vector3.zero; } }
	}

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		internal override Vector3 WorldExtents
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Vector3(size.x * Mathf.Abs(scale.x), size.y * Mathf.Abs(scale.y), 0f) * 0.5f;
			}
		}
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal float WorldRadius
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
			}
		}

		internal override Vector3 WorldExtents { get { return new Vector3(WorldRadius, WorldRadius, 0f); } }
	}

	public sealed class Rigidbody2D : Component
	{
		[NonSerialized] bool hasMoveTarget;
		[NonSerialized] Vector2 moveTarget;

		public RigidbodyType2D bodyType { get; set; }
		public Vector2 velocity { get; set; }
		/// <summary>Host-facing: 1 as in Unity; bodies that walk on the floor band are given 0.</summary>
		public float gravityScale { get; set; } = 1f;

		/// <summary>The transform's world position.</summary>
		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}

		/// <summary>Applied on the next fixed step.</summary>
		public void MovePosition(Vector2 position)
		{
			hasMoveTarget = true;
			moveTarget = position;
		}

		internal void Step(float dt)
		{
			if (hasMoveTarget)
			{
				hasMoveTarget = false;
				position = moveTarget;
				return;
			}
			if (bodyType == RigidbodyType2D.Static)
				return;
			if (bodyType == RigidbodyType2D.Dynamic)
				velocity += Physics2D.Gravity * (gravityScale * dt);
			if (velocity != Vector2.zero)
				position += velocity * dt;
		}
	}

	public static class Physics2D
	{
		internal static readonly Vector2 Gravity = new Vector2(0f, -9.81f);
		static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
		static readonly List<(Collider2D a, Collider2D b)> touching = new List<(Collider2D, Collider2D)>();

		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore)
		{
			if (ignore)
			{
				ignored.Add((collider1, collider2));
				ignored.Add((collider2, collider1));
			}
			else
			{
				ignored.Remove((collider1, collider2));
				ignored.Remove((collider2, collider1));
			}
		}

		internal static void ForgetIgnored(Collider2D collider)
		{
			ignored.RemoveWhere(pair => pair.Item1 == collider || pair.Item2 == collider);
		}

		internal static void Clear()
		{
			ignored.Clear();
			touching.Clear();
		}

		// A collider's world shape, worked out once per step.
		sealed class Shape
		{
			public Collider2D collider;
			public Rigidbody2D body;
			public Vector2 center;
			public Vector2 extents;
			public float radius = -1f;   // >= 0 for a circle
		}

		/// <summary>One fixed step: move bodies, then send trigger enter/stay/exit for each pair.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody2D body in World.FindComponents(typeof(Rigidbody2D)).Cast<Rigidbody2D>())
				body.Step(dt);

			Shape[] shapes = World.FindComponents(typeof(Collider2D)).Cast<Collider2D>().Where(c => c.enabled).Select(c => new Shape
			{
				collider = c,
				body = c.attachedRigidbody,
				center = c.WorldCenter,
				extents = c.WorldExtents,
				radius = c is CircleCollider2D circle ? circle.WorldRadius : -1f
			}).ToArray();
			List<(Collider2D a, Collider2D b)> now = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < shapes.Length; i++)
			{
				for (int j = i + 1; j < shapes.Length; j++)
				{
					Shape a = shapes[i];
					Shape b = shapes[j];
					// Any pair with at least one trigger is found here, with no rigidbody
					// required. Unity sends trigger messages only when one of the two colliders
					// has a Rigidbody2D. Unity also pushes solid pairs apart and sends
					// OnCollisionEnter2D, which nothing here does.
					if ((a.collider.isTrigger || b.collider.isTrigger) && !ignored.Contains((a.collider, b.collider)) && !SameBody(a, b) && Overlap(a, b))
						now.Add((a.collider, b.collider));
				}
			}
			HashSet<(Collider2D, Collider2D)> nowSet = new HashSet<(Collider2D, Collider2D)>(now);

			foreach ((Collider2D a, Collider2D b) in touching.ToArray())
			{
				if (!nowSet.Contains((a, b)))
				{
					touching.Remove((a, b));
					Send(a, "OnTriggerExit2D", b);
					Send(b, "OnTriggerExit2D", a);
				}
			}
			foreach ((Collider2D a, Collider2D b) in now)
			{
				if (!touching.Contains((a, b)))
				{
					touching.Add((a, b));
					Send(a, "OnTriggerEnter2D", b);
					Send(b, "OnTriggerEnter2D", a);
				}
			}
			foreach ((Collider2D a, Collider2D b) in now)
			{
				if (touching.Contains((a, b)))
				{
					Send(a, "OnTriggerStay2D", b);
					Send(b, "OnTriggerStay2D", a);
				}
			}
		}

		// Colliders of one GameObject or one rigidbody never touch each other.
		static bool SameBody(Shape a, Shape b)
		{
			return ReferenceEquals(a.collider.gameObject, b.collider.gameObject) || a.body != null && ReferenceEquals(a.body, b.body);
		}

		static bool Overlap(Shape a, Shape b)
		{
			if (a.radius >= 0f && b.radius >= 0f)
			{
				float r = a.radius + b.radius;
				return (a.center - b.center).sqrMagnitude < r * r;
			}
			if (a.radius >= 0f)
				return CircleBox(a, b);
			if (b.radius >= 0f)
				return CircleBox(b, a);
			return Math.Abs(a.center.x - b.center.x) < a.extents.x + b.extents.x && Math.Abs(a.center.y - b.center.y) < a.extents.y + b.extents.y;
		}

		static bool CircleBox(Shape circle, Shape box)
		{
			Vector2 closest = new Vector2(
				Mathf.Clamp(circle.center.x, box.center.x - box.extents.x, box.center.x + box.extents.x),
				Mathf.Clamp(circle.center.y, box.center.y - box.extents.y, box.center.y + box.extents.y));
			return (circle.center - closest).sqrMagnitude < circle.radius * circle.radius;
		}

		// To every MonoBehaviour on the collider's GameObject, disabled ones too; not to destroyed objects.
		static void Send(Collider2D receiver, string message, Collider2D other)
		{
			if (receiver.destroyed)
				return;
			foreach (Component c in receiver.gameObject.components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed)
					Messages.Send(c, message, other);
			}
		}
	}
}
