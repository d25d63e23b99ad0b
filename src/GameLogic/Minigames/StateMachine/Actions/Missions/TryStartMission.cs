/*
 * Asks the local player to accept a mission and keeps the state unfinished until the answer
 * arrives through a callback. The callback records whether the result was Accepted, stores the
 * mission's horse into horseRecord whatever the result, and only then marks the action finished.
 */
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Missions
{
    // *********************************************************
    // *
    // * StateMachine - Action: TryStartMission
    // *
    // *********************************************************
    [AddComponentMenu("HorseHotel/Missions/Try Start Mission")]
    public sealed class TryStartMission : AbstractAction
    {
        [SerializeField]
        private InstanceParameter mission;

        [SerializeField]
        private InstanceParameter horseRecord;

        [SerializeField]
        private BoolParameter successResult;

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // Reset on each entry so the state waits again, even when an earlier entry already
            // finished.
            IsFinished = false;
            LocalPlayer.Instance.TryAcceptMission(mission.Value as MissionRecord, acceptResult =>
            {
                successResult.Value = (acceptResult == MissionAcceptResult.Accepted);
                horseRecord.Value = (mission.Value as MissionRecord).Horse;
                IsFinished = true;
            });
        }
    }
}
