/*
 * Sends a "Flee" trigger to the AI runtime of each of the local player's horses except the one
 * held in the horse parameter.
 */
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Player;
using UnityEngine;
using elbeRo.GameObjectStateMachine;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.AI
{
    [AddComponentMenu("HorseHotel/Minigame/AI/Shoo Other Horses Away")]
    public class ShooOtherHorsesAway : AbstractAction
    {
        [SerializeField]
        private InstanceParameter horse;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // The local shadows the field, and the comparison below is by reference against this
            // record, so when the parameter holds no HorseRecord every owned horse receives the
            // trigger.
            var horse = this.horse.Value as HorseRecord;
            LocalPlayer.Instance.Record.Horses.ForEach(delegate (HorseRecord horseToCheck)
            {
                if(horseToCheck != horse)
                {
                    var horseAgent = horseToCheck.Agent as HorseAgent;
                    var runtime = horseAgent.GetComponent<GameObjectRuntime>();
                    if (runtime)
                    {
                        runtime.SetTrigger("Flee");
                    }
                }
            });
        }
    }
}
