/*
 * Finishes every mission past its last day, one at a time: each finish's callback starts the next,
 * and IsFinished turns true once the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Missions
{
    // *********************************************************
    // *
    // * StateMachine - Action: TryFinishMissions
    // *
    // *********************************************************
    [AddComponentMenu("HorseHotel/Missions/Try Finish Missions")]
    public sealed class TryFinishMissions : AbstractAction
    {
        private List<MissionRecord> finishedMissions = new List<MissionRecord>();

        /// <summary>
        /// Finishes the missions whose last day has passed, one after another; stays unfinished
        /// until the last finish dialog has closed.
        /// </summary>
        public override void OnStateEnter()
        {
            base.OnStateEnter();
            // A mission with Duration 3 qualifies on CurrentDay 4.
            finishedMissions = LocalPlayer.Instance.Record.Missions.FindAll(mission => mission.CurrentDay > mission.Duration);
            FinishNext();
        }

        private void FinishNext()
        {
            if (finishedMissions.Count == 0)
            {
                IsFinished = true;
                return;
            }

            // Set before the call, because a callback that runs at once may reach the empty list
            // and set it true.
            IsFinished = false;
            MissionRecord mission = finishedMissions[0];
            // Removed first so that the callback's FinishNext takes the next mission.
            finishedMissions.RemoveAt(0);
            // The error is ignored, so a failed finish still moves on.
            LocalPlayer.Instance.TryFinishMission(mission, error => FinishNext());
        }
    }
}
