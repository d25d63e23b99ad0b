// Replacement for the maker's framework (elbeRo): base of the framework's animator state machine behaviours, and the animator parameter values they carry.
using System;
using UnityEngine;

namespace elbeRo.Animation.Animator.StateMachineBehaviours
{
	/// <summary>An engine StateMachineBehaviour whose callbacks subclasses override and pass on to base.</summary>
	public abstract class StateMachineBehaviourWrapper : StateMachineBehaviour
	{
		public override void OnStateEnter(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			base.OnStateEnter(animator, stateInfo, layerIndex);
		}

		public override void OnStateUpdate(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			base.OnStateUpdate(animator, stateInfo, layerIndex);
		}

		public override void OnStateExit(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			base.OnStateExit(animator, stateInfo, layerIndex);
		}

		public override void OnStateMachineEnter(UnityEngine.Animator animator, int stateMachinePathHash)
		{
			base.OnStateMachineEnter(animator, stateMachinePathHash);
		}

		public override void OnStateMachineExit(UnityEngine.Animator animator, int stateMachinePathHash)
		{
			base.OnStateMachineExit(animator, stateMachinePathHash);
		}
	}

	/// <summary>An animator parameter by name and type, with a value for its type. Data: {"name": "Speed", "type": "Float", "floatValue": 1.5}.</summary>
	[Serializable]
	public class AnimatorParameter
	{
		public string name;
		public AnimatorControllerParameterType type;
		public float floatValue;
		public int intValue;
		public bool boolValue;

		public int Hash
		{
			get { return UnityEngine.Animator.StringToHash(name); }
		}
	}
}
