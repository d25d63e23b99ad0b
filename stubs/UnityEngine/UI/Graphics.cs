// Stand-in for the Unity engine: UI graphics (Graphic, MaskableGraphic, Image, Text); they keep their state, nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField]
		Color m_Color = Color.white;

		[SerializeField]
		bool m_RaycastTarget = true;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual bool raycastTarget
		{
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
		}

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		// The nearest enabled canvas this graphic is drawn on.
		public Canvas canvas
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Canvas c = t.GetComponent<Canvas>();
					if (c != null && c.isActiveAndEnabled) return c;
				}
				return null;
			}
		}

		public CanvasRenderer canvasRenderer
		{
			get
			{
				CanvasRenderer renderer = GetComponent<CanvasRenderer>();
				return renderer != null ? renderer : gameObject.AddComponent<CanvasRenderer>();
			}
		}

		/// <summary>
		/// Null in this stub. Unity's Graphic gives the white texture (Texture2D.whiteTexture)
		/// here.
		/// </summary>
		public virtual Texture mainTexture { get { return null; } }

		public virtual void SetNativeSize() { }

		// Tints the canvas renderer toward the color over the duration (at once for a zero duration).
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
		{
			if (!useRGB && !useAlpha) return;
			CanvasRenderer renderer = canvasRenderer;
			Color start = renderer.GetColor();
			Color target = new Color(useRGB ? targetColor.r : start.r, useRGB ? targetColor.g : start.g, useRGB ? targetColor.b : start.b, useAlpha ? targetColor.a : start.a);
			CanvasUpdate.StartFade(renderer, start, target, duration, ignoreTimeScale);
		}

		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			CrossFadeColor(new Color(1f, 1f, 1f, alpha), duration, ignoreTimeScale, true, false);
		}

		// Whether the graphic takes a pointer at this screen point: inside its rect, and no canvas group above blocks it.
		public virtual bool Raycast(Vector2 sp, Camera eventCamera)
		{
			// Only enabled CanvasGroups filter the point here. Unity's Graphic.Raycast asks every
			// ICanvasRaycastFilter it passes on the way up, such as masks and an Image's alpha
			// test.
			if (!isActiveAndEnabled) return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				bool stop = false;
				foreach (Component c in t.GetComponents<Component>())
				{
					Canvas nested = c as Canvas;
					if (nested != null && nested.enabled && nested.overrideSorting) stop = true;
					CanvasGroup group = c as CanvasGroup;
					if (group != null && group.enabled)
					{
						if (!group.IsRaycastLocationValid(sp, eventCamera)) return false;
						if (group.ignoreParentGroups) stop = true;
					}
				}
				if (stop) break;
			}
			return true;
		}
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple,
			Sliced,
			Tiled,
			Filled
		}

		[SerializeField]
		Sprite m_Sprite;

		[System.NonSerialized]
		Sprite m_OverrideSprite;

		[SerializeField]
		Type m_Type = Type.Simple;

		[SerializeField]
		float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public Sprite overrideSprite
		{
			get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
			set { m_OverrideSprite = value; }
		}

		public Type type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}

		public override Texture mainTexture
		{
			get
			{
				Sprite s = overrideSprite;
				// Without a sprite this gives null. Unity's Image falls back to its material's
				// main texture, or else to the white texture.
				return s != null ? s.texture : null;
			}
		}

		// The rect takes the sprite's size in pixels.
		public override void SetNativeSize()
		{
			Sprite s = overrideSprite;
			if (s == null || rectTransform == null) return;
			rectTransform.anchorMax = rectTransform.anchorMin;
			// Unity divides the sprite's size by the image's pixelsPerUnit (sprite against canvas
			// reference pixels). This stub uses the sprite's pixel size as it is, so the two agree
			// only when that ratio is 1.
			rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
		}
	}

	public class Text : MaskableGraphic
	{
		[SerializeField]
		Font m_Font;

		[SerializeField]
		protected string m_Text = string.Empty;

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}

		public Font font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}
	}
}
