// Replacement for the maker's framework (elbeRo): a transition to a destination state, taken when all its conditions hold.
using System;
using System.Collections.Generic;
using UnityEngine;
using elbeRo.StateMachine.Conditions;

namespace elbeRo.StateMachine
{
	[Serializable]
	public class SerializedTransition : ITransition
	{
		// Name of the destination state or sub-state-machine (a sibling's name, or a "Sub/State" unique name).
		[SerializeField]
		protected string destination = "";

		[SerializeField]
		protected List<SerializedCondition> conditions = new List<SerializedCondition>();

		[NonSerialized]
		private SerializedState source;
		[NonSerialized]
		private IState destinationState;

		// The condition kinds the editor offers for this transition.
		public virtual Type[] ConditionTypes
		{
			get { return new[] { typeof(IStateMachineCondition) }; }
		}

		public IState Source { get { return source; } }

		public IState Destination { get { return destinationState; } }

		internal List<SerializedCondition> Conditions { get { return conditions; } }

		internal void Link(SerializedState state, StateMachineController controller)
		{
			source = state;
			destinationState = state.Parent != null ? state.Parent.FindDestination(destination) : null;
			if (destinationState == null)
			{
				Debug.LogError("Transition from " + state.UniqueName + ": destination not found: " + destination);
			}
			for (int i = 0; i < conditions.Count; i++)
			{
				if (conditions[i] != null)
				{
					conditions[i].Parent = this;
					StateMachineUtils.BindParameters(conditions[i], controller);
				}
			}
		}

		// True when every condition validates (a transition without conditions always passes).
		internal bool Validate()
		{
			for (int i = 0; i < conditions.Count; i++)
			{
				if (conditions[i] != null && !conditions[i].Validate())
				{
					return false;
				}
			}
			return true;
		}
	}
}
