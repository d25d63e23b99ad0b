/*
 * On state enter, checks a list of lunge input precision values and sets success only when none of
 * them is zero or below. The result is logged. For example, [0.4, 0, 0.9] fails, and an empty list
 * passes.
 */
using System.Collections.Generic;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Statemachine.Minigames.Lunge
{
	[AddComponentMenu("HorseHotel/Minigame/Lunge/Check Lunge Inputs")]
    public class CheckLungeInputs : AbstractAction
    {
        [SerializeField]
        private InstanceParameter precisionList;

        [SerializeField]
        private BoolParameter success;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            bool singleSuccess = true;
            // The parameter must hold a List<float>. Any other type makes the as cast return null,
            // and the loop then throws.
            var precisions = precisionList.Value as List<float>;

            for (var i = 0; i < precisions.Count; i++)
            {
                // The loop keeps going after a failure; the outcome is the same, because
                // singleSuccess is never set back to true.
                if (precisions[i] <= 0)
                {
                    singleSuccess = false;
                }
            }

            if (singleSuccess)
            {
                Debug.Log("All inputs valid");
            }
            else
            {
                Debug.Log("One or more inputs invalid");
            }

            success.Value = singleSuccess;
        }
    }
}
