// Stand-in for the Unity engine's immediate-mode GUI (not Unity): each control is recorded, in drawing
// order, for EngineHost, which can click a button or type into a text field by its number.
namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
		public float fixedWidth;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle(), textArea = new GUIStyle(), box = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle();
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		public static Color backgroundColor = Color.white;

		public static bool Button(Rect position, string text) { return EngineHost.Control("Button", text); }

		public static void Box(Rect position, string text) { EngineHost.Control("Box", text); }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }

		public static void EndArea() { }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }

		public static void EndHorizontal() { }

		/// <summary>
		/// The position comes back unchanged, so the view never scrolls, unlike Unity, which
		/// returns the position after the user's scrolling.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }

		public static void EndScrollView() { }

		public static bool Button(string text, params GUILayoutOption[] options) { return EngineHost.Control("Button", text); }

		public static string TextField(string text, params GUILayoutOption[] options) { return EngineHost.Field("TextField", text); }

		public static string TextArea(string text, params GUILayoutOption[] options) { return EngineHost.Field("TextArea", text); }

		public static void Label(string text, params GUILayoutOption[] options) { EngineHost.Control("Label", text); }

		public static void Space(float pixels) { }

		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
	}
}
