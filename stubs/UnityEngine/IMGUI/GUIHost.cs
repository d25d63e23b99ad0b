// Stand-in for the Unity engine: the host's side of IMGUI. What the last OnGUI pass drew, in order, and a press by label
// that the next pass's first enabled control with that label answers (a Button returns true, a Toggle flips, a grid cell is chosen).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUIHost
	{
		public sealed class Drawn
		{
			public readonly string kind;
			public readonly string text;
			public readonly bool enabled;

			internal Drawn(string kind, string text, bool enabled)
			{
				this.kind = kind;
				this.text = text;
				this.enabled = enabled;
			}

			public override string ToString() { return kind + " " + text + (enabled ? "" : " (disabled)"); }
		}

		static readonly List<Drawn> drawn = new List<Drawn>();
		static string pending;
		static string armed;
		static bool hooked;

		// Labels, boxes and controls drawn since the last frame's OnGUI pass began (between frames: the whole last pass).
		public static IList<Drawn> Controls { get { return drawn.AsReadOnly(); } }

		// Whether the last press was answered by a control.
		public static bool LastPressTaken { get; private set; }

		// Presses the control with this label in the next frame's OnGUI pass.
		public static void Press(string label)
		{
			Hook();
			pending = label;
			LastPressTaken = false;
		}

		internal static void Hook()
		{
			if (hooked) return;
			hooked = true;
			// The engine calls OnGUI right after AfterLateUpdate.
			EngineLoop.AfterLateUpdate += dt => BeginPass();
			EngineLoop.Resetting += () =>
			{
				drawn.Clear();
				pending = null;
				armed = null;
				LastPressTaken = false;
				GUI.ResetState();
			};
		}

		static void BeginPass()
		{
			drawn.Clear();
			armed = pending;
			pending = null;
			GUI.ResetState();
		}

		internal static void Record(string kind, string text)
		{
			Hook();
			drawn.Add(new Drawn(kind, text ?? "", GUI.enabled));
		}

		// Records a control; true when it takes the host's press.
		internal static bool Control(string kind, string text)
		{
			Record(kind, text);
			if (armed == null || !GUI.enabled || armed != (text ?? "")) return false;
			armed = null;
			LastPressTaken = true;
			GUI.changed = true;
			return true;
		}
	}
}
