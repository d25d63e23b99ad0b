/*
 * Hands out missions one at a time from a shared counter. While missionsToStart is above zero,
 * each entry decrements it, picks random mission settings for the local player and stores a
 * freshly generated mission record; otherwise it stores null, so later states can tell that no
 * mission is left.
 */
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using UnityEngine;
using HorseHotel.GameLogic.Missions;
using HorseHotel.GameLogic.Player;

namespace HorseHotel.GameLogic.Minigames.StateMachine.Actions.Missions
{
    [AddComponentMenu("HorseHotel/Missions/Get Random Mission")]
    public sealed class GetRandomMission : AbstractAction
    {
        // -------------------------------------------
        // Serialized Parameters
        // -------------------------------------------
        [SerializeField]
        private IntParameter missionsToStart;

        [SerializeField]
        private InstanceParameter missionRecord;
        // -------------------------------------------
        // State
        // -------------------------------------------
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if(missionsToStart.Value > 0)
            {
                // The counter parameter is changed in place, so with a start value of 3 three
                // entries produce missions and the fourth yields null.
                missionsToStart.Value--;
                var missionSettings = MissionDatabase.GetRandomMission(LocalPlayer.Instance);
                missionRecord.Value = AbstractSingleton<MissionManager>.Instance.GenerateMission(LocalPlayer.Instance, missionSettings);
            }
            else
            {
                missionRecord.Value = null;
            }

        }
    }
}
