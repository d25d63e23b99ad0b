// Replacement for the maker's framework (elbeRo): the base of a transition's conditions.
using System;

namespace elbeRo.StateMachine.Conditions
{
	// Marker: a condition any transition accepts.
	public interface IStateMachineCondition
	{
	}

	[Serializable]
	public abstract class SerializedCondition
	{
		[NonSerialized]
		private SerializedTransition parent;

		// The owning transition.
		public SerializedTransition Parent { get { return parent; } internal set { parent = value; } }

		public IStateMachineController Controller
		{
			get
			{
				var source = parent != null ? parent.Source as SerializedState : null;
				return source != null && source.ParentStateMachine != null ? source.ParentStateMachine.Controller : null;
			}
		}

		internal StateMachineRuntime Runtime
		{
			get { var controller = Controller as StateMachineController; return controller != null ? controller.Runtime : null; }
		}

		public virtual bool Validate()
		{
			return true;
		}

		// The transition's source state was entered.
		public virtual void OnStateEntered()
		{
		}

		public virtual void OnStateUpdated()
		{
		}

		public virtual void OnStateExit()
		{
		}

		// The transition was taken (a trigger is used up).
		internal virtual void OnTransitionTaken()
		{
		}
	}
}
