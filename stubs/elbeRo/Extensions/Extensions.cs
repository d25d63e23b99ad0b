// Replacement for the maker's framework (elbeRo): extension methods for strings, numbers, lists and engine types.
using System;
using System.Collections.Generic;
using System.Globalization;
using elbeRo.Pooling;
using UnityEngine;
using UnityEngine.UI;

namespace elbeRo.Extensions
{
	public static class StringExtension
	{
		/// <summary>Replaces each "{TOKEN}" placeholder of the token with the value.</summary>
		public static string Substitute(this string text, string token, string value)
		{
			if (text == null || string.IsNullOrEmpty(token)) return text;
			return text.Replace("{" + token + "}", value ?? string.Empty);
		}

		public static bool ContainsIgnoreCase(this string text, string value)
		{
			return text != null && value != null && text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
		}
	}

	public static class IntExtension
	{
		/// <summary>The number with the digit grouping of the named culture (e.g. "en-US" gives 1,000).</summary>
		public static string IntToStringCulture(int value, string cultureName)
		{
			CultureInfo culture;
			try
			{
				culture = string.IsNullOrEmpty(cultureName) ? CultureInfo.InvariantCulture : new CultureInfo(cultureName);
			}
			catch (CultureNotFoundException)
			{
				culture = CultureInfo.InvariantCulture;
			}
			return value.ToString("#,##0", culture);
		}

		/// <summary>The remainder that is never negative: (-1).Mod(5) is 4.</summary>
		public static int Mod(this int value, int modulus)
		{
			int result = value % modulus;
			return result < 0 ? result + modulus : result;
		}
	}

	public static class ListExtension
	{
		public static T RandomElement<T>(this IList<T> list)
		{
			if (list == null || list.Count == 0) return default(T);
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		/// <summary>Shuffles the list in place (Fisher-Yates).</summary>
		public static void Shuffle<T>(this IList<T> list)
		{
			for (int i = list.Count - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				T swap = list[i];
				list[i] = list[j];
				list[j] = swap;
			}
		}
	}

	public static class TimeSpanExtension
	{
		/// <summary>"h:mm:ss" when an hour or more is left, else "m:ss"; days count as hours.</summary>
		public static string ToDynamicTimeString(this TimeSpan time)
		{
			if (time < TimeSpan.Zero) time = TimeSpan.Zero;
			int hours = (int)time.TotalHours;
			if (hours > 0)
			{
				return string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}:{2:00}", hours, time.Minutes, time.Seconds);
			}
			return string.Format(CultureInfo.InvariantCulture, "{0}:{1:00}", time.Minutes, time.Seconds);
		}
	}

	public static class RectExtension
	{
		/// <summary>Corner i of the rect, in the order of RectTransform.GetLocalCorners: bottom left, top left, top right, bottom right.</summary>
		public static Vector2 GetLocalRectPoint(this Rect rect, int index)
		{
			switch (index.Mod(4))
			{
				case 0: return new Vector2(rect.xMin, rect.yMin);
				case 1: return new Vector2(rect.xMin, rect.yMax);
				case 2: return new Vector2(rect.xMax, rect.yMax);
				default: return new Vector2(rect.xMax, rect.yMin);
			}
		}
	}

	public static class RectTransformExtension
	{
		/// <summary>The world point on the rect transform's plane under the screen point (screen space overlay canvas).</summary>
		public static Vector3 ScreenPointToWorldPoint(this RectTransform rectTransform, Vector2 screenPoint)
		{
			Vector3 worldPoint;
			RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, screenPoint, null, out worldPoint);
			return worldPoint;
		}
	}

	public static class Vector3Extension
	{
		/// <summary>
		/// Where a world point shows on the rect transform: projected to the screen by the main camera (the camera that renders
		/// the layer), then onto the rect transform's plane.
		/// </summary>
		public static Vector3 WorldToPointOnRectTransform(this Vector3 worldPoint, int layer, RectTransform rectTransform)
		{
			Camera camera = Camera.main;
			Vector3 screenPoint = camera ? camera.WorldToScreenPoint(worldPoint) : worldPoint;
			return rectTransform.ScreenPointToWorldPoint(new Vector2(screenPoint.x, screenPoint.y));
		}
	}

	public static class GameObjectExtension
	{
		public static void Destroy(this GameObject gameObject)
		{
			if (gameObject) UnityEngine.Object.Destroy(gameObject);
		}

		/// <summary>The center of the object's renderers (children included), or its position when it has none.</summary>
		public static Vector3 GetWorldCenter(this GameObject gameObject)
		{
			Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
			if (renderers.Length == 0) return gameObject.transform.position;

			Bounds bounds = renderers[0].bounds;
			for (int i = 1; i < renderers.Length; i++)
			{
				bounds.Encapsulate(renderers[i].bounds);
			}
			return bounds.center;
		}

		public static Vector3 WorldToPointOnRectTransform(this GameObject gameObject, RectTransform rectTransform)
		{
			return gameObject.transform.position.WorldToPointOnRectTransform(gameObject.layer, rectTransform);
		}

		/// <summary>Takes the children carrying a T off the object (back to the GameObjectPool).</summary>
		public static void ClearChildren<T>(GameObject gameObject) where T : Component
		{
			Transform parent = gameObject.transform;
			List<GameObject> children = new List<GameObject>();
			for (int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);
				if (child.GetComponent<T>()) children.Add(child.gameObject);
			}
			for (int i = 0; i < children.Count; i++)
			{
				GameObjectPool.ReturnToPool(children[i]);
			}
		}
	}

	public static class LayoutGroupExtension
	{
		/// <summary>Takes the items (objects under the group carrying a T) off the group, back to the GameObjectPool.</summary>
		public static void ClearItems<T>(this LayoutGroup layoutGroup, bool includeInactive) where T : Component
		{
			T[] items = layoutGroup.GetComponentsInChildren<T>(includeInactive);
			for (int i = 0; i < items.Length; i++)
			{
				if (items[i] && items[i].gameObject != layoutGroup.gameObject)
				{
					GameObjectPool.ReturnToPool(items[i].gameObject);
				}
			}
		}
	}

	public static class ImageExtension
	{
		/// <summary>Shows the sprite on the image, optionally at the sprite's own size.</summary>
		public static void ApplySprite(this Image image, Sprite sprite, bool updateNativeSize = false)
		{
			if (!image) return;
			image.sprite = sprite;
			if (updateNativeSize && sprite) image.SetNativeSize();
		}
	}

	public static class ParticleSystemExtension
	{
		public static void EnableEmission(this ParticleSystem particleSystem, bool enable)
		{
			if (!particleSystem) return;
			ParticleSystem.EmissionModule emission = particleSystem.emission;
			emission.enabled = enable;
		}

		/// <summary>Restarts the system from empty, so it plays its burst once more.</summary>
		public static void PlayOneShot(this ParticleSystem particleSystem, bool withChildren)
		{
			if (!particleSystem) return;
			particleSystem.Stop(withChildren);
			particleSystem.Clear(withChildren);
			particleSystem.Play(withChildren);
		}
	}
}
