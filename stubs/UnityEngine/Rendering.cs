// Stand-in of the Unity engine: renderers, sprites and textures as plain data.
using System;

namespace UnityEngine
{
	/// <summary>Draws its object; here only its switch, sorting and world box count.</summary>
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>Set by the host as the renderer enters or leaves the main camera's view.</summary>
		[field: NonSerialized] public bool isVisible { get; internal set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";

		/// <summary>World box drawn; a bare renderer is a point at its position.</summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }

		/// <summary>The sprite's box, flipped on x, scaled by lossyScale and turned with the transform, around its position.</summary>
		public override Bounds bounds
		{
			get
			{
				if (sprite == null)
					return base.bounds;
				Bounds b = sprite.bounds;
				Vector3 s = transform.lossyScale;
				Vector3 c = new Vector3(b.center.x * s.x * (flipX ? -1 : 1), b.center.y * s.y, b.center.z * s.z);
				Vector3 e = new Vector3(b.extents.x * s.x, b.extents.y * s.y, b.extents.z * s.z);
				Quaternion r = transform.rotation;
				Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
				Vector3 ext = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
					Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
				return new Bounds(transform.position + r * c, ext * 2);
			}
		}
	}

	/// <summary>A rectangle of a texture with its pivot (in pixels) and pixels per world unit.</summary>
	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		/// <summary>Local box: the rect in world units, placed so the pivot is at the origin.</summary>
		public Bounds bounds
		{
			get
			{
				return new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit, 0),
					new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
			}
		}

		/// <summary>pivot is given relative to the rect (0..1), as Unity takes it.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
		{
			return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
