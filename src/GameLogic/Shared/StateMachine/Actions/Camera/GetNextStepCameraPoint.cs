/*
 * On state entry, picks the camera point for the next minigame step and stores it in an instance
 * parameter. The horse agent comes from the current minigame target, or from the horseAgent game
 * object when getFromAgent is true. The agent's camera points for the running minigame id are then
 * indexed by nextStepCameraIndex. If no agent is found, resultCamera keeps its previous value.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.GameLogic.World.Buildings;
using HorseHotel.GameLogic.Horses;
using HorseHotel.GameLogic.Minigames;
using UnityEngine.Events;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.Camera
{
    [AddComponentMenu("HorseHotel/Shared/Camera/Get next step Camerapoint")]
    public sealed class GetNextStepCameraPoint : AbstractCameraAction
    {
        [SerializeField]
        private IntParameter nextStepCameraIndex;
        [SerializeField]
        private GameObjectParameter horseAgent;
        [SerializeField]
        private InstanceParameter resultCamera;
        [SerializeField]
        private BoolParameter getFromAgent = false;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // The minigame target is cast to a horse controller; a target that is no horse gives no
            // agent unless the horse agent parameter supplies one.
            var horse = MinigameRuntimeManager.Current.Target as HorseController;
            AbstractHorseAgent agent = horse != null ? horse.HorseAgent : null;

            if (getFromAgent.Value)
            {
                // When getFromAgent is enabled, this replaces any agent the minigame target
                // supplied.
                agent = horseAgent.Value.GetComponent<HorseAgent>();
            }

            var minigameID = MinigameRuntimeManager.Current.MinigameSettingsInstance.Id;

            if (agent)
            {
                var cameraList = agent.MinigameStepCameras.GetCamerapointsByMinigameId(minigameID);
                // The step index must lie within the camera list returned for this minigame id.
                resultCamera.Value = cameraList[nextStepCameraIndex.Value];
            }

        }
    }
}
