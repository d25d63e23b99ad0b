/*
 * Tracks which jumping obstacle comes next. The obstacle list is read from a parameter on entry.
 * Each search keeps any obstacle already marked Current; otherwise it promotes the first Upcoming
 * one in list order to Current, publishes it and counts a passed obstacle. With everyFrame set,
 * the search repeats each update, so once an obstacle leaves the Current state the next upcoming
 * one takes over. When neither exists, the result keeps its last value.
 */
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using System.Collections.Generic;
using HorseHotel.Camera;
using HorseHotel.GameLogic.World.Buildings;
using HorseHotel.GameLogic.Horses;

namespace HorseHotel.GameLogic.Shared.StateMachine.Actions.MinigameJumping
{
    [AddComponentMenu("HorseHotel/Shared/MinigameJumping/Get Next Obstacle")]
    public sealed class GetNextObstacle : AbstractSharedAction
    {
        [SerializeField]
        private GameObjectParameter horseAgent;
        [SerializeField]
        private InstanceParameter spawnedObstacles;
        [SerializeField]
        private InstanceParameter resultObstacle;
        [SerializeField]
        private IntParameter passedObstacleCount;
      
        [SerializeField]
        private bool everyFrame;

        private List<JumpingObstacle> obstacles;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // Explicit cast: the parameter must hold a List<JumpingObstacle>, and any other
            // non-null type throws InvalidCastException.
            obstacles = (List<JumpingObstacle>)spawnedObstacles.Value;

            FindNextObstacle();
        }

        public override void OnStateUpdated()
        {
            base.OnStateUpdated();

            if (everyFrame)
            {
                FindNextObstacle();
            }
        }

        private void FindNextObstacle()
        {
            // First check if there is a current obstacle
            var currentObstacle = obstacles.Find( (JumpingObstacle obstacle) =>
            {
                return obstacle.ObstacleState == ObstacleState.Current;
            });

            if(currentObstacle)
            {
                // we still have a current obstacle
                resultObstacle.Value = currentObstacle;
            }
            else
            {
                // Find upcoming
                var upcomingObstacle = obstacles.Find((JumpingObstacle obstacle) =>
                {
                    return obstacle.ObstacleState == ObstacleState.Upcoming;
                });

                if(upcomingObstacle)
                {
                    Debug.Log("Next Obstacle " + upcomingObstacle.name);

                    // Example: if the result starts empty, the first promotion leaves the count
                    // alone. Each later promotion replaces a previous obstacle, so promoting the
                    // third obstacle leaves the count two higher.
                    if(resultObstacle.Value != null)
                    {
                        passedObstacleCount.Value++;
                    }

                    // Marking it Current means the next search returns it from the first branch,
                    // so it is not counted again.
                    upcomingObstacle.ObstacleState = ObstacleState.Current;
                    resultObstacle.Value = upcomingObstacle;
                }
            }
        }
    }
}
