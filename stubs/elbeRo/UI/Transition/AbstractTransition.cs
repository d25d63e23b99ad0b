// Replacement for the maker's framework (elbeRo): UI transitions, run as GoKit tweens (or at once when nothing moves).
using System;
using elbeRo.General;
using UnityEngine;

namespace elbeRo.UI.Transition
{
	public abstract class AbstractTransition : CachedMonoBehaviour
	{
		[SerializeField]
		protected float duration = 0.25f;

		[SerializeField]
		protected float delay;

		private GoTween tween;

		public void TweenIn(Action<AbstractTransition> onShow = null)
		{
			Run(true, onShow);
		}

		public void TweenOut(Action<AbstractTransition> onHide = null)
		{
			Run(false, onHide);
		}

		// The tween target and its settings toward the shown (tweenIn) or hidden state; null when there is nothing to move.
		protected abstract object GetTarget();

		protected abstract GoTweenConfig CreateConfig(bool tweenIn);

		// Puts the target at the end state right away.
		protected abstract void Apply(bool tweenIn);

		private void Run(bool tweenIn, Action<AbstractTransition> onComplete)
		{
			if (tween != null)
			{
				tween.destroy();
				tween = null;
			}

			object target = GetTarget();
			GoTweenConfig config = target != null && duration > 0 ? CreateConfig(tweenIn) : null;
			if (config == null)
			{
				Apply(tweenIn);
				if (onComplete != null) onComplete(this);
				return;
			}

			GoTween started = null;
			config.setDelay(delay).onComplete(t =>
			{
				if (tween == started) tween = null;
				if (onComplete != null) onComplete(this);
			});
			started = Go.to(target, duration, config);
			tween = started;
		}
	}
}
