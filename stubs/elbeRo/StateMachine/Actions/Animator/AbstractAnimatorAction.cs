// Replacement for the maker's framework (elbeRo): the base of actions driving the Animator of their GameObject.
using System;
using UnityEngine;
using elbeRo.StateMachine.Actions.GameObject;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine.Actions.Animator
{
	[Serializable]
	public abstract class AbstractAnimatorAction : AbstractGameObjectAction
	{
		// Found on entering the state, on the object or below it; null when there is none.
		[NonSerialized]
		protected UnityEngine.Animator animator;

		public override void OnStateEnter()
		{
			var gameObject = GameObject;
			animator = gameObject != null ? gameObject.GetComponentInChildren<UnityEngine.Animator>() : null;
			base.OnStateEnter();
		}
	}

	[Serializable]
	public class SetAnimatorTrigger : AbstractAnimatorAction
	{
		[SerializeField]
		private StringParameter trigger = new StringParameter();

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			if (animator)
			{
				animator.SetTrigger(trigger.Value);
			}
		}
	}
}
