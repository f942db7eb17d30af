// Stand-in of the Unity engine: immediate-mode GUI and gizmos. Nothing is drawn; the text GUILayout draws is kept for the host.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Layout GUI calls. Not static: the scripts declare fields of this type.</summary>
	public class GUILayout
	{
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		/// <summary>Records the text in Host.GuiText and gives it back unedited.</summary>
		public static string TextArea(string text, params GUILayoutOption[] options)
		{
			Host.GuiText.Add(text);
			return text;
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(); }
	}

	/// <summary>A size hint for a layout call; sizes do not matter here.</summary>
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	/// <summary>Editor drawing aids: nothing is drawn or kept.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public static partial class Host
	{
		static readonly List<string> s_GuiText = new List<string>();
		static int s_GuiFrame;

		/// <summary>Text drawn by GUILayout during the last frame's OnGUI pass.</summary>
		public static List<string> GuiText
		{
			get
			{
				if (s_GuiFrame != Frame)
				{
					s_GuiText.Clear();
					s_GuiFrame = Frame;
				}
				return s_GuiText;
			}
		}
	}
}
