// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUIContent, GUIStyle, GUISkin); nothing is drawn,
// each control is recorded for the host (GUIHost) and answers the host's press.
using System;

namespace UnityEngine
{
	/// <summary>
	/// GUI content, styles and skin much as in Unity's IMGUI, apart from the two differences noted
	/// below.
	/// </summary>
	public class GUIContent
	{
		public GUIContent() : this("") { }

		public GUIContent(string text)
		{
			this.text = text;
			tooltip = "";
		}

		public string text { get; set; }
		public Texture image { get; set; }
		public string tooltip { get; set; }
	}

	public sealed class GUIStyle
	{
		public GUIStyle() { name = ""; }

		public GUIStyle(GUIStyle other) { name = other.name; }

		public string name { get; set; }

		// A style named by a string is the current skin's style of that name.
		public static implicit operator GUIStyle(string str)
		{
			// An unknown name gives a new style of that name, where Unity warns and returns its
			// error style.
			GUIStyle style = GUI.skin.FindStyle(str);
			return style != null ? style : new GUIStyle { name = str };
		}
	}

	public sealed class GUISkin : ScriptableObject
	{
		GUIStyle m_box = new GUIStyle { name = "box" };
		GUIStyle m_button = new GUIStyle { name = "button" };
		GUIStyle m_label = new GUIStyle { name = "label" };
		GUIStyle m_toggle = new GUIStyle { name = "toggle" };
		GUIStyle m_textField = new GUIStyle { name = "textfield" };
		GUIStyle m_window = new GUIStyle { name = "window" };
		GUIStyle m_scrollView = new GUIStyle { name = "scrollview" };

		public Font font { get; set; }
		public GUIStyle box { get { return m_box; } set { m_box = value; } }
		public GUIStyle button { get { return m_button; } set { m_button = value; } }
		public GUIStyle label { get { return m_label; } set { m_label = value; } }
		public GUIStyle toggle { get { return m_toggle; } set { m_toggle = value; } }
		public GUIStyle window { get { return m_window; } set { m_window = value; } }

		public GUIStyle FindStyle(string styleName)
		{
			foreach (GUIStyle style in new[] { m_box, m_button, m_label, m_toggle, m_textField, m_window, m_scrollView })
				if (style != null && string.Equals(style.name, styleName, StringComparison.OrdinalIgnoreCase)) return style;
			return null;
		}
	}

	public class GUI
	{
		static GUISkin s_Skin;

		/// <summary>
		/// Usable outside OnGUI, creating a skin on first use, where Unity throws.
		/// </summary>
		public static GUISkin skin
		{
			get
			{
				GUIHost.Hook();
				if (s_Skin == null) s_Skin = ScriptableObject.CreateInstance<GUISkin>();
				return s_Skin;
			}
			set { s_Skin = value; }
		}

		public static Color color { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		internal static void ResetState()
		{
			color = Color.white;
			enabled = true;
			changed = false;
			matrix = Matrix4x4.identity;
		}

		public static void Label(Rect position, string text) { GUIHost.Record("Label", text); }
		public static void Box(Rect position, string text) { GUIHost.Record("Box", text); }
		public static bool Button(Rect position, string text) { return GUIHost.Control("Button", text); }

		// A using block around controls.
		public abstract class Scope : IDisposable
		{
			bool m_Disposed;

			protected abstract void CloseScope();

			public void Dispose()
			{
				if (m_Disposed) return;
				m_Disposed = true;
				CloseScope();
			}
		}
	}
}
