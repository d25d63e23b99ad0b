/*
 * Starts the victory animation of the current lunge trick on the animator and works out whether
 * the named animator parameter is a trigger or a bool. It walks the animator's parameters by index
 * until it finds the name, then fires the trigger or sets the bool to true.
 */
using elbeRo.StateMachine.Actions.Animator;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Minigames.Lunge;

namespace HorseHotel.GameLogic.Statemachine.Minigames.Lunge
{
    [AddComponentMenu("HorseHotel/Minigame/Lunge/Play Lunge Trick Success Animation")]
    public class PlayLungeTrickSuccessAnimation : AbstractAnimatorAction
    {
        // -------------------------------------------
        // Serialized Parameters
        // -------------------------------------------
		[SerializeField]
		private InstanceParameter currentTrick;

        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();
			var nameParameter = ((LungeTrickSettings)currentTrick.Value).VictoryAnimationParameter;
			SetAnimatorBoolOrTrigger(nameParameter);
        }

		private void SetAnimatorBoolOrTrigger(string parameterName)
		{
			var loop = true;
			var count = 0;
			// The scan ends on a name match of trigger or bool type, or when GetParameter throws
			// for an index past the last parameter; a missing name therefore checks every
			// parameter before the exception stops it. A match of any other type logs an error and
			// the scan goes on.
			while (loop)
			{
				var currentParameter = new AnimatorControllerParameter();
				try
				{
					currentParameter = animator.GetParameter(count);
				}
				catch (System.Exception)
				{
					Debug.Log("No Parameter at " + count);
					loop = false;
					break;
				}
				if (currentParameter.name.Equals(parameterName))
				{
					if (currentParameter.type == AnimatorControllerParameterType.Trigger)
					{
						animator.SetTrigger(parameterName);
						Debug.Log("Animate " + parameterName);
						break;
					}
					else if (currentParameter.type == AnimatorControllerParameterType.Bool)
					{
						animator.SetBool(parameterName, true);
						Debug.Log("Animate " + parameterName + "!");
						break;
					}
					else
					{
						Debug.LogError("Given Parameter isn't a bool nor a trigger");
					}
				}
				count++;
			}
		}
    }

}
