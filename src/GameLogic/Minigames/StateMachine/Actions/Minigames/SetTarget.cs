/*
 * Points the minigame runtime at a new target taken from the result parameter. A HorseRecord is
 * swapped for its Controller; any other value is cast to IMinigameTarget, so a value of an
 * unrelated type sets the target to null.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames.StateMachine;
using HorseHotel.GameLogic.Minigames.StateMachine.Actions;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Minigames
{
    [AddComponentMenu("HorseHotel/Minigame/Set Target")]
    public sealed class SetTarget : AbstractAction
    {
        [SerializeField]
        private InstanceParameter result;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            var runtime = Runtime;
            object data = result.Value;
            if(data is HorseRecord)
            {
                runtime.Target = (data as HorseRecord).Controller;
            }
            else
            {
                runtime.Target = data as IMinigameTarget;
            }
        }
    }
}
