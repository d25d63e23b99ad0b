// Replacement for the maker's framework (elbeRo): a state with its actions and outgoing transitions.
using System;
using System.Collections.Generic;
using UnityEngine;
using elbeRo.Graphs;

namespace elbeRo.StateMachine
{
	[Serializable]
	public class SerializedState : SerializedNode, IState
	{
		[SerializeField]
		protected List<SerializedAction> actions = new List<SerializedAction>();

		[SerializeField]
		protected List<SerializedTransition> transitions = new List<SerializedTransition>();

		// The action kinds the editor offers for this state.
		public virtual Type[] ActionTypes
		{
			get { return new[] { typeof(IStateMachineAction) }; }
		}

		public SerializedStateMachine ParentStateMachine { get { return Parent; } }

		public int NumActions { get { return actions.Count; } }

		public IAction GetActionAt(int index)
		{
			return actions[index];
		}

		internal List<SerializedAction> Actions { get { return actions; } }

		internal List<SerializedTransition> Transitions { get { return transitions; } }

		internal void Link(StateMachineController controller)
		{
			for (int i = 0; i < actions.Count; i++)
			{
				if (actions[i] != null)
				{
					actions[i].Parent = this;
					StateMachineUtils.BindParameters(actions[i], controller);
				}
			}
			for (int i = 0; i < transitions.Count; i++)
			{
				if (transitions[i] != null)
				{
					transitions[i].Link(this, controller);
				}
			}
		}
	}
}
