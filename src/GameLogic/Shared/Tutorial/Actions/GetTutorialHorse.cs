/*
 * On entry, finds the first of the local player's horses whose mission settings mark it as
 * exclusively for the tutorial. It stores both its record and its agent's GameObject in parameters
 * for later states.
 */
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.World.Tutorial.Actions;
using HorseHotel.GameLogic.Player;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace HorseHotel.GameLogic.Shared.Tutorial.Actions
{
    [AddComponentMenu("HorseHotel/Shared/Tutorials/Get Tutorial Horse")]
    public sealed class GetTutorialHorse : AbstractTutorialAction
    {
        [SerializeField] private InstanceParameter horseRecord;
        [SerializeField] private GameObjectParameter horseAgent;
        
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            HorseRecord record = LocalPlayer.Instance.Record.Horses.FindFirst(
                (horse) =>
                {
                    return horse.Mission.Settings.ExclusivelyTutorialMission;
                });

            horseRecord.Value = record;
            // This reads the horse's controller, so a matching tutorial horse with a controller
            // must exist when the state is entered.
            horseAgent.Value = record.HorseController.HorseAgent.cachedGameObject;
        }
    }
}
