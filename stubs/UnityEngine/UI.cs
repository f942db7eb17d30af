// Stand-in of the Unity engine: UI graphics and buttons as plain data (nothing is drawn).
namespace UnityEngine.UI
{
	/// <summary>Base of the UI graphics, placed by its RectTransform.</summary>
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : Behaviour
	{
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	/// <summary>A clickable UI element; the scripts only look for where it is.</summary>
	public class Button : Behaviour
	{
	}
}
