// Replacement for the maker's framework (elbeRo): the base of a state's actions.
using System;

namespace elbeRo.StateMachine
{
	[Serializable]
	public abstract class SerializedAction : IAction
	{
		[NonSerialized]
		private SerializedState parent;

		// The owning state.
		public SerializedState Parent { get { return parent; } internal set { parent = value; } }

		public IStateMachineController Controller
		{
			get { return parent != null && parent.ParentStateMachine != null ? parent.ParentStateMachine.Controller : null; }
		}

		internal StateMachineRuntime Runtime
		{
			get { var controller = Controller as StateMachineController; return controller != null ? controller.Runtime : null; }
		}

		public virtual void OnStateEnter()
		{
		}

		public virtual void OnStateUpdated()
		{
		}

		public virtual void OnStateExit()
		{
		}
	}
}
