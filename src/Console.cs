/*
 * Shows an on-screen text log. Add appends a line to a static string shared by every Console, and
 * OnGUI draws that string in a full-width scroll view 150 pixels tall.
 */
using UnityEngine;
using System;
public class Console : MonoBehaviour
{
		private GUILayout ToggleHideBtn;
		private float height = 150;
		Vector2 scrollPosition = new Vector2(0, 0);
    public Console()
    {
    }

    static string text = "Unity Console v1.4.567\n";

		void OnGUI ()
		{
				scrollPosition = GUILayout.BeginScrollView (scrollPosition, GUILayout.Width (Screen.width), GUILayout.Height (height));
				GUILayout.TextArea (text, GUILayout.MinHeight (height));
				GUILayout.EndScrollView ();
		}

		public static void Add (string line)
		{
				text += line + "\n";
		}
}
