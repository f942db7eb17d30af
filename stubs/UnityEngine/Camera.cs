// Stand-in of the Unity engine: Camera, an orthographic view over the screen.
using System.Linq;

namespace UnityEngine
{
	/// <summary>An orthographic camera: orthographicSize is half the view's height in world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				return GameObject.SceneObjects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.SelectMany(g => g.m_Components.OfType<Camera>()).FirstOrDefault(c => c.enabled);
			}
		}

		/// <summary>Pixels to world; z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var offset = new Vector3((position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
				(position.y / Screen.height * 2 - 1) * orthographicSize, position.z);
			return transform.position + transform.rotation * offset;
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / (orthographicSize * aspect) + 1) / 2 * Screen.width,
				(local.y / orthographicSize + 1) / 2 * Screen.height, local.z);
		}

		/// <summary>Whether a world box overlaps the view rectangle (x, y).</summary>
		internal bool Sees(Bounds b)
		{
			Vector3 p = transform.position;
			return Mathf.Abs(b.center.x - p.x) <= b.extents.x + orthographicSize * aspect
				&& Mathf.Abs(b.center.y - p.y) <= b.extents.y + orthographicSize;
		}
	}
}
