// Replacement for the maker's framework (elbeRo): the base of actions driving the NavMeshAgent of their GameObject.
using System;
using UnityEngine;
using elbeRo.StateMachine.Actions.GameObject;
using elbeRo.StateMachine.Parameters;

namespace elbeRo.StateMachine.Actions.NavMeshAgent
{
	[Serializable]
	public abstract class AbstractNavMeshAgentAction : AbstractGameObjectAction
	{
		public UnityEngine.AI.NavMeshAgent Agent
		{
			get
			{
				var gameObject = GameObject;
				return gameObject != null ? gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>() : null;
			}
		}
	}

	[Serializable]
	public class SetDestination : AbstractNavMeshAgentAction
	{
		[SerializeField]
		private Vector3Parameter destination = new Vector3Parameter();

		public override void OnStateEnter()
		{
			base.OnStateEnter();
			var agent = Agent;
			if (agent != null && agent.enabled)
			{
				agent.SetDestination(destination.Value);
			}
		}
	}
}
