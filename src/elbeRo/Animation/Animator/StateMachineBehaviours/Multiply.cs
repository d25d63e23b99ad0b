/*
 * Multiplies the animator's float and int parameters by configured factors when a state or state
 * machine is entered and exited. Once OnStateMachineEnter has run, isStateMachine stays set and
 * the per-state callbacks stop applying factors, so only machine entry and exit multiply; before
 * that, state enter and exit do. Bool and trigger parameters are skipped. With log on, the
 * resulting values are written to the console as one message.
 */
using UnityEngine;

namespace elbeRo.Animation.Animator.StateMachineBehaviours
{
	public class Multiply : StateMachineBehaviourWrapper
	{
		#region Hide values

		[SerializeField, HideInInspector]
		private AnimatorParameter[] onEnterParameters;
		[SerializeField, HideInInspector]
		private AnimatorParameter[] onExitParameters;

		#endregion
		#region Unity Editor values

		[SerializeField]
		private bool log;
		[SerializeField]
		private string logName;

		#endregion

		private bool isStateMachine;

		#region Unity methods

		public override void OnStateMachineEnter(UnityEngine.Animator animator, int stateMachinePathHash)
		{
			string message = logName + ": OnStateMachineEnter\n";
			isStateMachine = true;

			MultiplyParameters(onEnterParameters, animator, message);

			base.OnStateMachineEnter(animator, stateMachinePathHash);
		}

		public override void OnStateMachineExit(UnityEngine.Animator animator, int stateMachinePathHash)
		{
			if (isStateMachine)
			{
				string message = logName + ": OnStateMachineExit\n";

				MultiplyParameters(onExitParameters, animator, message);
			}

			base.OnStateMachineExit(animator, stateMachinePathHash);
		}

		public override void OnStateEnter(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (!isStateMachine)
			{
				string message = logName + ": OnStateEnter\n";

				MultiplyParameters(onEnterParameters, animator, message);
			}

			base.OnStateEnter(animator, stateInfo, layerIndex);
		}

		public override void OnStateExit(UnityEngine.Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (!isStateMachine)
			{
				string message = logName + ": OnStateExit\n";

				MultiplyParameters(onExitParameters, animator, message);
			}

			base.OnStateExit(animator, stateInfo, layerIndex);
		}

		private void MultiplyParameters(AnimatorParameter[] parameters, UnityEngine.Animator animator, string logMessage = null)
		{
			for (int i = 0; i < parameters.Length; i++)
			{
				AnimatorParameter parameter = parameters[i];

				switch (parameter.type)
				{
					case AnimatorControllerParameterType.Bool:
						continue;

					case AnimatorControllerParameterType.Float:
						// Reads the current value and writes back the product: a float at 2 with
						// factor 0.5 becomes 1, and each further entry halves it again.
						float floatValue = animator.GetFloat(parameter.Hash) * parameter.floatValue;
							animator.SetFloat(parameter.Hash, floatValue);
						logMessage += string.Format("Float Parameter - {0} set to: {1}\n", parameter.name, floatValue);
						break;

					case AnimatorControllerParameterType.Int:
						// Int parameters multiply by intValue, so a factor of 0 leaves the
						// parameter at 0 from then on.
						int intValue = animator.GetInteger(parameter.Hash) * parameter.intValue;
						animator.SetInteger(parameter.Hash, intValue);
						logMessage += string.Format("Int Parameter - {0} set to: {1}\n", parameter.name, intValue);
						break;

					case AnimatorControllerParameterType.Trigger:
						continue;
				}
			}

			// The message lists only the float and int parameters that changed.
			if (log)
			{
				Debug.LogError(logMessage);
			}
		}

		#endregion
	}
}
