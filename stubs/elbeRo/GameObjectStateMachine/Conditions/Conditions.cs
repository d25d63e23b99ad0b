// Replacement for the maker's framework (elbeRo): condition bases and the NavMeshAgent arrival condition of GameObject graphs.
using System;
using UnityEngine;
using elbeRo.StateMachine.Conditions;
using elbeRo.StateMachine.Conditions.GameObject;

namespace elbeRo.GameObjectStateMachine.Conditions
{
	[Serializable]
	public abstract class AbstractCondition : SerializedCondition, IStateMachineCondition
	{
	}

	// Passes when the object's NavMeshAgent has no path left to walk (or has none at all).
	[Serializable]
	public class HasReachedDestination : AbstractGameObjectCondition
	{
		public override bool Validate()
		{
			var gameObject = GameObject;
			var agent = gameObject != null ? gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>() : null;
			if (agent == null || !agent.enabled)
			{
				return base.Validate();
			}
			return base.Validate() && !agent.pathPending && agent.remainingDistance <= agent.stoppingDistance;
		}
	}
}
