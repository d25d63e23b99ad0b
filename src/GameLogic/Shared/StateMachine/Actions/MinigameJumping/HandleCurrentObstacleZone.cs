/*
 * Each run reads the current jumping obstacle from a parameter and asks it which zone the horse
 * agent's position falls in. It runs on state entry and, with everyFrame, on every update.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using HorseHotel.Camera;
using HorseHotel.GameLogic.World.Buildings;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.MinigameJumping
{
    [AddComponentMenu("HorseHotel/Shared/MinigameJumping/Handle Current Obstacle Zone")]
    public sealed class HandleCurrentObstacleZone : AbstractSharedAction
    {
        [SerializeField]
        private GameObjectParameter horseAgent;
        [SerializeField]
        private InstanceParameter currentObstacleParameter;
    
        [SerializeField]
        private bool everyFrame;


        public override void OnStateEnter()
        {
            base.OnStateEnter();

            HandleCurrentObstacle();
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame)
            {
                HandleCurrentObstacle();
            }
        }

        private void HandleCurrentObstacle()
        {
            // The 'as' cast gives null when the parameter holds no JumpingObstacle.
            var currentObstacle = currentObstacleParameter.Value as JumpingObstacle;
            // The horse agent object's world position.
            var currentZone = currentObstacle.GetCurrentZone(horseAgent.Value.transform.position);

            
        }
    }
}
