// Stand-in of the Unity engine: 2D colliders, rigid bodies as data and the Physics2D queries (no motion simulation).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A 2D shape; queries see it while it is enabled and its object is active in the hierarchy.</summary>
	public class Collider2D : Behaviour
	{
		Vector2 m_Offset;

		public Vector2 offset { get => m_Offset; set => m_Offset = value; }

		/// <summary>The shape's outline in the collider's local space, before the offset.</summary>
		internal virtual Vector2[] LocalPath => new Vector2[0];

		internal Vector2[] WorldPath()
		{
			Vector2[] p = LocalPath;
			var w = new Vector2[p.Length];
			for (int i = 0; i < p.Length; i++)
				w[i] = transform.TransformPoint(new Vector3(p[i].x + m_Offset.x, p[i].y + m_Offset.y, 0));
			return w;
		}

		/// <summary>World-space axis-aligned box around the shape (z at the transform's z).</summary>
		public Bounds bounds
		{
			get
			{
				Vector2[] w = WorldPath();
				if (w.Length == 0) return new Bounds(transform.position, Vector3.zero);
				var b = new Bounds(new Vector3(w[0].x, w[0].y, transform.position.z), Vector3.zero);
				foreach (Vector2 p in w) b.Encapsulate(new Vector3(p.x, p.y, b.center.z));
				return b;
			}
		}

		/// <summary>True when the world point lies inside the shape or on its outline.</summary>
		public bool OverlapPoint(Vector2 point)
		{
			Vector2[] w = WorldPath();
			bool inside = false;
			for (int i = 0, j = w.Length - 1; i < w.Length; j = i++)
			{
				Vector2 a = w[j], b = w[i];
				if (DistanceToSegment(point, a, b) < 1e-5f) return true;
				if ((b.y > point.y) != (a.y > point.y) && point.x < (a.x - b.x) * (point.y - b.y) / (a.y - b.y) + b.x)
					inside = !inside;
			}
			return inside;
		}

		/// <summary>Distance along the unit direction to where the ray first meets the shape (0 when it starts inside), or -1.</summary>
		internal float RayDistance(Vector2 origin, Vector2 dir)
		{
			if (OverlapPoint(origin)) return 0;
			Vector2[] w = WorldPath();
			float best = -1;
			for (int i = 0, j = w.Length - 1; i < w.Length; j = i++)
			{
				Vector2 a = w[j], e = w[i] - a, ao = a - origin;
				float den = Cross(dir, e);
				if (Math.Abs(den) < 1e-9f) continue;
				float t = Cross(ao, e) / den, u = Cross(ao, dir) / den;
				if (t >= 0 && u >= 0 && u <= 1 && (best < 0 || t < best)) best = t;
			}
			return best;
		}

		static float Cross(Vector2 a, Vector2 b) => a.x * b.y - a.y * b.x;

		static float DistanceToSegment(Vector2 p, Vector2 a, Vector2 b)
		{
			Vector2 e = b - a;
			float t = e.sqrMagnitude > 0 ? Mathf.Clamp01(Vector2.Dot(p - a, e) / e.sqrMagnitude) : 0;
			return (p - (a + e * t)).magnitude;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		Vector2 m_Size = new Vector2(1, 1);

		public Vector2 size { get => m_Size; set => m_Size = value; }

		internal override Vector2[] LocalPath
		{
			get
			{
				float x = m_Size.x / 2, y = m_Size.y / 2;
				return new[] { new Vector2(-x, -y), new Vector2(x, -y), new Vector2(x, y), new Vector2(-x, y) };
			}
		}
	}

	public class PolygonCollider2D : Collider2D
	{
		Vector2[] m_Points = { new Vector2(0, 0.5f), new Vector2(-0.5f, 0.1f), new Vector2(-0.3f, -0.5f), new Vector2(0.3f, -0.5f), new Vector2(0.5f, 0.1f) };

		/// <summary>The outline in local space (a copy, as in the engine).</summary>
		public Vector2[] points { get => (Vector2[])m_Points.Clone(); set => m_Points = (Vector2[])value.Clone(); }

		internal override Vector2[] LocalPath => m_Points;
	}

	/// <summary>A body as data: the stand-in moves nothing; forces only change the stored velocity of a dynamic body.</summary>
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float mass = 1;
		[NonSerialized] public Vector2 velocity;

		/// <summary>The velocity change one fixed step (0.02 s) of the force gives.</summary>
		public void AddForce(Vector2 force)
		{
			if (!isKinematic) velocity += force * (0.02f / mass);
		}
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public float distance;

		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	/// <summary>What OnCollisionEnter2D receives; the host makes one with the other collider and sends it.</summary>
	public class Collision2D
	{
		public Collision2D(Collider2D collider)
		{
			this.collider = collider;
		}

		/// <summary>The other object's collider.</summary>
		public Collider2D collider { get; }
		public Transform transform => collider.transform;
	}

	/// <summary>Queries over the enabled colliders of active scene objects whose layer is in the mask.</summary>
	public static class Physics2D
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		static IEnumerable<Collider2D> Colliders(int layerMask)
		{
			foreach (GameObject go in GameObject.SceneObjects)
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Collider2D c in go.GetComponents<Collider2D>())
					if (c.enabled) yield return c;
			}
		}

		/// <summary>All colliders the ray meets within distance, nearest first; a zero direction tests the origin point.</summary>
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit2D>();
			Vector2 dir = direction.normalized;
			foreach (Collider2D c in Colliders(layerMask))
			{
				float d = dir == Vector2.zero ? (c.OverlapPoint(origin) ? 0 : -1) : c.RayDistance(origin, dir);
				if (d >= 0 && d <= distance)
					hits.Add(new RaycastHit2D { collider = c, distance = d });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}

		/// <summary>The nearest collider the ray meets, or a hit that converts to false.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
			return hits.Length > 0 ? hits[0] : default;
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers)
		{
			foreach (Collider2D c in Colliders(layerMask))
				if (c.OverlapPoint(point)) return c;
			return null;
		}
	}
}
