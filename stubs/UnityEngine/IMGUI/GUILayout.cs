// Stand-in for the Unity engine: GUILayout (controls recorded for the host in the order drawn; groups and sizes change nothing).
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal readonly string kind;
		internal readonly object value;

		internal GUILayoutOption(string kind, object value)
		{
			this.kind = kind;
			this.value = value;
		}
	}

	public class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { GUIHost.Record("Label", text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUIHost.Record("Label", text); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { GUIHost.Record("Label", content.text); }
		public static void Box(string text, params GUILayoutOption[] options) { GUIHost.Record("Box", text); }
		public static void Box(GUIContent content, params GUILayoutOption[] options) { GUIHost.Record("Box", content.text); }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUIHost.Control("Button", text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUIHost.Control("Button", text); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return GUIHost.Control("Button", content.text); }

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUIHost.Control("Toggle", text) ? !value : value; }

		// The cell the host presses becomes the selection; otherwise the selection stays.
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			int result = selected;
			for (int i = 0; i < texts.Length; i++)
				if (GUIHost.Control("SelectionGrid", texts[i])) result = i;
			return result;
		}

		public static int SelectionGrid(int selected, GUIContent[] contents, int xCount, params GUILayoutOption[] options)
		{
			int result = selected;
			for (int i = 0; i < contents.Length; i++)
				if (GUIHost.Control("SelectionGrid", contents[i].text)) result = i;
			return result;
		}

		/// <summary>
		/// Adds no gap, unlike Unity, where Space and FlexibleSpace take room in the current layout
		/// group; here only the order of the drawn controls counts.
		/// </summary>
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }

		/// <summary>
		/// Hands back the position it was given, unlike Unity, which returns it as moved by the
		/// user's scrolling inside the view.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("MinWidth", minWidth); }

		public class HorizontalScope : GUI.Scope
		{
			/// <summary>
			/// Neither scope opens a group, unlike Unity's, whose constructors call BeginHorizontal
			/// or BeginVertical; the End calls made on close are empty here, so nothing is left
			/// unpaired.
			/// </summary>
			public HorizontalScope(params GUILayoutOption[] options) { }
			public HorizontalScope(GUIStyle style, params GUILayoutOption[] options) { }
			protected override void CloseScope() { EndHorizontal(); }
		}

		public class VerticalScope : GUI.Scope
		{
			public VerticalScope(params GUILayoutOption[] options) { }
			public VerticalScope(GUIStyle style, params GUILayoutOption[] options) { }
			protected override void CloseScope() { EndVertical(); }
		}
	}
}
