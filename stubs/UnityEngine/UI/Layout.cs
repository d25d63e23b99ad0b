// Stand-in for the Unity engine: layout groups (children placed in a row, a column or a grid from the upper left),
// LayoutRebuilder and CanvasScaler.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class LayoutGroup : UIBehaviour
	{
		protected LayoutGroup() { CanvasUpdate.Hook(); }

		protected RectTransform rectTransform { get { return transform as RectTransform; } }

		// The children the group places: active ones with a RectTransform.
		protected List<RectTransform> rectChildren
		{
			get
			{
				List<RectTransform> result = new List<RectTransform>();
				for (int i = 0; i < transform.childCount; i++)
				{
					RectTransform child = transform.GetChild(i) as RectTransform;
					if (child != null && child.gameObject.activeInHierarchy) result.Add(child);
				}
				return result;
			}
		}

		// Puts each child's pivot where the layout wants the child's upper-left corner to be, anchored to the upper left.
		protected void SetChild(RectTransform child, float left, float top, Vector2 size)
		{
			child.anchorMin = new Vector2(0f, 1f);
			child.anchorMax = new Vector2(0f, 1f);
			child.sizeDelta = size;
			Vector3 p = child.localPosition;
			child.localPosition = new Vector3(left + child.pivot.x * size.x, top - (1f - child.pivot.y) * size.y, p.z);
		}

		public abstract void SetLayout();
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField]
		protected float m_Spacing = 0f;

		public float spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}

		protected void Place(bool vertical)
		{
			// Children keep their own rect size and are stacked from the group's upper-left
			// corner. Unity's group also applies padding, child alignment and the child control
			// and force-expand settings.
			Rect r = rectTransform.rect;
			float offset = 0f;
			foreach (RectTransform child in rectChildren)
			{
				Vector2 size = child.rect.size;
				if (vertical) SetChild(child, r.xMin, r.yMax - offset, size);
				else SetChild(child, r.xMin + offset, r.yMax, size);
				offset += (vertical ? size.y : size.x) + m_Spacing;
			}
		}
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		public override void SetLayout() { Place(false); }
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Constraint
		{
			Flexible = 0,
			FixedColumnCount = 1,
			FixedRowCount = 2
		}

		[SerializeField]
		protected Vector2 m_CellSize = new Vector2(100f, 100f);

		[SerializeField]
		protected Vector2 m_Spacing = Vector2.zero;

		[SerializeField]
		protected Constraint m_Constraint = Constraint.Flexible;

		[SerializeField]
		protected int m_ConstraintCount = 2;

		public Vector2 spacing
		{
			get { return m_Spacing; }
			set { m_Spacing = value; }
		}

		public override void SetLayout()
		{
			Rect r = rectTransform.rect;
			List<RectTransform> children = rectChildren;
			int columns;
			if (m_Constraint == Constraint.FixedColumnCount) columns = Mathf.Max(1, m_ConstraintCount);
			else if (m_Constraint == Constraint.FixedRowCount) columns = Mathf.Max(1, Mathf.CeilToInt(children.Count / (float)Mathf.Max(1, m_ConstraintCount)));
			else columns = Mathf.Max(1, Mathf.FloorToInt((r.width + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
			// Cells fill row by row from the upper-left corner. Unity's grid also honours padding,
			// start corner, start axis and child alignment.
			for (int i = 0; i < children.Count; i++)
			{
				int column = i % columns;
				int row = i / columns;
				SetChild(children[i], r.xMin + column * (m_CellSize.x + m_Spacing.x), r.yMax - row * (m_CellSize.y + m_Spacing.y), m_CellSize);
			}
		}
	}

	public static class LayoutRebuilder
	{
		// Layouts are placed again after every frame's LateUpdate; a marked one waits for that.
		public static void MarkLayoutForRebuild(RectTransform rect) { }
	}

	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode
		{
			ConstantPixelSize,
			ScaleWithScreenSize
		}

		[SerializeField]
		ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;

		[SerializeField]
		protected float m_ScaleFactor = 1f;

		[SerializeField]
		protected Vector2 m_ReferenceResolution = new Vector2(800f, 600f);

		[SerializeField]
		protected float m_MatchWidthOrHeight = 0f;

		public float scaleFactor
		{
			get { return m_ScaleFactor; }
			set { m_ScaleFactor = Mathf.Max(0.01f, value); }
		}

		public Vector2 referenceResolution
		{
			get { return m_ReferenceResolution; }
			set { m_ReferenceResolution = value; }
		}

		// The canvas scale: fixed, or the screen against the reference resolution, matched between width and height.
		internal float ComputeScaleFactor()
		{
			if (m_UiScaleMode != ScaleMode.ScaleWithScreenSize) return m_ScaleFactor;
			if (m_ReferenceResolution.x <= 0f || m_ReferenceResolution.y <= 0f) return 1f;
			double logWidth = System.Math.Log(Screen.width / m_ReferenceResolution.x, 2.0);
			double logHeight = System.Math.Log(Screen.height / m_ReferenceResolution.y, 2.0);
			return (float)System.Math.Pow(2.0, logWidth + (logHeight - logWidth) * m_MatchWidthOrHeight);
		}
	}
}
