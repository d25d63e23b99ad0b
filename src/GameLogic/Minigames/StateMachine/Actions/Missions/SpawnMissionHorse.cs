/*
 * Accepts the mission record held in a parameter for the local player and then spawns that
 * mission's horse through HorseManager. The parameter has to hold a MissionRecord, and acceptance
 * comes before the horse appears in the world.
 */
using elbeRo.StateMachine.Parameters;
using elbeRo.UI.Window;
using elbeRo.Singleton;
using UnityEngine;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Missions;
using HorseHotel.UI.Dialogs;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Missions
{
    [AddComponentMenu("HorseHotel/Missions/Spawn Mission Horse")]
    public sealed class SpawnMissionHorse : AbstractAction
    {
        [SerializeField]
        private InstanceParameter missionRecord;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            var record = missionRecord.Value as MissionRecord;
            LocalPlayer.Instance.AcceptMission(record);
            HorseManager.SpawnHorse(record.Horse);
        }
    }
}
