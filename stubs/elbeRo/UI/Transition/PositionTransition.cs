// Replacement for the maker's framework (elbeRo): moves a UI element between its shown position and an offset hidden position.
using UnityEngine;

namespace elbeRo.UI.Transition
{
	public class PositionTransition : AbstractTransition
	{
		// Where the element sits when hidden, relative to its shown local position.
		[SerializeField]
		private Vector3 hiddenOffset;

		private bool captured;
		private Vector3 shownPosition;

		protected override void Awake()
		{
			base.Awake();
			Capture();
		}

		private void Capture()
		{
			if (!captured)
			{
				captured = true;
				shownPosition = cachedTransform.localPosition;
			}
		}

		protected override object GetTarget()
		{
			Capture();
			return hiddenOffset == Vector3.zero ? null : cachedTransform;
		}

		protected override GoTweenConfig CreateConfig(bool tweenIn)
		{
			return new GoTweenConfig().localPosition(tweenIn ? shownPosition : shownPosition + hiddenOffset);
		}

		protected override void Apply(bool tweenIn)
		{
			Capture();
			cachedTransform.localPosition = tweenIn ? shownPosition : shownPosition + hiddenOffset;
		}
	}
}
