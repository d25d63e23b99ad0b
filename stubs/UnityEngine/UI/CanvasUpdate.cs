// Stand-in for the Unity engine: the UI's part of each frame (canvas rects and scale, layouts, cross-fades).
using System.Collections.Generic;

namespace UnityEngine.UI
{
	/// <summary>
	/// Unity's own UnityEngine.UI.CanvasUpdate is an enum of rebuild stages. This stub is instead a
	/// static class: after every LateUpdate it steps the colour cross-fades, then resizes every
	/// enabled canvas and re-lays out every active layout group.
	/// </summary>
	internal static class CanvasUpdate
	{
		sealed class Fade
		{
			public CanvasRenderer renderer;
			public Color start;
			public Color target;
			public float duration;
			public float elapsed;
			public bool ignoreTimeScale;
		}

		static readonly List<Fade> fades = new List<Fade>();
		static bool hooked;

		internal static void Hook()
		{
			if (hooked) return;
			hooked = true;
			EngineLoop.AfterLateUpdate += Tick;
			EngineLoop.Resetting += () => fades.Clear();
		}

		static void Tick(float deltaTime)
		{
			for (int i = fades.Count - 1; i >= 0; i--)
			{
				Fade fade = fades[i];
				if (fade.renderer == null)
				{
					fades.RemoveAt(i);
					continue;
				}
				fade.elapsed += fade.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				float t = fade.duration > 0f ? Mathf.Clamp01(fade.elapsed / fade.duration) : 1f;
				Color a = fade.start, b = fade.target;
				fade.renderer.SetColor(new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));
				if (t >= 1f) fades.RemoveAt(i);
			}
			Refresh();
		}

		internal static void StartFade(CanvasRenderer renderer, Color start, Color target, float duration, bool ignoreTimeScale)
		{
			Hook();
			fades.RemoveAll(f => f.renderer == renderer);
			if (duration <= 0f)
			{
				renderer.SetColor(target);
				return;
			}
			fades.Add(new Fade { renderer = renderer, start = start, target = target, duration = duration, ignoreTimeScale = ignoreTimeScale });
		}

		// Root canvases cover the screen at their scale, then layout groups place their children (inner groups first).
		internal static void Refresh()
		{
			foreach (Canvas canvas in Object.FindObjectsOfType<Canvas>())
			{
				if (!canvas.enabled) continue;
				CanvasScaler scaler = canvas.GetComponent<CanvasScaler>();
				if (scaler != null && scaler.enabled) canvas.scaleFactor = scaler.ComputeScaleFactor();
				canvas.UpdateRootRect();
			}
			LayoutGroup[] groups = Object.FindObjectsOfType<LayoutGroup>();
			List<KeyValuePair<int, LayoutGroup>> byDepth = new List<KeyValuePair<int, LayoutGroup>>();
			foreach (LayoutGroup group in groups)
			{
				if (!group.isActiveAndEnabled) continue;
				int depth = 0;
				for (Transform t = group.transform.parent; t != null; t = t.parent) depth++;
				byDepth.Add(new KeyValuePair<int, LayoutGroup>(depth, group));
			}
			byDepth.Sort((a, b) => b.Key.CompareTo(a.Key));
			foreach (KeyValuePair<int, LayoutGroup> entry in byDepth) entry.Value.SetLayout();
		}
	}
}
