/*
 * Holds when the base condition holds and every blocking action in the transition's source state
 * reports IsFinished. The source state is reached through Parent as a transition. Each action is
 * tested for the IBlockingAction interface.
 */
using elbeRo.StateMachine;
using elbeRo.StateMachine.Conditions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.StateMachine.Conditions
{
    [AddComponentMenu("HorseHotel/Shared/Wait For States to Finish")]
    public sealed class WaitForFinish : AbstractSharedCondition, IStateMachineCondition
    {
        public override bool Validate()
        {
            bool isValid = base.Validate();

            // Check if all of these actions are finished aswell
            if (isValid)
            {
                IState sourceState = (Parent as ITransition).Source as IState;
                
                // If the source is not an IState, the base result is returned unchanged.
                if (sourceState != null)
                {
                    int numActions = sourceState.NumActions;
                    for (int i = 0; i < numActions; i++)
                    {
                        IAction action = sourceState.GetActionAt(i);
                        if (action is HorseHotel.GameLogic.Shared.StateMachine.Actions.IBlockingAction)
                        {
                            HorseHotel.GameLogic.Shared.StateMachine.Actions.IBlockingAction blockingAction = action as HorseHotel.GameLogic.Shared.StateMachine.Actions.IBlockingAction;
                            // Non-blocking actions are skipped; a single unfinished blocking
                            // action makes the whole result false.
                            isValid&=blockingAction.IsFinished;
                        }
                    }
                }
            }

            return isValid;
        }
    }
}
